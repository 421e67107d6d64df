// Stand-in for the USB licence key vendor API (UKeyApi.UsbKey), a device that is not here.
// Only the members Utils.Util.GetReadyUkeys calls; every call answers that no key is present.
namespace UKeyApi
{
    public class UsbKey
    {
        private const int NoDevice = -1;

        public int wri_USB_GetUsbPortName(int usbIndex, ref string portName)
        {
            return NoDevice;
        }

        public int wri_USB_ParsePortName(ref int vendorID, ref int productID, string portName)
        {
            return NoDevice;
        }

        public int wri_USB_BulkRead(byte[] buffer, int address, int length, string passwordHigh, string passwordLow, string portName)
        {
            return NoDevice;
        }
    }
}
