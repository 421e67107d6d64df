/*
 * Typed settings for the application, layered on the string key/value store of the base
 * Utils.Config. Each property reads its own key through base.get, turns the text into an enum,
 * int, bool or string, and falls back to a fixed default when the text cannot be used; setters
 * store value.ToString(). The curve settings go further: CurveControlPoints keeps a point list as
 * text, and GetGammaLut and GenerateLutByPoints turn those points into a cached 256-entry lookup
 * table. Writing CurveControlPoints rebuilds that table at once, so the stored text and the cached
 * table stay in step.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using NewScp.Utility;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace NewScp
{
    public class Config : Utils.Config
    {
        public PrinterPik printerPik
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Enum.IsDefined with a string matches declared member names only,
                // case-sensitively, so text such as "1" falls back to Default even though
                // Enum.Parse would accept it. The same rule holds in every enum getter below.
                string str = base.@get("机模式");
                if (!Enum.IsDefined(typeof(PrinterPik), str))
                {
                    return PrinterPik.Default;
                }
                return (PrinterPik)Enum.Parse(typeof(PrinterPik), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("机模式", value.ToString());
            }
        }

        public Densityb densityb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("密度");
                if (!Enum.IsDefined(typeof(Densityb), str))
                {
                    return Densityb.Auto;
                }

                return (Densityb)Enum.Parse(typeof(Densityb), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("密度", value.ToString());
            }
        }

        public Densitye densitye
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("密度2");
                if (!Enum.IsDefined(typeof(Densitye), str))
                {
                    return Densitye.Auto;
                }

                return (Densitye)Enum.Parse(typeof(Densitye), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("密度2", value.ToString());
            }
        }

        public StmtColor stmtColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("色彩方式");
                if (!Enum.IsDefined(typeof(StmtColor), str))
                {
                    return StmtColor.Auto;
                }

                return (StmtColor)Enum.Parse(typeof(StmtColor), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("色彩方式", value.ToString());
            }
        }

        public int port
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // int.TryParse writes 0 to res when it fails, so the default 1004 has to be
                // assigned again afterwards; "abc" yields 1004, not 0.
                int res = 1004;
                if (!int.TryParse(base.@get("打印机端口"), out res))
                    res = 1004;
                return res;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("打印机端口", value.ToString());
            }
        }

        public bool uilockon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                bool ret = false;
                // bool.TryParse leaves ret false when the text is missing or unparsable, and it
                // ignores case. The setter stores "True" or "False", which reads back correctly.
                bool.TryParse(base.@get("是否锁定UI"), out ret);
                return ret;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("是否锁定UI", value.ToString());
            }
        }

        public LogLevel logLevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("记录级别");
                if (!Enum.IsDefined(typeof(LogLevel), str))
                    return LogLevel.Low;
                else return (LogLevel)Enum.Parse(typeof(LogLevel), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("记录级别", value.ToString());
            }
        }

        public string uilockpwd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.@get("UI密码");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("UI密码", value);
            }
        }

        public OutputType outputType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("输出方式");
                if (!Enum.IsDefined(typeof(OutputType), str))
                {
                    return OutputType.Machine;
                }

                return (OutputType)Enum.Parse(typeof(OutputType), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("输出方式", value.ToString());
            }
        }

        public bool reverseImg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                bool ret = false;
                bool.TryParse(base.@get("上下颠倒"), out ret);
                return ret;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("上下颠倒", value.ToString());
            }
        }

        public Engine engine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("引擎方式");
                if (!Enum.IsDefined(typeof(Engine), str))
                {
                    return Engine.Innovation;
                }

                return (Engine)Enum.Parse(typeof(Engine), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("引擎方式", value.ToString());
            }
        }

        public int printbill
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int result = 0;
                // Falls back to 0 when the stored text is not an integer, the same way the port
                // getter falls back to 1004.
                if (!int.TryParse(base.@get("最后打印张数"), out result))
                    result = 0;
                return result;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("最后打印张数", value.ToString());
            }
        }

        public string lastprintdate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return base.@get("最后打印日期");
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("最后打印日期", value);
            }
        }

        public LayoutType layoutType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string str = base.@get("打印排版");
                if (!Enum.IsDefined(typeof(LayoutType), str))
                {
                    return LayoutType.Center;
                }

                return (LayoutType)Enum.Parse(typeof(LayoutType), str);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("打印排版", value.ToString());
            }
        }

        public string ImgPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string ret = base.@get("图像保存文件夹");
                // With no stored folder, the path is built from the executable's directory plus
                // "Log". The default is worked out on each read and is never written back to the
                // store.
                if (string.IsNullOrEmpty(ret))
                    ret = Path.Combine((new FileInfo(Application.ExecutablePath)).DirectoryName, "Log");
                return ret;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                base.@set("图像保存文件夹", value.ToString());
            }
        }

        /// <summary>
        /// Cached 256-entry table shared by GetGammaLut and GenerateLutByPoints. It is created once
        /// and then refilled in place, so an array a caller received earlier sees later rebuilds.
        /// </summary>
        int[] gammaLut;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int[] GetGammaLut()
        {
            // Once built, the table is returned as is. Saved control points are read again only
            // when CurveControlPoints is assigned through its setter.
            if (gammaLut != null && gammaLut.Length > 0)
            {
                return gammaLut;
            }
            gammaLut = new int[0x100];
            // Starts from the identity mapping (entry i equals i). This is what callers get when
            // no curve points are stored.
            for (int i = 0; i < gammaLut.Length; i++)
            {
                gammaLut[i] = i;
            }
            SortedList<int, int> controlPoints = this.CurveControlPoints;
            if (controlPoints == null)
            {
                return gammaLut;
            }
            // Overwrites every identity entry with values from the stored curve.
            this.GenerateLutByPoints(controlPoints);
            return gammaLut;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GenerateLutByPoints(SortedList<int, int> controlPoints)
        {
            int count = controlPoints.Count;
            // The points are added in ascending key order, since SortedList keeps its keys sorted.
            SplineInterpolator interpolator = new SplineInterpolator();
            IList<int> keys = controlPoints.Keys;
            IList<int> values = controlPoints.Values;
            PointF[] points = new PointF[0x100];
            if (gammaLut == null)
                gammaLut = new int[0x100];
            for (int i = 0; i < count; i++)
            {
                interpolator.Add(keys[i], values[i]);
            }
            // Runs once for each of the 256 table entries, because points has 256 elements.
            for (int j = 0; j < points.Length; j++)
            {
                // The curve value is subtracted from 255, so the table is inverted, then limited
                // to 0..255 and rounded. For example, an interpolated 100 gives 155; an overshoot
                // of -10 would give 265 and is clamped to 255.
                gammaLut[j] = (int)Math.Round(Clamp(255.0 - interpolator.Interpolate(j), 0.0, 255.0));
            }
        }

        public SortedList<int, int> CurveControlPoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The stored text has the form "x,y|x,y|...", pairs separated by '|' and
                // coordinates by ','.
                SortedList<int, int> items = new SortedList<int, int>();
                string str = base.@get("CurveControlPoints");
                // Returning null rather than an empty list tells GetGammaLut to keep the identity
                // table.
                if (string.IsNullOrEmpty(str))
                {
                    return null;
                }
                string[] strArray = str.Split(new char[] { '|' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    int x = 0;
                    int y = 0;
                    // A coordinate that fails to parse becomes 0, so "a,7" is read as the point
                    // (0, 7).
                    if (!int.TryParse(strArray[i].Split(new char[] { ',' })[0], out x))
                        x = 0;
                    if (!int.TryParse(strArray[i].Split(new char[] { ',' })[1], out y))
                        y = 0;
                    // When an x value repeats, the first pair wins: "0,255|128,100|128,50" gives
                    // {0:255, 128:100}.
                    if (!items.ContainsKey(x))
                    {
                        items.Add(x, y);
                    }

                }
                return items;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                StringBuilder builder = new StringBuilder();
                // SortedList enumerates in ascending key order, so the text is always written
                // sorted; {255:0, 0:255} is stored as "0,255|255,0".
                IEnumerator<KeyValuePair<int, int>> enumerator = value.GetEnumerator();
                int pairs = 0;
                while (enumerator.MoveNext())
                {
                    // A '|' separator is written only between pairs, so the text has no leading or
                    // trailing separator.
                    if (pairs > 0)
                    {
                        builder.Append("|");
                    }
                    builder.Append(enumerator.Current.Key + "," + enumerator.Current.Value);
                    pairs++;
                }
                base.@set("CurveControlPoints", builder.ToString());
                // The table is rebuilt straight from the new points, so a later GetGammaLut
                // returns the new curve without reading the store again.
                this.GenerateLutByPoints(value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double Clamp(double x, double min, double max)
        {
            // Checking against min first means a NaN input, which fails both comparisons, is
            // returned unchanged.
            if (x < min)
            {
                return min;
            }
            if (x > max)
            {
                return max;
            }
            return x;
        }

        /// <summary>
        /// All state lives in the base store and in the lazily built gammaLut, so the constructor
        /// needs no setup of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Config()
        {
        }
    }
}
