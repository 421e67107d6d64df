/*
 * Turns an image file into a GDI+ image for display: a .dcm file goes through its DICOM dataset,
 * and any other existing file is loaded directly. The constructor only opens the file, readAndShow
 * dumps the dataset into a text box and caches it in tags, and getImg reads geometry and window
 * from those tags before calling convertTo8, so readAndShow must run before getImg on a DICOM
 * file. convertTo8 maps stored values through rescale and a window to 8-bit gray, or copies
 * three-sample pixels as RGB, then rewinds the pixel reader so a later call can convert again with
 * a new window. Each finished image gets text drawn on it and is published to
 * DcmViewerRuntime.currentImg.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using Dicom.Imaging;

using Dicom.Data;

namespace DicomViewer
{
    public class ImgProcessor
    {
        /// <summary>
        /// Both window fields at zero means no window is known yet; getImg then rereads every tag,
        /// and convertTo8 picks its own window from the pixel range.
        /// </summary>
        public int windowWidth;
        public int windowCenter;
        private string fileName;
        private DicomImage dcmimg;
        private DcmDataset tags;
        /// <summary>
        /// Only ever set to true, so convertTo8 always receives little-endian here.
        /// </summary>
        private bool isLittleEndian;
        private int dataLen;
        private int validLen;
        private int hibit;
        private bool signed;
        private float rescaleSlope;
        private float rescaleIntercept;
        private int colors;

        int rows;
        int cols;

        private Image gdiImage;
        public Image gdiImg
        {
            get { return this.gdiImage; }
            set { this.gdiImage = value; }
        }
        /// <summary>
        /// A missing file returns early with fileName and dcmimg left null, so getImg later
        /// produces no image but still returns true.
        /// </summary>
        public ImgProcessor(string fileName)
        {
            this.tags = null;
            isLittleEndian = true;
            rescaleSlope = 1;
            rescaleIntercept = 0;

            FileInfo fi = new FileInfo(fileName);
            if (!fi.Exists)
            {
                return;
            }
            DcmViewerRuntime.currentFileName = fileName;
            // Only a .dcm extension, in any case, gets a DicomImage; other files keep dcmimg null
            // and getImg loads them as ordinary images.
            if (fi.Extension.ToLower() == ".dcm")
            {
                dcmimg = new DicomImage(fileName);

            }
            this.fileName = fileName;
        }

        /// <summary>
        /// The only place tags is assigned, which getImg depends on for DICOM files.
        /// </summary>
        internal void readAndShow(TextBox textBox1)
        {
            if (dcmimg == null) return;
            if (dcmimg.Dataset != null)
            {

                textBox1.Text = dcmimg.Dataset.Dump();
                tags = dcmimg.Dataset;
            }

        }

        /// <summary>
        /// Always returns true, whether or not an image was produced.
        /// </summary>
        internal bool getImg()
        {
            if (dcmimg != null)
            {
                // Geometry, bit layout and rescale are read only on this pass; once a window is
                // set, the else branch reuses the cached values with the current window. Without
                // window tags both fields stay zero, so every call rereads the tags.
                if (this.windowCenter == 0 && this.windowWidth == 0)
                {
                    rows = tags.GetUS(DicomTags.Rows).GetValue();
                    cols = tags.GetUS(DicomTags.Columns).GetValue();
                    colors = tags.GetUS(DicomTags.SamplesPerPixel).GetValue();
                    dataLen = tags.GetUS(DicomTags.BitsAllocated).GetValue();
                    validLen = tags.GetUS(DicomTags.BitsStored).GetValue();
                    signed = tags.GetUS(DicomTags.PixelRepresentation).GetValue() != 0;
                    hibit = tags.GetUS(DicomTags.HighBit).GetValue();

                    // Both tags must be present for either to be used; a value that fails to parse
                    // falls back to slope 1 or intercept 0.
                    if (tags.Contains(DicomTags.RescaleIntercept) && tags.Contains(DicomTags.RescaleSlope))
                    {
                        if (!float.TryParse(tags.GetDS(DicomTags.RescaleSlope).GetValue(), out rescaleSlope))
                            rescaleSlope = 1;
                        if (!float.TryParse(tags.GetDS(DicomTags.RescaleIntercept).GetValue(), out rescaleIntercept))
                            rescaleIntercept = 0;
                    }

                    // Window center and width are decimal strings ("40.5"), kept here to the nearest integer.
                    float dsValue;
                    if (dcmimg.Dataset.Contains(DicomTags.WindowCenter) && float.TryParse(dcmimg.Dataset.GetDS(DicomTags.WindowCenter).GetValue(), NumberStyles.Float, CultureInfo.InvariantCulture, out dsValue))
                        windowCenter = (int)Math.Round(dsValue);
                    if (dcmimg.Dataset.Contains(DicomTags.WindowWidth) && float.TryParse(dcmimg.Dataset.GetDS(DicomTags.WindowWidth).GetValue(), NumberStyles.Float, CultureInfo.InvariantCulture, out dsValue))
                        windowWidth = (int)Math.Round(dsValue);

                    // The PixelData reader is passed directly; convertTo8 seeks it back to the
                    // start, so this same reader serves the next call.
                    gdiImg = convertTo8(tags.GetElement(DicomTags.PixelData).ByteBuffer.Reader, colors, isLittleEndian, signed, (short)(hibit), dataLen, rescaleSlope, rescaleIntercept, windowCenter, windowWidth, cols, rows);
                }
                else
                {
                    gdiImg = convertTo8(tags.GetElement(DicomTags.PixelData).ByteBuffer.Reader, colors, isLittleEndian, signed, (short)(hibit), dataLen, rescaleSlope, rescaleIntercept, windowCenter, windowWidth, cols, rows);
                }
            }
            else if (this.fileName != null)
            {
                gdiImg = Image.FromFile(this.fileName);
            }
            if (gdiImg != null)
            {
                Random rd = new Random();
                Graphics g = Graphics.FromImage(gdiImg);

                // Font size follows the mean side length in integer arithmetic: a 512 by 512 image
                // gives (512+512)/2*30/512 = 30.
                Font font = new Font(FontFamily.GenericSerif, (gdiImg.Width + gdiImg.Height) / 2 * 30 / 512);
                Size sz = TextRenderer.MeasureText("???", font);
                // The random position keeps the measured text box inside the image.
                g.DrawString("???", font, Brushes.Silver,
                    new Point(rd.Next(0, gdiImg.Width - sz.Width), rd.Next(0, gdiImg.Height - sz.Height)));
                font.Dispose();
                g.Dispose();
                DcmViewerRuntime.currentImg = gdiImg;
            }
            return true;
        }


        /// <summary>
        /// Returns a new 24-bit bitmap of width by height; for colors other than 1 or 3 no pixels
        /// are written and it keeps the green fill below. A window center and width of zero ask for
        /// an automatic window.
        /// </summary>
        public unsafe Bitmap convertTo8(BinaryReader streamdata, int colors, bool littleEndian, bool signed, short nHighBit, int dataLen, float rescaleSlope, float rescaleIntercept, float windowCenter, float windowWidth, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);

            g.Clear(Color.Green);
            g.Dispose();
            System.Drawing.Imaging.BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // The gray branch reads one stored value per pixel, so this is a pixel count, not a
            // byte count.
            long imgTotalLen = width * height;
            if (colors == 3)
            {
                // Samples arrive as R, G, B per pixel and are written reversed because 24bpp GDI+
                // rows hold blue first.
                byte* imgPtr = (byte*)bitmapData.Scan0;
                int index = 0;
                for (int n = 0; n < bitmap.Height; n++)
                {
                    for (int m = 0; m < bitmap.Width; m++)
                    {
                        imgPtr[index + 2] = streamdata.ReadByte();
                        imgPtr[index + 1] = streamdata.ReadByte();
                        imgPtr[index] = streamdata.ReadByte();
                        index += 3;
                    }
                    // Skips the padding at the end of each row so the next row starts at a
                    // multiple of Stride.
                    index += (bitmapData.Stride - bitmap.Width * 3);
                }
            }
            else if (colors == 1)
            {
                byte* imgPtr = (byte*)bitmapData.Scan0;

                // The first pixel overwrites min and max, so this starting value is never used in
                // scaling.
                int min = ~(0xFFFF << (nHighBit + 1));
                int max = 0;
                int index = 0;
                for (int i = 0; i < imgTotalLen; i++)
                {
                    // Mask of the bits above the high bit; for nHighBit 11, 0xFFFF << 12 cast to
                    // short is 0xF000, so ~upperBits keeps the 12 stored bits.
                    short upperBits = ((short)(0xFFFF << (nHighBit + 1)));
                    short signBit;
                    int d = 0;
                    // Reads dataLen/8 bytes per pixel, for example 2 for 16-bit allocation.
                    byte[] byteBuff = streamdata.ReadBytes((dataLen / 8) * colors);

                    // A high bit from 8 to 15 means a two-byte value; big-endian bytes are swapped
                    // before BitConverter reads them.
                    if (nHighBit <= 15 && nHighBit > 7)
                    {
                        if (!littleEndian)
                        {
                            Array.Reverse(byteBuff, 0, 2);
                        }

                        if (!signed)
                        {
                            d = ~upperBits & BitConverter.ToUInt16(byteBuff, 0);
                        }
                        else
                        {
                            // Sign extension: with nHighBit 11 the sign bit is 0x800, so a raw
                            // 0x0FFF ORed with 0xF000 becomes 0xFFFF, read as -1, while 0x07FF
                            // stays 2047.
                            signBit = (short)(0x1 << nHighBit);

                            if (byteBuff != null && byteBuff.Length > 0)
                            {
                                if ((BitConverter.ToInt16(byteBuff, 0) & signBit) != 0)
                                    d = (short)(BitConverter.ToInt16(byteBuff, 0) | upperBits);
                                else d = (short)(~upperBits & BitConverter.ToInt16(byteBuff, 0));
                            }

                        }
                    }
                    else if (nHighBit <= 7)
                    {
                        // Single-byte values use only byteBuff[0], masked or sign-extended the
                        // same way with the smaller high bit.
                        if (!signed)
                        {
                            upperBits = ((short)(0xFFFF << (nHighBit + 1)));
                            d = (short)(~upperBits & byteBuff[0]);
                        }
                        else
                        {
                            upperBits = ((short)(0xFFFF << (nHighBit + 1)));
                            signBit = (short)(0x1 << nHighBit);
                            if ((byteBuff[0] & signBit) != 0)
                                d = (short)(byteBuff[0] | upperBits);
                            else d = (short)(~upperBits & byteBuff[0]);
                        }
                    }
                    // Modality rescale, truncated toward zero: slope 1 and intercept -1024 turn a
                    // stored 1000 into -24.
                    if (rescaleSlope != 1 || rescaleIntercept != 0)
                    {
                        d = (int)(d * rescaleSlope + rescaleIntercept);
                    }

                    if (windowCenter != 0 || windowWidth != 0)
                    {
                        // Linear window: windowmin maps to 0 and windowmin plus width to 255,
                        // clamped outside. Center 40 and width 400 give windowmin -160 and scale
                        // 0.6375, so d = 100 becomes 165.75 and byte 165.
                        float windowmin = windowCenter - windowWidth / 2;
                        float scale = 255f / windowWidth;
                        float gray = (d - windowmin) * scale;

                        if (gray < 0) gray = 0;
                        else if (gray > 255) gray = 255;

                        imgPtr[index++] = (byte)gray;
                        imgPtr[index++] = (byte)gray;
                        imgPtr[index++] = (byte)gray;

                        // After the last pixel of a row, index jumps over the row padding.
                        if ((i + 1) % width == 0)
                        {
                            index += (bitmapData.Stride - width * 3);
                        }
                    }
                    else
                    {
                        // Running min and max are kept for the second pass; the gray written here
                        // uses only the range seen so far.
                        if (i == 0)
                        {
                            max = min = d;
                        }
                        else
                        {
                            if (d < min) min = d;
                            if (d > max) max = d;
                        }

                        float scale;
                        // A flat range would divide by zero, so scale falls back to 1 and every
                        // pixel maps to 0.
                        if (max != min) scale = 255f / (max - min);
                        else scale = 1;

                        float gray = (d - min) * scale;

                        if (gray < 0) gray = 0;
                        else if (gray > 255) gray = 255;

                        imgPtr[index++] = (byte)gray;
                        imgPtr[index++] = (byte)gray;
                        imgPtr[index++] = (byte)gray;

                        if ((i + 1) % width == 0)
                        {
                            index += (bitmapData.Stride - width * 3);
                        }
                    }
                }
                // Without a window the pass above scaled each pixel by the range read so far; draw again
                // with the whole image's range as the window, which maps min to 0 and max to 255 alike.
                if (windowCenter == 0 && windowWidth == 0 && max != min)
                {
                    bitmap.UnlockBits(bitmapData);
                    bitmap.Dispose();
                    // The reader is rewound so the second pass rereads every pixel from the start.
                    streamdata.BaseStream.Seek(0, SeekOrigin.Begin);
                    // With min 100 and max 300 the window is center 200, width 200, so windowmin
                    // is 100, scale 1.275, and d = 300 maps to 255. The width is nonzero, so this
                    // call does not recurse again.
                    return convertTo8(streamdata, colors, littleEndian, signed, nHighBit, dataLen, rescaleSlope, rescaleIntercept, (min + max) / 2f, max - min, width, height);
                }
            }

            bitmap.UnlockBits(bitmapData);

            // Rewinding leaves the reader ready for the next convertTo8 call on the same
            // PixelData.
            streamdata.BaseStream.Seek(0, SeekOrigin.Begin);
            return bitmap;
        }

        /// <summary>
        /// The format comes from the text after the last dot, in any case; other extensions save
        /// nothing, and a name with no dot makes Substring receive -1 and throw.
        /// </summary>
        internal void saveAs(string filename)
        {
            String suffix = filename.Substring(filename.LastIndexOf('.'));
            switch (suffix.ToLower())
            {
                case ".jpg":
                    this.gdiImg.Save(filename, System.Drawing.Imaging.ImageFormat.Jpeg);
                    break;
                case ".bmp":
                    this.gdiImg.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
                    break;
                case ".png":
                    this.gdiImg.Save(filename, System.Drawing.Imaging.ImageFormat.Png);
                    break;

            }

        }

    }
}
