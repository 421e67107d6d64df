/*
 * Edits the runtime's settings in a modal form and prints printer test patterns. The constructor
 * fetches the config from rt and keeps a separate snapshot made by a JSON round trip. The Load
 * handler fills each drop-down from localized resource entries and copies current values into the
 * controls. The save button writes every control back to cfg, runs the cfgAfter callback and
 * closes. Drawing methods build gray-step, hue-palette, colour-bar and corner-mark bitmaps that
 * printDoc_PrintPage scales onto the page. The unlock and language buttons act on their own and do
 * not go through the save path.
 */
using Newtonsoft.Json;
using NewScp.Properties;
using NewScp.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Utils;

namespace NewScp
{
    public class ConfigPanel : Form
    {
        /// <summary>
        /// Run by button3_Click only after rt.pli.funCheck(0) returns 1 or more; stays null when
        /// the caller passes null, and the handler then just closes.
        /// </summary>
        private Utils.ConfigAfter lockAfter;
        /// <summary>
        /// Run by button1_Click after every field has been written to cfg, so the callback sees the
        /// new values; skipped when null.
        /// </summary>
        private Utils.ConfigAfter cfgAfter;
        private ScpRuntime rt;
        /// <summary>
        /// Every handler reads and writes the object returned by rt.GetMyCfg directly; nothing is
        /// staged in a copy before saving.
        /// </summary>
        private Config cfg;
        /// <summary>
        /// Snapshot taken at construction; button1_Click compares its hardware type with the edited
        /// cfg to decide whether to reinitialise rt.pli.
        /// </summary>
        private ConfigEntity oldCfg;

        // engine setting
        private NewScp.Utility.Engine engineSetting = Engine.Tradition;

        /// <summary>
        /// print document
        /// </summary>
        PrintDocument printDoc;

        private IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox port;
        private TextBox logNum;
        private Button button1;
        private Button button2;
        private Label label5;
        private ComboBox printerPik;
        private ComboBox colorSyntax;
        private ComboBox vtrPrint;
        private GroupBox groupBox1;
        private ListBox listBox1;
        private Label label7;
        private Label label8;
        private TextBox uilockPwd;
        private Button button3;
        private Label label11;
        private TextBox lastDate;
        private Label label12;
        private ComboBox loglevel;
        private Label label13;
        private Button button4;
        private Label label14;
        private Label label16;
        private RadioButton revimg_no;
        private RadioButton revimg_yes;
        private Panel panel2;
        private Label label6;
        private Label label9;
        private ComboBox layout;
        private Panel panel4;
        private RadioButton startlockno;
        private RadioButton startlock;
        private ComboBox engine;
        private TextBox imgpath;
        private Label label10;
        private Button changeImgPath;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox hardwareType;
        private Button btn_ch;
        private Button btn_en;
        private Label label15;
        private Label label17;
        private Label label18;
        private ComboBox borderDensity;
        private ComboBox emptyImageDensity;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigPanel(ScpRuntime _rt, Utils.ConfigAfter _lockAfter, Utils.ConfigAfter _cfgAfter)
        {
            // Controls must exist before any handler runs, so the designer setup comes first.
            InitializeComponent();
            rt = _rt;
            cfg = rt.GetMyCfg();

            // Serializing and then deserializing yields a separate ConfigEntity whose fields keep
            // the opening values while cfg is edited.
            oldCfg = JsonConvert.DeserializeObject<ConfigEntity>(
                               JsonConvert.SerializeObject(cfg));

            if (_lockAfter != null)
                lockAfter = _lockAfter;

            if (_cfgAfter != null)
                cfgAfter = _cfgAfter;
        }

        /// <summary>
        /// 將多語系資源檔案讀取後，新增至下拉式選單中
        /// </summary>
        /// <param name="section">多語系檔名(不含 .resx)</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitialDropList(ComboBox listControl, string section)
        {
            // Clearing drops the string items the designer added from resources, so every item
            // left is a KeyValuePair, which the casts below and in button1_Click rely on.
            listControl.Items.Clear();
            // Looks only at the resource set for the current UI culture, without falling back to
            // parent cultures.
            ResourceSet resourceSet = Resources.ResourceManager
                            .GetResourceSet(Thread.CurrentThread.CurrentUICulture,
                                            true, false);

            //拿到設定檔裡的該結構的多語系對照表
            foreach (System.Collections.DictionaryEntry resource in resourceSet)
            {
                // The match is a substring test, so any key that contains the section text
                // anywhere is taken. Key "logLevel_Info" with value "Info text" becomes item
                // ("Info", "Info text"); only the part after the first underscore is kept as the
                // ID.
                if (resource.Key.ToString().Contains(section))
                {
                    listControl.Items.Add(new KeyValuePair<string, string>(
                        resource.Key.ToString().Split('_')[1], resource.Value.ToString()));
                }
            }

            //在KeyValuePair[key:ID, value:Name]結構底下，DisplayMember為value(Name)，ValueMember為Key(ID)
            listControl.DisplayMember = nameof(KeyValuePair<string, string>.Value);
            // The box shows the localized Value, while SelectedItem stays the whole pair, so the
            // saved value is the Key.
            listControl.ValueMember = nameof(KeyValuePair<string, string>.Key);

            // Throws when no resource entry matched, because index 0 does not exist in an empty
            // list.
            listControl.SelectedIndex = 0;
            for (int i = 0; i < listControl.Items.Count; i++)
            {
                // Items keep the order in which the resource set enumerates them, so the selected
                // index must be found by key and not assumed.
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)listControl.Items[i];

                // Reflection reads the cfg property whose name equals section; for an enum
                // property ToString gives the member name, so resource suffixes must be member
                // names. The loop does not break, so the last matching item is selected.
                if (item.Key ==
                    cfg.GetType().GetProperty(section).GetValue(cfg, null).ToString())
                {
                    listControl.SelectedIndex = i;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigPanel_Load(object sender, EventArgs e)
        {
            // Each call passes the cfg property name through nameof; that name is both the
            // resource key prefix and the reflection lookup name. A renamed property must be
            // matched in the resources.
            InitialDropList(printerPik, nameof(cfg.printerPik));
            InitialDropList(colorSyntax, nameof(cfg.stmtColor));
            InitialDropList(vtrPrint, nameof(cfg.outputType));
            InitialDropList(loglevel, nameof(cfg.logLevel));
            InitialDropList(layout, nameof(cfg.layoutType));
            InitialDropList(engine, nameof(cfg.engine));
            InitialDropList(borderDensity, nameof(cfg.densityb));
            InitialDropList(emptyImageDensity, nameof(cfg.densitye));

            InitialDropList(hardwareType, nameof(cfg.licHardwareType));

            // Engine as it was at load; button1_Click compares against this value, not against
            // cfg.engine, to decide whether to stop the owner.
            engineSetting = cfg.engine;

            // Only the true case is set here; false relies on the designer making revimg_no
            // checked by default.
            if (cfg.reverseImg)
            {
                revimg_yes.Checked = true;
                revimg_no.Checked = false;
            }

            // Same pattern: the unlocked choice comes from the designer default
            // startlockno.Checked = true.
            if (cfg.uilockon)
            {
                startlockno.Checked = false;
                startlock.Checked = true;
            }

            uilockPwd.Text = cfg.uilockpwd;
            port.Text = cfg.port.ToString();
            // logNum and lastDate are read-only displays and are not written back when saving.
            logNum.Text = cfg.printbill.ToString();
            lastDate.Text = cfg.lastprintdate.ToString();
            imgpath.Text = cfg.ImgPath;

            // Made here, so printing through button2 works only after Load has run.
            printDoc = new PrintDocument();

            // 设定非列印区
            printDoc.OriginAtMargins = false;
            // With OriginAtMargins false the graphics origin is the printable area's corner, and
            // zero margins keep the page settings from adding any inset.
            printDoc.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            printDoc.PrintPage += new PrintPageEventHandler(printDoc_PrintPage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // With nothing selected the handler returns and the page prints blank.
            if (listBox1.SelectedIndex == -1)
                return;

            //取可印出區域
            int w = 0;
            int h = 0;
            // In landscape the area's height and width are swapped, so w and h follow the page as
            // it is printed.
            RectangleF area = ScpUtil.PrintableArea(e.PageSettings);
            if (e.PageSettings.Landscape)
            {
                w = (int)area.Height;
                h = (int)area.Width;
            }

            else
            {
                h = (int)area.Height;
                w = (int)area.Width;
            }

            //產生圖像
            Bitmap bmp = new Bitmap(1, 1);
            Bitmap placeholder = bmp;

            // Indexes follow the order of listBox1's designer items. Each pattern is drawn at
            // twice the area; an 800x1100 area gives a 1600x2200 bitmap that is drawn back into
            // the 800x1100 target.
            switch (listBox1.SelectedIndex)
            {
                //灰階
                case 0:
                    bmp = drawGrayScale(256, w * 2, h * 2);
                    break;
                case 1:
                    bmp = drawGrayScale(64, w * 2, h * 2);
                    break;

                //色盤
                case 2:
                    bmp = drawPalette(w * 2, h * 2);
                    break;

                //白平衡
                case 3:
                    bmp = drawSmpCor(w * 2, h * 2);
                    break;

                //校準線
                case 4:
                    bmp = drawCalibLine(0, 0, w * 2, h * 2);
                    break;
            }

            //列印至fit to page
            System.Drawing.RectangleF rf = Utils.Util.GetFillSize(new System.Drawing.RectangleF(0, 0, w, h),
                                                     new System.Drawing.RectangleF(0, 0, bmp.Width, bmp.Height)
                                    );

            e.Graphics.DrawImage(bmp, rf);
            // The placeholder is the page bitmap when no pattern replaced it; disposing twice is harmless.
            bmp.Dispose();
            placeholder.Dispose();
        }

        /// <summary>
        /// 畫灰階
        /// </summary>
        /// <param name="scaleNum">顏色數量 64/256</param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap drawGrayScale(int scaleNum, int width, int height)
        {
            // Only 64 and 256 keep colours in range: the grid is sqrt(scaleNum) cells square,
            // 16x16 or 8x8, with integer step 256/scaleNum of 1 or 4. The last cell is 255 or 252.
            Bitmap bmp = new Bitmap(width, height);     //建立空白bitmap
            using Graphics g = Graphics.FromImage(bmp); //於bitmap上建立圖像建立者
            int color = 0;                              //初始圖像顏色

            for (int j = 0; j < Math.Sqrt(scaleNum); j++)
            {
                for (int i = 0; i < Math.Sqrt(scaleNum); i++)
                {
                    System.Drawing.Color sc = System.Drawing.Color.FromArgb(color, color, color);             //中間色設定
                    using SolidBrush brush = new SolidBrush(sc);
                    // Float cell sizes let the grid span the full bitmap with no leftover strip.
                    g.FillRectangle(brush,                            //資料畫到graph上
                                     i * (width / (float)Math.Sqrt(scaleNum)),
                                     j * (height / (float)Math.Sqrt(scaleNum)),
                                     width / (float)Math.Sqrt(scaleNum),
                                     height / (float)Math.Sqrt(scaleNum));

                    color += 256 / scaleNum;
                }
            }
            return bmp;                               //回傳圖檔           
        }

        /// <summary>
        /// 畫白卡
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap drawSmpCor(int width, int height)
        {

            Bitmap bmp = new Bitmap(width, height);                               //創建要編輯大小的圖片
            using Graphics g = Graphics.FromImage(bmp);
            // Seven colours for seven bands; each band removes its colour, so every colour shows
            // once, in random order.
            IList<Color> colors = new List<Color>()
            {
                Color.Red,
                Color.Green,
                Color.Blue,
                Color.Cyan,
                Color.Magenta,
                Color.Yellow,
                Color.Black
            };       //色表
            Random r = new Random();
            // The loop count must not exceed the list length. On an empty list the indexing throws.
            for (int i = 0; i < 7; i++)         //設定編輯色表
            {
                // The upper bound of Random.Next is exclusive, so the count itself is the bound and
                // every colour left in the list can be picked.
                int cr = r.Next(0, colors.Count);       //隨機執行色
                using SolidBrush brush = new SolidBrush(colors[cr]);
                // Band height uses integer division; a height of 2200 gives bands of 314, covering
                // 2198 rows and leaving the last 2 rows unfilled.
                g.FillRectangle(brush, 0, i * (height / 7), width, height / 7);       //產生色塊
                colors.RemoveAt(cr);       //刪除此種色
            }
            return bmp;

        }

        /// <summary>
        /// 畫校正線
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap drawCalibLine(int x, int y, int width, int height)
        {
            // size is both the half-length of each cross arm and the radius of each silver disc;
            // frame shifts the corner marks inward and is 0 here.
            int size = 100, frame = 0;
            Bitmap bmp = new Bitmap(width, height);
            using Graphics g = Graphics.FromImage(bmp);
            Brush brush = Brushes.Silver;
            using Pen pen = new Pen(Brushes.Black, 20);
            // Unlike the other patterns this one starts from a white background.
            g.Clear(Color.White);

            switch (1)
            {
                //四邊
                case 1:
                    // A 200-pixel cross is drawn at the centre; each corner then gets a disc and a
                    // cross centred on the corner point. Only a quarter of each disc, and half the
                    // width of the 20-pixel lines at the edges, fall inside the bitmap.
                    g.DrawLine(pen, (width / 2 - size), height / 2, width / 2 - size + size * 2, height / 2); g.DrawLine(pen, (width / 2), (height / 2 - size), width / 2, (height / 2 - size) + size * 2);  //左上
                    g.FillEllipse(brush, new Rectangle(-size + frame, -size + frame, size * 2, size * 2));
                    g.DrawLine(pen, -size + frame, 0, -size + frame + size * 2, 0); g.DrawLine(pen, 0, -size + frame, 0, -size + frame + size * 2);                     //右上
                    g.FillEllipse(brush, new Rectangle(width - size - frame, -size + frame, size * 2, size * 2));
                    g.DrawLine(pen, width - frame, -size + frame, width - frame, -size + frame + size * 2); g.DrawLine(pen, (width - size - frame), 0, (width - size - frame) + size * 2, 0);                      //左下
                    g.FillEllipse(brush, new Rectangle(-size + frame, height - size - frame, size * 2, size * 2));
                    g.DrawLine(pen, -size + frame, height - frame, -size + frame + size * 2, height - frame); g.DrawLine(pen, frame, height - size, frame, height - size + size * 2);                    //右下
                    g.FillEllipse(brush, new Rectangle((width - size - frame), (height - size - frame), size * 2, size * 2));
                    g.DrawLine(pen, width - frame, height - size, width - frame, height - size + size * 2); g.DrawLine(pen, width - size, height - frame, width - size + size * 2, height - frame);
                    break;
            }
            return bmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button1_Click(object sender, EventArgs e)
        {
            // Enum.Parse turns the item's Key back into the member name and throws
            // ArgumentException if the resource suffix is not a member of that enum.
            cfg.printerPik = (PrinterPik)Enum.Parse(typeof(PrinterPik),
                               ((KeyValuePair<string, string>)printerPik.SelectedItem).Key);

            cfg.densityb = (Densityb)Enum.Parse(typeof(Densityb),
                               ((KeyValuePair<string, string>)borderDensity.SelectedItem).Key);

            cfg.densitye = (Densitye)Enum.Parse(typeof(Densitye),
                                              ((KeyValuePair<string, string>)emptyImageDensity.SelectedItem).Key);

            cfg.stmtColor = (StmtColor)Enum.Parse(typeof(StmtColor),
                                  ((KeyValuePair<string, string>)colorSyntax.SelectedItem).Key);

            // When TryParse fails on empty or non-numeric text, portNum stays 0 and port 0 is
            // saved; there is no range check.
            int portNum = 0;
            int.TryParse(port.Text, out portNum);
            cfg.port = portNum;

            cfg.uilockon = startlock.Checked;

            cfg.logLevel = (LogLevel)Enum.Parse(typeof(LogLevel),
                                 ((KeyValuePair<string, string>)loglevel.SelectedItem).Key);

            cfg.uilockpwd = uilockPwd.Text;

            cfg.outputType = (OutputType)Enum.Parse(typeof(OutputType),
                                     ((KeyValuePair<string, string>)vtrPrint.SelectedItem).Key);

            cfg.licHardwareType = (LicHardwareTypeEnum)Enum.Parse(typeof(LicHardwareTypeEnum),
                                 ((KeyValuePair<string, string>)hardwareType.SelectedItem).Key);

            //yes
            if (revimg_yes.Checked)
            {
                cfg.reverseImg = true;
            }

            //no
            else
            {
                cfg.reverseImg = false;
            }

            //engine setting
            Engine engineSet = (Engine)Enum.Parse(typeof(Engine),
                                 ((KeyValuePair<string, string>)engine.SelectedItem).Key);

            // Requires the dialog's Owner to be a MainUI. The stop delegate is called before
            // cfg.engine takes the new value.
            if (engineSet != engineSetting)
            {
                MainUI mui = Owner as MainUI;
                mui.stop_ClickDelegate();
            }
            cfg.engine = engineSet;


            cfg.layoutType = (LayoutType)Enum.Parse(typeof(LayoutType),
                                  ((KeyValuePair<string, string>)layout.SelectedItem).Key);

            cfg.ImgPath = imgpath.Text;

            // The device is reinitialised only when the hardware type differs from the snapshot
            // taken at opening, not on every save.
            if(cfg.licHardwareType != oldCfg.LicHardwareType)
            {
                rt.pli.InitialFromDevice(rt);
            }

            // All cfg fields are written before the callback runs, and the form closes after it
            // returns.
            if (cfgAfter != null)
                cfgAfter();
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button2_Click(object sender, EventArgs e)
        {
            // Printing raises PrintPage, which draws whatever pattern listBox1 has selected at
            // that moment.
            printDoc.Print();
        }

        #region hsv
        /// <summary>
        /// hsv
        /// </summary>
        /// <param name="theta">hue</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Drawing.Color getHue(int theta)
        {
            // Walks the hue wheel in 60° sectors starting from red (255,0,0). Each full sector
            // alternately raises the next channel to 255 or lowers the previous one to 0. For 120:
            // G rises to 255, then R falls to 0, giving (0,255,0).
            int hi = theta / 60;
            int hf = theta % 60;
            bool add = true;
            int step = 1;
            int sec = 0;
            int[] rgb = new int[3];
            rgb[0] = 255;
            int channel = 0;
            while (sec < hi)
            {
                if (add)
                {
                    channel = (step) % 3;
                    rgb[channel] += 255;
                }
                else if (!add)
                {
                    channel = (step - 1) % 3;
                    rgb[channel] -= 255;

                }

                if (rgb[channel] <= 0)
                {
                    rgb[channel] = 0;
                    step++;
                    add = !add;
                }

                else if (rgb[channel] >= 255)
                {
                    rgb[channel] = 255;
                    add = !add;
                }

                sec++;
            }
            // The leftover hf degrees move the current channel by 255*6*hf/360, which is 4.25 per
            // degree; theta 30 gives (255,127,0). For theta 0–359 the channels stay within 0–255.
            if (add)
                rgb[(step) % 3] += (int)(((1) * 255 * 6) * (hf / 360.0)) > 255 ? 255 : (int)(((1) * 255 * 6) * (hf / 360.0));
            else if (!add)
                rgb[(step - 1) % 3] -= (int)(((1) * 255 * 6) * (hf / 360.0)) < 0 ? 0 : (int)(((1) * 255 * 6) * (hf / 360.0));

            return Color.FromArgb(rgb[0], rgb[1], rgb[2]);


        }

        /// <summary>
        /// 由HSV轉為RGB顏色來畫色盤
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bitmap drawPalette(int width, int height)
        {

            // Row hues are taken at 0, 11, …, 341 degrees, exactly 32 values, filling the array;
            // columns blend them toward grey.
            Bitmap bmp = new Bitmap(width, height);                               //創建要編輯大小的圖片
            using Graphics g = Graphics.FromImage(bmp);
            Color[] hues = new Color[32];

            for (int i = 0; i < 349; i += 11)
            {
                //取色時會到360，到360度時跟到0度是一樣的
                hues[i / 11] = getHue(i);
            }
            float blend = 0.0f;
            for (int column = 0; column < 20; column++)
            {
                for (int i = 0; i < hues.Length; i++)
                {

                    // Each column blends the hue toward grey 127 by blend, which grows 0.05 per
                    // column. For red at column 10, R is 255 + (127 − 255) × 0.5 = 191.
                    Color dataColor = Color.FromArgb((int)(hues[i].R + (127 - hues[i].R) * blend),
                                                    (int)(hues[i].G + (127 - hues[i].G) * blend),
                                                    (int)(hues[i].B + (127 - hues[i].B) * blend));
                    using SolidBrush brush = new SolidBrush(dataColor);
                    // Cell sizes use integer division, so when the width is not a multiple of 20
                    // or the height not a multiple of 32 a strip at the right or bottom stays
                    // unfilled.
                    g.FillRectangle(brush, width / 20 * column, height / hues.Length * i, width / 20, height / hues.Length);       //產生色塊
                }
                blend += 0.05f;
            }
            return bmp;

        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button3_Click(object sender, EventArgs e)
        {
            //check
            int c = rt.pli.funCheck(0);

            // A result below 1 only posts a message to the main UI list and keeps this dialog
            // open.
            if (c < 1)
            {
                rt.UI.AddItemToListBox(Resources.umlocknos);
                //invalid oper
            }

            //pass
            else
            {
                // On success the lock callback runs before the dialog closes.
                if (lockAfter != null)
                    lockAfter();
                Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button4_Click(object sender, EventArgs e)
        {
            // The same button is the form's CancelButton with DialogResult Cancel, so pressing Esc
            // also ends here.
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void changeImgPath_Click(object sender, EventArgs e)
        {
            // Only the text box changes here; cfg.ImgPath takes the path when the save button is
            // pressed.
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string savePath = folderBrowserDialog1.SelectedPath;

                // 获取选择的文件路径  
                if (!string.IsNullOrEmpty(savePath))
                {
                    imgpath.Text = savePath;
                }
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_ch_Click(object sender, EventArgs e)
        {
            //Resource update
            if (cfg.language == Language.ChineseTaiwan)
            {
                // Choosing the language already in use only shows a notice and changes nothing.
                MyMessageBox mf = new MyMessageBox(Resources.readych);
                mf.ShowDialog();
                return;
            }

            MyConfirmBox box = new MyConfirmBox(Resources.langsmsg);

            if (box.ShowDialog() == DialogResult.Yes)
            {
                // Only cfg.language is written; edits still pending in other controls are not
                // copied to cfg by this path.
                cfg.language = Language.ChineseTaiwan;
                // Mono ends only this dialog's loop on ExitThread here (and disposes the main form),
                // so the dialog closes and ExitThread runs from the main loop.
                Close();
                // The Windows Forms timer ticks on the UI thread after its default interval, so
                // ExitThread runs once this dialog's modal loop has ended.
                new System.Windows.Forms.Timer { Enabled = true }.Tick += (s, a) => Application.ExitThread();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btn_en_Click(object sender, EventArgs e)
        {
            //Resource update
            if (cfg.language == Language.English)
            {
                // Same early exit as btn_ch_Click when English is already set.
                MyMessageBox mf = new MyMessageBox(Resources.readyen);
                mf.ShowDialog();
                return;
            }


            MyConfirmBox box = new MyConfirmBox(Resources.langsmsg);

            if (box.ShowDialog() == DialogResult.Yes)
            {
                // Same path as btn_ch_Click: only the language field is set before the form closes
                // and the thread exits.
                cfg.language = Language.English;
                // Mono ends only this dialog's loop on ExitThread here (and disposes the main form),
                // so the dialog closes and ExitThread runs from the main loop.
                Close();
                new System.Windows.Forms.Timer { Enabled = true }.Tick += (s, a) => Application.ExitThread();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components disposes only the parts registered in that container; the controls are
            // released through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: ApplyResources fills each control's text, position and size from the
        /// form's localized resources by control name, and this method attaches every event
        /// handler, including Load. The order of listBox1's items sets the pattern indices that
        /// printDoc_PrintPage switches on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigPanel));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.port = new TextBox();
            this.logNum = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label5 = new Label();
            this.printerPik = new ComboBox();
            this.colorSyntax = new ComboBox();
            this.vtrPrint = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.listBox1 = new ListBox();
            this.label7 = new Label();
            this.label8 = new Label();
            this.uilockPwd = new TextBox();
            this.button3 = new Button();
            this.label11 = new Label();
            this.lastDate = new TextBox();
            this.label12 = new Label();
            this.loglevel = new ComboBox();
            this.label13 = new Label();
            this.button4 = new Button();
            this.label14 = new Label();
            this.label16 = new Label();
            this.revimg_no = new RadioButton();
            this.revimg_yes = new RadioButton();
            this.panel2 = new Panel();
            this.label6 = new Label();
            this.label9 = new Label();
            this.layout = new ComboBox();
            this.panel4 = new Panel();
            this.startlockno = new RadioButton();
            this.startlock = new RadioButton();
            this.engine = new ComboBox();
            this.imgpath = new TextBox();
            this.label10 = new Label();
            this.changeImgPath = new Button();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.hardwareType = new ComboBox();
            this.btn_ch = new Button();
            this.btn_en = new Button();
            this.label15 = new Label();
            this.label17 = new Label();
            this.label18 = new Label();
            this.borderDensity = new ComboBox();
            this.emptyImageDensity = new ComboBox();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // port
            // 
            resources.ApplyResources(this.port, "port");
            this.port.Name = "port";
            // 
            // logNum
            // 
            resources.ApplyResources(this.logNum, "logNum");
            this.logNum.Name = "logNum";
            this.logNum.ReadOnly = true;
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // printerPik
            // 
            resources.ApplyResources(this.printerPik, "printerPik");
            this.printerPik.DropDownStyle = ComboBoxStyle.DropDownList;
            this.printerPik.FormattingEnabled = true;
            this.printerPik.Name = "printerPik";
            // 
            // colorSyntax
            // 
            resources.ApplyResources(this.colorSyntax, "colorSyntax");
            this.colorSyntax.DropDownStyle = ComboBoxStyle.DropDownList;
            this.colorSyntax.FormattingEnabled = true;
            this.colorSyntax.Items.AddRange(new object[] {
            resources.GetString("colorSyntax.Items"),
            resources.GetString("colorSyntax.Items1"),
            resources.GetString("colorSyntax.Items2")});
            this.colorSyntax.Name = "colorSyntax";
            // 
            // vtrPrint
            // 
            resources.ApplyResources(this.vtrPrint, "vtrPrint");
            this.vtrPrint.DropDownStyle = ComboBoxStyle.DropDownList;
            this.vtrPrint.FormattingEnabled = true;
            this.vtrPrint.Items.AddRange(new object[] {
            resources.GetString("vtrPrint.Items"),
            resources.GetString("vtrPrint.Items1"),
            resources.GetString("vtrPrint.Items2"),
            resources.GetString("vtrPrint.Items3")});
            this.vtrPrint.Name = "vtrPrint";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // listBox1
            // 
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Items.AddRange(new object[] {
            resources.GetString("listBox1.Items"),
            resources.GetString("listBox1.Items1"),
            resources.GetString("listBox1.Items2"),
            resources.GetString("listBox1.Items3"),
            resources.GetString("listBox1.Items4")});
            this.listBox1.Name = "listBox1";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // uilockPwd
            // 
            resources.ApplyResources(this.uilockPwd, "uilockPwd");
            this.uilockPwd.Name = "uilockPwd";
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // lastDate
            // 
            resources.ApplyResources(this.lastDate, "lastDate");
            this.lastDate.Name = "lastDate";
            this.lastDate.ReadOnly = true;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // loglevel
            // 
            resources.ApplyResources(this.loglevel, "loglevel");
            this.loglevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.loglevel.FormattingEnabled = true;
            this.loglevel.Items.AddRange(new object[] {
            resources.GetString("loglevel.Items"),
            resources.GetString("loglevel.Items1"),
            resources.GetString("loglevel.Items2"),
            resources.GetString("loglevel.Items3")});
            this.loglevel.Name = "loglevel";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.BorderStyle = BorderStyle.FixedSingle;
            this.label13.Name = "label13";
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // revimg_no
            // 
            resources.ApplyResources(this.revimg_no, "revimg_no");
            this.revimg_no.Checked = true;
            this.revimg_no.Name = "revimg_no";
            this.revimg_no.TabStop = true;
            this.revimg_no.UseVisualStyleBackColor = true;
            // 
            // revimg_yes
            // 
            resources.ApplyResources(this.revimg_yes, "revimg_yes");
            this.revimg_yes.Name = "revimg_yes";
            this.revimg_yes.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.revimg_no);
            this.panel2.Controls.Add(this.revimg_yes);
            this.panel2.Name = "panel2";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // layout
            // 
            resources.ApplyResources(this.layout, "layout");
            this.layout.DropDownStyle = ComboBoxStyle.DropDownList;
            this.layout.FormattingEnabled = true;
            this.layout.Name = "layout";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BorderStyle = BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.startlockno);
            this.panel4.Controls.Add(this.startlock);
            this.panel4.Name = "panel4";
            // 
            // startlockno
            // 
            resources.ApplyResources(this.startlockno, "startlockno");
            this.startlockno.Checked = true;
            this.startlockno.Name = "startlockno";
            this.startlockno.TabStop = true;
            this.startlockno.UseVisualStyleBackColor = true;
            // 
            // startlock
            // 
            resources.ApplyResources(this.startlock, "startlock");
            this.startlock.Name = "startlock";
            this.startlock.UseVisualStyleBackColor = true;
            // 
            // engine
            // 
            resources.ApplyResources(this.engine, "engine");
            this.engine.DropDownStyle = ComboBoxStyle.DropDownList;
            this.engine.FormattingEnabled = true;
            this.engine.Name = "engine";
            // 
            // imgpath
            // 
            resources.ApplyResources(this.imgpath, "imgpath");
            this.imgpath.Name = "imgpath";
            this.imgpath.ReadOnly = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // changeImgPath
            // 
            resources.ApplyResources(this.changeImgPath, "changeImgPath");
            this.changeImgPath.Name = "changeImgPath";
            this.changeImgPath.UseVisualStyleBackColor = true;
            this.changeImgPath.Click += new EventHandler(this.changeImgPath_Click);
            // 
            // folderBrowserDialog1
            // 
            resources.ApplyResources(this.folderBrowserDialog1, "folderBrowserDialog1");
            // 
            // hardwareType
            // 
            resources.ApplyResources(this.hardwareType, "hardwareType");
            this.hardwareType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.hardwareType.FormattingEnabled = true;
            this.hardwareType.Name = "hardwareType";
            // 
            // btn_ch
            // 
            resources.ApplyResources(this.btn_ch, "btn_ch");
            this.btn_ch.Name = "btn_ch";
            this.btn_ch.UseVisualStyleBackColor = true;
            this.btn_ch.Click += new EventHandler(this.btn_ch_Click);
            // 
            // btn_en
            // 
            resources.ApplyResources(this.btn_en, "btn_en");
            this.btn_en.Name = "btn_en";
            this.btn_en.UseVisualStyleBackColor = true;
            this.btn_en.Click += new EventHandler(this.btn_en_Click);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // borderDensity
            // 
            resources.ApplyResources(this.borderDensity, "borderDensity");
            this.borderDensity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.borderDensity.FormattingEnabled = true;
            this.borderDensity.Items.AddRange(new object[] {
            resources.GetString("borderDensity.Items"),
            resources.GetString("borderDensity.Items1"),
            resources.GetString("borderDensity.Items2")});
            this.borderDensity.Name = "borderDensity";
            // 
            // emptyImageDensity
            // 
            resources.ApplyResources(this.emptyImageDensity, "emptyImageDensity");
            this.emptyImageDensity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.emptyImageDensity.FormattingEnabled = true;
            this.emptyImageDensity.Items.AddRange(new object[] {
            resources.GetString("emptyImageDensity.Items"),
            resources.GetString("emptyImageDensity.Items1"),
            resources.GetString("emptyImageDensity.Items2")});
            this.emptyImageDensity.Name = "emptyImageDensity";
            // 
            // ConfigPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button4;
            this.Controls.Add(this.emptyImageDensity);
            this.Controls.Add(this.borderDensity);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.btn_en);
            this.Controls.Add(this.btn_ch);
            this.Controls.Add(this.hardwareType);
            this.Controls.Add(this.changeImgPath);
            this.Controls.Add(this.imgpath);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.engine);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.layout);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.loglevel);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.lastDate);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.uilockPwd);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.vtrPrint);
            this.Controls.Add(this.colorSyntax);
            this.Controls.Add(this.printerPik);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.logNum);
            this.Controls.Add(this.port);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Name = "ConfigPanel";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.ConfigPanel_Load);
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
