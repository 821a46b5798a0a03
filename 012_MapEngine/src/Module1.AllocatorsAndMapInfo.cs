/*
 * Low-level helpers that read and write fields of native structures at fixed byte offsets, build
 * and compare checked iterators, copy and fill runs of 32-bit values, and tear down native
 * objects. Iterator helpers share one layout: the first int identifies the owning container and
 * the pointer at offset 4 is the position. Comparisons and distances call
 * _invalid_parameter_noinfo when that container word is zero or differs between the two iterators.
 * Each destroy-with-flags helper runs its cleanup call first and frees the memory only when bit 0
 * of flags is set. Map-info accessors index arrays with fixed strides: 528 bytes per single map,
 * 60 per attribute group, 36 per dataset entry and 108 per mnemonic.
 */
#pragma warning disable 626
#pragma warning disable 1591
#pragma warning disable 414
internal partial class Module1
{
	/// <summary>
	/// Returns a fixed maximum element count whatever allocator is passed.
	/// </summary>
	internal static unsafe uint GetMaxAllocationCount(std.mj* allocator)
	{
		return 357913941u;
	}

	internal static unsafe void DestroyDescRange(std.mj* allocator, FULLDESCR* first, FULLDESCR* last)
	{
	}

	internal static unsafe std.ng* AllocateSingleSlot(std.ng* holder, std.mt* allocator)
	{
		// Allocates a 4-byte block that stores a pointer back to the holder, then writes the
		// block's address into the holder's first word, so holder and block point at each other.
		// If @new returns null, the holder receives null.
		void* block = @new(4u);
		std._Aux_cont* proxy = null;
		bool constructed = false;
		try
		{
			if (block != null)
			{
				*(std.ng**)block = holder;
				proxy = (std._Aux_cont*)block;
			}
			constructed = true;
		}
		finally
		{
			// The block is deleted only if an exception left the try before constructed became
			// true. On normal exit the block survives and is owned through the holder.
			if (!constructed)
			{
				delete(block, block);
			}
		}
		*(std._Aux_cont**)holder = proxy;
		return holder;
	}

	internal static unsafe void FreeBlock(std.mt* allocator, FULLDESCR* ptr, uint count)
	{
		// Releases the whole block in one delete call; count does not change what is freed.
		delete(ptr);
	}

	internal static unsafe sbyte* GetNodeValuePtr2(std.nb._Node* node)
	{
		// The node's value starts 40 bytes into the node.
		return (sbyte*)((byte*)node + 40);
	}

	internal static unsafe std.nb._Node** GetNodeLinkPtr(std.nb._Node* node)
	{
		// The node's link field sits at offset 4.
		return (std.nb._Node**)((byte*)node + 4);
	}

	internal static unsafe std.mm* GetNodeMutexPtr(std.nb._Node* node)
	{
		// The node's mutex sits at offset 12, the same offset the destroy helpers below pass to
		// dkp.
		return (std.mm*)((byte*)node + 12);
	}

	internal static unsafe uint GetMaxNodeCount(std.md* list)
	{
		return 153391689u;
	}

	internal static unsafe std.nh* AssignAllocator(std.nh* target, std.nh* source)
	{
		return target;
	}

	internal static unsafe void FreeNode(std.nr* allocator, std.nb._Node* ptr, uint count)
	{
		delete(ptr);
	}

	internal static unsafe void DestroyNodeLock(std.nr* allocator, std.nb._Node* ptr)
	{
		// Runs dkp on the mutex at offset 12 but leaves the node memory allocated;
		// DestroyNodeWithFlags is the variant that can also free it.
		dkp((std.mm*)((byte*)ptr + 12));
	}

	internal static unsafe void ResetNodeHead(std.ns* allocator, std.nb._Node** ptr)
	{
	}

	/// <summary>
	/// Clears the container word, stores the node at offset 4, then copies the list's first int in
	/// as the owning container. A null list is reported through _invalid_parameter_noinfo before
	/// that copy.
	/// </summary>
	internal static unsafe std.md.const_iterator* InitConstIterator(std.md.const_iterator* iterator, std.nb._Node* node, std.md* list)
	{
		*(int*)iterator = 0;
		*(std.nb._Node**)((byte*)iterator + 4) = node;
		if (list == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)list;
		return iterator;
	}

	internal static unsafe std.md.const_iterator* DisposeConstIterator(std.md.const_iterator* iterator)
	{
		dqe(iterator);
		return iterator;
	}

	internal static unsafe int CountBetweenIterators(std.mc* left, std.mc* right)
	{
		// Both iterators must belong to the same nonzero container.
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		// Divides the byte gap by the 12-byte element size. Example: left at 0x1030 and right at
		// 0x1000 give 48 / 12 = 4. The result is negative when left lies before right.
		return (*(int*)((byte*)left + 4) - *(int*)((byte*)right + 4)) / 12;
	}

	internal static unsafe bool IsIteratorNotEqual(std.mc* left, std.mc* right)
	{
		// Same container check as CountBetweenIterators; only the position words at offset 4 are
		// then compared.
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)left + 4) != *(int*)((byte*)right + 4);
	}

	internal static unsafe std.mb* MakeVectorIterator(std.mb* iterator, uint* ptr, std._Container_base_aux* vector)
	{
		*(int*)iterator = 0;
		// The pointer must lie between the vector's begin (offset 12) and end (offset 16), both
		// inclusive, so a past-the-end position is accepted. The container word is left zero until
		// the check has run.
		if (vector == null || *(uint**)((byte*)vector + 12) > ptr || ptr > *(uint**)((byte*)vector + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)vector;
		*(uint**)((byte*)iterator + 4) = ptr;
		return iterator;
	}

	internal static unsafe int DistanceBetweenIterators(std.mb* left, std.mb* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		// Subtraction binds tighter than the shift, so the byte difference is divided by 4, the
		// size of a uint. Example: a gap of 20 bytes gives 5.
		return *(int*)((byte*)left + 4) - *(int*)((byte*)right + 4) >> 2;
	}

	internal static unsafe std.nd* MakeConstVectorIterator(std.nd* iterator, uint* ptr, std._Container_base_aux* vector)
	{
		*(int*)iterator = 0;
		// Same bounds check as MakeVectorIterator, producing a const iterator type.
		if (vector == null || *(uint**)((byte*)vector + 12) > ptr || ptr > *(uint**)((byte*)vector + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)vector;
		*(uint**)((byte*)iterator + 4) = ptr;
		return iterator;
	}

	internal static unsafe std.nf* MakeFullDescIterator(std.nf* iterator, FULLDESCR* ptr, std._Container_base_aux* vector)
	{
		*(int*)iterator = 0;
		// Same bounds check, comparing FULLDESCR pointers against the begin and end at offsets 12
		// and 16.
		if (vector == null || *(FULLDESCR**)((byte*)vector + 12) > ptr || ptr > *(FULLDESCR**)((byte*)vector + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)vector;
		*(FULLDESCR**)((byte*)iterator + 4) = ptr;
		return iterator;
	}

	internal static unsafe std.nt* InitEmptyTag(std.nt* tag)
	{
		*(int*)tag = 0;
		return tag;
	}

	internal static unsafe std.nu* InitEmptyMarker(std.nu* marker)
	{
		*(int*)marker = 0;
		return marker;
	}

	internal static unsafe uint GetMaxStringLength(NativeMarker* allocator)
	{
		// Returns a fixed string length limit whatever allocator is passed.
		return 1073741823u;
	}

	internal static unsafe uint GetMaxRecordCount(std.mt* allocator)
	{
		return 357913941u;
	}

	internal static unsafe uint GetMaxListSize(std.nh* allocator)
	{
		return 153391689u;
	}

	internal static unsafe bool IsIteratorEqual(std.mc* left, std.mc* right)
	{
		int container = *(int*)left;
		if (container == 0 || container != *(int*)right)
		{
			_invalid_parameter_noinfo();
		}
		// Equal only when both share a nonzero container and hold the same position word.
		return *(int*)((byte*)left + 4) == *(int*)((byte*)right + 4);
	}

	internal static unsafe std.nd* AdvanceVectorIterator(std.nd* iterator, int offset)
	{
		// dqn moves the position by offset. The same iterator is returned so calls can be chained.
		dqn((std.mb*)iterator, offset);
		return iterator;
	}

	internal static unsafe std.nf* AdvanceFullDescIterator(std.nf* iterator, int offset)
	{
		// Advances through dqm after viewing the iterator as std.mc, the type the count and
		// compare helpers use.
		dqm((std.mc*)iterator, offset);
		return iterator;
	}

	internal static unsafe std.nb* ConstructNodeFromArg(std.nb* holder, std.me* arg, std.nh* allocator)
	{
		// Follows the same holder and back-pointer allocation pattern as AllocateSingleSlot.
		void* block = @new(4u);
		std._Aux_cont* proxy = null;
		bool constructed = false;
		try
		{
			if (block != null)
			{
				*(std.nb**)block = holder;
				proxy = (std._Aux_cont*)block;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(block, block);
			}
		}
		*(std._Aux_cont**)holder = proxy;
		return holder;
	}

	internal static unsafe void AssignNodeHead(std.ns* allocator, std.nb._Node** ptr, std.nb._Node** value)
	{
		// Copies the pointed-to node handle only when the destination pointer is non-null.
		if (ptr != null)
		{
			*ptr = *value;
		}
	}

	internal static unsafe std.nc* AllocateCopyHolder(std.nc* holder, std.me arg, std.nh* allocator)
	{
		// Same holder and back-pointer allocation pattern as AllocateSingleSlot.
		void* block = @new(4u);
		std._Aux_cont* proxy = null;
		bool constructed = false;
		try
		{
			if (block != null)
			{
				*(std.nc**)block = holder;
				proxy = (std._Aux_cont*)block;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(block, block);
			}
		}
		*(std._Aux_cont**)holder = proxy;
		return holder;
	}

	internal static unsafe std.no* AllocateRootHolder(std.no* holder, std.nh* allocator)
	{
		// Same holder and back-pointer allocation pattern as AllocateSingleSlot.
		void* block = @new(4u);
		std._Aux_cont* proxy = null;
		bool constructed = false;
		try
		{
			if (block != null)
			{
				*(std.no**)block = holder;
				proxy = (std._Aux_cont*)block;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(block, block);
			}
		}
		*(std._Aux_cont**)holder = proxy;
		return holder;
	}

	internal static unsafe void FillRange(uint* first, uint count, uint* value, NativeMarker* allocator)
	{
		// Writes *value into count consecutive slots starting at first. A count of 0 writes
		// nothing.
		uint* current = first;
		uint remaining = count;
		while (remaining > 0u)
		{
			*current = *value;
			remaining--;
			current++;
		}
	}

	internal static unsafe void DestroyUintRange(uint* first, uint* last, NativeMarker* allocator)
	{
	}

	internal static unsafe uint* CopyRangeForward(NativeBlock24* block, uint* first, uint* last, uint* dest)
	{
		// The element count comes from the pointer difference and the byte count is 4 per element.
		// memmove_s handles overlapping ranges, and its destination size equals the bytes copied.
		// Example: three elements copy 12 bytes and return dest + 3, one past the last write.
		uint count = (uint)(last - first);
		int bytes = (int)count * 4;
		if (count > 0u)
		{
			memmove_s(dest, (uint)bytes, first, (uint)bytes);
		}
		return dest + count;
	}

	internal static unsafe void FillRangeByPointers(uint* first, uint* last, uint* value)
	{
		// Stops only when current equals last, so last must be reachable by stepping forward from
		// first.
		for (uint* current = first; current != last; current++)
		{
			*current = *value;
		}
	}

	internal static unsafe uint* CopyRangeBackward(uint* first, uint* last, uint* dest)
	{
		// Here dest marks the end of the destination. Data is copied into [dest - count, dest) and
		// that start is returned. Example: three elements with dest = p + 10 fill p + 7 to p + 9
		// and return p + 7.
		int count = (int)(last - first);
		int bytes = count * 4;
		uint* start = dest - count;
		if (count > 0)
		{
			memmove_s(start, (uint)bytes, first, (uint)bytes);
		}
		return start;
	}

	internal static unsafe AuxDeleter* PassThroughCf(AuxDeleter* deleter, NativeMarker* allocator)
	{
		return deleter;
	}

	internal static unsafe void DestroyDescRangeAlloc(FULLDESCR* first, FULLDESCR* last, std.mt* allocator)
	{
	}

	internal static unsafe AuxDeleter* PassThroughCfAlloc(AuxDeleter* deleter, std.mt* allocator)
	{
		return deleter;
	}

	internal static unsafe void DestroyNodeMutex(std.nb._Node* ptr)
	{
		dkp((std.mm*)((byte*)ptr + 12));
	}

	internal static unsafe void ResetNodeHandle(std.nb._Node** ptr)
	{
	}

	internal static unsafe void SwapBytes(sbyte* left, sbyte* right)
	{
		// Swapping is skipped when both pointers are the same address.
		if (left != right)
		{
			sbyte temp = *left;
			*left = *right;
			*right = temp;
		}
	}

	internal static unsafe std.ns* PassThroughNodeHead(std.ns* target, std.nh* allocator)
	{
		return target;
	}

	internal static unsafe std.nr* PassThroughNodeAlloc(std.nr* target, std.nh* allocator)
	{
		return target;
	}

	internal static unsafe void AssignNodeHandle(std.nb._Node** ptr, std.nb._Node** value)
	{
		if (ptr != null)
		{
			*ptr = *value;
		}
	}

	internal static unsafe AuxDeleter* PassThroughCfHandle(AuxDeleter* deleter, std.nh* allocator)
	{
		return deleter;
	}

	internal static unsafe void* DestroyNodeWithFlags(std.nb._Node* node, uint flags)
	{
		// The mutex at offset 12 is always destroyed, and the node is deleted only when bit 0 of
		// flags is set. The original address is returned even after deletion, so callers must not
		// dereference it in that case.
		dkp((std.mm*)((byte*)node + 12));
		if ((flags & 1u) != 0u)
		{
			delete(node);
		}
		return node;
	}

	internal static unsafe void DestroyNodeLockOnly(std.nb._Node* node)
	{
		dkp((std.mm*)((byte*)node + 12));
	}

	internal static unsafe std._Scalar_ptr_iterator_tag MakeScalarIteratorTag(uint** first, uint** second)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe void FillRangeTagged(uint* first, uint count, uint* value, NativeMarker* allocator, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag rangeTag)
	{
		uint* current = first;
		uint remaining = count;
		while (remaining > 0u)
		{
			*current = *value;
			remaining--;
			current++;
		}
	}

	internal static unsafe FULLDESCR* DerefDescIterator(FULLDESCR** iterator)
	{
		return *iterator;
	}

	internal static unsafe std.random_access_iterator_tag* PassThroughRandomTag(std.random_access_iterator_tag* tag, FULLDESCR** first, FULLDESCR** second)
	{
		return tag;
	}

	internal static unsafe std._Nonscalar_ptr_iterator_tag MakeNonScalarIteratorTag(FULLDESCR** first, FULLDESCR** second)
	{
		return default(std._Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe void DestroyUintRangeTagged(uint* first, uint* last, NativeMarker* allocator, std._Scalar_ptr_iterator_tag iteratorTag)
	{
	}

	/// <summary>
	/// Forward copy of 4-byte elements; returns one past the last written slot, as in
	/// CopyRangeForward.
	/// </summary>
	internal static unsafe uint* MoveRangeForward(uint* first, uint* last, uint* dest, NativeMarker* allocator)
	{
		uint count = (uint)(last - first);
		int bytes = (int)count * 4;
		if (count > 0u)
		{
			memmove_s(dest, (uint)bytes, first, (uint)bytes);
		}
		return dest + count;
	}

	internal static unsafe uint* DerefUintIterator(uint** iterator)
	{
		return *iterator;
	}

	internal static unsafe void FillRangeAdvancing(uint* first, uint* last, uint* value)
	{
		// Advances the first parameter itself until it reaches last.
		while (first != last)
		{
			*first = *value;
			first++;
		}
	}

	internal static unsafe std.random_access_iterator_tag* PassThroughRandomTagUint(std.random_access_iterator_tag* tag, uint** first, uint** second)
	{
		return tag;
	}

	internal static unsafe std._Undefined_move_tag MakeUndefinedMoveTag(uint** iterator)
	{
		return default(std._Undefined_move_tag);
	}

	internal static unsafe uint* MoveRangeBackwardTagged(uint* first, uint* last, uint* dest, std.random_access_iterator_tag destinationTag, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
	{
		// Backward copy ending at dest; returns the start of the written range, as in
		// CopyRangeBackward.
		int count = (int)(last - first);
		int bytes = count * 4;
		uint* start = dest - count;
		if (count > 0)
		{
			memmove_s(start, (uint)bytes, first, (uint)bytes);
		}
		return start;
	}

	internal static unsafe void DestroyDescRangeTagged(FULLDESCR* first, FULLDESCR* last, std.mt* allocator, std._Nonscalar_ptr_iterator_tag iteratorTag)
	{
	}

	internal static unsafe std._Undefined_move_tag MakeUndefinedMoveTagDesc(FULLDESCR** iterator)
	{
		return default(std._Undefined_move_tag);
	}

	internal static unsafe void DestroyDescElement(std.mt* allocator, FULLDESCR* ptr)
	{
	}

	internal static unsafe uint* GetVectorIteratorPtr(std.mb* iterator)
	{
		// Reads the raw position stored at offset 4 of a vector iterator.
		return *(uint**)((byte*)iterator + 4);
	}

	internal static unsafe std._Scalar_ptr_iterator_tag MakeScalarIteratorTagFromVec(std.mb* iterator, uint** ptr)
	{
		return default(std._Scalar_ptr_iterator_tag);
	}

	internal static unsafe uint* MoveRangeForwardTagged(uint* first, uint* last, uint* dest, NativeMarker* allocator, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag rangeTag)
	{
		// Forward copy with the same count, byte and return rules as CopyRangeForward.
		uint count = (uint)(last - first);
		int bytes = (int)count * 4;
		if (count > 0u)
		{
			memmove_s(dest, (uint)bytes, first, (uint)bytes);
		}
		return dest + count;
	}

	internal static unsafe void FillCountRange(uint* first, uint count, uint* value)
	{
		uint* current = first;
		uint remaining = count;
		while (remaining > 0u)
		{
			*current = *value;
			remaining--;
			current++;
		}
	}

	internal static unsafe FULLDESCR* DerefDescChecked(FULLDESCR** iterator, std._Unchanged_checked_iterator_base_type_tag baseTag)
	{
		return *iterator;
	}

	internal static unsafe uint* MoveRangeForwardChecked(uint* first, uint* last, uint* dest, NativeMarker* allocator, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
	{
		// Forward copy with the same count, byte and return rules as CopyRangeForward.
		uint count = (uint)(last - first);
		int bytes = (int)count * 4;
		if (count > 0u)
		{
			memmove_s(dest, (uint)bytes, first, (uint)bytes);
		}
		return dest + count;
	}

	internal static unsafe uint* DerefUintChecked(uint** iterator, std._Unchanged_checked_iterator_base_type_tag baseTag)
	{
		return *iterator;
	}

	internal static unsafe uint* MoveRangeBackwardChecked(uint* first, uint* last, uint* dest, std.random_access_iterator_tag destinationTag, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag rangeTag)
	{
		// Backward copy with the same start computation as CopyRangeBackward.
		int count = (int)(last - first);
		int bytes = count * 4;
		uint* start = dest - count;
		if (count > 0)
		{
			memmove_s(start, (uint)bytes, first, (uint)bytes);
		}
		return start;
	}

	internal static unsafe void DestroyDescSingle(FULLDESCR* ptr)
	{
	}

	internal static unsafe uint* GetVectorIteratorPtrDiff(std.mb* iterator, std._Different_checked_iterator_base_type_tag baseTag)
	{
		return *(uint**)((byte*)iterator + 4);
	}

	internal static unsafe std.random_access_iterator_tag* PassThroughRandomTagIter(std.random_access_iterator_tag* tag, uint** iterator)
	{
		return tag;
	}

	internal static unsafe void FillRangeTaggedChecked(uint* first, uint count, uint* value, std.random_access_iterator_tag iteratorTag, std._Range_checked_iterator_tag rangeTag)
	{
		uint* current = first;
		uint remaining = count;
		while (remaining > 0u)
		{
			*current = *value;
			remaining--;
			current++;
		}
	}

	internal static unsafe uint* MoveRangeForwardAlloc(uint* first, uint* last, uint* dest, NativeMarker* allocator)
	{
		// Forward copy with the same count, byte and return rules as CopyRangeForward.
		uint count = (uint)(last - first);
		int bytes = (int)count * 4;
		if (count > 0u)
		{
			memmove_s(dest, (uint)bytes, first, (uint)bytes);
		}
		return dest + count;
	}

	internal static unsafe uint* GetVectorIteratorPtrAlt(std.mb* iterator)
	{
		return *(uint**)((byte*)iterator + 4);
	}

	internal static unsafe void FillRangeCheckedOnly(uint* first, uint count, uint* value, std._Range_checked_iterator_tag rangeTag)
	{
		// Counts down the count parameter and advances first directly, writing *value once per
		// step.
		while (count > 0u)
		{
			*first = *value;
			count--;
			first++;
		}
	}

	internal static unsafe uint* MoveRangeForwardScalar(uint* first, uint* last, uint* dest, NativeMarker* allocator, std._Scalar_ptr_iterator_tag iteratorTag, std._Range_checked_iterator_tag rangeTag)
	{
		// Forward copy with the same count, byte and return rules as CopyRangeForward.
		uint count = (uint)(last - first);
		int bytes = (int)count * 4;
		if (count > 0u)
		{
			memmove_s(dest, (uint)bytes, first, (uint)bytes);
		}
		return dest + count;
	}

	internal static unsafe D3DXVECTOR3* PassThroughVector3(D3DXVECTOR3* vector)
	{
		return vector;
	}

	/// <summary>
	/// Stores lon at offset 0, lat at 8 and elev at 16.
	/// </summary>
	internal static unsafe WPoint3D* SetWPoint3D(WPoint3D* point, double lon, double lat, double elev)
	{
		*(double*)((byte*)point + 8) = lat;
		*(double*)point = lon;
		*(double*)((byte*)point + 16) = elev;
		return point;
	}

	/// <summary>
	/// The parameter order differs from the layout: th goes to offset 0, ph to 8 and ang to 16.
	/// </summary>
	internal static unsafe CameraParams* SetCameraParams(CameraParams* camera, double ang, double th, double ph)
	{
		*(double*)((byte*)camera + 16) = ang;
		*(double*)camera = th;
		*(double*)((byte*)camera + 8) = ph;
		return camera;
	}

	internal static unsafe WPoint3D* GetCoordinatePoint(CoordinateSystemBase* system)
	{
		// Returns the address of the point embedded at offset 8, not a copy, so writes through it
		// change the system.
		return (WPoint3D*)((byte*)system + 8);
	}

	internal static unsafe CameraParams* GetCoordinateCamera(CoordinateSystemBase* system)
	{
		// Returns the address of the camera parameters embedded at offset 32.
		return (CameraParams*)((byte*)system + 32);
	}

	internal static unsafe bool IsCoordinateFlagSet(CoordinateSystemBase* system)
	{
		// True when the byte at offset 104 is nonzero.
		return *((byte*)system + 104) != 0;
	}

	internal static unsafe ScreenPoint* PassThroughScreenPoint(ScreenPoint* point)
	{
		return point;
	}

	internal static float floorf(float _X)
	{
		// Floors in double precision and narrows back to float. Every float is exact as a double,
		// so the result matches a float floor. Example: -1.5f gives -2.0f.
		return (float)System.Math.Floor((double)_X);
	}

	internal static float floor(float _X)
	{
		// Takes and returns float and behaves exactly like floorf.
		return (float)System.Math.Floor((double)_X);
	}

	internal static unsafe void ResetGroupInfo(GroupInfo* group)
	{
	}

	internal static unsafe CMapWorkspace* GetMapWorkspace(CMapSession* session)
	{
		// The workspace pointer is stored at offset 8 of the session.
		return *(CMapWorkspace**)((byte*)session + 8);
	}

	internal static unsafe CMapAttributeDB* GetMapAttributeDb(CMapSession* session)
	{
		// The attribute database pointer is stored at offset 28 of the session.
		return *(CMapAttributeDB**)((byte*)session + 28);
	}

	internal static unsafe CMapInfo* GetMapInfoFromWorkspace(CMapWorkspace* workspace)
	{
		// The map info pointer is the workspace's first word.
		return *(CMapInfo**)workspace;
	}

	internal static unsafe ushort GetMapFlags(CMapInfo* info)
	{
		// Map flags are a ushort at offset 28.
		return *(ushort*)((byte*)info + 28);
	}

	internal static unsafe CSingleMapInfo* GetSingleMapInfo(CMapInfo* info, ushort map_id)
	{
		// Indexes the array whose pointer sits at offset 24, using a 528-byte stride, with no
		// range check. Example: map_id 2 yields base + 1056. Callers must pass an id within the
		// array.
		return (CSingleMapInfo*)(*(byte**)((byte*)info + 24) + map_id * 528);
	}

	internal static unsafe CAttrDBRecGroup* GetAttrDbRecGroup(CMapAttributeDB* db, ushort internal_ind)
	{
		// The index is checked against the ushort count at offset 12. Out of range returns null;
		// otherwise the result is base + index × 60. Example: index 3 yields base + 180.
		if (internal_ind < *(ushort*)((byte*)db + 12))
		{
			return (CAttrDBRecGroup*)(*(byte**)((byte*)db + 8) + internal_ind * 60);
		}
		return null;
	}

	internal static unsafe sbyte* GetRuntimeErrorMessage(std.runtime_error* error)
	{
		// Returns what evl reports for the message buffer at offset 12 of the error.
		return evl((MessageBuffer*)((byte*)error + 12));
	}

	internal static unsafe void SetDatasetLanguage(CMultiMapDatasetInfo* info, E_MAP_LANGUAGE lang)
	{
		// The language at offset 52 is written only while the int at offset 68 is zero; otherwise
		// the call has no effect.
		if (*(int*)((byte*)info + 68) == 0)
		{
			*(int*)((byte*)info + 52) = (int)lang;
		}
	}

	internal static unsafe CMapDatasetEntry* GetDatasetEntry(CMultiMapDatasetInfo* info, uint ind)
	{
		// The index is compared with the count at offset 28. Entries are 36 bytes apart from the
		// pointer at offset 20, and null is returned when the index is out of range. Example: ind
		// 2 yields base + 72.
		if (ind < (uint)(*(int*)((byte*)info + 28)))
		{
			return (CMapDatasetEntry*)(*(byte**)((byte*)info + 20) + ind * 36u);
		}
		return null;
	}

	internal static unsafe void SetMapScale(CMapInfo* info, double scale)
	{
		*(double*)((byte*)info + 120) = scale;
	}

	internal static unsafe std.oq* GetSkinMnemonicList(SkinLibWrapper.CSkinLibWrapper* wrapper)
	{
		// The mnemonic list is embedded at offset 24 of the wrapper.
		return (std.oq*)((byte*)wrapper + 24);
	}

	internal static int GetDefaultLimit()
	{
		return 20000;
	}

	internal static unsafe RasterTileKey* AssignRasterTileKey(RasterTileKey* target, RasterTileKey* key)
	{
		*(int*)target = *(int*)key;
		*(int*)((byte*)target + 4) = *(int*)((byte*)key + 4);
		*(int*)((byte*)target + 8) = *(int*)((byte*)key + 8);
		*(int*)((byte*)target + 12) = *(int*)((byte*)key + 12);
		return target;
	}

	internal static unsafe void* DestroyTilesManager(TilesManager* manager, uint flags)
	{
		// Runs fds cleanup first and deletes the manager only when bit 0 of flags is set.
		fds(manager);
		if ((flags & 1u) != 0u)
		{
			delete(manager);
		}
		return manager;
	}

	internal static unsafe CImagesInfo* InitImagesInfo(CImagesInfo* info)
	{
		// The info block is initialized through the StorageBlock layout, matching ResetImagesInfo.
		InitStorageBlock((StorageBlock*)info);
		return info;
	}

	internal static unsafe void ResetImagesInfo(CImagesInfo* info)
	{
		ResetStorageBlock((StorageBlock*)info);
	}

	internal static unsafe void ResetInfoString(CStringHolder* holder)
	{
		dvi(holder);
	}

	internal static unsafe uint GetEntryListCount(EntryList* list)
	{
		// The entry count is the int at offset 8.
		return (uint)(*(int*)((byte*)list + 8));
	}

	internal static unsafe CMapDatasetEntry* GetEntryListItem(EntryList* list, uint pos)
	{
		// Unlike GetDatasetEntry this does no range check, so pos must be below GetEntryListCount.
		// The stride is 36 bytes from the pointer at offset 0.
		return (CMapDatasetEntry*)(*(byte**)list + pos * 36u);
	}

	internal static unsafe void ResetDataStore(DataStore* store)
	{
		dvq(store);
	}

	internal static unsafe PointPair* SetPointPair(PointPair* pair, double iX, double iY)
	{
		*(double*)pair = iX;
		*(double*)((byte*)pair + 8) = iY;
		return pair;
	}

	internal static unsafe uint GetOqCount(std.oq* list)
	{
		// The count is (end at offset 16 − begin at offset 12) / 108. Example: a 324-byte span
		// holds 3 mnemonics.
		return (uint)((*(int*)((byte*)list + 16) - *(int*)((byte*)list + 12)) / 108);
	}

	internal static unsafe SkinLibWrapper.SCustomMnemonic* GetOqMnemonicAt(std.oq* list, uint pos)
	{
		// A position at or beyond the count is reported through _invalid_parameter_noinfo before
		// the address is computed.
		if (pos >= (uint)((*(int*)((byte*)list + 16) - *(int*)((byte*)list + 12)) / 108))
		{
			_invalid_parameter_noinfo();
		}
		return (SkinLibWrapper.SCustomMnemonic*)(*(byte**)((byte*)list + 12) + pos * 108u);
	}

	internal static unsafe void ResetFlagCell(FlagCell* cell)
	{
	}

	internal static unsafe CStringHolder* InitInfoFromCString(CStringHolder* holder, sbyte* cstring)
	{
		*(int*)holder = 0;
		SetInfoText(holder, cstring);
		return holder;
	}

	internal static unsafe CStringHolder* InitEmptyInfo(CStringHolder* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal static unsafe CStringHolder* AssignInfoFromString(CStringHolder* holder, sbyte* str)
	{
		SetInfoText(holder, str);
		return holder;
	}

	/// <summary>
	/// Three zero words, then 10 at offset 12. InitEntryList, InitSmallBuffer and InitStorageBlock
	/// write the same pattern, and InitExtendedBuffer writes it in its first 16 bytes.
	/// </summary>
	internal static unsafe ElementBuffer* InitElementBuffer(ElementBuffer* buffer)
	{
		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = 0;
		*(int*)((byte*)buffer + 8) = 0;
		*(int*)((byte*)buffer + 12) = 10;
		return buffer;
	}

	internal static unsafe void ResetElementBuffer(ElementBuffer* buffer)
	{
		dwc(buffer);
	}

	internal static unsafe EntryList* InitEntryList(EntryList* list)
	{
		*(int*)list = 0;
		*(int*)((byte*)list + 4) = 0;
		*(int*)((byte*)list + 8) = 0;
		*(int*)((byte*)list + 12) = 10;
		return list;
	}

	internal static unsafe void ResetEntryList(EntryList* list)
	{
		dwd(list);
	}

	internal static unsafe SmallBuffer* InitSmallBuffer(SmallBuffer* buffer)
	{
		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = 0;
		*(int*)((byte*)buffer + 8) = 0;
		*(int*)((byte*)buffer + 12) = 10;
		return buffer;
	}

	internal static unsafe void ResetSmallBuffer(SmallBuffer* buffer)
	{
		dwe(buffer);
	}

	internal static unsafe DataStore* InitDataStore(DataStore* store)
	{
		*(int*)store = 0;
		*(int*)((byte*)store + 4) = fcn(EMemoryType.Default);
		return store;
	}

	internal static unsafe StorageBlock* InitStorageBlock(StorageBlock* block)
	{
		*(int*)block = 0;
		*(int*)((byte*)block + 4) = 0;
		*(int*)((byte*)block + 8) = 0;
		*(int*)((byte*)block + 12) = 10;
		return block;
	}

	internal static unsafe void ResetStorageBlock(StorageBlock* block)
	{
		dwg(block);
	}

	internal static unsafe ExtendedBuffer* InitExtendedBuffer(ExtendedBuffer* buffer)
	{
		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = 0;
		*(int*)((byte*)buffer + 8) = 0;
		*(int*)((byte*)buffer + 12) = 10;
		*(int*)((byte*)buffer + 16) = fcn(EMemoryType.Default);
		return buffer;
	}

	internal static unsafe void ResetExtendedBuffer(ExtendedBuffer* buffer)
	{
		dwh(buffer);
	}

	internal static unsafe CStringHolder.data_info* GetStringDataHeader(CStringHolder* holder, sbyte* data)
	{
		// The header sits 12 bytes before the data pointer, so data must point into a block
		// created with that header.
		return (CStringHolder.data_info*)((byte*)data - 12);
	}

	internal static unsafe DataStore.data_info* GetStoreDataHeader(DataStore* store, sbyte* data)
	{
		// Same 12-byte header offset as GetStringDataHeader.
		return (DataStore.data_info*)((byte*)data - 12);
	}

	internal static unsafe FlagCell* InitFlagCell(FlagCell* cell)
	{
		*(int*)cell = fcn(EMemoryType.Default);
		return cell;
	}

	internal static unsafe CStringHolder* AssignInfo(CStringHolder* holder, CStringHolder* str)
	{
		*(int*)holder = 0;
		dwn(holder, str);
		return holder;
	}

	internal static unsafe void SetInfoText(CStringHolder* holder, sbyte* text)
	{
		// A null text resets the holder through dvi. Otherwise the text is scanned up to its zero
		// terminator and the length, excluding the terminator, is passed to dwb. Example: "abc"
		// passes length 3.
		if (text == null)
		{
			dvi(holder);
		}
		else
		{
			sbyte* end = text;
			while (*end != 0)
			{
				end++;
			}
			dwb(holder, text, (int)(end - text));
		}
	}

	internal static unsafe void* DestroyInfo(CStringHolder* holder, uint flags)
	{
		// Runs dvi on the holder and deletes it only when bit 0 of flags is set.
		dvi(holder);
		if ((flags & 1u) != 0u)
		{
			delete(holder);
		}
		return holder;
	}

	internal static unsafe void* DestroyInfoItem(CImagesInfo.InfoItem* item, uint flags)
	{
		// Runs fcj cleanup and deletes the item only when bit 0 of flags is set.
		fcj(item);
		if ((flags & 1u) != 0u)
		{
			delete(item);
		}
		return item;
	}

	internal static unsafe void* DestroyRmLayerInfo(CRMLayerInfo* info, uint flags)
	{
		// The layer's DataStore is embedded at offset 60 and is reset before the optional delete.
		dvq((DataStore*)((byte*)info + 60));
		if ((flags & 1u) != 0u)
		{
			delete(info);
		}
		return info;
	}

	internal static unsafe void ResetRmLayerInfo(CRMLayerInfo* info)
	{
		dvq((DataStore*)((byte*)info + 60));
	}

	/// <summary>
	/// Rejects null, empty, "all" in any letter case, and any name beginning with "nosub" in any
	/// case. ToLower uses the current culture. Example: "NoSubway" is rejected and "Alley" is
	/// accepted.
	/// </summary>
	internal static bool IsValidName(string name)
	{
		if (name == null)
		{
			return false;
		}
		if (name.Length == 0)
		{
			return false;
		}
		if (name.ToLower() == "all")
		{
			return false;
		}
		// The length test comes first so Substring never throws on names shorter than 5
		// characters.
		if (name.Length >= 5 && name.Substring(0, 5).ToLower() == "nosub")
		{
			return false;
		}
		return true;
	}

	internal static unsafe bool StrEquals(NativeHandle* str1, sbyte* psz2)
	{
		// evo returning zero is taken as equality; StrDiffers is its exact negation.
		return evo(str1, psz2) == 0;
	}

	internal static unsafe bool StrDiffers(NativeHandle* str1, sbyte* psz2)
	{
		return evo(str1, psz2) != 0;
	}

	internal static unsafe void* DestroyScriptBuffer(ScriptBuffer* buffer, uint flags)
	{
		// Runs ffj cleanup and deletes the buffer only when bit 0 of flags is set.
		ffj(buffer);
		if ((flags & 1u) != 0u)
		{
			delete(buffer);
		}
		return buffer;
	}

	internal static unsafe void* DestroyMediaAttachment(CMediaAttachment* attachment, uint flags)
	{
		// Runs ffk cleanup and deletes the attachment only when bit 0 of flags is set.
		ffk(attachment);
		if ((flags & 1u) != 0u)
		{
			delete(attachment);
		}
		return attachment;
	}

	internal static unsafe short GetSearchGroupsValue(SearchGroups* groups)
	{
		// Returns the first 16-bit value of the structure.
		return *(short*)groups;
	}

	internal static unsafe ushort GetSingleMapIndex(CSingleMapInfo* info)
	{
		// The map index is a ushort at offset 114.
		return *(ushort*)((byte*)info + 114);
	}

	internal static unsafe ushort GetAbsoluteMapIndex(CSingleMapInfo* info, ushort rel_ind)
	{
		// Adds rel_ind to the base at offset 112. The ushort cast wraps the sum past 65535.
		// Example: 65530 + 10 gives 4.
		return (ushort)(*(ushort*)((byte*)info + 112) + rel_ind);
	}

	internal static unsafe ushort GetSingleMapCount(CSingleMapInfo* info)
	{
		// The count is a ushort at offset 118.
		return *(ushort*)((byte*)info + 118);
	}

	internal static unsafe ushort GetMapIdOffset(CMapInfo* info)
	{
		// The id offset is a ushort at offset 20.
		return *(ushort*)((byte*)info + 20);
	}

	internal static unsafe ushort GetMapBaseIndex(CMapInfo* info)
	{
		// The base index is a ushort at offset 12.
		return *(ushort*)((byte*)info + 12);
	}
}
