// Stand-in for the DICOM toolkit's network layer (namespace Dicom.Network), written from the callers:
// the upper layer PDUs of PS3.8 9.3 (big endian) and the DIMSE command set of PS3.7 E (group 0000,
// always implicit VR little endian).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Dicom.Data;
using Dicom.IO;

namespace Dicom.Network
{
    internal static class DcmPdu
    {
        public const byte AssociateRQ = 1, AssociateAC = 2, AssociateRJ = 3, PDataTF = 4, ReleaseRQ = 5, ReleaseRP = 6, Abort = 7;
        const string ApplicationContext = "1.2.840.10008.3.1.1.1";
        const string ImplementationClassUID = "2.25.16377692836057418083548889090919805970";
        const string ImplementationVersion = "DICOM_STANDIN";

        static void U16(Stream s, int v) { s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void U32(Stream s, uint v) { U16(s, (int)(v >> 16)); U16(s, (int)v); }
        public static int U16(byte[] b, int i) => (b[i] << 8) | b[i + 1];
        public static uint U32(byte[] b, int i) => (uint)((U16(b, i) << 16) | U16(b, i + 2));
        static byte[] Ascii(string s) => Encoding.ASCII.GetBytes(s);
        static string Text(byte[] b, int i, int n) => Encoding.ASCII.GetString(b, i, n).Trim(' ', '\0');
        static string AE(string s) => (s ?? "").PadRight(16).Substring(0, 16);

        static void Item(Stream s, byte type, byte[] data) { s.WriteByte(type); s.WriteByte(0); U16(s, data.Length); s.Write(data, 0, data.Length); }

        /// <summary>A whole PDU: type, reserved byte, 32-bit length, body.</summary>
        public static byte[] Make(byte type, byte[] body)
        {
            var m = new MemoryStream();
            m.WriteByte(type); m.WriteByte(0); U32(m, (uint)body.Length); m.Write(body, 0, body.Length);
            return m.ToArray();
        }

        /// <summary>The body of an A-ASSOCIATE-RQ (ac false) or -AC (ac true) for this association (PS3.8 9.3.2, 9.3.3).</summary>
        public static byte[] EncodeAssociate(DcmAssociate a, bool ac)
        {
            var m = new MemoryStream();
            U16(m, 1); U16(m, 0);
            var aes = Ascii(AE(a.CalledAE) + AE(a.CallingAE));
            m.Write(aes, 0, 32); m.Write(new byte[32], 0, 32);
            Item(m, 0x10, Ascii(ApplicationContext));
            foreach (var pc in a.PresentationContexts)
            {
                var p = new MemoryStream();
                var result = pc.Result == DcmPresContextResult.Proposed ? DcmPresContextResult.RejectNoReason : pc.Result;
                p.WriteByte(pc.ID); p.WriteByte(0); p.WriteByte(ac ? (byte)result : (byte)0); p.WriteByte(0);
                if (!ac) Item(p, 0x30, Ascii(pc.AbstractSyntax.UID));
                foreach (var ts in ac ? pc.TransferSyntaxes.Take(1) : pc.TransferSyntaxes) Item(p, 0x40, Ascii(ts.UID.UID));
                Item(m, (byte)(ac ? 0x21 : 0x20), p.ToArray());
            }
            var u = new MemoryStream();
            var max = new MemoryStream(); U32(max, a.MaximumPduLength); Item(u, 0x51, max.ToArray());
            Item(u, 0x52, Ascii(ImplementationClassUID));
            if (a.NegotiateAsyncOps) { var w = new MemoryStream(); U16(w, a.AsyncOpsInvoked); U16(w, a.AsyncOpsPerformed); Item(u, 0x53, w.ToArray()); }
            Item(u, 0x55, Ascii(ImplementationVersion));
            Item(m, 0x50, u.ToArray());
            return m.ToArray();
        }

        static DicomTransferSyntax TS(string uid) => DicomTransferSyntax.Lookup(uid) ?? new DicomTransferSyntax(DicomUID.Lookup(uid), true, Endian.Little, true);

        /// <summary>Reads an A-ASSOCIATE-RQ into a new association (a null) or an A-ASSOCIATE-AC into the requesting one.</summary>
        public static DcmAssociate ParseAssociate(byte[] b, DcmAssociate a)
        {
            bool ac = a != null;
            if (!ac) a = new DcmAssociate { CalledAE = Text(b, 4, 16), CallingAE = Text(b, 20, 16) };
            for (int i = 68; i + 4 <= b.Length; i += 4 + U16(b, i + 2))
            {
                int type = b[i], len = U16(b, i + 2), start = i + 4, end = start + len;
                if (type == 0x20 || type == 0x21)
                {
                    var pc = ac ? a.PresentationContexts.FirstOrDefault(p => p.ID == b[start]) : new DcmPresContext { ID = b[start] };
                    if (pc == null) continue;
                    if (ac) pc.Result = (DcmPresContextResult)b[start + 2];
                    for (int j = start + 4; j + 4 <= end; j += 4 + U16(b, j + 2))
                    {
                        string uid = Text(b, j + 4, U16(b, j + 2));
                        if (b[j] == 0x30) pc.AbstractSyntax = DicomUID.Lookup(uid);
                        else if (b[j] == 0x40 && !ac) pc.TransferSyntaxes.Add(TS(uid));
                        else if (b[j] == 0x40 && pc.Result == DcmPresContextResult.Accept) a.SetAcceptedTransferSyntax(pc.ID, TS(uid));
                    }
                    if (!ac) a.PresentationContexts.Add(pc);
                }
                else if (type == 0x50)
                {
                    for (int j = start; j + 4 <= end; j += 4 + U16(b, j + 2))
                    {
                        int n = U16(b, j + 2);
                        if (b[j] == 0x51) a.RemoteMaximumPduLength = U32(b, j + 4);
                        else if (b[j] == 0x52) a.RemoteImplementationClassUID = Text(b, j + 4, n);
                        else if (b[j] == 0x55) a.RemoteImplementationVersion = Text(b, j + 4, n);
                        else if (b[j] == 0x53) { a.NegotiateAsyncOps = true; a.AsyncOpsInvoked = (ushort)U16(b, j + 4); a.AsyncOpsPerformed = (ushort)U16(b, j + 6); }
                    }
                }
            }
            return a;
        }
    }

    /// <summary>A DIMSE command set: group 0000 elements by tag, encoded implicit VR little endian with the group length first.</summary>
    internal class DcmCommand
    {
        public const uint AffectedSOPClassUID = 0x0002, RequestedSOPClassUID = 0x0003, CommandField = 0x0100, MessageID = 0x0110,
            MessageIDBeingRespondedTo = 0x0120, Priority = 0x0700, DataSetType = 0x0800, Status = 0x0900,
            AffectedSOPInstanceUID = 0x1000, RequestedSOPInstanceUID = 0x1001, AttributeIdentifierList = 0x1005, ActionTypeID = 0x1008;
        public const ushort NoDataSet = 0x0101;

        readonly SortedDictionary<uint, byte[]> elements = new SortedDictionary<uint, byte[]>();

        public void SetUS(uint tag, ushort v) => elements[tag] = BitConverter.GetBytes(v);
        public void SetUI(uint tag, DicomUID uid)
        {
            if (uid == null || string.IsNullOrEmpty(uid.UID)) return;
            var v = Encoding.ASCII.GetBytes(uid.UID);
            if (v.Length % 2 == 1) Array.Resize(ref v, v.Length + 1);
            elements[tag] = v;
        }
        public void SetAT(uint tag, DicomTag[] tags)
        {
            if (tags == null || tags.Length == 0) return;
            var v = new byte[tags.Length * 4];
            for (int i = 0; i < tags.Length; i++) { BitConverter.GetBytes(tags[i].Group).CopyTo(v, 4 * i); BitConverter.GetBytes(tags[i].Element).CopyTo(v, 4 * i + 2); }
            elements[tag] = v;
        }

        public bool Has(uint tag) => elements.ContainsKey(tag);
        public ushort GetUS(uint tag) => elements.TryGetValue(tag, out var v) && v.Length >= 2 ? BitConverter.ToUInt16(v, 0) : (ushort)0;
        public DicomUID GetUI(uint tag) => elements.TryGetValue(tag, out var v) && v.Length > 0 ? DicomUID.Lookup(Encoding.ASCII.GetString(v)) : null;
        public DicomTag[] GetAT(uint tag)
        {
            if (!elements.TryGetValue(tag, out var v)) return new DicomTag[0];
            var r = new DicomTag[v.Length / 4];
            for (int i = 0; i < r.Length; i++) r[i] = new DicomTag(BitConverter.ToUInt16(v, 4 * i), BitConverter.ToUInt16(v, 4 * i + 2));
            return r;
        }

        public byte[] Encode()
        {
            var body = new MemoryStream();
            foreach (var e in elements.Where(e => e.Key != 0))
            {
                body.Write(BitConverter.GetBytes((ushort)0), 0, 2);
                body.Write(BitConverter.GetBytes((ushort)e.Key), 0, 2);
                body.Write(BitConverter.GetBytes(e.Value.Length), 0, 4);
                body.Write(e.Value, 0, e.Value.Length);
            }
            var m = new MemoryStream();
            m.Write(new byte[] { 0, 0, 0, 0, 4, 0, 0, 0 }, 0, 8);
            m.Write(BitConverter.GetBytes((uint)body.Length), 0, 4);
            body.WriteTo(m);
            return m.ToArray();
        }

        public static DcmCommand Decode(byte[] b)
        {
            var c = new DcmCommand();
            for (int i = 0; i + 8 <= b.Length;)
            {
                uint element = BitConverter.ToUInt16(b, i + 2);
                int len = BitConverter.ToInt32(b, i + 4);
                var v = new byte[len];
                Array.Copy(b, i + 8, v, 0, len);
                c.elements[element] = v;
                i += 8 + len;
            }
            return c;
        }
    }
}
