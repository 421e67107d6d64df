/*
 * Static helpers for three jobs: DES encryption with hex-string round trips, a license check tied
 * to a hardware ID from a native library, and reading and writing a license counter and a mother
 * key on contactless cards through librf100. It also holds small printing, network, USB-key and
 * hashing helpers. Hex text passes through FormatHexStr and IsHexadecimal before DecryptString
 * parses it, so the output of ByteLiToString or ByteLiToStringTraditional over EncryptString
 * decrypts back with the same key. Every card method takes the handle from GetReadyRFHardware and
 * repeats the same request, anticollision, select and authenticate sequence before touching a
 * block, treating a nonzero librf100 return as success. Block 6 holds the counter and block 5 the
 * mother key, and card methods report success with "" and failure with a message string.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Security.Cryptography;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Utils
{
    public class Util
    {
        /// <summary>
        /// These bind to exports of a native library that is loaded on the first call. If the
        /// library cannot be found the call throws, and GetPCHardwareID catches that.
        /// </summary>
        [DllImport("Utils2.dll", EntryPoint = "GetHardwareID")]
        public static extern string GetHardwareID(bool HDD, bool NIC, bool CPU, bool BIOS, string sRegistrationCode);
        [DllImport("Utils2.dll", EntryPoint = "GetHardwareIDWithAppID")]
        public static extern string GetHardwareIDWithAppID(string AppID, bool HDD, bool NIC, bool CPU, bool BIOS, string sRegistrationCode);


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] EncryptString(string input, string cKey)
        {
            // The input is UTF-8 encoded, then DES-encrypted with the library's default CBC mode
            // and PKCS7 padding. The output length is therefore the next multiple of 8 above the
            // byte count: 5 bytes become 8, and 8 bytes become 16.
            byte[] optionalEntropy = Encoding.UTF8.GetBytes(input);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Key and IV are both the ASCII bytes of cKey. DES needs exactly 8 bytes for each, so
            // cKey must be 8 ASCII characters or these setters throw.
            des.Key = ASCIIEncoding.ASCII.GetBytes(cKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(cKey);
            ICryptoTransform desencrypt = des.CreateEncryptor();
            byte[] part2 = desencrypt.TransformFinalBlock(optionalEntropy, 0, optionalEntropy.Length);

            return part2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] EncryptByteli(byte[] input, string cKey)
        {
            // This uses the same key, IV and padding rules as EncryptString, but applies them to
            // bytes directly without a UTF-8 step. DecryptByteli reverses it.
            byte[] optionalEntropy = input;
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = ASCIIEncoding.ASCII.GetBytes(cKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(cKey);
            ICryptoTransform desencrypt = des.CreateEncryptor();
            byte[] part2 = desencrypt.TransformFinalBlock(optionalEntropy, 0, optionalEntropy.Length);

            return part2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ByteLiToString(byte[] btl)
        {
            // Each byte becomes two uppercase hex digits with no separator, so {0x0A, 0xFF} gives
            // "0AFF". hexStrtoByteLi reverses this.
            StringBuilder str = new StringBuilder();
            for (var i = 0; i < btl.Length; i++)
            {
                str.Append(btl[i].ToString("X2"));
            }
            return str.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] hexStrtoByteLi(string str)
        {
            // Two characters form one byte, and the length is halved by integer division, so an
            // odd trailing character is dropped: "0A1" yields {0x0A}. A non-hex pair makes
            // Byte.Parse throw FormatException. Lowercase digits are accepted.
            byte[] rtnBuf = new byte[str.Length / 2];
            for (int i = 0; i < str.Length / 2; i++)
            {
                rtnBuf[i] = Byte.Parse(str.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return rtnBuf;
        }

        /// <include file='Document.xml' path='Utils/DecryptString/*'/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptString(string str, string cKey)
        {
            //如果不是16进制字符串，就直接返回
            if (!IsHexadecimal(str))
                return "";

            // IsHexadecimal only normalized its own copy, so spaces and dashes must be removed
            // again before pairs are taken. After this, "0A-FF" parses as {0x0A, 0xFF}.
            str = FormatHexStr(str);
            byte[] input = new byte[str.Length / 2];
            for (int i = 0; i < str.Length / 2; i++)
            {
                input[i] = Byte.Parse(str.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = ASCIIEncoding.ASCII.GetBytes(cKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(cKey);
            ICryptoTransform desencrypt = des.CreateDecryptor();
            byte[] result = new byte[1];
            try
            {
                // Any exception from the transform, such as a padding mismatch from a wrong key,
                // is turned into "". That is the same result a non-hex input gives.
                result = desencrypt.TransformFinalBlock(input, 0, input.Length);
            }
            catch (System.Exception ex)
            {
                return "";
            }

            // The decrypted bytes are read back as UTF-8, matching the encoding EncryptString
            // used.
            return Encoding.UTF8.GetString(result);
        }
        /// <include file='Document.xml' path='Utils/DecryptString/*'/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecryptByteli(byte[] str, string cKey)
        {
            // This takes ciphertext bytes with no hex parsing step. It pairs with EncryptByteli
            // and is what RFMeterDeSerialLic uses to decrypt the license read from EEPROM.
            byte[] input = str;
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = ASCIIEncoding.ASCII.GetBytes(cKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(cKey);
            ICryptoTransform desencrypt = des.CreateDecryptor();
            byte[] result = new byte[1];
            try
            {
                result = desencrypt.TransformFinalBlock(input, 0, input.Length);
            }
            catch (System.Exception ex)
            {
                return "";
            }

            return Encoding.UTF8.GetString(result);
        }
        /// <include file='Document.xml' path='Utils/IsHexadecimal/*'/> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsHexadecimal(string str)
        {
            // A null input throws here from Replace. A string that is empty, or holds only spaces
            // and dashes, normalizes to length 0 and is reported as hex.
            str = FormatHexStr(str);

            // An odd length would leave half a byte, so it is rejected before any character is
            // checked.
            if (str.Length % 2 != 0)
                return false;
            bool rtn = true;
            char[] hexChar = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8',
                                        '9','A','B','C','D','E','F','a','b','c','d','e','f'};

            // Each character is compared against the table, and the scan stops at the first miss.
            // "0A-FF" becomes "0AFF" and passes, while "0G" fails on the G.
            for (int nc = 0; nc < str.Length; nc++)
            {
                bool bFind = false;
                for (int ni = 0; ni < hexChar.Length; ni++)
                {
                    if (str[nc] == hexChar[ni])
                    {
                        bFind = true;
                        break;
                    }
                }

                if (!bFind)
                {
                    rtn = false;
                    break;
                }
            }
            return rtn;
        }
        /// <include file='Document.xml' path='Utils/FormatHexStr/*'/> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FormatHexStr(string str)
        {
            // Spaces and dashes are removed and letters uppercased, so "0a-ff 01" becomes
            // "0AFF01". IsHexadecimal and DecryptString both call this on their own copies.
            str = str.Replace(" ", "");
            str = str.Replace("-", "");
            str = str.ToUpper();
            return str;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string IntArrToStr(int[] arr)
        {
            // Entries are joined with commas and no trailing separator: {1, 2, 3} gives "1,2,3",
            // and an empty array gives "".
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < arr.Length; ++i)
            {
                if (i > 0)
                {
                    sb.Append(",");
                }
                sb.Append(arr[i].ToString());
            }
            return sb.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int[] StrToIntArr(string FnsStr)
        {
            // The result always has exactly ten entries. With fewer than ten comma-separated parts
            // the whole string is ignored and ten zeros are returned, so "1,2,3" gives ten zeros.
            // Parts beyond the tenth are dropped, and a part that fails to parse leaves 0 because
            // TryParse writes 0 on failure.
            int[] rtn = new int[10];
            string[] fnsArr = FnsStr.Split(new char[] { ',' });

            if (fnsArr.Length >= 10)
            {
                for (int i = 0; i < rtn.Length; ++i)
                {
                    int.TryParse(fnsArr[i], out rtn[i]);
                }
            }

            return rtn;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetPCHardwareID()
        {
            try
            {
                // The hardware ID is fetched only when the file at that relative path, resolved
                // against the current directory, hashes to the stored uppercase hex value. A
                // missing file makes getMD5Hash show a dialog and return "", which never matches.
                // Only the CPU and BIOS flags are set. Any exception, including a failing native
                // call, returns the same fixed text as a mismatch.
                if (getMD5Hash("CVjHculImOqCykBesR.exe") == "E0248BF898680CEA4C4EF39C42A5FDD1")
                    return Util.GetHardwareID(false, false, true, true, "12711111111");
                else
                    return "未授权";
            }
            catch (System.Exception)
            {

                return "未授权";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IntPtr GetReadyRFHardware()
        {
            // This returns the handle that every card method here takes. RFCardLedRed and
            // RFCardLedGreen compare it against librf100.INVALID_HANDLE_VALUE; the other methods
            // pass it on without checking.
            return librf100.rf_open(0, 0x0314, 0x1003);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRFHardwareID(IntPtr m_rf100)
        {
            // The 8-byte buffer is filled on a nonzero return and printed as 16 uppercase hex
            // digits in buffer order. On failure the result stays "".
            byte[] ByteUIDs = new byte[8];
            String strUID = "";
            if (librf100.rf_rduid(m_rf100, ByteUIDs) != 0)
            {
                strUID = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}", ByteUIDs[0], ByteUIDs[1], ByteUIDs[2], ByteUIDs[3],
                                ByteUIDs[4], ByteUIDs[5], ByteUIDs[6], ByteUIDs[7]);
            }

            return strUID;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardInitialBilling(IntPtr m_rf100, int billing)
        {
            // The 8-character literal is padded with 'F' to 12 hex digits, then parsed two digits
            // per byte into the 6-byte key. Every card method authenticates with this same key,
            // except the first step of RFCardChangePwdIf.
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');
            Byte m_KeyType = Byte.Parse("1");
            Byte m_BlockNum = Byte.Parse("6");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cValue = new byte[4];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }
            // The count is stored as its 4 bytes in the machine's byte order. RFCardReadBilling
            // reads them back with BitConverter.ToInt32, so both sides agree on the layout.
            cValue = BitConverter.GetBytes(billing);            

            // The steps run in a fixed order: request, then anticollision filling the 4-byte
            // serial pSnr, then select on that serial, then authenticate with the key. Each must
            // return nonzero before the next runs, and the first failure returns its message.
            // Three of the four failures share one message, so they cannot be told apart.
            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            // Block 6 is addressed through rf_M1AddrA with key type 1. On success
                            // the method returns "", and RFCardReadBilling and
                            // RFCardReadBillingAndUseOnce later read this same block.
                            if (librf100.rf_M1ValueInitA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_BlockNum), cValue) != 0)
                            {
                                return "";
                            }
                            else
                            {
                                return "初始化失败！";
                            }
                        }
                        else
                        {
                            return "密钥验证失败！";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardReadBilling(IntPtr m_rf100, string motherKey, out int billing)
        {
            // billing is zeroed first, so every failure path leaves it at 0.
            billing = 0;
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');
            Byte m_KeyType = Byte.Parse("1");
            Byte m_BlockNum = Byte.Parse("6");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cValue = new byte[4];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }

            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            // When motherKey is null or empty, the mother-key check is skipped and
                            // only the counter is read.
                            if (!String.IsNullOrEmpty(motherKey))
                            {
                                // Dashes are removed and the text padded with '0' to 32
                                // characters. For example, "AB12CD34-EF567890" becomes
                                // "AB12CD34EF567890" followed by sixteen zeros, which is the form
                                // RFCardSetMotherKey writes.
                                motherKey = motherKey.Replace("-", "").PadRight(32, '0');
                                byte[] cData = new byte[16];
                                byte neighborBlockNum = Byte.Parse("5");
                                // Block 5 is read after the single authentication already done; no
                                // second authenticate call is made before it.
                                if (librf100.rf_M1ReadA(m_rf100, librf100.rf_M1AddrA(m_KeyType, neighborBlockNum), cData) != 0)
                                {
                                    // The 16 card bytes are printed as 32 uppercase hex digits,
                                    // and the comparison is exact and case-sensitive. A lowercase
                                    // motherKey therefore never matches.
                                    string strmotherKey = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}{12:X2}{13:X2}{14:X2}{15:X2}", cData[0], cData[1], cData[2], cData[3],
                                cData[4], cData[5], cData[6], cData[7],cData[8], cData[9], cData[10], cData[11],
                                cData[12], cData[13], cData[14], cData[15]);

                                    if (strmotherKey != motherKey)
                                    {
                                        billing = 0;
                                        return "母卡卡号错误，禁止操作此卡";
                                    }
                                }
                                else
                                {
                                    return "校验震良成金门户失败";
                                }
                            }

                            //读值块
                                if (librf100.rf_M1ValueReadA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_BlockNum), cValue) != 0)
                                {
                                    // The 4 value bytes are decoded in machine byte order, the
                                    // same way RFCardInitialBilling encoded them. A failure to
                                    // read block 5 and a failure to read the value return the same
                                    // message.
                                    billing = BitConverter.ToInt32(cValue, 0);
                                    return "";
                                }
                                else
                                {
                                    return "校验震良成金门户失败";
                                }
                            
                        }
                        else
                        {
                            return "密钥验证失败！";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool RFCardReadBillingAndUseOnce(IntPtr m_rf100, string motherKey, out int productLicBilling)
        {
            // Every failure path here returns false with productLicBilling set to 0, so callers
            // only learn that the use was refused, not why.
            productLicBilling = 0;
            int billing = 0;
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');
            Byte m_KeyType = Byte.Parse("1");
            Byte m_valueBlockNum = Byte.Parse("6");
            Byte m_motherblockNum = Byte.Parse("5");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cValue = new byte[4];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }

            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            // motherKey is required here: null throws at Replace. Unlike
                            // RFCardReadBilling, an empty string is not skipped; it is padded to
                            // 32 zeros and compared.
                            motherKey = motherKey.Replace("-", "").PadRight(32, '0');
                            byte[] cData = new byte[16];
                            
                            if (librf100.rf_M1ReadA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_motherblockNum), cData) != 0)
                            {
                                string strmotherKey = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}{12:X2}{13:X2}{14:X2}{15:X2}", cData[0], cData[1], cData[2], cData[3],
                                cData[4], cData[5], cData[6], cData[7], cData[8], cData[9], cData[10], cData[11],
                                cData[12], cData[13], cData[14], cData[15]);

                                if (strmotherKey != motherKey)
                                {
                                    productLicBilling = 0;                                    
                                    return false;
                                }
                            }
                            else
                            {
                                productLicBilling = 0;
                                return false;
                            }
                             

                            //读值块
                            if (librf100.rf_M1ValueReadA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_valueBlockNum), cValue) != 0)
                            {
                                billing = BitConverter.ToInt32(cValue, 0);
                                // The outcome depends on the stored count. A count of 0 refuses. A
                                // positive count is decremented on the card by one and the
                                // remainder reported, so 5 on the card gives productLicBilling 4
                                // and true. A count of -2 passes with -2 and leaves the card
                                // unchanged. Any other negative count refuses.
                                if (billing == 0)
                                {
                                    productLicBilling = 0;                                 
                                    return false;
                                }
                                else if (billing > 0)
                                {
                                    // RFCardChangeBilling with -1 reaches decBilling, which reruns
                                    // the whole request-to-authenticate sequence before
                                    // decrementing, so the card must still be in the field.
                                    // Because billing is at least 1 here, the "not enough" check
                                    // never fires.
                                    string errmsg = RFCardChangeBilling(m_rf100, billing, -1);
                                    if (string.IsNullOrEmpty(errmsg))
                                    {
                                        // The local copy is decremented instead of rereading the
                                        // card, so the reported value assumes the card changed by
                                        // exactly one.
                                        billing--;
                                        productLicBilling = billing;
                                        return true;
                                    }
                                    else
                                    {
                                        productLicBilling = 0;                                       
                                        return false;
                                    }
                                }
                                else if (billing == -2)   //如果产品允许紧急NULL设备 ls_productLicBilling = -2;
                                {
                                    productLicBilling = -2;
                                    return true;
                                }
                                else  //ls_productLicBilling < 0
                                {
                                    productLicBilling = 0;                                   
                                    return false;
                                }

                            }
                            else
                            {
                                productLicBilling = 0;                               
                                return false;
                            }
                        }
                        else
                        {
                            productLicBilling = 0;                          
                            return false;
                        }
                    }
                    else
                    {
                        productLicBilling = 0;                      
                        return false;
                    }
                }
                else
                {
                    productLicBilling = 0;                  
                    return false;
                }
            }
            else
            {
                productLicBilling = 0;              
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RFCardLedRed(IntPtr m_rf100)
        {
            // For an invalid handle this returns without any call. Otherwise it passes -1 for LED
            // 1 and 0 for LED 2, then beeps. RFCardLedGreen swaps the two LED numbers and does not
            // beep.
            if (m_rf100 == librf100.INVALID_HANDLE_VALUE) return;
            librf100.rf_ledon(m_rf100, 1, -1);
            librf100.rf_ledon(m_rf100, 2, 0);
            librf100.rf_beep(m_rf100, 1000);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RFCardLedGreen(IntPtr m_rf100)
        {
            if (m_rf100 == librf100.INVALID_HANDLE_VALUE) return;
            librf100.rf_ledon(m_rf100, 2, -1);
            librf100.rf_ledon(m_rf100, 1, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardChangeBilling(IntPtr m_rf100, int sourceBilling, int billing)
        {
            //billing <0 --> 系统删除在用许可证的台数

            if (billing > 0)
            {               
                // sourceBilling must be the card's current count, because the card itself is not
                // read for this check. For example, 99990 + 20 = 100010 exceeds 100000 and is
                // refused without touching the card, while 99980 + 20 = 100000 is allowed.
                if ((sourceBilling + billing) > 100000)
                    return "超过卡上最大license次数";
                else
                    return incBilling(m_rf100, sourceBilling, billing);
            }
            else if (billing < 0)
            {
                // A source of 3 with billing -5 gives -2 and is refused. A source of 3 with -3
                // reaches decBilling, which receives the positive amount 3.
                if ((sourceBilling + billing) < 0)                                   
                    return "卡上license次数不够";
                else
                    return decBilling(m_rf100, sourceBilling, -billing);
            }
            else
            {
                // A zero change never reaches the card and returns a message.
                return "发卡台数不能为零";
            }            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string incBilling(IntPtr m_rf100, int sourceBilling, int billing)
        {
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');
            Byte m_KeyType = Byte.Parse("1");
            Byte m_BlockNum = Byte.Parse("6");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cValue = new byte[4];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }
            // Only the amount, not the new total, is passed to rf_M1ValueIncA, as 4 bytes in
            // machine byte order.
            cValue = BitConverter.GetBytes(billing);            

            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            // The card sequence and key are the same as in RFCardInitialBilling,
                            // so the change applies to block 6 of the card currently in the field.
                            if (librf100.rf_M1ValueIncA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_BlockNum), cValue) != 0)
                            {
                                return "";
                            }
                            else
                            {
                                return "发卡台数失败";
                            }
                        }
                        else
                        {
                            return "密钥验证失败！";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string decBilling(IntPtr m_rf100, int sourceBilling, int billing)
        {
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');
            Byte m_KeyType = Byte.Parse("1");
            Byte m_BlockNum = Byte.Parse("6");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cValue = new byte[4];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }
            // The amount arrives positive because RFCardChangeBilling negated it, and it is passed
            // as 4 bytes to rf_M1ValueDecA.
            cValue = BitConverter.GetBytes(billing);            

            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            if (librf100.rf_M1ValueDecA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_BlockNum), cValue) != 0)
                            {
                                return "";
                            }
                            else
                            {
                                return "发卡台数减少失败";
                            }
                        }
                        else
                        {
                            return "密钥验证失败！";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }
        }

        //返回key 为 VendorID:ProductID，value 为端口名
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Dictionary<string, string> GetReadyUkeys()
        {
            Dictionary<string, string> rtn = new Dictionary<string, string>();
            var UKey = new UKeyApi.UsbKey();            

            //获取系统中的USB口，返回是-1端口名无法识别
            List < string > lis_PortName = new List<string>();
            // Only indexes 0, 1 and 2 are probed. A return of 0 means a name was found; any other
            // value skips that index.
            for (int usbIndex = 0; usbIndex < 3; usbIndex++)
            {
                string strName = "";
                int usbPortName = UKey.wri_USB_GetUsbPortName(usbIndex, ref strName);
                if (usbPortName == 0)               
                    lis_PortName.Add(strName);             
            }

             
            for (int j = 0; j < lis_PortName.Count; j++)
            {
                int VendorID = 0;
                int ProductID = 0;
                if (!string.IsNullOrEmpty(lis_PortName[j]))
                {
                    // VendorID and ProductID are filled from the port name. X4 formatting pads
                    // each to four uppercase digits, so 0x1A2B and 0x3C give "1A2B:003C".
                    if (UKey.wri_USB_ParsePortName(ref VendorID, ref ProductID, (lis_PortName[j])) == 0)
                    {
                        string key = string.Format("{0:X4}:{1:X4}", VendorID, ProductID);

                        //从一个端口读取1字节数据，看看是否要报错
                        byte[] dat = new byte[1];
                        // A one-byte bulk read, passing the same literal twice, serves as a
                        // response test, and only ports where it returns 0 are listed. If two
                        // ports share a VendorID:ProductID pair, the first one probed is kept.
                        int usbBulkRead = UKey.wri_USB_BulkRead(dat, 0, 1, "12711111", "12711111", lis_PortName[j]);
                        if (usbBulkRead == 0)
                        {
                            if (!rtn.ContainsKey(key))
                            {
                                rtn.Add(key, lis_PortName[j]);
                            }
                        }
                    }
                }               
            }
            

            return rtn;
        }
        /// <summary>
        /// 返回发卡器是否有卡，""为有卡，其他返回错误文本信息
        /// </summary>
        /// <param name="m_rf100"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardPreCheck(IntPtr m_rf100)
        {
            byte[] pTagType = new byte[2];

            // A zero return from the request means no card answered, which is the only case
            // reported as an error.
            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) == 0)
            {
                return "获取发卡器卡信息失败，无卡";
            }

            // The tag-type bytes pick a label that is appended to str. Every path after a
            // successful request returns "" whatever the tag type is.
            string str = "获取到卡标签类型为：";
            if (pTagType[0] == 0x44 && pTagType[1] == 0x00)
            {
                str += "Mifare_UltraLight";
            }
            else if (pTagType[0] == 0x04 && pTagType[1] == 0x00)
            {
                str += "Mifare_Standard_1k";
            }
            else if (pTagType[0] == 0x02 && pTagType[1] == 0x00)
            {
                str += "Mifare_Standard_4k";
            }
            else if (pTagType[0] == 0x08 && pTagType[1] == 0x00)
            {
                str += "Mifare_Pro";
            }
            else if (pTagType[0] == 0x44 && pTagType[1] == 0x03)
            {
                str += "Mifare_DESFire";
            }

            if (pTagType[0] == 0x44 && pTagType[1] == 0x00)
            {
                return "";
            }
            return "";
        }

        /// <summary>
        /// 返回发卡器上卡片卡号，字符串形式，失败则返回""
        /// </summary>
        /// <param name="m_rf100"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardGetNoHexStr(IntPtr m_rf100)
        {
            byte[] pSnr = new byte[4];
            String str = "";

            byte[] pTagType = new byte[2];
            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    // BitConverter reads the 4 serial bytes in machine byte order, and {0:X} drops
                    // leading zeros. On a little-endian machine, bytes 01 02 03 04 therefore print
                    // as "4030201". RFCardGetNoByteLi returns the raw bytes instead.
                    uint u = BitConverter.ToUInt32(pSnr, 0);
                    str = String.Format("{0:X}", u); //防冲突成功,获取UID
                    return str;
                }
            }

            return "";            
        }

        /// <summary>
        /// 验证卡片母卡号，一致返回""，否则返回错误文本信息
        /// </summary>
        /// <param name="m_rf100"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardValiMotherKey(IntPtr m_rf100, string motherKey)
        {
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');
            
            // This uses the same dash removal and zero padding as RFCardReadBilling, and the
            // comparison against the block-5 hex is the same exact, case-sensitive one.
            motherKey = motherKey.Replace("-", "").PadRight(32, '0');

            Byte m_KeyType = Byte.Parse("1");
            Byte m_BlockNum = Byte.Parse("5");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cData = new byte[16];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }

            string realMotherKey = "";
            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            //读取数据块
                            if (librf100.rf_M1ReadA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_BlockNum), cData) != 0)
                            {
                                realMotherKey = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}{8:X2}{9:X2}{10:X2}{11:X2}{12:X2}{13:X2}{14:X2}{15:X2}", cData[0], cData[1], cData[2], cData[3],
                                cData[4], cData[5], cData[6], cData[7],cData[8], cData[9], cData[10], cData[11],
                                cData[12], cData[13], cData[14], cData[15]);

                                //验证是否和母卡号一致
                                 
                                if (realMotherKey == motherKey)
                                {
                                    return "";
                                }
                                else
                                {
                                    return "母卡卡号错误，禁止操作此卡";
                                } 
                            }
                            else
                            {
                                return "校验震良成金门户失败";
                            }
                        }
                        else
                        {
                            return "密钥验证失败！";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }

        }

        //获取刀片卡卡唯一码（第8个数之前）  7F56BCBC03080400  返回  7F56BCBC
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] RFCardGetNoByteLi(IntPtr m_rf100)
        {
            byte[] pSnr = new byte[4];            
            
            // Unlike the other card methods, no request step precedes anticollision here. A zero
            // return gives null; otherwise the 4 serial bytes are returned in the order the
            // library filled them.
            if (librf100.rf_M1AnticollA(m_rf100, pSnr) == 0)
            {
                return null;
            }

            return pSnr;
        }

        //修改卡片的密码
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardChangePwdIf(IntPtr m_rf100)
        {
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');

            Byte m_KeyType = Byte.Parse("1");

            byte[] cKeyNow = new byte[6];
            byte[] cKeyNew = new byte[6];
            byte[] pKeyOnes = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            for (int i = 0; i < 6; i++)
            {
                // The current key comes from a fixed 12-digit literal rather than the card key.
                // cKeyNew is built from the same padded card key the other methods authenticate
                // with, and pKeyOnes repeats the literal.
                cKeyNow[i] = Convert.ToByte("AABBCCDDEEFF".Substring(i * 2, 2), 16);
                cKeyNew[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
                pKeyOnes[i] = Convert.ToByte("AABBCCDDEEFF".Substring(i * 2, 2), 16);
            }
            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)//寻卡
            {

                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)//通讯
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0) //选卡
                    {
                        //密钥A验证
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKeyNow, pSnr) != 0)
                        {
                            // Authentication here uses cKeyNow, then rf_M1WriteConfA receives key
                            // type 1, cKeyNew, pKeyOnes and null. A nonzero result returns "".
                            if (librf100.rf_M1WriteConfA(m_rf100, m_KeyType, cKeyNew, pKeyOnes, null) != 0)//修改密码
                            {
                                return "";
                            }
                            else
                            {
                                return "修改密码命令失败";
                            }
                        }
                        else
                        {
                            return "";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProductLicenseEntity RFMeterDeSerialLic(IntPtr m_rf100)
        {
            // The EEPROM holds a 2-byte length at offset 12, followed by the encrypted license
            // starting at offset 14.
            byte[] lenByteli = new byte[2];
            int returnCo = librf100.rf_eeprom_rd(m_rf100, 12, lenByteli, 2);

            if (returnCo == 0)
                return null;
            // The length is read in machine byte order, so bytes 0x40 0x00 give 64. Zero returns
            // null, and a negative value makes the array allocation throw OverflowException.
            Int16 ls_licLen = BitConverter.ToInt16(lenByteli, 0);
            if (ls_licLen == 0)
                return null;

            byte[] licByteli = new byte[(int)ls_licLen];
            returnCo = librf100.rf_eeprom_rd(m_rf100, 14, licByteli, licByteli.Length);

            if (returnCo == 0)
                return null;

            // The bytes are decrypted with DecryptByteli and the fixed key, then deserialized from
            // JSON into ProductLicenseEntity with Newtonsoft.Json.
            ProductLicenseEntity license = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductLicenseEntity>(DecryptByteli(licByteli, "12711111"));

            return license;
        }

        //设置卡片的母卡关键词
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string RFCardSetMotherKey(IntPtr m_rf100, string motherKey)
        {
            String m_CardKEY = "12711111";
            m_CardKEY = m_CardKEY.PadRight(12, 'F');

            // Only 16 pairs are parsed, so characters beyond the 32nd are ignored. A non-hex pair
            // throws FormatException before the card is touched.
            motherKey = motherKey.Replace("-", "").PadRight(32, '0');

            Byte m_KeyType = Byte.Parse("1");
            Byte m_BlockNum = Byte.Parse("5");
            byte[] cKey = new byte[6];
            byte[] pTagType = new byte[2];
            byte[] pSnr = new byte[4];
            byte[] cData = new byte[16];
            for (int i = 0; i < 6; i++)
            {
                cKey[i] = Convert.ToByte(m_CardKEY.Substring(i * 2, 2), 16);
            }

            
            for (int j = 0; j < 16; j++)
            {
                cData[j] = Convert.ToByte(motherKey.Substring(j * 2, 2), 16);
            }

            // The write goes to block 5, the same block RFCardValiMotherKey and both billing
            // readers compare motherKey against.
            if (librf100.rf_RequestA(m_rf100, 0x52, pTagType) != 0)
            {
                if (librf100.rf_M1AnticollA(m_rf100, pSnr) != 0)
                {
                    if (librf100.rf_M1SelectA(m_rf100, pSnr) != 0)
                    {
                        //密钥A验证                        
                        if (librf100.rf_M1AuthStateA(m_rf100, 0x60, m_KeyType, cKey, pSnr) != 0)
                        {
                            //写数据块                            
                            if (librf100.rf_M1WriteA(m_rf100, librf100.rf_M1AddrA(m_KeyType, m_BlockNum), cData) != 0)
                            {
                                return "";
                            }
                            else
                            {
                                return "峰锐发卡-->写母卡号失败";
                            }
                        }
                        else
                        {
                            return "密钥验证失败！";
                        }
                    }
                    else
                    {
                        return "找卡失败！";
                    }
                }
                else
                {
                    return "找卡失败！";
                }
            }
            else
            {
                return "找卡失败！";
            }                
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RectangleF GetFillSize(RectangleF printSize, RectangleF srcImg) //srcImg：图象尺寸
        {
            RectangleF dest;
            
            // For example, printSize 100×50 with srcImg 200×100 gives wResult = 100·100/200 = 50
            // and hResult = 50·200/100 = 100. Since 100 is not greater than 100, dest is (0, 0,
            // 100, 50). A zero source width or height divides by zero and yields an infinite or
            // NaN float.
            float wResult = printSize.Width * srcImg.Height / srcImg.Width;
            float hResult = printSize.Height * srcImg.Width / srcImg.Height;
            //以宽度为主

            if (hResult > printSize.Width)
                dest = new RectangleF(0, (printSize.Height - wResult) / 2, printSize.Width, wResult);
            else //以高度为主
                dest = new RectangleF((printSize.Width - hResult) / 2, 0, hResult, printSize.Height);

            return dest;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLocalIp()
        {
            // The local host name is resolved and the first IPv4 address in list order is
            // returned; IPv6 entries are skipped. A lookup failure throws out of this method, and
            // with no IPv4 address a fixed text is returned.
            string hName = Dns.GetHostName();
            IPHostEntry ipEntry = Dns.GetHostEntry(hName);
            if (ipEntry != null)
            {
                foreach (IPAddress ipAddress in ipEntry.AddressList)
                {
                    if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return ipAddress.ToString();
                    }
                }
            }

            return "产线";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getMD5Hash(string pathName)
        {
            string retVal = "";
            string sBuilder = "";
            byte[] hashBytes;
            //检查文件是否存在，如果文件存在则进行计算，否则返回空值

            FileStream file = null;
            // The hash comes from the MD5 provider reading the whole file. FileShare.ReadWrite
            // lets the file be opened even while others hold it open for writing.
            MD5CryptoServiceProvider m5 = new MD5CryptoServiceProvider();
            try
            {
                //计算文件的MD5值
                file = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                hashBytes = m5.ComputeHash(file);
                file.Close();
                //转换为字符串，并取消- 
                sBuilder = BitConverter.ToString(hashBytes);
                // BitConverter.ToString gives dash-separated uppercase pairs, so removing the
                // dashes leaves 32 uppercase hex digits. That is the form GetPCHardwareID compares
                // with.
                sBuilder = sBuilder.Replace("-", "");
                retVal = sBuilder;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, shows the exception message in a dialog and
                // then returns "".
                MessageBox.Show(ex.Message);
            }

            return retVal;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GenerateRandomRFMotherKey()
        {
            StringBuilder sb = new StringBuilder();
            // Eight bytes from the cryptographic generator are printed as two groups of four with
            // a dash between them. "{0:X}" does not pad, so a byte 0x0A prints as "A" and each
            // group is 4 to 8 characters. Once the dash is removed, the result always fits the
            // 32-character padding RFCardSetMotherKey applies.
            byte[] randomData = new byte[8];
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            rng.GetBytes(randomData);

            for (int i = 0; i < 4; i++)
            {
                sb.Append(string.Format("{0:X}", randomData[i]));
            }

            sb.Append("-");

            for (int i = 4; i < randomData.Length; i++)
            {
                sb.Append(string.Format("{0:X}", randomData[i]));
            }
            return sb.ToString();
        }


        //raw ByteLiToString
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ByteLiToStringTraditional(byte[] btl)
        {
            // This matches ByteLiToString except that it puts a dash between bytes, so {0x0A,
            // 0xFF} gives "0A-FF". FormatHexStr strips those dashes, so DecryptString accepts this
            // form too.
            StringBuilder str = new StringBuilder();
            for (var i = 0; i < btl.Length; i++)
            {
                if (i > 0)
                    str.Append("-");
                str.Append(btl[i].ToString("X2"));
            }
            return str.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool FnsPackageStrIsHi(int[] fns)
        {
            // The result is true only when every entry is at least 2, and an empty array yields
            // true. The scan stops at the first entry below 2.
            bool ReturnIf = true;
            for (int fn = 0; fn < fns.Length; fn++)
            {
                if (fns[fn] < 2)
                {
                    ReturnIf = false;
                    break;
                }
            }
            return ReturnIf;
        }
    }
}
