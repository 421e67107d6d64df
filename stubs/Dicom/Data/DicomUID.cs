// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Data), written from the callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using Dicom.IO;

namespace Dicom.Data
{
    public enum DicomUidType { Unknown, TransferSyntax, SOPClass, MetaSOPClass, SOPInstance, ApplicationContextName }

    /// <summary>A unique identifier with its description; equal when the UID strings are equal.</summary>
    public class DicomUID
    {
        /// <summary>
        /// Only the UIDs registered through K below are known to this stub, so Lookup gives type
        /// Unknown and "Unknown UID" for every other standard UID. The toolkit's full UID
        /// dictionary would recognize those UIDs.
        /// </summary>
        private static readonly Dictionary<string, DicomUID> known = new Dictionary<string, DicomUID>();

        public DicomUID(string uid, string description, DicomUidType type) { UID = uid; Description = description; Type = type; }
        public string UID { get; }
        public string Description { get; }
        public DicomUidType Type { get; }

        private static DicomUID K(string uid, string desc, DicomUidType type) { var u = new DicomUID(uid, desc, type); known[uid] = u; return u; }

        /// <summary>The known UID with this value, else a new UID of unknown type.</summary>
        public static DicomUID Lookup(string uid)
        {
            uid = (uid ?? "").TrimEnd('\0', ' ');
            return known.TryGetValue(uid, out var u) ? u : new DicomUID(uid, "Unknown UID", DicomUidType.Unknown);
        }

        /// <summary>A new UID under the 2.25 root made from a random UUID (PS3.5 B.2).</summary>
        public static DicomUID Generate()
        {
            var n = BigInteger.Parse("0" + Guid.NewGuid().ToString("N"), NumberStyles.HexNumber);
            return new DicomUID("2.25." + n.ToString(CultureInfo.InvariantCulture), "Generated UID", DicomUidType.SOPInstance);
        }

        public override bool Equals(object obj) => obj is DicomUID u && u.UID == UID;
        public override int GetHashCode() => (UID ?? "").GetHashCode();
        public static bool operator ==(DicomUID a, DicomUID b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(DicomUID a, DicomUID b) => !(a == b);
        public override string ToString() => string.Format("{0} [{1}]", UID, Description);

        const DicomUidType TS = DicomUidType.TransferSyntax, SC = DicomUidType.SOPClass, MC = DicomUidType.MetaSOPClass;
        public static readonly DicomUID ImplicitVRLittleEndian = K("1.2.840.10008.1.2", "Implicit VR Little Endian", TS);
        public static readonly DicomUID ExplicitVRLittleEndian = K("1.2.840.10008.1.2.1", "Explicit VR Little Endian", TS);
        public static readonly DicomUID DeflatedExplicitVRLittleEndian = K("1.2.840.10008.1.2.1.99", "Deflated Explicit VR Little Endian", TS);
        public static readonly DicomUID ExplicitVRBigEndian = K("1.2.840.10008.1.2.2", "Explicit VR Big Endian", TS);
        public static readonly DicomUID JPEGBaseline1 = K("1.2.840.10008.1.2.4.50", "JPEG Baseline (Process 1)", TS);
        public static readonly DicomUID JPEGExtended2_4 = K("1.2.840.10008.1.2.4.51", "JPEG Extended (Process 2 & 4)", TS);
        public static readonly DicomUID JPEGLossless14SV1 = K("1.2.840.10008.1.2.4.70", "JPEG Lossless, First-Order Prediction", TS);
        public static readonly DicomUID JPEG2000Lossless = K("1.2.840.10008.1.2.4.90", "JPEG 2000 Image Compression (Lossless Only)", TS);
        public static readonly DicomUID JPEG2000 = K("1.2.840.10008.1.2.4.91", "JPEG 2000 Image Compression", TS);
        public static readonly DicomUID RLELossless = K("1.2.840.10008.1.2.5", "RLE Lossless", TS);
        public static readonly DicomUID DICOMApplicationContextName = K("1.2.840.10008.3.1.1.1", "DICOM Application Context Name", DicomUidType.ApplicationContextName);
        public static readonly DicomUID VerificationSOPClass = K("1.2.840.10008.1.1", "Verification SOP Class", SC);
        public static readonly DicomUID BasicFilmSessionSOPClass = K("1.2.840.10008.5.1.1.1", "Basic Film Session SOP Class", SC);
        public static readonly DicomUID BasicFilmBoxSOPClass = K("1.2.840.10008.5.1.1.2", "Basic Film Box SOP Class", SC);
        public static readonly DicomUID BasicGrayscaleImageBoxSOPClass = K("1.2.840.10008.5.1.1.4", "Basic Grayscale Image Box SOP Class", SC);
        public static readonly DicomUID BasicColorImageBoxSOPClass = K("1.2.840.10008.5.1.1.4.1", "Basic Color Image Box SOP Class", SC);
        public static readonly DicomUID BasicGrayscalePrintManagementMetaSOPClass = K("1.2.840.10008.5.1.1.9", "Basic Grayscale Print Management Meta SOP Class", MC);
        public static readonly DicomUID PrintJobSOPClass = K("1.2.840.10008.5.1.1.14", "Print Job SOP Class", SC);
        public static readonly DicomUID BasicAnnotationBoxSOPClass = K("1.2.840.10008.5.1.1.15", "Basic Annotation Box SOP Class", SC);
        public static readonly DicomUID PrinterSOPClass = K("1.2.840.10008.5.1.1.16", "Printer SOP Class", SC);
        public static readonly DicomUID PrinterSOPInstance = K("1.2.840.10008.5.1.1.17", "Printer SOP Instance", DicomUidType.SOPInstance);
        public static readonly DicomUID BasicColorPrintManagementMetaSOPClass = K("1.2.840.10008.5.1.1.18", "Basic Color Print Management Meta SOP Class", MC);
        public static readonly DicomUID PresentationLUTSOPClass = K("1.2.840.10008.5.1.1.23", "Presentation LUT SOP Class", SC);
        public static readonly DicomUID ComputedRadiographyImageStorage = K("1.2.840.10008.5.1.4.1.1.1", "Computed Radiography Image Storage", SC);
        public static readonly DicomUID CTImageStorage = K("1.2.840.10008.5.1.4.1.1.2", "CT Image Storage", SC);
        public static readonly DicomUID MRImageStorage = K("1.2.840.10008.5.1.4.1.1.4", "MR Image Storage", SC);
        public static readonly DicomUID UltrasoundImageStorage = K("1.2.840.10008.5.1.4.1.1.6.1", "Ultrasound Image Storage", SC);
        public static readonly DicomUID SecondaryCaptureImageStorage = K("1.2.840.10008.5.1.4.1.1.7", "Secondary Capture Image Storage", SC);
        public static readonly DicomUID DigitalXRayImageStorageForPresentation = K("1.2.840.10008.5.1.4.1.1.1.1", "Digital X-Ray Image Storage - For Presentation", SC);
    }

    /// <summary>A transfer syntax: its UID, byte order and whether VRs are explicit.</summary>
    public class DicomTransferSyntax
    {
        public DicomTransferSyntax(DicomUID uid, bool explicitVR, Endian endian, bool encapsulated)
        { UID = uid; IsExplicitVR = explicitVR; Endian = endian; IsEncapsulated = encapsulated; }
        public DicomUID UID { get; }
        public bool IsExplicitVR { get; }
        public Endian Endian { get; }
        /// <summary>True when pixel data is compressed (not one of the three native syntaxes).</summary>
        public bool IsEncapsulated { get; }

        public static readonly DicomTransferSyntax ImplicitVRLittleEndian = new DicomTransferSyntax(DicomUID.ImplicitVRLittleEndian, false, Endian.Little, false);
        public static readonly DicomTransferSyntax ExplicitVRLittleEndian = new DicomTransferSyntax(DicomUID.ExplicitVRLittleEndian, true, Endian.Little, false);
        public static readonly DicomTransferSyntax ExplicitVRBigEndian = new DicomTransferSyntax(DicomUID.ExplicitVRBigEndian, true, Endian.Big, false);

        /// <summary>The native syntax with this UID; any other transfer syntax UID gives an encapsulated explicit VR little endian syntax; null for a UID that is no transfer syntax.</summary>
        public static DicomTransferSyntax Lookup(string uid)
        {
            var u = DicomUID.Lookup(uid);
            foreach (var ts in new[] { ImplicitVRLittleEndian, ExplicitVRLittleEndian, ExplicitVRBigEndian })
                if (ts.UID == u) return ts;
            return u.Type == DicomUidType.TransferSyntax || u.UID.StartsWith("1.2.840.10008.1.2.") ? new DicomTransferSyntax(u, true, Endian.Little, true) : null;
        }

        public override bool Equals(object obj) => obj is DicomTransferSyntax t && t.UID == UID;
        public override int GetHashCode() => UID.GetHashCode();
        public static bool operator ==(DicomTransferSyntax a, DicomTransferSyntax b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(DicomTransferSyntax a, DicomTransferSyntax b) => !(a == b);
        public override string ToString() => UID.Description;
    }
}
