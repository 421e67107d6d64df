/*
 * Tests the Tradition engine from two sides: through a scripted client on the Dicom.Network
 * toolkit, and by feeding bytes straight to the engine's element writer, data set reader and
 * stream helpers. In the network tests, the server is started and the Scu walks its queue of
 * steps, sending one request per answer. The test then compares the recorded answers, the
 * negotiated presentation contexts and the film left in the runtime's shared table, reading the
 * film's private image list by reflection. The codec tests encode with DataElement and decode with
 * DicomHandler. Where a matching transfer syntax exists, they also decode with the toolkit, so
 * both readers must agree on the same bytes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dicom.Data;
using Dicom.Network;
using Dicom.Network.Client;
using NewScp.OldEngine;
using NewScp.Utility;
using Xunit;

namespace NewScp.Tests
{
    /// <summary>Print jobs over the Tradition engine (OldEngine) and the rules it rests on.</summary>
    public class TraditionTests
    {
        /// <summary>
        /// Set by Start's out parameter; Scu.Run connects to it, so a server must be started first.
        /// </summary>
        static int Port;
        static ScpRuntime rt = ScpRuntime.GetInstance();
        static Config cfg = rt.GetMyCfg();
        static readonly DicomTransferSyntax Implicit = DicomTransferSyntax.ImplicitVRLittleEndian,
            Explicit = DicomTransferSyntax.ExplicitVRLittleEndian, Big = DicomTransferSyntax.ExplicitVRBigEndian;
        /// <summary>
        /// Any name other than Implicit or Explicit gives big endian, so the InlineData names must
        /// be exactly these three.
        /// </summary>
        static DicomTransferSyntax Ts(string name) => name == "Implicit" ? Implicit : name == "Explicit" ? Explicit : Big;

        static MainUI Start() => PrintPeer.StartServer(Engine.Tradition, out Port);
        static void Stop(MainUI ui) => PrintPeer.StopServer(ui);
        static string Lines(MainUI ui) => PrintPeer.Lines(ui);
        static T Peer<T>(Func<T> peer) => PrintPeer.Peer(peer);

        /// <summary>
        /// A print SCU on the toolkit stand-in that proposes exactly the given transfer syntaxes (DCMTK's
        /// print SCU always offers implicit VR too, which the engine prefers). Runs its steps one per answer.
        /// </summary>
        class Scu : DcmClientBase
        {
            /// <summary>
            /// Each entry becomes one presentation context, in list order, offering its syntaxes in
            /// the order given; the accepted contexts come back in the same order.
            /// </summary>
            public List<Tuple<DicomUID, DicomTransferSyntax[]>> Proposed = new List<Tuple<DicomUID, DicomTransferSyntax[]>>();
            /// <summary>
            /// The first step runs right after the association is accepted, and each later one on
            /// the next answer. Once the queue is empty, no further request is sent.
            /// </summary>
            public Queue<Action<Scu>> Steps = new Queue<Action<Scu>>();
            /// <summary>
            /// Entries read as the answer name and the status code in four hex digits, so a success
            /// reads "N-SET 0000".
            /// </summary>
            public List<string> Answers = new List<string>();
            public DcmAssociate Accepted;
            /// <summary>
            /// Holds the last N-GET dataset or the film box's N-CREATE dataset. SetBox takes the
            /// image box UIDs from it, so when SetImageBox runs it must still hold the film box
            /// answer.
            /// </summary>
            public DcmDataset Data;
            public DicomUID FilmBox, SetClass;
            /// <summary>
            /// Presentation context ID used for every request. It is set to the first accepted
            /// context, and a step may move it to another.
            /// </summary>
            public byte Pc;

            protected override void OnConnected()
            {
                // Called once the TCP connection is up. It proposes every entry of Proposed under
                // the fixed AE titles, so Proposed must be filled before Run.
                var a = new DcmAssociate { CalledAE = "NEWSCP", CallingAE = "STUBSCU" };
                foreach (var p in Proposed)
                {
                    byte id = a.AddPresentationContext(p.Item1);
                    foreach (var ts in p.Item2) a.AddTransferSyntax(id, ts);
                }
                SendAssociateRequest(a);
            }

            /// <summary>
            /// On association accept, answer and status are both null: nothing is recorded and only
            /// the first step runs.
            /// </summary>
            void Next(string answer, DcmStatus status)
            {
                if (answer != null) Answers.Add(answer + " " + status.Code.ToString("X4"));
                if (Steps.Count > 0) Steps.Dequeue()(this);
            }

            protected override void OnReceiveAssociateAccept(DcmAssociate association)
            {
                Accepted = association;
                // Defaults to the first context; the echo test inserts verification there and
                // later switches to the meta class context.
                Pc = association.PresentationContexts[0].ID;
                Next(null, null);
            }
            protected override void OnReceiveCEchoResponse(byte p, ushort m, DcmStatus s) => Next("C-ECHO", s);
            protected override void OnReceiveNGetResponse(byte p, ushort m, DicomUID c, DicomUID i, DcmDataset d, DcmStatus s) { Data = d; Next("N-GET", s); }
            protected override void OnReceiveNCreateResponse(byte p, ushort m, DicomUID c, DicomUID i, DcmDataset d, DcmStatus s)
            {
                // Only the film box answer is kept, so the session's N-CREATE does not overwrite
                // FilmBox or the image box references in Data.
                if (c == DicomUID.BasicFilmBoxSOPClass) { FilmBox = i; Data = d; }
                Next("N-CREATE", s);
            }
            /// <summary>
            /// Records which image box class the N-SET was answered for; the color test checks it.
            /// </summary>
            protected override void OnReceiveNSetResponse(byte p, ushort m, DicomUID c, DicomUID i, DcmDataset d, DcmStatus s) { SetClass = c; Next("N-SET", s); }
            protected override void OnReceiveNActionResponse(byte p, ushort m, DicomUID c, DicomUID i, ushort a, DcmDataset d, DcmStatus s) => Next("N-ACTION", s);
            protected override void OnReceiveNDeleteResponse(byte p, ushort m, DicomUID c, DicomUID i, DcmStatus s) => Next("N-DELETE", s);

            public void Echo() => SendCEchoRequest(Pc, NextMessageID(), DcmPriority.Medium);
            public void GetPrinter() => SendNGetRequest(Pc, NextMessageID(), DicomUID.PrinterSOPClass, DicomUID.PrinterSOPInstance, null);
            public void CreateSession() => SendNCreateRequest(Pc, NextMessageID(), DicomUID.BasicFilmSessionSOPClass, DicomUID.Generate(), new DcmDataset(Ts()));
            /// <summary>
            /// Every dataset is encoded in the syntax accepted for context Pc, so the server must
            /// decode the encoding that was negotiated.
            /// </summary>
            DicomTransferSyntax Ts() => Accepted.GetTransferSyntax(Pc, 0);

            public void CreateFilmBox(string format)
            {
                var ds = new DcmDataset(Ts());
                // The format sets the grid: "STANDARD\2,3" yields 2 columns and 3 rows, that is 6
                // image boxes in the answer.
                ds.AddElementWithValue(DicomTags.ImageDisplayFormat, format);
                ds.AddElementWithValue(DicomTags.FilmOrientation, "PORTRAIT");
                ds.AddElementWithValue(DicomTags.FilmSizeID, "14INX17IN");
                SendNCreateRequest(Pc, NextMessageID(), DicomUID.BasicFilmBoxSOPClass, null, ds);
            }

            /// <summary>Image box n of the film box answer gets a 4x2 16-bit MONOCHROME2 image: left half 256, right half 4095 (12 bits stored).</summary>
            public void SetImageBox(int n, bool undefinedSequence, bool undefinedItem, string photometric = "MONOCHROME2", string polarity = "NORMAL")
            {
                // undefinedItem chooses the item's length encoding; undefinedSequence, passed to
                // SetBox, chooses the sequence's.
                var item = new DcmItemSequenceItem { UndefinedLength = undefinedItem };
                item.Dataset.AddElementWithValue(DicomTags.SamplesPerPixel, (ushort)1);
                item.Dataset.AddElementWithValue(DicomTags.PhotometricInterpretation, photometric);
                item.Dataset.AddElementWithValue(DicomTags.Rows, (ushort)2);
                item.Dataset.AddElementWithValue(DicomTags.Columns, (ushort)4);
                item.Dataset.AddElementWithValue(DicomTags.BitsAllocated, (ushort)16);
                item.Dataset.AddElementWithValue(DicomTags.BitsStored, (ushort)12);
                item.Dataset.AddElementWithValue(DicomTags.HighBit, (ushort)11);
                item.Dataset.AddElementWithValue(DicomTags.PixelRepresentation, (ushort)0);
                // Each sample takes two bytes, low byte first. 00 01 is 256 and FF 0F is 4095, so
                // both rows read 256, 256, 4095, 4095, and 4095 is the highest value 12 stored
                // bits allow.
                item.Dataset.AddElementWithValue(DicomTags.PixelData, new byte[] { 0, 1, 0, 1, 0xff, 0x0f, 0xff, 0x0f, 0, 1, 0, 1, 0xff, 0x0f, 0xff, 0x0f });
                SetBox(n, DicomUID.BasicGrayscaleImageBoxSOPClass, DicomTags.BasicGrayscaleImageSequence, item, undefinedSequence, polarity);
            }

            /// <summary>Image box n gets a 2x1 RGB image: a red pixel and a blue one.</summary>
            public void SetColorBox(int n)
            {
                var item = new DcmItemSequenceItem();
                item.Dataset.AddElementWithValue(DicomTags.SamplesPerPixel, (ushort)3);
                item.Dataset.AddElementWithValue(DicomTags.PhotometricInterpretation, "RGB");
                item.Dataset.AddElementWithValue(DicomTags.PlanarConfiguration, (ushort)0);
                item.Dataset.AddElementWithValue(DicomTags.Rows, (ushort)1);
                item.Dataset.AddElementWithValue(DicomTags.Columns, (ushort)2);
                item.Dataset.AddElementWithValue(DicomTags.BitsAllocated, (ushort)8);
                item.Dataset.AddElementWithValue(DicomTags.BitsStored, (ushort)8);
                item.Dataset.AddElementWithValue(DicomTags.HighBit, (ushort)7);
                // Interleaved samples, as planar configuration 0 says: 255,0,0 is the red pixel
                // and 0,0,255 the blue one.
                item.Dataset.AddElementWithValue(DicomTags.PixelData, new byte[] { 255, 0, 0, 0, 0, 255 });
                SetBox(n, DicomUID.BasicColorImageBoxSOPClass, DicomTags.BasicColorImageSequence, item, false, "NORMAL");
            }

            void SetBox(int n, DicomUID cls, DicomTag sequence, DcmItemSequenceItem item, bool undefinedSequence, string polarity)
            {
                // n is zero-based within the film box answer's referenced image box sequence; Data
                // must hold that answer, or the lookup fails.
                var box = Data.GetSQ(DicomTags.ReferencedImageBoxSequence).SequenceItems[n].Dataset;
                var seq = new DcmItemSequence(sequence) { UndefinedLength = undefinedSequence };
                seq.AddSequenceItem(item);
                var ds = new DcmDataset(Ts());
                // Image box positions count from 1, so box 0 is position 1.
                ds.AddElementWithValue(DicomTags.ImageBoxPosition, (ushort)(n + 1));
                ds.AddElementWithValue(DicomTags.Polarity, polarity);
                ds.AddItem(seq);
                // The request is addressed to the instance UID the server gave that image box in
                // its film box answer.
                SendNSetRequest(Pc, NextMessageID(), cls, new DicomUID(box.GetUI(DicomTags.ReferencedSOPInstanceUID).GetValue(), "", DicomUidType.SOPInstance), ds);
            }

            public void DeleteFilmBox() => SendNDeleteRequest(Pc, NextMessageID(), DicomUID.BasicFilmBoxSOPClass, FilmBox);

            /// <summary>Connects to the server under test and waits until the association has ended.</summary>
            public Scu Run()
            {
                // The association request goes out from OnConnected, and each answer then drives
                // the next step. Wait blocks until the association has ended.
                Connect("127.0.0.1", Port, DcmSocketType.TCP);
                Wait();
                return this;
            }
        }

        /// <summary>
        /// A client that proposes only the grayscale print meta class, with the given syntaxes in
        /// one context.
        /// </summary>
        static Scu Meta(params DicomTransferSyntax[] ts)
        {
            var scu = new Scu();
            scu.Proposed.Add(Tuple.Create(DicomUID.BasicGrayscalePrintManagementMetaSOPClass, ts));
            return scu;
        }

        [Fact]
        public void PrintJob_2x2GrayscaleFilmIsAnsweredAndPrinted()
        {
            MainUI ui = Start();
            try
            {
                DateTime since = DateTime.Now;
                string output = null;
                // Runs the external print client through PrintPeer for a 2x2 film; its output
                // joins the server log in the failure message.
                Assert.True(Peer(() => PrintPeer.Print(Port, 2, 2, out output)), Lines(ui) + output);
                Assert.Contains("N-DELETE RSP", output);
                Assert.Empty(rt.films);
                // Only a PDF newer than since counts, so a file from an earlier test cannot
                // satisfy this check.
                Assert.NotNull(Peer(() => PrintPeer.NewPdf(since)));
            }
            finally { Stop(ui); }
        }

        [Theory]
        [InlineData("Implicit")]
        [InlineData("Explicit")]
        [InlineData("Big")]
        public void AssociationAcceptsEachTransferSyntaxAndRefusesTheRest(string name)
        {
            MainUI ui = Start();
            try
            {
                Scu scu = Meta(Ts(name));
                // Context 1 is a storage class, which this server does not offer.
                scu.Proposed.Add(Tuple.Create(DicomUID.CTImageStorage, new[] { Implicit }));
                // Context 2 offers only a syntax looked up by UID that the engine does not
                // support, so the context is refused with that reason.
                scu.Proposed.Add(Tuple.Create(DicomUID.BasicColorPrintManagementMetaSOPClass, new[] { DicomTransferSyntax.Lookup("1.2.840.10008.1.2.4.50") }));
                // Context 3 offers all three syntaxes, with big endian listed first.
                scu.Proposed.Add(Tuple.Create(DicomUID.BasicColorPrintManagementMetaSOPClass, new[] { Big, Explicit, Implicit }));
                // Run blocks until the association has ended. Accepted is null if the server never
                // accepted, which the next assert catches.
                DcmAssociate a = Peer(() => scu.Run()).Accepted;
                Assert.NotNull(a);
                List<DcmPresContext> pcs = a.PresentationContexts;
                Assert.Equal(DcmPresContextResult.Accept, pcs[0].Result);
                Assert.Equal(Ts(name), pcs[0].TransferSyntaxes[0]);
                Assert.NotEqual(DcmPresContextResult.Accept, pcs[1].Result);
                Assert.Equal(DcmPresContextResult.RejectTransferSyntaxesNotSupported, pcs[2].Result);
                // of several, implicit VR little endian is chosen
                Assert.Equal(Implicit, pcs[3].TransferSyntaxes[0]);
            }
            finally { Stop(ui); }
        }

        [Theory]
        [InlineData("Implicit")]
        [InlineData("Explicit")]
        [InlineData("Big")]
        public void EchoAndPrinterStatusAreAnswered(string name)
        {
            MainUI ui = Start();
            try
            {
                Scu scu = Meta(Ts(name));
                // Verification goes to index 0 so Echo uses the default Pc; the second step then
                // moves Pc to the meta class context for N-GET.
                scu.Proposed.Insert(0, Tuple.Create(DicomUID.VerificationSOPClass, new[] { Ts(name) }));
                scu.Steps.Enqueue(s => s.Echo());
                scu.Steps.Enqueue(s => { s.Pc = s.Accepted.PresentationContexts[1].ID; s.GetPrinter(); });
                Peer(() => scu.Run());
                Assert.Equal(new[] { "C-ECHO 0000", "N-GET 0000" }, scu.Answers);
                // Both the printer status and its info element must be NORMAL in the N-GET answer.
                Assert.Equal("NORMAL", scu.Data.GetCS(DicomTags.PrinterStatus).GetValue());
                Assert.Equal("NORMAL", scu.Data.GetCS(DicomTags.PrinterStatusInfo).GetValue());
            }
            finally { Stop(ui); }
        }

        /// <summary>
        /// A film of 2 columns and 3 rows; image boxes 1 and 2 are set with the image sequence and its
        /// item of undefined or defined length; the film holds both images, decoded in the byte order sent.
        /// </summary>
        [Theory]
        [InlineData("Implicit", true, true)]
        [InlineData("Implicit", false, false)]
        [InlineData("Implicit", true, false)]
        [InlineData("Implicit", false, true)]
        [InlineData("Explicit", true, true)]
        [InlineData("Explicit", false, false)]
        [InlineData("Big", true, true)]
        [InlineData("Big", false, false)]
        [InlineData("Big", true, false)]
        public void ImageBoxSequencesOfUndefinedAndDefinedLength(string name, bool undefinedSequence, bool undefinedItem)
        {
            MainUI ui = Start();
            try
            {
                Scu scu = Meta(Ts(name));
                // Session, then film box, then two image boxes, then deletion: each step is sent
                // only after the previous answer arrives.
                scu.Steps.Enqueue(s => s.CreateSession());
                scu.Steps.Enqueue(s => s.CreateFilmBox("STANDARD\\2,3"));
                scu.Steps.Enqueue(s => s.SetImageBox(0, undefinedSequence, undefinedItem));
                scu.Steps.Enqueue(s => s.SetImageBox(1, undefinedSequence, undefinedItem));
                scu.Steps.Enqueue(s => s.DeleteFilmBox());
                Peer(() => scu.Run());
                // Five answers, all with status 0000, in the order the steps were sent.
                Assert.Equal(new[] { "N-CREATE 0000", "N-CREATE 0000", "N-SET 0000", "N-SET 0000", "N-DELETE 0000" }, scu.Answers);
                Assert.Equal(6, scu.Data.GetSQ(DicomTags.ReferencedImageBoxSequence).SequenceItems.Count);
                Assert.Equal("STANDARD\\2,3", scu.Data.GetST(DicomTags.ImageDisplayFormat).GetValue());
                // The film stays in the table after the film box is deleted, so its images can
                // still be read here.
                Paper film = rt.films.Values.Single();
                Assert.Equal(2, film.col);
                Assert.Equal(3, film.row);
                Assert.Equal(2, film.getImgCount());
                // Second image box; every pixel row reads the same, so row 1 stands for the whole
                // image.
                Bitmap img = Image(film, 1);
                Assert.Equal(new Size(4, 2), img.Size);
                // 256 gives 15 and 4095 gives 254 for every row of InlineData, whichever length
                // encoding and byte order were used.
                Assert.Equal(new[] { 15, 15, 254, 254 }, Enumerable.Range(0, 4).Select(x => (int)img.GetPixel(x, 1).R));
            }
            finally { Stop(ui); }
        }

        /// <summary>
        /// Reads the film's private images field by reflection and casts entry n to Bitmap; n
        /// counts from 0.
        /// </summary>
        static Bitmap Image(Paper film, int n) =>
            (Bitmap)((IList<Image>)typeof(Paper).GetField("images", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(film))[n];

        /// <summary>MONOCHROME1 and polarity REVERSE each invert the image; both together cancel out.</summary>
        [Theory]
        [InlineData("MONOCHROME2", "NORMAL", false)]
        [InlineData("MONOCHROME1", "NORMAL", true)]
        [InlineData("MONOCHROME2", "REVERSE", true)]
        [InlineData("MONOCHROME1", "REVERSE", false)]
        public void Monochrome1AndReversePolarityInvertTheImage(string photometric, string polarity, bool inverted)
        {
            MainUI ui = Start();
            try
            {
                Scu scu = Meta(Implicit);
                scu.Steps.Enqueue(s => s.CreateSession());
                scu.Steps.Enqueue(s => s.CreateFilmBox("STANDARD\\1,1"));
                scu.Steps.Enqueue(s => s.SetImageBox(0, true, true, photometric, polarity));
                Peer(() => scu.Run());
                Assert.Equal(new[] { "N-CREATE 0000", "N-CREATE 0000", "N-SET 0000" }, scu.Answers);
                // Pixel (0,0) holds 256, which is 15 when not inverted. An inverted value must
                // fall between 238 and 242, around 255 minus 15.
                Assert.InRange(Image(rt.films.Values.Single(), 0).GetPixel(0, 0).R, inverted ? 238 : 15, inverted ? 242 : 15);
            }
            finally { Stop(ui); }
        }

        /// <summary>Under the color meta class the film box refers to color image boxes, and an RGB image box is read as three samples.</summary>
        [Fact]
        public void ColorImageBoxIsReadAsRgb()
        {
            MainUI ui = Start();
            try
            {
                var scu = new Scu();
                // The color meta class only, with explicit VR little endian as the one syntax.
                scu.Proposed.Add(Tuple.Create(DicomUID.BasicColorPrintManagementMetaSOPClass, new[] { Explicit }));
                scu.Steps.Enqueue(s => s.CreateSession());
                scu.Steps.Enqueue(s => s.CreateFilmBox("STANDARD\\1,1"));
                scu.Steps.Enqueue(s => s.SetColorBox(0));
                Peer(() => scu.Run());
                Assert.Equal(new[] { "N-CREATE 0000", "N-CREATE 0000", "N-SET 0000" }, scu.Answers);
                // The server's film box answer must refer to the color image box class, not the
                // grayscale one.
                Assert.Equal(DicomUID.BasicColorImageBoxSOPClass.UID, scu.Data.GetSQ(DicomTags.ReferencedImageBoxSequence)
                    .SequenceItems[0].Dataset.GetUI(DicomTags.ReferencedSOPClassUID).GetValue());
                Assert.Equal(DicomUID.BasicColorImageBoxSOPClass, scu.SetClass);
                Paper film = rt.films.Values.Single();
                Assert.True(film.colorSource);
                // Colors are compared as ARGB integers, so any change in channel order or alpha
                // fails here.
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), Image(film, 0).GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), Image(film, 0).GetPixel(1, 0).ToArgb());
            }
            finally { Stop(ui); }
        }

        /// <summary>An element encoded by DataElement and decoded by the engine's reader gives its value back, and the toolkit reads the same bytes alike.</summary>
        [Theory]
        [InlineData(0x00280010u, "512")]               // US
        [InlineData(0x00000000u, "70000")]             // UL (group length)
        [InlineData(0x20100010u, "STANDARD\\2,3")]     // ST
        [InlineData(0x20200020u, "REVERSE")]           // CS
        [InlineData(0x00081155u, "1.2.840.10008.5")]   // UI
        [InlineData(0x20000010u, "12")]                // IS
        [InlineData(0x20100376u, "1.5")]               // DS
        [InlineData(0x21100030u, "PRINTER")]           // LO
        [InlineData(0x21000040u, "20240101")]          // DA
        public void ElementRoundTrips(uint tag, string value)
        {
            // Four encodings; the engine must read back each value in all of them.
            foreach (bool explicitVR in new[] { false, true })
                foreach (var order in new[] { WrappedStream.byteOrder.littleEdition, WrappedStream.byteOrder.bigEdition })
                {
                    // bytOrder and explicitVR are set before tag and value, so setValue and serial
                    // work in that encoding.
                    var e = new DataElement { explicitVR = explicitVR, bytOrder = order };
                    e.tag = tag;
                    e.setValue(value);
                    byte[] bytes = e.serial();
                    // getSerialLen must predict exactly the number of bytes serial writes.
                    Assert.Equal(e.getSerialLen(), bytes.Length);
                    // The decoded set must hold exactly this one element, keyed by its tag.
                    DataElement back = Decode(bytes, explicitVR, order).Single().Value;
                    Assert.Equal(tag, back.tag);
                    // In implicit VR the header carries no VR, so the reader must derive it from
                    // the tag and match what the writer chose.
                    Assert.Equal(e.VR, back.VR);
                    Assert.Equal(value, back.showValue());
                    if (!explicitVR && order == WrappedStream.byteOrder.bigEdition) continue; // no such transfer syntax
                    // Maps the three remaining encodings to the toolkit syntax that reads the same
                    // bytes.
                    var ts = !explicitVR ? Implicit : order == WrappedStream.byteOrder.littleEdition ? Explicit : Big;
                    // The toolkit decodes the engine's bytes independently and must give the same
                    // value string.
                    Assert.Equal(value, ((DcmElement)DcmDataset.Decode(bytes, ts).Elements.Single()).GetValueString());
                }
        }

        /// <summary>The binary VRs without a dictionary tag, in explicit VR (whose header names the VR), both byte orders.</summary>
        [Theory]
        [InlineData(VRs.SS, "-1234")]
        [InlineData(VRs.SL, "-123456")]
        [InlineData(VRs.FL, "1.5")]
        [InlineData(VRs.FD, "-2.25")]
        public void BinaryElementRoundTrips(ushort vr, string value)
        {
            foreach (var order in new[] { WrappedStream.byteOrder.littleEdition, WrappedStream.byteOrder.bigEdition })
            {
                var e = new DataElement { explicitVR = true, bytOrder = order };
                // 0x0009 is an odd group, so the element is private and its VR and length cannot
                // come from the dictionary.
                e.tag = 0x00091010;
                // VR and length are set by hand before setValue, since the tag gives neither.
                e.VR = vr;
                e.len = VRs.getLen(vr);
                e.setValue(value);
                // Only explicit VR is tried, because in implicit VR the header would not carry the
                // VR the reader needs.
                DataElement back = Decode(e.serial(), true, order).Single().Value;
                Assert.Equal(vr, back.VR);
                Assert.Equal(value, back.showValue());
            }
        }

        /// <summary>A sequence of undefined length with one item, as the film box answer carries, is read back by the engine and by the toolkit.</summary>
        [Fact]
        public void SequenceRoundTrips()
        {
            foreach (bool explicitVR in new[] { false, true })
                foreach (var order in new[] { WrappedStream.byteOrder.littleEdition, WrappedStream.byteOrder.bigEdition })
                {
                    var uid = new DataElement { explicitVR = explicitVR, bytOrder = order };
                    // The UID element sits inside an item, and the item inside the sequence:
                    // sequence, then item, then UID.
                    uid.tag = 0x00081155;
                    uid.setValue("1.2.3");
                    var item = new DataElement { explicitVR = explicitVR, bytOrder = order, haveItems = true, items = new List<DataElement> { uid } };
                    // 0xfffee000 is the item tag; haveItems makes serial write the nested elements
                    // inside it.
                    item.tag = 0xfffee000;
                    var seq = new DataElement { explicitVR = explicitVR, bytOrder = order, haveItems = true, items = new List<DataElement> { item } };
                    seq.tag = 0x20100510;
                    byte[] bytes = seq.serial();
                    // The predicted length must cover the nested item and element as well.
                    Assert.Equal(seq.getSerialLen(), bytes.Length);
                    // Looked up by the sequence's tag, then through its first item to the UID
                    // element.
                    DataElement back = Decode(bytes, explicitVR, order)[0x20100510];
                    Assert.Equal("1.2.3", back.items[0].items[0].showValue());
                    if (!explicitVR && order == WrappedStream.byteOrder.bigEdition) continue;
                    var ts = !explicitVR ? Implicit : order == WrappedStream.byteOrder.littleEdition ? Explicit : Big;
                    // The toolkit must find the same UID at the same place within the sequence.
                    Assert.Equal("1.2.3", DcmDataset.Decode(bytes, ts).GetSQ(DicomTags.ReferencedImageBoxSequence)
                        .SequenceItems[0].Dataset.GetUI(DicomTags.ReferencedSOPInstanceUID).GetValue());
                }
        }

        /// <summary>Clients that connect and reset at once do not stop the listener: an echo after them is answered.</summary>
        [Fact]
        public void ClientsLeavingAtOnceLeaveTheListenerRunning()
        {
            MainUI ui = Start();
            try
            {
                // A zero linger time makes closing the client reset the connection instead of
                // closing it in order; twenty such clients connect and leave at once.
                for (int i = 0; i < 20; i++)
                    using (var c = new TcpClient { LingerState = new LingerOption(true, 0) }) c.Connect("127.0.0.1", Port);
                // The server must still accept and answer a normal echo after the resets.
                string echo = Peer(() => PrintPeer.Run("echoscu", "-v -ta 10 -aec NEWSCP localhost " + Port, "/tmp"));
                Assert.Contains("Received Echo Response (Success)", echo);
            }
            finally { Stop(ui); }
        }

        /// <summary>dump on a network stream with a byte order waits for all n bytes when they come in two parts.</summary>
        [Fact]
        public void DumpReadsAllBytesSentInParts()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var peer = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
            using (TcpClient server = listener.AcceptTcpClient())
            {
                // dump blocks until its bytes arrive, so it runs on a task while this thread
                // writes.
                var dump = Task.Run(() => new WrappedStream(server.GetStream(), WrappedStream.byteOrder.littleEdition).dump(6));
                peer.GetStream().Write(new byte[] { 1, 2, 3 }, 0, 3);
                // The pause lets the first three bytes be read on their own before the rest is
                // sent.
                Thread.Sleep(300);
                peer.GetStream().Write(new byte[] { 4, 5, 6 }, 0, 3);
                // Result waits for the task; all six bytes must come back in order in one array.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, dump.Result);
            }
            listener.Stop();
        }

        /// <summary>A tag written by writeTag is read back by readTag in either byte order; little endian puts 08 00 16 00.</summary>
        [Fact]
        public void TagWrittenIsReadBack()
        {
            foreach (var order in new[] { WrappedStream.byteOrder.littleEdition, WrappedStream.byteOrder.bigEdition })
            {
                var ms = new MemoryStream();
                // Writes group 0x0008, then element 0x0016.
                new WrappedStream(ms, order).writeTag(0x00080016);
                // Only the little endian bytes are checked; big endian is only round-tripped.
                if (order == WrappedStream.byteOrder.littleEdition) Assert.Equal(new byte[] { 8, 0, 0x16, 0 }, ms.ToArray());
                // Rewinds the same stream so a fresh WrappedStream reads the tag just written.
                ms.Position = 0;
                Assert.Equal(0x00080016u, new WrappedStream(ms, order).readTag());
            }
        }

        /// <summary>The engine's data set reader in the given encoding.</summary>
        static IDictionary<uint, DataElement> Decode(byte[] bytes, bool explicitVR, WrappedStream.byteOrder order)
        {
            // pdvDecoding reads in the handler's encoding, so reflection sets its private
            // ExplicitVR and bytOrder fields first. The result is keyed by tag.
            var h = new DicomHandler("test");
            typeof(DicomHandler).GetField("ExplicitVR", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(h, explicitVR);
            typeof(DicomHandler).GetField("bytOrder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(h, order);
            return h.pdvDecoding(new MemoryStream(bytes));
        }
    }
}
