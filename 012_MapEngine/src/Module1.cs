/*
 * Provides helpers for a lexem parser, plus a few map, string and UI wrappers, all working on raw
 * memory at fixed byte offsets. A Lexem is a 12-byte record: a string handle at 0, a type code at
 * 4 and an int flag at 8. A LexemVector keeps a container handle at 0, an allocator tag at 8, and
 * first, last and end-of-storage pointers at 12, 16 and 20. Iterators pair that container handle
 * (offset 0) with a Lexem pointer (offset 4), and the checked comparisons require both sides to
 * carry the same nonzero handle. Pointer fields are read and written as 32-bit ints.
 */
using System;
using System.Runtime.InteropServices;

using ATL;

// ReSharper disable InconsistentNaming

internal partial class Module1
{
    /// <summary>
    /// Writes the container pointer into the first 32-bit slot of self; LoadContainerHandle reads
    /// that same slot back, so the pair round-trips the pointer.
    /// </summary>
    internal static unsafe std._Aux_cont *StoreContainerHandle(std._Aux_cont *self, std._Container_base_aux *_Pcont)
    {
        *(int*)self = (int)_Pcont;
        return self;
    }

    internal static unsafe std._Container_base_aux *LoadContainerHandle(std._Aux_cont *self)
    {
        return (std._Container_base_aux*)*(int*)self;
    }

    /// <summary>
    /// Both this and FirstContainerBase return self untouched, and FirstContainerBase ignores
    /// other, so nothing is copied between container bases.
    /// </summary>
    internal static unsafe std._Container_base_aux *ReturnContainerBase(std._Container_base_aux *self)
    {
        return self;
    }

    internal static unsafe std._Container_base_aux *FirstContainerBase(std._Container_base_aux *self, std._Container_base_aux *other)
    {
        return self;
    }

    internal static unsafe void ReleaseContainerBase(std._Container_base_aux *self)
    {
    }

    /// <summary>
    /// Zeroing the first slot detaches the iterator, so IteratorIsValid reports false for it
    /// afterwards.
    /// </summary>
    internal static unsafe std._Iterator_base_aux *ResetIteratorBase(std._Iterator_base_aux *self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Copies the container's first slot, which is the slot IteratorEquals compares, so two
    /// iterators filled from the same container compare equal.
    /// </summary>
    internal static unsafe void CopyIteratorFromContainer(std._Iterator_base_aux *self, std._Container_base_aux *_Pcont)
    {
        *(int*)self = *(int*)_Pcont;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std._Iterator_base_aux *self, std._Iterator_base_aux *_Other)
    {
        return *(int*)self == *(int*)_Other;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorIsValid(std._Iterator_base_aux *self)
    {
        // Any nonzero value in the first slot counts as valid, not only 1.
        int num = *(int*)self == 0 ? 0 : 1;
        return num != 0;
    }

    internal static unsafe sbyte *GetLogicErrorMessage(std.logic_error *self)
    {
        // The message comes from evl applied to a buffer that starts 12 bytes into the error
        // object.
        return evl((std.MessageBuffer*)((nint)self + 12));
    }

    internal static unsafe void TrimWhiteSpace(NativeHandle *str)
    {
        // evh runs before evg on the same string; keep this order when changing either call.
        evh(str);
        evg(str);
    }

    internal static unsafe int IsSeparatorWithValue(IsSeparatorOfValue *predicate, Lexem *lexem, NativeHandle *value)
    {
        int result;
        // Matches only lexems whose type code at offset 4 is 3 and for which evo returns zero,
        // given the lexem's handle and evq of value. Any other type gives 0 without evo being
        // called, and the predicate argument is not read.
        if (*(int*)((nint)lexem + 4) == 3 && evo((NativeHandle*)lexem, evq((StringView*)value)) == 0)
        {
            result = 1;
            return result;
        }
        result = 0;
        return result;
    }

    internal static unsafe int IsLexemOfTypeCheck(IsLexemOfType *predicate, Lexem *lexem, LexemType type)
    {
        // The predicate object is not read; the result is 1 only when the lexem's type code equals
        // type.
        return (*(int*)((nint)lexem + 4) != (int)type) ? 0 : 1;
    }

    internal static unsafe int IsEnabled(Lexem *lexem)
    {
        // Returns the raw flag at offset 8, so callers must treat any nonzero value as enabled.
        return *(int*)((nint)lexem + 8);
    }

    internal static unsafe int IsDigitalSequence(Lexem *lexem)
    {
        int result;
        // Needs both a nonzero flag at offset 8 and type code 0; a lexem of type 0 whose flag is
        // zero gives 0.
        if (*(int*)((nint)lexem + 8) != 0 && *(int*)((nint)lexem + 4) == 0)
        {
            result = 1;
            return result;
        }
        result = 0;
        return result;
    }

    internal static unsafe int IsBadDigitalSequence(Lexem *lexem)
    {
        int i = 0;
        int result = 0;
        // num is the lexem length from evr; only lexems that pass IsDigitalSequence and are longer
        // than 3 are examined further.
        int num = evr((StringView*)lexem);
        if (IsDigitalSequence(lexem) != 0 && num > 3)
        {
            i = 0;
            // Counts the leading positions where euy returns 48, stopping at the end of the lexem;
            // i ends up as the length of that prefix.
            if (0 < num)
            {
                if (euy((StringView*)lexem, i) == 48)
                {
                    do
                    {
                        i++;
                        if (i >= num)
                        {
                            break;
                        }
                    }
                    while (euy((StringView*)lexem, i) == 48);
                }
            }
            // Only what remains after the prefix counts. With num 6 and two leading 48s, 6-2=4 > 3
            // gives 1. With three leading 48s, 3 is not greater than 3, so the result is 0. If
            // every position is 48, nothing remains and the result is 0.
            if (num - i > 3)
            {
                result = 1;
            }
        }
        return result;
    }

    internal static unsafe int IsSeparatorOrMinus(Lexem *lexem)
    {
        // Type codes 2 and 3 both give 1; 3 is the code that IsSeparatorWithValue also requires.
        switch (*(int*)((nint)lexem + 4))
        {
            case 2:
            case 3:
                return 1;
        }
        return 0;
    }

    internal static unsafe void ClearLexem(Lexem *self)
    {
        euv((NativeHandle*)self);
    }

    /// <summary>
    /// The holder's string handle sits 4 bytes in; AssignLexemHolder and LexemMatchesValue use the
    /// same offset.
    /// </summary>
    internal static unsafe void ClearLexemHolder(std.ListNodeHandle *self)
    {
        euv((NativeHandle*)((nint)self + 4));
    }

    internal static unsafe std.ListNodeHandle *AssignLexemHolder(std.ListNodeHandle *self, std.ListNodeHandle *other)
    {
        // Passes both offset-4 handles to euw and returns self, so assignments can chain.
        euw((NativeHandle*)((nint)self + 4), (NativeHandle*)((nint)other + 4));
        return self;
    }

    internal static unsafe void ReleaseParserVectors(CoordinateParser *self)
    {
        // The three LexemVectors lie 24 bytes apart, which is one vector's size given its last
        // field at offset 20; crd runs on each in order.
        crd((std.LexemVector*)self);
        crd((std.LexemVector*)((nint)self + 24));
        crd((std.LexemVector*)((nint)self + 48));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(NativeHandle *str1, NativeHandle *str2)
    {
        // True only when evo returns zero for str1 and evq of str2.
        return evo(str1, evq((StringView*)str2)) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringStartsWithChar(NativeHandle *str1, sbyte ch2)
    {
        int result;
        // Needs a length of exactly 1 from evr as well as a first element equal to ch2, so a
        // longer string that starts with ch2 gives false.
        if (evr((StringView*)str1) == 1 && euy((StringView*)str1, 0) == ch2)
        {
            result = 1;
            return result != 0;
        }
        result = 0;
        return result != 0;
    }

    internal static unsafe std.LexemVector *AssignLexemVector(std.LexemVector *self, std.LexemVector *_Right)
    {
        // Self-assignment is skipped, so no element is destroyed and rebuilt over itself.
        if (self != _Right)
        {
            int rightLast = *(int*)((nint)_Right + 16);
            int rightFirst = *(int*)((nint)_Right + 12);
            // Counts are byte differences divided by the 12-byte Lexem size: 1036 - 1000 = 36
            // bytes is 3 lexems.
            int count = (rightLast - rightFirst) / 12;
            if (count == 0)
            {
                // An empty source clears self through crd instead of copying anything.
                crd(self);
            }
            else
            {
                int ownLast = *(int*)((nint)self + 16);
                int ownFirst = *(int*)((nint)self + 12);
                int size = (ownLast - ownFirst) / 12;
                // When the source fits in the current elements, ctb is applied from the source
                // range onto own first. From the pointer ctb returns up to the old last, lexems
                // get euv. With size 5 and count 3, lexems 3 and 4 are destroyed and last becomes
                // first plus 36 bytes; storage is kept.
                if ((uint)count <= (uint)size)
                {
                    Lexem *first = ctb((Lexem*)rightFirst, (Lexem*)rightLast, (Lexem*)ownFirst);
                    DestroyLexemRange(self, first, (Lexem*)*(int*)((nint)self + 16));
                    *(int*)((nint)self + 16) = (*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12)) / 12 * 12 + *(int*)((nint)self + 12);
                }
                else
                {
                    // Capacity stays 0 for a vector without storage, which forces the reallocation
                    // branch.
                    int capacity = 0;
                    if (ownFirst != 0)
                    {
                        capacity = (*(int*)((nint)self + 20) - ownFirst) / 12;
                    }
                    // Within capacity, ctb covers the first size source lexems over the existing
                    // ones. ctc then places the remaining source lexems starting at the old last,
                    // and its return value becomes the new last.
                    if ((uint)count <= (uint)capacity)
                    {
                        int sourceFirst = *(int*)((nint)_Right + 12);
                        Lexem *middle = (Lexem*)(size * 12 + sourceFirst);
                        ctb((Lexem*)sourceFirst, middle, (Lexem*)ownFirst);
                        *(int*)((nint)self + 16) = (int)ctc(self, middle, (Lexem*)*(int*)((nint)_Right + 16), (Lexem*)*(int*)((nint)self + 16));
                    }
                    else
                    {
                        // When capacity is too small, old lexems are destroyed and their block
                        // deleted before AllocateVector requests exactly count lexems, so earlier
                        // pointers into self are no longer usable. ctc then fills the new block
                        // from the whole source range.
                        if (ownFirst != 0)
                        {
                            DestroyLexemRange(self, (Lexem*)ownFirst, (Lexem*)ownLast);
                            delete((void*)*(int*)((nint)self + 12));
                        }
                        if (AllocateVector(self, (uint)((*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12)) / 12)))
                        {
                            *(int*)((nint)self + 16) = (int)ctc(self, (Lexem*)*(int*)((nint)_Right + 12), (Lexem*)*(int*)((nint)_Right + 16), (Lexem*)*(int*)((nint)self + 12));
                        }
                    }
                }
            }
        }
        return self;
    }

    internal static unsafe std.LexemIterator *BeginIteratorOf(std.LexemVector *self, std.LexemIterator *result)
    {
        // The container slot is cleared before the check, and first must not exceed last;
        // otherwise _invalid_parameter_noinfo is called before the fields are set.
        Lexem *ptr = (Lexem*)*(int*)((nint)self + 12);
        *(int*)result = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)self + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)self;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    internal static unsafe std.LexemIterator *EndIteratorOf(std.LexemVector *self, std.LexemIterator *result)
    {
        // Mirrors BeginIteratorOf but points at last, with the same first <= last requirement.
        Lexem *ptr = (Lexem*)*(int*)((nint)self + 16);
        *(int*)result = 0;
        if (!((uint)*(int*)((nint)self + 12) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)self;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    internal static unsafe std.LexemIterator *ResetLexemIterator(std.LexemIterator *self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe std.LexemIterator *AdvanceLexemIterator(std.LexemIterator *self, int _Off)
    {
        // cse does the movement on the same 8-byte layout seen as a const iterator;
        // RetreatLexemIterator reuses it with the offset negated.
        cse((std.LexemConstIterator*)self, _Off);
        return self;
    }

    internal static unsafe int IteratorDistance(std.LexemIterator *self, std.LexemConstIterator *_Right)
    {
        uint num = (uint)*(int*)self;
        // Both iterators must carry the same nonzero container handle, or
        // _invalid_parameter_noinfo is called before the distance is taken.
        if (num == 0u || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // The distance is in lexems: pointers 1060 and 1024 give 36/12 = 3, and the result is
        // negative when self comes before _Right.
        return (*(int*)((nint)self + 4) - *(int*)((nint)_Right + 4)) / 12;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorEquals(std.LexemConstIterator *self, std.LexemConstIterator *_Right)
    {
        uint num = (uint)*(int*)self;
        if (num == 0u || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) == *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorNotEquals(std.LexemConstIterator *self, std.LexemConstIterator *_Right)
    {
        uint num = (uint)*(int*)self;
        if (num == 0u || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(int*)((nint)self + 4) != *(int*)((nint)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorLess(std.LexemConstIterator *self, std.LexemConstIterator *_Right)
    {
        uint num = (uint)*(int*)self;
        if (num == 0u || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        // Pointers compare as unsigned 32-bit values, so the order follows address order within
        // one vector.
        return (uint)*(int*)((nint)self + 4) < (uint)*(int*)((nint)_Right + 4);
    }

    internal static unsafe void ReleaseAllocHolder(std.AllocHolder *self)
    {
        // Deletes the 4-byte block that InitAllocHolder hung off the first slot.
        delete((void*)*(int*)self);
    }

    internal static unsafe uint VectorSpareCount(std.LexemVector *self)
    {
        // Returns the full capacity in lexems, end of storage minus first over 12: first 1000 and
        // end 1120 give 10. A vector without storage gives 0.
        uint num = (uint)*(int*)((nint)self + 12);
        int num2;
        if (num == 0u)
        {
            num2 = 0;
            return (uint)num2;
        }
        num2 = (*(int*)((nint)self + 20) - (int)num) / 12;
        return (uint)num2;
    }

    internal static unsafe std.LexemConstIterator *BeginConstIteratorOf(std.LexemVector *self, std.LexemConstIterator *result)
    {
        Lexem *ptr = (Lexem*)*(int*)((nint)self + 12);
        *(int*)result = 0;
        if (!((nuint)ptr <= (uint)*(int*)((nint)self + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)self;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    internal static unsafe std.LexemConstIterator *EndConstIteratorOf(std.LexemVector *self, std.LexemConstIterator *result)
    {
        Lexem *ptr = (Lexem*)*(int*)((nint)self + 16);
        *(int*)result = 0;
        if (!((uint)*(int*)((nint)self + 12) <= (nuint)ptr))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)result = *(int*)self;
        *(int*)((nint)result + 4) = (int)ptr;
        return result;
    }

    internal static unsafe uint VectorSize(std.LexemVector *self)
    {
        // Size in lexems from the first and last pointers; an empty vector, where both are zero or
        // equal, gives 0.
        return (uint)((*(int*)((nint)self + 16) - *(int*)((nint)self + 12)) / 12);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocateVector(std.LexemVector *self, uint _Capacity)
    {
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
        // The three pointers are zeroed first, so a zero request leaves an empty vector and
        // returns false with nothing allocated.
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
            return result;
        }
        // Requests above 357913941 call csk before any allocation; VectorMaxSize and
        // AllocatorMaxSize report the same value.
        if (_Capacity > 357913941u)
        {
            csk();
        }
        // csm receives the allocator tag at offset 8. First and last both start at the new block,
        // and end of storage lies 12 bytes per requested lexem further on.
        Lexem *ptr = csm((std.TagHandle*)((nint)self + 8), _Capacity);
        *(int*)((nint)self + 12) = (int)ptr;
        *(int*)((nint)self + 16) = (int)ptr;
        *(int*)((nint)self + 20) = (int)((int)_Capacity * 12 + (nint)ptr);
        result = true;
        return result;
    }

    internal static unsafe void DestroyLexemRange(std.LexemVector *self, Lexem *_First, Lexem *_Last)
    {
        // Runs euv on each lexem in [_First, _Last), stepping 12 bytes at a time, without freeing
        // storage. DestroyLexemRangeAlloc and DestroyLexemRangeTagged perform the same walk.
        while (_First != _Last)
        {
            euv((NativeHandle*)_First);
            _First = (Lexem*)((nint)_First + 12);
        }
    }

    internal static unsafe void ClearLexemVector(std.LexemVector *self)
    {
        // With no storage, only the zeroing happens. Otherwise each lexem gets euv before the
        // block is deleted, and first, last and end are zero in both cases.
        uint num = (uint)*(int*)((nint)self + 12);
        if (num != 0u)
        {
            Lexem *last = (Lexem*)*(int*)((nint)self + 16);
            for (Lexem *ptr = (Lexem*)num; ptr != last; ptr = (Lexem*)((nint)ptr + 12))
            {
                euv((NativeHandle*)ptr);
            }
            delete((void*)*(int*)((nint)self + 12));
        }
        *(int*)((nint)self + 12) = 0;
        *(int*)((nint)self + 16) = 0;
        *(int*)((nint)self + 20) = 0;
    }

    internal static unsafe std.AllocHolder *InitAllocHolder(std.AllocHolder *self, std.TagHandle *_Al)
    {
        // A 4-byte block is allocated and given self's address, and self's first slot then points
        // at it; ReleaseAllocHolder deletes that block.
        void* ptr = @new(4u);
        std._Aux_cont* allocated = (std._Aux_cont*)ptr;
        // flag is set on both paths, so the finally calls the two-argument delete only if an
        // exception leaves the try early. A null allocation just stores null in self.
        bool flag = false;
        std._Aux_cont* holder;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = (int)self;
                holder = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                holder = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)allocated, ptr);
            }
        }
        *(int*)self = (int)holder;
        return self;
    }

    internal static unsafe void ReleaseAuxAllocator(std.AuxAllocHandle *self)
    {
        delete((void*)*(int*)self);
    }

    internal static unsafe std.TagHandle *ReturnAllocator(std.TagHandle *self)
    {
        return self;
    }

    internal static unsafe std.TagHandle *AssignAllocator(std.TagHandle *self, std.TagHandle *other)
    {
        return self;
    }

    internal static unsafe void DeallocateLexems(std.TagHandle *self, Lexem *_Ptr, uint count)
    {
        // count is not read; the whole block is deleted at once.
        delete((void*)_Ptr);
    }

    internal static unsafe std.LexemIterator *CreateLexemIteratorAt(std.LexemIterator *self, Lexem *_Ptr, std._Container_base_aux *_Pvector)
    {
        *(int*)self = 0;
        // The pointer must lie between the container's first and last at offsets 12 and 16,
        // inclusive of last so that an end iterator is accepted. A null container also fails the
        // check.
        if (_Pvector == null ||
            (uint)*(int*)((nint)_Pvector + 12) > (nuint)_Ptr ||
            !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Pvector;
        *(int*)((nint)self + 4) = (int)_Ptr;
        return self;
    }

    internal static unsafe std.LexemIterator *RetreatLexemIterator(std.LexemIterator *self, int _Off)
    {
        cse((std.LexemConstIterator*)self, -_Off);
        return self;
    }

    internal static unsafe std.LexemConstIterator *ResetConstLexemIterator(std.LexemConstIterator *self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    internal static unsafe int ConstIteratorDistance(std.LexemConstIterator *self, std.LexemConstIterator *_Right)
    {
        uint num = (uint)*(int*)self;
        if (num == 0u || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (*(int*)((nint)self + 4) - *(int*)((nint)_Right + 4)) / 12;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConstIteratorLessThan(std.LexemConstIterator *self, std.LexemConstIterator *_Right)
    {
        uint num = (uint)*(int*)self;
        if (num == 0u || (int)num != *(int*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return (uint)*(int*)((nint)self + 4) < (uint)*(int*)((nint)_Right + 4);
    }

    internal static unsafe std.CountHolder *ResetCountHolder(std.CountHolder *self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe std.SentinelHolder *ResetSentinelHolder(std.SentinelHolder *self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe uint VectorMaxSize(std.LexemVector *self)
    {
        // Fixed limit, equal to the threshold at which AllocateVector calls csk.
        return 357913941u;
    }

    internal static unsafe std.AuxAllocHandle *InitAuxAllocator(std.AuxAllocHandle *self, std.TagHandle *_Al)
    {
        // Same pattern as InitAllocHolder: a 4-byte block holding self's address hangs off self's
        // first slot, and ReleaseAuxAllocator deletes it.
        void* ptr = @new(4u);
        std._Aux_cont* allocated = (std._Aux_cont*)ptr;
        bool flag = false;
        std._Aux_cont* holder;
        try
        {
            if (ptr != null)
            {
                *(int*)ptr = (int)self;
                holder = (std._Aux_cont*)ptr;
                flag = true;
            }
            else
            {
                holder = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)allocated, ptr);
            }
        }
        *(int*)self = (int)holder;
        return self;
    }

    internal static unsafe void DeallocateAuxHandle(std.AuxDeleter *self, std._Aux_cont *_Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.LexemConstIterator *CreateConstLexemIteratorAt(std.LexemConstIterator *self, Lexem *_Ptr, std._Container_base_aux *_Pvector)
    {
        *(int*)self = 0;
        // Same inclusive range check as CreateLexemIteratorAt, producing a const iterator.
        if (_Pvector == null ||
            (uint)*(int*)((nint)_Pvector + 12) > (nuint)_Ptr ||
            !((nuint)_Ptr <= (uint)*(int*)((nint)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(int*)self = *(int*)_Pvector;
        *(int*)((nint)self + 4) = (int)_Ptr;
        return self;
    }

    internal static unsafe uint AllocatorMaxSize(std.TagHandle *self)
    {
        return 357913941u;
    }

    internal static unsafe std.LexemPredicate *InitLexemPredicate(std.LexemPredicate *self, IsLexemOfType *_Func, LexemType *_Right)
    {
        *(int*)((nint)self + 4) = *(int*)_Right;
        return self;
    }

    internal static unsafe void DestroyLexemRangeAlloc(Lexem *_First, Lexem *_Last, std.TagHandle *_Al)
    {
        while (_First != _Last)
        {
            euv((NativeHandle*)_First);
            _First = (Lexem*)((nint)_First + 12);
        }
    }

    /// <summary>
    /// Assigns _Val to every lexem in the range: euz for the handle, then the type and the flag.
    /// The offset 8 - 4 is the type slot at 4.
    /// </summary>
    internal static unsafe void FillLexemRange(Lexem *_First, Lexem *_Last, Lexem *_Val)
    {
        if (_First != _Last)
        {
            // Source field pointers are computed once, outside the loop.
            Lexem *ptr = (Lexem*)((nint)_Val + 4);
            Lexem *ptr2 = (Lexem*)((nint)_Val + 8);
            do
            {
                euz((NativeHandle*)_First, (NativeHandle*)_Val);
                *(int*)((nint)_First + 8 - 4) = *(int*)ptr;
                *(int*)((nint)_First + 8) = *(int*)ptr2;
                _First = (Lexem*)((nint)_First + 12);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe std.AuxDeleter *ReturnAuxDeleter(std.AuxDeleter *self, std.TagHandle *allocator)
    {
        return self;
    }

    internal static unsafe std.LexemPredicate *SetLexemPredicateType(std.LexemPredicate *self, IsLexemOfType *_Func, LexemType *_Right)
    {
        *(int*)((nint)self + 4) = *(int*)_Right;
        return self;
    }

    internal static unsafe std.ListNodeHandle *AssignLexemHolderValue(std.ListNodeHandle *self, IsSeparatorOfValue *_Func, NativeHandle *_Right)
    {
        // Stores the value that LexemMatchesValue compares type-3 lexems against.
        euw((NativeHandle*)((nint)self + 4), _Right);
        return self;
    }

    internal static unsafe Lexem *GetLexemIteratorPointer(std.LexemIterator *_It)
    {
        // Reads the raw pointer at offset 4 without any container or range check.
        return (Lexem*)*(int*)((nint)_It + 4);
    }

    internal static unsafe void SetLexemIteratorPointer(std.LexemIterator *_Dest, Lexem **_Src)
    {
        *(int*)((nint)_Dest + 4) = *(int*)_Src;
    }

    internal static unsafe std.random_access_iterator_tag *ReturnRandomAccessTag(std.random_access_iterator_tag *self, std.LexemIterator *first, std.LexemIterator *last)
    {
        return self;
    }

    /// <summary>
    /// Returns a default tag; only its type carries information.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag GetIteratorCategory(std.LexemIterator *first, std.LexemIterator *last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe Lexem *DereferenceLexemPointer(Lexem **_It)
    {
        return *_It;
    }

    internal static unsafe std.random_access_iterator_tag *ReturnRandomAccessTagPair(std.random_access_iterator_tag *self, Lexem **first, Lexem **last)
    {
        return self;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerIteratorCategory(Lexem **first, Lexem **last)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe Lexem *MoveLexemsForward(Lexem *_First, Lexem *_Last, Lexem *_Dest, std.random_access_iterator_tag category, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // The return is the end of the destination, _Dest plus the range's byte length, and is
        // computed even for an empty range.
        Lexem *result = (Lexem*)(((nint)_Last - (nint)_First) / 12 * 12 + (nint)_Dest);
        Lexem *ptr = _First;
        if (_First != _Last)
        {
            Lexem *ptr2 = (Lexem*)((nint)_Dest + 8);
            // ptr3 is the byte gap from destination to source, so ptr3 + ptr2 reads the source
            // flag: with _First 1000 and _Dest 2000, ptr2 at 2008 reads 1008.
            Lexem *ptr3 = (Lexem*)((nint)_First - (nint)_Dest);
            do
            {
                // Each step applies euz to the handle and copies the type at +4 and the flag at
                // +8. The walk runs front to back, so an overlapping destination must not start
                // after the source.
                euz((NativeHandle*)((nint)ptr2 - 8), (NativeHandle*)ptr);
                *(int*)((nint)ptr2 - 4) = *(int*)((nint)ptr + 4);
                *(int*)ptr2 = *(int*)((nint)ptr3 + (nint)ptr2);
                ptr = (Lexem*)((nint)ptr + 12);
                ptr2 = (Lexem*)((nint)ptr2 + 12);
            }
            while (ptr != _Last);
        }
        return result;
    }

    internal static unsafe void DestroyLexemRangeTagged(Lexem *_First, Lexem *_Last, std.TagHandle *_Al, std._Nonscalar_ptr_iterator_tag pointerTag)
    {
        while (_First != _Last)
        {
            euv((NativeHandle*)_First);
            _First = (Lexem*)((nint)_First + 12);
        }
    }

    internal static unsafe void FillLexemRangeValue(Lexem *_First, Lexem *_Last, Lexem *_Val)
    {
        if (_First != _Last)
        {
            Lexem *ptr = (Lexem*)((nint)_Val + 4);
            Lexem *ptr2 = (Lexem*)((nint)_Val + 8);
            do
            {
                // Same per-lexem assignment as FillLexemRange, writing the type directly at offset
                // 4.
                euz((NativeHandle*)_First, (NativeHandle*)_Val);
                *(int*)((nint)_First + 4) = *(int*)ptr;
                *(int*)((nint)_First + 8) = *(int*)ptr2;
                _First = (Lexem*)((nint)_First + 12);
            }
            while (_First != _Last);
        }
    }

    internal static unsafe std._Undefined_move_tag CreateUndefinedMoveTag(Lexem **iterator)
    {
        return default(std._Undefined_move_tag);
    }

    internal static unsafe Lexem *MoveLexemAssign(Lexem *self, Lexem *other)
    {
        // euz handles the string handle, and the type and flag ints are copied as they are.
        euz((NativeHandle*)self, (NativeHandle*)other);
        *(int*)((nint)self + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)self + 8) = *(int*)((nint)other + 8);
        return self;
    }

    internal static unsafe void DestroyLexemAt(std.TagHandle *self, Lexem *_Ptr)
    {
        euv((NativeHandle*)_Ptr);
    }

    internal static unsafe void SetLexemIteratorBase(std.LexemIterator *self, Lexem *_Base)
    {
        *(int*)((nint)self + 4) = (int)_Base;
    }

    internal static unsafe int LexemMatchesType(std.LexemPredicate *self, Lexem *_Left)
    {
        // Gives 1 when the lexem's type at offset 4 equals the type stored by InitLexemPredicate
        // or SetLexemPredicateType.
        return *(int*)((nint)_Left + 4) == *(int*)((nint)self + 4) ? 1 : 0;
    }

    internal static unsafe int LexemMatchesValue(std.ListNodeHandle *self, Lexem *_Left)
    {
        int result;
        // Same rule as IsSeparatorWithValue, with the comparison value taken from the holder's
        // offset 4.
        if (*(int*)((nint)_Left + 4) == 3 && evo((NativeHandle*)_Left, evq((StringView*)((nint)self + 4))) == 0)
        {
            result = 1;
            return result;
        }
        result = 0;
        return result;
    }

    internal static unsafe Lexem *UncheckedLexemIteratorBase(std.LexemIterator *_It, std._Different_checked_iterator_base_type_tag tag)
    {
        return (Lexem*)*(int*)((nint)_It + 4);
    }

    internal static unsafe Lexem *CopyLexemsForward(Lexem *_First, Lexem *_Last, Lexem *_Dest, std.forward_iterator_tag category, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // Copies front to back and returns one past the last destination lexem written; an empty
        // range returns _Dest unchanged.
        if (_First != _Last)
        {
            do
            {
                euz((NativeHandle*)_Dest, (NativeHandle*)_First);
                *(int*)((nint)_Dest + 4) = *(int*)((nint)_First + 4);
                *(int*)((nint)_Dest + 8) = *(int*)((nint)_First + 8);
                _Dest = (Lexem*)((nint)_Dest + 12);
                _First = (Lexem*)((nint)_First + 12);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    internal static unsafe Lexem *GetConstLexemIteratorPointer(std.LexemConstIterator *_It)
    {
        return (Lexem*)*(int*)((nint)_It + 4);
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag CreateConstIteratorCategory(std.LexemConstIterator *iterator, Lexem **pointer)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe Lexem *DereferenceLexemPointerUnchecked(Lexem **_It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    internal static unsafe Lexem *MoveLexemsBackward(Lexem *_First, Lexem *_Last, Lexem *_Dest, std.random_access_iterator_tag category, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // _Dest is the end of the destination, and the return is its start: _Dest minus the
        // range's byte length.
        Lexem *result = (Lexem*)((nint)_Dest - ((nint)_Last - (nint)_First) / 12 * 12);
        Lexem *ptr = _Last;
        if (_First != _Last)
        {
            Lexem *ptr2 = (Lexem*)((nint)_Dest + 8);
            // ptr3 = _Last - _Dest, so ptr3 + ptr2 lands on the flag of the source lexem being
            // read. Walking from the back keeps a destination that overlaps above the source
            // intact until each source lexem has been read.
            Lexem *ptr3 = (Lexem*)((nint)_Last - (nint)_Dest);
            do
            {
                ptr = (Lexem*)((nint)ptr - 12);
                ptr2 = (Lexem*)((nint)ptr2 - 12);
                euz((NativeHandle*)((nint)ptr2 - 8), (NativeHandle*)ptr);
                *(int*)((nint)ptr2 - 4) = *(int*)((nint)ptr + 4);
                *(int*)ptr2 = *(int*)((nint)ptr3 + (nint)ptr2);
            }
            while (ptr != _First);
        }
        return result;
    }

    internal static unsafe void DestroyLexem(Lexem *_Ptr)
    {
        euv((NativeHandle*)_Ptr);
    }

    internal static unsafe void* DeleteLexemBuffer(Lexem *self, uint flags)
    {
        euv((NativeHandle*)self);
        // Bit 0 of flags decides whether the memory is also deleted. euv runs either way, and self
        // is returned even after deletion.
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return self;
    }

    internal static unsafe Lexem *GetLexemIteratorBase(std.LexemIterator *self)
    {
        return (Lexem*)*(int*)((nint)self + 4);
    }

    internal static unsafe Lexem *GetConstLexemIteratorBaseUnchecked(std.LexemConstIterator *_It, std._Different_checked_iterator_base_type_tag tag)
    {
        return (Lexem*)*(int*)((nint)_It + 4);
    }

    internal static unsafe Lexem *CopyLexemsBackward(Lexem *_First, Lexem *_Last, Lexem *_Dest, std.forward_iterator_tag category, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        // Same backward walk as MoveLexemsBackward, using explicit pointers; returns the first
        // destination lexem written.
        if (_First != _Last)
        {
            do
            {
                _Last = (Lexem*)((nint)_Last - 12);
                _Dest = (Lexem*)((nint)_Dest - 12);
                euz((NativeHandle*)_Dest, (NativeHandle*)_Last);
                *(int*)((nint)_Dest + 4) = *(int*)((nint)_Last + 4);
                *(int*)((nint)_Dest + 8) = *(int*)((nint)_Last + 8);
            }
            while (_Last != _First);
        }
        return _Dest;
    }

    internal static unsafe Lexem *GetConstLexemIteratorBase(std.LexemConstIterator *self)
    {
        return (Lexem*)*(int*)((nint)self + 4);
    }

    /// <summary>
    /// Empty body, so no memory is released here.
    /// </summary>
    internal static unsafe void delete(void *memory, void *place)
    {
    }

    internal static unsafe void* PlacementAllocate(uint size, void *_Where)
    {
        // Returns the given address without allocating.
        return _Where;
    }

    internal static double abs(double _X)
    {
        return Math.Abs(_X);
    }

    internal static unsafe IAtlStringMgr *GetStringManager()
    {
        // Forwards to AfxGetStringManager.
        return AfxGetStringManager();
    }

    internal static double GetCachedCoefficient()
    {
        // Returns the static coe as stored; nothing is computed here.
        return coe;
    }

    internal static float sinf(float _X)
    {
        // Computed in double precision and narrowed to float; sin, cos and cosf do the same.
        return (float)Math.Sin(_X);
    }

    internal static float sin(float _X)
    {
        return (float)Math.Sin(_X);
    }

    internal static float cos(float _X)
    {
        return (float)Math.Cos(_X);
    }

    internal static float cosf(float _X)
    {
        return (float)Math.Cos(_X);
    }

    /// <summary>
    /// Copies the 16-bit value raw, with no conversion.
    /// </summary>
    internal static unsafe D3DXFLOAT16 *AssignHalfFloat(D3DXFLOAT16 *self, D3DXFLOAT16 *other)
    {
        *(ushort*)self = *(ushort*)other;
        return self;
    }

    internal static unsafe WPoint *ReturnPoint(WPoint *self)
    {
        return self;
    }

    /// <summary>
    /// Fills four pairs of doubles, each pairing a source double at offset 0 or 8 with one at 16 or
    /// 24. The pairs (0,16), (0,24), (8,24) and (8,16) land at offsets 0, 16, 32 and 48.
    /// </summary>
    internal static unsafe VisibleRectangle *SetRectangleFromLayer(VisibleRectangle *self, LAYERRECT *vis_rect)
    {
        *(double*)self = *(double*)vis_rect;
        *(double*)((nint)self + 8) = *(double*)((nint)vis_rect + 16);
        *(double*)((nint)self + 16) = *(double*)vis_rect;
        *(double*)((nint)self + 24) = *(double*)((nint)vis_rect + 24);
        *(double*)((nint)self + 48) = *(double*)((nint)vis_rect + 8);
        *(double*)((nint)self + 56) = *(double*)((nint)vis_rect + 16);
        *(double*)((nint)self + 32) = *(double*)((nint)vis_rect + 8);
        *(double*)((nint)self + 40) = *(double*)((nint)vis_rect + 24);
        return self;
    }

    internal static unsafe double GetCoordinateScaleX(CoordinateSystemBase *self)
    {
        // Scale X is at offset 112 and Y at 120; the setters write the same slots.
        return *(double*)((nint)self + 112);
    }

    internal static unsafe void SetCoordinateScaleX(CoordinateSystemBase *self, double value)
    {
        *(double*)((nint)self + 112) = value;
    }

    internal static unsafe double GetCoordinateScaleY(CoordinateSystemBase *self)
    {
        return *(double*)((nint)self + 120);
    }

    internal static unsafe void SetCoordinateScaleY(CoordinateSystemBase *self, double value)
    {
        *(double*)((nint)self + 120) = value;
    }

    /// <summary>
    /// This returns a new zero-terminated UTF-8 buffer from NewArray, one byte longer than the encoded
    /// text. The caller owns the buffer. An empty string gives a single terminating zero byte.
    /// </summary>
    internal static unsafe sbyte *ToUtf8Pointer(string @string)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(@string);
        sbyte* ptr = (sbyte*)NewArray((uint)(bytes.Length + 1));
        IntPtr destination = new IntPtr(ptr);
        // For an empty string, nothing is copied and only the terminator is written.
        Marshal.Copy(bytes, 0, destination, bytes.Length);
        *(sbyte*)(bytes.Length + (nint)ptr) = 0;
        return ptr;
    }

    internal static unsafe int GetPtrArrayCount(CPtrArray *self)
    {
        // The count is read from offset 8.
        return *(int*)((nint)self + 8);
    }

    internal static unsafe void* DeleteMediaStream(CMediaStream *self, uint flags)
    {
        // ewk runs before the optional delete selected by bit 0 of flags; the pointer is returned
        // either way.
        ewk(self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return self;
    }

    internal static unsafe uint FormatMessage(uint dwFlags, void *lpSource, uint dwMessageId, uint dwLanguageId, sbyte *lpBuffer, uint nSize, sbyte** Arguments)
    {
        // Forwards unchanged to FormatMessageA; SendMessage likewise forwards to SendMessageA.
        return FormatMessageA(dwFlags, lpSource, dwMessageId, dwLanguageId, lpBuffer, nSize, Arguments);
    }

    internal static unsafe int SendMessage(HWND__ *hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageA(hWnd, Msg, wParam, lParam);
    }

    internal static unsafe sbyte *ToAnsiPointer(string @string)
    {
        // Encodes with the encoding that GetEncoding(0) returns rather than UTF-8; allocation and
        // termination match ToUtf8Pointer, and the caller owns the buffer.
        byte[] array = System.Text.Encoding.GetEncoding(0).GetBytes(@string);
        sbyte* ptr = (sbyte*)NewArray((uint)(array.Length + 1));
        IntPtr destination = new IntPtr(ptr);
        Marshal.Copy(array, 0, destination, array.Length);
        *(sbyte*)(array.Length + (nint)ptr) = 0;
        return ptr;
    }

    internal static unsafe void* DeleteScreenIcon(ScreenIconCentered *self, uint flags)
    {
        // exa runs on the ScreenIcon view of self before the optional delete chosen by bit 0 of
        // flags.
        exa((ScreenIcon*)self);
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return self;
    }
}
