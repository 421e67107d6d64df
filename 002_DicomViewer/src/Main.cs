/*
 * Runs the viewer window: a toolbar with buttons and window center and width fields sits above a
 * zoomed picture box, with a read-only tag list on the right. Opening a file builds a new
 * ImgProcessor, fills the tag box, renders the image, and then ShowImage copies the bitmap and the
 * processor's window values into the controls. Apply parses the fields into the processor and
 * renders again. Every handler after Open depends on img, which stays null until a file has been
 * chosen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DicomViewer.Tests")]

namespace DicomViewer
{
    /// <summary>
    /// Main window: opens a file into an ImgProcessor (tags in the text box, image in the picture
    /// box), re-renders with the window center and width fields, saves the image, opens PrintPanel.
    /// </summary>
    public class Main : Form
    {
        /// <summary>
        /// Null until the first successful Open, which is why Apply and Save return early without
        /// it.
        /// </summary>
        private ImgProcessor img;
        private PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black };
        private TextBox tags = new TextBox { Dock = DockStyle.Right, Width = 440, Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both };
        private TextBox center = new TextBox { Name = "center", Width = 70 };
        private TextBox width = new TextBox { Name = "width", Width = 70 };

        public Main()
        {
            Text = "DicomViewer";
            ClientSize = new Size(1100, 700);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            bar.Controls.Add(MakeButton("Open...", OpenFile));
            bar.Controls.Add(new Label { Text = "Window center", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(center);
            bar.Controls.Add(new Label { Text = "Window width", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(width);
            bar.Controls.Add(MakeButton("Apply", ApplyWindow));
            bar.Controls.Add(MakeButton("Save as...", SaveImage));
            bar.Controls.Add(MakeButton("Print...", ShowPrintPanel));
            // WinForms docks controls in reverse order of addition. bar (Top) and tags (Right)
            // claim their edges first, and picture, added first, fills what is left; adding
            // picture last would let it sit under the other two.
            Controls.Add(picture);
            Controls.Add(tags);
            Controls.Add(bar);
        }

        private static Button MakeButton(string text, EventHandler click)
        {
            Button b = new Button { Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }

        private void OpenFile(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog { Filter = "DICOM (*.dcm)|*.dcm|Images (*.png;*.jpg;*.bmp)|*.png;*.jpg;*.bmp|All files|*.*" };
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            // A cancelled dialog returns before this line, so the previous image and tags stay as
            // they were.
            img = new ImgProcessor(dlg.FileName);
            tags.Text = "";
            // Tags are written before getImg renders, and ShowImage must follow getImg because it
            // reads the gdiImg that getImg produced.
            img.readAndShow(tags);
            img.getImg();
            ShowImage();
        }

        private void ApplyWindow(object sender, EventArgs e)
        {
            if (img == null) return;
            // TryParse writes straight into the fields and sets them to 0 when parsing fails. For
            // example, typing "abc" as the center renders with center 0.
            int.TryParse(center.Text, out img.windowCenter);
            int.TryParse(width.Text, out img.windowWidth);
            img.getImg();
            ShowImage();
        }

        private void ShowImage()
        {
            picture.Image = img.gdiImg;
            // The processor's values are written back to the fields, so a rejected entry shows up
            // as the 0 that was actually used.
            center.Text = img.windowCenter.ToString();
            width.Text = img.windowWidth.ToString();
        }

        private void SaveImage(object sender, EventArgs e)
        {
            // Nothing is offered for saving until an image has been rendered.
            if (img == null || img.gdiImg == null) return;
            SaveFileDialog dlg = new SaveFileDialog { Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp" };
            if (dlg.ShowDialog(this) == DialogResult.OK) img.saveAs(dlg.FileName);
        }

        private void ShowPrintPanel(object sender, EventArgs e)
        {
            // One panel for the whole run, so print jobs still running update its list.
            if (DcmViewerRuntime.printPanel == null) DcmViewerRuntime.printPanel = new PrintPanel();
            DcmViewerRuntime.printPanel.ShowDialog(this);
        }
    }
}
