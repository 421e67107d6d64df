/*
 * A WinForms dialog that shows one centered message above a bottom button bar. MyMessageBox offers
 * OK, and MyConfirmBox replaces that with No and Yes. When the form is shown with ShowDialog, each
 * button closes it with its DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// 提示框
    /// </summary>
    public class MyMessageBox : Form
    {
        protected Label msgLabel = new Label();
        protected FlowLayoutPanel buttons = new FlowLayoutPanel();

        public MyMessageBox(string msg)
        {
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 140);
            msgLabel.Text = msg;
            msgLabel.Dock = DockStyle.Fill;
            msgLabel.TextAlign = ContentAlignment.MiddleCenter;
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 36;
            // Right-to-left flow puts the first button added at the far right, so OK sits
            // rightmost, and in the confirm box No sits right of Yes.
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Controls.Add(msgLabel);
            Controls.Add(buttons);
            // Enter presses this button.
            AcceptButton = AddButton("OK", DialogResult.OK);
        }

        protected Button AddButton(string text, DialogResult result)
        {
            Button b = new Button();
            b.Text = text;
            b.DialogResult = result;
            buttons.Controls.Add(b);
            return b;
        }
    }

    /// <summary>
    /// 确认框，回答 DialogResult.Yes 或 No
    /// </summary>
    public class MyConfirmBox : MyMessageBox
    {
        public MyConfirmBox(string msg) : base(msg)
        {
            // Removes the OK button that the base constructor added before No and Yes are added;
            // Esc then answers No and Enter answers Yes.
            buttons.Controls.Clear();
            CancelButton = AddButton("No", DialogResult.No);
            AcceptButton = AddButton("Yes", DialogResult.Yes);
        }
    }
}
