/*
 * Prints a stored image to a named printer. Print sets the printer and starts the job, and the
 * PrintPage handler stretches PrintData over the printable area, swapping width and height in
 * landscape.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace NewScp.Utility
{
    public class ReprintInfo
    {
        public string PrinterName { get; set; }
        public string FileName { get; set; }
        public string SourceFileName { get; set; }
        public Image PrintData { get; set; }

        private PrintDocument PrintDoc { get; set; }
        public ReprintInfo()
        {
            PrintDoc = new PrintDocument();
            PrintDoc.PrintPage += PrintDoc_PrintPage;
        }
        private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {

            float ww = 0, hh = 0;
            RectangleF pa = ScpUtil.PrintableArea(e.PageSettings);
            if (e.PageSettings.Landscape)
            {
                ww = pa.Height;
                hh = pa.Width;
            }
            else
            {
                ww = pa.Width;
                hh = pa.Height;
            }
            // PrintData must be set before Print. It is drawn with no aspect correction and no
            // rotation.
            e.Graphics.DrawImage(this.PrintData, 0, 0, ww, hh);
        }
        public void Print()
        {
            PrintDoc.PrinterSettings.PrinterName = this.PrinterName;
            PrintDoc.Print();
        }
    }
}
