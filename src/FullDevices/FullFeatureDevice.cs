/*
 * Configures a device profile that supports all four interface groups (Bluetooth, LAN, USB,
 * serial) by filling in the inherited btInfo, lanInfo, usbInfo and serialInfo settings in its
 * constructor. For each setting it decides whether the item is enabled, which default it starts
 * at, and which integer-keyed labels it offers. Defaults are stored as strings whose text matches
 * a dictionary key. Serial speed and parity are not offered as ordinary choices but through the
 * enabled Hwdip items.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia.FullDevices
{
    class FullFeatureDevice : BelreNia.BaseInfo
    {
        public FullFeatureDevice()
        {
            // Assigned as a literal string, unlike the Resources lookups used for the option
            // labels, and copied below as the Bluetooth device name default.
            defDeviceName = @"MP_B30_R2_NAME";
            hasOtherConnection = false;
            availableConnections = new List<int>(
                new int[] { 2, 3, 1, 0 });

            btInfo.IFSupported = true;
            btInfo.associationModel.itemEnabled = true;
            btInfo.deviceName.defaultVal = defDeviceName;
            // The string "0" matches key 0 in the dictionary below, so the default selection is
            // Resources.SSP.
            btInfo.securityMode.defaultVal = "0";
            btInfo.securityMode.items = new Dictionary<int, string>()
            {
                { 0, Resources.SSP},
                { 1, Resources.PINCODE},
            };
            btInfo.profileMode.defaultVal = "0";
            // Disabled, though it still keeps a default of "0" and gets no item list here.
            btInfo.profileMode.itemEnabled = false;
            btInfo.inquiryResponse.defaultVal = "0";
            btInfo.inquiryResponse.items = new Dictionary<int, string>()
            {
                { 0, Resources.PAIRING},
                { 1, Resources.ALWAYS},
            };

            btInfo.iOSAutoConnection.defaultVal = "0";
            btInfo.iOSAutoConnection.items = new Dictionary<int, string>()
            {
                { 0, Resources.DISABLE},
                { 1, Resources.ENABLE},
            };

            btInfo.associationModel.items = new Dictionary<int, string>()
            {
                { 0, Resources.ASSOCIATION_JUSTWORKS},
                { 1, Resources.ASSOCIATION_NUMERICCOMPARISON},
            };
            lanInfo.IFSupported = true;
            // The LAN interface is supported, yet its receive timeout, DHCP timeout, DHCP saving
            // and IP address items are switched off.
            lanInfo.receiveTimeout.itemEnabled = false;
            lanInfo.DHCPTimeout.itemEnabled = false;
            lanInfo.saveDHCPinfo.itemEnabled = false;
            lanInfo.ipAddress.itemEnabled = false;

            usbInfo.IFSupported = true;

            serialInfo.IFSupported = true;
            serialInfo.busyThreshold.itemEnabled = true;
            // Ordinary baud rate and parity are disabled, each left with a single key-0 entry,
            // while the Hwdip items below are enabled and carry the actual choices.
            serialInfo.baudRate.itemEnabled = false;
            serialInfo.parity.itemEnabled = false;
            serialInfo.HwdipBaudrate.itemEnabled = true;
            serialInfo.HwdipParity.itemEnabled = true;

            serialInfo.baudRate.items = new Dictionary<int, string>()
            {
                { 0, Resources.BAUDRATE_HWDIP},
            };
            serialInfo.parity.items = new Dictionary<int, string>()
            {
                { 0, Resources.BAUDRATE_HWDIP},
            };
            serialInfo.busyConditions.items = new Dictionary<int, string>()
            {
                { 0, Resources.BUSYCONDITION_BUSY_OR_ERR},
                { 1, Resources.BUSYCONDITION_BUSY},
            };
            serialInfo.flowControl.items = new Dictionary<int, string>()
            {
                { 0, Resources.FLOWCONTROL_XONXOFF},
                { 1, Resources.FLOWCONTROL_HARDWARE},
            };
            serialInfo.printerBusy.items = new Dictionary<int, string>()
            {
                { 0, Resources.PRINTERBUSY_DTR},
                { 1, Resources.PRINTERBUSY_RTS},
            };
            serialInfo.hostBusy.items = new Dictionary<int, string>()
            {
                { 0, Resources.HOSTBUSY_CTS_DSR},
                { 1, Resources.HOSTBUSY_IGNORE},
            };
            serialInfo.Break.items = new Dictionary<int, string>()
            {
                { 0, Resources.BREAK_RxD_DSR},
                { 1, Resources.BREAK_RxD},
            };
            // Keys here are not contiguous, since 130 has no entry, so lookups must use the key
            // values as listed rather than list positions.
            serialInfo.HwdipBaudrate.items = new Dictionary<int, string>()
            {
                { 129, Resources.BAUDRATE_115200},
                { 131, Resources.BAUDRATE_38400},
                { 132, Resources.BAUDRATE_19200},
                { 133, Resources.BAUDRATE_9600},
            };
            serialInfo.HwdipParity.items = new Dictionary<int, string>()
            {
                { 128, Resources.PARITY_NONE},
                { 129, Resources.PARITY_ODD},
                { 130, Resources.PARITY_NONE2},
                { 131, Resources.PARITY_EVEN},
            };
            serialInfo.busyThreshold.items = new Dictionary<int, string>()
            {
                { 0, Resources.BUSYTHRESHOLD_30_19},
                { 1, Resources.BUSYTHRESHOLD_3840_3712},
            };
        }
    }
}
