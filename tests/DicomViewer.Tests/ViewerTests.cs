/*
 * Builds test inputs, runs them through ImgProcessor, DcmViewerRuntime and the print clients, and
 * checks the visible results. Image tests write a text dump plus raw pixels, turn them into a
 * DICOM file with the external dump2dcm tool, and sample the rendered bitmap on a 16-pixel grid.
 * Network tests talk either to a dcmprscp process shared through a class fixture or to an
 * in-process DcmServer. DcmViewerRuntime's static fields (currentImg, currentFileName, joblist,
 * printPanel) are shared by all tests, which is why the assembly attribute turns off parallel test
 * runs.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Dicom.Data;
using Dicom.Network;
using Dicom.Network.Client;
using Dicom.Network.Server;
using DicomViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DicomViewer.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own temporary folder and
    /// Dispose deletes it and everything written there afterwards.
    /// </summary>
    public class ViewerTests : IDisposable
    {
        readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dvtest-" + Guid.NewGuid())).FullName;

        public void Dispose() => Directory.Delete(Dir, true);

        /// <summary>
        /// Runs a tool in the test folder and waits for it, failing the test on any nonzero exit
        /// code so that a failed conversion is not mistaken for a viewer fault.
        /// </summary>
        void Run(string exe, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, WorkingDirectory = Dir });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        // A 256x256 file made by dcmtk's dump2dcm: 16-bit MONOCHROME2 (x*16, window 2048/4096 unless given), 8-bit, or RGB (R = x, G = y).
        string MakeDcm(string kind, string center = "2048", string width = "4096")
        {
            string f = Path.Combine(Dir, kind + ".dcm");
            // Pixel i sits at x = i % 256 and y = i / 256, row by row; mono16 stores x*16 (at most
            // 4080) as two-byte samples, and rgb interleaves R, G, B per pixel, which matches the
            // planar configuration 0 written below.
            byte[] raw = kind == "mono16" ? Enumerable.Range(0, 65536).SelectMany(i => BitConverter.GetBytes((ushort)(i % 256 * 16))).ToArray()
                : kind == "mono8" ? Enumerable.Range(0, 65536).Select(i => (byte)(i % 256)).ToArray()
                : Enumerable.Range(0, 65536).SelectMany(i => new[] { (byte)(i % 256), (byte)(i / 256), (byte)0 }).ToArray();
            File.WriteAllBytes(f + ".raw", raw);
            int bits = kind == "mono16" ? 16 : 8, spp = kind == "rgb" ? 3 : 1;
            // Bits stored equals bits allocated with the high bit one lower and pixel
            // representation 0 (unsigned); window center and width tags are written only for
            // 16-bit files, so 8-bit and RGB files carry no stored window.
            File.WriteAllText(f + ".txt", $"(0008,0016) UI =SecondaryCaptureImageStorage\n(0008,0018) UI [1.2.3.{bits}.{spp}]\n(0010,0020) LO [{kind}]\n" +
                $"(0028,0002) US {spp}\n(0028,0004) CS [{(spp == 3 ? "RGB" : "MONOCHROME2")}]\n" + (spp == 3 ? "(0028,0006) US 0\n" : "") +
                $"(0028,0010) US 256\n(0028,0011) US 256\n(0028,0100) US {bits}\n(0028,0101) US {bits}\n(0028,0102) US {bits - 1}\n(0028,0103) US 0\n" +
                (bits == 16 ? $"(0028,1050) DS [{center}]\n(0028,1051) DS [{width}]\n" : "") + $"(7fe0,0010) {(bits == 16 ? "OW" : "OB")} ={f}.raw\n");
            Run("dump2dcm", $"-g +te {f}.txt {f}");
            return f;
        }

        // Share of sampled pixels that pass; the random watermark covers a few of them.
        static double Share(Image img, Func<Color, int, int, bool> ok)
        {
            // The grid starts at 3 and steps 16, so a 256x256 image yields 16x16 = 256 samples;
            // the predicate gets the sample's x and y to compare against the generated ramp.
            Bitmap b = (Bitmap)img; int n = 0, good = 0;
            for (int y = 3; y < b.Height; y += 16) for (int x = 3; x < b.Width; x += 16) { n++; if (ok(b.GetPixel(x, y), x, y)) good++; }
            return (double)good / n;
        }

        static ImgProcessor Open(string file)
        {
            // readAndShow is always called before getImg in these tests; the throwaway TextBox
            // only receives the tag dump.
            ImgProcessor p = new ImgProcessor(file);
            p.readAndShow(new TextBox());
            Assert.True(p.getImg());
            return p;
        }

        [Theory]
        [InlineData("mono16")]
        [InlineData("mono8")]
        [InlineData("rgb")]
        public void OpensDicomFileWithImageAndTags(string kind)
        {
            string f = MakeDcm(kind);
            ImgProcessor p = new ImgProcessor(f);
            TextBox tb = new TextBox { Multiline = true };
            p.readAndShow(tb);
            Assert.Contains(kind, tb.Text);
            Assert.True(p.getImg());
            Assert.Equal(new Size(256, 256), p.gdiImg.Size);
            // Rendering also publishes the image and file name through DcmViewerRuntime's static
            // fields, which the print tests rely on.
            Assert.Same(p.gdiImg, DcmViewerRuntime.currentImg);
            Assert.Equal(f, DcmViewerRuntime.currentFileName);
            // For mono16 the window 2048/4096 spans 0..4096, so gray is about x*16*255/4096; at x
            // = 200 that is 3200*255/4096 = 199. The tolerance of 1 absorbs rounding, and mono8
            // must come out as gray with R about x and G equal to R.
            Func<Color, int, int, bool> expect = kind == "rgb" ? (c, x, y) => c.R == x && c.G == y && c.B == 0
                : kind == "mono8" ? (c, x, y) => Math.Abs(c.R - x) <= 1 && c.G == c.R
                : (Func<Color, int, int, bool>)((c, x, y) => Math.Abs(c.R - x * 16 * 255 / 4096) <= 1);
            Assert.True(Share(p.gdiImg, expect) > 0.9);
        }

        [Fact]
        public void OpensPngFile()
        {
            string f = Path.Combine(Dir, "pic.png");
            // A plain bitmap goes through the same Open path, so non-DICOM files must load and
            // keep their size.
            using (Bitmap b = new Bitmap(200, 150)) b.Save(f, ImageFormat.Png);
            ImgProcessor p = Open(f);
            Assert.Equal(new Size(200, 150), p.gdiImg.Size);
        }

        [Fact]
        public void NewWindowRerendersImage()
        {
            ImgProcessor p = Open(MakeDcm("mono16"));
            Assert.Equal(2048, p.windowCenter);
            Assert.Equal(4096, p.windowWidth);
            // Changing the window and calling getImg again must redraw with the new values: center
            // 1000 and width 500 give edges 750 and 1250, so x = 60 (960) maps to 210*255/500 =
            // 107.
            p.windowCenter = 1000; p.windowWidth = 500;
            p.getImg();
            // x*16 below 750 is black, above 1250 white.
            Assert.True(Share(p.gdiImg, (c, x, y) => Math.Abs(c.R - Math.Max(0, Math.Min(255, (x * 16 - 750) * 255 / 500))) <= 1) > 0.9);
        }

        [Fact]
        public void StoredWindowWithAFractionIsUsed()
        {
            ImgProcessor p = Open(MakeDcm("mono16", "1000.5", "500.5"));
            // Stored values 1000.5 and 500.5 must be read as decimals; the expected mapping is the
            // one for 1000/500, since the half-unit difference stays within one gray level.
            Assert.True(Share(p.gdiImg, (c, x, y) => Math.Abs(c.R - Math.Max(0, Math.Min(255, (x * 16 - 750) * 255 / 500))) <= 1) > 0.9);
        }

        [Theory]
        [InlineData(".png")]
        [InlineData(".jpg")]
        [InlineData(".bmp")]
        public void SaveAsWritesReadableFile(string ext)
        {
            ImgProcessor p = Open(MakeDcm("mono8"));
            string f = Path.Combine(Dir, "saved" + ext);
            p.saveAs(f);
            using (Image back = Image.FromFile(f))
            {
                Assert.Equal(new Size(256, 256), back.Size);
                // saveAs must pick the encoder from the extension, which is checked through the
                // reloaded file's RawFormat, not just its size.
                Assert.Equal(ext == ".png" ? ImageFormat.Png : ext == ".jpg" ? ImageFormat.Jpeg : ImageFormat.Bmp, back.RawFormat);
            }
        }

        // Pixel conversion: samples of one row, as read from the file, to gray levels.
        [Theory]
        [InlineData(16, 11, false, 0f, 0f, new int[] { 0, 4095, 0xF800 }, new int[] { 0, 255, 127 })]   // auto range; bits above the high bit dropped
        [InlineData(16, 11, false, 0f, 0f, new int[] { 2048, 0, 4095 }, new int[] { 127, 0, 255 })]     // auto range of the whole image, not of the pixels read so far
        [InlineData(16, 15, false, 0f, 0f, new int[] { 0, 65535, 32768 }, new int[] { 0, 255, 127 })]   // 16-bit unsigned: 32768 and up are bright
        [InlineData(16, 11, true, 0f, 2f, new int[] { 0x0FFF, 0x0001, 0 }, new int[] { 0, 255, 127 })]  // 12-bit signed: 0xFFF is -1
        [InlineData(16, 15, true, 0f, 2000f, new int[] { 0xFC18, 1000, 0 }, new int[] { 0, 255, 127 })] // -1000 .. 1000
        [InlineData(8, 7, false, 100f, 200f, new int[] { 0, 200, 100 }, new int[] { 0, 255, 127 })]
        [InlineData(8, 7, true, 0f, 2f, new int[] { 0xFF, 0x01, 0 }, new int[] { 0, 255, 127 })]       // 0xFF is -1
        public void ConvertTo8_GrayLevels(int bits, int hibit, bool signed, float center, float width, int[] samples, int[] gray)
        {
            // 16-bit samples are written as two-byte little-endian values as BitConverter gives
            // them on the usual little-endian machines; 8-bit samples as single bytes. Center 0
            // with width 0 asks for the automatic range, and with hibit 11 the sample 0xF800 keeps
            // only 0x800 = 2048, giving 127 in a 0..4095 range.
            byte[] raw = samples.SelectMany(s => bits == 16 ? BitConverter.GetBytes((ushort)s) : new[] { (byte)s }).ToArray();
            // The constructor's file name is never read here, since only convertTo8 is called; the
            // last two arguments are the row length and a single row.
            Bitmap b = new ImgProcessor("none").convertTo8(new BinaryReader(new MemoryStream(raw)), 1, true, signed, (short)hibit, bits, 1, 0, center, width, samples.Length, 1);
            Assert.Equal(gray, Enumerable.Range(0, samples.Length).Select(i => (int)b.GetPixel(i, 0).R).ToArray());
        }

        [Fact]
        public void ConvertTo8_RescaleBeforeWindow()
        {
            // 100 * 2 - 100 = 100, the window center.
            Bitmap b = new ImgProcessor("none").convertTo8(new BinaryReader(new MemoryStream(BitConverter.GetBytes((ushort)100))), 1, true, false, 15, 16, 2, -100, 100, 2, 1, 1);
            Assert.Equal(127, b.GetPixel(0, 0).R);
            // 40000 + 1000 = 41000, past a signed short.
            b = new ImgProcessor("none").convertTo8(new BinaryReader(new MemoryStream(BitConverter.GetBytes((ushort)40000))), 1, true, false, 15, 16, 1, 1000, 41000, 2, 1, 1);
            Assert.Equal(127, b.GetPixel(0, 0).R);
        }

        [Fact]
        public void JobList_AddOnceRemoveAndPanelFollows()
        {
            Guid a = Guid.NewGuid();
            // A second add with the same id keeps the first file name, and sub removes the id
            // whatever name is passed; these calls run while printPanel may still be null.
            DcmViewerRuntime.setJoblist(a, "a.dcm", "add");
            DcmViewerRuntime.setJoblist(a, "again.dcm", "add");
            Assert.Equal("a.dcm", DcmViewerRuntime.joblist[a]);
            DcmViewerRuntime.setJoblist(a, "", "sub");
            Assert.False(DcmViewerRuntime.joblist.ContainsKey(a));

            PrintPanel panel = new PrintPanel();
            // The list is found by control name, searching child controls as well, so renaming the
            // ListBox in PrintPanel breaks this test.
            ListBox list = (ListBox)panel.Controls.Find("messages", true)[0];
            DcmViewerRuntime.printPanel = panel;
            try
            {
                Guid[] ids = Enumerable.Range(0, 16).Select(i => Guid.NewGuid()).ToArray();
                // With 16 jobs the panel keeps only the newest 15, so index 14 holds "job15" and
                // "job0" has been dropped.
                for (int i = 0; i < 16; i++) DcmViewerRuntime.setJoblist(ids[i], "job" + i, "add");
                // The list shows the last 15 jobs.
                Assert.Equal(15, list.Items.Count);
                Assert.Equal("job15", list.Items[14]);
                foreach (Guid id in ids) DcmViewerRuntime.setJoblist(id, "", "sub");
                Assert.Empty(list.Items);
            }
            finally { DcmViewerRuntime.printPanel = null; }
        }
    }

    /// <summary>DCMTK's print SCP (grayscale print, verification) on a free port, for the tests that talk to a server.</summary>
    public class PrintScp : IDisposable
    {
        /// <summary>
        /// Port and Dir are fixed in the constructor; the folder is named by the port, and the
        /// config below points the spool, database and LUT folders inside it.
        /// </summary>
        public readonly int Port;
        public readonly string Dir;
        readonly Process scp;

        public PrintScp()
        {
            Port = FreePort();
            Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dvscp-" + Port)).FullName;
            foreach (string d in new[] { "spool", "database", "lut" }) Directory.CreateDirectory(Path.Combine(Dir, d));
            // The AE title IHEFULL written here is the one PrintJobListedThenRemoved sends as
            // Aet_remote.
            File.WriteAllText(Path.Combine(Dir, "print.cfg"), "[[GENERAL]]\n[PRINT]\nDirectory = spool\n[DATABASE]\nDirectory = database\n[LUT]\nDirectory = lut\n[[COMMUNICATION]]\n" +
                $"[LOCALSCP]\nAetitle = IHEFULL\nHostname = localhost\nPort = {Port}\nType = LOCALPRINTER\nDisplayFormat = 1,1\nFilmSizeID = 8INX10IN\nMagnificationType = NONE\nMaxDensity = 320\nMinDensity = 20\nMaxPDU = 32768\n");
            scp = Process.Start(new ProcessStartInfo("dcmprscp", "-c print.cfg -p LOCALSCP") { UseShellExecute = false, WorkingDirectory = Dir, RedirectStandardOutput = true, RedirectStandardError = true });
            // Output and error are redirected and drained asynchronously with empty handlers so
            // that full pipe buffers cannot block the server.
            scp.OutputDataReceived += (s, e) => { }; scp.ErrorDataReceived += (s, e) => { };
            scp.BeginOutputReadLine(); scp.BeginErrorReadLine();
            // Polls up to 50 times at 100 ms, about 5 seconds, until the port accepts a
            // connection; if it never does, the constructor still returns and the tests fail at
            // connect.
            for (int i = 0; i < 50; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; } catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Kills the server process and waits for it to exit before deleting its folder.
        /// </summary>
        public void Dispose() { scp.Kill(); scp.WaitForExit(); Directory.Delete(Dir, true); }

        /// <summary>A port that nothing listens on now.</summary>
        public static int FreePort()
        {
            // Binding port 0 lets the system pick a free port, which is read back and released at
            // once so the caller can use it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0); l.Start(); int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
            return port;
        }
    }

    /// <summary>
    /// As a class fixture, one PrintScp process serves all tests in this class and is disposed
    /// after the last one.
    /// </summary>
    public class NetworkTests : IClassFixture<PrintScp>
    {
        readonly PrintScp scp;
        public NetworkTests(PrintScp scp) { this.scp = scp; }

        // As PrintPanel's echo button: success when the server answers, Wait false when nothing listens.
        [Fact]
        public void EchoAnsweredByServer()
        {
            DcmStatus got = null;
            CEchoClient client = new CEchoClient();
            // The callback stores the status so that it can be checked after Wait returns.
            client.OnCEchoResponse = (pcid, msgid, status) => got = status;
            client.Connect("127.0.0.1", scp.Port, DcmSocketType.TCP);
            Assert.True(client.Wait());
            Assert.Equal(DcmStatus.Success, got);
        }

        [Fact]
        public void EchoToClosedPortFails()
        {
            int port = PrintScp.FreePort();
            DcmStatus got = null;
            CEchoClient client = new CEchoClient();
            client.OnCEchoResponse = (pcid, msgid, status) => got = status;
            client.Connect("127.0.0.1", port, DcmSocketType.TCP);
            // Nothing listens on a freshly freed port, so Wait returns false and the callback
            // never runs, leaving got null.
            Assert.False(client.Wait());
            Assert.Null(got);
        }

        // As PrintPanel's print button: the job is listed, then removed when the connection ends.
        [Fact]
        public void PrintJobListedThenRemoved()
        {
            // The print client takes its image from DcmViewerRuntime.currentImg, so it has to be
            // set before Connect.
            DcmViewerRuntime.currentImg = new Bitmap(64, 48);
            PrintScuClient client = new PrintScuClient { Aet_remote = "IHEFULL", jobId = Guid.NewGuid() };
            DcmViewerRuntime.setJoblist(client.jobId, "film.dcm", "add");
            Assert.True(DcmViewerRuntime.joblist.ContainsKey(client.jobId));
            client.Connect("127.0.0.1", scp.Port, DcmSocketType.TCP);
            // The job is removed only when the connection ends, so this polls up to 100 times at
            // 100 ms, about 10 seconds, instead of checking once.
            for (int i = 0; i < 100 && DcmViewerRuntime.joblist.ContainsKey(client.jobId); i++) Thread.Sleep(100);
            Assert.False(DcmViewerRuntime.joblist.ContainsKey(client.jobId));
        }

        /// <summary>A color print SCP that names the film box's image box by a UID of its own, as a printer may, and keeps the N-SET's instance.</summary>
        public class ImageBoxScp : DcmServiceBase
        {
            /// <summary>
            /// These fields are static so that the test can read them after the exchange, outside
            /// the service instance.
            /// </summary>
            public static string Named, SetTo;
            protected override void OnReceiveAssociateRequest(DcmAssociate a)
            {
                // Accepts every proposed presentation context, so the client can send whatever
                // services it asks for.
                foreach (DcmPresContext pc in a.PresentationContexts) pc.Result = DcmPresContextResult.Accept;
                SendAssociateAccept(a);
            }
            protected override void OnReceiveNCreateRequest(byte pc, ushort id, DicomUID cls, DicomUID inst, DcmDataset ds)
            {
                DcmDataset reply = new DcmDataset();
                // Only a film box creation gets a reply dataset with content: one
                // ReferencedImageBoxSequence item whose UID is the request's instance UID plus
                // ".1". Other N-CREATEs answer success with an empty dataset.
                if (cls == DicomUID.BasicFilmBoxSOPClass)
                {
                    DcmItemSequence seq = new DcmItemSequence(DicomTags.ReferencedImageBoxSequence);
                    DcmItemSequenceItem item = new DcmItemSequenceItem();
                    item.Dataset.AddElementWithValue(DicomTags.ReferencedSOPInstanceUID, Named = inst.UID + ".1");
                    seq.AddSequenceItem(item);
                    reply.AddItem(seq);
                }
                SendNCreateResponse(pc, id, cls, inst, reply, DcmStatus.Success);
            }
            /// <summary>
            /// Records which instance the client's N-SET targets; the test expects it to equal
            /// Named.
            /// </summary>
            protected override void OnReceiveNSetRequest(byte pc, ushort id, DicomUID cls, DicomUID inst, DcmDataset ds) { SetTo = inst.UID; SendNSetResponse(pc, id, cls, inst, null, DcmStatus.Success); }
            protected override void OnReceiveNActionRequest(byte pc, ushort id, DicomUID cls, DicomUID inst, ushort action, DcmDataset ds) => SendNActionResponse(pc, id, cls, inst, action, null, DcmStatus.Success);
            protected override void OnReceiveNDeleteRequest(byte pc, ushort id, DicomUID cls, DicomUID inst) => SendNDeleteResponse(pc, id, cls, inst, DcmStatus.Success);
        }

        // The image goes to the image box that the film box reply names.
        [Fact]
        public void PrintSetsTheImageBoxNamedInTheFilmBoxReply()
        {
            // This test runs its own in-process server on a free port instead of the shared
            // dcmprscp fixture, so the reply can carry an image box UID that this test chooses.
            int port = PrintScp.FreePort();
            DcmServer<ImageBoxScp> server = new DcmServer<ImageBoxScp>();
            server.AddPort(port, DcmSocketType.TCP);
            server.Start();
            try
            {
                DcmViewerRuntime.currentImg = new Bitmap(64, 48);
                PrintScuClient client = new PrintScuClient { Aet_remote = "ANY", jobId = Guid.NewGuid() };
                client.Connect("127.0.0.1", port, DcmSocketType.TCP);
                Assert.True(client.Wait());
                // Equal values show that the client took the image box UID from the film box reply
                // instead of deriving one itself.
                Assert.Equal(ImageBoxScp.Named, ImageBoxScp.SetTo);
            }
            finally { server.Stop(); }
        }
    }
}
