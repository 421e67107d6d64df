/*
 * A plain holder of public fields for config, license, hardware ID, key path and detected keys. It
 * has no methods, so callers fill and read it directly; ConfigAfter is a parameterless callback
 * type.
 */
using System;
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// 运行时基类：配置、授权与加密硬件状态
    /// </summary>
    public class Runtime
    {
        public Config cfg;
        public ProductLicenseEntity pli;
        public string HardwareID;
        public string UkeyPath;
        //key 为 VendorID:ProductID，value 为端口名
        public Dictionary<string, string> ReadyUkeys;
        //首次使用时才打开读卡器
        public nint m_rf100 = librf100.INVALID_HANDLE_VALUE;
        public string currentVersion;
    }

    public delegate void ConfigAfter();
}
