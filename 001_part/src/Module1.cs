/*
 * Declares, on a partial class, the static state fields and the native entry points that managed
 * code calls through raw pointers. The fields hold startup, shutdown and exit-list state at fixed
 * addresses, so native code can keep pointers to them. The externs fall into groups: Windows
 * kernel helpers, C runtime memory, string, math and C++ exception routines, C++ standard library
 * helpers called with the thiscall convention, OpenJPEG compress and decompress calls, and three
 * libjpeg groups for 8-, 12- and 16-bit samples. Every method here is extern with no managed body.
 * Callers therefore own each struct and buffer they pass in, pair every create with its destroy,
 * and follow the native libraries' order: create, configure, start, process rows, finish, destroy.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.ConstrainedExecution;
using Dicom.Codec.Jpeg;

unsafe internal partial class Module1
{
  /// <summary>
  /// FixedAddressValueType keeps this static value-type field at one address for its whole
  /// lifetime, so a pointer to it held by native code stays valid. Every field in this class
  /// carries the same attribute, with the same effect.
  /// </summary>
  [FixedAddressValueType]
  internal static int domainInitialized;
  
  /// <summary>
  /// Shares the type f.Progress.State with three other fields here (nativeState, perProcessState,
  /// perAppDomainState), so values of that type can be compared or copied between them directly.
  /// </summary>
  [FixedAddressValueType]
  internal static f.Progress.State vtablesState;
  
  [FixedAddressValueType]
  internal static bool isDefaultDomain;
  
  [FixedAddressValueType]
  internal static f.Progress.State nativeState;
  
  [FixedAddressValueType]
  internal static int domainUninitialized;
  
  [FixedAddressValueType]
  internal static f.Progress.State perProcessState;
  
  [FixedAddressValueType]
  internal static f.Progress.State perAppDomainState;
  
  /// <summary>
  /// Unsigned 32-bit, so a size stored here cannot go negative, and it matches the width of the
  /// uint counts passed to the C runtime imports below.
  /// </summary>
  [FixedAddressValueType]
  internal static uint __exit_list_size_app_domain;
  
  /// <summary>
  /// Points at entries of type delegate*&lt;void&gt;, unmanaged-callable function pointers that
  /// take no arguments and return nothing. It has the same type as the field below, so subtracting
  /// one from the other gives a count in elements. For example, two addresses 24 bytes apart in a
  /// 64-bit process (8 bytes per pointer) differ by 3.
  /// </summary>
  [FixedAddressValueType]
  internal static delegate*<void>* __onexitbegin_app_domain;
  
  [FixedAddressValueType]
  internal static delegate*<void>* __onexitend_app_domain;
  
  /// <summary>
  /// An untyped pointer, so it can hold any address, but it must be cast before it is dereferenced.
  /// </summary>
  [FixedAddressValueType]
  internal static void* nativeStartupLock;
  
  [FixedAddressValueType]
  internal static int nativeStartupReason;
  
  /// <summary>
  /// Reverses EncodePointer for the current process, so a value must be decoded in the process that
  /// encoded it. ReliabilityContract declares that the call keeps state intact and succeeds, which
  /// lets it run inside constrained execution regions.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SuppressUnmanagedCodeSecurity]
  public static extern void* DecodePointer(void* Ptr);
  
  /// <summary>
  /// The returned value is not a usable address. It must go through DecodePointer before it is
  /// dereferenced or called, and an encode followed by a decode gives back the original pointer,
  /// null included.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
  [SuppressUnmanagedCodeSecurity]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  public static extern void* EncodePointer(void* Ptr);
  
  /// <summary>
  /// ThisCall passes the first argument, the object pointer, as the implicit this of a C++ member
  /// function. Every MSVCRT import here declared ThisCall follows that shape, with p0 as the
  /// object.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std._Container_base12* ContainerBaseConstruct(std._Container_base12* p0);
  
  /// <summary>
  /// SetLastError = true makes the marshaler save the thread's last Win32 error after the call, so
  /// Marshal.GetLastWin32Error can read it. Every MSVCRT import in this class sets it, and so does
  /// the Sleep import.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ContainerBaseDestruct(std._Container_base12* p0);
  
  /// <summary>
  /// Returns the address of a pointer slot rather than the pointer itself, so the caller can both
  /// read the slot and write through it.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std._Iterator_base12** GetFirstIterator(std._Container_base12* p0);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void OrphanAllIterators(std._Container_base12* p0);
  
  /// <summary>
  /// Under ThisCall only the first pointer becomes this; the second container pointer is passed as
  /// an ordinary argument.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void SwapAllIterators(std._Container_base12* p0, std._Container_base12* p1);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int StreamBufferSync(std.dk* p0);
  
  /// <summary>
  /// The @ prefix lets the C# keyword new serve as the method name. Because size is a uint, one
  /// request is capped at 4,294,967,295 bytes.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* @new(uint size);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxQueryExceptionSize();
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxDetectRethrow(void* p0);
  
  /// <summary>
  /// Declared StdCall, unlike the Cdecl imports around it, so the callee removes its own arguments
  /// from the stack. It raises a C++ exception from the object at p0, described by the throw record
  /// at p1, and control does not come back to the caller normally.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
  
  /// <summary>
  /// Returns sqrt(x*x + y*y) without the overflow that squaring very large inputs directly would
  /// cause; for example, _hypot(3, 4) gives 5.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern double _hypot(double x, double y);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void delete(void* pointer);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ExceptionPtrDestroy(void* p0);
  
  /// <summary>
  /// A C# char is 16 bits, matching the Windows wchar_t that _wassert expects for the message and
  /// file name; p2 is the line number reported.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _wassert(char* p0, char* p1, uint p2);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);
  
  /// <summary>
  /// Counts bytes up to but not including the first zero byte, so a three-letter string plus its
  /// terminator gives 3. The pointer must reach a zero byte inside readable memory.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint strlen(sbyte* str);
  
  /// <summary>
  /// Takes three wide strings (expression, function, file), then a line number and a reserved
  /// value, the same shape the runtime uses for its invalid-parameter reports.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _invalid_parameter(char* p0, char* p1, char* p2, uint p3, uint p4);
  
  /// <summary>
  /// Compares at most p2 bytes and stops early at a zero byte. For example, "abcd" against "abce"
  /// with p2 = 3 returns 0, while p2 = 4 returns a negative value because 'd' sorts before 'e'.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int strncmp(sbyte* p0, sbyte* p1, uint p2);
  
  /// <summary>
  /// Copies correctly even when the ranges overlap, for example shifting a buffer right by 2 with
  /// dest = src + 2 and count = 8. It returns dest.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* memmove(void* dest, void* src, uint count);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __ExceptionPtrCopy(void* dest, void* src);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ThrowLengthError(sbyte* p0);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std._Lockit* LockitConstruct(std._Lockit* p0, int p1);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void LockitDestruct(std._Lockit* p0);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ThrowOutOfRange(sbyte* p0);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.exception* ExceptionCopyConstruct(std.exception* p0, std.exception* p1);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ExceptionDestruct(std.exception* p0);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void InvalidParameterNoInfo();
  
  /// <summary>
  /// Returns a narrow zero-terminated string and no length, so the text ends at its first zero
  /// byte, which strlen can measure.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* GetErrorText(int p0);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ReportAssertion(char* p0, char* p1, uint p2);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* GetSystemErrorText(int p0);
  
  /// <summary>
  /// Unlike memmove, the result is undefined when the ranges overlap, so it belongs only to
  /// disjoint buffers. It returns dest.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* memcpy(void* dest, void* src, uint count);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.locale.id* LocaleIdConstruct(std.locale.id* p0, uint p1);
  
  /// <summary>
  /// Only the low byte of value is written. For example, 0x1FF fills with 0xFF.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* memset(void* dest, int value, uint count);
  
  /// <summary>
  /// p1 is caller storage of the same type as the returned pointer. p2 is a signed 64-bit offset,
  /// so a negative value moves backward.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.dt* StreamBufferSeekOffset(std.dk* p0, std.dt* p1, long p2, int p3, int p4);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int StreamBufferUnderflow(std.dk* p0);
  
  /// <summary>
  /// The count p2 and the returned value are both long, so a single call can ask for more than 2^31
  /// bytes. The matching PutN import below uses the same widths.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern long StreamBufferGetN(std.dk* p0, sbyte* p1, long p2);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern long StreamBufferPutN(std.dk* p0, sbyte* p1, long p2);
  
  /// <summary>
  /// Returns the absolute value, so labs(-7) is 7. The C standard leaves labs(int.MinValue)
  /// undefined, because +2147483648 does not fit in an int.
  /// </summary>
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int labs(int value);
  
  [DllImport("MSVCRT.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int ConvertCharacter(int p0);
  
  /// <summary>
  /// No DllImport names a library here, so MethodImplOptions.Unmanaged marks the method as
  /// implemented in unmanaged code rather than resolved from a named DLL. PreserveSig passes the
  /// native return value back unchanged instead of turning an HRESULT into an exception. Every
  /// extern from here through _getFiberPtrId, and also __security_init_cookie, uses this pair of
  /// flags. This function releases an image created by opj_image_create or returned by opj_decode.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_image_destroy(opj_image* p0);
  
  /// <summary>
  /// The return is marshaled as one byte, so zero reads as false and any nonzero byte as true.
  /// Check it before using the bytes written to the stream at p1.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool opj_encode(opj_cinfo* p0, opj_cio* p1, opj_image* p2, sbyte* p3);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern opj_event_mgr* opj_set_event_mgr(opj_common_struct* p0, opj_event_mgr* p1, void* p2);
  
  /// <summary>
  /// Returns the current byte offset in the stream. Read after opj_encode and before opj_cio_close,
  /// it gives the number of encoded bytes.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int cio_tell(opj_cio* p0);
  
  /// <summary>
  /// The length p2 is a signed int, so one stream buffer is limited to int.MaxValue bytes. The
  /// stream is released with opj_cio_close.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern opj_cio* opj_cio_open(opj_common_struct* p0, byte* p1, int p2);
  
  /// <summary>
  /// Releases a handle returned by opj_create_compress; the handle must not be used afterward.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_destroy_compress(opj_cinfo* p0);
  
  /// <summary>
  /// Fills the parameter struct at p0 with default values. Call it before setting individual
  /// fields, or the defaults replace the earlier settings.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_set_default_encoder_parameters(opj_cparameters* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_destroy_decompress(opj_dinfo* p0);
  
  /// <summary>
  /// p0 is the component count and p1 points to that many component parameter records. COLOR_SPACE
  /// is marshaled as a 4-byte int.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern opj_image* opj_image_create(int p0, opj_image_comptparm* p1, [MarshalAs(UnmanagedType.I4)] COLOR_SPACE p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_cio_close(opj_cio* p0);
  
  /// <summary>
  /// CODEC_FORMAT is marshaled as a 4-byte int. The returned handle is configured with
  /// opj_setup_encoder and freed with opj_destroy_compress.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern opj_cinfo* opj_create_compress([MarshalAs(UnmanagedType.I4)] CODEC_FORMAT p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_set_default_decoder_parameters(opj_dparameters* p0);
  
  /// <summary>
  /// Returns the decoded image, or null on failure. A non-null image is released with
  /// opj_image_destroy.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern opj_image* opj_decode(opj_dinfo* p0, opj_cio* p1);
  
  /// <summary>
  /// Belongs after opj_set_default_decoder_parameters has filled p1 and before opj_decode runs on
  /// the same handle.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void opj_setup_decoder(opj_dinfo* p0, opj_dparameters* p1);
  
  /// <summary>
  /// Also takes the image, so opj_image_create has to run first. The encoder is set up before
  /// opj_encode is called.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void opj_setup_encoder(opj_cinfo* p0, opj_cparameters* p1, opj_image* p2);
  
  /// <summary>
  /// CODEC_FORMAT has no MarshalAs here; an enum marshals as its underlying integer type either
  /// way.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern opj_dinfo* opj_create_decompress(CODEC_FORMAT p0);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void* Allocate(uint p0);
  
  /// <summary>
  /// The 12-bit group uses short rows, because a 12-bit sample needs 16 bits of storage. p1 is an
  /// array of row pointers and p2 the most rows to read; the return is the number of rows actually
  /// read, which can be fewer.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint jpeg12_read_scanlines(jpeg_decompress_struct* p0, short** p1, uint p2);
  
  /// <summary>
  /// p1 is a C boolean passed as an int, and a nonzero value writes a full set of tables. Call it
  /// after the defaults, colorspace and quality are set and before the first write_scanlines.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_start_compress(jpeg_compress_struct* p0, int p1);
  
  /// <summary>
  /// Derives defaults from the input colorspace and component count, so those fields of the struct
  /// must be set before this call.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_set_defaults(jpeg_compress_struct* p0);
  
  /// <summary>
  /// Fills the error manager at p0 and returns the same pointer, which goes into the struct's err
  /// field before the Create call.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern jpeg_error_mgr* jpeg12_std_error(jpeg_error_mgr* p0);
  
  /// <summary>
  /// p1 is the library version and p2 the size in bytes of the caller's struct. The library checks
  /// both, so a struct with a different layout is rejected instead of being written past its end.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_CreateCompress(jpeg_compress_struct* p0, int p1, uint p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_CreateDecompress(jpeg_decompress_struct* p0, int p1, uint p2);
  
  /// <summary>
  /// A nonzero p1 demands that an image be present in the data; the int returned is a status code.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int jpeg12_read_header(jpeg_decompress_struct* p0, int p1);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint jpeg12_write_scanlines(jpeg_compress_struct* p0, short** p1, uint p2);
  
  /// <summary>
  /// Frees the memory the library allocated for this object. The struct itself belongs to the
  /// caller and is not freed.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_destroy_decompress(jpeg_decompress_struct* p0);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg12_destroy_compress(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_set_colorspace(jpeg_compress_struct* p0, [MarshalAs(UnmanagedType.I4)] J_COLOR_SPACE p1);
  
  /// <summary>
  /// Replaces the scan layout with a progressive one, so it runs after set_defaults, which would
  /// otherwise reset it, and before start_compress.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_simple_progression(jpeg_compress_struct* p0);
  
  /// <summary>
  /// Returns a C boolean as an int; with a suspending data source it can return zero, and the call
  /// must then be repeated.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int jpeg12_start_decompress(jpeg_decompress_struct* p0);
  
  /// <summary>
  /// Computes output dimensions from the current scaling settings without starting decompression,
  /// so sizes can be known before buffers are allocated.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg12_calc_output_dimensions(jpeg_decompress_struct* p0);
  
  /// <summary>
  /// Takes two int settings after the struct. Like the other option setters, it goes between
  /// set_defaults and start_compress.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg12_simple_lossless(jpeg_compress_struct* p0, int p1, int p2);
  
  /// <summary>
  /// p1 is quality on a 0 to 100 scale. It maps to a percentage scale of the quantization tables,
  /// so quality 75 gives 200 - 2*75 = 50 percent. A nonzero p2 limits table values to 1 through
  /// 255.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg12_set_quality(jpeg_compress_struct* p0, int p1, int p2);
  
  /// <summary>
  /// Writes the remaining data and the end marker. Every row up to the image height must already be
  /// written, or the library reports an error.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg12_finish_compress(jpeg_compress_struct* p0);
  
  /// <summary>
  /// The jpeg16 group declares the same 17 functions as the jpeg12 group. Only the row element type
  /// changes, to ushort, so the same call order applies.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_finish_compress(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint jpeg16_write_scanlines(jpeg_compress_struct* p0, ushort** p1, uint p2);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg16_simple_lossless(jpeg_compress_struct* p0, int p1, int p2);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern jpeg_error_mgr* jpeg16_std_error(jpeg_error_mgr* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_calc_output_dimensions(jpeg_decompress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_simple_progression(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_CreateDecompress(jpeg_decompress_struct* p0, int p1, uint p2);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern int jpeg16_read_header(jpeg_decompress_struct* p0, int p1);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern uint jpeg16_read_scanlines(jpeg_decompress_struct* p0, ushort** p1, uint p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_start_compress(jpeg_compress_struct* p0, int p1);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_set_quality(jpeg_compress_struct* p0, int p1, int p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_set_defaults(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_destroy_compress(jpeg_compress_struct* p0);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern int jpeg16_start_decompress(jpeg_decompress_struct* p0);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg16_CreateCompress(jpeg_compress_struct* p0, int p1, uint p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_destroy_decompress(jpeg_decompress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg16_set_colorspace(jpeg_compress_struct* p0, [MarshalAs(UnmanagedType.I4)] J_COLOR_SPACE p1);
  
  /// <summary>
  /// The jpeg8 group declares the same 17 functions again, with byte rows, so one byte holds each
  /// sample.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern uint jpeg8_write_scanlines(jpeg_compress_struct* p0, byte** p1, uint p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_destroy_compress(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_CreateCompress(jpeg_compress_struct* p0, int p1, uint p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int jpeg8_read_header(jpeg_decompress_struct* p0, int p1);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg8_set_colorspace(jpeg_compress_struct* p0, [MarshalAs(UnmanagedType.I4)] J_COLOR_SPACE p1);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg8_start_compress(jpeg_compress_struct* p0, int p1);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_calc_output_dimensions(jpeg_decompress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_CreateDecompress(jpeg_decompress_struct* p0, int p1, uint p2);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg8_simple_progression(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_finish_compress(jpeg_compress_struct* p0);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg8_set_defaults(jpeg_compress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_destroy_decompress(jpeg_decompress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void jpeg8_set_quality(jpeg_compress_struct* p0, int p1, int p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint jpeg8_read_scanlines(jpeg_decompress_struct* p0, byte** p1, uint p2);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern jpeg_error_mgr* jpeg8_std_error(jpeg_error_mgr* p0);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern void jpeg8_simple_lossless(jpeg_compress_struct* p0, int p1, int p2);
  
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  internal static extern int jpeg8_start_decompress(jpeg_decompress_struct* p0);
  
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* _getFiberPtrId();

  /// <summary>
  /// Ends the process after reporting the runtime error numbered p0; it does not return.
  /// </summary>
  [DllImport("MSVCRT.dll", EntryPoint = "_amsg_exit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _amsg_exit(int p0);
  
  /// <summary>
  /// Seeds the stack buffer-check cookie. It must run before any function protected by that check
  /// starts, because a cookie that changes while such a frame is active fails the check when the
  /// frame returns.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __security_init_cookie();
  
  /// <summary>
  /// Takes milliseconds. Sleep(0) gives the rest of the time slice to another thread that is ready
  /// to run.
  /// </summary>
  [DllImport("kernel32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern void Sleep(uint p0);
  
  /// <summary>
  /// Runs the C runtime termination routines, such as those registered with atexit, and flushes
  /// streams, but then returns instead of ending the process.
  /// </summary>
  [DllImport("MSVCRT.dll", EntryPoint = "_cexit", 
              SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _cexit();
  
  /// <summary>
  /// Returns an exception-filter disposition code for the exception record at p0, so its result can
  /// serve as a filter clause decision.
  /// </summary>
  [DllImport("MSVCRT.dll", EntryPoint = "__FrameUnwindFilter", 
              SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [SuppressUnmanagedCodeSecurity]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
  
  /// <summary>
  /// Calls the current terminate handler, which by default aborts the process; it does not return.
  /// </summary>
  [DllImport("MSVCRT.dll", EntryPoint = "terminate", 
              SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void terminate();
}
