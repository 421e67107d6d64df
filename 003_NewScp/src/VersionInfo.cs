/*
 * Shows the configured OEM title, or a default title, above the formatted version string, with one
 * button that both confirms and cancels.
 */
using System.Windows.Forms;
using NewScp.Properties;
using Utils;

namespace NewScp
{
    /// <summary>
    /// Version dialog: program name and version.
    /// </summary>
    public class VersionInfo : MyMessageBox
    {
        public Label info => msgLabel;
        public Button ok => (Button)AcceptButton;

        public VersionInfo(ScpRuntime rt)
            : base((rt.GetMyCfg().oemTitle ?? "DICOM Print SCP") + "\n" + string.Format(Resources.umversion, rt.currentVersion))
        {
            Text = "版本";
            ok.Text = "确定";
            // Escape and Enter both act through the same button.
            CancelButton = ok;
        }
    }
}
