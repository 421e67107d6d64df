// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Data), written from the callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Dicom.IO;

namespace Dicom.Data
{
    /// <summary>Anything a data set holds under a tag: an element or a sequence.</summary>
    public abstract class DcmItem
    {
        protected DcmItem(DicomTag tag, string vr) { Tag = tag; VR = vr; }
        public DicomTag Tag { get; }
        public string VR { get; }
        public string Name => Tag.Name;
    }

    /// <summary>An element holding its value bytes as they are encoded (byte order of ByteBuffer.Endian).</summary>
    public class DcmElement : DcmItem
    {
        internal static readonly Encoding Charset = Encoding.GetEncoding(28591);
        const string StringVRs = "AE AS CS DA DS DT IS LO LT PN SH ST TM UC UI UR UT";

        public DcmElement(DicomTag tag, string vr, long streamPosition, Endian endian, ByteBuffer buffer) : base(tag, vr)
        {
            StreamPosition = streamPosition;
            ByteBuffer = buffer ?? new ByteBuffer(null);
            ByteBuffer.Endian = endian;
        }
        public long StreamPosition { get; }
        public ByteBuffer ByteBuffer { get; set; }
        public Endian Endian => ByteBuffer.Endian;
        public int Length => ByteBuffer.Length;
        internal bool Encapsulated;

        internal static bool IsStringVR(string vr) => vr.Length == 2 && StringVRs.Contains(vr);
        /// <summary>Bytes per value unit, for byte swapping.</summary>
        internal static int UnitSize(string vr)
        {
            switch (vr) { case "US": case "SS": case "OW": case "AT": return 2; case "UL": case "SL": case "FL": case "OF": case "OL": return 4; case "FD": case "OD": case "OV": case "SV": case "UV": return 8; default: return 1; }
        }

        /// <summary>The element of the class matching its VR.</summary>
        public static DcmElement Create(DicomTag tag, string vr, Endian endian, ByteBuffer buffer)
        {
            if (vr == "US") return new DcmUnsignedShort(tag, 0, endian, buffer);
            if (vr == "LT" || vr == "ST" || vr == "UT" || vr == "UR") return new DcmStringElement(tag, vr, 0, endian, buffer);
            if (IsStringVR(vr)) return new DcmMultiStringElement(tag, vr, 0, endian, buffer);
            if (vr == "OB" || vr == "UN") return new DcmOtherByte(tag, vr, 0, endian, buffer);
            return new DcmElement(tag, vr, 0, endian, buffer);
        }

        /// <summary>The value bytes in little endian order.</summary>
        internal byte[] LittleEndianBytes() => Swap(ByteBuffer.ToBytes(), Endian == Endian.Big ? UnitSize(VR) : 1);
        internal static byte[] Swap(byte[] b, int unit)
        {
            if (unit == 1) return b;
            var r = (byte[])b.Clone();
            for (int i = 0; i + unit <= r.Length; i += unit) Array.Reverse(r, i, unit);
            return r;
        }

        /// <summary>Sets the value from its text form (values split by a backslash), encoding it for the VR.</summary>
        public void SetValueString(string value)
        {
            value = value ?? "";
            byte[] b;
            if (IsStringVR(VR) || VR == "UN")
            {
                b = Charset.GetBytes(value);
                if (b.Length % 2 == 1) { Array.Resize(ref b, b.Length + 1); b[b.Length - 1] = (byte)(VR == "UI" || VR == "UN" ? 0 : ' '); }
            }
            else
            {
                var parts = value.Length == 0 ? new string[0] : value.Split('\\');
                var ls = new List<byte>();
                foreach (var p in parts.Select(s => s.Trim()))
                    switch (VR)
                    {
                        case "US": ls.AddRange(BitConverter.GetBytes(ushort.Parse(p, CultureInfo.InvariantCulture))); break;
                        case "SS": ls.AddRange(BitConverter.GetBytes(short.Parse(p, CultureInfo.InvariantCulture))); break;
                        case "UL": ls.AddRange(BitConverter.GetBytes(uint.Parse(p, CultureInfo.InvariantCulture))); break;
                        case "SL": ls.AddRange(BitConverter.GetBytes(int.Parse(p, CultureInfo.InvariantCulture))); break;
                        case "FL": case "OF": ls.AddRange(BitConverter.GetBytes(float.Parse(p, CultureInfo.InvariantCulture))); break;
                        case "FD": case "OD": ls.AddRange(BitConverter.GetBytes(double.Parse(p, CultureInfo.InvariantCulture))); break;
                        case "AT":
                            var t = uint.Parse(p.Trim('(', ')').Replace(",", ""), NumberStyles.HexNumber);
                            ls.AddRange(BitConverter.GetBytes((ushort)(t >> 16))); ls.AddRange(BitConverter.GetBytes((ushort)t)); break;
                        case "OW": ls.AddRange(BitConverter.GetBytes(ushort.Parse(p, NumberStyles.HexNumber))); break;
                        default: ls.Add(byte.Parse(p, NumberStyles.HexNumber)); break;
                    }
                b = ls.ToArray();
                if (b.Length % 2 == 1) Array.Resize(ref b, b.Length + 1);
            }
            ByteBuffer = new ByteBuffer(b, Endian.Little);
        }

        /// <summary>The value as text: strings without padding, numbers joined by a backslash, binary data as hex.</summary>
        public virtual string GetValueString()
        {
            var raw = ByteBuffer.ToBytes();
            if (IsStringVR(VR)) return Charset.GetString(raw).TrimEnd('\0', ' ');
            if (Encapsulated) return string.Format("(encapsulated, {0} bytes)", raw.Length);
            var b = LittleEndianBytes();
            var vals = new List<string>();
            int n = UnitSize(VR);
            for (int i = 0; i + n <= b.Length && vals.Count < 64; i += n)
                switch (VR)
                {
                    case "US": vals.Add(BitConverter.ToUInt16(b, i).ToString()); break;
                    case "SS": vals.Add(BitConverter.ToInt16(b, i).ToString()); break;
                    case "UL": vals.Add(BitConverter.ToUInt32(b, i).ToString()); break;
                    case "SL": vals.Add(BitConverter.ToInt32(b, i).ToString()); break;
                    case "FL": case "OF": vals.Add(BitConverter.ToSingle(b, i).ToString(CultureInfo.InvariantCulture)); break;
                    case "FD": case "OD": vals.Add(BitConverter.ToDouble(b, i).ToString(CultureInfo.InvariantCulture)); break;
                    case "AT": i += 2; vals.Add(new DicomTag(BitConverter.ToUInt16(b, i - 2), BitConverter.ToUInt16(b, i)).ToString()); break;
                    case "OW": vals.Add(BitConverter.ToUInt16(b, i).ToString("x4")); break;
                    default: vals.Add(b[i].ToString("x2")); break;
                }
            var s = string.Join("\\", vals);
            return vals.Count == 64 && b.Length > 64 * n ? s + "..." : s;
        }

        public override string ToString() => GetValueString();
    }

    /// <summary>A text element with a single value (LT, ST, UT, UR): backslashes are part of the text.</summary>
    public class DcmStringElement : DcmElement
    {
        public DcmStringElement(DicomTag tag, string vr, long streamPosition, Endian endian, ByteBuffer buffer) : base(tag, vr, streamPosition, endian, buffer) { }
        public string GetValue() => GetValueString();
    }

    /// <summary>A string element whose values are separated by backslashes (CS, UI, DS, IS, LO, PN, ...).</summary>
    public class DcmMultiStringElement : DcmElement
    {
        public DcmMultiStringElement(DicomTag tag, string vr, long streamPosition, Endian endian, ByteBuffer buffer) : base(tag, vr, streamPosition, endian, buffer) { }
        public string[] GetValues() => GetValueString().Split('\\').Select(v => v.Trim(' ', '\0')).ToArray();
        /// <summary>The first value.</summary>
        public string GetValue() => GetValues()[0];
    }

    /// <summary>An unsigned short (US) element.</summary>
    public class DcmUnsignedShort : DcmElement
    {
        public DcmUnsignedShort(DicomTag tag, long streamPosition, Endian endian, ByteBuffer buffer) : base(tag, "US", streamPosition, endian, buffer) { }
        public ushort[] GetValues() { var b = LittleEndianBytes(); var r = new ushort[b.Length / 2]; for (int i = 0; i < r.Length; i++) r[i] = BitConverter.ToUInt16(b, 2 * i); return r; }
        /// <summary>The first value.</summary>
        public ushort GetValue() => GetValues()[0];
    }

    /// <summary>An other-byte (OB, or UN) element.</summary>
    public class DcmOtherByte : DcmElement
    {
        public DcmOtherByte(DicomTag tag, long streamPosition, Endian endian, ByteBuffer buffer) : this(tag, "OB", streamPosition, endian, buffer) { }
        internal DcmOtherByte(DicomTag tag, string vr, long streamPosition, Endian endian, ByteBuffer buffer) : base(tag, vr, streamPosition, endian, buffer) { }
    }

    /// <summary>A sequence (SQ) of items, each holding a data set.</summary>
    public class DcmItemSequence : DcmItem
    {
        public DcmItemSequence(DicomTag tag) : base(tag, "SQ") { }
        public List<DcmItemSequenceItem> SequenceItems { get; } = new List<DcmItemSequenceItem>();
        /// <summary>Written with an undefined length and a sequence delimitation item when true.</summary>
        public bool UndefinedLength { get; set; }
        public void AddSequenceItem(DcmItemSequenceItem item) => SequenceItems.Add(item);
    }

    /// <summary>An item (FFFE,E000) of a sequence.</summary>
    public class DcmItemSequenceItem
    {
        public DcmItemSequenceItem() { Dataset = new DcmDataset(); }
        public DcmDataset Dataset { get; set; }
        /// <summary>Written with an undefined length and an item delimitation item when true.</summary>
        public bool UndefinedLength { get; set; }
    }
}
