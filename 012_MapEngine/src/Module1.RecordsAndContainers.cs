internal partial class Module1
{
    internal static unsafe std.jt* Identity(std.jt* self) {
        return self;
    }
    /// <summary>
    /// Treats the range as contiguous 96-byte MapObjectIcon elements. It invokes exv once per
    /// element, passing the matching destination slot and the source element, and returns the
    /// address one past the last destination slot.
    /// </summary>
    internal static unsafe MapObjectIcon* CopyIconsRandomAccess(MapObjectIcon* _First, MapObjectIcon* _Last, MapObjectIcon* _Dest, std.random_access_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag ptrTag, std._Range_checked_iterator_tag rangeTag) {
        MapObjectIcon* _Cur;
        {
            // The end of the destination range is computed up front from the byte distance. A
            // range 288 bytes long holds 288 / 96 = 3 elements, so the result is _Dest + 288
            // before any element is visited.
            MapObjectIcon* _Result = (MapObjectIcon*)(((nint)_Last - (nint)_First) / 96 * 96 + (nint)_Dest);
            for (_Cur = _First; (nint)_Cur != (nint)_Last; _Cur = (MapObjectIcon*)((nint)_Cur + 96)) {
                // Each destination is found by offset rather than by a second cursor: _Dest +
                // (_Cur - _First). The source element 96 bytes into the range goes 96 bytes into
                // the destination.
                exv((MapObjectIcon*)((nint)(((nint)_Dest - (nint)_First) + (nint)_Cur)), _Cur);
            }
            return _Result;
        }
    }
    /// <summary>
    /// Ignores both range pointers and the fourth argument, and hands back the tag pointer it
    /// received.
    /// </summary>
    internal static unsafe std.forward_iterator_tag* ReturnForwardTag(std.forward_iterator_tag* tag, MapObjectIcon** first, MapObjectIcon** last, std.jt* unused) {
        return tag;
    }
    /// <summary>
    /// Walks source and destination together in 96-byte steps, calling exv with each
    /// destination/source pair. It returns the advanced destination, which ends one element past
    /// the last written slot.
    /// </summary>
    internal static unsafe MapObjectIcon* CopyIconsForward(MapObjectIcon* _First, MapObjectIcon* _Last, MapObjectIcon* _Dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag ptrTag, std._Range_checked_iterator_tag rangeTag) {
        {
            // The loop below tests for the end only after handling an element. This guard is what
            // keeps an empty range from being processed: an empty range returns _Dest unchanged.
            if ((nint)_First != (nint)_Last) {
                for (; ; ) {
                    {
                        exv(_Dest, _First);
                        _Dest = (MapObjectIcon*)((nint)_Dest + 96);
                        if ((nint)(_First = (MapObjectIcon*)((nint)_First + 96)) == (nint)_Last) {
                            break;
                        }
                    }
                }
            }
            return _Dest;
        }
    }
    /// <summary>
    /// Returns the value held in the static cla; nothing is created here.
    /// </summary>
    internal static unsafe CDispMapManager* GetDispMapManager() {
        return cla;
    }
    /// <summary>
    /// Normalises the int at byte offset 8 to exactly 1 or 0, so any non-zero value, for example 5,
    /// reports 1.
    /// </summary>
    internal static unsafe int IsLayerEnabled(CLayer* layer) {
        return *(int*)(((nint)layer) + 8) != 0 ? 1 : 0;
    }
    internal static unsafe void ReleaseGbRecord(GbRecord* self) {
        dcb((JfRecord*)self);
    }
    internal static unsafe void ReleaseGcRecord(GcRecord* self) {
        dcd((JgRecord*)self);
    }
    /// <summary>
    /// Zeroes the first two 32-bit words of self before calling ezw, so ezw always starts from a
    /// zeroed self whatever it held before. Self is returned for chaining.
    /// </summary>
    internal unsafe static CObjDataPtr* AssignObjDataPtr(CObjDataPtr* self, CObjDataPtr* src) {
        {
            *(int*)(((nint)self) + 0) = 0;
            *(int*)(((nint)self) + 4) = 0;
            ezw(self, src);
            return self;
        }
    }
    /// <summary>
    /// Takes only the lowest bit of the byte at offset 4, so the result is 0 or 1. A byte of 0x03
    /// gives 1 and 0x02 gives 0.
    /// </summary>
    internal static unsafe int GetObjectInfoFlag(CAbstractObjectInfo* self) {
        return *(byte*)(((nint)self) + 4) & 0x1;
    }
    /// <summary>
    /// Returns an address 24 bytes inside the object, so writes through the result change the
    /// object itself.
    /// </summary>
    internal static unsafe FULLDESCR* GetFullDescr(CCommonObjInfo* self) {
        return (FULLDESCR*)(((nint)self) + 24);
    }
    /// <summary>
    /// The spatial database is embedded at offset 20 and its address is returned.
    /// GetDrawActionProvider instead reads a pointer stored at offset 232, so one yields an inner
    /// address and the other a stored pointer.
    /// </summary>
    internal static unsafe CMapSpatialDB* GetMapSpatialDb(CDispMapManager* self) {
        return (CMapSpatialDB*)(((nint)self) + 20);
    }
    internal static unsafe CDrawActionProvider* GetDrawActionProvider(CDispMapManager* self) {
        return *(CDrawActionProvider**)(((nint)self) + 232);
    }
    /// <summary>
    /// Frees the two GhRecord arrays whose pointers sit at offsets 28 and 32, in that order.
    /// </summary>
    internal static unsafe void ReleasePegIconHandles(PegIconData* self) {
        DeleteArray(*(GhRecord**)(((nint)self) + 28));
        DeleteArray(*(GhRecord**)(((nint)self) + 32));
    }
    /// <summary>
    /// The three SLine accessors return addresses of slots at offsets 4, 16 and 28 of the same
    /// attributes object, 12 bytes apart. Each returns a pointer into the object, not a copy.
    /// </summary>
    internal static unsafe SLine* GetLineSegmentAt16(CRawLineAttributes* self) {
        return (SLine*)(((nint)self) + 16);
    }
    internal static unsafe SLine* GetLineSegmentAt4(CRawLineAttributes* self) {
        return (SLine*)(((nint)self) + 4);
    }
    internal static unsafe SLine* GetLineSegmentAt28(CRawLineAttributes* self) {
        return (SLine*)(((nint)self) + 28);
    }
    /// <summary>
    /// Names do not line up one to one: lnDotted becomes DoubleDash, while lnDot is the one that
    /// becomes DotLine. Any value not listed falls to None, the same as lnNone.
    /// </summary>
    internal static MapEngine.LineStyle ToMapLineStyle(ELineStyle mapDrawLS) {
        switch (mapDrawLS) {
        case ELineStyle.lnNone:
            return MapEngine.LineStyle.None;
        case ELineStyle.lnSolid:
            return MapEngine.LineStyle.Solid;
        case ELineStyle.lnRail:
            return MapEngine.LineStyle.RailRoad;
        case ELineStyle.lnDashed:
            return MapEngine.LineStyle.DashLine;
        case ELineStyle.lnWide:
            return MapEngine.LineStyle.Wide;
        case ELineStyle.lnDotted:
            return MapEngine.LineStyle.DoubleDash;
        case ELineStyle.lnDot:
            return MapEngine.LineStyle.DotLine;
        case ELineStyle.lnAdminOutLine:
            return MapEngine.LineStyle.AdminOutLine;
        default:
            return MapEngine.LineStyle.None;
        }
    }
    /// <summary>
    /// ftNone yields Texture and ftSolid yields Color. The default branch turns ftEmpty into raw
    /// engine value 2 and every other input into raw value 1.
    /// </summary>
    internal static MapEngine.AreaFillType ToMapAreaFillType(EAreaFillType mapDrawFT) {
        switch (mapDrawFT) {
        case EAreaFillType.ftNone:
            return MapEngine.AreaFillType.Texture;
        case EAreaFillType.ftSolid:
            return MapEngine.AreaFillType.Color;
        default:
            return (MapEngine.AreaFillType)(mapDrawFT == EAreaFillType.ftEmpty ? 2 : 1);
        }
    }
    /// <summary>
    /// Unpacks a 32-bit ARGB value byte by byte: 0x80FF2010 gives a = 128, r = 255, g = 32, b = 16.
    /// </summary>
    internal static MapEngine.DrawingColor ToDrawingColor(uint color) {
        {
            MapEngine.DrawingColor _Result = new MapEngine.DrawingColor();
            // The cast to int makes the shift arithmetic, so an alpha of 0x80 or more yields a
            // negative int. The 0xff mask strips the extended sign bits and keeps a within 0..255.
            _Result.a = (short)(((int)color >> 24) & 0xff);
            _Result.r = (short)(((int)color >> 16) & 0xff);
            _Result.g = (short)(((int)color >> 8) & 0xff);
            _Result.b = (short)(color & 0xff);
            return _Result;
        }
    }
    /// <summary>
    /// Reads a flat native label record at fixed byte offsets. Flags at 276 and 284 become true
    /// when non-zero, and colours at 272 and 280 are unpacked through ToDrawingColor. Sizes and
    /// weight are plain ints, and font face and shield texture are read as null-terminated byte
    /// strings.
    /// </summary>
    internal static unsafe MapEngine.LabelAttributes ToLabelAttributes(CRawLabelAttributesBase* src) {
        {
            MapEngine.LabelAttributes _Result = new MapEngine.LabelAttributes();
            _Result.border = (*(byte*)(((nint)src) + 276) != 0);
            _Result.border_color = ToDrawingColor(*(uint*)(((nint)src) + 280));
            _Result.center = (*(byte*)(((nint)src) + 284) != 0);
            _Result.color = ToDrawingColor(*(uint*)(((nint)src) + 272));
            // The font face buffer starts at 8 and the next field, font_size, sits at 264, which
            // leaves 256 bytes for the name and its terminator.
            _Result.font_face = new string((sbyte*)(((nint)src) + 8));
            _Result.font_size = *(int*)(((nint)src) + 264);
            _Result.font_weight = *(int*)(((nint)src) + 268);
            _Result.shield_height = *(int*)(((nint)src) + 548);
            _Result.shield_texture_file = new string((sbyte*)(((nint)src) + 285));
            return _Result;
        }
    }
    internal static unsafe MapEngine.PegIcon ToPegIcon(PegIconData* src) {
        return null;
    }
    /// <summary>
    /// Zeroes only the first 32-bit word and returns self so the call can be chained.
    /// ClearGiRecord, ClearImRecord and ClearIoRecord do the same for their record types.
    /// </summary>
    internal static unsafe GhRecord* ClearGhRecord(GhRecord* self) {
        *(int*)(((nint)self) + 0) = 0;
        return self;
    }
    internal static unsafe GiRecord* ClearGiRecord(GiRecord* self) {
        *(int*)(((nint)self) + 0) = 0;
        return self;
    }
    internal static unsafe ImRecord* ClearImRecord(ImRecord* self) {
        *(int*)(((nint)self) + 0) = 0;
        return self;
    }
    internal static unsafe IoRecord* ClearIoRecord(IoRecord* self) {
        *(int*)(((nint)self) + 0) = 0;
        return self;
    }
    /// <summary>
    /// Passes both objects to fal, each viewed as its ScreenIcon part, then returns self so
    /// assignments can chain.
    /// </summary>
    internal static unsafe ScreenIconCentered* AssignScreenIconCentered(ScreenIconCentered* self, ScreenIconCentered* other) {
        fal((ScreenIcon*)self, (ScreenIcon*)other);
        return self;
    }
    internal static unsafe void DestroyLg(std.AuxHolder* self) {
        emt((std.AuxHolderAlt*)self);
    }
    internal static unsafe void DestroyLk(std.lk* self) {
        faj((std.lq*)self);
    }
    /// <summary>
    /// Runs ResetIteratorBase on the iterator viewed as std._Iterator_base_aux and returns it.
    /// ResetLuIterator does the same for std.lu.
    /// </summary>
    internal static unsafe std.ls* ResetLsIterator(std.ls* self) {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }
    internal static unsafe std.lu* ResetLuIterator(std.lu* self) {
        ResetIteratorBase((std._Iterator_base_aux*)self);
        return self;
    }
    /// <summary>
    /// Stores longitude at offset 0 and latitude at offset 8; the arguments arrive in lon-then-lat
    /// order.
    /// </summary>
    internal static unsafe WPoint* SetWPointLonLat(WPoint* self, double lon, double lat) {
        *(double*)(((nint)self) + 8) = lat;
        *(double*)(((nint)self) + 0) = lon;
        return (WPoint*)self;
    }
    /// <summary>
    /// Sets bth from btj multiplied by 24. Both time conversions below scale by bth, so they depend
    /// on this having run.
    /// </summary>
    internal static void InitTimeScale() {
        bth = btj * 24;
    }
    /// <summary>
    /// Multiplies the OLE date's double by bth. ConvertTimeExToOle divides by the same factor, so a
    /// round trip returns the original value apart from floating-point rounding.
    /// </summary>
    internal static unsafe TimeEx* ConvertOleToTimeEx(TimeEx* self, ATL.COleDateTime* ole_time) {
        {
            *(double*)(((nint)self) + 0) = *(double*)(((nint)ole_time) + 0) * bth;
            return self;
        }
    }
    internal static unsafe double ConvertTimeExToOle(TimeEx* self) {
        return *(double*)(((nint)self) + 0) / bth;
    }
    /// <summary>
    /// Interpolates between two angles in radians: delta 0 returns value1, delta 1 returns value2,
    /// and values in between move along the shorter arc.
    /// </summary>
    internal static double InterpolateAngle(double value1, double value2, double delta) {
        {
            double diff = value1 - value2;
            double value;
            // When the angles are more than pi apart, the smaller one is raised by 2 pi so the
            // blend crosses the ±pi seam instead of sweeping the long way. Example: value1 = 3.0,
            // value2 = -3.0 and delta = 0.75 give value2 = 3.2832 and value = 3.0 - (-0.2832 *
            // 0.75) = 3.2124.
            if (System.Math.Abs(diff) > 3.14159265358979) {
                if (value1 < value2) {
                    value1 = value1 + 6.28318530717958;
                }
                else {
                    value2 = value2 + 6.28318530717958;
                }
                value = value1 - (value1 - value2) * delta;
                // Wraps the blended value back into -pi..pi. In the example above, 3.2124 exceeds
                // pi and becomes 3.2124 - 6.2832 = -3.0708.
                if (value > 3.14159265358979) {
                    value = value - 6.28318530717958;
                }
                else if (value < -3.14159265358979) {
                    value = value + 6.28318530717958;
                }
            }
            else {
                // Angles within pi of each other are blended linearly: value1 = 0.5, value2 = 1.5
                // and delta = 0.5 give 0.5 - (-1.0 * 0.5) = 1.0.
                value = value1 - diff * delta;
            }
            return value;
        }
    }
    /// <summary>
    /// Writes the 64-bit value straight into the first eight bytes of the CTime and returns it.
    /// </summary>
    internal static unsafe ATL.CTime* SetCTimeFromLong(ATL.CTime* self, long time) {
        *(long*)(((nint)self) + 0) = time;
        return self;
    }
    /// <summary>
    /// One HRESULT value is routed to AfxThrowMemoryException, and every other value reaches
    /// AfxThrowOleException, so this method never returns normally.
    /// </summary>
    internal static void ThrowIfFailed(int hr) {
        {
            if (hr == -2147024882) {
                AfxThrowMemoryException();
            }
            AfxThrowOleException(hr);
        }
    }
    /// <summary>
    /// Hands dja the address of the date's double at offset 0, so the result is written in place,
    /// and passes dja's int result back.
    /// </summary>
    internal static unsafe int SetOleDateFromSystemTime(ATL.COleDateTime* self, _SYSTEMTIME* systimeSrc) {
        {
            return dja(systimeSrc, (double*)(((nint)self) + 0));
        }
    }
    internal static unsafe double GetOleDateValue(ATL.COleDateTime* self) {
        return *(double*)(((nint)self) + 0);
    }
    /// <summary>
    /// Zeroes the first two 32-bit words and returns self; nothing is freed here.
    /// </summary>
    internal static unsafe c_string_buf* ResetStringBuffer(c_string_buf* self) {
        *(int*)(((nint)self) + 0) = 0;
        *(int*)(((nint)self) + 4) = 0;
        return self;
    }
    /// <summary>
    /// Copies only the 16-bit value at offset 0 from s, then returns self.
    /// </summary>
    internal static unsafe InStreetPos* AssignInStreetPos(InStreetPos* self, InStreetPos* s) {
        {
            *(ushort*)(((nint)self) + 0) = *(ushort*)(((nint)s) + 0);
            return self;
        }
    }
    /// <summary>
    /// The implementation holds two AddressSearcher instances, at offsets 8 and 144. Both are
    /// passed to fbd, the one at 8 first.
    /// </summary>
    internal static unsafe void ReleaseAddressSearchers(UnmanagedAddrSearchImpl* self) {
        {
            fbd((AddressSearcher*)(((nint)self) + 8));
            fbd((AddressSearcher*)(((nint)self) + 144));
        }
    }
    /// <summary>
    /// Reads through the searcher at offset 8, the same one SearchAddressByString and
    /// SearchAddressByParts pass to fba and fay. The bool from fbc is returned as is.
    /// </summary>
    internal static unsafe bool TryGetAddressPoint(UnmanagedAddrSearchImpl* self, uint index, tag_GPOINT* pt) {
        return fbc((AddressSearcher*)(((nint)self) + 8), index, pt);
    }
    internal static unsafe bool SearchAddressByString(UnmanagedAddrSearchImpl* self, ATL.NativeHandle* search_string, bool is_exact, int max_results) {
        // Passes the searcher at offset 8 and the session pointer stored at offset 0 to fba, with
        // the search string converted through evq first.
        return fba((AddressSearcher*)(((nint)self) + 8), *(CMapSession**)(((nint)self) + 0), evq((ATL.StringView*)search_string), is_exact, max_results);
    }
    internal static unsafe bool SearchAddressByParts(UnmanagedAddrSearchImpl* self, ATL.NativeHandle* house, ATL.NativeHandle* street, ATL.NativeHandle* city, ATL.NativeHandle* state, ATL.NativeHandle* zip, int max_results) {
        // Uses the same searcher and session as SearchAddressByString. Each of the five address
        // parts is converted through evq, in house, street, city, state, zip order, before fay is
        // called.
        return fay((AddressSearcher*)(((nint)self) + 8), *(CMapSession**)(((nint)self) + 0), evq((ATL.StringView*)house), evq((ATL.StringView*)street), evq((ATL.StringView*)city), evq((ATL.StringView*)state), evq((ATL.StringView*)zip), max_results);
    }
    /// <summary>
    /// Assigns seven 4-byte handle fields at offsets 0 to 24 one by one through euz, each from the
    /// matching offset of other; self is returned for chaining.
    /// </summary>
    internal static unsafe FullAddress* AssignFullAddress(FullAddress* self, FullAddress* other) {
        {
            euz(((ATL.NativeHandle*)(((nint)self) + 0)), ((ATL.NativeHandle*)(((nint)other) + 0)));
            euz(((ATL.NativeHandle*)(((nint)self) + 4)), ((ATL.NativeHandle*)(((nint)other) + 4)));
            euz(((ATL.NativeHandle*)(((nint)self) + 8)), ((ATL.NativeHandle*)(((nint)other) + 8)));
            euz(((ATL.NativeHandle*)(((nint)self) + 12)), ((ATL.NativeHandle*)(((nint)other) + 12)));
            euz(((ATL.NativeHandle*)(((nint)self) + 16)), ((ATL.NativeHandle*)(((nint)other) + 16)));
            euz(((ATL.NativeHandle*)(((nint)self) + 20)), ((ATL.NativeHandle*)(((nint)other) + 20)));
            euz(((ATL.NativeHandle*)(((nint)self) + 24)), ((ATL.NativeHandle*)(((nint)other) + 24)));
        }
        return self;
    }
    /// <summary>
    /// Uses the second searcher at offset 144, not the one the search methods use. The int index is
    /// passed to fap as unsigned, so -1 arrives as 4294967295.
    /// </summary>
    internal static unsafe AddressSearcher.PlacesInfo* GetPlacesInfoAt(UnmanagedAddrSearchImpl* self, int index) {
        return fap((AddressSearcher*)(((nint)self) + 144), (uint)index);
    }
    /// <summary>
    /// Chooses between two containers inside the implementation: offset 280 when is_addresses is
    /// true, offset 312 otherwise. The chosen one is handed to dlp together with state.
    /// </summary>
    internal static unsafe std.NativeBlock24* GetAddressStateList(UnmanagedAddrSearchImpl* self, bool is_addresses, ATL.NativeHandle* state) {
        if (is_addresses) {
            return dlp((std.mi*)(((nint)self) + 280), state);
        }
        else {
            return dlp((std.mi*)(((nint)self) + 312), state);
        }
    }
    /// <summary>
    /// Runs djt on the object first, then frees its memory only when bit 0 of flags is set. The
    /// same pointer is returned either way, so after a call with flags 1 it must not be
    /// dereferenced.
    /// </summary>
    internal static unsafe void* DeleteUnmanagedAddrSearch(UnmanagedAddrSearchImpl* self, uint flags) {
        {
            djt(self);
            if ((flags & 0x1) != 0) {
                delete(((void*)self));
            }
            return ((void*)self);
        }
    }
    /// <summary>
    /// Calls dla on the block embedded at offset 4 and returns self.
    /// </summary>
    internal static unsafe AddressSearcher.AddressInfo* ReleaseAddressInfo(AddressSearcher.AddressInfo* self) {
        {
            dla((std.NativeBlock24*)(((nint)self) + 4));
            return self;
        }
    }
    /// <summary>
    /// The uint vector keeps its first-element pointer at offset 12, one-past-last at 16 and end of
    /// storage at 20. The size is the byte distance shifted right by 2, so pointers 40 bytes apart
    /// give 10 elements.
    /// </summary>
    internal static unsafe uint GetUIntVectorSize(std.NativeBlock24* self) {
        return (uint)(*(int*)(((nint)self) + 16) - *(int*)(((nint)self) + 12) >> 2);
    }
    internal static unsafe bool IsUIntVectorEmpty(std.NativeBlock24* self) {
        // Masking with -4 drops the low two bits, so this is true exactly when the byte distance
        // is under 4, matching a size of 0.
        return ((*(int*)(((nint)self) + 16) - *(int*)(((nint)self) + 12)) & -4) == 0;
    }
    /// <summary>
    /// Checks the position against the current size before indexing. With 10 elements, any _Pos of
    /// 10 or more reaches _invalid_parameter_noinfo, and _Pos 3 yields first + 12 bytes.
    /// </summary>
    internal static unsafe uint* GetUIntVectorAt(std.NativeBlock24* self, uint _Pos) {
        {
            uint _Count = (uint)(*(int*)(((nint)self) + 16) - *(int*)(((nint)self) + 12)) >> 2;
            if (_Pos >= _Count) {
                _invalid_parameter_noinfo();
            }
            return (uint*)((int)(_Pos * 4) + (nint)(*(uint**)(((nint)self) + 12)));
        }
    }
    /// <summary>
    /// Word 0 of the result is zeroed, checked, then set to the vector's word 0 as its owner; word
    /// 4 gets the first-element pointer. A first pointer beyond last is reported through
    /// _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe std.mc* BeginFullDescrIterator(std.mj* self, std.mc* result) {
        FULLDESCR* _Myptr = *(FULLDESCR**)(((nint)self) + 12);
        *(int*)(((nint)result) + 0) = 0;
        if (((nuint)_Myptr > (uint)(*(FULLDESCR**)(((nint)self) + 16))))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(FULLDESCR**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    internal static unsafe uint GetFullDescrVectorSize(std.mj* self) {
        // FULLDESCR elements are 12 bytes, so the size is the byte distance between offsets 12 and
        // 16 divided by 12: 36 bytes give 3.
        return (uint)((*(int*)(((nint)self) + 16) - *(int*)(((nint)self) + 12)) / 12);
    }
    internal static unsafe bool IsFullDescrVectorEmpty(std.mj* self) {
        return (*(int*)(((nint)self) + 16) - *(int*)(((nint)self) + 12)) / 12 == 0;
    }
    /// <summary>
    /// Bounds-checked like GetUIntVectorAt, but with 12-byte elements: _Pos 2 in a 3-element vector
    /// returns first + 24 bytes.
    /// </summary>
    internal static unsafe FULLDESCR* GetFullDescrAt(std.mj* self, uint _Pos) {
        {
            uint _Count = (uint)((*(int*)(((nint)self) + 16) - *(int*)(((nint)self) + 12)) / 12);
            if (_Pos >= _Count) {
                _invalid_parameter_noinfo();
            }
            return (FULLDESCR*)((_Pos * 12) + (nint)(*(FULLDESCR**)(((nint)self) + 12)));
        }
    }
    /// <summary>
    /// Fills the iterator with the map's word 0 as its owner and the node pointer held at offset 24
    /// of the map as its position.
    /// </summary>
    internal static unsafe std.md.iterator* BeginMapIterator(std.md* self, std.md.iterator* result) {
        *(int*)(((nint)result) + 4) = *(int*)(((nint)self) + 24);
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        return result;
    }
    internal static unsafe uint GetMapSize(std.md* self) {
        // The element count is stored at offset 28, so the size is read directly without walking
        // the tree.
        return ((uint)((uint)(*(int*)(((nint)self) + 28))));
    }
    /// <summary>
    /// Zeroes both owner and node, leaving an iterator tied to no map; IsConstIteratorEqual sends
    /// such an iterator to _invalid_parameter_noinfo.
    /// </summary>
    internal unsafe static std.md.const_iterator* InitConstIterator(std.md.const_iterator* self) {
        {
            *(int*)(((nint)self) + 0) = 0;
            *(int*)(((nint)self) + 4) = 0;
            return self;
        }
    }
    internal static unsafe std.md.const_iterator* ResetConstIterator(std.md.const_iterator* self) {
        dnx(self);
        return self;
    }
    internal static unsafe bool IsConstIteratorEqual(std.md.const_iterator* self, std.md.const_iterator* _Right) {
        // Both iterators must carry the same non-zero owner word, or _invalid_parameter_noinfo is
        // called before their node words at offset 4 are compared. IsConstIteratorNotEqual applies
        // the same check and returns the opposite result.
        uint _Mycont = (uint)*(int*)(((nint)self) + 0);
        if (_Mycont == 0 || (uint)*(int*)(((nint)self) + 0) != (uint)*(int*)(((nint)_Right) + 0))
            _invalid_parameter_noinfo();
        return *(int*)(((nint)self) + 4) == *(int*)(((nint)_Right) + 4);
    }
    internal static unsafe bool IsConstIteratorNotEqual(std.md.const_iterator* self, std.md.const_iterator* _Right) {
        uint _Mycont = (uint)*(int*)(((nint)self) + 0);
        if (_Mycont == 0 || (uint)*(int*)(((nint)self) + 0) != (uint)*(int*)(((nint)_Right) + 0))
            _invalid_parameter_noinfo();
        return *(int*)(((nint)self) + 4) != *(int*)(((nint)_Right) + 4);
    }
    /// <summary>
    /// Each Destroy...Buffer helper frees the single block whose pointer is stored at offset 0 of
    /// its holder.
    /// </summary>
    internal static unsafe void DestroyMsBuffer(std.ms* self) {
        delete(((void*)*(std.aa**)(((nint)self) + 0)));
    }
    internal unsafe static void DestroyMwBuffer(std.mw* self) {
        delete(((void*)*(std.ab**)(((nint)self) + 0)));
    }
    internal unsafe static void DestroyMxBuffer(std.mx* self) {
        delete(((void*)*(std.ac**)(((nint)self) + 0)));
    }
    internal unsafe static std.my* ResetMy(std.my* self) {
        {
            *(int*)(((nint)self) + 0) = 0;
            return self;
        }
    }
    internal static unsafe void DestroyMzBuffer(std.mz* self) {
        delete(((void*)*(std.ad**)(((nint)self) + 0)));
    }
    internal unsafe static std.na* ResetNa(std.na* self) {
        {
            *(int*)(((nint)self) + 0) = 0;
            return self;
        }
    }
    internal unsafe static void DestroyNbBuffer(std.nb* self) {
        delete(((void*)*(std.ae**)(((nint)self) + 0)));
    }
    internal static unsafe void DestroyNcBuffer(std.nc* self) {
        delete(((void*)*(std.af**)(((nint)self) + 0)));
    }
    /// <summary>
    /// Counts 4-byte slots from the first-element pointer to the end-of-storage pointer at offset
    /// 20. An unallocated vector, with a null first pointer, reports 0.
    /// </summary>
    internal static unsafe uint GetUIntVectorCapacity(std.NativeBlock24* self) {
        uint* _First = *(uint**)(((nint)self) + 12);
        return ((uint)((uint)((_First == null ? 0 : ((uint*)(*(uint**)(((nint)self) + 20)) - _First)))));
    }
    internal static unsafe std.mb* BeginUIntVectorIterator(std.NativeBlock24* self, std.mb* result) {
        uint* _Myptr = *(uint**)(((nint)self) + 12);
        *(int*)(((nint)result) + 0) = 0;
        if (((nuint)_Myptr > (uint)(*(uint**)(((nint)self) + 16))))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(uint**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    /// <summary>
    /// Positions the const iterator at the pointer at offset 16, one past the last element, which
    /// is the place EndUIntVectorIterator also points. BeginUIntVectorConstIteratorAlt starts at
    /// offset 12 instead.
    /// </summary>
    internal static unsafe std.nd* BeginUIntVectorConstIterator(std.NativeBlock24* self, std.nd* result) {
        uint* _Myptr = *(uint**)(((nint)self) + 16);
        *(int*)(((nint)result) + 0) = 0;
        if (((uint)*(uint**)(((nint)self) + 12) > (nuint)_Myptr))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(uint**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    internal static unsafe std.mb* EndUIntVectorIterator(std.NativeBlock24* self, std.mb* result) {
        uint* _Myptr = *(uint**)(((nint)self) + 16);
        *(int*)(((nint)result) + 0) = 0;
        if (((uint)*(uint**)(((nint)self) + 12) > (nuint)_Myptr))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(uint**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    /// <summary>
    /// Always clears the three pointers first, so a zero request leaves an empty, unallocated
    /// vector and returns false.
    /// </summary>
    internal static unsafe bool ReserveUIntVector(std.NativeBlock24* self, uint _Capacity) {
        *(int*)(((nint)self) + 12) = 0;
        *(int*)(((nint)self) + 16) = 0;
        *(int*)(((nint)self) + 20) = 0;
        if (_Capacity == 0) {
            return (false);
        }
        // 1073741823 is the largest count whose byte size, count * 4, still fits in 32 bits;
        // 1073741824 * 4 would wrap to 0. Larger requests therefore go to dom before any
        // allocation.
        if (1073741823 < _Capacity) {
            dom();
        }
        // After allocation, first and last both point at the new block, so the vector is empty.
        // End of storage lies _Capacity * 4 bytes further: a capacity of 8 sets it 32 bytes past
        // the start.
        uint* _Ptr = dop((std.NativeMarker*)(((nint)self) + 8), _Capacity);
        *(uint**)(((nint)self) + 12) = _Ptr;
        *(uint**)(((nint)self) + 16) = _Ptr;
        *(int*)(((nint)self) + 20) = (int)((_Capacity * 4) + (nint)_Ptr);
        return true;
    }
    /// <summary>
    /// Frees the block only when one exists, then zeroes all three pointers. Size and capacity then
    /// read as 0, and a second call frees nothing.
    /// </summary>
    internal static unsafe void ClearUIntVector(std.NativeBlock24* self) {
        uint* _Ptr = *(uint**)(((nint)self) + 12);
        if (_Ptr != null) {
            delete(((void*)_Ptr));
        }
        *(int*)(((nint)self) + 12) = 0;
        *(int*)(((nint)self) + 16) = 0;
        *(int*)(((nint)self) + 20) = 0;
    }
    /// <summary>
    /// Writes *_Val into _Count consecutive 4-byte slots starting at _Ptr and returns the slot
    /// after the last one written. A _Count of 0 writes nothing and returns _Ptr.
    /// </summary>
    internal unsafe static uint* UninitFillUInt(std.NativeBlock24* self, uint* _Ptr, uint _Count, uint* _Val) {
        uint* _Mark;
        uint _Cnt = _Count;
        for (_Mark = _Ptr; 0 < _Count; --_Count)
            *(int*)(_Mark++) = *(int*)(((nint)_Val) + 0);
        return (uint*)((int)(_Cnt * 4) + (nint)_Ptr);
    }
    internal static unsafe std.ms* AllocateAuxContMs(std.ms* self, std.NativeMarker* _Al) {
        void* _Mem = @new(4u);
        std._Aux_cont* x = null;
        bool _Constructed = false;
        try {
            if (_Mem != null) {
                *(std.ms**)_Mem = self;
                x = (std._Aux_cont*)_Mem;
            }
            _Constructed = true;
        }
        finally {
            // Releases the block only when the try body is left before _Constructed is set, so a
            // normal pass keeps it.
            if (!_Constructed) {
                delete(_Mem, _Mem);
            }
        }
        *(std._Aux_cont**)(((nint)self) + 0) = x;
        return self;
    }
    internal static unsafe void DestroyNeBuffer(std.ne* self) {
        delete(((void*)*(std.ag**)(((nint)self) + 0)));
    }
    internal static unsafe std.NativeMarker* GetAllocatorIdentity(std.NativeMarker* self) {
        return self;
    }
    /// <summary>
    /// Copies nothing: self is returned unchanged and other is not read.
    /// </summary>
    internal unsafe static std.NativeMarker* AssignAllocator(std.NativeMarker* self, std.NativeMarker* other) {
        return self;
    }
    internal static unsafe uint GetFullDescrVectorCapacity(std.mj* self) {
        FULLDESCR* _First = *(FULLDESCR**)(((nint)self) + 12);
        // Uses the same null check as the uint version, but with 12-byte elements: a first pointer
        // and end of storage 120 bytes apart give 10.
        return ((uint)((_First == null ? 0 : (int)((nint)(*(FULLDESCR**)(((nint)self) + 20)) - (nint)_First) / 12)));
    }
    internal static unsafe std.nf* BeginFullDescrConstIterator(std.mj* self, std.nf* result) {
        FULLDESCR* _Myptr = *(FULLDESCR**)(((nint)self) + 12);
        *(int*)(((nint)result) + 0) = 0;
        if (((nuint)_Myptr > (uint)(*(FULLDESCR**)(((nint)self) + 16))))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(FULLDESCR**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    internal static unsafe std.nf* EndFullDescrConstIterator(std.mj* self, std.nf* result) {
        FULLDESCR* _Myptr = *(FULLDESCR**)(((nint)self) + 16);
        *(int*)(((nint)result) + 0) = 0;
        if (((uint)*(FULLDESCR**)(((nint)self) + 12) > (nuint)_Myptr))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(FULLDESCR**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    /// <summary>
    /// Follows the same pattern as ReserveUIntVector with 12-byte elements. 357913941 is 4294967295
    /// / 12 rounded down, the largest count whose byte size fits in 32 bits, and requests above it
    /// go to dou.
    /// </summary>
    internal static unsafe bool ReserveFullDescrVector(std.mj* self, uint _Capacity) {
        *(int*)(((nint)self) + 12) = 0;
        *(int*)(((nint)self) + 16) = 0;
        *(int*)(((nint)self) + 20) = 0;
        if (_Capacity == 0) {
            return (false);
        }
        if (357913941 < _Capacity) {
            dou();
        }
        // dox supplies the block from the allocator at offset 8, and end of storage is set
        // _Capacity * 12 bytes past its start.
        FULLDESCR* _Ptr = dox((std.mt*)(((nint)self) + 8), _Capacity);
        *(FULLDESCR**)(((nint)self) + 12) = _Ptr;
        *(FULLDESCR**)(((nint)self) + 16) = _Ptr;
        *(int*)(((nint)self) + 20) = (int)((_Capacity * 12) + (nint)_Ptr);
        return true;
    }
    internal static unsafe void ClearFullDescrVector(std.mj* self) {
        FULLDESCR* _Ptr = *(FULLDESCR**)(((nint)self) + 12);
        if (_Ptr != null) {
            delete(((void*)_Ptr));
        }
        *(int*)(((nint)self) + 12) = 0;
        *(int*)(((nint)self) + 16) = 0;
        *(int*)(((nint)self) + 20) = 0;
    }
    /// <summary>
    /// Builds the same two-way link as AllocateAuxContMs, here for a std.mw holder.
    /// </summary>
    internal static unsafe std.mw* AllocateAuxContMw(std.mw* self, std.mt* _Al) {
        void* _Mem = @new(4u);
        std._Aux_cont* x = null;
        bool _Constructed = false;
        try {
            if (_Mem != null) {
                *(std.mw**)_Mem = self;
                x = (std._Aux_cont*)_Mem;
            }
            _Constructed = true;
        }
        finally {
            if (!_Constructed) {
                delete(_Mem, _Mem);
            }
        }
        *(std._Aux_cont**)(((nint)self) + 0) = x;
        return self;
    }
    internal static unsafe void DestroyNgBuffer(std.ng* self) {
        delete(((void*)*(std.ah**)(((nint)self) + 0)));
    }
    internal static unsafe std.mt* GetFullDescrAllocator(std.mt* self) {
        return self;
    }
    internal unsafe static std.mt* AssignFullDescrAllocator(std.mt* self, std.mt* other) {
        return self;
    }
    /// <summary>
    /// The map helpers use this tree node layout: left link at offset 0, right link at 8, the
    /// stored value at 12 and a marker byte at 41. A non-zero marker ends the walks in
    /// EraseMapTree.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNilFlag(std.nb._Node* _Pnode) {
        return (sbyte*)(((nint)_Pnode) + 41);
    }
    internal static unsafe ATL.NativeHandle* GetNodeValuePtr(std.nb._Node* _Pnode) {
        return ((ATL.NativeHandle*)(((nint)_Pnode) + 12));
    }
    internal static unsafe std.nb._Node** GetNodeLeftPtr(std.nb._Node* _Pnode) {
        return ((std.nb._Node**)_Pnode);
    }
    internal static unsafe std.nb._Node** GetNodeRightPtr(std.nb._Node* _Pnode) {
        return ((std.nb._Node**)(((nint)_Pnode) + 8));
    }
    internal static unsafe std.md.iterator* FindMapIterator(std.md* self, std.md.iterator* result, ATL.NativeHandle* _Keyval) {
        // dpe performs the lookup. The found node goes into word 4 and the map's word 0 becomes
        // the owner, so the result compares only with iterators of the same map.
        std.nb._Node* _Pnode = dpe(self, _Keyval);
        *(int*)(((nint)result) + 0) = 0;
        *(std.nb._Node**)(((nint)result) + 4) = _Pnode;
        if (self == null)
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        return result;
    }
    /// <summary>
    /// Each node's right subtree is erased recursively, while the left chain is followed in the
    /// loop, so recursion depth follows right links only. The left link is saved before dkp runs on
    /// the value at offset 12 and the node is deleted. A root whose marker at byte 41 is non-zero
    /// is left alone.
    /// </summary>
    internal static unsafe void EraseMapTree(std.md* self, std.nb._Node* _Rootnode) {
        std.nb._Node* _Pnext = _Rootnode;
        if (*(sbyte*)(((nint)_Rootnode) + 41) == 0) {
            do {
                EraseMapTree(self, *(std.nb._Node**)(((nint)_Pnext) + 8));
                _Pnext = *(std.nb._Node**)(((nint)_Pnext) + 0);
                dkp((std.mm*)(((nint)_Rootnode) + 12));
                delete(((void*)_Rootnode));
                _Rootnode = _Pnext;
            } while (*(sbyte*)(((nint)_Pnext) + 41) == 0);
        }
    }
    internal static unsafe std.nb._Node** GetMapHeadPtr(std.md* self) {
        // Returns the head pointer at offset 24 viewed as an array of node slots. GetMapRootPtr
        // steps one pointer into it (byte 4 of the head node), and GetMapNilPtr steps two (byte 8,
        // the slot GetNodeRightPtr reads).
        return (*(std.nb._Node***)(((nint)self) + 24));
    }
    internal static unsafe std.nb._Node** GetMapNilPtr(std.md* self) {
        return (*(std.nb._Node***)(((nint)self) + 24) + 2);
    }
    internal static unsafe std.nb._Node** GetMapRootPtr(std.md* self) {
        return (*(std.nb._Node***)(((nint)self) + 24) + 1);
    }
    internal static unsafe ATL.NativeHandle* GetMapKeyPtr(std.mm* _Val) {
        return ((ATL.NativeHandle*)_Val);
    }
    internal static unsafe void DestroyNoBuffer(std.no* self) {
        delete(((void*)*(std.ai**)(((nint)self) + 0)));
    }
    internal static unsafe std.nh* ReturnNhRef(std.nh* self) {
        return self;
    }
    internal static unsafe bool IsKeyLessThan(std.me* self, ATL.NativeHandle* _Left, ATL.NativeHandle* _Right) {
        // True only when evo returns a negative value for the pair, with the right operand passed
        // through evq first, exactly as in IsStringLess.
        return evo(_Left, evq((ATL.StringView*)_Right)) < 0;
    }
    internal static unsafe std.nb._Node* GetConstIteratorNode(std.md.const_iterator* self) {
        return (*(std.nb._Node**)(((nint)self) + 4));
    }
    /// <summary>
    /// Applies the same owner rule as FindMapIterator, but for a node supplied by the caller; a
    /// null map goes to _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe std.md.iterator* InitMapIterator(std.md.iterator* self, std.nb._Node* _Pnode, std.md* _Plist) {
        *(int*)(((nint)self) + 0) = 0;
        *(std.nb._Node**)(((nint)self) + 4) = _Pnode;
        if (_Plist == null)
            _invalid_parameter_noinfo();
        *(int*)(((nint)self) + 0) = *(int*)(((nint)_Plist) + 0);
        return self;
    }
    internal static unsafe std.md.iterator* IncrementMapIterator(std.md.iterator* self) {
        // The iterator shares the const_iterator layout, so dqe advances it in place.
        dqe(((std.md.const_iterator*)self));
        return self;
    }
    /// <summary>
    /// Accepts any pointer from first to last inclusive, so an end position is valid. A pointer
    /// outside that span, or a null vector, goes to _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe std.mc* InitFullDescrIteratorAt(std.mc* self, FULLDESCR* _Ptr, std._Container_base_aux* _Pvector) {
        *(int*)(((nint)self) + 0) = 0;
        if (_Pvector == null || ((uint)*(FULLDESCR**)(((nint)_Pvector) + 12) > (nuint)_Ptr || (nuint)_Ptr > (uint)(*(FULLDESCR**)(((nint)_Pvector) + 16))))
            _invalid_parameter_noinfo();
        *(int*)(((nint)self) + 0) = *(int*)(((nint)_Pvector) + 0);
        *(FULLDESCR**)(((nint)self) + 4) = _Ptr;
        return self;
    }
    internal static unsafe std.np* ClearNpValue(std.np* self) {
        {
            *(int*)(((nint)self) + 0) = 0;
            return self;
        }
    }
    internal unsafe static std.nq* ClearNqValue(std.nq* self) {
        {
            *(int*)(((nint)self) + 0) = 0;
            return self;
        }
    }
    internal static unsafe bool IsStringLess(ATL.NativeHandle* str1, ATL.NativeHandle* str2) {
        return evo(str1, evq((ATL.StringView*)str2)) < 0;
    }
    internal static unsafe std.nd* BeginUIntVectorConstIteratorAlt(std.NativeBlock24* self, std.nd* result) {
        uint* _Myptr = *(uint**)(((nint)self) + 12);
        *(int*)(((nint)result) + 0) = 0;
        if (((nuint)_Myptr > (uint)(*(uint**)(((nint)self) + 16))))
            _invalid_parameter_noinfo();
        *(int*)(((nint)result) + 0) = *(int*)(((nint)self) + 0);
        *(uint**)(((nint)result) + 4) = _Myptr;
        return result;
    }
    internal static unsafe uint GetUIntVectorMaxSize(std.NativeBlock24* self) {
        // Returns the same limit that ReserveUIntVector enforces before allocating.
        return (1073741823);
    }
    internal static unsafe void NoOpUIntRange(std.NativeBlock24* self, uint* _First, uint* _Last) {
    }
    internal static unsafe std.ne* AllocateAuxContNe(std.ne* self, std.NativeMarker* _Al) {
        void* _Mem = @new(4u);
        std._Aux_cont* x = null;
        bool _Constructed = false;
        try {
            if (_Mem != null) {
                *(std.ne**)_Mem = self;
                x = (std._Aux_cont*)_Mem;
            }
            _Constructed = true;
        }
        finally {
            if (!_Constructed) {
                delete(_Mem, _Mem);
            }
        }
        *(std._Aux_cont**)(((nint)self) + 0) = x;
        return self;
    }
    /// <summary>
    /// Ignores _Count and frees the whole block with delete.
    /// </summary>
    internal static unsafe void DeallocateBuffer(std.NativeMarker* self, uint* _Ptr, uint _Count) {
        delete(((void*)_Ptr));
    }
}
