// Stands in for the engine's street routing and address search. Neither the routing database nor
// the address index is available on this machine: sessions have no routing session, searches end
// at once with no match, and routing reports that no path can be built.
internal partial class Module1
{
	/// <summary>No routing database: a map session has no routing session.</summary>
	internal static unsafe CRoutingSession* GetRoutingSession(CMapSession* session) { return null; }

	internal static unsafe CMapObject* GetMapObject(CMapSession* session) { return null; }

	internal static unsafe void ClearConnection(CRteConnection* connection) { }
	internal static unsafe void ClearIntermediatePoints(CIntermediatePointsContainer* points) { }
	internal static unsafe void ClearPathManager(CPathManager* path) { }
	internal static unsafe void ClearManeuversList(CManeuversList* list) { }
	internal static unsafe uint GetIntermediatePointsCount(CIntermediatePointsContainer* points) { return 0; }
	internal static unsafe CManeuver* GetManeuver(CManeuversList* list, uint index) { return null; }
	internal static unsafe int GetManeuverVectors(CManeuver* maneuver, CRoutingSession* session, tag_GPOINT* vectors, uint count) { return 0; }
	internal static unsafe CPmPathPoint* CPathManager_get_start_point(CPathManager* path) { return null; }
	internal static unsafe CPmPathPoint* CPathManager_get_end_point(CPathManager* path) { return null; }
	internal static unsafe CIPInfoArray* CPathManager_get_ip_array(CPathManager* path) { return null; }
	internal static unsafe tag_GPOINT* CPmPathPoint_get_Geometry(CPmPathPoint* point) { return null; }
	internal static unsafe tag_GPOINT* CPmPathPoint_get_GeographicCoordinates(CPmPathPoint* point) { return null; }
	internal static unsafe uint CIPInfoArray_get_GetSize(CIPInfoArray* array) { return 0; }
	internal static unsafe SIPInfo* CIPInfoArray_get_GetAt(CIPInfoArray* array, ushort index) { return null; }

	/// <summary>The address searcher block: the session pointer at 0, then the two searchers.</summary>
	internal static unsafe UnmanagedAddrSearchImpl* ConstructAddrSearchImpl(UnmanagedAddrSearchImpl* impl, CMapSession* session)
	{
		*(CMapSession**)impl = session;
		return impl;
	}

	internal static unsafe void DestroyAddrSearchImpl(UnmanagedAddrSearchImpl* impl) { }
	internal static unsafe void ClearAddrSearchImpl(UnmanagedAddrSearchImpl* impl) { }
	internal static unsafe void FinalizeAddressSearch(UnmanagedAddrSearchImpl* impl, bool is_address_searching) { }
	internal static unsafe void StopAddressSearcher(AddressSearcher* searcher) { }

	/// <summary>Resets a searcher before its session changes.</summary>
	internal static unsafe void ResetAddrSearchImpl(UnmanagedAddrSearchImpl* impl) { }
	/// <summary>Number of matches found: none, as there is no address index.</summary>
	internal static unsafe uint AddressSearcher_GetMatchCount(AddressSearcher* searcher) { return 0; }
	/// <summary>Number of result pages.</summary>
	internal static unsafe uint AddressSearcher_GetPageCount(AddressSearcher* searcher) { return 0; }
	/// <summary>Whether the search has ended: it ends at once.</summary>
	internal static unsafe bool AddressSearcher_IsComplete(AddressSearcher* searcher) { return true; }
	/// <summary>Whether the search was cancelled.</summary>
	internal static unsafe bool AddressSearcher_IsCanceled(AddressSearcher* searcher) { return false; }
	/// <summary>Search progress: the number of items looked at.</summary>
	internal static unsafe uint AddressSearcher_GetProgress(AddressSearcher* searcher) { return 0; }
}
