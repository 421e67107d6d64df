/*
 * Talks to a USB HID hardware key with vendor ID 0x3689 and product ID 0x8762 through SetupAPI,
 * HID and kernel32 calls, and also encrypts strings on the host with a 32-round TEA block cipher.
 * Discovery enumerates present HID interfaces and picks the n-th matching device. Each device
 * operation opens its own handle, sends one feature report (report ID 2) holding a command byte
 * and arguments, reads the reply as report ID 1, and closes the handle. Public methods hold a
 * named count-one semaphore around these exchanges, split reads and writes into device-sized
 * pieces, and turn two 8-character password strings into the 8 bytes the device expects. Status is
 * an int: 0 for success, negative codes for range errors, a missing device, failed transfers or
 * device refusals.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;


namespace HardwareKey
{
    /// <summary>
    /// Keeps no state except the bitness flag, so one instance can serve any device path; the
    /// per-call handles and the named semaphore carry all coordination.
    /// </summary>
    class HidKey
    {
        /// <summary>
        /// True when the process uses 4-byte pointers. It is set once in the constructor and
        /// FindDevice uses it to pick between the two SetupAPI wrappers.
        /// </summary>
        bool is32Bit = false;
        /// <summary>
        /// lstrlenA receives the string marshalled as ANSI, so the count is in bytes of that form
        /// and leaves out the terminating null. EncryptString, EncryptStringOnDevice and
        /// WriteString size their buffers from it.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "lstrlenA")]
        public static extern int GetAnsiLength(string text);
        /// <summary>
        /// RtlMoveMemory copies length raw bytes from the ANSI-marshalled string into the array.
        /// When length is one past GetAnsiLength, the terminating null is copied too.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "RtlMoveMemory")]
        public static extern void CopyStringToBytes(Byte[] destination, string source, int length);
        /// <summary>
        /// The same RtlMoveMemory entry bound in the other direction: it copies raw bytes into the
        /// native buffer marshalled for the StringBuilder.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "RtlMoveMemory")]
        public static extern void CopyBytesToString(StringBuilder destination, Byte[] source, int length);
        /// <summary>
        /// The HID.dll exports read a device's vendor and product IDs and exchange feature reports;
        /// device handles and preparsed-data pointers are carried as int.
        /// </summary>
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidD_GetAttributes")]
        private static extern bool HidD_GetAttributes(int deviceHandle, ref Utils.HIDD_ATTRIBUTES attributes);
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidD_GetHidGuid")]
        private static extern int HidD_GetHidGuid(ref Utils.GUID hidGuid);
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidD_GetPreparsedData")]
        private static extern bool HidD_GetPreparsedData(int deviceHandle, ref int preparsedData);
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidP_GetCaps")]
        private static extern int HidP_GetCaps(int preparsedData, ref Utils.HIDP_CAPS capabilities);
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidD_FreePreparsedData")]
        private static extern bool HidD_FreePreparsedData(int preparsedData);
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidD_SetFeature")]
        private static extern bool HidD_SetFeature(int deviceHandle, byte[] report, int reportLength);
        [DllImport("HID.dll", CharSet = CharSet.Ansi, EntryPoint = "HidD_GetFeature")]
        private static extern bool HidD_GetFeature(int deviceHandle, byte[] report, int reportLength);
        /// <summary>
        /// SetupDiGetClassDevsA returns -1 on failure, which FindDevice32 and FindDevice64 test
        /// for.
        /// </summary>
        [DllImport("SetupApi.dll", CharSet = CharSet.Ansi, EntryPoint = "SetupDiGetClassDevsA")]
        private static extern int SetupDiGetClassDevs(ref Utils.GUID classGuid, int enumerator, int parentWindow, int flags);
        [DllImport("SetupApi.dll", CharSet = CharSet.Ansi, EntryPoint = "SetupDiDestroyDeviceInfoList")]
        private static extern bool SetupDiDestroyDeviceInfoList(int deviceInfoSet);
        /// <summary>
        /// SetupDiGetDeviceInterfaceDetailA is declared twice so that the interface-data argument
        /// can take either the 32-bit or the 64-bit structure.
        /// </summary>
        [DllImport("SetupApi.dll", CharSet = CharSet.Ansi, EntryPoint = "SetupDiGetDeviceInterfaceDetailA")]
        private static extern bool SetupDiGetDeviceInterfaceDetail32(int deviceInfoSet, ref Utils.SP_INTERFACE_DEVICE_DATA interfaceData, ref Utils.SP_DEVICE_INTERFACE_DETAIL_DATA detailData, int detailSize, ref int requiredSize, int deviceInfoData);
        [DllImport("SetupApi.dll", CharSet = CharSet.Ansi, EntryPoint = "SetupDiGetDeviceInterfaceDetailA")]
        private static extern bool SetupDiGetDeviceInterfaceDetail64(int deviceInfoSet, ref Utils.SP_INTERFACE_DEVICE_DATA_64 interfaceData, ref Utils.SP_DEVICE_INTERFACE_DETAIL_DATA detailData, int detailSize, ref int requiredSize, int deviceInfoData);
        /// <summary>
        /// Bound twice for the same reason as the detail call; the variant used must match the
        /// structure passed to the detail call.
        /// </summary>
        [DllImport("SetupApi.dll", CharSet = CharSet.Ansi, EntryPoint = "SetupDiEnumDeviceInterfaces")]
        private static extern bool SetupDiEnumDeviceInterfaces32(int deviceInfoSet, int deviceInfoData, ref Utils.GUID interfaceGuid, int memberIndex, ref Utils.SP_INTERFACE_DEVICE_DATA interfaceData);
        [DllImport("SetupApi.dll", CharSet = CharSet.Ansi, EntryPoint = "SetupDiEnumDeviceInterfaces")]
        private static extern bool SetupDiEnumDeviceInterfaces64(int deviceInfoSet, int deviceInfoData, ref Utils.GUID interfaceGuid, int memberIndex, ref Utils.SP_INTERFACE_DEVICE_DATA_64 interfaceData);
        /// <summary>
        /// CreateFileA returns -1 when the path cannot be opened, and every caller compares against
        /// -1.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "CreateFileA")]
        private static extern int CreateFile(string fileName, uint desiredAccess, uint shareMode, uint securityAttributes, uint creationDisposition, uint flagsAndAttributes, uint templateFile);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "CloseHandle")]
        private static extern int CloseHandle(int handle);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "GetLastError")]
        private static extern int GetLastError();
        /// <summary>
        /// With WaitForSingleObject and ReleaseSemaphore, this gives the named lock that every
        /// public device method takes. Initial and maximum count are both 1, so there is one holder
        /// at a time among all callers that use the same name.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "CreateSemaphoreA")]
        private static extern int CreateSemaphore(int semaphoreAttributes, int initialCount, int maximumCount, string name);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "WaitForSingleObject")]
        private static extern int WaitForSingleObject(int handle, uint milliseconds);
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, EntryPoint = "ReleaseSemaphore")]
        private static extern int ReleaseSemaphore(int semaphore, int releaseCount, int previousCount);
        /// <summary>
        /// Records whether the process is 32-bit; the flag never changes afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HidKey()
        { 
            uDAKMtNRqf3f8Nv5mV.akaskR7vbCVsiB5HTD.TRYA1K8zH5GPD();
        // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one.
        is32Bit = (IntPtr.Size == 4);
        }
        /// <summary>
        /// Decodes a fixed-size native byte field with the system ANSI code page and drops trailing
        /// null padding. For example, a DevicePath buffer holding a path followed by zeros yields
        /// just the path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string BytesToString(Byte[] bytes)
        {
            char[] trimChars = null;
            Encoding encoding;
            // Both entries are the null character; TrimEnd removes any run of them from the end,
            // so the repeat has no extra effect.
            trimChars = new char[] { '\0', '\0' };
            encoding = Encoding.Default;
            return encoding.GetString(bytes).TrimEnd(trimChars);
        }
        /// <summary>
        /// Parses the string right to left. Each character is matched against the 16-entry table,
        /// its table index becomes its digit value, and that value is multiplied by a weight that
        /// starts at 1 and grows by 16 per position. For a two-character input whose last character
        /// matches entry 10 and whose first matches entry 2, the result is 10*1 + 2*16 = 42.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        uint HexToInt(string hex)
        {
            string[] digits = new string[] {ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2210),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2216),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2222),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2228),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2234),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2240),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2246),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2252),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2258),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2264),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2270),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2276),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2282),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2288),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2294),
			ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2300)};
            int position, index, result, digitValue, weight;
            string digit;
            // Upper-casing first lets lower-case input match the table entries.
            hex = hex.ToUpper();
            weight = 1;
            result = 0;
            position = hex.Length;
            for (; position > 0; position--)
            {
                digit = hex.Substring(position - 1, 1);
                digitValue = 0;
                // A character that matches no entry counts as 0 instead of raising an error. If
                // several entries matched, the last index would win.
                for (index = 0; index < 16; index++) if (digit == digits[index]) digitValue = index;
                // Default unchecked int arithmetic keeps the low 32 bits, so the uint cast is
                // exact for up to eight characters. At the ninth character from the right, the
                // weight has wrapped to 16^8 = 2^32 = 0, so that character and any further left
                // are ignored.
                result = result + digitValue * weight;
                weight = weight * 16;
            }
            return (uint)result;
        }
        /// <summary>
        /// Turns a string of character pairs into bytes, one per pair through HexToInt. It replaces
        /// the caller's array with a new one of exactly hex.Length / 2 bytes and returns that
        /// count. With an odd length, the last Substring reaches past the end and throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int HexToBytes(string hex, ref Byte[] bytes)
        {
            int hexLength = hex.Length;
            int byteCount;
            byteCount = hexLength / 2;
            bytes = new byte[byteCount];
            int position;
            int index = 0;
            for (position = 0; position < hexLength; position = position + 2)
            {
                string pair = hex.Substring(position, 2);
                bytes[index] = (byte)HexToInt(pair);
                index++;
            }
            return byteCount;
        }
        /// <summary>
        /// Encrypts one 8-byte block with 32 TEA rounds. The 32-character key string becomes 16
        /// bytes, packed little-endian into four words k0..k3, and the block is read as two
        /// little-endian words v0 and v1. The result goes to output in the same layout, so
        /// DecryptBlock with the same key restores the input.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EncryptBlock(byte[] input, byte[] output, string key)
        {
            uint delta, v0, v1, k0, k1, k2, k3, value;
            uint[] keyBytes = new uint[16];
            delta = 0x9e3779b9;
            int i, keyIndex, keyLength;
            uint sum = 0;
            keyLength = key.Length;
            keyIndex = 0;
            // Takes the key two characters at a time. keyBytes holds 16 pairs, so a key longer
            // than 32 characters indexes past the array, and a shorter key leaves the remaining
            // key bytes at 0.
            for (i = 1; i <= keyLength; i = i + 2)
            {
                string pair = key.Substring(i - 1, 2);
                keyBytes[keyIndex] = HexToInt(pair);
                keyIndex++;
            }
            k0 = 0; k1 = 0; k2 = 0; k3 = 0;
            // Byte i of each group of four lands at bit 8*i; key bytes 01 02 03 04 give k0 =
            // 0x04030201.
            for (i = 0; i <= 3; i++)
            {
                k0 = (keyBytes[i] << (i * 8)) | k0;
                k1 = (keyBytes[i + 4] << (i * 8)) | k1;
                k2 = (keyBytes[i + 4 + 4] << (i * 8)) | k2;
                k3 = (keyBytes[i + 4 + 4 + 4] << (i * 8)) | k3;
            }
            v0 = 0; v1 = 0;
            // input must hold at least 8 bytes: bytes 0..3 form v0 and bytes 4..7 form v1, least
            // significant first.
            for (i = 0; i <= 3; i++)
            {
                value = input[i];
                v0 = (value << (i * 8)) | v0;
                value = input[i + 4];
                v1 = (value << (i * 8)) | v1;
            }
            i = 32;
            // Each round adds delta to sum before mixing, so after 32 rounds sum is 32 * delta,
            // which wraps to 0xC6EF3720 in 32 bits. The uint additions wrap silently in the
            // default unchecked context.
            while (i > 0)
            {
                sum += delta;
                v0 += (((v1 << 4) + k0) ^ (v1 + sum) ^ ((v1 >> 5) + k1));
                v1 += (((v0 << 4) + k2) ^ (v0 + sum) ^ ((v0 >> 5) + k3));
                i--;
            }
            for (i = 0; i <= 3; i++)
            {
                // The mask keeps each value in 0..255, so Convert.ToByte cannot overflow.
                output[i] = Convert.ToByte((v0 >> (i * 8)) & 255);
                output[i + 4] = Convert.ToByte((v1 >> (i * 8)) & 255);
            }
        }
        /// <summary>
        /// Inverse of EncryptBlock: it parses the key and block the same way, then runs the 32
        /// rounds backwards, undoing v1 before v0 and stepping sum down from its final value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DecryptBlock(byte[] input, byte[] output, string key)
        {
            uint delta, v0, v1, k0, k1, k2, k3, value;
            uint[] keyBytes = new uint[16];
            delta = 0x9e3779b9;
            int i, keyIndex, keyLength;
            // 0xC6EF3720 is 32 * 0x9e3779b9 modulo 2^32, the sum EncryptBlock reaches after its
            // last round, so decryption starts where encryption ended.
            uint sum = 0xC6EF3720;
            keyLength = key.Length;
            keyIndex = 0;
            for (i = 1; i <= keyLength; i = i + 2)
            {
                string pair = key.Substring(i - 1, 2);
                keyBytes[keyIndex] = HexToInt(pair);
                keyIndex++;
            }
            k0 = 0; k1 = 0; k2 = 0; k3 = 0;
            for (i = 0; i <= 3; i++)
            {
                k0 = (keyBytes[i] << (i * 8)) | k0;
                k1 = (keyBytes[i + 4] << (i * 8)) | k1;
                k2 = (keyBytes[i + 4 + 4] << (i * 8)) | k2;
                k3 = (keyBytes[i + 4 + 4 + 4] << (i * 8)) | k3;
            }
            v0 = 0; v1 = 0;
            for (i = 0; i <= 3; i++)
            {
                value = input[i];
                v0 = (value << (i * 8)) | v0;
                value = input[i + 4];
                v1 = (value << (i * 8)) | v1;
            }
            i = 32;
            // Post-decrement gives exactly 32 passes and leaves i at -1; the output loop then
            // reuses i.
            while (i-- > 0)
            {
                // The order reverses encryption: v1 was updated last using the already-updated v0,
                // so it must be undone first while v0 still holds that value.
                v1 -= (((v0 << 4) + k2) ^ (v0 + sum) ^ ((v0 >> 5) + k3));
                v0 -= (((v1 << 4) + k0) ^ (v1 + sum) ^ ((v1 >> 5) + k1));
                sum -= delta;
            }
            for (i = 0; i <= 3; i++)
            {
                output[i] = Convert.ToByte((v0 >> (i * 8)) & 255);
                output[i + 4] = Convert.ToByte((v1 >> (i * 8)) & 255);
            }
        }
        /// <summary>
        /// Encrypts the ANSI bytes of text, including its terminating null, in 8-byte EncryptBlock
        /// steps. It returns each result byte formatted with the format string from
        /// xB8dtokxvJ(2306), all concatenated in order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string EncryptString(string text, string key)
        {
            byte[] source, result;
            byte[] blockIn = new byte[8];
            byte[] blockOut = new byte[8];
            int offset, i;
            int textLength = GetAnsiLength(text) + 1;
            int bufferLength;
            // Short strings are padded with zero bytes to one full block. For example, "abc" gives
            // textLength 4 and an 8-byte buffer whose last four bytes are 0.
            if (textLength < 8) bufferLength = 8; else bufferLength = textLength;
            source = new byte[bufferLength];
            result = new byte[bufferLength];
            CopyStringToBytes(source, text, textLength);
            // result starts as a copy of source, so bytes that no block covers already hold their
            // copied values.
            source.CopyTo(result, 0);
            // Blocks start at offsets 0, 8, 16 and so on while a full 8 bytes remain. Bytes after
            // the last whole block keep their copied values; with bufferLength 11, only bytes 0..7
            // go through EncryptBlock.
            for (offset = 0; offset <= bufferLength - 8; offset = offset + 8)
            {
                for (i = 0; i < 8; i++) blockIn[i] = source[i + offset];
                EncryptBlock(blockIn, blockOut, key);
                for (i = 0; i < 8; i++) result[i + offset] = blockOut[i];
            }
            string hexText = "";
            for (offset = 0; offset <= bufferLength - 1; offset++) { hexText = hexText + result[offset].ToString(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2306)); }
            return hexText;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String DecryptString(String hexText, String key)
        {
            Byte[] source, result;
            Byte[] blockIn = new Byte[8];
            Byte[] blockOut = new Byte[8];
            int offset, i;
            int hexLength = hexText.Length;
            int bufferLength;
            bufferLength = (hexLength / 2);
            source = new Byte[bufferLength];
            result = new Byte[bufferLength];
            i = 0;
            // hexText must have an even length; with an odd length the last Substring throws.
            for (offset = 1; offset <= hexLength; offset += 2)
            {
                String pair = hexText.Substring(offset - 1, 2);
                // Two table characters give at most 15*16 + 15 = 255 through HexToInt, so
                // Convert.ToByte stays in range.
                source[i] = Convert.ToByte(HexToInt((string)pair));
                i++;
            }
            source.CopyTo(result, 0);
            for (offset = 0; offset <= bufferLength - 8; offset = offset + 8)
            {
                for (i = 0; i < 8; i++) blockIn[i] = source[i + offset];
                DecryptBlock(blockIn, blockOut, key);
                for (i = 0; i < 8; i++) result[i + offset] = blockOut[i];
            }
            StringBuilder text = new StringBuilder((string)"", bufferLength);
            CopyBytesToString(text, result, bufferLength); return text.ToString();
        }
        /// <summary>
        /// Chooses the SetupAPI wrapper that matches the process bitness; both variants share the
        /// same index, count and devicePath contract.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool FindDevice(int index, ref int count, ref string devicePath)
        {
            if (is32Bit) return FindDevice32(index, ref count, ref devicePath); else return FindDevice64(index, ref count, ref devicePath);
        }
        /// <summary>
        /// Walks every present HID device interface, opens each path only to read its attributes,
        /// and counts devices with vendor ID 0x3689 and product ID 0x8762. When the count equals
        /// index, it returns true with devicePath set to that device. count is passed in and
        /// updated, so index is zero-based when the caller starts count at 0. devicePath is
        /// overwritten for each interface whose detail is read, so after a false return it may hold
        /// a non-matching path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool FindDevice64(int index, ref int count, ref string devicePath)
        {
            int deviceInfoSet;
            Utils.SP_INTERFACE_DEVICE_DATA_64 interfaceData = new Utils.SP_INTERFACE_DEVICE_DATA_64();
            int memberIndex;
            Utils.GUID hidGuid = new Utils.GUID();
            Utils.SP_DEVICE_INTERFACE_DETAIL_DATA detailData = new Utils.SP_DEVICE_INTERFACE_DETAIL_DATA();
            int requiredSize, deviceHandle;
            Utils.HIDD_ATTRIBUTES attributes = new Utils.HIDD_ATTRIBUTES();
            memberIndex = 0;
            // The HID interface class GUID from HidD_GetHidGuid is used both to build the device
            // list and to enumerate interfaces in it.
            HidD_GetHidGuid(ref hidGuid);
            // 0x10 | 0x02 are DIGCF_DEVICEINTERFACE and DIGCF_PRESENT: list the device interfaces
            // of that class that are currently present.
            deviceInfoSet = SetupDiGetClassDevs(ref hidGuid, 0, 0, 0x00000010 | 0x00000002);
            if (deviceInfoSet == -1) return (false);
            interfaceData.cbSize = Marshal.SizeOf(interfaceData);
            // memberIndex grows by one each pass. Enumeration returns false once it passes the
            // last interface, which ends the loop.
            while (SetupDiEnumDeviceInterfaces64(deviceInfoSet, 0, ref hidGuid, memberIndex, ref interfaceData))
            {
                // 259 is ERROR_NO_MORE_ITEMS; a last-error value of 259 after a true return also
                // ends the search.
                if (GetLastError() == 259)
                {
                    break;
                }
                // SetupAPI checks cbSize against the detail header size of the running platform; 8
                // is the value used for the 64-bit layout.
                detailData.cbSize = 8;
                requiredSize = 0;
                // 300 is passed as the size of the detail buffer. Any failure ends the whole
                // search with false after the list is freed.
                if (!SetupDiGetDeviceInterfaceDetail64(deviceInfoSet, ref interfaceData, ref detailData, 300, ref requiredSize, 0))
                {
                    SetupDiDestroyDeviceInfoList(deviceInfoSet); return (false);
                }
                devicePath = BytesToString(detailData.DevicePath);
                const uint FILE_SHARE_READ = 0x00000001;
                const uint FILE_SHARE_WRITE = 0x00000002;
                // Desired access 0 asks for neither read nor write access, which is enough for
                // HidD_GetAttributes; 3 is OPEN_EXISTING.
                deviceHandle = CreateFile(devicePath, 0, FILE_SHARE_READ | FILE_SHARE_WRITE, 0, 3, 0, 0);
                if (-1 != deviceHandle)
                {
                    if (HidD_GetAttributes(deviceHandle, ref attributes))
                    {
                        if (attributes.ProductID == 0x8762 && attributes.VendorID == 0x3689)
                        {
                            // Matching devices are counted in enumeration order: index 0 is the
                            // first match, index 1 the second, and so on.
                            if (index == count)
                            {
                                // The list is freed and the probe handle closed before returning.
                                // OpenDevice later reopens the path with read and write access.
                                SetupDiDestroyDeviceInfoList(deviceInfoSet); CloseHandle(deviceHandle); return (true);
                            }
                            count = count + 1;
                        }
                    }
                    CloseHandle(deviceHandle);
                }
                memberIndex++;
            }
            // Reached when enumeration runs out, after the list is freed. count then exceeds its
            // starting value by the number of matching devices found.
            SetupDiDestroyDeviceInfoList(deviceInfoSet); return (false);
        }
        /// <summary>
        /// Same search as FindDevice64, but using the 32-bit interface-data structure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool FindDevice32(int index, ref int count, ref string devicePath)
        {
            int deviceInfoSet;
            Utils.SP_INTERFACE_DEVICE_DATA interfaceData = new Utils.SP_INTERFACE_DEVICE_DATA();
            int memberIndex;
            Utils.GUID hidGuid = new Utils.GUID();
            Utils.SP_DEVICE_INTERFACE_DETAIL_DATA detailData = new Utils.SP_DEVICE_INTERFACE_DETAIL_DATA();
            int requiredSize, deviceHandle;
            Utils.HIDD_ATTRIBUTES attributes = new Utils.HIDD_ATTRIBUTES();
            memberIndex = 0;
            HidD_GetHidGuid(ref hidGuid);
            deviceInfoSet = SetupDiGetClassDevs(ref hidGuid, 0, 0, 0x00000010 | 0x00000002);
            if (deviceInfoSet == -1) return (false);
            interfaceData.cbSize = Marshal.SizeOf(interfaceData);
            while (SetupDiEnumDeviceInterfaces32(deviceInfoSet, 0, ref hidGuid, memberIndex, ref interfaceData))
            {
                if (GetLastError() == 259)
                {
                    break;
                }
                // Here cbSize comes from the marshalled structure size minus 255, instead of the
                // fixed 8 used on the 64-bit path.
                detailData.cbSize = Marshal.SizeOf(detailData) - 255;
                requiredSize = 0;
                if (!SetupDiGetDeviceInterfaceDetail32(deviceInfoSet, ref interfaceData, ref detailData, 300, ref requiredSize, 0))
                {
                    SetupDiDestroyDeviceInfoList(deviceInfoSet); return (false);
                }
                devicePath = BytesToString(detailData.DevicePath);
                const uint FILE_SHARE_READ = 0x00000001;
                const uint FILE_SHARE_WRITE = 0x00000002;
                deviceHandle = CreateFile(devicePath, 0, FILE_SHARE_READ | FILE_SHARE_WRITE, 0, 3, 0, 0);
                if (-1 != deviceHandle)
                {
                    if (HidD_GetAttributes(deviceHandle, ref attributes))
                    {
                        if (attributes.ProductID == 0x8762 && attributes.VendorID == 0x3689)
                        {
                            if (index == count)
                            {
                                SetupDiDestroyDeviceInfoList(deviceInfoSet); CloseHandle(deviceHandle); return (true);
                            }
                            count = count + 1;
                        }
                    }
                    CloseHandle(deviceHandle);
                }
                memberIndex++;
            }
            SetupDiDestroyDeviceInfoList(deviceInfoSet); return (false);
        }
        /// <summary>
        /// Reads a feature report with report ID 1 into a 512-byte scratch array, at the device's
        /// FeatureReportByteLength taken from its preparsed data. It then copies the first length
        /// bytes, from index 0, into buffer. buffer is untouched when the read fails, and the
        /// preparsed data is freed on every path once obtained.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool GetFeatureReport(int deviceHandle, byte[] buffer, int length)
        {
            bool received, success;
            int i;
            byte[] report = new byte[512];
            int preparsedData = 0;
            Utils.HIDP_CAPS capabilities = new Utils.HIDP_CAPS();
            if (!HidD_GetPreparsedData(deviceHandle, ref preparsedData)) return false;
            // HidP_GetCaps returns an NTSTATUS whose success codes are positive as an int, so zero
            // or a negative value is treated as failure.
            if ((HidP_GetCaps(preparsedData, ref capabilities)) <= 0)
            {
                HidD_FreePreparsedData(preparsedData);
                return false;
            }
            success = true;
            report[0] = 1;
            // FeatureReportByteLength must not exceed 512, the size of report.
            received = HidD_GetFeature(deviceHandle, report, capabilities.FeatureReportByteLength);
            if (received)
            {
                // If length is larger than the report, the extra bytes come from the zero-filled
                // scratch array.
                for (i = 0; i < length; i++)
                    buffer[i] = report[i];
            }
            success = success && received;
            HidD_FreePreparsedData(preparsedData);
            return (success);
        }
        /// <summary>
        /// Sends a feature report with report ID 2 whose payload is buffer[1..length]. buffer[0] is
        /// skipped because the report ID takes that slot, which is why every caller fills its
        /// request from index 1. The report is always sent at the device's full
        /// FeatureReportByteLength, padded with zeros.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool SetFeatureReport(int deviceHandle, byte[] buffer, int length)
        {
            bool sent, success;
            int i;
            byte[] report = new byte[512];
            int preparsedData = 0;
            Utils.HIDP_CAPS capabilities = new Utils.HIDP_CAPS();
            if (!HidD_GetPreparsedData(deviceHandle, ref preparsedData)) return false;
            if ((HidP_GetCaps(preparsedData, ref capabilities)) <= 0)
            {
                HidD_FreePreparsedData(preparsedData);
                return false;
            }
            success = true;
            report[0] = 2;
            // buffer must hold at least length + 1 bytes.
            for (i = 0; i < length; i++) report[i + 1] = buffer[i + 1];
            sent = HidD_SetFeature(deviceHandle, report, capabilities.FeatureReportByteLength);
            success = success && sent;
            HidD_FreePreparsedData(preparsedData);
            return (success);
        }
        /// <summary>
        /// Starts the count at 0, so index is the zero-based position among matching devices.
        /// Returns -92 when no device sits at that position; on success devicePath holds the match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int FindPortInternal(int index, ref string devicePath)
        {
            int count = 0;
            if (!FindDevice(index, ref count, ref devicePath))
            {
                return -92;
            }
            else return 0;
        }
        /// <summary>
        /// Opens a device for reading and writing. An empty devicePath means the first matching
        /// device FindDevice finds; any other path is opened directly, without checking its IDs.
        /// Returns 0 with handle set, or -92 when no device was found or CreateFile failed. The
        /// caller owns the handle and must close it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int OpenDevice(ref int handle, string devicePath)
        {
            string foundPath;
            bool found;
            int count = 0;
            if (devicePath.Length < 1)
            {
                foundPath = "";
                found = FindDevice(0, ref count, ref foundPath);
                if (!found) return -92;
                // 0x80000000 | 0x40000000 is GENERIC_READ | GENERIC_WRITE; the handle is shared
                // for read and write, opened with OPEN_EXISTING and attribute 0x80
                // (FILE_ATTRIBUTE_NORMAL).
                handle = CreateFile(foundPath, 0x80000000 | 0x40000000, 0x00000001 | 0x00000002, 0, 3, 0x00000080, 0);
                if (handle == -1) return -92;
            }
            else
            {
                handle = CreateFile(devicePath, 0x80000000 | 0x40000000, 0x00000001 | 0x00000002, 0, 3, 0x00000080, 0);
                if (handle == -1) return -92;
            }
            return 0;
        }
        /// <summary>
        /// Sends command 1 with no arguments and takes the first reply byte as the version. -92
        /// means the device could not be opened and -93 that a report transfer failed; once opened,
        /// the handle is closed on every path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int GetVersionInternal(ref short version, string devicePath)
        {
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[0 + 1] = 1;
            if (!SetFeatureReport(handle, request, 1)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 1)) { CloseHandle(handle); return -93; }
            CloseHandle(handle);
            version = response[0];
            return 0;
        }
        /// <summary>
        /// Sends command 2 and reads 8 reply bytes, combining them big-endian into two 32-bit ids:
        /// bytes 0..3 form id1 with byte 0 most significant, and bytes 4..7 form id2. Reply bytes
        /// 12 34 56 78 give 0x12345678, and a leading byte of 0x80 or more gives a negative int.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int GetIdInternal(ref int id1, ref int id2, string devicePath)
        {
            int[] values = new int[8];
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[0 + 1] = 2;
            if (!SetFeatureReport(handle, request, 1)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 8)) { CloseHandle(handle); return -93; }
            CloseHandle(handle);
            values[0] = response[0];
            values[1] = response[1];
            values[2] = response[2];
            values[3] = response[3];
            values[4] = response[4];
            values[5] = response[5];
            values[6] = response[6];
            values[7] = response[7];
            id1 = (values[3] | (values[2] << 8) | (values[1] << 16) | (values[0] << 24));
            id2 = (values[7] | (values[6] << 8) | (values[5] << 16) | (values[4] << 24));
            return 0;
        }
        /// <summary>
        /// Reads up to 16 bytes of device memory with command 18. The request carries the two
        /// address bytes, the length and the 8-byte password. On success the first reply byte is 0
        /// and the data follows it; the data is copied into buffer from bufferOffset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int ReadBlock(byte[] buffer, int address, int length, byte[] password, string devicePath, int bufferOffset)
        {
            int addressLow, addressHigh, i;
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            // 504 - 8 - 1 = 495 is the highest start address accepted. Returns -81 for a bad
            // address, -87 for more than 16 bytes and -88 when address + length passes 495.
            if (address > (504 - 8 - 1) || address < 0) return -81;
            if (length > 16) return -87;
            if (((length + address)) > (504 - 8 - 1)) return -88;
            // The high part is doubled before it is sent: address 300 gives addressHigh (300 >> 8)
            // * 2 = 2 and addressLow 300 & 255 = 44.
            addressHigh = ((address >> 8) * 2);
            addressLow = (address & 255);
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = (byte)18;
            request[2] = (byte)addressHigh;
            request[3] = (byte)addressLow;
            request[4] = (byte)length;
            for (i = 0; i <= 7; i++) { request[5 + i] = password[i]; }
            // 0xD = 13 payload bytes: the command, two address bytes, the length and the 8
            // password bytes in request[1..12], plus request[13], which is still 0.
            if (!SetFeatureReport(handle, request, 0xD)) { CloseHandle(handle); return -93; }
            // Reads length + 1 bytes, the status byte plus the data. A failed read here returns
            // -94 instead of -93.
            if (!GetFeatureReport(handle, response, length + 1)) { CloseHandle(handle); return -94; }
            CloseHandle(handle);
            // A nonzero status means the device refused the read; this is reported as -83 and
            // buffer is left unchanged.
            if (response[0] != 0)
            {
                return -83;
            }
            for (i = 0; i < length; i++)
            {
                buffer[i + bufferOffset] = response[i + 1];
            }
            return 0;
        }
        /// <summary>
        /// Writes up to 8 bytes of device memory with command 19. The request carries address bytes
        /// encoded as in ReadBlock, the length, the 8-byte password and the data taken from buffer
        /// at bufferOffset. The first reply byte must be 0; otherwise the result is -82.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int WriteBlock(byte[] buffer, int address, int length, byte[] password, string devicePath, int bufferOffset)
        {
            int addressLow, addressHigh, i;
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            if (length > 8) return -87;
            // This bound lets address + length - 1 reach 512, above the 495 used by ReadBlock and
            // the public Write. SetWritePassword and SetReadPassword rely on it to reach addresses
            // 496 and 504.
            if ((address + length - 1) > (512) || address < 0) return -81;
            addressHigh = ((address >> 8) * 2);
            addressLow = (address & 255);
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = 19;
            request[2] = (byte)addressHigh;
            request[3] = (byte)addressLow;
            request[4] = (byte)length;
            for (i = 0; i <= 7; i++) { request[5 + i] = password[i]; }
            for (i = 0; i < length; i++) { request[13 + i] = buffer[i + bufferOffset]; }
            // 13 + length covers the header in request[1..12], the data in request[13..12+length]
            // and one trailing zero byte.
            if (!SetFeatureReport(handle, request, 13 + length)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 2)) { CloseHandle(handle); return -94; }
            CloseHandle(handle);
            if (response[0] != 0)
            {
                return -82;
            }
            return 0;
        }
        /// <summary>
        /// Sends 8 bytes from input at offset with command 8 and copies the 8 reply bytes to output
        /// at the same offset. The ninth reply byte must be 85; otherwise the result is -20, but
        /// output has already been overwritten with the reply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int CalculateBlock(byte[] input, byte[] output, string devicePath, int offset)
        {
            int i;
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = (byte)8;
            for (i = 2; i <= 9; i++)
            {
                request[i] = input[i - 2 + offset];
            }
            // A payload of 9 covers the command byte and the 8 input bytes in request[1..9].
            if (!SetFeatureReport(handle, request, 9)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 9)) { CloseHandle(handle); return -93; }
            CloseHandle(handle);
            for (i = 0; i < 8; i++)
            {
                output[i + offset] = response[i];
            }
            if (response[8] != 85)
            {
                return -20;
            }
            return 0;
        }
        /// <summary>
        /// Sends command 9 with a half selector and the 8 key bytes that start at key[offset]. A
        /// nonzero first reply byte means the device refused, reported as -82.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int WriteKeyHalf(byte[] key, byte half, string devicePath, short offset)
        {
            int i;
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = 9;
            request[2] = (byte)half;
            for (i = 0; i < 8; i++)
            {
                request[3 + i] = key[i + offset];
            }
            if (!SetFeatureReport(handle, request, 11)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 2)) { CloseHandle(handle); return -94; }
            CloseHandle(handle);
            if (response[0] != 0)
            {
                return -82;
            }
            return 0;
        }
        /// <summary>
        /// Holds the named semaphore around GetVersionInternal, so exchanges from other callers
        /// cannot fall between its two reports.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetVersion(ref short version, string devicePath)
        {
            int result;
            int semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            // The wait result is not checked: the call goes ahead both when the semaphore is taken
            // and when the 0xFFFF ms (65,535 ms) timeout passes.
            WaitForSingleObject(semaphore, 0xFFFF);
            result = GetVersionInternal(ref version, devicePath);
            // Release and close run in this order, so the count is back at 1 before this handle
            // goes away. Every public method repeats the pair on each exit path after the wait.
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Same locking as GetVersion, around the two-report exchange of GetIdInternal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetId(ref int id1, ref int id2, string devicePath)
        {
            int result;
            int semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = GetIdInternal(ref id1, ref id2, devicePath);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Writes length bytes of buffer to device memory starting at address, after checking the
        /// whole range against 495. No piece crosses a 16-byte boundary: the part up to the next
        /// multiple of 16 goes first, in 8-byte pieces plus a remainder, then the rest follows in
        /// 8-byte pieces from the aligned address. The first failing piece stops the call and its
        /// code is returned; pieces already sent stay written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Write(byte[] buffer, int address, int length, string passwordHigh, string passwordLow, string devicePath)
        {
            int result = 0;
            int semaphore;
            byte[] password = new byte[8];
            if ((address + length - 1) > (504 - 8 - 1) || address < 0) return -81;
            BuildPassword(passwordHigh, passwordLow, password);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            int i, firstLength;
            // Example: address 10 and length 20 give alignment 10 and firstLength 6, written as
            // one 6-byte piece at 10. The remaining 14 bytes go as 8 bytes at 16 (buffer offset 6)
            // and 6 bytes at 24 (buffer offset 14).
            int alignment = address % 16;
            firstLength = 16 - alignment;
            // With length 0, firstLength becomes 0, nothing is written and the result stays 0.
            if (firstLength > length) firstLength = length;
            if (firstLength > 0)
            {
                for (i = 0; i < (firstLength / 8); i++)
                {
                    result = WriteBlock(buffer, address + i * 8, 8, password, devicePath, 8 * i);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
                if ((firstLength - 8 * i) > 0)
                {
                    result = WriteBlock(buffer, address + i * 8, firstLength - i * 8, password, devicePath, 8 * i);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
            }
            // From here address is a multiple of 16 or the data is used up. Buffer offsets in the
            // second part are shifted by firstLength.
            length = length - firstLength;
            address = address + firstLength;
            if (length > 0)
            {
                for (i = 0; i < (length / 8); i++)
                {
                    result = WriteBlock(buffer, address + i * 8, 8, password, devicePath, firstLength + 8 * i);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
                if ((length - 8 * i) > 0)
                {
                    result = WriteBlock(buffer, address + i * 8, length - i * 8, password, devicePath, firstLength + 8 * i);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
            }
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore); return result;
        }
        /// <summary>
        /// Reads length bytes from device address address into buffer, in 16-byte ReadBlock calls
        /// with the remainder last, under the named semaphore. Length 40 reads 16 bytes at address,
        /// 16 at address + 16 and 8 at address + 32. The first failure ends the read and its code
        /// is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Read(byte[] buffer, short address, short length, string passwordHigh, string passwordLow, string devicePath)
        {
            int result = 0;
            int semaphore;
            byte[] password = new byte[8];
            // The whole range must end at or below 495, so each ReadBlock range check also passes.
            if ((address + length - 1) > (504 - 8 - 1) || address < 0) return -81;
            BuildPassword(passwordHigh, passwordLow, password);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            int i;
            for (i = 0; i < (length / 16); i++)
            {
                result = ReadBlock(buffer, address + i * 16, 16, password, devicePath, i * 16);
                if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
            }
            if ((length - 16 * i) > 0)
            {
                result = ReadBlock(buffer, address + i * 16, length - 16 * i, password, devicePath, 16 * i);
                if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
            }
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore); return result;
        }
        /// <summary>
        /// Holds the named semaphore around FindPortInternal, so device enumeration does not
        /// overlap another caller's exchange.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int FindPort(int index, ref string devicePath)
        {
            int result;
            int semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = FindPortInternal(index, ref devicePath);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Left-pads password with the table string that HexToInt maps to value 0, adding 8 -
        /// Length copies, so a 5-character password gains 3. Strings of 8 or more characters are
        /// returned unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        string PadPassword(string password)
        {
            int length = password.Length;
            for (int i = length; i <= 7; i++)
            {
                password = ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2210) + password;
            }
            return password;
        }
        /// <summary>
        /// Fills the 8-byte password array. The first 8 characters of the padded high string give
        /// bytes 0..3, two characters per byte, and the low string gives bytes 4..7. Characters
        /// after the eighth are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void BuildPassword(string passwordHigh, string passwordLow, byte[] password)
        {
            passwordHigh = PadPassword(passwordHigh);
            passwordLow = PadPassword(passwordLow);
            int i;
            for (i = 0; i <= 3; i++)
            {
                password[i] = (byte)HexToInt(passwordHigh.Substring(i * 2, 2));
            }
            for (i = 0; i <= 3; i++)
            {
                password[i + 4] = (byte)HexToInt(passwordLow.Substring(i * 2, 2));
            }
        }
        /// <summary>
        /// Checks the 0..495 range and builds the password before taking the semaphore, so a bad
        /// address returns -81 without touching the lock.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReadByte(ref byte value, int address, string passwordHigh, string passwordLow, string devicePath)
        {
            int result, semaphore;
            byte[] password = new byte[8];
            if ((address) > (504 - 8 - 1) || address < 0) return -81;
            BuildPassword(passwordHigh, passwordLow, password);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = ReadByteInternal(ref value, address, password, devicePath);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Reads one byte with command 16. Addresses 0..255 use selector 0x80, and 256..495 use
        /// 0xA0 with 256 subtracted, so address 300 is sent as 0xA0, 44. The device signals success
        /// with 0x53 in the first reply byte and the value in the second; anything else gives -83.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int ReadByteInternal(ref byte value, int address, byte[] password, string devicePath)
        {
            int i;
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            byte command = 0;
            int handle = 0;
            if ((address) > (504 - 8 - 1) || address < 0) return -81;
            command = 0x80;
            if (address > 255)
            {
                command = 0xA0;
                address -= 255 + 1;
            }
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = 16;
            request[2] = command;
            // The reduced address is sent in both request[3] and request[4].
            request[3] = (byte)address;
            request[4] = (byte)address;
            for (i = 0; i < 8; i++)
            {
                request[5 + i] = password[i];
            }
            if (!SetFeatureReport(handle, request, 13)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 2)) { CloseHandle(handle); return -94; }
            CloseHandle(handle);
            if (response[0] != 0x53)
            {
                return -83;
            }
            value = response[ (1) ];
            return 0;
        }
        /// <summary>
        /// Checks 0..495 before locking, a narrower range than the 0..511 that WriteByteInternal
        /// accepts by itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int WriteByte(byte value, int address, string passwordHigh, string passwordLow, string devicePath)
        {
            int result, semaphore;
            byte[] password = new byte[8];
            if ((address) > (504 - 8 - 1) || address < 0) return -81;
            BuildPassword(passwordHigh, passwordLow, password);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = WriteByteInternal(value, address, password, devicePath);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Writes one byte with command 17, using selector 0x40 for addresses 0..255 and 0x60 for
        /// 256..511 with 256 subtracted; address 400 is sent as 0x60, 144. Success is signalled by
        /// 1 in the second reply byte, not the first; anything else gives -82.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int WriteByteInternal(byte value, int address, byte[] password, string devicePath)
        {
            int i;
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            byte command = 0;
            int handle = 0;
            if ((address) > (512 - 1) || address < 0) return -81;
            command = 0x40;
            if (address > 255)
            {
                command = 0x60;
                address -= 255 + 1;
            }
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = 17;
            request[2] = command;
            request[3] = (byte)address;
            request[4] = (byte)value;
            for (i = 0; i < 8; i++)
            {
                request[5 + i] = password[i];
            }
            if (!SetFeatureReport(handle, request, 13)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 2)) { CloseHandle(handle); return -94; }
            CloseHandle(handle);
            if (response[1] != 1)
            {
                return -82;
            }
            return 0;
        }
        /// <summary>
        /// Stores a new password by writing its 8 bytes to device address 496 (504 - 8), authorised
        /// by the old password. Both passwords are built from high and low strings with
        /// BuildPassword. Address 496 is above the 495 limit of the public Write, so only this path
        /// reaches it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SetWritePassword(string oldPasswordHigh, string oldPasswordLow, string newPasswordHigh, string newPasswordLow, string devicePath)
        {
            int result, semaphore;
            byte[] oldPassword = new byte[8];
            byte[] newPassword = new byte[8];
            BuildPassword(oldPasswordHigh, oldPasswordLow, oldPassword);
            BuildPassword(newPasswordHigh, newPasswordLow, newPassword);
            short address = (504 - 8);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = WriteBlock(newPassword, address, 8, oldPassword, devicePath, 0);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Works like SetWritePassword but targets address 504, the 8 bytes 504..511.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SetReadPassword(string oldPasswordHigh, string oldPasswordLow, string newPasswordHigh, string newPasswordLow, string devicePath)
        {
            int result, semaphore;
            byte[] oldPassword = new byte[8];
            byte[] newPassword = new byte[8];
            BuildPassword(oldPasswordHigh, oldPasswordLow, oldPassword);
            BuildPassword(newPasswordHigh, newPasswordLow, newPassword);
            short address = (504);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = WriteBlock(newPassword, address, 8, oldPassword, devicePath, 0);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Writes the ANSI bytes of text, without its terminating null, from address, using the
        /// same 16-byte-boundary split as Write. Returns -81 for a negative address and -47 when
        /// address + length passes 495; both checks run before the semaphore is taken.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int WriteString(string text, int address, string passwordHigh, string passwordLow, string devicePath)
        {
            int result = 0;
            byte[] password = new byte[8];
            if ((address) < 0) return -81;
            BuildPassword(passwordHigh, passwordLow, password);
            int semaphore, i;
            int length = GetAnsiLength(text);
            int endAddress, alignment, firstLength;
            byte[] buffer = new byte[length];
            CopyStringToBytes(buffer, text, length);
            endAddress = address + length;
            // endAddress is one past the last byte, so the last byte written can be at most 494.
            if (endAddress > 504 - 8 - 1) return -47;
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            alignment = address % 16;
            firstLength = 16 - alignment;
            if (firstLength > length) firstLength = length;
            if (firstLength > 0)
            {
                for (i = 0; i < (firstLength / 8); i++)
                {
                    result = WriteBlock(buffer, address + i * 8, 8, password, devicePath, i * 8);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
                if ((firstLength - 8 * i) > 0)
                {
                    result = WriteBlock(buffer, address + i * 8, firstLength - i * 8, password, devicePath, 8 * i);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
            }
            length = length - firstLength;
            address = address + firstLength;
            if (length > 0)
            {
                for (i = 0; i < (length / 8); i++)
                {
                    result = WriteBlock(buffer, address + i * 8, 8, password, devicePath, firstLength + i * 8);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
                if ((length - 8 * i) > 0)
                {
                    result = WriteBlock(buffer, address + i * 8, length - i * 8, password, devicePath, firstLength + 8 * i);
                    if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
                }
            }
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore); return result;
        }
        /// <summary>
        /// Reads length bytes from address in 16-byte ReadBlock calls, as Read does, and returns
        /// them in text through a StringBuilder filled by the native copy. Returns -81 for a
        /// negative address and -47 when address + length passes 495. On a read failure text is
        /// left unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ReadString(ref string text, int address, int length, string passwordHigh, string passwordLow, string devicePath)
        {
            int result = 0;
            byte[] password = new byte[8];
            int semaphore, i, endAddress;
            BuildPassword(passwordHigh, passwordLow, password);
            // The buffer is allocated before the address check, so length must be non-negative
            // even when the address is rejected.
            byte[] buffer = new byte[length];
            if ((address) < 0) return -81;
            endAddress = address + length;
            if (endAddress > 504 - 8 - 1) return -47;
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            for (i = 0; i < (length / 16); i++)
            {
                result = ReadBlock(buffer, address + i * 16, 16, password, devicePath, i * 16);
                if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
            }
            if ((length - 16 * i) > 0)
            {
                result = ReadBlock(buffer, address + i * 16, length - 16 * i, password, devicePath, 16 * i);
                if (result != 0) { ReleaseSemaphore(semaphore, 1, 0); CloseHandle(semaphore); return result; }
            }
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            StringBuilder builder = new StringBuilder((string)"", length);
            // Append(0) appends the text of the integer zero, so the builder holds length
            // characters before CopyBytesToString writes into it.
            for (i = 0; i < length; i++) { builder.Append(0); }
            CopyBytesToString(builder, (byte[])buffer, length);
            text = builder.ToString();
            return result;
        }
        /// <summary>
        /// Parses keyHex into bytes with HexToBytes and sends them to the device in two 8-byte
        /// halves. Bytes 8..15 go first with selector 0, then bytes 0..7 with selector 1, and the
        /// second half is sent only if the first succeeded. keyHex needs at least 32 characters,
        /// because HexToBytes replaces the 16-byte array with one of keyHex.Length / 2 bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int SetCalculationKey(string keyHex, string devicePath)
        {
            int result, semaphore;
            byte[] key = new byte[16];
            byte[] unused = new byte[8];
            HexToBytes(keyHex, ref key);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = WriteKeyHalf(key, 0, devicePath, 8);
            if (result != 0) { }
            else result = WriteKeyHalf(key, 1, devicePath, 0);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Runs one 8-byte block, input[0..7] to output[0..7], through CalculateBlock under the
        /// semaphore.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Calculate(byte[] input, byte[] output, string devicePath)
        {
            int result;
            int semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = CalculateBlock(input, output, devicePath, 0);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Device counterpart of EncryptString. It builds the same null-terminated buffer of at
        /// least 8 bytes, sends whole 8-byte blocks through CalculateBlock under one hold of the
        /// semaphore, and formats the result bytes the same way. On a device failure the loop
        /// stops, but hexResult still covers every byte, with unprocessed ones as copied from the
        /// text; the failure code is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int EncryptStringOnDevice(string text, ref string hexResult, string devicePath)
        {
            int semaphore;
            byte[] source, result;
            int offset, bufferLength, textLength;
            int status = 0;
            bufferLength = GetAnsiLength(text) + 1;
            textLength = bufferLength;
            if (bufferLength < 8) { bufferLength = 8; };
            source = new byte[bufferLength];
            result = new byte[bufferLength];
            CopyStringToBytes(source, text, textLength);
            source.CopyTo(result, 0);
            semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            for (offset = 0; offset <= bufferLength - 8; offset = offset + 8) { status = CalculateBlock(source, result, devicePath, offset); if (status != 0) { break; } }
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            hexResult = "";
            for (offset = 0; offset < bufferLength; offset++) { hexResult = hexResult + result[offset].ToString(ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2306)); }
            return status;
        }
        /// <summary>
        /// Holds the named semaphore around ResetPasswordInternal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int ResetPassword(string devicePath)
        {
            int result;
            int semaphore = CreateSemaphore(0, 1, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2314));
            WaitForSingleObject(semaphore, 0xFFFF);
            result = ResetPasswordInternal(devicePath);
            ReleaseSemaphore(semaphore, 1, 0);
            CloseHandle(semaphore);
            return result;
        }
        /// <summary>
        /// Sends command 32 with no arguments. A 0 first reply byte means success and anything else
        /// gives -82; a failed transfer in either direction gives -93.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int ResetPasswordInternal(string devicePath)
        {
            byte[] request = new byte[25];
            byte[] response = new byte[25];
            int handle = 0;
            if (OpenDevice(ref handle, devicePath) != 0) return -92;
            request[1] = (byte)32;
            if (!SetFeatureReport(handle, request, 2)) { CloseHandle(handle); return -93; }
            if (!GetFeatureReport(handle, response, 2)) { CloseHandle(handle); return -93; }
            CloseHandle(handle);
            if (response[0] != 0)
            {
                return -82;
            }
            return 0;
        }
        /// <summary>
        /// Reads a length-prefixed string: the byte at address gives the count, and ReadString then
        /// reads that many bytes from address + 1. Both reads use the fixed password strings from
        /// table entries 2330 and 2350. Each read takes and releases the semaphore on its own, so
        /// another caller can run between them; a count of 0 yields an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int ReadStoredString(int address, ref string text, string devicePath)
        {
            int length, result;
            byte[] lengthBuffer = new byte[1];
            result = Read(lengthBuffer, (short)address, 1, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2330), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2350), devicePath);
            if (result != 0) return result;
            length = (int)lengthBuffer[0];
            return ReadString(ref text, address + 1, length, ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2330), ucA7DDSw2VM7NfLY8n.r6yUArxyxtSsToSFFb.xB8dtokxvJ(2350), devicePath);
        }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Check()
        {
            return (1);
        }
        /// <summary>
        /// Always returns 1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int CheckEx()
        {
            return (1);
        }
        /// <summary>
        /// Encrypts text on the device with EncryptStringOnDevice and on the host with
        /// EncryptString, then compares the two hex strings with CompareTo. Returns 0 when they are
        /// identical and -92 when they differ; a device error is returned before the host step
        /// runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int VerifyEncryption(string text, string devicePath)
        {
            int result;
            string deviceResult = "";
            result = EncryptStringOnDevice(text, ref deviceResult, devicePath);
            if (result != 0) return result;
            string hostResult = EncryptString(text, "");
            if (hostResult.CompareTo(deviceResult) == 0)
            {
                result = 0;
            }
            else
            {
                result = -92;
            }
            return result;
        }
    }
}
