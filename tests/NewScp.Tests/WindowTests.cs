/*
 * Drives MainUI and its dialogs through their real controls and checks the log list, the listening
 * port, the toolbar state and the stored settings. Every test shares the static runtime and
 * config, so the constructor and Dispose reset the settings and give each test its own port.
 * Private controls are reached by reflection on field names and clicked with PerformClick. Modal
 * dialogs are answered by handlers registered with When before the click that opens them. The last
 * tests call Logger and Config directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using NewScp.Utility;
using Utils;
using Xunit;
using static NewScp.Tests.PrintPeer;

// The tests share the program's config, its singleton runtime and the WinForms thread state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NewScp.Tests
{
    /// <summary>
    /// MainUI and its dialogs as a user drives them;
    /// modal dialogs are answered by a timer running in their own message loop.
    /// </summary>
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// Process-wide singletons: every test reads and writes this one runtime and its config.
        /// </summary>
        static ScpRuntime rt = ScpRuntime.GetInstance();
        static Config cfg = rt.GetMyCfg();
        /// <summary>
        /// Expected texts are read from the program's own resources, so the assertions follow
        /// whatever strings the assembly ships.
        /// </summary>
        static System.Resources.ResourceManager res = new System.Resources.ResourceManager("NewScp.Properties.Resources", typeof(MainUI).Assembly);
        static string R(string name) => res.GetString(name);

        /// <summary>Each test configures a port no one uses (other servers may hold the default 1004).</summary>
        int Port = FreePort();
        MainUI ui;

        /// <summary>
        /// Settings are cleared first, so the port set next is the only non-default value MainUI
        /// starts with.
        /// </summary>
        public WindowTests()
        {
            ResetConfig();
            cfg.port = Port;
        }

        public void Dispose()
        {
            // The service is stopped before the window is disposed, and the config is reset last,
            // so the next test starts from defaults.
            ui?.stop_ClickDelegate();
            // Server threads log the probes' connections through the window: let them finish first.
            for (int i = 0; i < 30; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            ui?.Dispose();
            ResetConfig();
        }

        /// <summary>Back to the empty settings of App.config.</summary>
        static void ResetConfig()
        {
            // An empty value stands for an unset key; the config getters then fall back to their
            // defaults, as the fallback test shows.
            foreach (string key in System.Configuration.ConfigurationManager.AppSettings.AllKeys) cfg.@set(key, "");
        }

        /// <summary>
        /// Only instance fields declared on the object's runtime type are found, not private fields
        /// of base classes. A wrong name leaves GetField with null, and the test fails with a
        /// NullReferenceException.
        /// </summary>
        static T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void Click(object o, string name) => Get<ToolStripItem>(o, name).PerformClick();

        /// <summary>
        /// The form is matched by its type name alone, so any open form of that name is closed.
        /// </summary>
        static void CloseMessageBox() => When(f => f.GetType().Name == "MessageBoxForm", f => f.Close());

        /// <summary>
        /// The returned Timer lets callers limit the handler to one block with using; callers that
        /// drop it leave it armed.
        /// </summary>
        static Timer CloseLicenceTip() => When<licenceTip>(d => d.close.PerformClick());

        /// <summary>
        /// A copy of the list at call time; Cast throws if any item is not a string.
        /// </summary>
        List<string> Lines() => Get<ListBox>(ui, "messages").Items.Cast<string>().ToList();

        static bool Listening(int port)
        {
            // A connection succeeds only if something accepts on loopback at that port. The client
            // is closed at once, and the server logs that connection.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        /// <summary>MainUI as Program creates it; the free licence's prompt is closed as a user would.</summary>
        void Start()
        {
            ui = new MainUI(true);
            // The licence prompt that appears during Show is answered by the timer, which is
            // disposed once Show returns.
            using (CloseLicenceTip()) ui.Show();
            // Pending messages are pumped so the startup lines are in the list before anyone reads
            // it.
            Application.DoEvents();
        }

        [Fact]
        public void StartListensAndListsVersionLicenceAndPort()
        {
            Start();
            Assert.Contains(string.Format(R("umversion"), "1.1.0"), Lines());
            Assert.Contains("授权类型为： " + R("lictype0"), Lines());
            Assert.Contains("开启NEW引擎监听，端口： " + Port, Lines());
            Assert.True(Listening(Port));
            // After startup the window has hidden itself, leaving only the tray icon.
            Assert.False(ui.Visible);
        }

        [Fact]
        public void PortInUseGivesTheConflictAndStaysStopped()
        {
            TcpListener other = new TcpListener(System.Net.IPAddress.Any, Port);
            // The port is held by a real listener only while MainUI starts, so the conflict
            // message comes from the check at start.
            other.Start();
            Start();
            other.Stop();
            Assert.Contains(string.Format(R("portconflict"), Port), Lines());
            Assert.True(Get<ToolStripButton>(ui, "start").Enabled);
            Assert.False(Get<ToolStripButton>(ui, "stop").Enabled);

            // A socket only bound (as another program's) is no listener the check sees: the listener's start
            // throws, and the service stays stopped.
            using (Socket bound = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) { ExclusiveAddressUse = true })
            {
                // Binding without listening is not seen by the connect check, so the failure can
                // only come from the listener's own start.
                bound.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, Port));
                Click(ui, "start");
                Assert.True(Get<ToolStripButton>(ui, "start").Enabled);
                Assert.False(Get<ToolStripButton>(ui, "stop").Enabled);
                // Tradition's listener starts on its own thread, and its failure stops the service too.
                cfg.engine = Engine.Tradition;
                // Starting the Tradition engine shows the licence prompt, so it is armed for this
                // click only.
                using (CloseLicenceTip()) Click(ui, "start");
                // The failure arrives on another thread, so messages are pumped for up to 100 × 20
                // ms = 2 s until start is enabled again.
                for (int i = 0; i < 100 && !Get<ToolStripButton>(ui, "start").Enabled; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            }
            Assert.True(Get<ToolStripButton>(ui, "start").Enabled);
            Assert.False(Get<ToolStripButton>(ui, "stop").Enabled);
        }

        [Fact]
        public void StopAndStartFromToolbarAndTrayCloseHides()
        {
            Start();
            Click(ui, "stop");
            Assert.False(Listening(Port));
            Assert.True(Get<ToolStripButton>(ui, "start").Enabled);
            // Each start shows the licence prompt, so a handler is armed before every start click.
            CloseLicenceTip();
            Click(ui, "start");
            Assert.True(Listening(Port));
            Click(ui, "停止服务ToolStripMenuItem");
            Assert.False(Listening(Port));
            CloseLicenceTip();
            Click(ui, "启动服务ToolStripMenuItem");
            Assert.True(Listening(Port));
            Assert.Equal(R("notistrfree"), Get<NotifyIcon>(ui, "notifyIcon1").Text);
            Click(ui, "显示界面ToolStripMenuItem");
            Assert.True(ui.Visible);
            // Closing hides the window instead of disposing it.
            ui.Close();
            Assert.False(ui.Visible);
            Assert.False(ui.IsDisposed);
        }

        [Fact]
        public void SettingsOnlyWhenStoppedSavedAndRestartedOnTheNewEngine()
        {
            Start();
            string shown = null, port = null, engineShown = null;
            // While the service runs, the settings button only shows a message box; the first
            // control's text is that message.
            When<MyMessageBox>(m => { shown = m.Controls[0].Text; m.Close(); });
            Click(ui, "toolStripButton1");
            Assert.Equal(R("stptip"), shown);

            Click(ui, "stop");
            int newPort = FreePort();
            // The handler reads what the dialog shows, then picks Tradition and a new port and
            // confirms. Confirming restarts the service, so the licence prompt is armed first.
            When<ConfigPanel>(p =>
            {
                port = Get<TextBox>(p, "port").Text;
                ComboBox engine = Get<ComboBox>(p, "engine");
                engineShown = ((KeyValuePair<string, string>)engine.SelectedItem).Key;
                engine.SelectedIndex = engine.Items.Cast<KeyValuePair<string, string>>().ToList().FindIndex(i => i.Key == "Tradition");
                Get<TextBox>(p, "port").Text = newPort.ToString();
                CloseLicenceTip();
                Get<Button>(p, "button1").PerformClick();
            });
            Click(ui, "toolStripButton1");
            // The dialog showed the configured port and the default engine. Its values are stored
            // under the config keys, and the service restarts on the new engine at the new port.
            Assert.Equal(Port.ToString(), port);
            Assert.Equal("Innovation", engineShown);
            Assert.Equal("Tradition", cfg.@get("引擎方式"));
            Assert.Equal(newPort.ToString(), cfg.@get("打印机端口"));
            Assert.Contains("开启OLD引擎监听，端口： " + newPort, Lines());
            Assert.True(Listening(newPort));
        }

        [Fact]
        public void EnglishAsksStoresTheLanguageAndEndsTheLoop()
        {
            // The panel runs in its own message loop on its own thread. The test then proves the
            // English button ends that loop by joining the thread.
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                ConfigPanel p = new ConfigPanel(rt, null, null);
                When<MyConfirmBox>(b => ((Button)b.AcceptButton).PerformClick());
                p.Shown += (s, e) => Get<Button>(p, "btn_en").PerformClick();
                Application.Run(p);
            });
            t.Start();
            // The 20-second limit turns a dialog that never closes into a failed test instead of a
            // hang.
            Assert.True(t.Join(20000));
            Assert.Equal(Language.English, cfg.language);
        }

        [Fact]
        public void CurvePointsSavedAndLutRebuilt()
        {
            Start();
            Click(ui, "stop");
            string shown = null;
            When<CurveEffectPanel>(p =>
            {
                // After ResetConfig no curve is stored, so the text shown here is the dialog's
                // default straight line.
                shown = p.points.Text;
                p.points.Text = "0,255|128,100|255,0";
                CloseLicenceTip();
                p.save.PerformClick();
            });
            Click(ui, "toolStripButton2");
            Assert.Equal("0,255|255,0", shown);
            Assert.Equal("0,255|128,100|255,0", cfg.@get("CurveControlPoints"));
            // The expected values are 255 minus the curve's value at that input: 255 − 100 = 155
            // at 128, and 255 − 255 = 0 at 0.
            Assert.Equal(155, cfg.GetGammaLut()[128]);
            Assert.Equal(0, cfg.GetGammaLut()[0]);
            // Saving the curve brings the service back up.
            Assert.True(Listening(Port));
        }

        [Fact]
        public void VersionShowsTheVersion()
        {
            Start();
            string shown = null;
            When<VersionInfo>(v => { shown = v.info.Text; v.ok.PerformClick(); });
            Click(ui, "toolStripButton3");
            Assert.Contains(string.Format(R("umversion"), "1.1.0"), shown);
        }

        [Fact]
        public void LicenceShowsStateAndRefusesAWrongCode()
        {
            Start();
            Click(ui, "stop");
            string info = null;
            bool refused = false;
            When<licenceTip>(d =>
            {
                // The dialog's state text is captured before the register attempt.
                info = d.info.Text;
                d.code.Text = "not a licence code";
                CloseMessageBox();
                d.register.PerformClick();
                // A refused code shows a message box and leaves the dialog open.
                refused = d.Visible;
                d.close.PerformClick();
            });
            Click(ui, "toolStripButton4");
            Assert.Contains(R("lictype0"), info);
            Assert.Contains(string.Format(R("umhardware"), rt.HardwareID), info);
            Assert.True(refused);
            Assert.Equal(licType.free, rt.pli.GetLicTypeEnum());
        }

        [Fact]
        public void LockConfirmOverlayAndUnlockWithThePassword()
        {
            // A lock password must be configured before MainUI starts.
            cfg.uilockpwd = "pw";
            Start();
            // The window is shown first, because the lock button works on the visible window.
            Click(ui, "显示界面ToolStripMenuItem");
            When<LockConfirm>(c => c.yes.PerformClick());
            Click(ui, "toolStripButton5");
            Assert.True(ui.uiLock21.Visible);

            TextBox pwd = Get<TextBox>(ui.uiLock21, "textBox1");
            pwd.Text = "bad";
            CloseMessageBox();
            Get<Button>(ui.uiLock21, "button1").PerformClick();
            // A wrong password raises the message box armed above and leaves the overlay up.
            Assert.True(ui.uiLock21.Visible);
            pwd.Text = "pw";
            Get<Button>(ui.uiLock21, "button1").PerformClick();
            Assert.False(ui.uiLock21.Visible);

            // The overlay's unlock clears the lock state, so the lock button locks again after the confirmation.
            Assert.False(Get<bool>(ui, "lockStatus"));
            When<LockConfirm>(c => c.yes.PerformClick());
            Click(ui, "toolStripButton5");
            Assert.True(ui.uiLock21.Visible);

            // Once locked, the lock button asks for the password in the Unlock dialog.
            string wrong = null;
            When<Unlock>(u =>
            {
                Get<TextBox>(u, "textBox1").Text = "bad";
                Get<Button>(u, "button1").PerformClick();
                wrong = Get<Label>(u, "label2").Text;
                Get<TextBox>(u, "textBox1").Text = "pw";
                Get<Button>(u, "button1").PerformClick();
            });
            Click(ui, "toolStripButton5");
            // After the wrong entry, the label's text is compared with this fixed string; the
            // right entry then unlocks.
            Assert.Equal("s35de", wrong);
            Assert.False(Get<bool>(ui, "lockStatus"));
        }

        [Fact]
        public void CopySelectedLinesAndClear()
        {
            Start();
            ListBox messages = Get<ListBox>(ui, "messages");
            messages.SelectedIndices.Add(0);
            messages.SelectedIndices.Add(1);
            Click(ui, "复制本行ToolStripMenuItem");
            // Selected lines are joined with CRLF in list order.
            Assert.Equal(messages.Items[0] + "\r\n" + messages.Items[1], Clipboard.GetText());
            Click(ui, "清空ToolStripMenuItem");
            Assert.Empty(messages.Items);
        }

        [Fact]
        public void LogLevelFiltersTheList()
        {
            Start();
            ListBox messages = Get<ListBox>(ui, "messages");
            foreach (LogLevel level in new[] { LogLevel.Low, LogLevel.Mid, LogLevel.Hi, LogLevel.Hiest })
            {
                cfg.logLevel = level;
                messages.Items.Clear();
                foreach (string s in new[] { "普通", "文件已生成", "文件已下发" }) ui.AddItemToListBox(s);
                // Each of the three lines is logged only from its own level upward, so the number
                // kept equals the level's numeric value.
                Assert.Equal((int)level, messages.Items.Count);
            }
        }

        [Fact]
        public void PrinterRotationWithNoUsablePrinterGivesNone()
        {
            // Mono has no WMI, so no printer's status reads and none is usable: the caller falls back to the default printer.
            Start();
            // With no printer usable the rotation returns null.
            Assert.Null(ui.printerEnumCur());
        }

        [Fact]
        public void LoggerWritesOnlyLevelsUpToItsOwn()
        {
            string file = System.IO.Path.GetTempFileName();
            // Each Logger writes to the same file, and a line is written only if its level is
            // within the logger's own; noLog writes nothing.
            new Logger(file, Logger.logLevel.error, 10).log("error line", Logger.logLevel.error);
            new Logger(file, Logger.logLevel.error, 10).log("pdu line", Logger.logLevel.pduData);
            new Logger(file, Logger.logLevel.noLog, 10).log("unlogged line", Logger.logLevel.error);
            string text = System.IO.File.ReadAllText(file);
            System.IO.File.Delete(file);
            Assert.Contains("error line", text);
            Assert.DoesNotContain("pdu line", text);
            Assert.DoesNotContain("unlogged line", text);
        }

        [Fact]
        public void ListKeepsTheNewestFifty()
        {
            Start();
            ListBox messages = Get<ListBox>(ui, "messages");
            messages.Items.Clear();
            for (int i = 0; i < 60; i++) ui.AddItemToListBox("line " + i);
            Assert.Equal(50, messages.Items.Count);
            Assert.Equal("line 10", messages.Items[0]);
            Assert.Equal("line 59", messages.Items[49]);
        }

        [Fact]
        public void ConfigFallsBackOnMissingOrUnknownValues()
        {
            ResetConfig();
            Assert.Equal(1004, cfg.port);
            Assert.Equal(Engine.Innovation, cfg.engine);
            Assert.Equal(LogLevel.Low, cfg.logLevel);
            Assert.Equal(PrinterPik.Default, cfg.printerPik);
            Assert.False(cfg.uilockon);
            Assert.Null(cfg.CurveControlPoints);
            Assert.EndsWith("Log", cfg.ImgPath);
            // Values that do not parse, or that name no member exactly, read back as the defaults.
            cfg.@set("打印机端口", "abc");
            cfg.@set("引擎方式", "innovation");
            cfg.@set("是否锁定UI", "yes");
            Assert.Equal(1004, cfg.port);
            Assert.Equal(Engine.Innovation, cfg.engine);
            Assert.False(cfg.uilockon);
        }

        [Fact]
        public void ConfigStoresNamesAndCurvePairs()
        {
            cfg.engine = Engine.Tradition;
            cfg.uilockon = true;
            // The SortedList orders the pairs by input, so they are stored as 0,255 before 255,0.
            cfg.CurveControlPoints = new SortedList<int, int> { { 255, 0 }, { 0, 255 } };
            Assert.Equal("Tradition", cfg.@get("引擎方式"));
            Assert.Equal("True", cfg.@get("是否锁定UI"));
            Assert.Equal("0,255|255,0", cfg.@get("CurveControlPoints"));
            // A straight line from 255 to 0 is 127.5 at 128, and 255 − 127.5 is 127.5. This
            // expects 128.
            Assert.Equal(128, cfg.GetGammaLut()[128]);
            // In the stored text a repeated input keeps its first pair, and a pair that does not
            // parse is dropped.
            cfg.@set("CurveControlPoints", "0,255|0,9|x,y|255,0");
            Assert.Equal(new[] { 0, 255 }, cfg.CurveControlPoints.Keys);
            Assert.Equal(255, cfg.CurveControlPoints[0]);
        }
    }
}
