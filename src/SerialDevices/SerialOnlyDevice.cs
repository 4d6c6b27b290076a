/*
 * Configures a serial-only profile: Bluetooth and LAN are marked unsupported, the USB printer
 * serial number item is disabled, and the serial items receive their option labels. Entries for
 * the SerialOnly kind are loaded first, and the constructor then assigns its own item
 * dictionaries.
 */
using System.Collections.Generic;
using Firmware.Settings;
using BelreNia.Properties;

namespace BelreNia.SerialDevices
{
    class SerialOnlyDevice : BelreNia.BaseInfo
    {
        public SerialOnlyDevice()
        {
            defDeviceName = @"MP_TMU_220_W2_NAME";
            hasOtherConnection = false;
            availableConnections = new List<int>(
                new int[] { 2, 3 });
            // Runs before the assignments below, so for any item it fills that is also assigned
            // afterward, the later dictionary is what remains.
            LoadEntriesOfKind(SettingTable.ModelKind.SerialOnly);

            btInfo.IFSupported = false;
            lanInfo.IFSupported = false;
            usbInfo.settingUsePrinterSerialNum.itemEnabled = false;

            // Unlike the full-feature profile, baud rate is a plain choice here. Key 2 has no
            // entry, so stored values map by key, not by position.
            serialInfo.baudRate.items = new Dictionary<int, string>()
            {
                { 0, Resources.BAUDRATE_HWDIP},
                { 1, Resources.BAUDRATE_115200},
                { 3, Resources.BAUDRATE_38400},
                { 4, Resources.BAUDRATE_19200},
                { 5, Resources.BAUDRATE_9600},
            };
            // Parity uses keys 0 to 3 here, while HwdipParity is given no list in this
            // constructor.
            serialInfo.parity.items = new Dictionary<int, string>()
            {
                { 0, Resources.PARITY_NONE},
                { 1, Resources.PARITY_ODD},
                { 2, Resources.PARITY_NONE2},
                { 3, Resources.PARITY_EVEN},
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
            serialInfo.HwdipBaudrate.items = new Dictionary<int, string>()
            {
                { 129, Resources.BAUDRATE_115200},
                { 131, Resources.BAUDRATE_38400},
                { 132, Resources.BAUDRATE_19200},
                { 133, Resources.BAUDRATE_9600},
            };

        }
    }
}
