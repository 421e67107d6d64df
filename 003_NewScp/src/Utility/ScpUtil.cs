/*
 * Turns raw DICOM pixel data into 24-bit bitmaps and drives the print side of the server around a
 * shared table of films kept in ScpRuntime. filmJobList is the single entry point to that table.
 * Under the FilmJobs.SyncRoot lock it adds films and fills them with images whose relate ids
 * match. Once a film holds row times col images, it prints the film through printAction and drops
 * it. printAction sends a film to file, printer or both, according to the configuration and the
 * level funCheck reports. Images can also be encrypted into the failnum folder, and
 * CheckLastThenPrint later decrypts, prints and deletes the *.pnc files found there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dicom;
using Dicom.Log;
using Dicom.Network;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Utils;

namespace NewScp.Utility
{
    public class ScpUtil
    {
        /// <summary>
        /// The page's printable area. Mono leaves it empty; the paper size (portrait too, as the
        /// printable area is) stands in for it then.
        /// </summary>
        public static RectangleF PrintableArea(PageSettings ps)
        {
            // Falls back only when the area is empty; the fallback starts at 0,0 and so covers the
            // whole paper.
            return ps.PrintableArea.IsEmpty ? new RectangleF(0, 0, ps.PaperSize.Width, ps.PaperSize.Height) : ps.PrintableArea;
        }

        /// <summary>
        /// Builds a width by height 24bpp bitmap from the stream. Three-sample data is copied byte
        /// for byte into B,G,R order. One-sample data is masked to its stored bits, rescaled,
        /// windowed to 0..255 and written as gray. Exactly one image's worth of bytes is read from
        /// streamdata, so the reader must sit at the first pixel. colorSource reports whether any
        /// color pixel has unequal channels; it stays false for one-sample data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        unsafe public static Bitmap convertTo8(int planar, BinaryReader streamdata,
                                    int colors, bool littleEdition, bool signed, short nHighBit,
                                    int dataLen, int validLen, float rescaleSlope,
                                    float rescaleIntercept, float windowCenter, float windowWidth,int width,int height, out bool colorSource)
        {
            Bitmap bmpDestination = new Bitmap(width, height);
            Graphics gDestination = Graphics.FromImage(bmpDestination);
            // Any pixel the branches below don't write keeps this green, which is what a colors
            // value other than 1 or 3, or a planar value other than 0 or 1, leaves behind.
            gDestination.Clear(Color.Green);
            gDestination.Dispose();
            // Locking as 24bpp gives three bytes per pixel in B,G,R order, with each row Stride
            // bytes long; the writes reach the bitmap at UnlockBits.
            BitmapData bmpData = bmpDestination.LockBits(new Rectangle(0, 0, bmpDestination.Width, bmpDestination.Height), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            long imgLen = width * height;
            colorSource = false;
            if (colors == 3)
            {
                byte* m_pBits = (byte*)(void*)bmpData.Scan0;
                int bufpos = 0;
                int planeIndex = 0;
                switch (planar)
                {
                    //  RGB RGB RGB
                    case 0:
                        {
                            for (int y = 0; y < bmpDestination.Height; y++)
                            {
                                // Row start is the row's byte count rounded up to a multiple of 4.
                                // For width 5, (120 + 31) / 32 * 4 = 16 bytes, 15 of them used and
                                // 1 padding.
                                bufpos = (width * 24 + 31) / 32 * 4 * y;
                                for (int x = 0; x < bmpDestination.Width; x++)
                                {
                                    // The stream holds R,G,B but the bitmap stores B,G,R, so red
                                    // lands at offset 2 and blue at offset 0.
                                    m_pBits[bufpos + 2] = streamdata.ReadByte();//R
                                    m_pBits[bufpos + 1] = streamdata.ReadByte();//G
                                    m_pBits[bufpos + 0] = streamdata.ReadByte();//B
                                    // One pixel with unequal channels is enough; colorSource is
                                    // never reset to false afterwards.
                                    if (m_pBits[bufpos + 2] != m_pBits[bufpos + 1] || m_pBits[bufpos + 1] != m_pBits[bufpos + 0])
                                    {
                                        colorSource = true;
                                    }
                                    bufpos += 3;
                                }
                            }
                            break;
                        }
                    //  RRR... GGG... BBB...
                    case 1:
                        {
                            // Each plane is width times height bytes; planeIndex walks all three
                            // in step, one pixel at a time, independent of row padding.
                            byte[] r = streamdata.ReadBytes(height * width);
                            byte[] g = streamdata.ReadBytes(height * width);
                            byte[] b = streamdata.ReadBytes(height * width);
                            for (int y = 0; y < bmpDestination.Height; y++)
                            {
                                bufpos = (width * 24 + 31) / 32 * 4 * y;
                                for (int x = 0; x < bmpDestination.Width; x++)
                                {
                                    m_pBits[bufpos] = b[planeIndex];//B
                                    m_pBits[bufpos + 1] = g[planeIndex];//G
                                    m_pBits[bufpos + 2] = r[planeIndex];//R
                                    if (m_pBits[bufpos + 2] != m_pBits[bufpos + 1] || m_pBits[bufpos + 1] != m_pBits[bufpos + 0])
                                    {
                                        colorSource = true;
                                    }
                                    bufpos += 3;
                                    planeIndex += 1;
                                }
                            }
                            break;
                        }
                }
            }
            else if (colors == 1)
            {
                byte* m_pBits = (byte*)(void*)bmpData.Scan0;
                int minPixvalue = ~(0xffff << (nHighBit + 1));
                int maxPixvalue = 0;
                int bufpos =0;
                for (int i = 0; i < imgLen; i++)
                {
                    // Ones in every bit above nHighBit within 16 bits. For nHighBit 11, 0xffff <<
                    // 12 is 0xFFFF000 and the cast keeps 0xF000.
                    Int16 highBitsMask16 = (short)(0xffff << (nHighBit + 1)); //0b1111111110000000
                    Int16 signBit16;
                    byte[] pixDatas =null;
                    int pixValue = 0;
                    // dataLen / 8 * colors bytes per sample: 2 for 16 allocated bits, 1 for 8. The
                    // two-byte parsing below needs at least 2 bytes here.
                    pixDatas = streamdata.ReadBytes(dataLen / 8 * colors);
                    // An nHighBit above 15 matches neither branch and leaves pixValue at 0.
                    if (nHighBit <= 15 && nHighBit > 7) //10、11、12、13、14、15
                    {
                        //两个字节
                        if (!littleEdition)
                            Array.Reverse(pixDatas, 0, 2);
                        // Unsigned samples have the bits above nHighBit cleared. With nHighBit 11,
                        // a raw 0xF123 becomes 0x0123, which is 291.
                        if (!signed)//无符号数  最高位为1补0，否则为0
                        {
                            //补0
                            pixValue = ~highBitsMask16 & BitConverter.ToUInt16(pixDatas, 0);
                        }
                        else //有符号数，符号位（第nHightBit位）若为1流进高位补1，否则后面的位数补0
                        {
                            // For signed samples, a set bit nHighBit fills the upper bits with
                            // ones so the Int16 is negative; otherwise the upper bits are cleared.
                            // With nHighBit 11, raw 0x0800 becomes 0xF800, which is -2048, while
                            // raw 0x07FF stays 2047.
                            signBit16 = (Int16)(1 << nHighBit);
                            if ((BitConverter.ToInt16(pixDatas, 0) & signBit16) != 0) //从0开始计位数。像素值小于16383时nHightBit为13，此时第13个位为符号位
                                pixValue = (Int16)(BitConverter.ToInt16(pixDatas, 0) | highBitsMask16);
                            else
                                pixValue = (Int16)(~highBitsMask16 & BitConverter.ToInt16(pixDatas, 0));
                        }
                    }
                    else if (nHighBit <= 7)
                    {
                        byte highBitsMask8, signBit8;
                        //一个字节
                        if (!signed)//是无符号数，最高位补0，否则为0
                        {
                            highBitsMask8 = 0xff;
                            // For nHighBit 7 the shift gives 0xFF00 and the byte cast leaves 0, so
                            // all 8 bits are kept; for nHighBit 3 the mask is 0xF0.
                            highBitsMask8 = (byte)((highBitsMask8 << (nHighBit + 1)));
                            pixValue = (byte)(~highBitsMask8 & pixDatas[0]);
                        }
                        else//有符号数，符号位（第nHightBit位）若为1流进高位补1，否则后面的位数补0
                        {
                            highBitsMask8 = 0xff;
                            highBitsMask8 = (byte)((highBitsMask8 << (nHighBit + 1)));
                            signBit8 = (byte)(1 << nHighBit);
                            // The sign fill uses the 16-bit mask, so a set sign bit yields a
                            // negative Int16: nHighBit 7 and raw 0x80 give 0xFF80, which is -128.
                            if ((pixDatas[0] & signBit8) != 0)
                                pixValue = (Int16)(pixDatas[0] | highBitsMask16);
                            else
                                pixValue = (byte)(~highBitsMask8 & pixDatas[0]);
                        }
                    }

                    // Linear rescale, skipped when it is the identity. Slope 1 and intercept -1024
                    // turn a stored 1000 into -24; the result is truncated to Int16.
                    if (rescaleSlope != 1 || rescaleIntercept != 0)
                    {
                        float rescaled = pixValue * rescaleSlope + rescaleIntercept;
                        pixValue = (Int16)rescaled;
                    }
                    // With no window given, a default window is written into the parameters on the
                    // first sample, so later samples keep it. Its width is 2 to the power validLen
                    // and its center is half that: validLen 12 gives width 4096, center 2048.
                    if (windowWidth == 0 && windowCenter == 0)
                    {
                        windowWidth = 1 << validLen;
                        windowCenter = windowWidth / 2;
                    }

                    if (windowCenter != 0 || windowWidth != 0)
                    {
                        // Linear window: center - width/2 maps to 0 and each unit above it adds
                        // 255/width, clamped to 0..255. Center 40, width 400 give min -160 and k
                        // 0.6375, so a value of 40 yields 127.5, stored as 127.
                        float min = windowCenter - windowWidth / 2;
                        float k = 255 / windowWidth;
                        float res = (pixValue - min) * k;
                        if (res < 0)
                            res = 0;
                        else if (res > 255)
                            res = 255;
                        // The same gray goes into B, G and R. After every width-th sample, bufpos
                        // moves on by Stride - width*3 to skip the row padding, e.g. 1 byte for
                        // width 5.
                        m_pBits[bufpos++] = (byte)(res);
                        m_pBits[bufpos++] = (byte)(res);
                        m_pBits[bufpos++] = (byte)(res);
                    }
                    else
                    {  //没有接收的王冠，首先求得所有图像的最大最小值
                        if (i == 0)
                        {
                            maxPixvalue = minPixvalue = pixValue;
                        }
                        else
                        {
                            if (pixValue < minPixvalue)
                                minPixvalue = pixValue;
                            if (pixValue > maxPixvalue)
                                maxPixvalue = pixValue;
                        }
                        // 若图像的最大最小值相等，则此时出现异常
                        float k;
                        if (maxPixvalue != minPixvalue)
                            k = (float)255 / (float)(maxPixvalue - minPixvalue);
                        else
                            k = 1;
                        float res = (pixValue - minPixvalue) * k;
                        if (res < 0)
                            res = 0;
                        else if (res > 255)
                            res = 255;
                        m_pBits[bufpos++] = (byte)(res);
                        m_pBits[bufpos++] = (byte)(res);
                        m_pBits[bufpos++] = (byte)(res);
                    }
                    //当读取的像素值到达图像的末尾，即x==image.width-1时，将文件头指针指向下一行的起始
                    if ((i + 1) % width == 0 && i != 0)
                          bufpos +=  bmpData.Stride - width*3; 
                }
            }
            // UnlockBits copies the 24bpp buffer back into the bitmap; the caller owns the
            // returned bitmap.
            bmpDestination.UnlockBits(bmpData);
            return bmpDestination;
        }


        /// <summary>
        /// Every job runs inside the FilmJobs.SyncRoot lock, so Create, Set and Get from different
        /// callers never change the shared films table at the same time. film is used only by
        /// Create, while addsImg, colorReverse and colorSource are used only by Set. An unknown
        /// job_type does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void filmJobList(string job_type, string relateId, Paper film, Image addsImg, bool colorReverse,bool colorSource)
        {
            lock (FilmJobs.SyncRoot)
            {
                switch (job_type)
                {
                    case "Create":
                        {
                            // A relateId already present is ignored, so the first film registered
                            // under an id stays.
                            if (!ScpRuntime.GetInstance().films.ContainsKey(relateId))
                            {
                                ScpRuntime.GetInstance().films.Add(relateId, film);
                            }

                            break;
                        }
                    case "Set":
                        {
                            IEnumerator<KeyValuePair<string, Paper>> iter = ScpRuntime.GetInstance().films.GetEnumerator();
                            while (iter.MoveNext())
                            {
                                // Matches when the key's second '/'-separated part appears
                                // anywhere in relateId, so one call can add the image to several
                                // films. Every key must contain a '/', or indexing [1] throws.
                                if (relateId.IndexOf(iter.Current.Key.Split('/')[1]) != -1)//匹配
                                {
                                    ScpRuntime.GetInstance().films[iter.Current.Key].addImg(addsImg, colorReverse);
                                    // colorSource only ever turns on here; a gray image added
                                    // later doesn't clear it.
                                    if (colorSource) ScpRuntime.GetInstance().films[iter.Current.Key].colorSource = colorSource;
                                }
                            }

                            break;
                        }
                    case "Get":
                        {
                            IEnumerator<KeyValuePair<string, Paper>> iter = ScpRuntime.GetInstance().films.GetEnumerator();
                            IList<string> deleteFilmList = new List<string>();
                            int funclcheckresult;
                            while (iter.MoveNext())
                            {
                                // A film is printed only once it holds exactly row * col images;
                                // films still filling stay in the table for a later Get.
                                if (iter.Current.Value.getImgCount() == iter.Current.Value.row * iter.Current.Value.col)
                                {
                                    if (!(iter.Current.Value.getImgCount() == iter.Current.Value.row * iter.Current.Value.col))//打印机白底模式
                                    {
                                        iter.Current.Value.setBackgroundToWhite();
                                    }
                                    ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.umfanpixsho + (iter.Current.Value.colorSource ? Properties.Resources.umfanpixyes : Properties.Resources.umfanpixno));
                                    // printAction looks the film up again by key and returns if it
                                    // is gone.
                                    printAction(iter.Current.Key);
                                    
                                    // A positive funCheck(4) result bumps the printbill counter by
                                    // one and stamps lastprintdate as a six-digit yyMMdd string.
                                    // Otherwise only a notice is logged and nothing is counted.
                                    funclcheckresult = ScpRuntime.GetInstance().pli.funCheck(4);
                                    if (funclcheckresult > 0)
                                    {
                                        int currentxiaocounter = (int)ScpRuntime.GetInstance().GetMyCfg().printbill;
                                        currentxiaocounter++;
                                        ScpRuntime.GetInstance().GetMyCfg().printbill = currentxiaocounter;
                                        ScpRuntime.GetInstance().GetMyCfg().lastprintdate = string.Format("{0:yyMMdd}",DateTime.Now);
                                    }
                                    else
                                    {
                                        ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.umprtcounternos);
                                    }
                                    // Printed films are collected here and removed after the loop,
                                    // so the table isn't changed while iter walks it. A film is
                                    // removed even when the counter check failed.
                                    deleteFilmList.Add(iter.Current.Key);
                                }
                            }
                            foreach (var list in deleteFilmList)
                                ScpRuntime.GetInstance().films.Remove(list);
                            // notifyStatus runs on every Get, even when nothing was printed.
                            ScpRuntime.GetInstance().UI.notifyStatus();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 打印文件，之前已经判断过嗷
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void printAction(string filmBoxId)
        {
            // Sends one film to its outputs. The film gets a time-based document name and a
            // needTip flag from UseOnceOk. Then printGO is called for file output, for paper
            // output, or for both, depending on the configured outputType.
            Paper film = null;
            if (!ScpRuntime.GetInstance().films.ContainsKey(filmBoxId))
                return;
            film = ScpRuntime.GetInstance().films[filmBoxId];


            licType licStatus = ScpRuntime.GetInstance().pli.GetLicTypeEnum();
            if (licStatus == licType.free)
                ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.umcopyrightmsg);
            DateTime dt = DateTime.Now;
            // DocumentName is the current time plus its milliseconds, so two films printed within
            // the same second still get different names.
            film.printDoc.DocumentName = string.Format("{0}.{1}", dt, dt.Millisecond.ToString());
            bool needTip = false;

            // Both branches consume one use through UseOnceOk; the times license only adds a log
            // line first. needTip is true when that use is refused.
            if (ScpRuntime.GetInstance().pli.GetLicTypeEnum() == licType.times)
            {
                ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.lictype1);
                needTip = !ScpRuntime.GetInstance().UseOnceOk();
            }
            else
            {
                needTip = !ScpRuntime.GetInstance().UseOnceOk();
            }

            // TimesOverModal is set only when the use was refused and the runtime started with a
            // times license.
            if (needTip && ScpRuntime.StartWithTimesLicense)
            {
                film.TimesOverModal = true;
            }
            PrintType pt;
            // The three File types print to file. The two combined types also enter the printer
            // block below, so they call printGO twice, file first.
            if (ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.File ||
                ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.FileAndMachine ||
                ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.FileAndMachineStamp)
            {
                pt = PrintType.File;
                film.printGO(needTip, pt);
            }

            if (ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.Machine ||
                ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.FileAndMachine ||
                ScpRuntime.GetInstance().GetMyCfg().outputType == OutputType.FileAndMachineStamp)
            {
                // Printer selection depends on funCheck(3). A level of 2 or more allows Loop, and
                // 1 or more allows Aetitle and SizeArgs. A level of 0 leaves the printer unchanged
                // for every pick. The level is logged first.
                int funaccess = ScpRuntime.GetInstance().pli.funCheck(3);
                if (funaccess >= 2)
                    ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.funCheckMsg + Properties.Resources.funCheck32);
                else if (funaccess >= 1)
                    ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.funCheckMsg + Properties.Resources.funCheck31);
                else
                    ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.funCheckMsg + Properties.Resources.funCheck30);
                // The printer set before any pick is kept so that an invalid choice can fall back
                // to it below.
                string dftPrinter = film.printDoc.PrinterSettings.PrinterName;
                //指定使用的打印机名称 
                if (ScpRuntime.GetInstance().GetMyCfg().printerPik == PrinterPik.Aetitle)
                {
                    string printtips = Properties.Resources.funCheckMsg + Properties.Resources.printerPik_Aetitle;
                    if (funaccess >= 1)
                    {
                        // The printer is chosen by the calling AE title, trimmed, so an installed
                        // printer must carry exactly that name to be used.
                        film.printDoc.PrinterSettings.PrinterName = film.CallingAet.Trim();
                    }
                    else
                        printtips += Properties.Resources.nos;
                    ScpRuntime.GetInstance().UI.AddItemToListBox(printtips);
                }
                else if (ScpRuntime.GetInstance().GetMyCfg().printerPik == PrinterPik.SizeArgs)
                {
                    string printtips = Properties.Resources.funCheckMsg + Properties.Resources.printerPik_SizeArgs;
                    if (funaccess >= 1)
                    {
                        // Same rule, with the film size id as the printer name.
                        film.printDoc.PrinterSettings.PrinterName = film.FilmSizeId;
                    }
                    else
                        printtips += Properties.Resources.nos;
                    ScpRuntime.GetInstance().UI.AddItemToListBox(printtips);
                }
                else if (ScpRuntime.GetInstance().GetMyCfg().printerPik == PrinterPik.Loop)
                {
                    string printtips = Properties.Resources.funCheckMsg + Properties.Resources.printerPik_Loop;
                    if (funaccess >= 2)
                    {
                        // Loop takes the UI's current printer. When that name isn't a valid
                        // printer, the UI is asked to re-check its list, and the fallback below
                        // still applies to this film.
                        film.printDoc.PrinterSettings.PrinterName = ScpRuntime.GetInstance().UI.printerEnumCur();
                        if (!film.printDoc.PrinterSettings.IsValid)
                            ScpRuntime.GetInstance().UI.reCheckPrinterEnum();
                    }
                    else
                        printtips += Properties.Resources.nos;
                    ScpRuntime.GetInstance().UI.AddItemToListBox(printtips);
                }
                else
                    ScpRuntime.GetInstance().UI.AddItemToListBox(Properties.Resources.funCheckMsg + Properties.Resources.printerPik_Default);

                // Any pick that names no valid printer falls back to the remembered one.
                if (!film.printDoc.PrinterSettings.IsValid) film.printDoc.PrinterSettings.PrinterName = dftPrinter;
                pt = PrintType.Paper;
                film.printGO(needTip, pt);
            }

        }
        /// <summary>
        /// 加密保存图像文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EncryptImgToFile(Image img, string rePrintName)
        {
            // The failnum folder is relative to the current directory and is the one
            // CheckLastThenPrint scans. File.Create overwrites an existing file with the same
            // name.
            string FileNumDirName = "failnum";
            if (!Directory.Exists(FileNumDirName))
                Directory.CreateDirectory(FileNumDirName);
            rePrintName = Path.Combine(FileNumDirName, rePrintName);
            MemoryStream ms = new MemoryStream();
            // The image is PNG-encoded in memory first, so the whole byte array can be encrypted
            // in one write.
            img.Save(ms, ImageFormat.Png);
            ms.Seek(0, SeekOrigin.Begin);

            byte[] writebyte = new byte[ms.Length];
            ms.Read(writebyte, 0, writebyte.Length);

            // The DES key and IV both come from the same UTF-8 string, which must encode to 8
            // bytes. DecryptFileToImg uses the same pair, so both must change together or older
            // files stop decrypting.
            DESCryptoServiceProvider ds = new DESCryptoServiceProvider(); //实例化加密封包服务提供 
            CryptoStream cs = new CryptoStream(File.Create(rePrintName),
                ds.CreateEncryptor(Encoding.UTF8.GetBytes("CHANGEME"),
                Encoding.UTF8.GetBytes("CHANGEME")), CryptoStreamMode.Write);
            cs.Write(writebyte, 0, writebyte.Length);
            // FlushFinalBlock writes the padded last block; without it the file ends short and
            // can't be decrypted. Close also closes the FileStream beneath it.
            cs.FlushFinalBlock();
            cs.Close();
            ms.Close();
        }
        /// <summary>
        /// 从加密文件中读取为图片
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Image DecryptFileToImg(string fileName)
        {
            // The whole file is read into memory before decrypting; a missing file makes
            // FileStream throw.
            FileStream fs = new FileStream(fileName, FileMode.Open);

            byte[] readbyte = new byte[fs.Length];
            fs.Read(readbyte, 0, readbyte.Length);
            fs.Close();

            MemoryStream ms = new MemoryStream();
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(
                Encoding.UTF8.GetBytes("CHANGEME"),
                Encoding.UTF8.GetBytes("CHANGEME")), CryptoStreamMode.Write);
            cs.Write(readbyte, 0, readbyte.Length);
            // Flushing the final block strips the padding and leaves the full PNG bytes in ms.
            cs.FlushFinalBlock();


            // The image gets its own MemoryStream, which is left open because Image.FromStream
            // needs its stream for the image's lifetime.
            Image img = Image.FromStream(new MemoryStream(ms.ToArray()));
            cs.Close();
            return img;
        }
        /// <summary>
        /// 打印上次未成功打印的文件，会删除
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckLastThenPrint()
        {
            // Reprints what EncryptImgToFile left in failnum, one file per job, deleting each file
            // after it prints. Only names ending in .pnc are picked up.
            var di = new DirectoryInfo("failnum");
            if (!di.Exists) return;
            var fis = di.GetFiles("*.pnc");
            if (fis == null || fis.Length == 0) return;
            string dftPrint = "";
            PrintDocument pd = new PrintDocument();
            dftPrint = pd.PrinterSettings.PrinterName;
            for (int i = 0; i < fis.Length; i++)
            {
                //检测文件名，判断是否为打印任务还需要打印机名称
                var sps = fis[i].Name.Split(',');
                // File names are split on commas: the first part names the printer and the second
                // becomes FileName. A name without a comma makes sps[1] throw.
                string currentPrinter = sps[0];
                pd.PrinterSettings.PrinterName = currentPrinter;
                // An unknown or invalid printer name falls back to the default printer captured
                // above.
                if (!pd.PrinterSettings.IsValid) pd.PrinterSettings.PrinterName = dftPrint;
                ReprintInfo rpi = new ReprintInfo();
                rpi.SourceFileName = fis[i].Name;
                rpi.FileName = sps[1];
                rpi.PrinterName = pd.PrinterSettings.PrinterName;
                // Each file consumes one use. When a use is refused the loop stops, leaving this
                // file and the rest for a later call.
                bool needTip = !ScpRuntime.GetInstance().UseOnceOk();
                if (needTip)
                {
                    ScpRuntime.GetInstance().UI.AddItemToListBox(String.Format(Properties.Resources.umchfail, rpi.SourceFileName));
                    break;
                }
                Image img = DecryptFileToImg(fis[i].FullName);
                rpi.PrintData = img;
                rpi.Print();
                ScpRuntime.GetInstance().UI.AddItemToListBox(String.Format(Properties.Resources.umchpok, rpi.SourceFileName));
                // The file is deleted only after Print returns, so a print that throws leaves the
                // file for the next run.
                File.Delete(fis[i].FullName);
            }
            pd.Dispose();
        }
    }
}
