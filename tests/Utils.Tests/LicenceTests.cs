/*
 * Builds a bare runtime, reads the licence from an absent USB key or RF reader, and checks that
 * both fall back to the free licence. Also covers config enums that do not parse, encrypted text
 * as hex, and the fill rectangle.
 */
using System.Drawing;
using Utils;
using Xunit;

namespace Utils.Tests
{
    public class LicenceTests
    {
        /// <summary>
        /// A fresh Config and licence entity read from the device of the given hardware type; no
        /// other runtime state is set.
        /// </summary>
        private static Runtime ReadLicence(LicHardwareTypeEnum type)
        {
            Runtime rt = new Runtime();
            rt.cfg = new Config();
            rt.cfg.licHardwareType = type;
            rt.pli = new ProductLicenseEntity();
            rt.pli.InitialFromDevice(rt);
            return rt;
        }

        [Fact]
        public void NoUsbKeyGivesTheFreeLicence()
        {
            Runtime rt = ReadLicence(LicHardwareTypeEnum.USBKey);
            Assert.Empty(rt.ReadyUkeys);
            Assert.Equal(licType.free, rt.pli.GetLicTypeEnum());
            Assert.Equal((int)licFun.ZBF, rt.pli.funCheck(2));
            // The free licence denies function 4 and the one-time use.
            Assert.False(rt.pli.funCheck(4, 0));
            Assert.False(rt.pli.UseOnceOk(rt));
        }

        [Fact]
        public void NoRfReaderGivesTheFreeLicence()
        {
            Runtime rt = ReadLicence(LicHardwareTypeEnum.RFMeter);
            Assert.Equal(LicHardwareTypeEnum.RFMeter, rt.pli.LicHardwareType);
            Assert.Equal(librf100.INVALID_HANDLE_VALUE, rt.m_rf100);
            Assert.Equal(licType.free, rt.pli.GetLicTypeEnum());
            Assert.Equal((int)licFun.ZBF, rt.pli.funCheck(9));
            Assert.False(rt.pli.UseOnceOk(rt));
            // The hardware type goes back to USBKey through a fresh Config, so later tests that
            // read the setting start there.
            new Config().licHardwareType = LicHardwareTypeEnum.USBKey;
        }

        [Fact]
        public void ConfigEnumsFallBackOnUnknownValues()
        {
            Config cfg = new Config();
            cfg.set("LicHardwareType", "usbkey");
            cfg.set("language", "Klingon");
            // A lower-case name and an unknown name still read as USBKey and Chinese.
            Assert.Equal(LicHardwareTypeEnum.USBKey, cfg.licHardwareType);
            Assert.Equal(Language.Chinese, cfg.language);
            cfg.language = Language.English;
            Assert.Equal(Language.English, cfg.language);
            // The keys are cleared so no other test sees these values.
            cfg.set("LicHardwareType", "");
            cfg.set("language", "");
        }

        [Fact]
        public void DesTextRoundTripsThroughHex()
        {
            string hex = Util.ByteLiToString(Util.EncryptString("授权 licence", "12345678"));
            Assert.True(Util.IsHexadecimal(hex));
            Assert.Equal("授权 licence", Util.DecryptString(hex, "12345678"));
            Assert.Equal("授权 licence", Util.DecryptByteli(Util.hexStrtoByteLi(hex), "12345678"));
            // Input that is not hex decrypts to an empty string.
            Assert.Equal("", Util.DecryptString("not hex", "12345678"));
        }

        [Fact]
        public void FillSizeKeepsTheAspectAndCentres()
        {
            RectangleF wide = Util.GetFillSize(new RectangleF(0, 0, 100, 200), new RectangleF(0, 0, 50, 25));
            // A 50×25 image (2:1) in a 100×200 box fills the width, so it is 100 wide and 50 tall,
            // centred at y = (200 − 50) / 2 = 75.
            Assert.Equal(new RectangleF(0, 75, 100, 50), wide);
            RectangleF tall = Util.GetFillSize(new RectangleF(0, 0, 200, 100), new RectangleF(0, 0, 25, 50));
            // A 25×50 image in a 200×100 box fills the height, so it is 100 tall and 50 wide,
            // centred at x = (200 − 50) / 2 = 75.
            Assert.Equal(new RectangleF(75, 0, 50, 100), tall);
        }
    }
}
