namespace NewScp {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Unlock : Form
    {
        private string storedPassword;
        private IContainer components;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private Label label2;
        private Button button2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Unlock(string _password)
        {
            NewScp.Startup.ModuleInitializer.Initialize();
            this.components = null;
            this.InitializeComponent();
            this.storedPassword = _password;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.storedPassword))
            {
                base.DialogResult = DialogResult.Yes;
                base.Close();
            }
            else
            {
                if (this.textBox1.Text == this.storedPassword)
                {
                    base.DialogResult = DialogResult.Yes;
                    base.Close();
                }
                else
                {
                    this.label2.Text = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35de);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Unlock_Load(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button2_Click(object sender, EventArgs e)
        {
            base.Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Unlock));
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.label2 = new Label();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x1b, 0x1c);
            this.label1.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x1be);
            this.label1.Size = new Size(0x65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35ea);
            this.textBox1.Location = new Point(0x86, 0x19);
            this.textBox1.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35b8);
            this.textBox1.PasswordChar = '*';
            this.textBox1.Size = new Size(100, 0x15);
            this.textBox1.TabIndex = 1;
            this.button1.Location = new Point(0x5c, 0x5f);
            this.button1.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x20e);
            this.button1.Size = new Size(0x4b, 0x17);
            this.button1.TabIndex = 2;
            this.button1.Text = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x35fe);
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Red;
            this.label2.Location = new Point(0x1b, 60);
            this.label2.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x1ce);
            this.label2.Size = new Size(0, 12);
            this.label2.TabIndex = 3;
            this.button2.DialogResult = DialogResult.Cancel;
            this.button2.Location = new Point(0xc0, 0x5b);
            this.button2.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x220);
            this.button2.Size = new Size(0, 0);
            this.button2.TabIndex = 4;
            this.button2.Text = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x3606);
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button2;
            base.ClientSize = new Size(0x126, 0x97);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.label1);
            base.Icon = (Icon) resources.GetObject(eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x996));
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x360e);
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = eDyvLNuENDt5Xi1U2C.eMkRAGiwWjoDYbbEc1.exnYuFjoV(0x361e);
            base.Load += new EventHandler(this.Unlock_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
