/*
 * Runs a DICOM print listener from a tray-capable window. start_Click loads the license, rejects a
 * port that another socket already listens on, and then starts one of two engines:
 * DcmServer<DcmPrintService>, or TcpServer on a background thread. stop_Click stops whichever
 * engine the current config names. isRunning is the state they share, and it drives the toolbar
 * buttons, the tray icon (notifyStatus), the lock overlay and which dialogs may open. Log lines
 * pass through AddItemToListBox, which filters them by log level, marshals them to the UI thread
 * and keeps a bounded list. printerEnumCur hands out printers in rotation from a list that
 * reCheckPrinterEnum builds from installed printers, using their WMI status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Management;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net;
using System.Threading;
using System.Diagnostics;
using Dicom.Network.Server;
using Dicom.Network;

using NewScp.Properties;
using NewScp.Utility;
using System.Drawing.Printing;
using NewScp.OldEngine;
using NewScp.NewEngine;
using Utils;
using System.Diagnostics.Contracts;

namespace NewScp
{
    public partial class MainUI : Form
    {
        /// <summary>
        /// Runtime instance from ScpRuntime.GetInstance; it supplies the config (GetMyCfg), the
        /// license object pli, the hardware ID and version, and rt.UI.
        /// </summary>
        private ScpRuntime rt;
        /// <summary>
        /// Set true only after a listener has started and set false by stop_Click. The tray
        /// start/stop items, the config, curve and licence buttons, toUnLock and the tray icon all
        /// read it.
        /// </summary>
        private bool isRunning = false;

        /// <summary>
        /// Lets AddItemToListBox call itself again on the list box's thread when a log line comes
        /// from another thread.
        /// </summary>
        private delegate void AddItemToListBoxDelegate(String str);

        /// <summary>
        /// A new engine object replaces this field on each start, and the other engine's field is
        /// left as it was. stop_Click chooses which field to stop from the engine setting at stop
        /// time.
        /// </summary>
        public DcmServer<NewEngine.DcmPrintService> serverNew;
        public TcpServer serverOld;

        /// <summary>
        /// When false, the form has no taskbar entry and NormalToMinimized hides the tray icon
        /// instead of showing it.
        /// </summary>
        private bool hasUI = false;

        /// <summary>
        /// Maximum number of log lines kept. Once the list is full, each new line pushes out the
        /// oldest.
        /// </summary>
        private int msgNum = 50;

        /// <summary>
        /// True while the lock overlay is up; toolStripButton5 uses it to choose between the lock
        /// confirmation and the unlock dialog.
        /// </summary>
        bool lockStatus = false;

        public MainUI(bool _hasUI)
        {
            InitializeComponent();
            // Mono's NotifyIcon(IContainer) leaves the container empty; the form disposes the tray icon with it.
            components.Add(notifyIcon1);
            // Without a UI the window starts minimized and off the taskbar; the Resize handler
            // then routes it through NormalToMinimized.
            hasUI = _hasUI;
            if (!hasUI)
            {
                ShowInTaskbar = false;
                WindowState = FormWindowState.Minimized;
            }
            rt = ScpRuntime.GetInstance();
        }

        /// <summary>
        /// Changes the in-memory config to OEM values and retitles the window from oemTitle.
        /// </summary>
        public void setOEMInfo()
        {
            rt.GetMyCfg().oemTitle = "Oemco DICOM Print SCP";
            this.Text = rt.GetMyCfg().oemTitle;
            rt.GetMyCfg().isOEM = true;
            rt.GetMyCfg().licweb = "www.oemco.example";
        }

        /// <summary>
        /// Called from the toolbar, from main_Load, from the tray menu and from the config and
        /// curve callbacks. Any exception is only logged, and isRunning is then left as it was.
        /// </summary>
        private void start_Click(object sender, EventArgs e)
        {
            try
            {
                // Registers this form with the runtime; MainUI_Shown later logs through rt.UI,
                // which depends on this call having run during Load.
                rt.SetUI(this);
                AddItemToListBox(string.Format(Resources.umversion, rt.currentVersion));
                // The license is reloaded before its type is read, so lt below and the tray icons
                // follow the current license.
                ScpRuntime.GetInstance().InitialLic();
                Config cfg = rt.GetMyCfg();
                int portNum = 104;

                // lt picks the log lines here and, once the listener runs, whether the license
                // prompt appears.
                licType lt = rt.pli.GetLicTypeEnum();
                switch (lt)
                {
                    case licType.free: AddItemToListBox("授权类型为： " + Resources.lictype0);
                        AddItemToListBox(string.Format(Resources.umhardware , rt.HardwareID)); 
                        break;
                    case licType.times: AddItemToListBox("授权类型为： " + Resources.lictype1);
                        AddItemToListBox(string.Format(Resources.umhardware , rt.HardwareID));
                        AddItemToListBox(string.Format( Resources.umleftbilling , rt.pli.billing)); 
                        break;
                    case licType.final: AddItemToListBox("授权类型为： " + Resources.lictype2); 
                        AddItemToListBox(string.Format(Resources.umhardware , rt.HardwareID)); 
                        break;
                    default:break;
                }

                // The default of 104 is always replaced by the configured port.
                portNum = cfg.port;
                IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
                // Mono lists every TCP socket as a listener, connections in TIME_WAIT included, so
                // the connections are taken out again.
                IPEndPoint[] listeners = ipGlobalProperties.GetActiveTcpListeners().Except(ipGlobalProperties.GetActiveTcpConnections().Where(c => c.State != TcpState.Listen).Select(c => c.LocalEndPoint)).ToArray();
                // Example: with cfg.port 104 and another process listening on 104, the conflict is
                // logged, start is re-enabled and the method returns with no engine started and
                // isRunning untouched.
                foreach (IPEndPoint endpoint in listeners)
                {
                    if (endpoint.Port == portNum)
                    {
                        AddItemToListBox(string.Format(Resources.portconflict, portNum));
                        start.Enabled = true;
                        stop.Enabled = false;
                        notifyStatus();
                        return;
                    }
                }

                // The printer rotation is reset on every start; main_Load refills it right after,
                // and otherwise printerEnumCur rebuilds it on first use.
                this.printerLoop = new List<string>();
                this.printerLoopIndex = 0;

                AddItemToListBox(string.Format(Resources.umstart));
                AddItemToListBox(string.Format("授权类型为： " + Resources.umconpar, Util.GetLocalIp(), portNum, "（Calling AE:PRINT_SCP）"));
                // Status label 0 shows the local IP and port that clients connect to.
                SetStatusTxt(string.Format(Resources.umconpar, Util.GetLocalIp(), portNum, "（Calling AE:PRINT_SCP）"), 0);

                if (rt.GetMyCfg().engine == Utility.Engine.Innovation)
                {
                    serverNew = new DcmServer<NewEngine.DcmPrintService>();
                    serverNew.AddPort(portNum, DcmSocketType.TCP);
                    serverNew.Start();
                    AddItemToListBox(string.Format("开启NEW引擎监听，端口： {0}", portNum));
                }
                else
                {
                    serverOld = new NewScp.OldEngine.TcpServer();
                    // listenerStart receives the port as its object argument; the thread is a
                    // background thread, so it does not keep the process alive at exit.
                    new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(serverOld.listenerStart)) { IsBackground = true }.Start(portNum);
                    AddItemToListBox(string.Format("开启OLD引擎监听，端口： {0}", portNum));
                }

                // The running state is set once the listener started: a start that throws (port in
                // use) leaves the service and the buttons stopped.
                isRunning = true;
                start.Enabled = false;

                stop.Enabled = true;
                notifyStatus();

                ScpUtil.CheckLastThenPrint();

                // With a free license a modal prompt opens after the start. Its ConfigAfter
                // callback calls stop_Click, so the service started just above can be stopped
                // again from inside the dialog.
                if (lt == licType.free)
                {
                    Utils.ConfigAfter afterLicence = new Utils.ConfigAfter( ()=> { 
                        stop_Click(null, null);
                    });
                    licenceTip uf = new licenceTip(rt, afterLicence);
                    uf.ShowDialog();
                }

                // Status label 2 shows the remaining billing count; a negative count shows the
                // fixed text instead of a number.
                SetStatusTxt(string.Format(Resources.billingindicator 
                    , ((rt.pli.billing >= 0) ? rt.pli.billing.ToString() : "无限制")), 2);

            }
            catch (Exception ex)
            {
                AddItemToListBox(string.Format(Resources.umerror, ex.Message));
            }
        }
        private delegate void  SetStatusLabDelegate(string str , int StatusLabelIndex);
        /// <summary>
        /// Marshals to the status strip's thread when needed. StatusLabelIndex indexes
        /// statusStrip1.Items, so only 0 to 2 are valid and other values throw.
        /// </summary>
        public void SetStatusTxt(string str, int StatusLabelIndex)
        {
            if (this.statusStrip1.InvokeRequired)
            {
                SetStatusLabDelegate cd = new SetStatusLabDelegate(SetStatusTxt);
                statusStrip1.Invoke(cd, new object[] { str, StatusLabelIndex });
            }
            else
            {
                statusStrip1.Items[StatusLabelIndex].Text = str;
            }
        }

        public void AddItemToListBox(String str)
        {
            // The filter runs before the thread hop, so a marshalled call filters again with the
            // same result. Low keeps every line, Mid keeps lines with either marker, Hi keeps only
            // the first marker, and Hiest drops everything.
            switch (rt.GetMyCfg().logLevel)
            {
                case LogLevel.Low: break;
                case LogLevel.Mid: 
                    if (str.IndexOf("文件已下发") == -1 && str.IndexOf ("文件已生成") == -1 ) return;break;
                case LogLevel.Hi: 
                    if (str.IndexOf("文件已下发") == -1 ) return; break;
                case LogLevel.Hiest: return;
                default:break;
            }

            if (this.messages.InvokeRequired)
            {
                AddItemToListBoxDelegate cd = new AddItemToListBoxDelegate(AddItemToListBox);
                messages.Invoke(cd, str);
            }
            else
            {
                // Example with msgNum 50: a full list shifts items 1 to 49 down into 0 to 48 and
                // writes the new line at 49, so the newest line is always last.
                if (messages.Items.Count < msgNum)
                    messages.Items.Add(str);
                else
                {
                    for (int i = 0; i < messages.Items.Count - 1; i++)
                    {
                        messages.Items[i] = messages.Items[i + 1];
                    }
                    messages.Items[msgNum - 1] = str;
                }
            }
        }

        /// <summary>
        /// Public entry for stopping the service from outside the form; it passes no sender or
        /// event data.
        /// </summary>
        public void stop_ClickDelegate()
        {
            stop_Click(null, null);
        }

        /// <summary>
        /// Safe to run when nothing has started: null fields are skipped, and the buttons and tray
        /// icon are still reset to the stopped state.
        /// </summary>
        private void stop_Click(object sender, EventArgs e)
        {
            AddItemToListBox(string.Format(Resources.umstop));
            
            if (rt.GetMyCfg().engine == Utility.Engine.Innovation)
            {
                if (serverNew != null)
                {
                    serverNew.Stop();
                    AddItemToListBox(" 关闭NEW引擎监听");
                }
            }
            else
            {
                if (serverOld != null)
                {
                    serverOld.listenerStop();
                }
            }
            start.Enabled = true;
            stop.Enabled = false;
            
            isRunning = false;
            this.notifyStatus();
        }


        /// <summary>
        /// The service starts as soon as the form loads, and the printer list is built right after.
        /// The lock overlay is sized to cover the client area above the status strip.
        /// </summary>
        private void main_Load(object sender, EventArgs e)
        {
            start_Click(null, null);
            reCheckPrinterEnum();

            this.uiLock21.Location = new System.Drawing.Point(0, 0);
            this.uiLock21.Width = this.Width;
            this.uiLock21.Height = this.ClientRectangle.Height - statusStrip1.Height;

            this.uiLock21.unLockClick += new UILock2.ToUnLock(uiLock21_unLockClick);
        }

        /// <summary>
        /// A null stored password counts as empty, so an empty entry unlocks when no password is
        /// configured. Success only hides the overlay, re-enables the tray menu and clears
        /// lockStatus.
        /// </summary>
        private void uiLock21_unLockClick()
        {
            string storedPassword = rt.GetMyCfg().uilockpwd;
            if (storedPassword == null) storedPassword = "";
            if (uiLock21.password == storedPassword)
            {
                uiLock21.Visible = false;
                contextMenuStrip1.Enabled = true;
                lockStatus = false;
            }
            else
            {
                MessageBox.Show(Resources.loginpwder);
            }
        }

        /// <summary>
        /// Disabling the tray menu while locked keeps start, stop, configure and exit unreachable
        /// from the tray.
        /// </summary>
        public void toLock()
        {
            uiLock21.Visible = true;
            this.contextMenuStrip1.Enabled = false;
            lockStatus =  true;
        }

        /// <summary>
        /// Depends on the toolbar order in the designer: item 0 is start, item 1 is stop, and the
        /// last item is the lock button, which is reset to its lock icon and tooltip. Start and
        /// stop are then set from isRunning.
        /// </summary>
        public void toUnLock()
        {
            contextMenuStrip1.Enabled = true;

            for (int i = 0; i < toolStrip1.Items.Count; i++)
            {
                toolStrip1.Items[i].Enabled = true;
            }
            toolStrip1.Items[toolStrip1.Items.Count - 1].Enabled = true;
            toolStrip1.Items[toolStrip1.Items.Count - 1].Image = NewScp.Properties.Resources.tolock;
            toolStrip1.Items[toolStrip1.Items.Count - 1].ToolTipText = "锁定";
            lockStatus = false;

            if (isRunning)
            {
                toolStrip1.Items[0].Enabled = false;
                toolStrip1.Items[1].Enabled = true;
            }
            else
            {
                toolStrip1.Items[0].Enabled = true;
                toolStrip1.Items[1].Enabled = false;
            }
        }

        /// <summary>
        /// 复制本行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 复制本行ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Joins all selected lines with CRLF; selecting a, b and c copies "a\r\nb\r\nc".
            if (messages.SelectedIndex == -1) return;

            ListBox.SelectedObjectCollection objs = messages.SelectedItems;
            if (objs != null)
            {
                string s = "";
                for (int i = 0; i < objs.Count; i++)
                {
                    s += objs[i].ToString();
                    if (i < objs.Count - 1) s += "\r\n";
                }

                Clipboard.Clear();
                Clipboard.SetDataObject(s);
            }
        }

        private void MainUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close or shutdown is cancelled and turned into hiding. Other reasons, such as
            // the Application.Exit call in 退出ToolStripMenuItem_Click, let the form close.
            if (e.CloseReason.ToString() == "UserClosing"|| e.CloseReason.ToString() =="WindowsShutDown")
            {
                e.Cancel = true;
                NormalToMinimized();
            }
        }

        /// <summary>
        /// Minimizing the window also sends it to the tray.
        /// </summary>
        private void MainUI_Resize(object sender, System.EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                NormalToMinimized();
            }
        }

        private void 显示界面ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MinimizedToNormal();
        }

        private void MinimizedToNormal()
        {
            Visible = true;
            WindowState = FormWindowState.Normal;
        }

        private void NormalToMinimized()
        {
            // With a UI the window hides behind the tray icon. Without one, only the icon is
            // hidden and the window state is left alone.
            if (hasUI)
            {
                WindowState = FormWindowState.Minimized;
                Visible = false;
                notifyIcon1.Visible = true;
            }
            else notifyIcon1.Visible = false;
        }

        private void 手动配置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts cfgtool.exe from a path relative to the working directory, passing this
            // executable's quoted path and the argument hidden.
            new Process { StartInfo = { FileName = ".\\cfgtool.exe", Arguments = "\"" + Application.ExecutablePath + "\" hidden" } }.Start();
        }

        private void 启动服务ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray start and stop items act only when the state would change; the toolbar
            // handlers have no such check.
            if (!isRunning)
            {
                start_Click(null, null);
            }
        }

        private void 停止服务ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (isRunning)
            {
                stop_Click(null, null);
            }
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MinimizedToNormal();
        }

        /// <summary>
        /// The free license gets its own icon pair and tooltip. The running state is also passed to
        /// the lock overlay.
        /// </summary>
        public void notifyStatus()
        {
            // Print jobs report from the engine's network thread; the tray icon is changed on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(notifyStatus));
                return;
            }
            Icon iconStopped = Resources.iconStop;
            Icon iconRunning = Resources.iconRun;
            notifyIcon1.Text = Resources.notistr;

            if (rt.pli.GetLicTypeEnum() == licType.free)
            {
                iconStopped = Resources.iconStopBeta;
                iconRunning = Resources.iconRunBeta;
                notifyIcon1.Text = Resources.notistrfree;
            }

            if (!isRunning)
            {
                notifyIcon1.Icon = iconStopped;
            }
            else
            {
                notifyIcon1.Icon = iconRunning;
            }

            this.uiLock21.SetRunningState(isRunning);
        }

        private void 清空ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            messages.Items.Clear();
        }

        /// <summary>
        /// Rotation of usable printer names and the position of the next printer to hand out.
        /// </summary>
        public IList<string> printerLoop;
        public int printerLoopIndex = 0;
        public string printerEnumCur()
        {
            // The list is rebuilt when it is empty or the index ran past its end. If no installed
            // printer passes the status filter, the list stays empty and null is returned (the
            // caller then prints on the default printer).
            if (printerLoop == null || printerLoop.Count == 0
                || printerLoopIndex >= printerLoop.Count)
            {
                reCheckPrinterEnum();
            }
            if (printerLoop.Count == 0) return null;
            // Example: list [A, B, C] with index 2 returns C and wraps the index to 0. If C then
            // reports a filtered status, the list is rebuilt, the index resets to 0 and the new
            // list's first printer is returned without a second status check.
            string printer = printerLoop[printerLoopIndex];
            printerLoopIndex++;
            printerLoopIndex %= printerLoop.Count;

            if (GetPrinterStat(printer) == PrinterStatus.未知
                    || GetPrinterStat(printer) == PrinterStatus.其他状态
                    || GetPrinterStat(printer) == PrinterStatus.离线)
            {
                reCheckPrinterEnum();
                if (printerLoop.Count == 0) return null;
                printer = printerLoop[printerLoopIndex];
                printerLoopIndex++;
                printerLoopIndex %= printerLoop.Count;
            }
            
            return printer;
        }

        /// <summary>
        /// A printer is kept unless its WMI status is 未知, 其他状态 or 离线; each printer can be queried
        /// up to three times.
        /// </summary>
        public void reCheckPrinterEnum()
        {
            try
            {
                System.Drawing.Printing.PrinterSettings.StringCollection installedPrinters = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                printerLoop = new List<string>();

                for (int i = 0; i < installedPrinters.Count; i++)
                {
                    if (GetPrinterStat(installedPrinters[i]) != PrinterStatus.未知
                        && GetPrinterStat(installedPrinters[i]) != PrinterStatus.其他状态
                        && GetPrinterStat(installedPrinters[i]) != PrinterStatus.离线) 
                        printerLoop.Add(installedPrinters[i]);
                }
                printerLoopIndex = 0;            
            }
            catch (System.Exception)
            {
                // Any failure while listing or querying is logged instead of thrown. printerLoop
                // has already been replaced by then.
                AddItemToListBox(Resources.umrpcer);
            }
        }

        public PrinterStatus GetPrinterStat(string PrinterDevice)
        {
            // Backslashes and single quotes are escaped for the key value of the WMI object path
            // (DeviceID, the key of Win32_Printer, is the printer's name). Backslashes
            // must be doubled first, or the backslashes added for the quotes would be doubled
            // again. A null name becomes an empty name.
            string escapedDevice = (PrinterDevice ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
            string ObjectPath = "Win32_Printer.DeviceID='" + escapedDevice + "'";
            using ManagementObject MPrinter = new ManagementObject(ObjectPath);
            // Get loads the printer's properties. If no printer has that DeviceID it throws, and
            // GetPrinterStat passes the exception on.
            MPrinter.Get();
            // The Win32_Printer PrinterStatus value is cast straight to the enum below, so the
            // enum numbers must stay as listed (Win32_Printer gives 1 to 7).
            return (PrinterStatus)System.Convert.ToInt32(MPrinter.Properties["PrinterStatus"].Value);
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mono ends only an open modal dialog's loop on ExitThread, so that dialog closes and
            // the exit runs again from the loop beneath it.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (dialog != null)
            {
                dialog.Close();
                BeginInvoke(new EventHandler(退出ToolStripMenuItem_Click), sender, e);
                return;
            }
            // ExitThread ends this thread's message loop and Exit closes the forms. The close
            // reason is not UserClosing, so FormClosing lets it through.
            Application.ExitThread();
            Application.Exit();
        }

        /// <summary>
        /// These values mirror Win32_Printer.PrinterStatus (7 is offline; Win32_Printer gives no 8).
        /// Do not renumber them.
        /// </summary>
        public enum PrinterStatus { 其他状态 = 1, 未知 = 2, 空闲 = 3, 正在打印 = 4, 预热 = 5, 停止打印 = 6, 打印中 = 8, 离线 = 7 }

        /// <summary>
        /// Runs after Load, so rt.UI has already been set by start_Click. A lock requested by
        /// config applies only if license function 0 returns at least 1; otherwise the refusal is
        /// logged and the window stays unlocked.
        /// </summary>
        private void MainUI_Shown(object sender, EventArgs e)
        {
            if (rt.GetMyCfg().uilockon)
            {
                int canqxlock = rt.pli.funCheck(0);
                if (canqxlock < 1)
                {
                    rt.UI.AddItemToListBox(Resources.umlocknos);
                }
                else toLock();
            }
        }

        /// <summary>
        /// Keeps the lock overlay covering the client area above the status strip as the window
        /// resizes.
        /// </summary>
        private void MainUI_SizeChanged(object sender, EventArgs e)
        {
            this.uiLock21.Width = this.Width;
            this.uiLock21.Height = this.ClientRectangle.Height - statusStrip1.Height;
        }

        /// <summary>
        /// Settings may change only while stopped. ConfigPanel gets two restart callbacks, one of
        /// which also locks the window afterwards.
        /// </summary>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            if (this.isRunning)
            {
                Utils.MyMessageBox mm = new Utils.MyMessageBox (Resources.stptip);
                mm.ShowDialog();
                return;
            }
            ConfigPanel configPanel = new ConfigPanel(rt, restartAndLock, restartAfterSettings);
            configPanel.Owner = this;
            configPanel.ShowDialog();
        }
        void restartAndLock() { 
            start_Click(null, null);
            toLock();
        }
        void restartAfterSettings() {
            start_Click(null, null);
        }

        /// <summary>
        /// Curve settings also need a stopped service; the panel's callback restarts it.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (this.isRunning)
            {
                Utils.MyMessageBox mm = new Utils.MyMessageBox(Resources.stptip);
                mm.ShowDialog();
                return;
            }
            CurveEffectPanel curvePanel = new CurveEffectPanel(rt, restartAfterCurve);
            curvePanel.Owner = this;
            curvePanel.ShowDialog();
        }
        void restartAfterCurve() {
            start_Click(null, null);
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            VersionInfo vi = new VersionInfo(rt);
            vi.ShowDialog();
        }

        /// <summary>
        /// Unlike the prompt in start_Click, this license dialog gets an empty callback, so closing
        /// it never stops anything.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (this.isRunning)
            {
                Utils.MyMessageBox mm = new Utils.MyMessageBox(Resources.stptip);
                mm.ShowDialog();
                return;
            }
            licenceTip uf = new licenceTip(rt, () => { });
            uf.ShowDialog();
        }

        /// <summary>
        /// Locking asks for confirmation. Unlocking builds the Unlock dialog from the stored
        /// password, and only a Yes result from either dialog changes the lock state.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            if (!this.lockStatus)
            {
                LockConfirm confirm = new LockConfirm();
                if (confirm.ShowDialog() != DialogResult.Yes) return;
                toLock();
            }
            else
            {
                Unlock unlock = new Unlock(rt.GetMyCfg().uilockpwd);
                if (unlock.ShowDialog() != DialogResult.Yes) return;
                toUnLock();
            }
        }
    }
}
