// Declarations only: the native types Module1 points at, as the code names them. The memory behind
// them belongs to the native side, and Module1 reaches their members by byte offset.
using System.Runtime.InteropServices;

namespace Dicom.Codec.Jpeg
{
    /// <summary>
    /// Every type in this file has no fields and is used by Module1 only as a pointer target or an
    /// opaque value. Its sizeof is 1, so dereferencing one of these pointers in C# reads nothing
    /// meaningful.
    /// </summary>
    internal struct jpeg_compress_struct { }
    internal struct jpeg_decompress_struct { }
    internal struct jpeg_error_mgr { }
    /// <summary>
    /// J_COLOR_SPACE has no named members, so any int can be cast to it and its values print as
    /// plain numbers.
    /// </summary>
    internal enum J_COLOR_SPACE { }
}

namespace f
{
    /// <summary>
    /// State is nested in a static class, so it is written Progress.State and is never
    /// instantiated.
    /// </summary>
    internal static class Progress { internal enum State { } }
}

namespace std
{
    /// <summary>
    /// The std types keep the names Module1's signatures use. They exist only so those pointer
    /// parameters are typed, and each one is distinct from the others at compile time.
    /// </summary>
    internal struct _Container_base12 { }
    internal struct _Container_proxy { }
    internal struct _Generic_error_category { }
    internal struct _Iostream_error_category { }
    internal struct _Iterator_base12 { }
    internal struct _Lockit { }
    /// <summary>
    /// Passed by value in Module1's calls, so as an empty struct it occupies one byte on the way in
    /// and out.
    /// </summary>
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _System_error { }
    internal struct _System_error_category { }
    internal struct aw { }
    internal struct ax { }
    internal struct ay { }
    internal struct co { }
    internal struct cp { }
    internal struct de { }
    internal struct df { }
    internal struct dg { }
    internal struct dh { }
    internal struct di { }
    internal struct dj { }
    internal struct dk { }
    internal struct dt { }
    internal struct ek { }
    internal struct el { }
    internal struct em { }
    internal struct en { }
    internal struct ep { }
    internal struct eq { }
    internal struct error_category { }
    internal struct error_code { }
    internal struct error_condition { }
    internal struct eu { }
    internal struct ev { }
    internal struct ew { }
    internal struct ex { }
    internal struct exception { }
    internal struct exception_ptr { }
    internal struct fb { }
    internal struct fc { }
    internal struct fd { }
    internal struct fh { }
    internal struct fi { }
    internal struct fj { }
    internal struct fk { }
    internal struct fo { }
    internal struct fv { }
    internal struct fw { }
    internal struct jm { }
    internal struct jn { }
    internal struct jo { }
    internal struct jp { }
    internal struct jq { }
    internal struct jr { }
    internal struct ke { }
    internal struct li { }
    internal struct lj { }
    internal struct lk { }
    internal struct ll { }
    internal struct lm { }
    internal struct lq { }
    internal struct random_access_iterator_tag { }
    internal struct runtime_error { }
    internal struct system_error { }
    /// <summary>
    /// Nested empty structs follow the same pattern as the top-level ones and are reached as
    /// std.ios_base.failure and std.locale.id.
    /// </summary>
    internal struct ios_base { internal struct failure { } }
    internal struct locale { internal struct id { } }
}

/// <summary>
/// Module1's JpegLs functions return this enum. With no members, success or failure can only be
/// told by comparing the number.
/// </summary>
internal enum JLS_ERROR { }
internal enum COLOR_SPACE { }
internal enum CODEC_FORMAT { }
/// <summary>Passed by value to the native stream functions: a stream pointer at 0, a data pointer at 4 and a count at 8.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct ByteStreamInfo { }
/// <summary>
/// Empty like the rest; the codec types below serve only as pointer types in Module1's signatures.
/// </summary>
internal struct CContextRunMode { }
internal struct CTable { }
internal struct Code { }
internal struct DecoderStrategy { }
internal struct EncoderStrategy { }
internal struct JLSInputStream { }
internal struct JLSOutputStream { }
internal struct JlsContext { }
internal struct JlsCustomParameters { }
internal struct JlsException { }
/// <summary>
/// Module1 passes JlsParameters only by pointer. Because the struct declares no layout, the memory
/// behind that pointer has to be sized to the native definition, not to this C# struct.
/// </summary>
internal struct JlsParameters { }
internal struct JpegImageDataSegment { }
internal struct JpegMarkerSegment { }
/// <summary>
/// Module1 handles JpegSegment through JpegSegment* and JpegSegment**, so only addresses of it ever
/// cross the boundary.
/// </summary>
internal struct JpegSegment { }
internal struct PostProcesSingleComponent { }
internal struct PostProcesSingleStream { }
internal struct ProcessLine { }
internal struct Size { }
internal struct cz { }
internal struct _s__ThrowInfo { }
internal struct _EXCEPTION_POINTERS { }
/// <summary>
/// The opj types follow the same empty pattern.
/// </summary>
internal struct opj_cinfo { }
internal struct opj_cio { }
internal struct opj_common_struct { }
internal struct opj_cparameters { }
internal struct opj_dinfo { }
internal struct opj_dparameters { }
internal struct opj_event_mgr { }
internal struct opj_image { }
internal struct opj_image_comptparm { }
