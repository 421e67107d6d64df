/*
 * Binds Module1's managed code to the functions and the one global exported by
 * 001_part.native.dll, and holds no logic of its own. The runtime resolves each extern by its own
 * name the first time it is called, so a missing DLL or export fails at that call rather than when
 * Module1 loads. ThisCall entries receive the object they act on as p0, and Cdecl entries are free
 * functions. Pointer arguments are passed as raw addresses, so each one must point at native
 * memory or at pinned managed data that stays in place for the call.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The module's own native functions and global that the managed part calls but does not hold:
/// declarations only, with signatures taken from their call sites.
/// </summary>
unsafe internal partial class Module1
{
  /// <summary>
  /// Kept as a const because DllImport arguments must be compile-time constants. Every entry below
  /// loads this one file, and the loader looks for it when the first of them is called.
  /// </summary>
  const string NativeModule = "001_part.native.dll";

  /// <summary>
  /// FixedAddressValueType keeps this static at one address for its whole lifetime, so native code
  /// can hold on to a pointer to the field across calls. The field is only a raw pointer, so the
  /// garbage collector never tracks or frees what it points at.
  /// </summary>
  [FixedAddressValueType]
  internal static void* aho;

  /// <summary>
  /// On 32-bit x86, ThisCall passes p0 in the this slot (the ECX register), so p0 must be a live
  /// object of the native type. On x64 there is a single calling convention and the setting has no
  /// effect. SuppressUnmanagedCodeSecurity skips the per-call permission stack walk, which matters
  /// only where Code Access Security is enforced.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void arn(std.error_category* p0);
  /// <summary>
  /// Pointer results come back unchanged: the marshaller neither copies nor frees what cum returns.
  /// Reading it as text means walking the memory from managed code, and the native side decides how
  /// long that memory lives.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* cum(int p0);
  /// <summary>
  /// error_category declares no fields here, so the pointers returned by ass and ast can only be
  /// passed on or compared as addresses.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern std.error_category* ass();
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern std.error_category* ast();
  /// <summary>
  /// p1 is a single unsigned byte, so an int argument must be cast down and keeps only its low 8
  /// bits; for example, 0x1FF arrives as 0xFF.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void atc(JLSOutputStream* p0, byte p1);
  /// <summary>
  /// The uint parameters here and below are unsigned 32-bit values. A negative int needs an
  /// unchecked cast and arrives as a large number; for example, -1 becomes 4294967295.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern byte* ave(std.de* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern byte aui(JLSInputStream* p0);
  /// <summary>
  /// ara, aqy and aqz all act on std._Iterator_base12. aqy and aqz also take a second object of the
  /// same type as p1, and both pointers must stay valid until the call returns.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ara(std._Iterator_base12* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void aqy(std._Iterator_base12* p0, std._Iterator_base12* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void aqz(std._Iterator_base12* p0, std._Iterator_base12* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ath(JpegSegment* p0);
  /// <summary>
  /// std.cp, std.ek, std.de and std.dg each get a similar set of ThisCall entries: one returning
  /// uint, one taking a uint, and one taking only p0. The pointer type selects the set at compile
  /// time, but nothing at run time checks what p0 really addresses.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void axo(std.cp* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void axk(std.cp* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern uint azc(std.cp* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void axn(std.cp* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void azd(std.cp* p0, uint p1, uint p2);
  /// <summary>
  /// MarshalAs U1 sends the bool as one byte, 1 or 0, instead of the default four-byte Win32 BOOL.
  /// The native side reads exactly one byte for this argument, so the two sizes must agree or the
  /// uint that follows is misread.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void avu(std.cp* p0, [MarshalAs(UnmanagedType.U1)] bool p1, uint p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern uint axw(std.ek* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void aya(std.ek* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void axz(std.ek* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern uint ayh(std.de* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ayl(std.de* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ayk(std.de* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern uint ayu(std.dg* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ayy(std.dg* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ayx(std.dg* p0, uint p1);
  /// <summary>
  /// No EntryPoint is given, so both aud overloads bind to the same export named aud. The argument
  /// types at each call pick which managed signature is used, and with it which values are pushed.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void aud(std.di* p0, byte* p1, std._Container_base12* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void aud(std.di* p0, std.di* p1);
  /// <summary>
  /// ctz and cuc act on std._Container_base12; cuc takes a second object of the same type as p1.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ctz(std._Container_base12* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void cuc(std._Container_base12* p0, std._Container_base12* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void cuk(std.exception* p0);
  /// <summary>
  /// cul takes no arguments and returns nothing, so no result of it ever reaches managed code.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void cul();
  /// <summary>
  /// bby is Cdecl, unlike the ThisCall std.de entries, so neither of its std.de pointers is passed
  /// in the this slot.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void bby(std.de* p0, std.de* p1);
  /// <summary>
  /// The two JpegSegment** arguments are separate raw addresses; nothing on the managed side checks
  /// how they relate before the native call.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcl(std.ev* p0, JpegSegment** p1, JpegSegment** p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcn(std.fb* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern byte* bcq(byte* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcr(std.fb* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern byte* bcs(byte* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bct(std.fb* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcu(std.en* p0, sbyte* p1, sbyte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern sbyte** bcv(sbyte** p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcw(std.en* p0, sbyte** p1, sbyte** p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcx(std.en* p0, sbyte** p1);
  /// <summary>
  /// A C# struct with no fields has size 1, so _Scalar_ptr_iterator_tag crosses by value as a
  /// single byte. bcz returns the type that bbj takes last, as bcp does for bbn and bde does for
  /// bbp, and each pair works over the same element pointer type.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern std._Scalar_ptr_iterator_tag bcz(JpegSegment** p0, JpegSegment** p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void bbj(JpegSegment** p0, JpegSegment** p1, std.ex* p2, std._Scalar_ptr_iterator_tag p3);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern std._Container_proxy* bcy(std._Container_proxy* p0);
  /// <summary>
  /// bdb and bbh have identical signatures, as do bdc and bbi. Only the name decides which native
  /// function runs, so calling one in place of the other still compiles.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdb(std.fv* p0, std._Container_proxy* p1, std._Container_proxy* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdc(std.fv* p0, std._Container_proxy* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern std._Scalar_ptr_iterator_tag bcp(byte* p0, byte* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void bbn(byte* p0, byte* p1, std.fd* p2, std._Scalar_ptr_iterator_tag p3);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern std._Scalar_ptr_iterator_tag bde(sbyte* p0, sbyte* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void bbp(sbyte* p0, sbyte* p1, std.eq* p2, std._Scalar_ptr_iterator_tag p3);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern JpegSegment** bat(JpegSegment** p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdo(std.ev* p0, JpegSegment** p1, JpegSegment** p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern byte* bax(byte* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdt(std.fb* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdu(std.fb* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* bbd(sbyte* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdv(std.en* p0, sbyte* p1, sbyte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bdw(std.en* p0, sbyte** p1, sbyte** p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bbh(std.fv* p0, std._Container_proxy* p1, std._Container_proxy* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bbi(std.fv* p0, std._Container_proxy* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bcf(std.di* p0, int p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void beg(byte** p0, byte** p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void beh(std._Container_proxy** p0, std._Container_proxy** p1);
  /// <summary>
  /// bes and bfm share one signature. bev and its sbyte* counterpart bex take one extra pointer
  /// before the tag, and each of these returns a pointer of its own element type.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern byte* bes(byte* p0, byte* p1, byte* p2, std.fd* p3, std._Scalar_ptr_iterator_tag p4);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern JpegSegment** beu(JpegSegment** p0, JpegSegment** p1, JpegSegment** p2, std.ex* p3, JpegSegment** p4, std._Scalar_ptr_iterator_tag p5);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern byte* bev(byte* p0, byte* p1, byte* p2, std.fd* p3, byte* p4, std._Scalar_ptr_iterator_tag p5);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* bex(sbyte* p0, sbyte* p1, sbyte* p2, std.eq* p3, sbyte* p4, std._Scalar_ptr_iterator_tag p5);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern byte* bfm(byte* p0, byte* p1, byte* p2, std.fd* p3, std._Scalar_ptr_iterator_tag p4);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* bfs(sbyte* p0, sbyte* p1, sbyte* p2, std.eq* p3, std._Scalar_ptr_iterator_tag p4);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void bft(byte* p0, byte* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bge(std.jn* p0, std.jn* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bgg(std.jp* p0, std.jp* p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bhd(ProcessLine* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bht(DecoderStrategy* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bhz(DecoderStrategy* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern int bic(DecoderStrategy* p0, int p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bio(EncoderStrategy* p0, int p1, int p2);
  /// <summary>
  /// void* carries no type, so callers cast the result to the native type they use, and nothing
  /// here checks that cast.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern void* biz();
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bka(std.de* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern byte* cvj(std.de* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern uint avd(std.de* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void awo(std.de* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void ayi(std.de* p0, byte* p1, byte* p2);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern uint bkm(std.lj* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bkp(std.lj* p0, uint p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bks(std.lj* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* bmc(uint p0, int p1);
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern int* bmu(int* p0);
  [DllImport(NativeModule, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
  internal static extern void bmv(std.li* p0, int* p1, int* p2);
  /// <summary>
  /// ByteStreamInfo comes back by value, copied as 12 opaque bytes. p0 is used as the exact address
  /// given, so a managed array has to be fixed before its address can be taken.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern ByteStreamInfo FromByteArray(void* p0, uint p1);
  /// <summary>
  /// JLS_ERROR declares no members, so every result arrives as a bare number of the enum, and
  /// ToString prints just that number.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern JLS_ERROR JpegLsEncodeStream(void* p0, uint p1, uint* p2, ByteStreamInfo p3, JlsParameters* p4);
  /// <summary>
  /// Both ByteStreamInfo arguments are copied in as 12 bytes each, so any change the native side
  /// makes to those copies never comes back to the caller's values.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern JLS_ERROR JpegLsDecodeStream(ByteStreamInfo p0, ByteStreamInfo p1, JlsParameters* p2);
  /// <summary>
  /// Only the JlsParameters pointer can carry anything back out of this call; the stream
  /// description goes in as a copy.
  /// </summary>
  [DllImport(NativeModule, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
  internal static extern JLS_ERROR JpegLsReadHeaderStream(ByteStreamInfo p0, JlsParameters* p1);
}
