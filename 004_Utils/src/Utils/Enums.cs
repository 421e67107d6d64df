/*
 * Enumerations shared across Utils for license kind, function level, license hardware and display
 * language; only licFun fixes its values, and the others number from 0 in declaration order.
 */
namespace Utils
{
    /// <summary>
    /// 授权状态，见 ProductLicenseEntity.GetLicTypeEnum：免费、计次、永久
    /// </summary>
    public enum licType
    {
        free,
        times,
        final
    }

    /// <summary>
    /// 功能级别，Fns 中的值与 1、2 比较
    /// </summary>
    public enum licFun
    {
        ZBF = 0,
        BF = 1,
        LF = 2
    }

    public enum LicHardwareTypeEnum
    {
        USBKey,
        LicCode,
        RFMeter
    }

    public enum Language
    {
        Chinese,
        ChineseTaiwan,
        English
    }
}
