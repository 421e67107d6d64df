using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NewScp.Utility;

namespace NewScp.Tests
{
    /// <summary>
    /// DCMTK's print SCU as the peer: dcmpsprt renders a stored print of grayscale test images,
    /// dcmprscu sends it to localhost:port (section TARGET of a temp copy of ../shared/dcmtk-print.cfg
    /// beside the checkout); and the server under test as Program starts it.
    /// </summary>
    public static class PrintPeer
    {
        public static string Config => Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../../shared/dcmtk-print.cfg"));
        public static string PdfDir => Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF");

        /// <summary>
        /// Sends one film of columns x rows boxes (STANDARD\columns,rows) filled with <paramref name="images"/>
        /// 64x64 8-bit MONOCHROME2 images (all boxes when -1). True when dcmprscu logged no error and
        /// every DIMSE response it received was Success; output holds dcmpsprt's and dcmprscu's log.
        /// </summary>
        public static bool Print(int port, int columns, int rows, out string output, bool implicitOnly = true,
                                 int images = -1, string psprtArgs = "", string prscuArgs = "")
        {
            string dir = Path.Combine(Path.GetTempPath(), "printpeer-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "spool", "database", "lut" }) Directory.CreateDirectory(Path.Combine(dir, sub));
            try
            {
                string cfg = File.ReadAllText(Config);
                int target = cfg.IndexOf("[TARGET]");
                string head = cfg.Substring(0, target), tail = cfg.Substring(target);
                tail = Regex.Replace(tail, @"(?m)^Port\s*=.*$", "Port = " + port);
                tail = Regex.Replace(tail, @"(?m)^DisplayFormat\s*=.*$", "DisplayFormat=" + columns + "," + rows);
                tail = Regex.Replace(tail, @"(?m)^ImplicitOnly\s*=.*$", "ImplicitOnly = " + (implicitOnly ? "true" : "false"));
                File.WriteAllText(Path.Combine(dir, "print.cfg"), head + tail);

                if (images < 0) images = columns * rows;
                string files = "";
                for (int n = 0; n < images; n++)
                {
                    MakeImage(dir, n);
                    files += " img" + n + ".dcm";
                }
                var log = new StringBuilder();
                Run("dcmpsprt", "-c print.cfg -p TARGET --layout " + columns + " " + rows + " " + psprtArgs + files, dir, log);
                string sp = Directory.GetFiles(Path.Combine(dir, "database"), "SP_*.dcm").FirstOrDefault();
                if (sp == null) { output = log.ToString(); return false; }
                string spool = Run("dcmprscu", "+d -c print.cfg -p TARGET " + prscuArgs + " database/" + Path.GetFileName(sp), dir, log);
                output = log.ToString();
                var lines = spool.Split('\n');
                int sent = lines.Count(l => l.Contains("OUTGOING DIMSE MESSAGE"));
                int answered = lines.Count(l => l.Contains("INCOMING DIMSE MESSAGE"));
                var statuses = lines.Where(l => l.Contains("DIMSE Status")).ToList();
                return sent > 0 && answered == sent && statuses.Count == answered
                    && statuses.All(l => l.Contains("0x0000: Success")) && !lines.Any(l => l.StartsWith("E:"));
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        /// <summary>Runs a program in dir and returns its stdout and stderr (also appended to log).</summary>
        public static string Run(string exe, string args, string dir, StringBuilder log = null, int timeoutMs = 60000)
        {
            var psi = new ProcessStartInfo(exe, args)
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (Process p = Process.Start(psi))
            {
                var outp = p.StandardOutput.ReadToEndAsync();
                var err = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(timeoutMs)) p.Kill();
                string text = outp.Result + err.Result;
                log?.AppendLine("$ " + exe + " " + args).Append(text);
                return text;
            }
        }

        /// <summary>The first PDF in ~/PDF written after <paramref name="since"/>, once CUPS-PDF has finished it; null after the timeout.</summary>
        public static string NewPdf(DateTime since, int timeoutMs = 60000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < timeoutMs)
            {
                if (Directory.Exists(PdfDir))
                {
                    FileInfo f = new DirectoryInfo(PdfDir).GetFiles("*.pdf")
                        .Where(x => x.LastWriteTime >= since.AddSeconds(-1)).OrderBy(x => x.LastWriteTime).FirstOrDefault();
                    if (f != null && f.Length > 0)
                    {
                        long size = f.Length;
                        Thread.Sleep(500);
                        f.Refresh();
                        if (f.Length == size) return f.FullName;
                    }
                }
                Thread.Sleep(250);
            }
            return null;
        }

        /// <summary>Writes dir/img{n}.dcm, a 64x64 8-bit MONOCHROME2 secondary capture, a ramp whose direction and sense differ by n; returns its path.</summary>
        public static string MakeImage(string dir, int n)
        {
            var pix = new byte[64 * 64];
            for (int y = 0; y < 64; y++)
                for (int x = 0; x < 64; x++)
                {
                    int v = ((n & 1) == 0 ? x : y) * 4;
                    pix[y * 64 + x] = (byte)((n & 2) == 0 ? v : 255 - v);
                }
            File.WriteAllBytes(Path.Combine(dir, "pix" + n + ".raw"), pix);
            File.WriteAllText(Path.Combine(dir, "img" + n + ".txt"),
                "(0008,0016) UI =SecondaryCaptureImageStorage\n(0008,0018) UI [1.2.826.0.1.3680043.2.1143.9." + n + "]\n" +
                "(0008,0060) CS [OT]\n(0010,0010) PN [Print^Peer]\n(0020,000d) UI [1.2.826.0.1.3680043.2.1143.9]\n" +
                "(0020,000e) UI [1.2.826.0.1.3680043.2.1143.9.1]\n(0028,0002) US 1\n(0028,0004) CS [MONOCHROME2]\n" +
                "(0028,0010) US 64\n(0028,0011) US 64\n(0028,0100) US 8\n(0028,0101) US 8\n(0028,0102) US 7\n(0028,0103) US 0\n" +
                "(7fe0,0010) OB =pix" + n + ".raw\n");
            Run("dump2dcm", "img" + n + ".txt img" + n + ".dcm", dir);
            return Path.Combine(dir, "img" + n + ".dcm");
        }

        /// <summary>A port never used before: under Mono the start-up port check also counts connections left in TIME_WAIT.</summary>
        public static int FreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>Acts on the first visible matching form once it is open (a modal one included).</summary>
        public static System.Windows.Forms.Timer When(Func<Form, bool> match, Action<Form> act)
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && match(x));
                if (f == null) return;
                t.Dispose();
                act(f);
            };
            t.Start();
            return t;
        }

        public static System.Windows.Forms.Timer When<T>(Action<T> act) where T : Form => When(f => f is T, f => act((T)f));

        /// <summary>The server as Program starts it with the given engine; the free licence's prompt is closed as a user would.</summary>
        public static MainUI StartServer(Engine engine, out int port)
        {
            port = FreePort();
            Config cfg = ScpRuntime.GetInstance().GetMyCfg();
            cfg.@set("打印机端口", port.ToString());
            cfg.engine = engine;
            MainUI ui = new MainUI(true);
            using (When<licenceTip>(d => d.close.PerformClick())) ui.Show();
            Application.DoEvents();
            ScpRuntime.GetInstance().InitialFilm();
            return ui;
        }

        public static void StopServer(MainUI ui)
        {
            Config cfg = ScpRuntime.GetInstance().GetMyCfg();
            ui.stop_ClickDelegate();
            // The Tradition listener thread logs its end to the window, so the window lives until then.
            var sw = Stopwatch.StartNew();
            while (cfg.engine == Engine.Tradition && !Lines(ui).EndsWith("监听进程结束") && sw.ElapsedMilliseconds < 5000) Application.DoEvents();
            ui.Dispose();
            ScpRuntime.GetInstance().InitialFilm();
            foreach (string key in new[] { "打印机端口", "引擎方式", "密度", "密度2" }) cfg.@set(key, "");
        }

        /// <summary>The window's list, to go with a failed assertion.</summary>
        public static string Lines(MainUI ui) =>
            string.Join("\n", ((ListBox)typeof(MainUI).GetField("messages", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ui)).Items.Cast<string>());

        /// <summary>Runs the peer off the UI thread and keeps the UI thread pumping, since the server logs to the window through Invoke.</summary>
        public static T Peer<T>(Func<T> peer)
        {
            Task<T> task = Task.Run(peer);
            var sw = Stopwatch.StartNew();
            while (!task.Wait(20))
            {
                Application.DoEvents();
                if (sw.ElapsedMilliseconds > 90000) throw new TimeoutException("peer");
            }
            return task.Result;
        }
    }
}
