/*
 * Collects a print destination (address, port and called AE title), stores it in the shared
 * configuration, and lets the user either test that destination with a C-ECHO or start a print of
 * the current image through PrintScuClient. Pending print jobs live in DcmViewerRuntime.joblist,
 * and this form lists their names. When DcmViewerRuntime.printPanel points at this form,
 * setJoblist refreshes the list on every add or remove, possibly from a network thread. For that
 * reason the list helpers marshal onto the UI thread themselves, so any thread may call them.
 */
namespace DicomViewer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using Dicom;
    using Dicom.Data;
    using Dicom.IO;
    using Dicom.Network;
    using Dicom.Network.Client;
    using Utils;

    public class PrintPanel : Form
    {
        // Fields
        private Button button1;
        private Button button2;
        private IContainer components;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label label1;
        private Label label2;
        private Label label3;
        /// <summary>
        /// Shows pending job names and never holds more than 15 entries, a limit kept by
        /// AddItemToListBox.
        /// </summary>
        private ListBox messages;
        private TextBox portbx;
        private TextBox aetbx;
        private TextBox iptbx;

        public PrintPanel()
        {
            components = null;
            InitializeComponent();
        }


        // Methods
        /// <summary>
        /// 打开填写打印参数窗口时，加载界面
        /// 如果编写的配置文件有打印机参数
        /// 则添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintPanel_Load(object sender, EventArgs e)
        {
            // Each field falls back to a built-in default when its configuration key is missing or
            // empty; a saved value always wins.
            if (string.IsNullOrEmpty(DcmViewerRuntime.Configuration.get("ip")))
            {
                iptbx.Text = "127.0.0.1";
            }
            else
            {
                iptbx.Text = DcmViewerRuntime.Configuration.get("ip");
            }
            if (string.IsNullOrEmpty(DcmViewerRuntime.Configuration.get("port")))
            {
                portbx.Text = "104";
            }
            else
            {
                portbx.Text = DcmViewerRuntime.Configuration.get("port");
            }
            if (string.IsNullOrEmpty(DcmViewerRuntime.Configuration.get("aetitle")))
            {
                aetbx.Text = "dwho";
            }
            else
            {
                aetbx.Text = DcmViewerRuntime.Configuration.get("aetitle");
            }
            listClear();            //打印机列表list中的初始化列表
            IEnumerator<KeyValuePair<Guid, string>> it;
            // The job dictionary is copied under its lock, so a job added or removed at the same
            // time cannot break the enumeration; the copy is listed after the lock is released.
            lock (DcmViewerRuntime.joblist) it = new List<KeyValuePair<Guid, string>>(DcmViewerRuntime.joblist).GetEnumerator();
            while (it.MoveNext())   
            {
                AddItemToListBox(it.Current.Value);
            }
        }

        public void AddItemToListBox(string str)
        {
            // When called from another thread, the method calls itself again on the list box's UI
            // thread through Invoke and does its work there.
            if (this.messages.InvokeRequired)
            {
                AddItemToListBoxDelegate method = new AddItemToListBoxDelegate(this.AddItemToListBox);
                this.messages.Invoke(method, new object[] { str });
            }
            else if (this.messages.Items.Count < 15)
            {
                this.messages.Items.Add(str);
            }
            else
            {
                // Once 15 items are shown the list scrolls: each entry moves up one slot, the
                // oldest at index 0 is dropped, and the new text takes the last slot. For example,
                // with items A through O, after the call index 0 holds B and index 14 holds the
                // new string.
                for (int i = 0; i < (this.messages.Items.Count - 1); i++)
                {
                    this.messages.Items[i] = this.messages.Items[i + 1];
                }
                this.messages.Items[14] = str;
            }
        }

        //清空list的列表
        public void listClear()
        {
            // Uses the same UI-thread marshalling as AddItemToListBox.
            if (this.messages.InvokeRequired)
            {
                listClearDelegate method = new PrintPanel.listClearDelegate(this.listClear);
                this.messages.Invoke(method);
            }
            else      
            {
                messages.Items.Clear();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            IPAddress iPAddress = null;
            
            if (!IPAddress.TryParse(iptbx.Text, out iPAddress))            
            {
                iPAddress = IPAddress.Parse("127.0.0.1");
            }
            int port = 0; if (!int.TryParse(portbx.Text, out port)) port = 104;//保存打印机端口
            // Only keys whose value differs from the stored one are written back to the
            // configuration.
            if (iPAddress.ToString() != DcmViewerRuntime.Configuration.get("ip"))  
                DcmViewerRuntime.Configuration.set("ip", iPAddress.ToString()); 
             if (port.ToString() != DcmViewerRuntime.Configuration.get("port")) 
                 DcmViewerRuntime.Configuration.set("port", port.ToString());  
             if (this.aetbx.Text != DcmViewerRuntime.Configuration.get("aetitle")) 
                 DcmViewerRuntime.Configuration.set("aetitle", this.aetbx.Text);  
            Dicom.Network.Client.CEchoClient client = new Dicom.Network.Client.CEchoClient();
            // The response callback reports the echo outcome; the result of Wait only decides
            // whether the network problem message appears.
            client.OnCEchoResponse = new Dicom.Network.Client.DcmResponseCallback(this.echoResponseDel);
            client.Connect(iPAddress.ToString(), port, DcmSocketType.TCP);
            if (!client.Wait())
            {
                MessageBox.Show(DicomViewer.Properties.Resources.networkproblem);
            }
        }

        private void echoResponseDel(byte presentationID, ushort messageID, DcmStatus status)
        {
            // The callback may run off the UI thread, so its culture is set here before the
            // resource strings are read.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            if (status == DcmStatus.Success)
                MessageBox.Show(DicomViewer.Properties.Resources.echook);
            else
                MessageBox.Show(DicomViewer.Properties.Resources.echofail);
        }
     
        private void button2_Click(object sender, EventArgs e)
        {
            PrintScuClient printscuclient = new PrintScuClient();
            printscuclient.Aet_remote = aetbx.Text;
            IPAddress iPAddress = null;
            if (!IPAddress.TryParse(iptbx.Text, out iPAddress))
            {
                iPAddress = IPAddress.Parse("127.0.0.1");
            }
            int port = 0; if (!int.TryParse(portbx.Text, out port)) port = 104;//保存打印机端口
            if (iPAddress.ToString() != DcmViewerRuntime.Configuration.get("ip"))
                DcmViewerRuntime.Configuration.set("ip", iPAddress.ToString());
            if (port.ToString() != DcmViewerRuntime.Configuration.get("port"))
                DcmViewerRuntime.Configuration.set("port", port.ToString());
            if (this.aetbx.Text != DcmViewerRuntime.Configuration.get("aetitle"))
                DcmViewerRuntime.Configuration.set("aetitle", this.aetbx.Text);

            // The destination has already been saved at this point, so the settings persist even
            // when there is no image to print.
            if (string.IsNullOrEmpty(DcmViewerRuntime.currentFileName))
            {
                MessageBox.Show(DicomViewer.Properties.Resources.nodatamsg);
                return;
            }
            // A fresh Guid keys the job, and PrintScuClient removes that same key when its
            // connection closes, so the job stays listed while the connection is open.
            printscuclient.jobId = Guid.NewGuid();
            DcmViewerRuntime.setJoblist(printscuclient.jobId, DcmViewerRuntime.currentFileName, "add");
            // Connecting starts the print exchange in PrintScuClient.OnConnected. The image sent
            // is read from DcmViewerRuntime.currentImg when the film box reply arrives, not at
            // this point.
            printscuclient.Connect(iPAddress.ToString(), port, DcmSocketType.TCP);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPanel));
            this.iptbx = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.portbx = new TextBox();
            this.label3 = new Label();
            this.aetbx = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.groupBox1 = new GroupBox();
            this.messages = new ListBox();
            this.groupBox2 = new GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();

            resources.ApplyResources(this.iptbx, "iptbx");
            this.iptbx.Name = "iptbx";
         
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
     
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            resources.ApplyResources(this.portbx, "portbx");
            this.portbx.Name = "portbx";

            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";

            resources.ApplyResources(this.aetbx, "aetbx");
            this.aetbx.Name = "aetbx";

            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);

            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);

            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.messages);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;

            resources.ApplyResources(this.messages, "messages");
            this.messages.FormattingEnabled = true;
            this.messages.Name = "messages";

            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.iptbx);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.portbx);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.aetbx);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
        
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.MaximizeBox = false;
            base.Name = "PrintPanel";
            base.Load += new EventHandler(this.PrintPanel_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
        }

        // Nested Types
        private delegate void AddItemToListBoxDelegate(string str);
        private delegate void listClearDelegate();
    }
}
