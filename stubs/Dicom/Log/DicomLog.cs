// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Log), written from the callers.
// The callers import the namespace but call nothing in it.
namespace Dicom.Log
{
    internal static class DicomLog { }
}
