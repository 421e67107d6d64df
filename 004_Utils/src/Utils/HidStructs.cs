/*
 * Managed copies of Windows HID and SetupAPI structures for P/Invoke. Sequential layout and
 * fixed-size inline arrays put each field at the offset the native API expects.
 */
using System.Runtime.InteropServices;

namespace Utils
{
    /// <summary>
    /// Windows HID / SetupAPI 结构，供 HardwareKey.HidKey 调用
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HIDD_ATTRIBUTES
    {
        public int Size;
        public ushort VendorID;
        public ushort ProductID;
        public ushort VersionNumber;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct GUID
    {
        /// <summary>
        /// 16 bytes in all (4 + 2 + 2 + 8), matching the Windows GUID layout; Data4 is marshaled as
        /// exactly 8 inline bytes.
        /// </summary>
        public int Data1;
        public ushort Data2;
        public ushort Data3;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data4;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HIDP_CAPS
    {
        public short Usage;
        public short UsagePage;
        public short InputReportByteLength;
        public short OutputReportByteLength;
        public short FeatureReportByteLength;
        /// <summary>
        /// Reserved is 17 inline shorts, so the link-collection and capability counts that follow
        /// sit at the same offsets as in the native HIDP_CAPS.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public short[] Reserved;
        public short NumberLinkCollectionNodes;
        public short NumberInputButtonCaps;
        public short NumberInputValueCaps;
        public short NumberInputDataIndices;
        public short NumberOutputButtonCaps;
        public short NumberOutputValueCaps;
        public short NumberOutputDataIndices;
        public short NumberFeatureButtonCaps;
        public short NumberFeatureValueCaps;
        public short NumberFeatureDataIndices;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SP_INTERFACE_DEVICE_DATA
    {
        public int cbSize;
        public GUID InterfaceClassGuid;
        public int Flags;
        /// <summary>
        /// Reserved stands for a pointer-sized native field: 4 bytes here for 32-bit processes, and
        /// 8 bytes in the _64 struct below for 64-bit ones, so the struct has to match the process
        /// bitness.
        /// </summary>
        public int Reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct SP_INTERFACE_DEVICE_DATA_64
    {
        public int cbSize;
        public GUID InterfaceClassGuid;
        public int Flags;
        public long Reserved;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SP_DEVICE_INTERFACE_DETAIL_DATA
    {
        public int cbSize;
        /// <summary>
        /// DevicePath is a fixed 256-byte inline buffer of ANSI characters; the path ends at its
        /// first zero byte, and a longer path does not fit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] DevicePath;
    }
}
