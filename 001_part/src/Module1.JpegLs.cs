/*
 * Supplies the low-level pieces of a JPEG-LS codec: pointer-based wrappers over container,
 * iterator and allocator operations, byte fill, copy and rotate helpers, the decoder's bit reader,
 * the encoder's output setup, the per-context statistics for regular and run mode, and the
 * prediction and error-mapping arithmetic. Structures are read and written through fixed byte
 * offsets, so methods touching the same structure must agree on them; the decoder keeps its bit
 * cache at 108, the count of valid cache bits at 112, the read position at 116, the next 0xFF at
 * 120 and the buffer end at 124. InitDecoder has to run before any read, and ReadByte, ReadBit and
 * PeekZeroBits call bhz whenever fewer valid bits remain than they need. The three buffer entry
 * points wrap raw memory in a ByteStreamInfo and hand it to their stream-based counterparts.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class Module1
{
    /// <summary>
    /// Stores _Right in the first pointer-sized slot of self and returns self so the call can be
    /// used as an expression.
    /// </summary>
    internal static unsafe std.ay* ConstructEncoderPointer(std.ay* self, EncoderStrategy* _Right)
    {
        *(EncoderStrategy**) self = _Right;
        return self;
    }

    /// <summary>
    /// Forwards the assignment to aud on the std.di view of both objects and returns self, so
    /// assignments can be chained.
    /// </summary>
    [SpecialName]
    internal static unsafe std.dh* AssignVectorIterator(std.dh* self, std.dh* other)
    {
        aud((std.di*) self, (std.di*) other);
        return self;
    }

    /// <summary>
    /// Treats each object as holding a single _Container_proxy pointer at its start and swaps those
    /// two pointers.
    /// </summary>
    internal static unsafe void SwapContainerProxies(std.fc* self, std.fc* _Right)
    {
        SwapProxyPointers((std._Container_proxy**) self, (std._Container_proxy**) _Right);
    }

    /// <summary>
    /// Moves the iterator by _Off through bcf on its std.di view and returns the same iterator, not
    /// a copy.
    /// </summary>
    internal static unsafe std.dh* AdvanceVectorIterator(std.dh* self, int _Off)
    {
        bcf((std.di*) self, _Off);
        return self;
    }

    /// <summary>
    /// Passes the value through bat before handing it to bdo together with the allocator and the
    /// target slot.
    /// </summary>
    internal static unsafe void ConstructSegmentPointer(std.ev* _Al, JpegSegment** _Ptr, JpegSegment** value)
    {
        bdo(_Al, _Ptr, bat(value));
    }

    internal static unsafe void ConstructByte(std.fb* _Al, byte* _Ptr, byte* value)
    {
        bdt(_Al, _Ptr, bax(value));
    }

    /// <summary>
    /// Returns null; only the pointer's static type matters, as a tag argument for calls such as
    /// bev and RotateBytesCore, and RotateBytesCore never reads it.
    /// </summary>
    internal static unsafe byte* ByteValueType(byte* first)
    {
        return null;
    }

    /// <summary>
    /// Returns an empty tag whose type, not value, selects the scalar-pointer overloads of the copy
    /// and move helpers.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag PtrCategory(byte* first, byte* dest)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Returns the argument unchanged so ConstructByteMoved can pass it on to bdu.
    /// </summary>
    internal static unsafe byte* ForwardByteForConstruct(byte* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructByteMoved(std.fb* _Al, byte* _Ptr, byte* value)
    {
        bdu(_Al, _Ptr, ForwardByteForConstruct(value));
    }

    internal static unsafe byte* ForwardByteForPlacement(byte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one byte into _Ptr via PlacementConstructByte, which does not consult the allocator.
    /// </summary>
    internal static unsafe void ConstructByteCopied(std.fb* _Al, byte* _Ptr, byte* value)
    {
        PlacementConstructByte(_Al, _Ptr, ForwardByteForPlacement(value));
    }

    internal static unsafe void ConstructSignedByte(std.en* _Al, sbyte* _Ptr, sbyte* value)
    {
        bdv(_Al, _Ptr, bbd(value));
    }

    internal static unsafe sbyte** ForwardSignedBytePointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructSignedBytePointer(std.en* _Al, sbyte** _Ptr, sbyte** value)
    {
        bdw(_Al, _Ptr, ForwardSignedBytePointer(value));
    }

    /// <summary>
    /// Forwards to DestroySignedBytePointerCore, whose body is empty, so destroying a stored
    /// pointer does nothing.
    /// </summary>
    internal static unsafe void DestroySignedBytePointer(std.en* _Al, sbyte** _Ptr)
    {
        DestroySignedBytePointerCore(_Al, _Ptr);
    }

    internal static unsafe std._Container_proxy* ForwardProxy(std._Container_proxy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag PtrCategory(JpegSegment** first, JpegSegment** dest)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    /// <summary>
    /// Empty body: the elements are plain pointers, so ending their lifetime needs no per-element
    /// work and any range, including an empty one, is accepted.
    /// </summary>
    internal static unsafe void DestroyRange(JpegSegment** _First, JpegSegment** _Last, std.ex* _Al,
        std._Scalar_ptr_iterator_tag tag)
    {
    }

    /// <summary>
    /// Forwards the proxy unchanged to bbh along with the allocator and the target address.
    /// </summary>
    internal static unsafe void ConstructProxy(std.fv* _Al, std._Container_proxy* _Ptr, std._Container_proxy* value)
    {
        bbh(_Al, _Ptr, ForwardProxy(value));
    }

    internal static unsafe void DestroyProxy(std.fv* _Al, std._Container_proxy* _Ptr)
    {
        bbi(_Al, _Ptr);
    }

    /// <summary>
    /// Bytes need no destruction, so the range is ignored just as in the pointer overload.
    /// </summary>
    internal static unsafe void DestroyRange(byte* _First, byte* _Last, std.fd* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    internal static unsafe std._Scalar_ptr_iterator_tag PtrCategory(sbyte* first, sbyte* dest)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    internal static unsafe void DestroyRange(sbyte* _First, sbyte* _Last, std.eq* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    /// <summary>
    /// Swaps the two byte pointers through beg; SwapProxyPointers does the same for proxy pointers
    /// through beh.
    /// </summary>
    internal static unsafe void SwapBytePointers(byte** _Left, byte** _Right)
    {
        beg(_Left, _Right);
    }

    internal static unsafe void SwapProxyPointers(std._Container_proxy** _Left, std._Container_proxy** _Right)
    {
        beh(_Left, _Right);
    }

    internal static unsafe void PlacementConstructByte(std.fb* allocator, byte* _Ptr, byte* _Val)
    {
        byte* target = (byte*) @new(1u, _Ptr);
        if (target != null)
        {
            *target = *_Val;
        }
    }

    internal static unsafe byte* UnfancyByte(byte* _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Picks the scalar-pointer tag for the pair and lets bes move [_First, _Last) into the raw
    /// memory at _Dest, returning what bes returns.
    /// </summary>
    internal static unsafe byte* MoveBytesUninitialized(byte* _First, byte* _Last, byte* _Dest, std.fd* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = MovePtrCategory(_First, _Dest);
        return bes(_First, _Last, _Dest, _Al, tag);
    }

    /// <summary>
    /// Writes _Src into *_Dest and returns _Dest itself, so the caller keeps working with the same
    /// slot.
    /// </summary>
    internal static unsafe byte** StoreBytePointer(byte** _Dest, byte* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    internal static unsafe void DestroySignedBytePointerCore(std.en* allocator, sbyte** _Ptr)
    {
    }

    internal static unsafe JpegSegment** UnfancySegment(JpegSegment** _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Dispatches on the tag from PtrCategory and the null value-type tag from SegmentValueType;
    /// beu copies into the uninitialized storage starting at _Dest.
    /// </summary>
    internal static unsafe JpegSegment** CopySegmentsUninitialized(JpegSegment** _First, JpegSegment** _Last,
        JpegSegment** _Dest, std.ex* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = PtrCategory(_First, _Dest);
        return beu(_First, _Last, _Dest, _Al, SegmentValueType(_First), tag);
    }

    internal static unsafe JpegSegment*** StoreSegmentPointer(JpegSegment*** _Dest, JpegSegment** _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Byte counterpart of CopySegmentsUninitialized, dispatching to bev with the tags from
    /// PtrCategory and ByteValueType.
    /// </summary>
    internal static unsafe byte* CopyBytesUninitialized(byte* _First, byte* _Last, byte* _Dest, std.fd* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = PtrCategory(_First, _Dest);
        return bev(_First, _Last, _Dest, _Al, ByteValueType(_First), tag);
    }

    internal static unsafe sbyte* UnfancySignedByte(sbyte* _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Signed-byte counterpart, dispatching to bex with the tag from SignedByteValueType.
    /// </summary>
    internal static unsafe sbyte* CopySignedBytesUninitialized(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.eq* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = PtrCategory(_First, _Dest);
        return bex(_First, _Last, _Dest, _Al, SignedByteValueType(_First), tag);
    }

    internal static unsafe sbyte** StoreSignedBytePointer(sbyte** _Dest, sbyte* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Returns true for any two byte allocators without reading either one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ByteAllocatorsEqual(std.fb* left, std.fb* right)
    {
        return true;
    }

    /// <summary>
    /// Reads the pointer stored at offset 8 of the vector, the same slot PopBackBytes treats as one
    /// past the last element.
    /// </summary>
    internal static unsafe byte* VectorLast(std.di* self)
    {
        return *(byte**) ((byte*) self + 8);
    }

    /// <summary>
    /// Hands the range to RotateBytesCore together with two null tag pointers whose values are not
    /// read.
    /// </summary>
    internal static unsafe void RotateBytes(byte* _First, byte* _Mid, byte* _Last, std.random_access_iterator_tag tag)
    {
        RotateBytesCore(_First, _Mid, _Last, DifferenceType(_First), ByteValueType(_First));
    }

    internal static unsafe std._Scalar_ptr_iterator_tag MovePtrCategory(byte* first, byte* dest)
    {
        return new std._Scalar_ptr_iterator_tag();
    }

    internal static unsafe JpegSegment** SegmentValueType(JpegSegment** first)
    {
        return null;
    }

    internal static unsafe sbyte* SignedByteValueType(sbyte* first)
    {
        return null;
    }

    internal static unsafe byte** UnfancyBytePointer(byte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std._Container_proxy** UnfancyProxyPointer(std._Container_proxy** _Arg)
    {
        return _Arg;
    }

    internal static unsafe byte* CopyBytesToUninitialized(byte* _First, byte* _Last, byte* _Dest, std.fd* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = PtrCategory(_First, _Dest);
        return bfm(_First, _Last, _Dest, _Al, tag);
    }

    internal static unsafe int* DifferenceType(byte* first)
    {
        return null;
    }

    /// <summary>
    /// Rotates [_First, _Last) in place so the byte at _Mid ends up first, using cycles of swaps;
    /// the number of cycles is the greatest common divisor of the range length and the shift.
    /// </summary>
    internal static unsafe void RotateBytesCore(byte* _First, byte* _Mid, byte* _Last, int* distanceTag, byte* valueTag)
    {
        int shift = (int) (_Mid - _First);
        int count = (int) (_Last - _First);
        // Euclid's algorithm: when the loop ends, count holds gcd(length, shift); a shift of 0
        // skips the loop and leaves count equal to the length.
        int i = shift;
        while (i != 0)
        {
            int k = count % i;
            count = i;
            i = k;
        }

        // A gcd equal to the whole length means a shift of 0 or of the full length, where the
        // order is already right and nothing is swapped.
        if (count < _Last - _First)
        {
            // Each cycle starts at an offset from the gcd down to 1; these cover every residue
            // modulo the gcd, so every position is visited. Example with length 6 and shift 2: the
            // gcd is 2, the cycle from offset 2 swaps 2 with 4 and then 4 with 0, the cycle from
            // offset 1 swaps 1 with 3 and then 3 with 5, turning abcdef into cdefab.
            for (; 0 < count; count--)
            {
                byte* start = _First + count;
                byte* hole = start;
                // Wraps to _First when stepping by shift lands exactly on _Last, keeping next
                // inside the range.
                byte* next = hole + shift == _Last ? _First : hole + shift;
                while (true)
                {
                    SwapBytes(hole, next);
                    hole = next;
                    // Steps forward by shift while that stays before _Last; otherwise wraps and
                    // continues from _First by the part of the step that went past the end.
                    if (shift < _Last - next)
                    {
                        next = next + shift;
                    }
                    else
                    {
                        next = _First + (shift - (_Last - next));
                    }

                    // The cycle closes when the next position would be its starting point again.
                    if (next == start)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds _Off directly to the pointer stored in *_Where; negative offsets move it backwards.
    /// </summary>
    internal static unsafe void AdvanceBytePointer(byte** _Where, int _Off, std.random_access_iterator_tag tag)
    {
        *_Where = *_Where + _Off;
    }

    /// <summary>
    /// Signed-byte move into uninitialized memory, dispatched to bfs with the scalar-pointer tag.
    /// </summary>
    internal static unsafe sbyte* MoveSignedBytesUninitialized(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.eq* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = PtrCategory(_First, _Dest);
        return bfs(_First, _Last, _Dest, _Al, tag);
    }

    internal static unsafe void SwapBytes(byte* _Left, byte* _Right)
    {
        bft(_Left, _Right);
    }

    internal static unsafe byte* UnfancyByteArgument(byte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Sets _Count bytes to _Val with memset and returns the pointer just past the filled block, so
    /// a zero count returns _Dest unchanged.
    /// </summary>
    internal static unsafe byte* FillBytes(byte* _Dest, uint _Count, byte _Val)
    {
        memset(_Dest, _Val, _Count);
        return _Dest + (int) _Count;
    }

    /// <summary>
    /// Lays out the size as two 32-bit integers, width at offset 0 and height at offset 4.
    /// </summary>
    internal static unsafe Size* ConstructSize(Size* self, int width, int height)
    {
        *(int*) self = width;
        *(int*) ((byte*) self + 4) = height;
        return self;
    }

    /// <summary>
    /// Reads the 32-bit count stored at offset 12 of the output stream and returns it as unsigned.
    /// </summary>
    internal static unsafe uint GetBytesWritten(JLSOutputStream* self)
    {
        return (uint) (*(int*) ((byte*) self + 12));
    }

    /// <summary>
    /// Stores the compare flag in the bool at offset 4 of the output stream.
    /// </summary>
    internal static unsafe void EnableCompare(JLSOutputStream* self, [MarshalAs(UnmanagedType.U1)] bool bCompare)
    {
        *(bool*) ((byte*) self + 4) = bCompare;
    }

    /// <summary>
    /// Returns the address of the parameter block embedded at offset 20 of the input stream, so the
    /// result is valid only as long as the stream and writes through it change the stream itself.
    /// </summary>
    internal static unsafe JlsParameters* GetMetadata(JLSInputStream* self)
    {
        return (JlsParameters*) ((byte*) self + 20);
    }

    /// <summary>
    /// Wraps the uncompressed buffer in a ByteStreamInfo and delegates to JpegLsEncodeStream; the
    /// compressed buffer and its length are passed on as raw memory.
    /// </summary>
    internal static unsafe JLS_ERROR JpegLsEncode(void* compressedData, uint compressedLength, uint* pcbyteWritten,
        void* uncompressedData, uint uncompressedLength, JlsParameters* pparams)
    {
        ByteStreamInfo info = FromByteArray(uncompressedData, uncompressedLength);
        return JpegLsEncodeStream(compressedData, compressedLength, pcbyteWritten, info, pparams);
    }

    /// <summary>
    /// Wraps both buffers in ByteStreamInfo values; JpegLsDecodeStream takes the output stream
    /// first and the compressed input second.
    /// </summary>
    internal static unsafe JLS_ERROR JpegLsDecode(void* uncompressedData, uint uncompressedLength,
        void* compressedData, uint compressedLength, JlsParameters* info)
    {
        ByteStreamInfo rawCompressedStreamInfo = FromByteArray(compressedData, compressedLength);
        ByteStreamInfo rawStreamInfo = FromByteArray(uncompressedData, uncompressedLength);
        return JpegLsDecodeStream(rawStreamInfo, rawCompressedStreamInfo, info);
    }

    /// <summary>
    /// Wraps the compressed bytes and lets JpegLsReadHeaderStream fill pparams.
    /// </summary>
    internal static unsafe JLS_ERROR JpegLsReadHeader(void* compressedData, uint compressedLength,
        JlsParameters* pparams)
    {
        return JpegLsReadHeaderStream(FromByteArray(compressedData, compressedLength), pparams);
    }

    /// <summary>
    /// Destroys through the std.jq view, which in turn calls ara on the shared iterator base.
    /// </summary>
    internal static unsafe void DestroyIterator(std.jn* self)
    {
        DestroyIterator((std.jq*) self);
    }

    internal static unsafe void DestroyIterator(std.jp* self)
    {
        DestroyIterator((std.jr*) self);
    }

    /// <summary>
    /// Both assignment overloads for std.jq and std.jr copy through aqy on the _Iterator_base12
    /// view and return self.
    /// </summary>
    [SpecialName]
    internal static unsafe std.jq* AssignIterator(std.jq* self, std.jq* other)
    {
        aqy((std._Iterator_base12*) self, (std._Iterator_base12*) other);
        return self;
    }

    internal static unsafe void DestroyIterator(std.jq* self)
    {
        ara((std._Iterator_base12*) self);
    }

    [SpecialName]
    internal static unsafe std.jr* AssignIterator(std.jr* self, std.jr* other)
    {
        aqy((std._Iterator_base12*) self, (std._Iterator_base12*) other);
        return self;
    }

    internal static unsafe void DestroyIterator(std.jr* self)
    {
        ara((std._Iterator_base12*) self);
    }

    /// <summary>
    /// Forwards to bge on the std.jn view; the std.jo overload below does the same with bgg on
    /// std.jp.
    /// </summary>
    [SpecialName]
    internal static unsafe std.jm* AssignIterator(std.jm* self, std.jm* other)
    {
        bge((std.jn*) self, (std.jn*) other);
        return self;
    }

    [SpecialName]
    internal static unsafe std.jo* AssignIterator(std.jo* self, std.jo* other)
    {
        bgg((std.jp*) self, (std.jp*) other);
        return self;
    }

    /// <summary>
    /// Zero-fills _Count bytes starting at _First; the allocator and the tags only choose this
    /// overload and play no part in the filling.
    /// </summary>
    internal static unsafe void DefaultFillBytes(byte* _First, uint _Count, std.fd* _Al)
    {
        std._Scalar_ptr_iterator_tag tag = PtrCategory(_First, _First);
        DefaultFillBytesCore(_First, _Count, _Al, ByteValueType(_First), tag);
    }

    internal static unsafe void DefaultFillBytesCore(byte* _First, uint _Count, std.fd* allocator, byte* valueTag,
        std._Scalar_ptr_iterator_tag tag)
    {
        FillBytes(_First, _Count, 0);
    }

    /// <summary>
    /// Forwards to labs.
    /// </summary>
    internal static int abs(int _X)
    {
        return labs(_X);
    }

    /// <summary>
    /// Returns -1 as the end-of-stream marker value.
    /// </summary>
    internal static int Eof()
    {
        return -1;
    }

    /// <summary>
    /// Signed overload of FillBytes; FillSignedBytes below behaves identically, each returning the
    /// address just past the filled block.
    /// </summary>
    internal static unsafe sbyte* FillBytes(sbyte* _Dest, uint _Count, sbyte _Val)
    {
        memset(_Dest, _Val, _Count);
        return _Dest + (int) _Count;
    }

    internal static unsafe sbyte* FillSignedBytes(sbyte* _Dest, uint _Count, sbyte _Val)
    {
        memset(_Dest, _Val, _Count);
        return _Dest + (int) _Count;
    }

    /// <summary>
    /// Returns the smallest bits with n &lt;= 2^bits, the ceiling of log2 n; for n = 5 the loop
    /// stops at 3 because 5 &gt; 4 but not &gt; 8, and any n &lt;= 1 gives 0.
    /// </summary>
    internal static int log_2(int n)
    {
        int bits = 0;
        while (n > 1 << bits)
        {
            bits = bits + 1;
        }

        return bits;
    }

    /// <summary>
    /// Returns -1 for a negative n, else 1.
    /// </summary>
    internal static int Sign(int n)
    {
        // The arithmetic shift spreads the sign bit over all 32 bits, giving -1 or 0, and OR with
        // 1 turns 0 into 1 while leaving -1 unchanged.
        return (n >> 31) | 1;
    }

    /// <summary>
    /// Returns -1 for a negative i, else 0.
    /// </summary>
    internal static int BitWiseSign(int i)
    {
        return i >> 31;
    }

    /// <summary>
    /// Compares the first three bytes of both values one by one and ignores anything after them.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TripletEquals(cz* lhs, cz* rhs)
    {
        byte* left = (byte*) lhs;
        byte* right = (byte*) rhs;
        return left[0] == right[0] && left[1] == right[1] && left[2] == right[2];
    }

    /// <summary>
    /// Assembles a big-endian 32-bit value: bytes 00 00 01 02 give 258.
    /// </summary>
    internal static unsafe uint Read4Bytes(byte* pbyte)
    {
        return unchecked(((uint) pbyte[0] << 24) + ((uint) pbyte[1] << 16) + ((uint) pbyte[2] << 8) + pbyte[3]);
    }

    /// <summary>
    /// Copies one line from the buffer pointer at offset 4 into dest, sized as pixelCount times the
    /// int at offset 8, then advances that pointer by the int at offset 12 so the next call reads
    /// the following line; stride is not used.
    /// </summary>
    internal static unsafe void NewLineRequested(PostProcesSingleComponent* self, void* dest, int pixelCount, int stride)
    {
        memcpy(dest, *(void**) ((byte*) self + 4), (uint) (pixelCount * *(int*) ((byte*) self + 8)));
        *(byte**) ((byte*) self + 4) += *(int*) ((byte*) self + 12);
    }

    /// <summary>
    /// Mirror of NewLineRequested: copies the decoded line from pSrc into the buffer at offset 4
    /// and advances that pointer by the same per-line step.
    /// </summary>
    internal static unsafe void NewLineDecoded(PostProcesSingleComponent* self, void* pSrc, int pixelCount, int stride)
    {
        memcpy(*(void**) ((byte*) self + 4), pSrc, (uint) (pixelCount * *(int*) ((byte*) self + 8)));
        *(byte**) ((byte*) self + 4) += *(int*) ((byte*) self + 12);
    }

    /// <summary>
    /// Both destructors run the ProcessLine base destruction through bhd.
    /// </summary>
    internal static unsafe void DestroyPostProcesSingleComponent(PostProcesSingleComponent* self)
    {
        bhd((ProcessLine*) self);
    }

    internal static unsafe void DestroyPostProcesSingleStream(PostProcesSingleStream* self)
    {
        bhd((ProcessLine*) self);
    }

    /// <summary>
    /// Clears the bit cache and its valid-bit count, then sets up the byte range to read from.
    /// </summary>
    internal static unsafe void InitDecoder(DecoderStrategy* self, ByteStreamInfo* compressedStream)
    {
        *(int*) ((byte*) self + 112) = 0;
        *(int*) ((byte*) self + 108) = 0;
        // A non-null stream in the first field of the ByteStreamInfo selects buffered reading;
        // otherwise the raw buffer at offset 4 and its length at offset 8 are read directly.
        if (*(void**) compressedStream != null)
        {
            // Calls bka with 40000 on the byte vector at offset 88 and points both the read
            // position and the end at its first element, so the range starts empty until bht runs.
            bka((std.de*) ((byte*) self + 88), 40000u);
            *(byte**) ((byte*) self + 116) = cvj((std.de*) ((byte*) self + 88), 0u);
            *(byte**) ((byte*) self + 124) = *(byte**) ((byte*) self + 116);
            *(void**) ((byte*) self + 104) = *(void**) compressedStream;
            bht(self);
        }
        else
        {
            *(void**) ((byte*) self + 104) = null;
            *(byte**) ((byte*) self + 116) = *(byte**) ((byte*) compressedStream + 4);
            *(byte**) ((byte*) self + 124) = *(byte**) ((byte*) self + 116) + *(int*) ((byte*) compressedStream + 8);
        }

        *(byte**) ((byte*) self + 120) = FindNextFF(self);
        // The next-0xFF pointer at offset 120 is set from the new range before bhz is first
        // called.
        bhz(self);
    }

    /// <summary>
    /// Drops length bits from the top of the cache: the valid count shrinks by length and the cache
    /// shifts left. C# masks the shift count to its low five bits, so length has to stay below 32;
    /// the callers here pass at most 16.
    /// </summary>
    internal static unsafe void Skip(DecoderStrategy* self, int length)
    {
        *(int*) ((byte*) self + 112) = *(int*) ((byte*) self + 112) - length;
        *(int*) ((byte*) self + 108) = *(int*) ((byte*) self + 108) << length;
    }

    /// <summary>
    /// Empty: the decoder does no extra work at the end of a line.
    /// </summary>
    internal static unsafe void OnLineEnd(DecoderStrategy* self, int pixelCount, void* buffer, int pixelStride)
    {
    }

    /// <summary>
    /// Scans from the read position up to the end for a byte equal to 0xFF and returns its address,
    /// or the end pointer when none is found.
    /// </summary>
    internal static unsafe byte* FindNextFF(DecoderStrategy* self)
    {
        byte* position = *(byte**) ((byte*) self + 116);
        byte* end = *(byte**) ((byte*) self + 124);
        while (position < end)
        {
            if (*position == 255)
            {
                break;
            }

            position++;
        }

        return position;
    }

    /// <summary>
    /// Finds the input byte the reader has reached by walking back from the read position over
    /// whole bytes still unconsumed in the cache; each byte stepped over counts for 7 bits when it
    /// is 0xFF and 8 otherwise. Example with 20 valid bits and no 0xFF: 20 becomes 12 after one
    /// step and 4 after a second, and 4 &lt; 8 stops the walk two bytes back.
    /// </summary>
    internal static unsafe byte* GetCurBytePos(DecoderStrategy* self)
    {
        int validBits = *(int*) ((byte*) self + 112);
        byte* position = *(byte**) ((byte*) self + 116);
        while (true)
        {
            int bitsInByte = position[-1] == 255 ? 7 : 8;
            if (validBits < bitsInByte)
            {
                return position;
            }

            validBits = validBits - bitsInByte;
            position = position - 1;
        }
    }

    /// <summary>
    /// Returns the top 8 bits of the cache as a value 0..255 without consuming them; the bits stay
    /// in the cache until Skip removes them.
    /// </summary>
    internal static unsafe int ReadByte(DecoderStrategy* self)
    {
        if (*(int*) ((byte*) self + 112) < 8)
        {
            bhz(self);
        }

        return (int) ((uint) *(int*) ((byte*) self + 108) >> 24);
    }

    /// <summary>
    /// Calls bhz when no valid bits remain, then reports the top cache bit and consumes it with
    /// Skip(1).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBit(DecoderStrategy* self)
    {
        if (*(int*) ((byte*) self + 112) <= 0)
        {
            bhz(self);
        }

        bool bitSet = (*(int*) ((byte*) self + 108) & int.MinValue) != 0;
        Skip(self, 1);
        return bitSet;
    }

    /// <summary>
    /// Counts leading zero bits in the top 16 bits of the cache without consuming any, returning -1
    /// when all 16 are zero; a cache of 0x00F00000 gives 8. It needs 16 valid bits and calls bhz
    /// when fewer remain.
    /// </summary>
    internal static unsafe int PeekZeroBits(DecoderStrategy* self)
    {
        if (*(int*) ((byte*) self + 112) < 16)
        {
            bhz(self);
        }

        uint cache = (uint) *(int*) ((byte*) self + 108);
        for (int count = 0; count < 16; count++)
        {
            if ((cache & 2147483648u) != 0u)
            {
                return count;
            }

            cache = cache << 1;
        }

        return -1;
    }

    /// <summary>
    /// Decodes a unary count: the number of 0 bits before the next 1, consuming the zeros and the
    /// terminating 1.
    /// </summary>
    internal static unsafe int ReadHighBits(DecoderStrategy* self)
    {
        int zeroBits = PeekZeroBits(self);
        // The 1 lies within the first 16 bits, so the zeros and the 1 are dropped in one Skip.
        if (zeroBits >= 0)
        {
            Skip(self, zeroBits + 1);
            return zeroBits;
        }

        // All 16 peeked bits are zero: skips 15 of them and reads bit by bit from index 15, so the
        // value returned still equals the number of zeros. Example: 18 zeros then a 1 returns 18
        // after consuming 19 bits.
        Skip(self, 15);
        for (int highBits = 15; ; highBits++)
        {
            if (ReadBit(self))
            {
                return highBits;
            }
        }
    }

    /// <summary>
    /// Reads up to 24 bits with one bic call; longer values are read as the high length-24 bits
    /// first, shifted left by 24, plus 24 low bits. Example: length 30 reads 6 bits, then 24.
    /// </summary>
    internal static unsafe int ReadLongValue(DecoderStrategy* self, int length)
    {
        if (length <= 24)
        {
            return bic(self, length);
        }

        return (bic(self, length - 24) << 24) + bic(self, 24);
    }

    /// <summary>
    /// Empty: the encoder does nothing at the start of a line.
    /// </summary>
    internal static unsafe void OnLineBegin(EncoderStrategy* self, int pixelCount, void* buffer, int pixelStride)
    {
    }

    /// <summary>
    /// Starts with 32 free bits at offset 96 and an empty bit cache at offset 92, then chooses the
    /// output target.
    /// </summary>
    internal static unsafe void InitEncoder(EncoderStrategy* self, ByteStreamInfo* compressedStream)
    {
        *(int*) ((byte*) self + 96) = 32;
        *(int*) ((byte*) self + 92) = 0;
        // Without a stream the encoder writes straight into the caller's buffer, pointer at offset
        // 4 and length at offset 8; with one it keeps the stream at offset 132 and writes into the
        // byte vector at offset 116 after calling bka with 4000, taking the write position from
        // its first element and the available length from avd.
        if (*(void**) compressedStream == null)
        {
            *(byte**) ((byte*) self + 104) = *(byte**) ((byte*) compressedStream + 4);
            *(int*) ((byte*) self + 100) = *(int*) ((byte*) compressedStream + 8);
        }
        else
        {
            *(void**) ((byte*) self + 132) = *(void**) compressedStream;
            bka((std.de*) ((byte*) self + 116), 4000u);
            *(byte**) ((byte*) self + 104) = cvj((std.de*) ((byte*) self + 116), 0u);
            *(int*) ((byte*) self + 100) = (int) avd((std.de*) ((byte*) self + 116));
        }
    }

    /// <summary>
    /// Adds the bytes still held in the cache to the count at offset 112; the free-bit field starts
    /// at 32, so (free - 32) / 8 is zero then. Example: with 10 stored and 16 free bits, (16 - 32)
    /// / 8 = -2 gives 12; integer division truncates toward zero, so 20 free bits add just one.
    /// </summary>
    internal static unsafe uint GetLength(EncoderStrategy* self)
    {
        return (uint) (*(int*) ((byte*) self + 112) - (*(int*) ((byte*) self + 96) - 32) / 8);
    }

    /// <summary>
    /// (1 &lt;&lt; length) - 1 is a run of length one bits, such as 7 (binary 111) for length 3,
    /// which bio appends with that length; because C# masks the shift count, this holds for lengths
    /// up to 31.
    /// </summary>
    internal static unsafe void AppendOnesToBitStream(EncoderStrategy* self, int length)
    {
        bio(self, (1 << length) - 1, length);
    }

    /// <summary>
    /// Leaves the context memory as it is; the overload below sets every field.
    /// </summary>
    internal static unsafe JlsContext* ConstructContext(JlsContext* self)
    {
        return self;
    }

    /// <summary>
    /// Sets the 32-bit field at 0 to value, the 32-bit field at 4 to 0, the 16-bit field at 8 to 0
    /// and the 16-bit field at 10 to 1.
    /// </summary>
    internal static unsafe JlsContext* ConstructContext(JlsContext* self, int value)
    {
        *(int*) self = value;
        *(int*) ((byte*) self + 4) = 0;
        *(short*) ((byte*) self + 8) = 0;
        *(short*) ((byte*) self + 10) = 1;
        return self;
    }

    /// <summary>
    /// Only k = 0 gets a correction: the result is -1 when twice the field at 4 plus the field at
    /// 10 minus 1 is negative, else 0. Example: -3 at offset 4 and 4 at offset 10 give -6 + 4 - 1 =
    /// -1, so -1.
    /// </summary>
    internal static unsafe int GetErrorCorrection(JlsContext* self, int k)
    {
        if (k != 0)
        {
            return 0;
        }

        return BitWiseSign(*(int*) ((byte*) self + 4) * 2 + *(short*) ((byte*) self + 10) - 1);
    }

    /// <summary>
    /// Stores value at offset 0, a counter of 1 at byte 4, a counter of 0 at byte 5, nRItype at
    /// offset 8 and nReset, truncated to one byte, at byte 12.
    /// </summary>
    internal static unsafe CContextRunMode* ConstructRunModeContext(CContextRunMode* self, int value, int nRItype,
        int nReset)
    {
        *(int*) self = value;
        *(sbyte*) ((byte*) self + 4) = 1;
        *(sbyte*) ((byte*) self + 5) = 0;
        *(int*) ((byte*) self + 8) = nRItype;
        *(sbyte*) ((byte*) self + 12) = (sbyte) nReset;
        return self;
    }

    internal static unsafe CContextRunMode* ConstructRunModeContext(CContextRunMode* self)
    {
        return self;
    }

    /// <summary>
    /// Counts negative errors in byte 5, adds (EMErrval + 1 - nRItype) &gt;&gt; 1 to the sum at
    /// offset 0, and halves the sum and both counters once byte 4 equals the reset value at byte
    /// 12. Example: nRItype 0 and EMErrval 5 add 3.
    /// </summary>
    internal static unsafe void UpdateVariables(CContextRunMode* self, int Errval, int EMErrval)
    {
        byte* context = (byte*) self;
        if (Errval < 0)
        {
            context[5] = (byte) (context[5] + 1);
        }

        *(int*) context = *(int*) context + ((EMErrval + 1 - *(int*) (context + 8)) >> 1);
        if (context[4] == context[12])
        {
            *(int*) context = *(int*) context >> 1;
            context[4] = (byte) (context[4] >> 1);
            context[5] = (byte) (context[5] >> 1);
        }

        // Byte 4 is incremented after the reset check, so halving happens when it equals the reset
        // value before this update.
        context[4] = (byte) (context[4] + 1);
    }

    /// <summary>
    /// Returns true in three cases: k is 0, Errval is positive and twice byte 5 is below byte 4;
    /// Errval is negative and twice byte 5 is at least byte 4; or Errval is negative and k is
    /// nonzero. Example: k 0, Errval 2, byte 5 = 1 and byte 4 = 4 give 2 &lt; 4, so true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ComputeMap(CContextRunMode* self, int Errval, int k)
    {
        byte* context = (byte*) self;
        if (k == 0 && Errval > 0 && context[5] * 2 < context[4])
        {
            return true;
        }

        if (Errval < 0 && context[5] * 2 >= context[4])
        {
            return true;
        }

        if (Errval < 0 && k != 0)
        {
            return true;
        }

        return false;
    }

    internal static unsafe Code* ConstructCode(Code* self)
    {
        return self;
    }

    /// <summary>
    /// Stores the code value at offset 0 and its bit length at offset 4, where GetCodeValue and
    /// GetCodeLength read them back.
    /// </summary>
    internal static unsafe Code* ConstructCode(Code* self, int value, int length)
    {
        *(int*) self = value;
        *(int*) ((byte*) self + 4) = length;
        return self;
    }

    internal static unsafe int GetCodeValue(Code* self)
    {
        return *(int*) self;
    }

    internal static unsafe int GetCodeLength(Code* self)
    {
        return *(int*) ((byte*) self + 4);
    }

    /// <summary>
    /// Entries are 8 bytes, value then length, indexed directly by value with no range check, so
    /// value must lie inside the table.
    /// </summary>
    internal static unsafe Code* GetTableCode(CTable* self, int value)
    {
        return (Code*) ((byte*) self + value * 8);
    }

    /// <summary>
    /// Fills the static aho from biz.
    /// </summary>
    internal static unsafe void InitTables()
    {
        aho = biz();
    }

    /// <summary>
    /// Narrows to sbyte, wrapping into -128..127: d = 200 gives -56.
    /// </summary>
    internal static int ComputeErrVal8(int d)
    {
        return (sbyte) d;
    }

    /// <summary>
    /// Truncates to a byte, wrapping modulo 256: Px 250 plus ErrVal 10 gives 4.
    /// </summary>
    internal static byte ComputeReconstructedSample8(int Px, int ErrVal)
    {
        return (byte) (Px + ErrVal);
    }

    /// <summary>
    /// Narrows to short, wrapping into -32768..32767, so 40000 gives -25536.
    /// </summary>
    internal static int ComputeErrVal16(int d)
    {
        return (short) d;
    }

    /// <summary>
    /// Truncates to 16 bits, wrapping modulo 65536.
    /// </summary>
    internal static ushort ComputeReconstructedSample16(int Px, int ErrVal)
    {
        return (ushort) (Px + ErrVal);
    }

    /// <summary>
    /// sign must be 0 or -1: with 0 the value is unchanged, with -1 the XOR gives ~i and
    /// subtracting -1 adds one, yielding -i.
    /// </summary>
    internal static int ApplySign(int i, int sign)
    {
        return (sign ^ i) - sign;
    }

    /// <summary>
    /// Returns the larger of Ra and Rb when Rc is below both, the smaller when Rc is above both,
    /// else Ra + Rb - Rc. Example: 10, 20, 5 gives 20; 10, 20, 25 gives 10; 10, 20, 15 gives 15.
    /// </summary>
    internal static int GetPredictedValue(int Ra, int Rb, int Rc)
    {
        // sign is -1 when Rb < Ra; XOR with it flips the next two tests so they work for either
        // order of Ra and Rb.
        int sign = BitWiseSign(Rb - Ra);
        if ((sign ^ (Rc - Ra)) < 0)
        {
            return Rb;
        }

        if ((sign ^ (Rb - Rc)) < 0)
        {
            return Ra;
        }

        return Ra + Rb - Rc;
    }

    /// <summary>
    /// Inverse of GetMappedErrVal: the low bit, sign-extended, chooses whether the halved value is
    /// inverted. Example: 5 gives -1 ^ 2 = -3 and 4 gives 2.
    /// </summary>
    internal static int UnMapErrVal(int mappedError)
    {
        int sign = mappedError << 31 >> 31;
        return sign ^ (mappedError >> 1);
    }

    /// <summary>
    /// Maps errors onto non-negative codes, even for non-negative and odd for negative: 2 maps to 4
    /// and -3 to 5, since -3 &gt;&gt; 30 is -1 and -1 ^ -6 is 5. Shifting by 30 copies bit 30,
    /// which equals the sign only for errors in -2^30..2^30-1.
    /// </summary>
    internal static int GetMappedErrVal(int Errval)
    {
        return (Errval >> 30) ^ (Errval * 2);
    }

    /// <summary>
    /// Combines three quantized gradients as base-9 digits, Q1*81 + Q2*9 + Q3, so (1, 2, 3) gives
    /// 102; with each Q in -4..4 from QuantizeGradientOrg the result spans -364..364.
    /// </summary>
    internal static int ComputeContextID(int Q1, int Q2, int Q3)
    {
        return (Q1 * 9 + Q2) * 9 + Q3;
    }

    /// <summary>
    /// Determine the quantization thresholds for gradients
    /// </summary>
    /// <param name="preset">Preset definition, might differ from default</param>
    /// <param name="NEAR">NEAR parameter for near lossless</param>
    /// <param name="Di">Gradient value to quantize</param>
    internal static unsafe sbyte QuantizeGradientOrg(JlsCustomParameters* preset, int NEAR, int Di)
    {
        // Reads T1, T2 and T3 from offsets 4, 8 and 12 of the preset.
        int T1 = *(int*) ((byte*) preset + 4);
        int T2 = *(int*) ((byte*) preset + 8);
        int T3 = *(int*) ((byte*) preset + 12);
        // Maps Di onto -4..4: values within NEAR of zero give 0, and each threshold reached moves
        // one step further out. Example with T1 3, T2 7, T3 21 and NEAR 0: -5 gives -2, 5 gives 2,
        // 21 gives 4 and -21 gives -4.
        if (Di <= -T3)
        {
            return -4;
        }

        if (Di <= -T2)
        {
            return -3;
        }

        if (Di <= -T1)
        {
            return -2;
        }

        if (Di < -NEAR)
        {
            return -1;
        }

        if (Di <= NEAR)
        {
            return 0;
        }

        if (Di < T1)
        {
            return 1;
        }

        if (Di < T2)
        {
            return 2;
        }

        if (Di < T3)
        {
            return 3;
        }

        return 4;
    }

    /// <summary>
    /// Stores _Ptr in the first pointer-sized slot of self and returns self.
    /// </summary>
    internal static unsafe std.el* ConstructDecoderPointer(std.el* self, DecoderStrategy* _Ptr)
    {
        *(DecoderStrategy**) self = _Ptr;
        return self;
    }

    /// <summary>
    /// Grows only when capacity is below _Count: calls bks if bkm is smaller than _Count, then bkp
    /// with exactly _Count.
    /// </summary>
    internal static unsafe void Reserve(std.lj* self, uint _Count)
    {
        if (VectorCapacity(self) < _Count)
        {
            if (bkm(self) < _Count)
            {
                bks(self);
            }

            bkp(self, _Count);
        }
    }

    /// <summary>
    /// Passes the dropped range [newLast, old end) to awo and ayi, then moves the end pointer at
    /// offset 8 back by _Count. _Count must not exceed the current size, since the new end comes
    /// from plain pointer subtraction.
    /// </summary>
    internal static unsafe void PopBackBytes(std.de* self, uint _Count)
    {
        byte* newLast = *(byte**) ((byte*) self + 8) - (int) _Count;
        awo(self, newLast, *(byte**) ((byte*) self + 8));
        ayi(self, newLast, *(byte**) ((byte*) self + 8));
        *(byte**) ((byte*) self + 8) = newLast;
    }

    /// <summary>
    /// Returns the ProcessLine pointer held in the first field.
    /// </summary>
    internal static unsafe ProcessLine* GetProcessLine(std.df* self)
    {
        return *(ProcessLine**) self;
    }

    /// <summary>
    /// Takes over the first, last and end pointers at offsets 4, 8 and 12 of _Right after cuc, then
    /// zeros them in _Right so only self refers to the storage.
    /// </summary>
    internal static unsafe void MoveConstructVector(std.lj* self, std.lj* _Right, std.ke tag)
    {
        cuc((std._Container_base12*) self, (std._Container_base12*) _Right);
        *(int*) ((byte*) self + 4) = *(int*) ((byte*) _Right + 4);
        *(int*) ((byte*) self + 8) = *(int*) ((byte*) _Right + 8);
        *(int*) ((byte*) self + 12) = *(int*) ((byte*) _Right + 12);
        *(int*) ((byte*) _Right + 4) = 0;
        *(int*) ((byte*) _Right + 8) = 0;
        *(int*) ((byte*) _Right + 12) = 0;
    }

    /// <summary>
    /// Capacity is end minus first read as 32-bit integers; the elements are single bytes, so the
    /// difference is an element count. VectorSize below uses last instead of end.
    /// </summary>
    internal static unsafe uint VectorCapacity(std.lj* self)
    {
        return (uint) (*(int*) ((byte*) self + 12) - *(int*) ((byte*) self + 4));
    }

    internal static unsafe uint VectorSize(std.lj* self)
    {
        return (uint) (*(int*) ((byte*) self + 8) - *(int*) ((byte*) self + 4));
    }

    /// <summary>
    /// Half-open test: true for first &lt;= _Ptr &lt; last, so the end pointer itself counts as
    /// outside.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(std.lj* self, sbyte* _Ptr)
    {
        sbyte* first = *(sbyte**) ((byte*) self + 4);
        sbyte* last = *(sbyte**) ((byte*) self + 8);
        return _Ptr < last && first <= _Ptr;
    }

    /// <summary>
    /// Grows when unused capacity is below _Count, calling bks if bkm minus the size is below
    /// _Count and taking the new capacity from GrowTo.
    /// </summary>
    internal static unsafe void ReserveAdditional(std.lj* self, uint _Count)
    {
        if (UnusedCapacity(self) < _Count)
        {
            if (bkm(self) - VectorSize(self) < _Count)
            {
                bks(self);
            }

            bkp(self, GrowTo(self, VectorSize(self) + _Count));
        }
    }

    internal static unsafe std.lk* ConstructAllocator(std.lk* self)
    {
        return self;
    }

    /// <summary>
    /// Builds a default allocator in result and returns it.
    /// </summary>
    internal static unsafe std.lm* GetAllocator(std.ll* self, std.lm* result)
    {
        ConstructAllocator(result);
        return result;
    }

    internal static unsafe void DestroyVectorBase(std.lq* self)
    {
        ctz((std._Container_base12*) self);
    }

    internal static unsafe uint UnusedCapacity(std.lj* self)
    {
        return (uint) (*(int*) ((byte*) self + 12) - *(int*) ((byte*) self + 8));
    }

    /// <summary>
    /// Proposes 1.5 times the current capacity, or 0 when bkm minus half the capacity is below the
    /// capacity, and then takes at least _Count. Example: capacity 10 with room below bkm and a
    /// need of 12 gives 15; a need of 20 gives 20.
    /// </summary>
    internal static unsafe uint GrowTo(std.lj* self, uint _Count)
    {
        uint capacity = VectorCapacity(self);
        if (bkm(self) - capacity / 2u < capacity)
        {
            capacity = 0;
        }
        else
        {
            capacity = capacity + capacity / 2u;
        }

        if (capacity < _Count)
        {
            capacity = _Count;
        }

        return capacity;
    }

    internal static unsafe std.lm* ConstructAllocator(std.lm* self)
    {
        ConstructAllocator((std.lk*) self);
        return self;
    }

    /// <summary>
    /// The std.lm allocator forwards allocation, deallocation and max size to the std.lk one.
    /// </summary>
    internal static unsafe sbyte* Allocate(std.lm* self, uint _Count)
    {
        return Allocate((std.lk*) self, _Count);
    }

    internal static unsafe void Deallocate(std.lm* self, sbyte* _Ptr, uint _Count)
    {
        Deallocate((std.lk*) self, _Ptr, _Count);
    }

    internal static unsafe uint MaxSize(std.lm* self)
    {
        return MaxSize((std.lk*) self);
    }

    /// <summary>
    /// Frees with delete; the element count is not used.
    /// </summary>
    internal static unsafe void Deallocate(std.lk* self, sbyte* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Allocates through bmc with _Count and 0.
    /// </summary>
    internal static unsafe sbyte* Allocate(std.lk* self, uint _Count)
    {
        return bmc(_Count, 0);
    }

    internal static unsafe uint MaxSize(std.lk* _Al)
    {
        return MaxSizeValue(_Al);
    }

    /// <summary>
    /// Reports uint.MaxValue as the largest count.
    /// </summary>
    internal static unsafe uint MaxSizeValue(std.lk* self)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// Passes each value through bmu before bmv builds the pair, and returns self.
    /// </summary>
    internal static unsafe std.li* ConstructPair(std.li* self, int* _Val1, int* _Val2)
    {
        bmv(self, bmu(_Val1), bmu(_Val2));
        return self;
    }
}
