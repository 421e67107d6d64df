/*
 * Declares P/Invoke bindings to librf100.dll. They cover opening and closing a device by index and
 * two IDs, device-change notification, beeper and LED control, EEPROM access, and a family of card
 * operations. Calls after rf_open take the handle it returns, and most return a byte result. Data
 * moves through caller-allocated byte arrays that the native side reads or fills.
 */
using System.Runtime.InteropServices;

namespace Utils
{
    public class librf100
    {
        /// <summary>
        /// This is -1 as a native-sized handle, the Win32 INVALID_HANDLE_VALUE sentinel; compare
        /// the handle from rf_open against it before use.
        /// </summary>
        public static nint INVALID_HANDLE_VALUE = new System.IntPtr(-1);

        /// <summary>
        /// No length is passed here or for most buffers below, so the array must already be big
        /// enough for whatever the native side writes. Byte arrays are pinned and passed by
        /// pointer, so native writes land directly in the managed array.
        /// </summary>
        [DllImport("librf100.dll")]
        public static extern void rf_about(byte[] about);

        [DllImport("librf100.dll")]
        public static extern void rf_version(byte[] version);

        /// <summary>
        /// Every device call below takes the handle returned here, and rf_close releases it.
        /// </summary>
        [DllImport("librf100.dll")]
        public static extern nint rf_open(int index, short V_ID, short P_ID);

        [DllImport("librf100.dll")]
        public static extern bool rf_close(nint devHandle);

        /// <summary>
        /// The delegate is marshalled to a native function pointer. Keep a managed reference to it
        /// until rf_UnregDevNotify, or the garbage collector can free it while native code may
        /// still call it.
        /// </summary>
        [DllImport("librf100.dll")]
        public static extern void rf_RegDevNotify(nint hwnd, short V_ID, short P_ID, NotifyCallBack func);

        [DllImport("librf100.dll")]
        public static extern void rf_UnregDevNotify(nint hwnd, short V_ID, short P_ID, NotifyCallBack func);

        [DllImport("librf100.dll")]
        public static extern byte rf_beep(nint devHandle, short msTime);

        [DllImport("librf100.dll")]
        public static extern byte rf_ledon(nint devHandle, byte led, short msTime);

        [DllImport("librf100.dll")]
        public static extern byte rf_rduid(nint devHandle, byte[] uid);

        /// <summary>
        /// Unlike the card-buffer calls, EEPROM reads and writes pass an explicit len with addr, so
        /// dat must hold at least len bytes.
        /// </summary>
        [DllImport("librf100.dll")]
        public static extern byte rf_eeprom_rd(nint devHandle, int addr, byte[] dat, int len);

        [DllImport("librf100.dll")]
        public static extern byte rf_eeprom_wr(nint devHandle, int addr, byte[] dat, int len);

        [DllImport("librf100.dll")]
        public static extern byte rf_ResetA(nint devHandle);

        [DllImport("librf100.dll")]
        public static extern byte rf_RequestA(nint devHandle, byte req_code, byte[] pTagType);

        /// <summary>
        /// This is the only import here that takes no device handle.
        /// </summary>
        [DllImport("librf100.dll")]
        public static extern byte rf_M1AddrA(byte page, byte block);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1AnticollA(nint devHandle, byte[] pSnr);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1SelectA(nint devHandle, byte[] pSnr);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1HaltA(nint devHandle);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1AuthStateA(nint devHandle, byte auth_mode, byte page, byte[] pKey, byte[] pSnr);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1ReadA(nint devHandle, byte addr, byte[] pBuff);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1WriteA(nint devHandle, byte addr, byte[] pBuff);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1WriteConfA(nint devHandle, byte page, byte[] pPswA, byte[] pPswB, byte[] pConfig);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1ValueInitA(nint devHandle, byte addr, byte[] pValue);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1ValueReadA(nint devHandle, byte addr, byte[] pValue);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1ValueIncA(nint devHandle, byte addr, byte[] pValue);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1ValueDecA(nint devHandle, byte addr, byte[] pValue);

        [DllImport("librf100.dll")]
        public static extern byte rf_M1ValueBakA(nint devHandle, byte srcaddr, byte dstaddr);

        [DllImport("librf100.dll")]
        public static extern byte rf_ULAnticollA(nint devHandle, byte[] pSnr);

        [DllImport("librf100.dll")]
        public static extern byte rf_ULSelectA(nint devHandle, byte[] pSnr);

        [DllImport("librf100.dll")]
        public static extern byte rf_ULReadA(nint devHandle, byte addr, byte[] pBuff);

        [DllImport("librf100.dll")]
        public static extern byte rf_ULWriteA(nint devHandle, byte addr, byte[] pBuff);

        /// <summary>
        /// The delegate is declared StdCall so the function pointer handed to rf_RegDevNotify uses
        /// that convention. Both nuint parameters are pointer-sized in 32- and 64-bit processes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void NotifyCallBack(nuint wParam, nuint lParam);
    }
}
