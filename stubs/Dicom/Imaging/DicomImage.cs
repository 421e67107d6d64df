// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Imaging), written from the callers.
using System.IO;
using System.IO.Compression;
using System.Text;
using Dicom.Data;

namespace Dicom.Imaging
{
    /// <summary>A DICOM file (PS3.10) read into its file meta information and its data set.</summary>
    public class DicomImage
    {
        public DicomImage(string fileName)
        {
            byte[] d = File.ReadAllBytes(fileName);
            int p = 0;
            var ts = DicomTransferSyntax.ImplicitVRLittleEndian;
            Metainfo = new DcmDataset(DicomTransferSyntax.ExplicitVRLittleEndian);
            if (d.Length >= 132 && Encoding.ASCII.GetString(d, 128, 4) == "DICM")
            {
                // 128-byte preamble, "DICM", group 0002 in explicit VR little endian, then the data set in the meta's transfer syntax.
                p = 132;
                Metainfo.Read(d, ref p, d.Length, true, false, true);
                var uid = Metainfo.GetUI(DicomTags.TransferSyntaxUID);
                ts = (uid == null ? null : DicomTransferSyntax.Lookup(uid.GetValue())) ?? DicomTransferSyntax.ExplicitVRLittleEndian;
            }
            else if (d.Length > 6 && char.IsUpper((char)d[4]) && char.IsUpper((char)d[5]))
                ts = DicomTransferSyntax.ExplicitVRLittleEndian; // a bare data set whose first element has an explicit VR
            if (ts.UID == DicomUID.DeflatedExplicitVRLittleEndian)
            {
                var ms = new MemoryStream();
                new DeflateStream(new MemoryStream(d, p, d.Length - p), CompressionMode.Decompress).CopyTo(ms);
                d = ms.ToArray();
                p = 0;
            }
            Dataset = new DcmDataset(ts);
            Dataset.Read(d, ref p, d.Length, ts.IsExplicitVR, ts.Endian == IO.Endian.Big, false);
        }

        /// <summary>The file meta information (group 0002); empty for a file without it.</summary>
        public DcmDataset Metainfo { get; }
        public DcmDataset Dataset { get; }
    }
}
