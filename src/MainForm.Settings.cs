/*
 * Moves printer settings between a fixed-layout binary file, the form's controls and the printer
 * request queue. On load, OpenConfigFile has ReadConfigFile fill a FileStruct field by field, in
 * the order reflection lists its public fields. ApplyFileData then checks the version, model and
 * connection type and decodes each field into a new receivedData, and the Show methods copy
 * receivedData into the combo boxes, text boxes and radios. The Apply…FormToFileData methods work
 * in reverse: they write set-command frames into ConfigFile's arrays, and SaveConfigFile joins
 * those arrays into one write. The Request methods queue get frames with empty payloads. Every
 * Show, Apply and Request method first checks IsConnectionAvailable, which reads DeviceInfo and
 * ConnectionType, so ApplyFileData must have set both before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BelreNia.Properties;
namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Validates the FileStruct and decodes it into a new receivedData, setting the model
        /// identifiers and the connection type along the way. Returns false after showing a message
        /// on any rejected check or any exception. Returns true only when every field has been
        /// read.
        /// </summary>
        private bool ApplyFileData(FileStruct fileData)
        {
            int offset = 0;
            try
            {
                // receivedData is replaced before any check, so a file that fails from here on
                // still discards whatever the form held in receivedData before.
                receivedData = new ReceivedData();
                // Only bit 0x10 of the decoded version is tested and the other bits are ignored.
                // For example, 0x11 and 0x10 pass, while 0x01 fails.
                int fileVersion = DecodeNibbles(fileData.fileVer);
                if ((fileVersion & 0x10) != 16)
                {
                    string message = Resources.ERR_MSG_FILE_DATA_INVALID;
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                int printerId = DecodeNibbles(fileData.printerId);
                int typeId = DecodeNibbles(fileData.typeId);
                // A failed lookup returns before PrinterId and TypeId are assigned, so those two
                // keep their earlier values.
                if (!TryLookupModel(printerId, typeId))
                {
                    string message = string.Format(Resources.ERR_MSG_FILE_PRNID1 + AppProductName + Resources.ERR_MSG_FILE_PRNID2);
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                PrinterId = printerId.ToString();
                TypeId = typeId.ToString();
                // On a mismatch, DeviceInfo is rebuilt from ModelKind, and a null result
                // aborts the load. The interface checks below dereference DeviceInfo.
                if (!IsConnectionMatched())
                {
                    DefaultsLoaded = false;
                    DeviceInfo = CreateInfoForModel(ModelKind);
                    if (DeviceInfo == null)
                    {
                        string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1466)");
                        ShowMessage(message, MessageBoxButtons.OK);
                        return false;
                    }
                }
                // Only the field's first byte is used. The values 0, 1, 2 and 3 stand for
                // Bluetooth, LAN, USB and serial, the same mapping IsConnectionAvailable uses, and
                // any other byte is rejected. If this rejects the file, PrinterId, TypeId and
                // possibly DeviceInfo have already been changed above.
                int connectType = fileData.connectType[0];
                bool supported = true;
                switch (connectType)
                {
                    case 0:
                        if (!DeviceInfo.btInfo.IFSupported)
                        {
                            supported = false;
                        }
                        break;
                    case 1:
                        if (!DeviceInfo.lanInfo.IFSupported)
                        {
                            supported = false;
                        }
                        break;
                    case 2:
                        if (!DeviceInfo.usbInfo.IFSupported)
                        {
                            supported = false;
                        }
                        break;
                    case 3:
                        if (!DeviceInfo.serialInfo.IFSupported)
                        {
                            supported = false;
                        }
                        break;
                    default:
                        supported = false;
                        break;
                }
                if (!supported)
                {
                    string message = Resources.ERR_MSG_FILE_DATA_INVALID;
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                // The Saved values are only reached once the version, model and interface checks
                // have all passed. They record which model and connection the loaded file belongs
                // to.
                SavedPrinterId = PrinterId;
                SavedTypeId = TypeId;
                SavedConnectionType = connectType;
                SavedModelKind = ModelKind;
                receivedData.connectType = connectType;
                // IsConnectionAvailable compares against ConnectionType, so it must be set before any
                // Show or Request method runs.
                ConnectionType = connectType;
                // Length-prefixed fields keep the payload length plus 2 in byte 6 and the payload
                // from byte 12 on. For example, byte 6 = 10 copies bytes 12 through 19. A byte 6
                // of 2 or less skips decoding, so deviceName stays as the new ReceivedData left
                // it. A length that runs past the array throws and ends in the catch below.
                int length = fileData.btDeviceName[6] - 2;
                if (length > 0)
                {
                    List<byte> nameBytes = new List<byte>();
                    offset = 12;
                    for (int i = 0; i <= length - 1; i++)
                    {
                        nameBytes.Add(fileData.btDeviceName[offset]);
                        offset++;
                    }
                    // The name bytes are decoded as Shift-JIS text, with no trimming of padding.
                    receivedData.deviceName = Encoding.GetEncoding("shift_jis").GetString(nameBytes.ToArray());
                }
                // Each single-byte setting takes the last byte of its field as decimal text. The
                // Show methods look for a combo item whose key, as decimal text, equals that
                // string.
                receivedData.associationModel = fileData.associationModel[fileData.associationModel.Length - 1].ToString();
                receivedData.securityMode = fileData.securityMode[fileData.securityMode.Length - 1].ToString();
                receivedData.profileMode = fileData.profileMode[fileData.profileMode.Length - 1].ToString();
                // The pin code is always left blank, whatever the file's pinCode field holds.
                receivedData.pinCode = "";
                receivedData.inquiryResponse = fileData.inquiryResponse[fileData.inquiryResponse.Length - 1].ToString();
                receivedData.iOSAutoConnect = fileData.iOSAutoConnection[fileData.iOSAutoConnection.Length - 1].ToString();
                receivedData.saveDHCPInfo = fileData.saveDHCP[fileData.saveDHCP.Length - 1].ToString();
                // Same length-prefixed layout as the device name. ToUInt16 needs at least two
                // bytes, so a stored length of 1 throws and ends in the catch. BitConverter uses
                // the machine's byte order: on little-endian hardware, bytes 0x2C, 0x01 give 300,
                // which the format turns into "00300".
                length = fileData.DHCPTimeout[6] - 2;
                if (length > 0)
                {
                    List<byte> dhcpBytes = new List<byte>();
                    offset = 12;
                    for (int j = 0; j <= length - 1; j++)
                    {
                        dhcpBytes.Add(fileData.DHCPTimeout[offset]);
                        offset++;
                    }
                    receivedData.DHCPTimeout = BitConverter.ToUInt16(dhcpBytes.ToArray(), 0).ToString("00000");
                }
                // Decoded exactly like the DHCP timeout, with the same five-digit, zero-padded
                // text and the same failure on a one-byte payload.
                length = fileData.receiveTimeout[6] - 2;
                if (length > 0)
                {
                    List<byte> timeoutBytes = new List<byte>();
                    offset = 12;
                    for (int k = 0; k <= length - 1; k++)
                    {
                        timeoutBytes.Add(fileData.receiveTimeout[offset]);
                        offset++;
                    }
                    receivedData.receiveTimeout = BitConverter.ToUInt16(timeoutBytes.ToArray(), 0).ToString("00000");
                }
                // USB serial-number mode decoding. Byte 0 == 0 gives CURRENT. Otherwise byte 2 == 0
                // gives PRN_SERIAL. Byte 2 == 1 gives CLEAR if byte 3 is 0, else INPUT with custom
                // text. Any other byte 2 gives CURRENT.
                if (fileData.iSerialNumber[0] == 0)
                {
                    receivedData.usb_radioButtonPos = (int)BaseInfo.iSerialSettingType.CURRENT;
                }
                else if (fileData.iSerialNumber[2] == 0)
                {
                    receivedData.usb_radioButtonPos = (int)BaseInfo.iSerialSettingType.PRN_SERIAL;
                }
                else if (fileData.iSerialNumber[2] == 1)
                {
                    if (fileData.iSerialNumber[3] == 0)
                    {
                        receivedData.usb_radioButtonPos = (int)BaseInfo.iSerialSettingType.CLEAR;
                    }
                    else
                    {
                        receivedData.usb_radioButtonPos = (int)BaseInfo.iSerialSettingType.INPUT;
                        List<byte> serialBytes = new List<byte>();
                        // The text runs from byte 3 up to, but not including, the last byte.
                        // Removing NUL characters afterwards drops zero padding wherever it falls
                        // in the text.
                        for (int l = 3; l < fileData.iSerialNumber.Length - 1; l++)
                        {
                            serialBytes.Add(fileData.iSerialNumber[l]);
                        }
                        string serialNumber = Encoding.GetEncoding("shift_jis").GetString(serialBytes.ToArray());
                        receivedData.inputiSerialNumber = serialNumber.Replace("\0", string.Empty);
                    }
                }
                else
                {
                    receivedData.usb_radioButtonPos = (int)BaseInfo.iSerialSettingType.CURRENT;
                }
                // The serial-port settings use the same last-byte rule as the Bluetooth and LAN
                // selections above.
                receivedData.baudrate = fileData.baudRate[fileData.baudRate.Length - 1].ToString();
                receivedData.parity = fileData.parity[fileData.parity.Length - 1].ToString();
                receivedData.busyConditions = fileData.busyControl[fileData.busyControl.Length - 1].ToString();
                receivedData.flowControl = fileData.flowControl[fileData.flowControl.Length - 1].ToString();
                receivedData.printerBusy = fileData.printerBusy[fileData.printerBusy.Length - 1].ToString();
                receivedData.hostBusy = fileData.hostBusy[fileData.hostBusy.Length - 1].ToString();
                receivedData.Break = fileData.Break[fileData.Break.Length - 1].ToString();
                receivedData.busyThreshold = fileData.busyThreshold[fileData.busyThreshold.Length - 1].ToString();
                return true;
            }
            catch
            {
                // Every exception in the body lands here, including index and decoding errors.
                // Anything assigned before the throw, such as DeviceInfo, ConnectionType or the
                // Saved values, keeps its new value.
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1544)");
                ShowMessage(message, MessageBoxButtons.OK);
                return false;
            }
        }

        /// <summary>
        /// Loads a settings file into the form. Reading, then validating, must both succeed before
        /// the form is redrawn. Returns false on any failure, and the called method has already
        /// shown its own message.
        /// </summary>
        private bool OpenConfigFile(string path)
        {
            var fileStruct = new FileStruct();
            try
            {
                if (ReadConfigFile(path, ref fileStruct) != true)
                {
                    return false;
                }
                if (ApplyFileData(fileStruct) != true)
                {
                    return false;
                }
                // The redraw runs while receivedData still holds the decoded file values. The
                // serial-number labels, dip-switch labels, web page button and printer address are
                // then blanked, since nothing in the file sets them.
                RedrawSettings(SettingsSource.Values);
                CurrentSerialNumberLabel.Text = "";
                PrinterSerialNumberLabel.Text = "";
                BaudRateDipSwitchLabel.Visible = false;
                BaudRateDipSwitchLabel.Text = "";
                ParityDipSwitchLabel.Visible = false;
                ParityDipSwitchLabel.Text = "";
                WebPageButton.Enabled = false;
                PrinterAddress = "";
                // InitSettings is called on receivedData only after the redraw has run.
                receivedData.InitSettings();
                return true;
            }
            catch (Exception)
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1588)");
                ShowMessage(message, MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Fills fileData's byte-array fields from the file in reflection order. Returns false with
        /// a message if the file can't be opened or read, or if the byte total is wrong.
        /// </summary>
        private bool ReadConfigFile(string path, ref FileStruct fileData)
        {
            System.IO.FileStream fileStream = null;
            System.IO.BinaryReader binaryReader = null;
            try
            {
                int totalRead = 0;
                // FileShare.ReadWrite lets the file open even while another handle has it open for
                // writing.
                fileStream = System.IO.File.Open(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                binaryReader = new System.IO.BinaryReader(fileStream);
                Type type = typeof(FileStruct);
                // Each field's current array length sets how many bytes that field takes. The
                // fields must therefore already hold arrays of the right size, and a null field
                // throws and is reported as an open error.
                FieldInfo[] fields = type.GetFields();
                foreach (FieldInfo fieldInfo in fields)
                {
                    byte[] array = (byte[])fieldInfo.GetValue(fileData);
                    // ReadBytes returns fewer bytes at end of file. The field is replaced by the
                    // array actually read, so after a short read it can be smaller than before.
                    byte[] read = binaryReader.ReadBytes(array.Length);
                    fieldInfo.SetValue(fileData, read);
                    totalRead += read.Length;
                }
                // The check passes only when the reads add up to exactly 390 bytes. A shorter file
                // fails here. A longer file passes, because reading stops after the last field and
                // the bytes past it are never read.
                if (totalRead != 390)
                {
                    string message = string.Format(Resources.ERR_MSG_FILE_READ_SIZE);
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // Every exception, not only a failed open, is reported with the file-open message.
                string message = string.Format(Resources.ERR_MSG_FILE_OPEN);
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                // Closing the reader also closes the stream, so the second Close meets an
                // already-closed stream, which FileStream allows.
                if (binaryReader != null)
                {
                    binaryReader.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        /// <summary>
        /// Writes ConfigFile's fields back to back into a new file. Failures are only shown as a
        /// message, so the caller cannot tell whether the save worked.
        /// </summary>
        private void SaveConfigFile(string path)
        {
            System.IO.FileStream fileStream = null;
            BinaryWriter binaryWriter = null;
            try
            {
                try
                {
                    // FileMode.Create empties an existing file as it opens, before any data is
                    // written. FileShare.None keeps other handles out while the write runs.
                    fileStream = System.IO.File.Open(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    binaryWriter = new BinaryWriter(fileStream);
                    Type type = typeof(FileStruct);
                    FieldInfo[] fields = type.GetFields();
                    List<byte> list = new List<byte>();
                    foreach (FieldInfo fieldInfo in fields)
                    {
                        // The fields are joined in the same reflection order ReadConfigFile reads
                        // them in, so each field lands at the offset the reader expects. The total
                        // length is not checked on this side.
                        list.AddRange((byte[])fieldInfo.GetValue(ConfigFile));
                    }
                    binaryWriter.Write(list.ToArray());
                }
                catch (Exception)
                {
                    string message = string.Format(Resources.ERR_MSG_FILE_SAVE);
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            finally
            {
                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        /// <summary>
        /// Rebuilds an integer from nibble-coded bytes. Each pair of bytes yields one result byte,
        /// stored least significant first. Returns 0 for an odd length or when the first byte's
        /// high nibble is not 0xE, which looks the same as a real encoded zero.
        /// </summary>
        private ulong UnpackNibbles(byte[] data)
        {
            int index = 0;
            ulong result = 0UL;
            int length = data.Length;
            if (length % 2 != 0)
            {
                return 0UL;
            }
            // Only the first byte's high nibble is checked, and the later bytes contribute just
            // their low nibbles. An empty array passes the even-length test and then throws on
            // data[0].
            if ((data[0] & 240) != 224)
            {
                return 0UL;
            }
            while (index * 2 < length)
            {
                // The even byte's low nibble becomes the low half and the odd byte's low nibble
                // the high half. For example, {0xE1, 0xE2, 0xE3, 0xE4} gives 0x21, then 0x43
                // shifted by 8, for a total of 0x4321.
                ulong value = (ulong)(data[index * 2] & 15);
                value += (ulong)((data[index * 2 + 1] & 15) << 4);
                // C# keeps only the low six bits of a shift count on ulong, so a ninth pair (shift
                // 64) is added at bit 0 again instead of being dropped.
                result += value << 8 * index++;
            }
            return result;
        }
        /// <summary>
        /// Writes the enabled Bluetooth controls into ConfigFile as set-command frames, one field
        /// per setting. Nothing is written when Bluetooth isn't available for the current
        /// connection.
        /// </summary>
        private void ApplyBluetoothFormToFileData()
        {
            try
            {
                if (!IsConnectionAvailable(0))
                {
                    return;
                }
                if (DeviceInfo.btInfo.deviceName.itemEnabled && DeviceNameBox.Text.Length != 0)
                {
                    byte[] data = Encoding.ASCII.GetBytes(DeviceNameBox.Text);
                    // The same builder as RequestBluetoothSettings, but with PARAM_SET and a
                    // payload instead of PARAM_GET and an empty payload.
                    // List.CopyTo throws when the command is longer than the field's array, so a
                    // long name stops here and later fields are not written. A shorter command
                    // leaves the array's trailing bytes as they were.
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_DEVICENAME, data).CopyTo(ConfigFile.btDeviceName);
                }
                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    // SelectedItem is unboxed to KeyValuePair. With nothing selected this throws,
                    // the catch shows error 1632, and the fields after this one stay unwritten.
                    // The key is cast to byte, so only its low 8 bits are stored.
                    KeyValuePair<int, string> item = (KeyValuePair<int, string>)SecurityModeComboBox.SelectedItem;
                    byte[] data = new byte[]
                    {
                        (byte)item.Key
                    };
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_SECURITYMODE, data).CopyTo(ConfigFile.securityMode);
                }
                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    KeyValuePair<int, string> item = (KeyValuePair<int, string>)AssociationModelComboBox.SelectedItem;
                    byte[] data = new byte[]
                    {
                        (byte)item.Key
                    };
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_ASSOCIATION, data).CopyTo(ConfigFile.associationModel);
                }
                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    KeyValuePair<int, string> item = (KeyValuePair<int, string>)ProfileModeComboBox.SelectedItem;
                    byte[] data = new byte[]
                    {
                        (byte)item.Key
                    };
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_PROFILE, data).CopyTo(ConfigFile.profileMode);
                }
                // An empty box leaves the pin field unchanged. ApplyFileData never reads this
                // field back into the form.
                if (DeviceInfo.btInfo.pinCode.itemEnabled && PinCodeBox.Text.Length != 0)
                {
                    byte[] data = Encoding.ASCII.GetBytes(PinCodeBox.Text);
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_PINCODE, data).CopyTo(ConfigFile.pinCode);
                }
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    KeyValuePair<int, string> item = (KeyValuePair<int, string>)InquiryResponseComboBox.SelectedItem;
                    byte[] data = new byte[]
                    {
                        (byte)item.Key
                    };
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_INQUIRYRESPONSE, data).CopyTo(ConfigFile.inquiryResponse);
                }
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    KeyValuePair<int, string> item = (KeyValuePair<int, string>)IosAutoConnectComboBox.SelectedItem;
                    byte[] data = new byte[]
                    {
                        (byte)item.Key
                    };
                    BuildBluetoothCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_BT_IOSAUTO, data).CopyTo(ConfigFile.iOSAutoConnection);
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1632)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Copies receivedData's Bluetooth values into the enabled controls. The device name goes
        /// straight into its text box. Each list is matched by key, as decimal text, and then
        /// selected by its display text.
        /// </summary>
        private void ShowBluetoothSettings()
        {
            try
            {
                if (!IsConnectionAvailable(0))
                {
                    return;
                }
                if (DeviceInfo.btInfo.deviceName.itemEnabled)
                {
                    DeviceNameBox.Text = receivedData.deviceName;
                }
                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    foreach (object obj in SecurityModeComboBox.Items)
                    {
                        KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                        // The loop doesn't stop at the first match, so the last item whose key
                        // matches wins. Because selection goes through FindStringExact on the
                        // display text, items that share a text resolve to the first of them.
                        if (item.Key.ToString() == receivedData.securityMode)
                        {
                            SecurityModeComboBox.SelectedIndex = SecurityModeComboBox.FindStringExact(item.Value);
                        }
                    }
                }
                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    foreach (object obj in AssociationModelComboBox.Items)
                    {
                        KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                        if (item.Key.ToString() == receivedData.associationModel)
                        {
                            AssociationModelComboBox.SelectedIndex = AssociationModelComboBox.FindStringExact(item.Value);
                        }
                    }
                }
                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    foreach (object obj in ProfileModeComboBox.Items)
                    {
                        KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                        if (item.Key.ToString() == receivedData.profileMode)
                        {
                            ProfileModeComboBox.SelectedIndex = ProfileModeComboBox.FindStringExact(item.Value);
                        }
                    }
                }
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    foreach (object obj in InquiryResponseComboBox.Items)
                    {
                        KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                        if (item.Key.ToString() == receivedData.inquiryResponse)
                        {
                            InquiryResponseComboBox.SelectedIndex = InquiryResponseComboBox.FindStringExact(item.Value);
                        }
                    }
                }
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    foreach (object obj in IosAutoConnectComboBox.Items)
                    {
                        KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                        if (item.Key.ToString() == receivedData.iOSAutoConnect)
                        {
                            IosAutoConnectComboBox.SelectedIndex = IosAutoConnectComboBox.FindStringExact(item.Value);
                        }
                    }
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1676)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Answers whether settings for an interface (0 Bluetooth, 1 LAN, 2 USB, 3 serial) apply.
        /// The model must support that interface, and the interface must be either the current
        /// ConnectionType or one of the model's other available connections. Any value outside 0 to
        /// 3 returns false.
        /// </summary>
        private bool IsConnectionAvailable(int connectType)
        {
            switch (connectType)
            {
                case 0:
                    if (!DeviceInfo.btInfo.IFSupported)
                    {
                        return false;
                    }
                    break;
                case 1:
                    if (!DeviceInfo.lanInfo.IFSupported)
                    {
                        return false;
                    }
                    break;
                case 2:
                    if (!DeviceInfo.usbInfo.IFSupported)
                    {
                        return false;
                    }
                    break;
                case 3:
                    if (!DeviceInfo.serialInfo.IFSupported)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }
            bool result = false;
            // For example, with ConnectionType 2 and a request for 0, Bluetooth must be supported,
            // hasOtherConnection must be true and availableConnections must contain 0. Otherwise
            // the result is false.
            if (ConnectionType != connectType)
            {
                if (!DeviceInfo.hasOtherConnection)
                {
                    return false;
                }
                foreach (int connection in DeviceInfo.availableConnections)
                {
                    if (connection != ConnectionType && connection == connectType)
                    {
                        result = true;
                        break;
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Queues a get request for each enabled Bluetooth setting, each tagged with its
        /// CommandTarget. An unavailable interface counts as success, so it returns true with
        /// nothing queued. Returns false only when an exception was caught.
        /// </summary>
        private bool RequestBluetoothSettings()
        {
            try
            {
                if (!IsConnectionAvailable(0))
                {
                    return true;
                }
                // One empty payload is shared by every get frame, because get frames carry no
                // data.
                byte[] empty = new byte[0];
                if (DeviceInfo.btInfo.deviceName.itemEnabled)
                {
                    // Only the items queued below are requested, so no get request is sent for the
                    // pin code.
                    QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_DEVICENAME, empty).ToArray(), CommandTarget.BtDeviceName);
                }
                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {
                    QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_SECURITYMODE, empty).ToArray(), CommandTarget.BtSecurityMode);
                }
                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {
                    QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_ASSOCIATION, empty).ToArray(), CommandTarget.BtAssociationModel);
                }
                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {
                    QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_PROFILE, empty).ToArray(), CommandTarget.BtProfileMode);
                }
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {
                    QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_INQUIRYRESPONSE, empty).ToArray(), CommandTarget.BtInquiryResponse);
                }
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {
                    QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_BT_IOSAUTO, empty).ToArray(), CommandTarget.BtIosAutoConnect);
                }
                return true;
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1720)");
                ShowMessage(message, MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Writes the enabled LAN controls into ConfigFile as set-command frames. A parse or copy
        /// failure shows error 1764, and the steps after it are skipped.
        /// </summary>
        private void ApplyLanFormToFileData()
        {
            try
            {
                if (!IsConnectionAvailable(1))
                {
                    return;
                }
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    KeyValuePair<int, string> item = (KeyValuePair<int, string>)SaveDhcpComboBox.SelectedItem;
                    byte[] data = new byte[]
                    {
                        (byte)item.Key
                    };
                    BuildLanCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_SAVEDHCP, data).CopyTo(ConfigFile.saveDHCP);
                }
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled && DhcpTimeoutBox.Text.Length != 0)
                {
                    // The text is parsed as an int, so non-numeric text throws. Its four bytes are
                    // cut to the first two, which on little-endian hardware keeps the low 16 bits.
                    // For example, 70000 (0x11170) is stored as 0x1170 = 4464, and -1 becomes
                    // 65535. ApplyFileData reads these two bytes back with ToUInt16.
                    byte[] data = BitConverter.GetBytes(int.Parse(DhcpTimeoutBox.Text));
                    Array.Resize<byte>(ref data, 2);
                    BuildLanCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_DHCPTIMEOUT, data).CopyTo(ConfigFile.DHCPTimeout);
                }
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled && ReceiveTimeoutBox.Text.Length != 0)
                {
                    byte[] data = BitConverter.GetBytes(int.Parse(ReceiveTimeoutBox.Text));
                    Array.Resize<byte>(ref data, 2);
                    BuildLanCommand(Command.PARAM_SET, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, data).CopyTo(ConfigFile.receiveTimeout);
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1764)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Copies receivedData's LAN values into the enabled controls. The save-DHCP list is
        /// matched by key, and the timeouts are shown as decoded text.
        /// </summary>
        private void ShowLanSettings()
        {
            try
            {
                if (!IsConnectionAvailable(1))
                {
                    return;
                }
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    foreach (object obj in SaveDhcpComboBox.Items)
                    {
                        KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                        if (item.Key.ToString() == receivedData.saveDHCPInfo)
                        {
                            SaveDhcpComboBox.SelectedIndex = SaveDhcpComboBox.FindStringExact(item.Value);
                        }
                    }
                }
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    // The text is the five-digit, zero-padded form ApplyFileData produces, such as
                    // "00300".
                    DhcpTimeoutBox.Text = receivedData.DHCPTimeout;
                }
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    ReceiveTimeoutBox.Text = receivedData.receiveTimeout;
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1808)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Queues get requests for the enabled LAN settings. Like RequestBluetoothSettings, it
        /// returns true when LAN isn't available and false only after a caught exception.
        /// </summary>
        private bool RequestLanSettings()
        {
            try
            {
                if (!IsConnectionAvailable(1))
                {
                    return true;
                }
                byte[] empty = new byte[0];
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    QueueCommandFrame(BuildLanCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_SAVEDHCP, empty).ToArray(), CommandTarget.LanSaveDhcpInfo);
                }
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    QueueCommandFrame(BuildLanCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_DHCPTIMEOUT, empty).ToArray(), CommandTarget.LanDhcpTimeout);
                }
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    QueueCommandFrame(BuildLanCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, empty).ToArray(), CommandTarget.LanReceiveTimeout);
                }
                return true;
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1852)");
                ShowMessage(message, MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Sets the USB serial-number radios from receivedData, plus the text box when the mode is
        /// input, and shows the two serial-number labels.
        /// </summary>
        private void ShowUsbSettings()
        {
            try
            {
                if (!IsConnectionAvailable(2))
                {
                    return;
                }
                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    // A position that matches none of the four cases leaves every radio as it was.
                    switch (receivedData.usb_radioButtonPos)
                    {
                        case (int)BaseInfo.iSerialSettingType.CURRENT:
                            CurrentRadio.Checked = true;
                            break;
                        case (int)BaseInfo.iSerialSettingType.PRN_SERIAL:
                            PrinterSerialRadio.Checked = true;
                            break;
                        case (int)BaseInfo.iSerialSettingType.INPUT:
                            InputRadio.Checked = true;
                            SerialNumberBox.Text = receivedData.inputiSerialNumber;
                            break;
                        case (int)BaseInfo.iSerialSettingType.CLEAR:
                            ClearRadio.Checked = true;
                            break;
                    }
                    // Both labels are overwritten whenever the serial-number item is enabled, even
                    // when the received strings are empty.
                    CurrentSerialNumberLabel.Text = receivedData.currentiSerialNumber;
                    PrinterSerialNumberLabel.Text = receivedData.printerSerialNumber;
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1896)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Copies receivedData's serial-port values into the lists through SelectItemByKey. The
        /// items beyond baud rate and parity are shown only when enabled.
        /// </summary>
        private void ShowSerialSettings()
        {
            try
            {
                if (!IsConnectionAvailable(3))
                {
                    return;
                }
                // Baud rate and parity are shown whenever they have items, as BindSerialLists
                // binds them.
                if (DeviceInfo.serialInfo.baudRate.itemEnabled || DeviceInfo.serialInfo.baudRate.items.Count != 0)
                {
                    SelectItemByKey(BaudRateComboBox, receivedData.baudrate);
                }
                if (DeviceInfo.serialInfo.parity.itemEnabled || DeviceInfo.serialInfo.parity.items.Count != 0)
                {
                    SelectItemByKey(ParityComboBox, receivedData.parity);
                }
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    SelectItemByKey(BusyConditionsComboBox, receivedData.busyConditions);
                }
                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    SelectItemByKey(FlowControlComboBox, receivedData.flowControl);
                }
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    SelectItemByKey(PrinterBusyComboBox, receivedData.printerBusy);
                }
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    SelectItemByKey(HostBusyComboBox, receivedData.hostBusy);
                }
                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    SelectItemByKey(BreakComboBox, receivedData.Break);
                }
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    SelectItemByKey(BusyThresholdComboBox, receivedData.busyThreshold);
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1940)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Selects the item whose key, as decimal text, is the given value, as ShowLanSettings
        /// does. No match leaves the selection alone.
        /// </summary>
        private void SelectItemByKey(ComboBox comboBox, string key)
        {
            foreach (object obj in comboBox.Items)
            {
                KeyValuePair<int, string> item = (KeyValuePair<int, string>)obj;
                if (item.Key.ToString() == key)
                {
                    comboBox.SelectedIndex = comboBox.FindStringExact(item.Value);
                }
            }
        }
        /// <summary>
        /// Writes the USB serial-number choice into ConfigFile.iSerialNumber. This happens only
        /// when USB applies and the serial-number item is enabled.
        /// </summary>
        private void ApplyUsbFormToFileData()
        {
            try
            {
                if (!IsConnectionAvailable(2) || !DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    return;
                }
                // The inverse of ApplyFileData's decoding. Current keeps the zeros already in the
                // field; clear is the input command with no text.
                List<byte> command = new List<byte>(Command.ISERIAL_NUM);
                if (PrinterSerialRadio.Checked)
                {
                    command.Add((byte)Command.PARAM_ISERIAL_SET_PRNSERIAL);
                }
                else if (InputRadio.Checked || ClearRadio.Checked)
                {
                    command.Add((byte)Command.PARAM_ISERIAL_SET_INPUTDATA);
                    if (InputRadio.Checked)
                    {
                        command.AddRange(Encoding.ASCII.GetBytes(SerialNumberBox.Text));
                    }
                }
                else
                {
                    return;
                }
                // CopyTo throws when the command is longer than the field, for example with a long
                // input text, and the catch shows error 1984. A shorter command leaves the field's
                // later bytes as they were.
                command.CopyTo(ConfigFile.iSerialNumber);
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(1984)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Writes the serial-port lists into ConfigFile, using the same conditions
        /// ShowSerialSettings uses. Any throw from ExportSerialItem ends here with error 2028 and
        /// skips the lists after it.
        /// </summary>
        private void ApplySerialFormToFileData()
        {
            try
            {
                if (!IsConnectionAvailable(3))
                {
                    return;
                }
                if (DeviceInfo.serialInfo.baudRate.itemEnabled || DeviceInfo.serialInfo.baudRate.items.Count != 0)
                {
                    ExportSerialItem(BaudRateComboBox, Command.FW_SETTING_NUM_SC_BAUDRATE, ConfigFile.baudRate);
                }
                if (DeviceInfo.serialInfo.parity.itemEnabled || DeviceInfo.serialInfo.parity.items.Count != 0)
                {
                    ExportSerialItem(ParityComboBox, Command.FW_SETTING_NUM_SC_PARITY, ConfigFile.parity);
                }
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    ExportSerialItem(BusyConditionsComboBox, Command.FW_SETTING_NUM_SC_BUSYCONDITIONS, ConfigFile.busyControl);
                }
                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    ExportSerialItem(FlowControlComboBox, Command.FW_SETTING_NUM_SC_FLOWCONTROL, ConfigFile.flowControl);
                }
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    ExportSerialItem(PrinterBusyComboBox, Command.FW_SETTING_NUM_SC_PRINTERBUSY, ConfigFile.printerBusy);
                }
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    ExportSerialItem(HostBusyComboBox, Command.FW_SETTING_NUM_SC_HOSTBUSY, ConfigFile.hostBusy);
                }
                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    ExportSerialItem(BreakComboBox, Command.FW_SETTING_NUM_SC_BREAK, ConfigFile.Break);
                }
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    ExportSerialItem(BusyThresholdComboBox, Command.FW_SETTING_NUM_SC_BUSYTHRESHOLD, ConfigFile.busyThreshold);
                }
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(2028)");
                ShowMessage(message, MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// Writes the selected key of a serial list into its file field as a set command.
        /// </summary>
        private void ExportSerialItem(ComboBox comboBox, int settingNumber, byte[] field)
        {
            // With nothing selected, the unbox throws, and so does a frame too long for the field.
            // Both go up to the caller's catch. The field is ConfigFile's own array, so CopyTo
            // writes into it in place.
            KeyValuePair<int, string> item = (KeyValuePair<int, string>)comboBox.SelectedItem;
            byte[] data = new byte[]
            {
                (byte)item.Key
            };
            BuildSerialCommand(Command.PARAM_SET, settingNumber, data).CopyTo(field);
        }
        /// <summary>
        /// Queues the USB serial-number get request, and the printer serial-number request when its
        /// own flag is enabled. Returns true when USB isn't available and false only after a caught
        /// exception.
        /// </summary>
        private bool RequestUsbSettings()
        {
            try
            {
                if (!IsConnectionAvailable(2))
                {
                    return true;
                }
                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    List<byte> command = new List<byte>(Command.ISERIAL_NUM);
                    command.Add((byte)Command.PARAM_ISERIAL_GET);
                    QueueCommandFrame(command.ToArray(), CommandTarget.CurrentSerialNumber);
                }
                if (DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled)
                {
                    // The printer serial number is fetched with a fixed, prebuilt frame rather
                    // than a built command. It is gated by settingUsePrinterSerialNum, not by the
                    // serial-number item flag.
                    QueueCommandFrame(Command.GET_PRINTER_SERIALNUM, CommandTarget.PrinterSerialNumber);
                }
                return true;
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(2072)");
                ShowMessage(message, MessageBoxButtons.OK);
                return false;
            }
        }
        /// <summary>
        /// Queues get requests for the serial-port settings, using the same conditions as
        /// ShowSerialSettings and ApplySerialFormToFileData. Returns true when serial isn't
        /// available and false only after a caught exception.
        /// </summary>
        private bool RequestSerialSettings()
        {
            try
            {
                if (!IsConnectionAvailable(3))
                {
                    return true;
                }
                byte[] empty = new byte[0];
                if (DeviceInfo.serialInfo.baudRate.itemEnabled || DeviceInfo.serialInfo.baudRate.items.Count != 0)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_BAUDRATE, empty).ToArray(), CommandTarget.SerialBaudrate);
                }
                if (DeviceInfo.serialInfo.parity.itemEnabled || DeviceInfo.serialInfo.parity.items.Count != 0)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_PARITY, empty).ToArray(), CommandTarget.SerialParity);
                }
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_BUSYCONDITIONS, empty).ToArray(), CommandTarget.SerialBusyConditions);
                }
                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_FLOWCONTROL, empty).ToArray(), CommandTarget.SerialFlowControl);
                }
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_PRINTERBUSY, empty).ToArray(), CommandTarget.SerialPrinterBusy);
                }
                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_HOSTBUSY, empty).ToArray(), CommandTarget.SerialHostBusy);
                }
                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_BREAK, empty).ToArray(), CommandTarget.SerialBreak);
                }
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_BUSYTHRESHOLD, empty).ToArray(), CommandTarget.SerialBusyThreshold);
                }
                return true;
            }
            catch
            {
                string message = string.Format(Resources.ERR_MSG_UNKNOWN + "(2116)");
                ShowMessage(message, MessageBoxButtons.OK);
                return false;
            }
        }
    }
}
