using System.Drawing;
using System.Windows.Forms;

namespace NewScp
{
    /// <summary>
    /// Asks before the window is locked: Yes locks, No leaves it.
    /// </summary>
    public class LockConfirm : Form
    {
        public Button yes = new Button { Location = new Point(102, 50), Size = new Size(75, 25), Text = "锁定", DialogResult = DialogResult.Yes };
        public Button no = new Button { Location = new Point(183, 50), Size = new Size(75, 25), Text = "取消", DialogResult = DialogResult.No };

        public LockConfirm()
        {
            Text = "锁定";
            ClientSize = new Size(270, 87);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            AcceptButton = yes;
            CancelButton = no;
            Controls.AddRange(new Control[] { new Label { Location = new Point(12, 15), Size = new Size(246, 25), Text = "锁定界面？解锁需要界面密码。" }, yes, no });
        }
    }
}
