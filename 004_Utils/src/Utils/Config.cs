/*
 * Reads and writes the running executable's appSettings, with a static in-process cache in front
 * of them. set updates or adds the key in the exe's configuration file, saves it and stores the
 * value in the cache. get looks in the cache first and falls back to the loaded AppSettings, so
 * values written in this process are seen at once. Enum properties store member names, and two
 * native exports from Utils2.dll compute hardware identifiers.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;

namespace Utils
{
    public class Config
    {
        /// <summary>
        /// Static, so every Config instance shares the values written in this process; keys match
        /// case-sensitively.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> saved = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Kept only in this instance and never written to the configuration file, unlike the
        /// properties built on get and set.
        /// </summary>
        private bool _isOEM;
        private string _oemTitle;

        public bool isOEM
        {
            get { return _isOEM; }
            set { _isOEM = value; }
        }
        public string oemTitle
        {
            get { return _oemTitle; }
            set { _oemTitle = value; }
        }

        public string licweb
        {
            get { return get("licweb"); }
            set { set("licweb", value); }
        }
        public string licstr
        {
            get { return get("licstr"); }
            set { set("licstr", value); }
        }
        /// <summary>
        /// 获取配置项
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string get(String key)
        {
            string value;
            if (saved.TryGetValue(key, out value))
                return value;
            // A missing key gives an empty string rather than null, which the enum properties
            // treat as undefined.
            return ConfigurationManager.AppSettings[key] ?? "";
        }
        /// <summary>
        /// 设置配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void set(String key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            bool isModified = false;
            // Keys match exactly and case-sensitively; a key stored with different casing counts
            // as not found, so the code falls through to Add.
            foreach (string item in config.AppSettings.Settings.AllKeys)
            {
                if (item == key)
                {
                    config.AppSettings.Settings[key].Value = value;
                    isModified = true;
                }
            }
            if (!isModified)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            // AppSettings is read-only in memory, so the new value is also kept here for later get
            // calls.
            saved[key] = value;
            // The cache is updated before saving, so if Save throws, get still returns the new
            // value in this process.
            config.Save();
        }


        /// <summary>
        /// 加密类型
        /// </summary>
        public LicHardwareTypeEnum licHardwareType
        {
            set { set("LicHardwareType", value.ToString()); }
            get
            {
                string sval = get("LicHardwareType");
                // IsDefined with a string matches member names only, case-sensitively; an empty
                // value, an unknown name or a numeric string such as "1" returns USBKey instead of
                // reaching Parse.
                if (!Enum.IsDefined(typeof(LicHardwareTypeEnum), sval))
                {
                    return LicHardwareTypeEnum.USBKey;
                }
                else
                {
                    return (LicHardwareTypeEnum)Enum.Parse(typeof(LicHardwareTypeEnum), sval);
                }
            }
        }

        /// <summary>
        /// 语言
        /// </summary>
        public Language language
        {
            set { set("language", value.ToString()); }
            get
            {
                string sval = get("language");
                // Same rule as licHardwareType: anything but an exact member name, including the
                // empty string for a missing key, gives Chinese.
                if (!Enum.IsDefined(typeof(Language), sval))
                {
                    return Language.Chinese;
                }
                else
                {
                    return (Language)Enum.Parse(typeof(Language), sval);
                }
            }
        }

        /// <summary>
        /// The second export takes the same flags and registration code plus a leading AppID; the
        /// native result comes back as a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("Utils2.dll", EntryPoint = "GetHardwareID")]
        public static extern string GetHardwareID(bool HDD, bool NIC, bool CPU, bool BIOS, string sRegistrationCode);

        [System.Runtime.InteropServices.DllImportAttribute("Utils2.dll", EntryPoint = "GetHardwareIDWithAppID")]
        public static extern string GetHardwareIDWithAppID(string AppID, bool HDD, bool NIC, bool CPU, bool BIOS, string sRegistrationCode);

    }
}
