namespace NewScp {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class UILock2 : UserControl
    {
        public delegate void ToUnLock();

        private IContainer components;
        private TextBox textBox1;
        private Label label1;
        private Button button1;
        private Label label2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UILock2()
        {
            NewScp.Startup.ModuleInitializer.Initialize();
            this.components = null;
            this.InitializeComponent();
        }

        public string password
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.textBox1.Text;
            }
        }

        public event UILock2.ToUnLock unLockClick;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.unLockClick != null)
            {
                this.unLockClick();
                this.textBox1.Text = "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRunningState(bool isRunning)
        {
            if (isRunning)
            {
                this.label2.Text = NewScp.Properties.Resources.runningstatusok;
                this.label2.ForeColor = Color.DarkGreen;
            }
            else
            {
                this.label2.Text = NewScp.Properties.Resources.runningstatusnotok;
                this.label2.ForeColor = Color.DarkRed;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UILock2_Load(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs e)
        {
            using Pen pen = new Pen(this.BackColor, 0f);
            using SolidBrush brush = new SolidBrush(this.BackColor);
            e.Graphics.DrawRectangle(pen, 0, 0, this.Size.Width, this.Size.Height);
            e.Graphics.FillRectangle(brush, 0, 0, this.Size.Width, this.Size.Height);
            base.OnPaint(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UILock2));
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.button1 = new Button();
            this.label2 = new Label();
            this.SuspendLayout();
            resources.ApplyResources(this.textBox1, eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35b8));
            this.textBox1.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35b8);
            resources.ApplyResources(this.label1, eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x1be));
            this.label1.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x1be);
            resources.ApplyResources(this.button1, eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x20e));
            this.button1.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x20e);
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            resources.ApplyResources(this.label2, eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x1ce));
            this.label2.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x1ce);
            resources.ApplyResources(this, eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x88e));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35cc);
            this.Load += new EventHandler(this.UILock2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
