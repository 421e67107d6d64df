/*
 * Runs print-management scenarios against a server started on the Innovation engine, with an
 * external print client driven through PrintPeer on the other side. Each test starts the server
 * and drives the client. It then checks the client's output, the films left in the runtime's
 * shared film table, or the PDFs written, and stops the server in finally. Port is filled by every
 * Start call and read by Print, so the server must be started before any peer call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewScp.Utility;
using Xunit;

namespace NewScp.Tests
{
    /// <summary>Print jobs over the Innovation engine, with DCMTK's print SCU as the peer.</summary>
    public class InnovationPrintTests
    {
        /// <summary>
        /// Set through Start's out parameter each time a server starts; Print and the echoscu and
        /// storescu calls read it afterwards.
        /// </summary>
        static int Port;
        /// <summary>
        /// Shared runtime singleton; its films table is what the tests inspect after a session, and
        /// cfg is its configuration, which the density test changes.
        /// </summary>
        static ScpRuntime rt = ScpRuntime.GetInstance();
        static Config cfg = rt.GetMyCfg();

        static MainUI Start() => PrintPeer.StartServer(Engine.Innovation, out Port);
        static void Stop(MainUI ui) => PrintPeer.StopServer(ui);
        static string Lines(MainUI ui) => PrintPeer.Lines(ui);
        static T Peer<T>(Func<T> peer) => PrintPeer.Peer(peer);

        /// <summary>
        /// Runs one print session through PrintPeer on Port with a columns by rows film. images and
        /// the two argument strings are handed on unchanged. The method returns whether the session
        /// succeeded, and gives the peer's output through output.
        /// </summary>
        static bool Print(int columns, int rows, out string output, int images = -1, string psprtArgs = "", string prscuArgs = "")
        {
            // An out parameter cannot be captured by a lambda, so the peer writes into the local o
            // and its value is copied to output after Peer returns.
            string o = null;
            bool ok = Peer(() => PrintPeer.Print(Port, columns, rows, out o, true, images, psprtArgs, prscuArgs));
            output = o;
            return ok;
        }

        [Fact]
        public void PrintJob_2x2GrayscaleFilmIsAnsweredAndPrinted()
        {
            MainUI ui = Start();
            try
            {
                // Taken before printing so that NewPdf only finds a PDF written by this job.
                DateTime since = DateTime.Now;
                Assert.True(Print(2, 2, out string output), Lines(ui) + output);
                Assert.Contains("N-ACTION RSP", output);
                Assert.Contains("N-DELETE RSP", output);
                // Once the job is printed and the film box deleted, the film is no longer in the
                // runtime's table.
                Assert.Empty(rt.films);
                Assert.NotNull(Peer(() => PrintPeer.NewPdf(since)));
            }
            finally { Stop(ui); }
        }

        [Fact]
        public void EchoAndPrinterStatusAreAnswered()
        {
            MainUI ui = Start();
            try
            {
                string echo = Peer(() => PrintPeer.Run("echoscu", "-v -aec NEWSCP localhost " + Port, "/tmp"));
                Assert.True(echo.Contains("Received Echo Response (Success)"), Lines(ui) + echo);
                // One image with the client argument --noprint; only the printer status in the
                // N-GET answer is checked.
                Assert.True(Print(1, 1, out string output, 1, "", "--noprint"), output);
                Assert.Contains("N-GET RSP", output);
                Assert.Contains("(2110,0010) CS [NORMAL]", output);
            }
            finally { Stop(ui); }
        }

        [Fact]
        public void DisplayFormatGivesColumnsAndRows()
        {
            MainUI ui = Start();
            try
            {
                Assert.True(Print(2, 3, out string output, 1, "", "--noprint"), output);
                // Single fails unless exactly one film is still held in the table after the
                // --noprint session.
                Paper film = rt.films.Values.Single();
                Assert.Equal(2, film.col);
                Assert.Equal(3, film.row);
            }
            finally { Stop(ui); }
        }

        [Theory]
        [InlineData("", "", Densitye.White, Densityb.Black)]
        [InlineData("Black", "White", Densitye.Black, Densityb.White)]
        public void DensityAutoFollowsTheFilmBoxElseTheSetting(string empty, string border, Densitye e, Densityb b)
        {
            MainUI ui = Start();
            try
            {
                // The first row leaves both settings empty, so the film takes the WHITE and BLACK
                // that the client sends in the film box. The second row sets them opposite to the
                // client's values, and the film takes the settings.
                cfg.@set("密度2", empty);
                cfg.@set("密度", border);
                Assert.True(Print(1, 1, out string output, 1, "--empty-image WHITE --border BLACK", "--noprint"), output);
                Paper film = rt.films.Values.Single();
                Assert.Equal(e, film.densitye);
                Assert.Equal(b, film.densityb);
            }
            finally { Stop(ui); }
        }

        [Fact]
        public void AFilmPrintsOnlyWhenAllItsImageBoxesAreSet()
        {
            MainUI ui = Start();
            try
            {
                // Three images on a 2x2 film: the N-ACTION is still answered, but the film stays
                // in the table holding 3 images.
                Assert.True(Print(2, 2, out string output, 3), output);
                Assert.Contains("N-ACTION RSP", output);
                Assert.Equal(3, rt.films.Values.Single().getImgCount());
            }
            finally { Stop(ui); }
        }

        [Fact]
        public void AFilmHeldBackIsWrittenWhereTheNextStartReadsIt()
        {
            MainUI ui = Start();
            try
            {
                // A 1x1 film with TimesOverModal set; after printGO, exactly one .pnc file is
                // expected under failnum.
                Paper film = new Paper(1, 1, 8, 10, false) { TimesOverModal = true };
                film.printGO(false, PrintType.Paper);
                string held = System.IO.Directory.GetFiles("failnum", "*.pnc").Single();
                ScpUtil.CheckLastThenPrint();
                // named once by the writer, once by the reader (the free licence keeps it for later)
                Assert.Equal(2, Lines(ui).Split('\n').Count(l => l.Contains(System.IO.Path.GetFileName(held))));
            }
            finally
            {
                Stop(ui);
                // failnum is removed with its contents so the held file does not reach the next
                // test's start.
                System.IO.Directory.Delete("failnum", true);
            }
        }

        [Fact]
        public void Unsigned16BitPixelsAbove32767StayBright()
        {
            // an image box's unsigned 16-bit samples, windowed over their full range
            byte[] raw = new[] { 0, 32767, 32768, 65535 }.SelectMany(v => BitConverter.GetBytes((ushort)v)).ToArray();
            // Each sample is packed as two bytes in machine byte order by BitConverter, and the
            // bitmap's first row is read back.
            var b = ScpUtil.convertTo8(0, new System.IO.BinaryReader(new System.IO.MemoryStream(raw)), 1, true, false, 15, 16, 16, 1, 0, 0, 0, 4, 1, out bool _);
            // 32768 gives the same 127 as 32767, and 65535 gives 254, so a set top bit is not
            // taken as a sign.
            Assert.Equal(new[] { 0, 127, 127, 254 }, Enumerable.Range(0, 4).Select(x => (int)b.GetPixel(x, 0).R).ToArray());
        }

        [Fact]
        public void AnUnacceptedAbstractSyntaxIsRejectedAtAssociation()
        {
            MainUI ui = Start();
            try
            {
                // MakeImage writes an image file into the temp directory; storescu proposes its
                // storage class, which the server does not accept.
                string image = PrintPeer.MakeImage(System.IO.Path.GetTempPath(), 0);
                string store = Peer(() => PrintPeer.Run("storescu", "-v -aec NEWSCP localhost " + Port + " " + image, "/tmp"));
                Assert.Contains("No Acceptable Presentation Contexts", store);
            }
            finally { Stop(ui); }
        }
    }
}
