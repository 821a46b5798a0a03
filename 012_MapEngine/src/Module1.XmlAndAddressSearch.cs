internal partial class Module1
{
    /// <summary>
    /// Looks up name as an XPath under parent and returns the first match; when none matches,
    /// appends an empty element of that name with no namespace, so a second call with the same name
    /// returns the same node.
    /// </summary>
    internal static System.Xml.XmlNode GetOrCreateXmlElement(System.Xml.XmlDocument doc, System.Xml.XmlNode parent, string name)
    {
        System.Xml.XmlNode node = parent.SelectSingleNode(name);
        if (node == null)
        {
            node = doc.CreateNode("element", name, "");
            parent.AppendChild(node);
        }
        return node;
    }

    /// <summary>
    /// ResetAddrSearchImpl runs on the current state before the new session pointer replaces it.
    /// </summary>
    internal static unsafe void SetMapSession(UnmanagedAddrSearchImpl* self, CMapSession* p_new_map_session) {
        {
            // The session pointer is kept in the first field of self, at offset 0.
            ResetAddrSearchImpl(self);
            *(CMapSession**)(((nint)self) + 0) = p_new_map_session;
        }
    }
    /// <summary>
    /// Two searchers sit inside self, at offsets 8 and 144: true selects the one at 8, false the
    /// one at 144. The four functions below choose the same way, so a layout change must update all
    /// five.
    /// </summary>
    internal static unsafe uint GetAddressMatchCount(UnmanagedAddrSearchImpl* self, bool is_address_searching) {
        if (is_address_searching) {
            return AddressSearcher_GetMatchCount((AddressSearcher*)(((nint)self) + 8));
        }
        else {
            return AddressSearcher_GetMatchCount((AddressSearcher*)(((nint)self) + 144));
        }
    }
    /// <summary>
    /// Page count of the selected searcher, read the same way as the match count.
    /// </summary>
    internal static unsafe uint GetAddressPageCount(UnmanagedAddrSearchImpl* self, bool is_address_searching) {
        if (is_address_searching) {
            return AddressSearcher_GetPageCount((AddressSearcher*)(((nint)self) + 8));
        }
        else {
            return AddressSearcher_GetPageCount((AddressSearcher*)(((nint)self) + 144));
        }
    }
    /// <summary>
    /// Completion flag of the searcher picked by is_address_searching.
    /// </summary>
    internal static unsafe bool IsAddressSearchComplete(UnmanagedAddrSearchImpl* self, bool is_address_searching) {
        if (is_address_searching) {
            return AddressSearcher_IsComplete((AddressSearcher*)(((nint)self) + 8));
        }
        else {
            return AddressSearcher_IsComplete((AddressSearcher*)(((nint)self) + 144));
        }
    }
    /// <summary>
    /// Cancel flag, from the same selected searcher.
    /// </summary>
    internal static unsafe bool IsAddressSearchCanceled(UnmanagedAddrSearchImpl* self, bool is_address_searching) {
        if (is_address_searching) {
            return AddressSearcher_IsCanceled((AddressSearcher*)(((nint)self) + 8));
        }
        else {
            return AddressSearcher_IsCanceled((AddressSearcher*)(((nint)self) + 144));
        }
    }
    /// <summary>
    /// Progress value as the selected searcher reports it.
    /// </summary>
    internal static unsafe uint GetAddressSearchProgress(UnmanagedAddrSearchImpl* self, bool is_address_searching) {
        if (is_address_searching) {
            return AddressSearcher_GetProgress((AddressSearcher*)(((nint)self) + 8));
        }
        else {
            return AddressSearcher_GetProgress((AddressSearcher*)(((nint)self) + 144));
        }
    }
}
