/*
 * Holds one set of printer settings, mostly as strings, with connectType and usb_radioButtonPos as
 * the only integers. Callers fill the fields and read them back, and InitSettings returns every
 * string to null and both integers to zero, the state a new instance starts in. A reused object
 * therefore carries nothing over from an earlier read.
 */
namespace BelreNia
{
    /// <summary>
    /// Settings read from a printer or a settings file, as text, before they are shown. A new or
    /// cleared one holds nothing.
    /// </summary>
    public class ReceivedData
    {
        public string printerID;
        public string typeID;
        public int connectType;
        public string deviceName;
        public string securityMode;
        public string associationModel;
        public string profileMode;
        public string pinCode;
        public string inquiryResponse;
        public string iOSAutoConnect;
        public string saveDHCPInfo;
        public string DHCPTimeout;
        public string receiveTimeout;
        public int usb_radioButtonPos;
        public string inputiSerialNumber;
        public string currentiSerialNumber;
        public string printerSerialNumber;
        public string baudrate;
        public string parity;
        public string busyConditions;
        public string flowControl;
        public string printerBusy;
        public string hostBusy;
        public string Break;
        public string busyThreshold;

        /// <summary>
        /// Any field added to the class must also be reset here, or a cleared object would keep its
        /// old value.
        /// </summary>
        public void InitSettings()
        {
            printerID = typeID = deviceName = securityMode = associationModel = profileMode = null;
            pinCode = inquiryResponse = iOSAutoConnect = saveDHCPInfo = DHCPTimeout = receiveTimeout = null;
            inputiSerialNumber = currentiSerialNumber = printerSerialNumber = null;
            baudrate = parity = busyConditions = flowControl = printerBusy = hostBusy = Break = busyThreshold = null;
            connectType = 0;
            usb_radioButtonPos = 0;
        }
    }
}
