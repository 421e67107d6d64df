internal partial class Module1
{
    internal static double hypot(double x, double y) {
        return _hypot(x, y);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.exception_ptr* AssignExceptionPtr(std.exception_ptr* @this, std.exception_ptr* _Rhs) {
        __ExceptionPtrCopy(@this, _Rhs);
        return @this;
    }
    /// <summary>
    /// Placement form: it allocates nothing, ignores size and returns _Where unchanged, so the
    /// caller's storage becomes the object's address.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where) {
        return _Where;
    }
    /// <summary>
    /// The body is empty, so neither pointer is touched or released.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place) {
    }
    /// <summary>
    /// The first character is checked before strlen is called, so an empty string gives 0 without
    /// the call. _First must point at readable memory because it is dereferenced in every case.
    /// </summary>
    internal static unsafe uint CharTraitsLength(sbyte* _First) {
        uint length;
        if (*_First != 0) {
            length = strlen(_First);
        } else {
            length = 0;
        }
        return length;
    }
    /// <summary>
    /// A zero _Count skips memcpy and returns _First1 directly. Otherwise the result is memcpy's
    /// return value, which the C library defines as its destination, so both paths return _First1.
    /// Under memcpy's rules the two ranges must not overlap.
    /// </summary>
    internal static unsafe sbyte* CharTraitsCopy(sbyte* _First1, sbyte* _First2, uint _Count) {
        sbyte* result;
        if (0 != _Count) {
            result = (sbyte*)memcpy(_First1, _First2, _Count);
        } else {
            result = _First1;
        }
        return result;
    }
    /// <summary>
    /// Same shape as CharTraitsCopy but uses memmove, which copies correctly when source and
    /// destination overlap. EraseRange relies on this when it shifts the tail of a string left
    /// inside its own buffer.
    /// </summary>
    internal static unsafe sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, uint _Count) {
        sbyte* result;
        if (0 != _Count) {
            result = (sbyte*)memmove(_First1, _First2, _Count);
        } else {
            result = _First1;
        }
        return result;
    }
    internal static unsafe void CharTraitsAssign(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }
    /// <summary>
    /// Zeroes the two 4-byte words at offsets 0 and 4, eight bytes in all, and returns the same
    /// pointer.
    /// </summary>
    internal static unsafe std._Container_proxy* InitContainerProxy(std._Container_proxy* @this) {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        return @this;
    }
    /// <summary>
    /// Uses the same two-word zeroing as InitContainerProxy. The word at offset 4 is the one
    /// GetNextIterator later exposes.
    /// </summary>
    internal static unsafe std._Iterator_base12* InitIteratorBase(std._Iterator_base12* @this) {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        return @this;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* @this, std._Iterator_base12* _Right) {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        aqz(@this, _Right);
        return @this;
    }
    /// <summary>
    /// Clears only the word at offset 0 and leaves the word at offset 4, which GetNextIterator
    /// returns, as it was.
    /// </summary>
    internal static unsafe void ClearIteratorProxy(std._Iterator_base12* @this) {
        *(int*)@this = 0;
    }
    /// <summary>
    /// Returns the address of the word at offset 4, not its value, so callers can read or overwrite
    /// that link in place.
    /// </summary>
    internal static unsafe std._Iterator_base12** GetNextIterator(std._Iterator_base12* @this) {
        return (std._Iterator_base12**)((byte*)@this + 4);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.co* CopyCo(std.co* @this, std.co* other) {
        return @this;
    }
    /// <summary>
    /// Passes the object to cuk as a std.exception*. DestroySystemErrorBase, DestroySystemError and
    /// DestroyIosFailure all reach this method through a chain of casts.
    /// </summary>
    internal static unsafe void DestroyRuntimeError(std.runtime_error* @this) {
        cuk((std.exception*)@this);
    }
    /// <summary>
    /// Categories are compared by address only. Two distinct category objects therefore compare
    /// unequal even if their contents match.
    /// </summary>
    internal static unsafe bool CategoryEquals(std.error_category* @this, std.error_category* _Right) {
        return @this == _Right;
    }
    /// <summary>
    /// The error value is the int at offset 0, and ErrorCodeCategory reads the category pointer at
    /// offset 4. This is the same layout that InitErrorCondition writes for conditions.
    /// </summary>
    internal static unsafe int ErrorCodeValue(std.error_code* @this) {
        return *(int*)@this;
    }
    internal static unsafe std.error_category* ErrorCodeCategory(std.error_code* @this) {
        return ((std.error_category**)((byte*)@this + 4))[0];
    }
    /// <summary>
    /// Writes the value at offset 0 and the category pointer at offset 4. ErrorConditionValue and
    /// ErrorConditionCategory read those same two slots back.
    /// </summary>
    internal static unsafe std.error_condition* InitErrorCondition(std.error_condition* @this, int _Val, std.error_category* _Cat) {
        *(int*)@this = _Val;
        ((std.error_category**)((byte*)@this + 4))[0] = _Cat;
        return @this;
    }
    internal static unsafe int ErrorConditionValue(std.error_condition* @this) {
        return *(int*)@this;
    }
    internal static unsafe std.error_category* ErrorConditionCategory(std.error_condition* @this) {
        return ((std.error_category**)((byte*)@this + 4))[0];
    }
    /// <summary>
    /// The category check comes first, so equal values under different categories give false. For
    /// example, value 2 with category A against value 2 with category B is false, and only matching
    /// addresses lead on to the value comparison.
    /// </summary>
    internal static unsafe bool ErrorConditionEquals(std.error_condition* @this, std.error_condition* _Right) {
        bool equal;
        if (Module1.CategoryEquals(Module1.ErrorConditionCategory(@this), Module1.ErrorConditionCategory(_Right))) {
            equal = Module1.ErrorConditionValue(@this) == Module1.ErrorConditionValue(_Right);
        } else {
            equal = false;
        }
        return equal;
    }
    internal static unsafe std.error_condition* DefaultErrorCondition(std.error_category* @this, std.error_condition* condition, int _Errval) {
        Module1.InitErrorCondition(condition, _Errval, @this);
        return condition;
    }
    internal static unsafe bool CategoryEquivalent(std.error_category* @this, std.error_code* _Code, int _Errval) {
        bool equal;
        if (Module1.CategoryEquals(@this, Module1.ErrorCodeCategory(_Code))) {
            equal = Module1.ErrorCodeValue(_Code) == _Errval;
        } else {
            equal = false;
        }
        return equal;
    }
    /// <summary>
    /// The cast chain ends in DestroyRuntimeError, which passes the object on to cuk.
    /// </summary>
    internal static unsafe void DestroySystemErrorBase(std._System_error* @this) {
        Module1.DestroyRuntimeError((std.runtime_error*)@this);
    }
    internal static unsafe void DestroySystemError(std.system_error* @this) {
        Module1.DestroySystemErrorBase((std._System_error*)@this);
    }
    /// <summary>
    /// Passes the object to arn as its std.error_category base. Both the iostream and the system
    /// category destructors end up here.
    /// </summary>
    internal static unsafe void DestroyGenericErrorCategory(std._Generic_error_category* @this) {
        Module1.arn((std.error_category*)@this);
    }
    internal static unsafe void DestroyIostreamErrorCategory(std._Iostream_error_category* @this) {
        Module1.DestroyGenericErrorCategory((std._Generic_error_category*)@this);
    }
    /// <summary>
    /// Whether cum returns a non-null pointer for _Errval decides the category: ass() when it does,
    /// ast() when it does not. The value itself is stored unchanged in both cases, and both
    /// branches write into the caller's condition and return it.
    /// </summary>
    internal static unsafe std.error_condition* SystemDefaultErrorCondition(std._System_error_category* @this, std.error_condition* condition, int _Errval) {
        std.error_condition* result;
        if (Module1.cum(_Errval) != null) {
            Module1.InitErrorCondition(condition, _Errval, Module1.ass());
            result = condition;
        } else {
            Module1.InitErrorCondition(condition, _Errval, Module1.ast());
            result = condition;
        }
        return result;
    }
    internal static unsafe void DestroySystemErrorCategory(std._System_error_category* @this) {
        Module1.DestroyGenericErrorCategory((std._Generic_error_category*)@this);
    }
    internal static unsafe void DestroyIosFailure(std.ios_base.failure* @this) {
        Module1.DestroySystemError((std.system_error*)@this);
    }
    /// <summary>
    /// Stores the error enum as an int at offset 0 and returns the same pointer.
    /// </summary>
    internal static unsafe JlsException* InitJlsException(JlsException* @this, JLS_ERROR error) {
        *(int*)@this = (int)error;
        return @this;
    }
    /// <summary>
    /// The length is the int at offset 16 minus the int at offset 12. For example, 100 and 30 give
    /// 70. Because Seek raises the value at 12, each Seek lowers this length by the bytes skipped.
    /// </summary>
    internal static unsafe uint GetLength(JLSOutputStream* @this) {
        return (uint)(*(int*)((byte*)@this + 16) - *(int*)((byte*)@this + 12));
    }
    /// <summary>
    /// The base pointer at offset 8 plus the offset at 12 gives the current write address.
    /// GetLength and Seek use the same offset field.
    /// </summary>
    internal static unsafe byte* GetPos(JLSOutputStream* @this) {
        return (byte*)*(int*)((byte*)@this + 8) + *(int*)((byte*)@this + 12);
    }
    /// <summary>
    /// ByteVectorSize is re-evaluated on every iteration. Each byte is fetched through ave by index
    /// and passed to atc one at a time, in vector order.
    /// </summary>
    internal static unsafe void WriteBytes(JLSOutputStream* @this, std.de* rgbyte) {
        for (uint byteIndex = 0; byteIndex < Module1.ByteVectorSize(rgbyte); ++byteIndex) {
            Module1.atc(@this, *Module1.ave(rgbyte, byteIndex));
        }
    }
    /// <summary>
    /// The high byte is written first. For example, 4660 gives 4660 / 256 = 18 and then 4660 % 256
    /// = 52. This is the order ReadWord expects when it multiplies the first byte by 256.
    /// </summary>
    internal static unsafe void WriteWord(JLSOutputStream* @this, ushort val) {
        Module1.atc(@this, (byte)(val / 256));
        Module1.atc(@this, (byte)(val % 256));
    }
    /// <summary>
    /// Advances only the offset at 12. GetPos then points byteCount bytes further and GetLength
    /// reports byteCount bytes fewer.
    /// </summary>
    internal static unsafe void Seek(JLSOutputStream* @this, uint byteCount) {
        *(int*)((byte*)@this + 12) = *(int*)((byte*)@this + 12) + (int)byteCount;
    }
    /// <summary>
    /// The five ints at offsets 0, 4, 8, 12 and 16 must all be zero for the result to be true. The
    /// first non-zero field found makes it false.
    /// </summary>
    internal static unsafe bool IsDefault(JlsCustomParameters* pcustom) {
        bool isDefault;
        if (*(int*)pcustom != 0) {
            isDefault = false;
        } else if (*(int*)((byte*)pcustom + 4) != 0) {
            isDefault = false;
        } else if (*(int*)((byte*)pcustom + 8) != 0) {
            isDefault = false;
        } else if (*(int*)((byte*)pcustom + 12) != 0) {
            isDefault = false;
        } else if (*(int*)((byte*)pcustom + 16) != 0) {
            isDefault = false;
        } else {
            isDefault = true;
        }
        return isDefault;
    }
    /// <summary>
    /// A value out of range is replaced by the lower bound j, never by MAXVAL. CLAMP(300, 0, 255)
    /// and CLAMP(-5, 0, 255) both give 0, while CLAMP(100, 0, 255) gives 100. The non-short-circuit
    /// | evaluates both comparisons, which has no side effects here.
    /// </summary>
    internal static int CLAMP(int i, int j, int MAXVAL) {
        int result;
        if (i > MAXVAL | i < j) {
            result = j;
        } else {
            result = i;
        }
        return result;
    }
    /// <summary>
    /// Writes 255, then the marker byte stored at offset 4, then a big-endian length, then the
    /// payload bytes held at offset 8. The length counts its own two bytes as well as the payload,
    /// as JPEG segment lengths do, so an 11-byte payload writes 13.
    /// </summary>
    internal static unsafe void SerializeMarkerSegment(JpegMarkerSegment* @this, JLSOutputStream* pstream) {
        Module1.atc(pstream, 255);
        Module1.atc(pstream, *((byte*)@this + 4));
        Module1.WriteWord(pstream, (ushort)(Module1.ByteVectorSize((std.de*)((byte*)@this + 8)) + 2));
        Module1.WriteBytes(pstream, (std.de*)((byte*)@this + 8));
    }
    /// <summary>
    /// One byte is read first as the type. Only type 1 reads five words, in stream order, into the
    /// ints at offsets 56 to 72 and returns 11. Any other type returns 1 and reads nothing more.
    /// </summary>
    internal static unsafe int ReadPresetParameters(JLSInputStream* @this) {
        int result;
        int type = Module1.aui(@this);
        if (type == 1) {
            *(int*)((byte*)@this + 56) = Module1.ReadWord(@this);
            *(int*)((byte*)@this + 60) = Module1.ReadWord(@this);
            *(int*)((byte*)@this + 64) = Module1.ReadWord(@this);
            *(int*)((byte*)@this + 68) = Module1.ReadWord(@this);
            *(int*)((byte*)@this + 72) = Module1.ReadWord(@this);
            result = 11;
        } else {
            result = 1;
        }
        return result;
    }
    internal static unsafe int ReadComment(JLSInputStream* @this) {
        return 0;
    }
    /// <summary>
    /// Teardown runs down the cast chain dh, di and dj, and ends with ara on the iterator base.
    /// </summary>
    internal static unsafe void DestroyVectorIterator(std.dh* @this) {
        Module1.DestroyVectorConstIterator((std.di*)@this);
    }
    internal static unsafe void DestroyVectorConstIterator(std.di* @this) {
        Module1.DestroyVectorIteratorBase((std.dj*)@this);
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.dj* CopyVectorIteratorBase(std.dj* @this, std.dj* other) {
        Module1.CopyIteratorBase((std._Iterator_base12*)@this, (std._Iterator_base12*)other);
        return @this;
    }
    internal static unsafe void DestroyVectorIteratorBase(std.dj* @this) {
        Module1.ara((std._Iterator_base12*)@this);
    }
    /// <summary>
    /// The fields are read in stream order: one byte, the height word, the width word, and one more
    /// byte. Width is stored at offset 20 and height at 24, the reverse of the order they are read,
    /// so swapping the two ReadWord calls would swap the dimensions. The method always returns 6.
    /// </summary>
    internal static unsafe int ReadStartOfFrame(JLSInputStream* @this) {
        *(int*)((byte*)@this + 28) = Module1.aui(@this);
        int height = Module1.ReadWord(@this);
        int width = Module1.ReadWord(@this);
        *(int*)((byte*)@this + 20) = width;
        *(int*)((byte*)@this + 24) = height;
        *(int*)((byte*)@this + 36) = Module1.aui(@this);
        return 6;
    }
    /// <summary>
    /// Big-endian: the first byte read is the high part. For example, bytes 1 then 44 give 256 + 44
    /// = 300. Storing highPart first keeps the two aui reads in this order.
    /// </summary>
    internal static unsafe int ReadWord(JLSInputStream* @this) {
        int highPart = Module1.aui(@this) * 256;
        return highPart + Module1.aui(@this);
    }
    /// <summary>
    /// Passes the object to ath through its JpegSegment base.
    /// </summary>
    internal static unsafe void DestroyImageDataSegment(JpegImageDataSegment* @this) {
        Module1.ath((JpegSegment*)@this);
    }
    internal static unsafe int ReadColorSpace(JLSInputStream* @this) {
        return 0;
    }
    /// <summary>
    /// When the field at offset 4 is zero, nothing changes. Otherwise it is advanced by count and
    /// the field at 8 is reduced by count, so their sum stays the same. For example, skipping 10
    /// with 100 left leaves 90.
    /// </summary>
    internal static unsafe void SkipBytes(ByteStreamInfo* streamInfo, uint count) {
        if (*(int*)((byte*)streamInfo + 4) == 0) {
        } else {
            *(int*)((byte*)streamInfo + 4) = *(int*)((byte*)streamInfo + 4) + (int)count;
            *(int*)((byte*)streamInfo + 8) = *(int*)((byte*)streamInfo + 8) - (int)count;
        }
    }
    /// <summary>
    /// The end pointer at 8 minus the begin pointer at 4, shifted right by 2, divides the byte
    /// distance by the 4-byte element size. For example, begin 1000 and end 1012 give 3.
    /// </summary>
    internal static unsafe uint SegmentCount(std.ek* @this) {
        return (uint)((*(int*)((byte*)@this + 8) - *(int*)((byte*)@this + 4)) >> 2);
    }
    /// <summary>
    /// Compares the begin and end pointers directly, without computing a count.
    /// </summary>
    internal static unsafe bool SegmentsEmpty(std.ek* @this) {
        return *(int*)((byte*)@this + 4) == *(int*)((byte*)@this + 8);
    }
    /// <summary>
    /// No shift is needed here because each element is a single byte, so the pointer difference is
    /// already the count.
    /// </summary>
    internal static unsafe uint ByteVectorSize(std.de* @this) {
        return (uint)(*(int*)((byte*)@this + 8) - *(int*)((byte*)@this + 4));
    }
    internal static unsafe std.df* InitProcessLinePtr(std.df* @this, ProcessLine* _Ptr) {
        *(int*)@this = (int)_Ptr;
        return @this;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.df* MoveProcessLinePtr(std.df* @this, std.df* _Right) {
        *(int*)@this = (int)Module1.ReleaseProcessLine(_Right);
        return @this;
    }
    internal static unsafe DecoderStrategy* GetDecoder(std.el* @this) {
        return ((DecoderStrategy**)@this)[0];
    }
    internal static unsafe std.cp* AssignSubstring(std.cp* @this, std.cp* _Right, uint _Roff, uint _Count) {
        // axo is called when _Roff lies past the end of _Right. An offset equal to the size passes
        // and yields an empty piece.
        if (Module1.StringSize(_Right) < _Roff) {
            Module1.axo(@this);
        }

        // _Roff is at most the size at this point, so this subtraction cannot wrap. It is the
        // number of characters available from _Roff, capped at _Count.
        uint length = Module1.StringSize(_Right) - _Roff;
        // For example, size 10, _Roff 4 and _Count 100 leave 6 characters available, and length
        // stays 6.
        if (_Count < length) {
            length = _Count;
        }

        // When @this and _Right are the same object, the tail is cut before the head. For example,
        // "abcdefgh" with _Roff 2 and length 3 becomes "abcde" after EraseFrom(5) and "cde" after
        // EraseRange(0, 2). Erasing the head first would shift the characters and make _Roff +
        // length point at the wrong place.
        if (@this == _Right) {
            Module1.EraseFrom(@this, _Roff + length);
            Module1.EraseRange(@this, 0, _Roff);
        } else if (Module1.GrowString(@this, length, false)) {
            Module1.CharTraitsCopy(Module1.MutableStringData((std.eu*)@this), Module1.StringData((std.eu*)_Right) + (int)_Roff, length);
            Module1.axk(@this, length);
        }

        return @this;
    }
    /// <summary>
    /// The size is the uint at offset 20, read directly.
    /// </summary>
    internal static unsafe uint StringSize(std.cp* @this) {
        return *(uint*)((byte*)@this + 20);
    }
    internal static unsafe std.en* InitCharAllocator(std.en* @this) {
        return @this;
    }
    /// <summary>
    /// The allocator argument is not read. result is initialized fresh and returned.
    /// </summary>
    internal static unsafe std.eq* SelectCharAllocator(std.ep* allocator, std.eq* result) {
        Module1.InitWrappedCharAllocator(result);
        return result;
    }
    /// <summary>
    /// When the uint at offset 24, the field GrowString compares with the requested size, is 16 or
    /// more, offset 4 holds a pointer that is followed. Below 16, the characters live inside the
    /// object starting at offset 4. MutableStringData makes the same test.
    /// </summary>
    internal static unsafe sbyte* StringData(std.eu* @this) {
        return (16U <= *(uint*)((byte*)@this + 24)) ? UnfancyCharPointer((sbyte*)*(int*)((byte*)@this + 4)) : (sbyte*)((byte*)@this + 4);
    }
    /// <summary>
    /// This is a half-open test, begin &lt;= _Ptr &lt; end, using unsigned comparisons. The end
    /// address itself counts as outside.
    /// </summary>
    internal static unsafe bool InsideSegments(std.ek* @this, JpegSegment** _Ptr) {
        bool inside;
        if ((uint)_Ptr < *(uint*)((byte*)@this + 8) && *(uint*)((byte*)@this + 4) <= (uint)_Ptr) {
            inside = true;
        } else {
            inside = false;
        }
        return inside;
    }
    /// <summary>
    /// Nothing happens when enough unused capacity already exists. Otherwise aya is called if the
    /// limit from axw minus the current count is below _Count, and axz receives the grown capacity.
    /// For example, capacity 10, count 8 and _Count 5 ask for 13, and GrowSegmentCapacity returns
    /// 15.
    /// </summary>
    internal static unsafe void ReserveSegments(std.ek* @this, uint _Count) {
        if (Module1.SegmentUnusedCapacity(@this) < _Count) {
            if (Module1.axw(@this) - Module1.SegmentCount(@this) < _Count) {
                Module1.aya(@this);
            }
            Module1.axz(@this, Module1.GrowSegmentCapacity(@this, Module1.SegmentCount(@this) + _Count));
        }
    }
    internal static unsafe std.ev* InitSegmentAllocator(std.ev* @this) {
        return @this;
    }
    internal static unsafe std.ex* SelectSegmentAllocator(std.ew* allocator, std.ex* result) {
        Module1.InitWrappedSegmentAllocator(result);
        return result;
    }
    /// <summary>
    /// Same half-open begin &lt;= _Ptr &lt; end test as InsideSegments, applied to the byte vector.
    /// </summary>
    internal static unsafe bool InsideBytes(std.de* @this, byte* _Ptr) {
        bool inside;
        if ((uint)_Ptr < *(uint*)((byte*)@this + 8) && *(uint*)((byte*)@this + 4) <= (uint)_Ptr) {
            inside = true;
        } else {
            inside = false;
        }
        return inside;
    }
    /// <summary>
    /// Same rule as ReserveSegments, with ayh as the limit, ayl called when it is exceeded, and ayk
    /// given the new capacity from GrowByteCapacity.
    /// </summary>
    internal static unsafe void ReserveBytes(std.de* @this, uint _Count) {
        if (Module1.ByteUnusedCapacity(@this) < _Count) {
            if (Module1.ayh(@this) - Module1.ByteVectorSize(@this) < _Count) {
                Module1.ayl(@this);
            }
            Module1.ayk(@this, Module1.GrowByteCapacity(@this, Module1.ByteVectorSize(@this) + _Count));
        }
    }
    internal static unsafe std.fb* InitByteAllocator(std.fb* @this) {
        return @this;
    }
    internal static unsafe std.fd* SelectByteAllocator(std.fc* allocator, std.fd* result) {
        Module1.InitWrappedByteAllocator(result);
        return result;
    }
    /// <summary>
    /// The stored pointer is read before the slot is zeroed, so ownership passes to the caller and
    /// the holder is left holding 0.
    /// </summary>
    internal static unsafe ProcessLine* ReleaseProcessLine(std.df* @this) {
        ProcessLine* _Ptr = (ProcessLine*)*(int*)@this;
        *(int*)@this = 0;
        return _Ptr;
    }
    internal static unsafe uint CharVectorSize(std.dg* @this) {
        return (uint)(*(int*)((byte*)@this + 8) - *(int*)((byte*)@this + 4));
    }
    /// <summary>
    /// Same half-open range test as InsideBytes, applied to the char vector.
    /// </summary>
    internal static unsafe bool InsideChars(std.dg* @this, sbyte* _Ptr) {
        bool inside;
        if ((uint)_Ptr < *(uint*)((byte*)@this + 8) && *(uint*)((byte*)@this + 4) <= (uint)_Ptr) {
            inside = true;
        } else {
            inside = false;
        }
        return inside;
    }
    /// <summary>
    /// Same reserve rule as ReserveBytes, with ayu, ayy and ayx in place of the byte-vector calls.
    /// </summary>
    internal static unsafe void ReserveChars(std.dg* @this, uint _Count) {
        if (Module1.CharUnusedCapacity(@this) < _Count) {
            if (Module1.ayu(@this) - Module1.CharVectorSize(@this) < _Count) {
                Module1.ayy(@this);
            }
            Module1.ayx(@this, Module1.GrowCharCapacity(@this, Module1.CharVectorSize(@this) + _Count));
        }
    }
    internal static unsafe std.eq* SelectWrappedCharAllocator(std.fh* allocator, std.eq* result) {
        Module1.InitWrappedCharAllocator(result);
        return result;
    }
    internal static unsafe std.dh* InitVectorIterator(std.dh* @this, byte* _Parg, std._Container_base12* _Pvector) {
        Module1.aud((std.di*)@this, _Parg, _Pvector);
        return @this;
    }
    internal static unsafe EncoderStrategy* GetEncoder(std.em* @this) {
        return ((EncoderStrategy**)@this)[0];
    }
    /// <summary>
    /// Each of the four Destroy*Value methods hands its object to ctz as a std._Container_base12.
    /// </summary>
    internal static unsafe void DestroyStringValue(std.eu* @this) {
        Module1.ctz((std._Container_base12*)@this);
    }
    internal static unsafe void DestroyVectorValueA(std.fi* @this) {
        Module1.ctz((std._Container_base12*)@this);
    }
    internal static unsafe void DestroyVectorValueB(std.fj* @this) {
        Module1.ctz((std._Container_base12*)@this);
    }
    internal static unsafe void DestroyVectorValueC(std.fk* @this) {
        Module1.ctz((std._Container_base12*)@this);
    }
    /// <summary>
    /// Only the size is set, through axk, after the same offset check that AssignSubstring uses.
    /// Characters past _Off are neither moved nor cleared.
    /// </summary>
    internal static unsafe std.cp* EraseFrom(std.cp* @this, uint _Off) {
        if (Module1.StringSize(@this) < _Off) {
            Module1.axo(@this);
        }

        Module1.axk(@this, _Off);
        return @this;
    }
    internal static unsafe std.cp* EraseRange(std.cp* @this, uint _Off, uint _Count) {
        if (Module1.StringSize(@this) < _Off) {
            Module1.axo(@this);
        }

        // When no more than _Count characters remain after _Off, the string is just cut at _Off.
        // For example, size 10, _Off 6 and _Count 5 leave a size of 6. When more remain and _Count
        // is 0, nothing changes.
        if (Module1.StringSize(@this) - _Off <= _Count) {
            Module1.axk(@this, _Off);
        } else if (0 < _Count) {
            sbyte* _First1 = Module1.MutableStringData((std.eu*)@this) + (int)_Off;
            // The new size drops by _Count. Example: size 10, _Off 2, _Count 3 moves 5 characters
            // and leaves a size of 7.
            uint newSize = Module1.StringSize(@this) - _Count;
            // Source and destination lie in the same buffer and can overlap, which is why the move
            // uses CharTraitsMove (memmove) rather than a copy.
            Module1.CharTraitsMove(_First1, _First1 + (int)_Count, newSize - _Off);
            Module1.axk(@this, newSize);
        }
        return @this;
    }
    /// <summary>
    /// Four cases are checked in order. axn is called when _Newsize exceeds azc. azd is called when
    /// _Newsize exceeds the field at offset 24, with the current size passed along. avu is called
    /// when trimming to under 16, with the smaller of _Newsize and the size. Finally, a zero
    /// request sets the size to 0. The return value is true exactly when _Newsize is non-zero.
    /// </summary>
    internal static unsafe bool GrowString(std.cp* @this, uint _Newsize, bool _Trim) {
        if (Module1.azc(@this) < _Newsize) {
            Module1.axn(@this);
        }

        if (*(uint*)((byte*)@this + 24) < _Newsize) {
            Module1.azd(@this, _Newsize, Module1.StringSize(@this));
        } else if (_Trim && _Newsize < 16) {
            Module1.avu(@this, true, (_Newsize < Module1.StringSize(@this)) ? _Newsize : Module1.StringSize(@this));
        } else if (_Newsize == 0) {
            Module1.axk(@this, 0);
        }
        return 0 < _Newsize;
    }
    /// <summary>
    /// Null gives false. Otherwise this is a half-open test against the current size, not the
    /// capacity, so a pointer just past the last character is outside.
    /// </summary>
    internal static unsafe bool InsideString(std.cp* @this, sbyte* _Ptr) {
        bool inside;
        if ((_Ptr == null) || _Ptr < Module1.MutableStringData((std.eu*)@this) || (Module1.MutableStringData((std.eu*)@this) + (int)Module1.StringSize(@this)) <= _Ptr) {
            inside = false;
        } else {
            inside = true;
        }
        return inside;
    }
    internal static unsafe std.eq* InitWrappedCharAllocator(std.eq* @this) {
        Module1.InitCharAllocator((std.en*)@this);
        return @this;
    }
    internal static unsafe std.eq* CopyWrappedCharAllocator(std.eq* @this, std.en* _Right) {
        Module1.CopyCharAllocator((std.en*)@this, _Right);
        return @this;
    }
    internal static unsafe void WrappedCharAllocatorDeallocate(std.eq* @this, sbyte* _Ptr, uint _Count) {
        Module1.CharAllocatorDeallocate((std.en*)@this, _Ptr, _Count);
    }
    internal static unsafe std.en* ConvertCharAllocator(std.en* @this, std.en* _Al) {
        Module1.ConstructCharAllocator(_Al, @this);
        return @this;
    }
    internal static unsafe sbyte* MutableStringData(std.eu* @this) {
        return (16U <= *(uint*)((byte*)@this + 24)) ? UnfancyCharPointer((sbyte*)*(int*)((byte*)@this + 4)) : (sbyte*)((byte*)@this + 4);
    }
    /// <summary>
    /// The capacity end at 12 minus the end at 8, shifted right by 2 to count 4-byte slots.
    /// </summary>
    internal static unsafe uint SegmentUnusedCapacity(std.ek* @this) {
        return (uint)((*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 8)) >> 2);
    }
    /// <summary>
    /// Capacity grows by half again, for example 10 becomes 15. If that growth would pass the limit
    /// from axw, capacity drops to 0 so that _Count wins. The result is never below _Count.
    /// </summary>
    internal static unsafe uint GrowSegmentCapacity(std.ek* @this, uint _Count) {
        uint capacity = Module1.SegmentCapacity(@this);
        // The check is written as a subtraction from the limit so that capacity + capacity / 2 is
        // never computed in a way that could overflow uint.
        if (Module1.axw(@this) - capacity / 2 < capacity) {
            capacity = 0;
        } else {
            capacity = capacity + capacity / 2;
        }
        if (capacity < _Count) {
            capacity = _Count;
        }
        return capacity;
    }
    internal static unsafe std.ex* InitWrappedSegmentAllocator(std.ex* @this) {
        Module1.InitSegmentAllocator((std.ev*)@this);
        return @this;
    }
    internal static unsafe void WrappedSegmentAllocatorDeallocate(std.ex* @this, JpegSegment** _Ptr, uint _Count) {
        Module1.SegmentAllocatorDeallocate((std.ev*)@this, _Ptr, _Count);
    }
    internal static unsafe uint ByteUnusedCapacity(std.de* @this) {
        return (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 8));
    }
    /// <summary>
    /// Uses the same half-again rule as GrowSegmentCapacity, with ayh as the limit. Integer
    /// division rounds down, so a capacity of 7 becomes 7 + 3 = 10.
    /// </summary>
    internal static unsafe uint GrowByteCapacity(std.de* @this, uint _Count) {
        uint capacity = Module1.ByteCapacity(@this);
        if (Module1.ayh(@this) - capacity / 2 < capacity) {
            capacity = 0;
        } else {
            capacity = capacity + capacity / 2;
        }
        if (capacity < _Count) {
            capacity = _Count;
        }
        return capacity;
    }
    internal static unsafe std.fd* InitWrappedByteAllocator(std.fd* @this) {
        Module1.InitByteAllocator((std.fb*)@this);
        return @this;
    }
    internal static unsafe std.fd* CopyWrappedByteAllocator(std.fd* @this, std.fb* _Right) {
        Module1.CopyByteAllocator((std.fb*)@this, _Right);
        return @this;
    }
    internal static unsafe byte* WrappedByteAllocatorAllocate(std.fd* @this, uint _Count) {
        return Module1.ByteAllocatorAllocate((std.fb*)@this, _Count);
    }
    internal static unsafe void WrappedByteAllocatorDeallocate(std.fd* @this, byte* _Ptr, uint _Count) {
        Module1.ByteAllocatorDeallocate((std.fb*)@this, _Ptr, _Count);
    }
    internal static unsafe std.fb* ConvertByteAllocator(std.fb* @this, std.fb* _Al) {
        Module1.ConstructByteAllocator(_Al, @this);
        return @this;
    }
    internal static unsafe uint CharUnusedCapacity(std.dg* @this) {
        return (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 8));
    }
    /// <summary>
    /// Uses the same rule as GrowSegmentCapacity with ayu as the limit. Small capacities grow by
    /// nothing, since 1 / 2 is 0, so for 0 or 1 the requested _Count decides the result.
    /// </summary>
    internal static unsafe uint GrowCharCapacity(std.dg* @this, uint _Count) {
        uint capacity = Module1.CharCapacity(@this);
        if (Module1.ayu(@this) - capacity / 2 < capacity) {
            capacity = 0;
        } else {
            capacity = capacity + capacity / 2;
        }
        if (capacity < _Count) {
            capacity = _Count;
        }
        return capacity;
    }
    internal static unsafe std.dj* InitVectorIteratorBase(std.dj* @this) {
        Module1.InitIteratorBase((std._Iterator_base12*)@this);
        return @this;
    }
    internal static unsafe std.en* ConstructCharAllocator(std.en* @this, std.en* _Pantype) {
        Module1.CopyCharAllocator(_Pantype, @this);
        return _Pantype;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.en* CopyCharAllocator(std.en* @this, std.en* other) {
        return @this;
    }
    /// <summary>
    /// count is not used; the pointer alone goes to delete.
    /// </summary>
    internal static unsafe void CharAllocatorDeallocate(std.en* @this, sbyte* _Ptr, uint count) {
        Module1.delete(_Ptr);
    }
    internal static unsafe sbyte* WrappedCharAllocatorAllocate(std.eq* @this, uint _Count) {
        return Module1.CharAllocatorAllocate((std.en*)@this, _Count);
    }
    internal static unsafe uint WrappedCharAllocatorMaxSize(std.eq* @this) {
        return Module1.CharAllocatorTraitsMaxSize((std.en*)@this);
    }
    /// <summary>
    /// The capacity end at 12 minus the begin at 4, in 4-byte slots.
    /// </summary>
    internal static unsafe uint SegmentCapacity(std.ek* @this) {
        return (uint)((*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 4)) >> 2);
    }
    internal static unsafe void SegmentAllocatorDeallocate(std.ev* @this, JpegSegment** _Ptr, uint count) {
        Module1.delete(_Ptr);
    }
    internal static unsafe JpegSegment** WrappedSegmentAllocatorAllocate(std.ex* @this, uint _Count) {
        return Module1.SegmentAllocatorAllocate((std.ev*)@this, _Count);
    }
    internal static unsafe uint WrappedSegmentAllocatorMaxSize(std.ex* @this) {
        return Module1.SegmentAllocatorTraitsMaxSize((std.ev*)@this);
    }
    /// <summary>
    /// The capacity end at 12 minus the begin at 4, with no shift because elements are single
    /// bytes.
    /// </summary>
    internal static unsafe uint ByteCapacity(std.de* @this) {
        return (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 4));
    }
    internal static unsafe std.fb* ConstructByteAllocator(std.fb* @this, std.fb* _Pantype) {
        Module1.CopyByteAllocator(_Pantype, @this);
        return _Pantype;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.fb* CopyByteAllocator(std.fb* @this, std.fb* other) {
        return @this;
    }
    internal static unsafe void ByteAllocatorDeallocate(std.fb* @this, byte* _Ptr, uint count) {
        Module1.delete(_Ptr);
    }
    /// <summary>
    /// Passes null as the hint. AllocateByteArray does not use the hint.
    /// </summary>
    internal static unsafe byte* ByteAllocatorAllocate(std.fb* @this, uint _Count) {
        return Module1.AllocateByteArray(_Count, null);
    }
    internal static unsafe uint WrappedByteAllocatorMaxSize(std.fd* @this) {
        return Module1.ByteAllocatorTraitsMaxSize((std.fb*)@this);
    }
    internal static unsafe uint CharCapacity(std.dg* @this) {
        return (uint)(*(int*)((byte*)@this + 12) - *(int*)((byte*)@this + 4));
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.fo* CopyFoAllocator(std.fo* @this, std.fo* other) {
        return @this;
    }
    internal static unsafe std.fv* InitProxyAllocator(std.fv* @this) {
        return @this;
    }
    internal static unsafe void ProxyAllocatorDeallocate(std.fv* @this, std._Container_proxy* _Ptr, uint count) {
        Module1.delete(_Ptr);
    }
    internal static unsafe std._Container_proxy* ProxyAllocatorAllocate(std.fv* @this, uint _Count) {
        return Module1.AllocateProxyArray(_Count, null);
    }
    internal static unsafe std.fw* InitWrappedProxyAllocator(std.fw* @this) {
        Module1.InitProxyAllocator((std.fv*)@this);
        return @this;
    }
    internal static unsafe std._Container_proxy* WrappedProxyAllocatorAllocate(std.fw* @this, uint _Count) {
        return Module1.ProxyAllocatorAllocate((std.fv*)@this, _Count);
    }
    internal static unsafe void WrappedProxyAllocatorDeallocate(std.fw* @this, std._Container_proxy* _Ptr, uint _Count) {
        Module1.ProxyAllocatorDeallocate((std.fv*)@this, _Ptr, _Count);
    }
    internal static unsafe sbyte* CharAllocatorAllocate(std.en* @this, uint _Count) {
        return Module1.AllocateCharArray(_Count, null);
    }
    internal static unsafe uint CharAllocatorTraitsMaxSize(std.en* _Al) {
        return Module1.CharAllocatorMaxSize(_Al);
    }
    internal static unsafe JpegSegment** SegmentAllocatorAllocate(std.ev* @this, uint _Count) {
        return Module1.AllocateSegmentArray(_Count, null);
    }
    internal static unsafe uint SegmentAllocatorTraitsMaxSize(std.ev* _Al) {
        return Module1.SegmentAllocatorMaxSize(_Al);
    }
    internal static unsafe uint ByteAllocatorTraitsMaxSize(std.fb* _Al) {
        return Module1.ByteAllocatorMaxSize(_Al);
    }
    /// <summary>
    /// One-byte elements can reach uint.MaxValue. The segment limit 1073741823 times the 4-byte
    /// element size is 4294967292, which still fits in a uint.
    /// </summary>
    internal static unsafe uint CharAllocatorMaxSize(std.en* @this) {
        return uint.MaxValue;
    }
    internal static unsafe uint SegmentAllocatorMaxSize(std.ev* @this) {
        return 1073741823;
    }
    internal static unsafe uint ByteAllocatorMaxSize(std.fb* @this) {
        return uint.MaxValue;
    }
    internal static unsafe void SwapByteVectors(std.de* _Left, std.de* _Right) {
        Module1.bby(_Left, _Right);
    }
    internal static unsafe JpegSegment** UnfancySegmentPointer(JpegSegment** _Val) {
        return _Val;
    }
    internal static unsafe JpegSegment** ForwardSegmentPointer(JpegSegment** _Arg) {
        return _Arg;
    }
    internal static unsafe void ConstructSegment(std.ex* @this, JpegSegment** _Ptr, JpegSegment** _First) {
        Module1.bcl((std.ev*)@this, _Ptr, Module1.ForwardSegmentPointer(_First));
    }
    internal static unsafe byte* UnfancyBytePointer(byte* _Val) {
        return _Val;
    }
    internal static unsafe byte* ForwardBytePointer(byte* _Arg) {
        return _Arg;
    }
    internal static unsafe void ConstructByteForward(std.fd* @this, byte* _Ptr, byte* _First) {
        Module1.bcn((std.fb*)@this, _Ptr, Module1.ForwardBytePointer(_First));
    }
    internal static unsafe byte* AddressOfByte(byte* _Val) {
        return _Val;
    }
    /// <summary>
    /// _First goes through bcq first, and bcr then receives the target slot together with that
    /// result.
    /// </summary>
    internal static unsafe void ConstructByteCopy(std.fd* @this, byte* _Ptr, byte* _First) {
        Module1.bcr((std.fb*)@this, _Ptr, Module1.bcq(_First));
    }
    internal static unsafe void ConstructByteMove(std.fd* @this, byte* _Ptr, byte* _First) {
        Module1.bct((std.fb*)@this, _Ptr, Module1.bcs(_First));
    }
    internal static unsafe sbyte* UnfancyCharPointer(sbyte* _Val) {
        return _Val;
    }
    internal static unsafe sbyte* ForwardCharPointer(sbyte* _Arg) {
        return _Arg;
    }
    internal static unsafe void ConstructChar(std.eq* @this, sbyte* _Ptr, sbyte* _First) {
        Module1.bcu((std.en*)@this, _Ptr, Module1.ForwardCharPointer(_First));
    }
    internal static unsafe void ConstructCharPointer(std.eq* @this, sbyte** _Ptr, sbyte** _First) {
        Module1.bcw((std.en*)@this, _Ptr, Module1.bcv(_First));
    }
    internal static unsafe void DestroyCharPointer(std.eq* @this, sbyte** _Ptr) {
        Module1.bcx((std.en*)@this, _Ptr);
    }
    /// <summary>
    /// bcz is computed from the range and its result is passed to bbj along with the range and the
    /// allocator.
    /// </summary>
    internal static unsafe void DestroySegmentRange(JpegSegment** _First, JpegSegment** _Last, std.ex* _Al) {
        std._Scalar_ptr_iterator_tag tag = Module1.bcz(_First, _Last);
        Module1.bbj(_First, _Last, _Al, tag);
    }
    internal static unsafe void ConstructProxy(std.fw* @this, std._Container_proxy* _Ptr, std._Container_proxy* _First) {
        Module1.bdb((std.fv*)@this, _Ptr, Module1.bcy(_First));
    }
    internal static unsafe void DestroyProxyAt(std.fw* @this, std._Container_proxy* _Ptr) {
        Module1.bdc((std.fv*)@this, _Ptr);
    }
    internal static unsafe void DestroyByteRange(byte* _First, byte* _Last, std.fd* _Al) {
        std._Scalar_ptr_iterator_tag tag = Module1.bcp(_First, _Last);
        Module1.bbn(_First, _Last, _Al, tag);
    }
    internal static unsafe void DestroyCharRange(sbyte* _First, sbyte* _Last, std.eq* _Al) {
        std._Scalar_ptr_iterator_tag tag = Module1.bde(_First, _Last);
        Module1.bbp(_First, _Last, _Al, tag);
    }
    internal static unsafe byte* AllocateByteArray(uint _Count, byte* hint) {
        void* _Where = null;
        if (0 != _Count) {
            if (uint.MaxValue >= _Count) {
                _Where = Module1.@new(_Count);
            }
            if (null == _Where) {
                Module1.cul();
            }
        }
        return (byte*)_Where;
    }
    internal static unsafe std._Container_proxy* AllocateProxyArray(uint _Count, std._Container_proxy* hint) {
        void* _Where = null;
        if (0 != _Count) {
            // Counts up to 536870911 keep _Count * 8 at or below 4294967288, so the byte size
            // cannot wrap. Any larger count leaves _Where null and reaches cul.
            if (536870911U >= _Count) {
                _Where = Module1.@new(_Count * 8);
            }
            if (null == _Where) {
                Module1.cul();
            }
        }
        return (std._Container_proxy*)_Where;
    }
    internal static unsafe sbyte* AllocateCharArray(uint _Count, sbyte* hint) {
        void* _Where = null;
        if (0 != _Count) {
            if (uint.MaxValue >= _Count) {
                _Where = Module1.@new(_Count);
            }
            if (null == _Where) {
                Module1.cul();
            }
        }
        return (sbyte*)_Where;
    }
    internal static unsafe JpegSegment** AllocateSegmentArray(uint _Count, JpegSegment** hint) {
        void* _Where = null;
        if (0 != _Count) {
            // Counts up to 1073741823 keep _Count * 4 at or below 4294967292. Larger counts leave
            // _Where null and go to cul, as in AllocateProxyArray.
            if (1073741823U >= _Count) {
                _Where = Module1.@new(_Count * 4);
            }
            if (null == _Where) {
                Module1.cul();
            }
        }
        return (JpegSegment**)_Where;
    }
    internal static unsafe std.aw* InitDecoderPtr(std.aw* @this, DecoderStrategy* _Right) {
        *(int*)@this = (int)_Right;
        return @this;
    }
    internal static unsafe std.ax* InitProcessLineHolder(std.ax* @this, ProcessLine* _Right) {
        *(int*)@this = (int)_Right;
        return @this;
    }
}
