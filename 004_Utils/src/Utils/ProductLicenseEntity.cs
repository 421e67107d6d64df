/*
 * Builds the product license from one of three sources chosen by rt.cfg.licHardwareType: a USB HID
 * key, a license file on disk, or an RF card reader. It then answers feature and usage-count
 * queries against that license. InitialFromDevice first probes the configured hardware and stores
 * what it finds on the shared Runtime. A reader then parses length-prefixed sections, decrypts
 * section 3 into JSON and copies its fields here only when the version equals rt.currentVersion;
 * otherwise SetFreeLicense runs. UseOnceOk, WriteUkeyPassword and WriteUkeyBilling compute write
 * offsets from the Sectioin*Len values and rt.UkeyPath recorded during that read, so they must
 * come after it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO ;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Utils
{
    /// <summary>
    /// 产品License实体类
    /// </summary>
    public class ProductLicenseEntity
    {
        /// <summary>
        /// String form of 64 random bytes made in InitialFromDevice; a reader copies it into
        /// LicenseCode only when it accepts a license.
        /// </summary>
        private string randomCode = "";

        public string Version { get; set; }
        public string HardwareID { get; set; }

        /// <summary>
        /// -1 maps to licType.final and, in the USB reader, to "no cap" on billing; 0 is free; a
        /// positive value is a use limit that also caps billing.
        /// </summary>
        public int LicType { get; set; }

        /// <summary>
        /// Feature level per function group, indexed by group id; funCheck allows an item when
        /// Fns[group] is greater than the item id.
        /// </summary>
        public int[] Fns { get; set; }

        public string MotherKey { get; set; }

        /// <summary>
        /// ReMake, Classic and Password carry JsonIgnore, so Newtonsoft neither writes nor reads
        /// them; they come only from sections 4 and 5 or from assignment.
        /// </summary>
        [JsonIgnore]
        public bool ReMake { get; set; }
        [JsonIgnore]
        public LicHardwareTypeEnum LicHardwareType { get; set; }


        /// <summary>
        /// Remaining uses. -1 means unlimited: GetLicTypeEnum reports final and UseOnceOk succeeds
        /// without counting.
        /// </summary>
        [JsonIgnore]
        public int billing { get; set; }
        /// <summary>
        /// Sectioin1Len to Sectioin5Len hold the byte lengths of the sections as last read. The
        /// write methods add them up to locate each section in hardware memory.
        /// </summary>
        [JsonIgnore]
        public int Sectioin1Len { get; set; }
        [JsonIgnore]
        public int Sectioin2Len { get; set; }
        [JsonIgnore]
        public int Sectioin3Len { get; set; }
        [JsonIgnore]
        public int Sectioin4Len { get; set; }
        [JsonIgnore]
        public int Sectioin5Len { get; set; }
        /// <summary>
        /// Count of uses taken, read from section 1 in the USB path, reset to 0 by the other
        /// readers, incremented by UseOnceOk.
        /// </summary>
        [JsonIgnore]
        public int usedBilling { get; set; }
        /// <summary>
        /// Set to randomCode only when a reader accepts a license. SetFreeLicense never touches it,
        /// so it stays null after a rejection on a fresh instance.
        /// </summary>
        [JsonIgnore]
        public string LicenseCode { get; set; }
        [JsonIgnore]
        public string Classic { get; set; }
        [JsonIgnore]
        public string Password { get; set; }

        /// <summary>
        /// Copies selected fields from a JSON string. MotherKey and billing are not copied. A JSON
        /// literal null makes newpli null and the first copy throws NullReferenceException.
        /// </summary>
        public void InitialFromJsonString(string json)
        {
            ProductLicenseEntity newpli = JsonConvert.DeserializeObject<ProductLicenseEntity>(json);
            Version = newpli.Version;
            HardwareID = newpli.HardwareID;
            LicType = newpli.LicType;
            Fns = newpli.Fns;
      
            // Because of JsonIgnore, newpli.ReMake, Classic and Password are always their defaults
            // here, so these copies reset them to false and null.
            ReMake = newpli.ReMake;
   
            Classic = newpli.Classic;
            Password = newpli.Password;

        }

        /// <summary>
        /// Fills this entity from the hardware named in rt.cfg, writing the probe results
        /// (ReadyUkeys, HardwareID, m_rf100) back onto rt for later calls.
        /// </summary>
        public void InitialFromDevice(Runtime rt)
        {
            //加大随机搬运量
            byte[] bt = new byte[64];
            // A fresh cryptographic random buffer on every call, so LicenseCode differs each time
            // a license is accepted.
            using (RandomNumberGenerator r = RandomNumberGenerator.Create())
            {
                r.GetBytes(bt);
            }
            randomCode = Util.ByteLiToString(bt);

            // Only the probe for the configured type runs; the other Runtime fields keep whatever
            // values they already had.
            if (rt.cfg.licHardwareType == LicHardwareTypeEnum.USBKey)
            {
                LicHardwareType = LicHardwareTypeEnum.USBKey;
                rt.ReadyUkeys = Util.GetReadyUkeys();
            }
            else if (rt.cfg.licHardwareType == LicHardwareTypeEnum.LicCode)
            {
                LicHardwareType = LicHardwareTypeEnum.LicCode;
                string hid = Util.GetPCHardwareID();
                rt.HardwareID = hid;
            }
            else if (rt.cfg.licHardwareType == LicHardwareTypeEnum.RFMeter)
            {
                LicHardwareType = LicHardwareTypeEnum.RFMeter;
                // The RF reader is opened only when no valid handle exists yet, so repeated calls
                // reuse the open device.
                if ((IntPtr)rt.m_rf100 == librf100.INVALID_HANDLE_VALUE)
                {
                    rt.m_rf100 = Util.GetReadyRFHardware();
                }
            }

            // Each of the three clauses demands a found device only for its own type and is
            // vacuously true for the others. For example, USBKey configured with zero ready keys
            // fails the first clause and gives the free license; LicCode with an empty hardware ID
            // does the same through the second.
            if (((rt.ReadyUkeys != null && rt.ReadyUkeys.Count != 0 ) ||
                LicHardwareType != LicHardwareTypeEnum.USBKey) &&
                (  (!string.IsNullOrEmpty(rt.HardwareID))||
                LicHardwareType != LicHardwareTypeEnum.LicCode) &&
                (((IntPtr)rt.m_rf100 != librf100.INVALID_HANDLE_VALUE) ||
                LicHardwareType != LicHardwareTypeEnum.RFMeter))
            { 
                // Dispatch re-reads rt.cfg rather than LicHardwareType; both agree for the three
                // handled types.
                if (rt.cfg.licHardwareType == LicHardwareTypeEnum.USBKey)
                { 
                    ReadUsbKeyLicense(rt);
                }
                else if (rt.cfg.licHardwareType == LicHardwareTypeEnum.LicCode)
                {
                    ReadLicCodeLicense(rt);
                }
                else if (rt.cfg.licHardwareType == LicHardwareTypeEnum.RFMeter)
                {
                    ReadRFMeterLicense(rt);
                }
            }
            else
            {
                SetFreeLicense();
            }
        }

        /// <summary>
        /// Tries each ready key in turn; the key is used as hardware ID and the value as device
        /// path. The first key that passes every check returns at once. A failing key sets the free
        /// license and clears rt's IDs, but the loop goes on, so a later valid key still overwrites
        /// that state.
        /// </summary>
        private void ReadUsbKeyLicense(Runtime rt)
        {
            foreach (KeyValuePair<string, string> kvp in rt.ReadyUkeys)
            {

                HardwareKey.HidKey ukey = new HardwareKey.HidKey();

                // sectionlen is the running byte offset in key memory. The layout is
                // [len1][sec1][len2][sec2] up to [len5][sec5], each len a 2-byte Int16. For
                // example, len1=4 puts sec1 at offset 2 and len2 at 6; with len2=4, sec2 sits at 8
                // and len3 at 12.
                short sectionlen = 0;
                short sectionlen1 = 0;
                short sectionlen2 = 0;
                short sectionlen3 = 0;
                short sectionlen4 = 0;
                short sectionlen5 = 0;

                byte[] length = new byte[2];
                byte[] length1 = new byte[2];
                byte[] length2 = new byte[2];
                byte[] length3 = new byte[2];
                byte[] length4 = new byte[2];
                // ret sums every Read result; the sections are parsed only when the total is 0.
                int ret = 0;
                // Both credential arguments are the same table string 1444, which is also the
                // decryption key for section 3.
                ret += ukey.Read(length, sectionlen, 2, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += 2;
                // A negative length read here makes the following array allocation throw
                // OverflowException, which escapes InitialFromDevice.
                sectionlen1 = BitConverter.ToInt16(length, 0); ;
                byte[] section1 = new byte[sectionlen1];

                ret += ukey.Read(section1, sectionlen, (short)section1.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += sectionlen1;

                ret += ukey.Read(length1, sectionlen, 2, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += 2;
                sectionlen2 = BitConverter.ToInt16(length1, 0); ;
                byte[] section2 = new byte[sectionlen2];
                ret += ukey.Read(section2, sectionlen, (short)section2.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += sectionlen2;

                ret += ukey.Read(length2, sectionlen, 2, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += 2;
                sectionlen3 = BitConverter.ToInt16(length2, 0); ;
                byte[] section3 = new byte[sectionlen3];
                ret += ukey.Read(section3, sectionlen, (short)section3.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += sectionlen3;

                ret += ukey.Read(length3, sectionlen, 2, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += 2;
                sectionlen4 = BitConverter.ToInt16(length3, 0); ;
                byte[] section4 = new byte[sectionlen4];
                ret += ukey.Read(section4, sectionlen, (short)section4.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += sectionlen4;

                ret += ukey.Read(length4, sectionlen, 2, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += 2;
                sectionlen5 = BitConverter.ToInt16(length4, 0); ;
                byte[] section5 = new byte[sectionlen5];
                ret += ukey.Read(section5, sectionlen, (short)section5.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), kvp.Value);
                sectionlen += sectionlen5;
                // Saved so the write methods can recompute section offsets for this key later.
                Sectioin1Len = sectionlen1;
                Sectioin2Len = sectionlen2;
                Sectioin3Len = sectionlen3;
                Sectioin4Len = sectionlen4;
                Sectioin5Len = sectionlen5;
                if (ret == 0)
                {
                    string temp = Util.ByteLiToString(section3);
                    // Section 3 is the encrypted JSON license body; the decrypted text is parsed
                    // as a ProductLicenseEntity.
                    string temp5 = Util.DecryptByteli(section3, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444));

                    // Malformed JSON throws here and is not caught in this method.
                    ProductLicenseEntity lic = JsonConvert.DeserializeObject<ProductLicenseEntity>(temp5);

                    if (lic != null)
                    {
                        Version = lic.Version;

                        // An exact string match with the running version is required; a key issued
                        // for another version is rejected.
                        if (Version == rt.currentVersion)
                        {
                            rt.HardwareID = kvp.Key;
                            rt.UkeyPath = kvp.Value;

                            Fns = lic.Fns;
                            HardwareID = lic.HardwareID;
                            LicType = lic.LicType;

                            // Section 2 holds remaining billing and section 1 the used count, each
                            // as the first 4 bytes read as Int32. A section shorter than 4 bytes
                            // throws ArgumentException.
                            billing = BitConverter.ToInt32(section2, 0);
                            usedBilling = BitConverter.ToInt32(section1, 0);

                            // Sections 4 and 5 are optional; when empty, ReMake and Password keep
                            // their previous values.
                            if (sectionlen4 > 0)
                            {
                                ReMake = BitConverter.ToInt32(section4, 0) > 0;
                            }
                            if (sectionlen5 > 0)
                            {
                                Password = Encoding.ASCII.GetString(section5);
                            }

                            // Caps remaining uses at the licensed limit. Example: LicType=100 and
                            // billing=-1 give maxbil=int.MaxValue > 100, so billing becomes 100.
                            // LicType=-1 and billing=-1 compare equal and billing stays -1.
                            int maxlic = LicType == -1 ? int.MaxValue : LicType;
                            int maxbil = billing == -1 ? int.MaxValue : billing;
                            if (maxbil > maxlic)
                                billing = maxlic;

                            LicenseCode = randomCode;
                            return;
                        }
                        else
                        {
                            // Clearing the path stops later writes from targeting a key that was
                            // rejected.
                            rt.HardwareID = "";
                            rt.UkeyPath = "";
                            SetFreeLicense();
                        }
                    }
                    else
                    {
                        rt.HardwareID = "";
                        rt.UkeyPath = "";
                        SetFreeLicense();
                    }
                }
                else
                {
                    rt.HardwareID = "";
                    rt.UkeyPath = "";
                    SetFreeLicense();
                }

            }
        }

        /// <summary>
        /// Reads the same five-section layout as the USB reader, from the RF card EEPROM. With no
        /// valid handle it shows a message and returns, leaving the entity unchanged.
        /// </summary>
        private void ReadRFMeterLicense(Runtime rt)
        {
            if ((IntPtr)rt.m_rf100 == librf100.INVALID_HANDLE_VALUE)
            {
                MessageBox.Show(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1464));
                return;
            }

            short sectionlen = 0;
            short sectionlen1 = 0;
            short sectionlen2 = 0;
            short sectionlen3 = 0;
            short sectionlen4 = 0;
            short sectionlen5 = 0;

            byte[] length = new byte[2];
            byte[] length1 = new byte[2];
            byte[] length2 = new byte[2];
            byte[] length3 = new byte[2];
            byte[] length4 = new byte[2];
            int ret = 0;

            // rf_eeprom_rd takes the handle, the byte offset, the buffer and the count; offsets
            // advance exactly as in the USB reader.
            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, length, 2);

            sectionlen += 2;
            sectionlen1 = BitConverter.ToInt16(length, 0); ;
            byte[] section1 = new byte[sectionlen1];

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, section1, section1.Length);

            sectionlen += sectionlen1;

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, length1, 2);

            sectionlen += 2;
            sectionlen2 = BitConverter.ToInt16(length1, 0); ;
            byte[] section2 = new byte[sectionlen2];

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, section2, section2.Length);
            sectionlen += sectionlen2;

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, length2, 2);

            sectionlen += 2;
            sectionlen3 = BitConverter.ToInt16(length2, 0); ;
            byte[] section3 = new byte[sectionlen3];

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, section3, section3.Length);
            sectionlen += sectionlen3;

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, length3, 2);

            sectionlen += 2;
            sectionlen4 = BitConverter.ToInt16(length3, 0); ;
            byte[] section4 = new byte[sectionlen4];

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, section4, section4.Length);
            sectionlen += sectionlen4;

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, length4, 2);

            sectionlen += 2;
            sectionlen5 = BitConverter.ToInt16(length4, 0); ;
            byte[] section5 = new byte[sectionlen5];

            ret += librf100.rf_eeprom_rd(rt.m_rf100, sectionlen, section5, section5.Length);

            sectionlen += sectionlen5;
            Sectioin1Len = sectionlen1;
            Sectioin2Len = sectionlen2;
            Sectioin3Len = sectionlen3;
            Sectioin4Len = sectionlen4;
            Sectioin5Len = sectionlen5;
            // The parsing branch runs when the summed rf_eeprom_rd results are nonzero; a total of
            // zero takes the free-license path.
            if (ret != 0)
            {
                string temp = Util.ByteLiToString(section3);
                string temp5 = Util.DecryptByteli(section3, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444));
                ProductLicenseEntity lic = JsonConvert.DeserializeObject<ProductLicenseEntity>(temp5);

                if (lic != null)
                {
                    Version = lic.Version;
                    if (Version == rt.currentVersion)
                    {
                        // In this path the hardware ID comes from the card itself, not from the
                        // decrypted license.
                        rt.HardwareID = Util.GetRFHardwareID(rt.m_rf100);
                        Fns = lic.Fns;
                        HardwareID = lic.HardwareID;
                        LicType = lic.LicType;
                        MotherKey = lic.MotherKey;
                        int rfbilling = 0;
                        // The remaining count is read live from the card using the MotherKey on
                        // rt.pli; section 2 is not consulted here.
                        Util.RFCardReadBilling(rt.m_rf100, rt.pli.MotherKey, out rfbilling);
                        billing = rfbilling;
                        // Green LED when uses remain, red at exactly 0; a negative count leaves
                        // the LED as it was.
                        if (billing > 0)
                        {
                            Util.RFCardLedGreen(rt.m_rf100);
                        }
                        else if (billing == 0)
                        {
                            Util.RFCardLedRed(rt.m_rf100);
                        }
                        usedBilling = 0;

                        if (sectionlen4 > 0)
                        {
                            ReMake = BitConverter.ToInt32(section4, 0) > 0;
                        }
                        if (sectionlen5 > 0)
                        {
                            Password = Encoding.ASCII.GetString(section5);
                        }

                        // Here -2, not -1, is the no-cap value. Example: LicType=-1 and billing=5
                        // give maxlic=-1 and maxbil=5 > -1, so billing becomes -1, which UseOnceOk
                        // treats as unlimited.
                        int maxlic = LicType == -2 ? int.MaxValue : LicType;
                        int maxbil = billing == -2 ? int.MaxValue : billing;
                        if (maxbil > maxlic)
                            billing = maxlic;

                        LicenseCode = randomCode;
                    }
                    else
                    {
                        rt.HardwareID = "";
                        rt.UkeyPath = "";
                        SetFreeLicense();
                    }
                }
                else
                {
                    rt.HardwareID = "";
                    rt.UkeyPath = "";
                    SetFreeLicense();
                }
            }
            else
            {
                rt.HardwareID = "";
                rt.UkeyPath = "";
                SetFreeLicense();
            }
        }

        /// <summary>
        /// Reads the file at table path 1484 in the three-section layout WriteDiskLicence produces:
        /// an empty section, a 4-byte LicType section, then the encrypted license. The local names
        /// are offset by one: section2len sizes the first section, section3len the second,
        /// section4len the third.
        /// </summary>
        private void ReadLicCodeLicense(Runtime rt)
        {
            ProductLicenseEntity pli = new ProductLicenseEntity();
            if (File.Exists(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ( 1484)))
            {
                BinaryReader br = new BinaryReader(File.Open(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1484), FileMode.Open));

                short section1len = 0;
                short section2len = 0;
                short section3len = 0;
                short section4len = 0;
                byte[] length0 = new byte[2];
                byte[] length1 = new byte[2];
                byte[] length2 = new byte[2];
                br.Read(length0, 0, 2);
                section2len = BitConverter.ToInt16(length0, 0);
                byte[] section1 = new byte[section2len];
                br.Read(section1, 0, section1.Length);
                br.Read(length1, 0, 2);
                section3len = BitConverter.ToInt16(length1, 0);
                byte[] section2 = new byte[section3len];
                br.Read(section2, 0, section2.Length);
                br.Read(length2, 0, 2);
                section4len = BitConverter.ToInt16(length2, 0);
                byte[] section3 = new byte[section4len];
                br.Read(section3, 0, section3.Length);
                br.Close();
                // Sectioin1Len=0 matters later: UseOnceOk sizes its LicCode buffer as 2+0+2+4 = 8
                // bytes.
                Sectioin1Len = 0;
                Sectioin2Len = section3len;
                Sectioin3Len = section4len;
                Sectioin4Len = 0;
                Sectioin5Len = 0;
                // temp is the string form of the raw, still-encrypted section 3; the fallback
                // below matches on it.
                string temp = Util.ByteLiToString(section3);
                string temp5 = Util.DecryptByteli(section3, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444));
                pli = JsonConvert.DeserializeObject<ProductLicenseEntity>(temp5);
                // When decryption yields no object, a template license is built from the current
                // version and hardware ID. It is serialized, has the table substring 1510 removed,
                // is encrypted and turned into a string. The file is accepted if the raw section
                // text occurs in that string.
                if (pli == null)
                {
                    pli = new ProductLicenseEntity()
                    {
                        Version = rt.currentVersion,
                        HardwareID = rt.HardwareID,
                        LicType = -1,
                        Fns = new int[10]
                    };
                    string asns = JsonConvert.SerializeObject(pli);
                    asns = asns.Replace(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1510), "");
                    byte[] asnsbs = Util.EncryptString(asns, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444));
                    string hexasnsbs = Util.ByteLiToString(asnsbs);
                    // An empty section 3 gives an empty temp, which IndexOf finds at 0. Neither
                    // length branch then matches, so the free license is set.
                    if (hexasnsbs.IndexOf(temp) != -1)
                    {
                        // The length of the matched text selects the grant: 10 characters enables
                        // every group at ZBF, 8 a mix of BF, LF and ZBF. Both set billing to -1
                        // (unlimited).
                        if (temp.Length == 10)
                        {
                            Fns = new int[] { (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF };
                            HardwareID = rt.HardwareID;
                            LicHardwareType = LicHardwareTypeEnum.LicCode;
                            LicType = -1;
                            Version = rt.currentVersion;
                            billing = -1;
                            LicenseCode = randomCode;
                        }
                        else if (temp.Length == 8)
                        {
                            Fns = new int[] { (int)licFun.BF, (int)licFun.LF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.BF, (int)licFun.LF, (int)licFun.BF, (int)licFun.BF, (int)licFun.BF, (int)licFun.BF };
                            HardwareID = rt.HardwareID;
                            LicHardwareType = LicHardwareTypeEnum.LicCode;
                            LicType = -1;
                            Version = rt.currentVersion;
                            billing = -1;
                            LicenseCode = randomCode;
                        }
                        else
                        {
                            SetFreeLicense();
                        }
                    }
                    else
                    {
                        SetFreeLicense();
                    }

                }
                else
                {
                    Version = pli.Version;
                    if (Version == rt.currentVersion)
                    {
                        Classic = pli.Classic;
                        Fns = pli.Fns;
                        HardwareID = pli.HardwareID;
                        LicHardwareType = LicHardwareTypeEnum.LicCode;
                        LicType = pli.LicType;
                        Version = pli.Version;
                        // A LicType of 0 forces billing to 0. Otherwise billing is the Int32 in
                        // section 2, which WriteDiskLicence fills with LicType.
                        if (pli.LicType != 0)
                        {
                            int billbece = BitConverter.ToInt32(section2, 0);
                            billing = billbece;
                        }
                        else
                        {
                            billing = 0;
                        }
                        usedBilling = 0;
                        LicenseCode = randomCode;
                    }
                    else
                    {
                        // Only UkeyPath is cleared on a version mismatch; rt.HardwareID keeps the
                        // PC ID found earlier.
                        rt.UkeyPath = "";
                        SetFreeLicense();
                    }
                }
            }
            else
            {
                SetFreeLicense();
            }
        }

        /// <summary>
        /// Sets only LicType and Fns. billing, Version, LicenseCode and the other fields keep their
        /// current values.
        /// </summary>
        private void SetFreeLicense()
        {
            LicType = 0;
            Fns = new int[] { (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF, (int)licFun.ZBF };
        }

        //由billing 决定只读模式
        /// <summary>
        /// BMAX，BFREE，1，2，3......要判断。通过billing
        /// </summary>
        /// <returns></returns>
        public licType GetLicTypeEnum()
        {
            // Maps remaining billing to a mode: -1 is final, above 0 is times, and 0 or any other
            // negative value is free.
            if (billing == -1)
                return licType.final;
            else if (billing > 0)
                return licType.times;
            else if (billing == 0)
                return licType.free;
            else
                return licType.free;
        }

        [JsonIgnore]
        public licType SourceLicTypeEnum
        {
            get
            {
                // Same mapping applied to the licensed LicType instead of the remaining count. For
                // example, LicType=100 with billing=0 is times here but free from GetLicTypeEnum.
                if (LicType == -1)
                    return licType.final;
                else if (LicType > 0)
                    return licType.times;
                else if (LicType == 0)
                    return licType.free;
                else
                    return licType.free;
            }
        }

        /// <summary>
        /// Consumes one use and reports whether it was allowed. usedBilling is incremented before
        /// the zero-billing refusal, so a refused call still counts.
        /// </summary>
        public bool  UseOnceOk(Runtime rt)
        {
            if (billing == -1)
                return true;

            usedBilling++;
            if (rt.cfg.licHardwareType == LicHardwareTypeEnum.USBKey)
            {
                if (billing == 0)
                {
                    return false;
                }

                billing--;

                // Buffer layout: [2-byte len 4][usedBilling Int32][2-byte len 4][billing Int32] at
                // offsets 0, 2, 6 and 8. It is written over the start of key memory, overlaying
                // sections 1 and 2. With Sectioin1Len=4 it is exactly 12 bytes; a Sectioin1Len
                // below 4 makes the copy at offset 8 throw.
                byte[] buffer = new byte[2 + Sectioin1Len + 2 + 4];
                ushort sectionLen = 4;
                byte[] usedLen = BitConverter.GetBytes(sectionLen);
                usedLen.CopyTo(buffer, 0);
                byte[] used = BitConverter.GetBytes(usedBilling);
                used.CopyTo(buffer, 2);
                byte[] billingLen = BitConverter.GetBytes(sectionLen);
                billingLen.CopyTo(buffer, 6);
                byte[] bill = BitConverter.GetBytes(billing);
                bill.CopyTo(buffer, 8);

                HardwareKey.HidKey ukey = new HardwareKey.HidKey();
                // A failed write returns false, but billing and usedBilling have already changed
                // in memory.
                int ret = ukey.Write(buffer, 0, buffer.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), rt.UkeyPath);
                if (ret != 0)
                {
                    return false;
                }
                return true;
            }
            else if (rt.cfg.licHardwareType == LicHardwareTypeEnum.LicCode)
            {
                if (billing == 0)
                {
                    return false;
                }
                // Overwrites the first 8 bytes of the license file with [0-length section][len
                // 4][billing], matching the WriteDiskLicence layout. FileMode.Open leaves the
                // encrypted section after those bytes in place.
                if (File.Exists(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1484)))
                {
                    BinaryWriter bw = new BinaryWriter(File.Open(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ( 1484), FileMode.Open));

                    byte[] buffer = new byte[2 + Sectioin1Len + 2 + 4];

                    ushort section1len = 0;
                    byte[] blen = BitConverter.GetBytes(section1len);
                    blen.CopyTo(buffer, 0);

                    ushort section2len = 4;
                    byte[] alen = BitConverter.GetBytes(section2len);
                    alen.CopyTo(buffer, 2);

                    byte[] blen3 = BitConverter.GetBytes(billing);
                    blen3.CopyTo(buffer, 4);

                    bw.Write(buffer);
                    bw.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (rt.cfg.licHardwareType == LicHardwareTypeEnum.RFMeter)
            {
                bool hasBilling = billing > 0;
                int rfbilling = 0;
                // The card performs the decrement. billing is refreshed from the card, the LED is
                // updated as in the reader, and the card call's result is returned.
                bool ret = Util.RFCardReadBillingAndUseOnce(rt.m_rf100, rt.pli.MotherKey,out rfbilling);
                billing = rfbilling;
                bool hasBilling1 = billing > 0;
                if (billing > 0)
                {
                    Util.RFCardLedGreen(rt.m_rf100);
                }
                else if (billing == 0)
                {
                    Util.RFCardLedRed(rt.m_rf100);
                }
                return ret;
            }
            else
            {
                // Any other hardware type always allows the use.
                return true;
            }
        }

        /// <summary>
        /// Copies the license and gives Fns its own array. Fns must be non-null. MotherKey,
        /// Sectioin4Len and Sectioin5Len are not copied and stay at their defaults in the clone.
        /// </summary>
        public ProductLicenseEntity Clone()
        {
            ProductLicenseEntity pli=new ProductLicenseEntity();
            pli.billing = billing;
            pli.Classic = Classic;

            pli.Fns = new int[Fns.Length];
            for(int i=0;i< Fns.Length ;i++)
            {
                pli.Fns[i] = Fns[i];
            }
           
            pli.HardwareID = HardwareID;
            pli.LicHardwareType = LicHardwareType;
            pli.LicenseCode = LicenseCode;
            pli.LicType = LicType;
            pli.Password = Password;
            pli.ReMake = ReMake;
            pli.usedBilling = usedBilling;
            pli.Version = Version;
            
            pli.Sectioin1Len = Sectioin1Len;
            pli.Sectioin2Len = Sectioin2Len;
            pli.Sectioin3Len = Sectioin3Len;
            return pli;
        }

        /// <summary>
        /// Saves a hex license code to the file at table path 1484 in the layout ReadLicCodeLicense
        /// reads. Returns false after showing a message on invalid hex or on any exception.
        /// </summary>
        public bool WriteDiskLicence( string licCode)
        {
            FileStream fsw = null;
            BinaryWriter bw = null;
            try
            {
                if (Util.IsHexadecimal(licCode) == false)
                {
                    MessageBox.Show(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1548));
                    return false;
                }

                licCode = Util.FormatHexStr(licCode);

                // FileMode.Create truncates an existing file at once, so a later failure leaves a
                // partial file.
                fsw = new FileStream(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1484), FileMode.Create);
                bw = new BinaryWriter(fsw);
                // Two zero bytes form the length prefix of the empty first section.
                byte[] length0 = new byte[0 + 2];
                bw.Write(length0);

                byte[] useless = Util.hexStrtoByteLi(licCode);
                ProductLicenseEntity entity = JsonConvert.DeserializeObject<ProductLicenseEntity>(Util.DecryptByteli(useless, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444)));
                // If the decrypted text does not parse to an entity, LicType 0 is stored, which
                // later makes ReadLicCodeLicense set billing to 0.
                int lictype = 0;
                if (entity != null)
                    lictype = entity.LicType;
                ushort len = 4;
                byte[] blen2 = BitConverter.GetBytes(len);
                bw.Write(blen2);
                byte[] blen = BitConverter.GetBytes(lictype);
                bw.Write(blen);
                // The third section's length prefix is a 2-byte ushort, followed by the
                // still-encrypted bytes exactly as given.
                ushort alen = (ushort)useless.Length;
                byte[] aalen = BitConverter.GetBytes(alen);
                bw.Write(aalen);
                bw.Write(useless);
                
                bw.Close();
                fsw.Close();
                return true;
            }
            catch (Exception exp)
            {
                if (bw != null)
                    bw.Close();
                if (fsw != null)
                    fsw.Close();
                MessageBox.Show(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1566) + exp.Message);
                return false;
            }
        }

        /// <summary>
        /// True when Fns[funGroupID] is greater than funItemID; a group id outside the array gives
        /// false. Null Fns allows everything through the bare block after the if. Example: Fns[2]=3
        /// allows items 0 to 2 of group 2.
        /// </summary>
        public bool funCheck(int funGroupID, int funItemID)
        {
            if (Fns != null)
            {
                for (int i = 0; i < Fns.Length; i++)
                {
                    if (funGroupID == i)
                    {
                        if (Fns[i] > funItemID)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the raw level for a group, or 2 when Fns is null. An out-of-range id throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int funCheck(int funGroupID)
        {
            if (Fns != null)
            {
                return Fns[funGroupID];
            }
            else
                return 2;
        }

        /// <summary>
        /// Writes a new password over section 5 of the USB key and returns a table message for each
        /// outcome. The checks run in order: USB type, ReMake set, pattern from table string 1670,
        /// length equal to Sectioin5Len, and a non-free LicType.
        /// </summary>
        public string WriteUkeyPassword(Runtime rt, string pwd)
        {
            if (rt.cfg.licHardwareType != LicHardwareTypeEnum.USBKey)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1604);

            if (ReMake == false)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1640);

            if (!System.Text.RegularExpressions.Regex.IsMatch(pwd, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1670)))
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1704);

            // The length must match exactly so the password overwrites section 5 in place without
            // changing its length prefix.
            if (pwd.Length != Sectioin5Len)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1742) + Sectioin5Len + ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1760);

            if (LicType == 0)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1766);

            HardwareKey.HidKey ukey = new HardwareKey.HidKey();
            byte[] bysUsed = System.Text.Encoding.ASCII.GetBytes(pwd);

            // The offset is the start of section 5's data. Example: section lengths 4, 4, 100 and
            // 4 give 2+4+2+4+2+100+2+4+2 = 122.
            int ret = ukey.Write(bysUsed, 2 + Sectioin1Len + 2 + Sectioin2Len + 2 + Sectioin3Len + 2 + Sectioin4Len + 2, bysUsed.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), rt.UkeyPath);
            if (ret == 0)
            {
                Password = pwd;
                // Table string 148 is the success message shared with WriteUkeyBilling.
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(148);
            }
            else
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1786);
        }

        /// <summary>
        /// Overwrites remaining billing in section 2 of the USB key, subject to the same type,
        /// ReMake and non-free checks as the password write.
        /// </summary>
        public string WriteUkeyBilling(Runtime rt, int _billing)
        {
            if (rt.cfg.licHardwareType != LicHardwareTypeEnum.USBKey)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1818);

            if (ReMake == false)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1854);

            if (LicType == 0)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1766);

            int maxbilling = LicType == -1 ? int.MaxValue : LicType;

            // Only an upper bound is checked, so negative values such as -1 are accepted.
            if (_billing > maxbilling)
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1884) + maxbilling;

            byte[] bysUsed = BitConverter.GetBytes(_billing);

            HardwareKey.HidKey ukey = new HardwareKey.HidKey();

            // 2+Sectioin1Len+2 is the start of section 2's data (8 when section 1 is 4 bytes). The
            // 4 bytes written replace the Int32 that ReadUsbKeyLicense reads as billing.
            int ret = ukey.Write(bysUsed, 2 + Sectioin1Len + 2, bysUsed.Length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1444), rt.UkeyPath);
            if (ret == 0)
            {
                billing = _billing;
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(148);
            }
            else
                return ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(1918);
        }
    }
}
