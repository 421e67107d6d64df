using System.Windows.Forms;
using Utils;

namespace NewScp
{
    /// <summary>
    /// Asks before the window is locked: Yes locks, No leaves it.
    /// </summary>
    public class LockConfirm : MyConfirmBox
    {
        public Button yes => (Button)AcceptButton;
        public Button no => (Button)CancelButton;

        public LockConfirm() : base("锁定界面？解锁需要界面密码。")
        {
            Text = "锁定";
            yes.Text = "锁定";
            no.Text = "取消";
        }
    }
}
