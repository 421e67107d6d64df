/*
 * Holds the process-wide runtime state as a lazily built singleton: the configuration, the product
 * license entity, a string-keyed dictionary of papers, the UI reference and cached header and
 * footer images. GetInstance builds the instance once, setting the version and then running
 * InitialConfig, InitialLic and InitialFilm in that order, since InitialLic reads
 * cfg.licHardwareType. UseOnceOk consumes one license use and reports the remaining billing count
 * through UI, so SetUI must have been called on the singleton first. StartWithTimesLicense is a
 * static flag that InitialLic sets from the license type.
 */
using System;
using System.Collections.Generic;
using NewScp.Utility;
using System.Drawing;
using System.IO;
namespace NewScp
{
    public class ScpRuntime : Utils.Runtime
    {
        public Boolean mutiHardId;
        public MainUI UI;
        private static Image _header;
        private static Image _footer;
        public IDictionary<string, Paper> films;
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        public Config GetMyCfg()
        {
            // Uses as, so this returns null when cfg holds something other than a Config.
            return cfg as Config;
        }
        public void SetUI(MainUI ui) {
            UI = ui;
        }
        /// <summary>
        /// 从证书文件载入配置
        /// </summary>
        public void InitialLic()
        {
            pli = new Utils.ProductLicenseEntity();
            pli.LicHardwareType = cfg.licHardwareType;
            pli.InitialFromDevice(this);
            Utils.licType _current = pli.GetLicTypeEnum();
            // Only the times license type turns on per-use billing mode; every other type
            // clears it.
            if (_current == Utils.licType.times)
            {
                
                StartWithTimesLicense = true;
            }
            else
            {
                StartWithTimesLicense = false;
            }
        }
        /// <summary>
        /// 初始化底片
        /// </summary>
        public void InitialFilm()
        {
            // Clearing in place keeps the same dictionary object, so any code holding a reference
            // to it sees it emptied.
            if (films != null)
            {
                films.Clear();
            }

            else
            {
                films = new Dictionary<string, Utility.Paper>();
            }
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        public void InitialConfig()
        {
            cfg = new Config();
        }
        /// <summary>使用一次证书
        /// 使用一次证书
        /// </summary>
        /// <returns></returns>
        public Boolean UseOnceOk()
        {

            Boolean _flag = pli.UseOnceOk(GetInstance());
            // A negative billing count is shown as N/A in both the list entry and the status text.
            GetInstance().UI.AddItemToListBox(string.Format(Properties.Resources.umleftbilling, pli.billing >= 0 ? pli.billing.ToString() : "N/A"));
            GetInstance().UI.SetStatusTxt(string.Format(Properties.Resources.billingindicator, pli.billing >= 0 ? pli.billing.ToString() : "N/A"), 2);
            return _flag;
        }

        public static Image header
        {
            get
            {
                // The image is loaded from a path relative to the working directory on first use
                // and cached; when the file is missing the field stays null, so every later get
                // checks the disk again.
                if (_header != null)
                {
                   
                    return _header;
                }
                if (File.Exists("assets/headerImage.jpg"))
                    _header = Image.FromFile("assets/headerImage.jpg");
                else
                    _header = null;
                return _header;
            }
        }

        public static Image footer
        {
            get
            {
                if (_footer != null)
                {
                  
                    return _footer;
                }
                if (File.Exists("assets/footerImage.jpg"))
                    _footer = Image.FromFile("assets/footerImage.jpg");
                else
                    _footer = null;
                return _footer;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        protected ScpRuntime()
        {
            mutiHardId = false;


        }

        /// <summary>
        /// Marked volatile so the assignment made inside the lock in GetInstance is seen by threads
        /// that read the field outside the lock.
        /// </summary>
        private static volatile ScpRuntime uniqueInstance;
        private static readonly object locker = new object();
        /// <summary>
        /// 获取单例实例
        /// </summary>
        /// <returns></returns>
        public static ScpRuntime GetInstance()
        {
            // Double-checked locking: the outer test avoids the lock after creation, and the inner
            // test stops two threads from both building the instance. The instance is published
            // only once built, so the outer test never hands out a half-initialised one.
            if (uniqueInstance == null)
            {
                lock (locker)
                {
                    if (uniqueInstance == null)
                    {
                        ScpRuntime instance = new ScpRuntime();
                        instance.currentVersion = "1.1.0";
                        instance.InitialConfig();
                        instance.InitialLic();
                        instance.InitialFilm();
                        uniqueInstance = instance;
                    }
                }
            }
            return uniqueInstance;
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void Load()
        {

            // Replaces both cfg and films with new objects; unlike InitialFilm, the old films
            // dictionary is dropped rather than cleared, so holders of it keep its old entries.
            cfg = new Config();
            films = new Dictionary<string, Paper>();
        }
        /// <summary>
        /// Static backing field for StartWithTimesLicense, shared by every caller regardless of
        /// instance.
        /// </summary>
        private static bool p;

        public static bool StartWithTimesLicense
        {
            get { return p; }
            set { p = value; }
        }
    }
}
