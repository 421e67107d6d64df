// Stand-in for the DICOM toolkit the project imports (namespace Dicom.Data), written from the callers.
// Encoding and decoding follow PS3.5 (implicit VR little endian, explicit VR little and big endian).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Dicom.IO;

namespace Dicom.Data
{
    /// <summary>A data set: its elements and sequences kept in tag order.</summary>
    public class DcmDataset
    {
        const uint Undefined = 0xFFFFFFFF, ItemTag = 0xFFFEE000, ItemDelim = 0xFFFEE00D, SeqDelim = 0xFFFEE0DD;
        const string LongVRs = "OB OD OF OL OV OW SQ SV UC UN UR UT UV";
        private readonly SortedList<uint, DcmItem> items = new SortedList<uint, DcmItem>();

        public DcmDataset() : this(DicomTransferSyntax.ImplicitVRLittleEndian) { }
        public DcmDataset(DicomTransferSyntax transferSyntax) { InternalTransferSyntax = transferSyntax ?? DicomTransferSyntax.ImplicitVRLittleEndian; }
        public DicomTransferSyntax InternalTransferSyntax { get; set; }
        public IList<DcmItem> Elements => items.Values;

        /// <summary>Adds an element or sequence, replacing one with the same tag.</summary>
        public void AddItem(DcmItem item) => items[item.Tag.Card] = item;
        public bool Contains(DicomTag tag) => items.ContainsKey(tag.Card);
        public void Remove(DicomTag tag) => items.Remove(tag.Card);
        public DcmItem GetItem(DicomTag tag) => items.TryGetValue(tag.Card, out var i) ? i : null;
        public DcmElement GetElement(DicomTag tag) => GetItem(tag) as DcmElement;
        public DcmItemSequence GetSQ(DicomTag tag) => GetItem(tag) as DcmItemSequence;
        public DcmMultiStringElement GetUI(DicomTag tag) => GetItem(tag) as DcmMultiStringElement;
        public DcmMultiStringElement GetCS(DicomTag tag) => GetItem(tag) as DcmMultiStringElement;
        public DcmMultiStringElement GetDS(DicomTag tag) => GetItem(tag) as DcmMultiStringElement;
        public DcmStringElement GetST(DicomTag tag) => GetItem(tag) as DcmStringElement;
        public DcmUnsignedShort GetUS(DicomTag tag) => GetItem(tag) as DcmUnsignedShort;

        /// <summary>Adds an element with the tag's dictionary VR: a string, number or DicomUID is written as its text for
        /// string VRs and as binary numbers (backslash-separated) for binary VRs; a byte[] is taken as the value bytes.</summary>
        public void AddElementWithValue(DicomTag tag, object value)
        {
            var e = DcmElement.Create(tag, DcmDictionary.Find(tag).VR, Endian.Little, null);
            if (value is byte[] b) e.ByteBuffer = new ByteBuffer(b);
            else e.SetValueString(value is DicomUID u ? u.UID : Convert.ToString(value, CultureInfo.InvariantCulture));
            AddItem(e);
        }

        /// <summary>The encoded data set in the given transfer syntax (no file meta, no preamble).</summary>
        public byte[] Encode(DicomTransferSyntax ts)
        {
            var ms = new MemoryStream();
            Write(ms, ts.IsExplicitVR, ts.Endian == Endian.Big);
            return ms.ToArray();
        }

        /// <summary>Reads a data set encoded in the given transfer syntax.</summary>
        public static DcmDataset Decode(byte[] data, DicomTransferSyntax ts)
        {
            var ds = new DcmDataset(ts);
            int p = 0;
            ds.Read(data, ref p, data.Length, ts.IsExplicitVR, ts.Endian == Endian.Big, false);
            return ds;
        }

        // ---- writing ----
        static void U16(Stream s, uint v, bool big) { if (big) { s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); } else { s.WriteByte((byte)v); s.WriteByte((byte)(v >> 8)); } }
        static void U32(Stream s, uint v, bool big) { if (big) { U16(s, v >> 16, true); U16(s, v & 0xFFFF, true); } else { U16(s, v & 0xFFFF, false); U16(s, v >> 16, false); } }
        static void Tag(Stream s, uint tag, bool big) { U16(s, tag >> 16, big); U16(s, tag & 0xFFFF, big); }

        static void Header(Stream s, uint tag, string vr, uint len, bool expl, bool big)
        {
            Tag(s, tag, big);
            if (!expl) { U32(s, len, big); return; }
            s.WriteByte((byte)vr[0]); s.WriteByte((byte)vr[1]);
            if (LongVRs.Contains(vr)) { U16(s, 0, big); U32(s, len, big); } else U16(s, len, big);
        }

        internal void Write(Stream s, bool expl, bool big)
        {
            foreach (var it in items.Values)
            {
                if (it is DcmItemSequence sq)
                {
                    var body = new MemoryStream();
                    foreach (var item in sq.SequenceItems)
                    {
                        var content = new MemoryStream();
                        item.Dataset.Write(content, expl, big);
                        Tag(body, ItemTag, big); U32(body, item.UndefinedLength ? Undefined : (uint)content.Length, big);
                        content.WriteTo(body);
                        if (item.UndefinedLength) { Tag(body, ItemDelim, big); U32(body, 0, big); }
                    }
                    if (sq.UndefinedLength) { Tag(body, SeqDelim, big); U32(body, 0, big); }
                    Header(s, it.Tag.Card, "SQ", sq.UndefinedLength ? Undefined : (uint)body.Length, expl, big);
                    body.WriteTo(s);
                    continue;
                }
                var e = (DcmElement)it;
                if (e.Tag.Element == 0) continue; // group lengths are optional and would be stale after re-encoding
                if (e.Tag.Group == 0) continue; // command elements belong to the DIMSE command set, never to a data set
                byte[] v = e.ByteBuffer.ToBytes();
                if ((e.Endian == Endian.Big) != big) v = DcmElement.Swap(v, DcmElement.UnitSize(e.VR));
                if (e.Encapsulated)
                {
                    Header(s, e.Tag.Card, e.VR, Undefined, expl, big);
                    s.Write(v, 0, v.Length); Tag(s, SeqDelim, big); U32(s, 0, big);
                    continue;
                }
                Header(s, e.Tag.Card, e.VR, (uint)(v.Length + v.Length % 2), expl, big);
                s.Write(v, 0, v.Length);
                if (v.Length % 2 == 1) s.WriteByte((byte)(DcmElement.IsStringVR(e.VR) && e.VR != "UI" ? ' ' : 0));
            }
        }

        // ---- reading ----
        static uint R16(byte[] d, int p, bool big) => big ? (uint)(d[p] << 8 | d[p + 1]) : (uint)(d[p] | d[p + 1] << 8);
        static uint R32(byte[] d, int p, bool big) => big ? R16(d, p, true) << 16 | R16(d, p + 2, true) : R16(d, p, false) | R16(d, p + 2, false) << 16;
        static uint RTag(byte[] d, int p, bool big) => R16(d, p, big) << 16 | R16(d, p + 2, big);
        static byte[] Slice(byte[] d, int p, int n) { var r = new byte[n]; Buffer.BlockCopy(d, p, r, 0, n); return r; }

        /// <summary>Reads elements from d[p..end) until the end, an item delimitation item, or (metaOnly) the first tag outside group 0002.</summary>
        internal void Read(byte[] d, ref int p, int end, bool expl, bool big, bool metaOnly)
        {
            while (p + 8 <= end)
            {
                uint tag = RTag(d, p, big);
                if (metaOnly && tag >> 16 != 2) return;
                if (tag == ItemDelim) { p += 8; return; }
                var t = new DicomTag(tag);
                string vr;
                uint len;
                if (tag >> 16 == 0xFFFE) { vr = "UN"; len = R32(d, p + 4, big); p += 8; }
                else if (expl)
                {
                    vr = Encoding.ASCII.GetString(d, p + 4, 2);
                    if (LongVRs.Contains(vr)) { len = R32(d, p + 8, big); p += 12; } else { len = R16(d, p + 6, big); p += 8; }
                }
                else { vr = DcmDictionary.Find(t).VR; len = R32(d, p + 4, big); p += 8; }

                var endian = big ? Endian.Big : Endian.Little;
                if (vr == "SQ" || vr == "UN" && len == Undefined)
                {
                    // An UN of undefined length holds a sequence in implicit VR little endian (PS3.5 6.2.2).
                    bool sqExpl = vr == "SQ" && expl, sqBig = vr == "SQ" && big;
                    var sq = new DcmItemSequence(t) { UndefinedLength = len == Undefined };
                    int send = len == Undefined ? end : p + (int)len;
                    while (p + 8 <= send)
                    {
                        uint it = RTag(d, p, sqBig), il = R32(d, p + 4, sqBig);
                        p += 8;
                        if (it == SeqDelim) break;
                        if (it != ItemTag) throw new InvalidDataException(string.Format("{0} found in sequence {1} where an item was expected", new DicomTag(it), t));
                        var item = new DcmItemSequenceItem { UndefinedLength = il == Undefined };
                        item.Dataset.InternalTransferSyntax = InternalTransferSyntax;
                        int iend = il == Undefined ? send : p + (int)il;
                        item.Dataset.Read(d, ref p, iend, sqExpl, sqBig, false);
                        if (il != Undefined) p = iend;
                        sq.AddSequenceItem(item);
                    }
                    if (len != Undefined) p = send;
                    AddItem(sq);
                }
                else if (len == Undefined)
                {
                    // Encapsulated pixel data: fragments as items up to the sequence delimitation item, kept as encoded.
                    int start = p;
                    for (uint it = 0; it != SeqDelim; p += 8 + (int)R32(d, p + 4, big)) it = RTag(d, p, big);
                    var e = DcmElement.Create(t, vr, endian, new ByteBuffer(Slice(d, start, p - 8 - start)));
                    e.Encapsulated = true;
                    AddItem(e);
                }
                else
                {
                    AddItem(DcmElement.Create(t, vr, endian, new ByteBuffer(Slice(d, p, (int)len))));
                    p += (int)len;
                }
            }
        }

        // ---- dump ----
        /// <summary>The elements as readable lines: tag, VR, name and value; sequence items indented.</summary>
        public string Dump()
        {
            var sb = new StringBuilder();
            Dump(sb, "");
            return sb.ToString();
        }

        private void Dump(StringBuilder sb, string indent)
        {
            foreach (var it in items.Values)
            {
                if (it is DcmItemSequence sq)
                {
                    sb.AppendFormat("{0}{1} SQ {2,-36} ({3} item(s))\r\n", indent, it.Tag, it.Name, sq.SequenceItems.Count);
                    for (int i = 0; i < sq.SequenceItems.Count; i++)
                    {
                        sb.AppendFormat("{0}  > Item #{1}\r\n", indent, i + 1);
                        sq.SequenceItems[i].Dataset.Dump(sb, indent + "    ");
                    }
                    continue;
                }
                var e = (DcmElement)it;
                string v = e.GetValueString();
                if (v.Length > 80) v = v.Substring(0, 77) + "...";
                if (e.VR == "UI" && DicomUID.Lookup(v).Type != DicomUidType.Unknown) v += " = " + DicomUID.Lookup(v).Description;
                sb.AppendFormat("{0}{1} {2} {3,-36} [{4}] ({5} bytes)\r\n", indent, e.Tag, e.VR, e.Name, v, e.Length);
            }
        }

        public override string ToString() => Dump();
    }
}
