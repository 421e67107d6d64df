/*
 * Lays out a row-by-column grid of images on a film-shaped page and sends it to a printer, a JPEG
 * file, or an encrypted file. Images go in through addImg, which can colour-invert them, and then
 * printGO picks the output. Printer output goes through printDoc_PrintPage; every path calls
 * RenderPrintPhysic, which draws a 300 dpi bitmap with header, footer, grid, optional watermark
 * text and document name, then applies grayscale and gamma lookup. RenderPrintPhysic and
 * printDoc_PrintPage turn densitye and densityb from Auto into Black and store that, so later
 * pages see Black. printGO and printDoc_PrintPage dispose the returned bitmap.
 */
using Dicom.Imaging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace NewScp.Utility
{
    public class Paper
    {
        public int row;
        public int col;
        /// <summary>
        /// After the constructor's landscape swap these hold the film's across and down size.
        /// RenderPrintPhysic multiplies them by Dpi when it gets no page size, so they are treated
        /// as inches.
        /// </summary>
        public float filmWidth;
        public float filmHeight;
        /// <summary>
        /// Filled in order by addImg and capped at row*col; index i is placed at row i/col and
        /// column i%col, both 0-based.
        /// </summary>
        private IList<Image> images;
        public bool isLandscape;
        public string FilmSizeId { get; set; }
        public string CallingAet { get; set; }
        public string docName = "";
        public bool colorSource = false;
        /// <summary>
        /// Background that printDoc_PrintPage clears the printer page to; densitye is the
        /// background of the rendered canvas itself.
        /// </summary>
        public Densityb densityb { get; set; }
        public Densitye densitye { get; set; }
        private static int Dpi = 300;
        private bool hascopyright;
        private PrintType printtype;
        /// <summary>
        /// Replaced by a new bitmap on every RenderPrintPhysic call and returned to the caller.
        /// </summary>
        private Bitmap canvas;
        public LayoutType layoutType = LayoutType.Center;
        public PrintDocument printDoc;
        /// <summary>
        /// Private and only ever true in this class, so licStr is reset to its initial text before
        /// each watermark is drawn.
        /// </summary>
        private bool nolicence = true;
        private string licStr = "在线打印所见皆为水印";

        /// <summary>
        /// widthScale and heightScale are swapped for landscape film, so filmWidth is always the
        /// side laid out across.
        /// </summary>
        public Paper(int _row, int _col, float widthScale, float heightScale, bool _isLandscape)
        {
            int res = ScpRuntime.GetInstance().pli.funCheck(2);
            if (_isLandscape)
            {
                this.filmWidth = heightScale;
                this.filmHeight = widthScale;
            }
            else
            {
                this.filmWidth = widthScale;
                this.filmHeight = heightScale;
            }
            this.row = _row;
            this.col = _col;
            images = new List<Image>(row * col);
            isLandscape = _isLandscape;
            printDoc = new PrintDocument();
            // With OriginAtMargins off and zero margins, the page's margin settings don't shift
            // where printDoc_PrintPage draws at (0,0).
            printDoc.OriginAtMargins = false;
            printDoc.DefaultPageSettings.Margins = new Margins(0, 0, 0,0);
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
        }

        public void setImg(int _rowNum, int _colNum, Image img)
        {
            // Row and column are 1-based: row 2, column 3 on a 4-column grid maps to index
            // 4*2-4+3-1 = 6. The list is created empty with only a capacity, so this indexer only
            // works on slots addImg has already filled.
            this.images[_rowNum * col - col + _colNum -1] = img;
        }
        public void setBackgroundToWhite()
        {
            // Changes only the canvas background used by RenderPrintPhysic, not the printer page
            // background densityb.
            densitye = Densitye.White;
        }
        public int getImgCount()
        {
            return this.images.Count;
        }
        /// <summary>
        /// Images beyond row*col are dropped silently. Inversion draws the image onto itself
        /// through a matrix that maps each channel c to 1-c and keeps alpha, so (200,50,0) becomes
        /// (55,205,255). The passed Image is changed in place, and Graphics.FromImage must accept
        /// its pixel format.
        /// </summary>
        public void addImg(Image img,bool colorReverse)
        {
            if (this.images.Count < col * row)
            {
                if (colorReverse)
                {
                    System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
                    float[][] clrMatrix ={
                   new float[] {-1, 0, 0, 0, 0},
                   new float[] {0, -1, 0, 0, 0},
                   new float[] {0, 0, -1, 0, 0},
                   new float[] {0, 0, 0, 1, 0},
                   new float[] {1, 1, 1, 0, 1}
                    };
                    Graphics g = Graphics.FromImage(img);
                    System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix(clrMatrix);
                    imageAttributes.SetColorMatrix(cm,
                               System.Drawing.Imaging.ColorMatrixFlag.Default,
                               System.Drawing.Imaging.ColorAdjustType.Bitmap);
                    g.DrawImage(img,
                                 new Rectangle(0, 0, img.Width, img.Height),
                                 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imageAttributes);
                    g.Dispose();
                    imageAttributes.Dispose();

                }
            this.images.Add(img);
            }
        }

    public void printGO(bool _hascopyright, PrintType type) {
            this.hascopyright = _hascopyright;
            this.printtype = type;
            if (this.printtype == PrintType.File)
            {
                // A result below 1 from feature check 9 logs a message and returns before anything
                // is rendered.
                int res = ScpRuntime.GetInstance().pli.funCheck(9);
                if (res < 1)
                {
                    ScpRuntime.GetInstance(). UI.AddItemToListBox(Properties.Resources.umfilenos);
                    return;
                }
                //获取Image
                // FilePrintSize is read as a width/height pair in hundredths of an inch, the same
                // units RenderPrintPhysic expects.
                Image rsBitmap = this.RenderPrintPhysic(FilePrintSize.Min, FilePrintSize.Max, hascopyright, PrintType.File);

                string picPath = ScpRuntime.GetInstance().GetMyCfg().ImgPath;
                if (!Directory.Exists(picPath))
                    Directory.CreateDirectory(picPath);
                // The name is the document name with ".pdf" removed. No extension is added,
                // although the data is JPEG.
                rsBitmap.Save(Path.Combine(picPath, this.printDoc.DocumentName.Replace(".pdf","")), System.Drawing.Imaging.ImageFormat.Jpeg);
                rsBitmap.Dispose();
                ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format(Properties.Resources.umfilenos, this.printDoc.DocumentName));
            }
            else
            {
                // TimesOverModal decides between a real print job and writing the rendered page to
                // an encrypted file.
                if (!this.TimesOverModal)
                {
                    // Print raises PrintPage, which printDoc_PrintPage handles to render and draw
                    // the page.
                    this.printDoc.Print();
                }
                else
                {
                    // Instead of printing, the page is rendered at the default printer's printable
                    // size and written encrypted to failnum/"printer,name.pnc" for CheckLastThenPrint.
                    PrinterSettings pp = this.printDoc.PrinterSettings;
                    PageSettings ps = pp.DefaultPageSettings;
                    float ww = 0, hh = 0;
                    RectangleF pa = ScpUtil.PrintableArea(ps);
                    if (ps.Landscape)
                    {
                        ww = pa.Height;
                        hh = pa.Width;
                    }
                    else
                    {
                        ww = pa.Width;
                        hh = pa.Height;
                    }
                    // The short and long sides are passed so the canvas is always portrait. It is
                    // rotated 90 degrees afterwards when the printable area is wider than it is
                    // tall.
                    Image localimg = RenderPrintPhysic(Math.Min(ww, hh), Math.Max(ww, hh), false, PrintType.Paper);
                    if (ww > hh)
                        localimg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    // DateTime.Now.Ticks makes the file name different on each call for the same
                    // printer.
                    string fileName = ps.PrinterSettings.PrinterName + ",times_over_by_seriessubject" + DateTime.Now.Ticks + ".pnc";
                    ScpUtil.EncryptImgToFile(localimg, fileName);
                    localimg.Dispose();
                    ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format(Properties.Resources.umbover, fileName));
                }
            }
        }
        public bool TimesOverModal { get; set; }
        /// <summary>
        /// Takes the page's printable area and swaps the sides in landscape. RenderPrintPhysic
        /// treats these values as hundredths of an inch.
        /// </summary>
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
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
            // Drops the last four characters of the document name, for example "scan.pdf" becomes
            // "scan". RenderPrintPhysic stamps this at the top left, and it stays set for later
            // pages.
            if (ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.FileAndMachineStamp)
                docName = this.printDoc.DocumentName.Substring(0, this.printDoc.DocumentName.Length - 4);
            Image localimg = RenderPrintPhysic(Math.Min(ww, hh), Math.Max(ww, hh), hascopyright, PrintType.Paper);
            if (ww > hh)
                localimg.RotateFlip(RotateFlipType.Rotate90FlipNone);
            // Auto is stored as Black here, so every later page of this Paper logs and clears to
            // Black.
            if (densityb == Densityb.Auto) {
                densityb = Densityb.Black;
                e.Graphics.Clear(Color.Black);
            } else if (densityb == Densityb.Black)
            {
                e.Graphics.Clear(Color.Black);
            }
            else if (densityb == Densityb.White)
            {
                e.Graphics.Clear(Color.White);
            }
            ScpRuntime.GetInstance().UI.AddItemToListBox("背景:" +densityb.ToString());
            // The 300 dpi bitmap is drawn scaled into the ww by hh page area at the origin.
            e.Graphics.DrawImage(localimg, 0, 0, ww, hh);
            localimg.Dispose();

            ScpRuntime.GetInstance().UI.AddItemToListBox(string.Format(Properties.Resources.umprtok, this.printDoc.PrinterSettings.PrinterName));
        }

        /// <summary>
        /// Returns the canvas bitmap. _width and _height are the short and long page sides; zero in
        /// either one falls back to the film size.
        /// </summary>
        public unsafe Image RenderPrintPhysic(float _width, float _height, bool hasCopyright, PrintType type)
        {
            float width = 0;
            float height = 0;
            if (_width == 0 || _height == 0)
            {
                // The fallback gives a portrait canvas whatever the film orientation is.
                width = Math.Min(filmWidth,filmHeight) * Dpi;
                height = Math.Max(filmWidth, filmHeight) * Dpi;
            }
            else
            {
                // Inputs are in hundredths of an inch; at 300 dpi an 8.5 inch side of 850 becomes
                // 2550 pixels. Zero in either dimension falls back to the film size in inches.
                width =  _width / 100 * Dpi;
                height =  _height / 100 * Dpi;
            }
            GraphicsUnit unit = GraphicsUnit.Pixel;
            // Sizes are cut to whole pixels; a 2550.9 wide value gives 2550.
            canvas = new Bitmap((int)width, (int)height);
            RectangleF desRect = new RectangleF(0, 0, width, height);
            Graphics g = Graphics.FromImage(canvas);
            // Auto is stored as Black, so later renders skip this branch.
            if (densitye == Densitye.Auto)
            {
                densitye = Densitye.Black;
                g.Clear(Color.Black);
            }
            else if (densitye == Densitye.Black)
                g.Clear(Color.Black);
            else if (densitye == Densitye.White)
                g.Clear(Color.White);
            ScpRuntime.GetInstance().UI.AddItemToListBox("板底:" + densitye.ToString());

            //header
            RectangleF rHeader = new RectangleF(0, 0, 0, 0);
            // The header and footer are drawn only when feature check 5 returns at least 1 and the
            // images are set. Each is sized by GetFillSize against the whole page.
            int res = ScpRuntime.GetInstance().pli.funCheck(5);
            if (ScpRuntime.header != null && res >= 1)
            {
                Image headerImg = (Image)(ScpRuntime.header.Clone());
                rHeader = Utils.Util.GetFillSize(desRect, headerImg.GetBounds(ref unit));
                rHeader.X = 0;
                rHeader.Y = 0;
                g.DrawImage(headerImg, rHeader);
                headerImg.Dispose();
            }
            RectangleF rFooter = new RectangleF(0, 0, 0, 0);
            if (ScpRuntime.footer != null && res >= 1)
            {
                Image footerImg = (Image)(ScpRuntime.footer.Clone());
                rFooter = Utils.Util.GetFillSize(desRect, footerImg.GetBounds(ref unit));
                rFooter.X = 0;
                // The footer sits on the bottom edge unless it is as tall as the page, in which
                // case it starts at the top.
                rFooter.Y = rFooter.Height < desRect.Height ? desRect.Height - rFooter.Height : 0;
                g.DrawImage(footerImg, rFooter);
                footerImg.Dispose();
            }

            RectangleF imgsize = RectangleF.Empty;
            float gridLongSide = 0f;
            float gridShortSide = 0f;
            //如果是横片
            if (this.isLandscape)
            {
                // For landscape film the grid is fitted against the swapped page (height by width)
                // and drawing is rotated 90 degrees clockwise. Rotated x then runs down the page
                // and rotated y runs leftwards, which is why trans_offset goes into X and each
                // cell is shifted by -width.
                imgsize = Utils.Util.GetFillSize(new RectangleF(0, 0, height, width), new RectangleF(0, 0, filmWidth, filmHeight));
                g.TranslateTransform(0, 0);
                g.RotateTransform(90);
            }
            else if (!this.isLandscape)
            {
                imgsize = Utils.Util.GetFillSize(desRect, new RectangleF(0, 0, filmWidth, filmHeight));
            }
            // gridLongSide is the long side of the fitted grid area and is compared against page
            // height to place it.
            gridLongSide = Math.Max(imgsize.Height, imgsize.Width);
            gridShortSide = Math.Min(imgsize.Height, imgsize.Width);

            float trans_offset = 0;
            // Up puts the grid just below the header, or against the bottom if the two overflow.
            // For example, with height 3300 and grid 2900, a 300 header gives offset 300, and a
            // 500 header gives 3300-2900 = 400.
            if (layoutType == LayoutType.Up)//显示在上面
            {
                if (rHeader.Height + gridLongSide < height) //大部分情况下，比较小的时候
                {
                    trans_offset = rHeader.Height;
                }
                //如果说比较特殊，比如页脚，删除的时候
                else
                {
                    trans_offset = height - gridLongSide;
                }
            }
            else if (layoutType == LayoutType.Down)
            {
                // Down puts the grid just above the footer. For example, with height 3300, footer
                // 200 and grid 2900, the offset is 3300-200-2900 = 200; on overflow the grid
                // starts at 0.
                if (rFooter.Height + gridLongSide < height)
                {
                    trans_offset = height - rFooter.Height - gridLongSide;
                }
                else
                {
                    trans_offset = 0;
                }
            }
            // Center keeps the X and Y that GetFillSize returned in imgsize.
            if (layoutType != LayoutType.Center)
            {
                if (isLandscape)
                {
                    imgsize.X = trans_offset;
                }
                else
                {
                    imgsize.Y = trans_offset;
                }
            }
            // Turns index i into a 0-based row and column. With col 3, i=4 gives 5%3=2, so rr 1
            // and cc 1; i=5 gives 6%3=0, so rr 6/3-1=1 and cc 2.
            for (int i = 0; i < images.Count; i++)
            {
                int rr;
                int cc;
                if ((i + 1) % col != 0)
                {
                    rr = (i + 1) / col + 1 - 1;
                    cc = (i + 1) % col - 1;
                }
                else
                {
                    rr = (i + 1) / col - 1;
                    cc = col - 1;
                }
                if (cc < 0)
                {
                    cc = 0;
                }
                if (rr < 0)
                {
                    rr = 0;
                }
                RectangleF rect = images[i].GetBounds(ref unit);
                // Each image keeps its aspect ratio inside its cell. If fitting it to the cell
                // height would overflow the cell width, it fills the width and is centred
                // vertically. For example, a 600x800 cell and a 1000x1000 image give
                // widthAtCellHeight 800 > 600, so the image is drawn 600x600 at vertical offset
                // (800-600)/2 = 100.
                float heightAtCellWidth = imgsize.Width / col * rect.Height / rect.Width;
                float widthAtCellHeight = imgsize.Height / row * rect.Width / rect.Height;
                RectangleF imageRect;
                if (widthAtCellHeight > imgsize.Width / col)
                    imageRect = new RectangleF(imgsize.Width / col * cc, imgsize.Height / row * rr + (imgsize.Height / row - heightAtCellWidth) / 2, imgsize.Width / col, heightAtCellWidth);
                else
                    imageRect = new RectangleF(imgsize.Width / col * cc + (imgsize.Width / col - widthAtCellHeight) / 2, imgsize.Height / row * rr, widthAtCellHeight, imgsize.Height / row);
                imageRect.Offset(imgsize.X, imgsize.Y);
                var rImg = images[i];
                if (this.isLandscape)
                    imageRect.Offset(0, -width);
                g.DrawImage(rImg, imageRect,rImg.GetBounds( ref unit), unit);
            }
           
            // Clears the landscape rotation so the watermark and the name are drawn in page
            // coordinates.
            g.ResetTransform();

            //信息
            if (hasCopyright)
            {
                if (nolicence)
                    licStr ="在线打印所见皆为水印";
                int fontsize = 50;
                SizeF s = g.MeasureString(licStr, new Font(FontFamily.GenericSerif, fontsize));

                Random r = new Random();
                for (int i = 0; i < 3; i++)
                {
                    int x = r.Next(0, (int)desRect.Width - (int)s.Width);
                    int y = r.Next(0, (int)desRect.Height - (int)s.Width);
                    System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
                    m.RotateAt(45, new PointF(x, y));
                    g.Transform = m;
                    g.FillRectangle(Brushes.LightGray, new RectangleF(new PointF(x, y), s));
                    g.DrawString(licStr, new Font(FontFamily.GenericSerif, fontsize), Brushes.DarkGray, new RectangleF(new PointF(x, y), s));
                    g.ResetTransform();
                }
            }
            if (!string.IsNullOrEmpty(this.docName))
            {
                SizeF s = g.MeasureString(this.docName, new Font(FontFamily.GenericSerif, 20));
                g.FillRectangle(Brushes.Gray, new RectangleF(new PointF(1, 1), s));
                g.DrawString(this.docName, new Font(FontFamily.GenericSerif, 20), Brushes.Black, new RectangleF(new PointF(1, 1), s));
            }
            g.Dispose();
            // The horizontal mirror is applied after all drawing, so the text is mirrored too.
            if (ScpRuntime.GetInstance().GetMyCfg().reverseImg)
            {
                canvas.RotateFlip(RotateFlipType.RotateNoneFlipX);
            }
            //灰度处理
            int colorRes = ScpRuntime.GetInstance().pli.funCheck(1);
            // The default is an identity table. When feature check 7 is above 0 it is replaced by
            // the configured table, which is indexed by byte values and so needs 256 entries.
            int[] gammaLut = new int[256];
            int i1 = 0;
            while (i1 < 256)
            {
                // The index is taken before i1++ runs, so each entry k gets the value k.
                gammaLut[i1] = i1++;
            } 
            int gammalutCount = ScpRuntime.GetInstance().pli.funCheck(7);
            if (gammalutCount > 0)
            {
                gammaLut = ScpRuntime.GetInstance().GetMyCfg().GetGammaLut();
            }
            // Locking as Format24bppRgb gives a 3-byte-per-pixel view whatever the canvas's own
            // format is; UnlockBits writes the changes back.
            System.Drawing.Imaging.BitmapData sourceBitmapData = canvas.LockBits(new Rectangle(0, 0, canvas.Width, canvas.Height),
              System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            byte* sourcePixelPtr = (byte*)sourceBitmapData.Scan0.ToPointer();
            int pixelOffset = 0;
            for (int j = 0; j < canvas.Height; j++)
            {
                // Rows are padded to a multiple of 4 bytes. A 1001-pixel row is (24024+31)/32*4 =
                // 3004 bytes, one more than 1001*3.
                pixelOffset = ((canvas.Width * 24 + 31) / 32 * 4) * j;
                for (int i = 0; i < canvas.Width; i++)
                {
                    // When feature check 1 returns 0 or less, each pixel is set to the average of
                    // its channels, for example (90,120,150) becomes 120.
                    if (!(colorRes > 0))
                    {
                        //彩色转灰度后赋值   
                        Byte gray = (Byte)((sourcePixelPtr[pixelOffset] + sourcePixelPtr[pixelOffset + 1] + sourcePixelPtr[pixelOffset + 2]) / 3);
                        sourcePixelPtr[pixelOffset] = gray;
                        sourcePixelPtr[pixelOffset + 1] = gray;
                        sourcePixelPtr[pixelOffset + 2] = gray;
                    }
                    // The gamma table is applied only for paper output; the JPEG file keeps the
                    // ungamma'd values.
                    if (type == PrintType.Paper)
                    {
                        sourcePixelPtr[pixelOffset] = (Byte)(gammaLut[sourcePixelPtr[pixelOffset]]);
                        sourcePixelPtr[pixelOffset + 1] = (Byte)(gammaLut[sourcePixelPtr[pixelOffset + 1]]);
                        sourcePixelPtr[pixelOffset + 2] = (Byte)(gammaLut[sourcePixelPtr[pixelOffset + 2]]);
                    }
                    pixelOffset += 3;
                }
            }
            canvas.UnlockBits(sourceBitmapData);
            return canvas;
        }

    }
}
