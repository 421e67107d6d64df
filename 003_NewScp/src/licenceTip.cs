/*
 * Shows the current licence type, the hardware ID and the remaining billing, and takes a licence
 * code to register. Register passes the trimmed code to WriteDiskLicence. If that returns false
 * the dialog stays open and the callback is skipped; otherwise the callback runs and the dialog
 * closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NewScp.Properties;
using Utils;

namespace NewScp
{
    /// <summary>
    /// Licence dialog: licence type, hardware ID and billing; a licence code is written through
    /// ProductLicenseEntity.WriteDiskLicence and the callback runs once it was written.
    /// </summary>
    public class licenceTip : Form
    {
        private ConfigAfter after;
        private ScpRuntime rt;
        public Label info = new Label { Location = new Point(12, 12), Size = new Size(420, 70) };
        public TextBox code = new TextBox { Location = new Point(12, 90), Size = new Size(420, 60), Multiline = true };
        public Button register = new Button { Location = new Point(276, 160), Size = new Size(75, 25), Text = "注册" };
        public Button close = new Button { Location = new Point(357, 160), Size = new Size(75, 25), Text = "关闭", DialogResult = DialogResult.Cancel };

        public licenceTip(ScpRuntime _rt, ConfigAfter _after)
        {
            rt = _rt;
            after = _after;
            Text = "授权";
            ClientSize = new Size(444, 197);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            licType lt = rt.pli.GetLicTypeEnum();
            // free and times get their own texts, and any other licence type gets lictype2.
            info.Text = (lt == licType.free ? Resources.lictype0 : lt == licType.times ? Resources.lictype1 : Resources.lictype2)
                + "\n" + string.Format(Resources.umhardware, rt.HardwareID)
                + "\n" + string.Format(Resources.umleftbilling, rt.pli.billing >= 0 ? rt.pli.billing.ToString() : Resources.billingunlimited);
            register.Click += (s, e) =>
            {
                // Surrounding whitespace from a pasted code is trimmed before it is written.
                if (!rt.pli.WriteDiskLicence(code.Text.Trim())) return;
                after?.Invoke();
                Close();
            };
            // Escape triggers close, whose DialogResult ends the dialog without registering.
            CancelButton = close;
            Controls.AddRange(new Control[] { info, code, register, close });
        }
    }
}
