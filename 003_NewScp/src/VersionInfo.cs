using System.Drawing;
using System.Windows.Forms;
using NewScp.Properties;

namespace NewScp
{
    /// <summary>
    /// Version dialog: program name and version.
    /// </summary>
    public class VersionInfo : Form
    {
        public Label info = new Label { Location = new Point(12, 12), Size = new Size(320, 60) };
        public Button ok = new Button { Location = new Point(257, 80), Size = new Size(75, 25), Text = "确定", DialogResult = DialogResult.OK };

        public VersionInfo(ScpRuntime rt)
        {
            Text = "版本";
            ClientSize = new Size(344, 117);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            info.Text = (rt.GetMyCfg().oemTitle ?? "DICOM Print SCP") + "\n" + string.Format(Resources.umversion, rt.currentVersion);
            AcceptButton = CancelButton = ok;
            Controls.AddRange(new Control[] { info, ok });
        }
    }
}
