// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Data), written from the callers.
namespace Dicom.Data
{
    /// <summary>A data element tag (group, element).</summary>
    public class DicomTag
    {
        public DicomTag(uint card) { Card = card; }
        public DicomTag(ushort group, ushort element) : this(((uint)group << 16) | element) { }
        public uint Card { get; }
        public ushort Group => (ushort)(Card >> 16);
        public ushort Element => (ushort)Card;
        public string Name => DcmDictionary.Find(this).Name;
        public string VR => DcmDictionary.Find(this).VR;
        public override bool Equals(object obj) => obj is DicomTag t && t.Card == Card;
        public override int GetHashCode() => (int)Card;
        public static bool operator ==(DicomTag a, DicomTag b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        public static bool operator !=(DicomTag a, DicomTag b) => !(a == b);
        public override string ToString() => string.Format("({0:x4},{1:x4})", Group, Element);
    }
}
