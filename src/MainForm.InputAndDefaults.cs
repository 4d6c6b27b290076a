/*
 * Serves MainForm's settings screen: it filters and validates the text typed into the Bluetooth,
 * LAN and USB boxes, tracks whether any box has changed, and fills the controls with default
 * values held in DeviceInfo. It also queues request frames that ask the device for each
 * interface's defaults. Each frame is built by one of the Build*Command helpers and paired with a
 * CommandTarget value. It can also look up a port name in the registry to classify the port. The
 * Request* and Show* methods and DetectPortKind catch their own exceptions, show a message through
 * ShowMessage and return false; an interface whose connection is unavailable is skipped with true.
 * IsModified is the shared change flag: UpdateModifiedFlag can only raise it, and
 * ResetModifiedState lowers it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Security.AccessControl;
using Firmware.Settings;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        #region 設定畫面 - 數字輸入 - Interface Function
        /// <summary>
        /// 設定畫面 - 數值輸入 - 數字及退格鍵 - 製作方法
        /// </summary>
        /// 
        private void OnDigitsOnlyKeyPress(object sender, KeyPressEventArgs e)
        {
            // A key outside '0'..'9' is let through only if it is backspace (character code 8);
            // any other key is marked Handled, which stops the TextBox from inserting it. So "7"
            // and backspace go through, while "a", "-" or a space are dropped.
            if ((e.KeyChar < '0' || e.KeyChar > '9'))   //table 0-9
            {
                if (e.KeyChar != 8) // backspace:8
                {
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region 設定值異動檢查Inerface - InputCheck - OutputValue - Interface Function
        /// <summary>
        /// 設定畫面 - 檢查內部輸入值,正解則輸出"正常值"
        /// </summary>
        /// <param name="checkPinCode"></param>
        private bool ValidateTextBoxes(bool checkPinCode, out TextBox textBox, out string labelName)
        {
            // Checks run in a fixed order: BT name, PIN, DHCP timeout, receive timeout, USB serial
            // number. The first failure wins, and its box and label text go out with false. On
            // success textBox is null and labelName is empty. Sections for unsupported interfaces
            // are skipped entirely.
            if (DeviceInfo.btInfo.IFSupported)    //IF is supported?
            {
                // Each field is checked only when its own itemEnabled flag is set, and only inside
                // its interface's IFSupported gate.
                if (DeviceInfo.btInfo.deviceName.itemEnabled) //參數開關
                {
                    //BT Name
                    if (DeviceNameBox.Text.Length > 0)
                    {
                        // A non-empty name fails when it is shorter than BTDeviceNameChrMin or has
                        // any character outside OKchar_BTName_PIN. An empty name skips both checks
                        // and passes, so a cleared box is not flagged here.
                        if (DeviceNameBox.Text.Length < DeviceInfo.BTDeviceNameChrMin || IsValidInput(0, DeviceNameBox.Text) == false) //最小字數 & 空白
                        {
                            textBox = DeviceNameBox;
                            labelName = DeviceNameLabel.Text;
                            return false;
                        }
                    }
                }

                if (DeviceInfo.btInfo.pinCode.itemEnabled)
                {
                    // The PIN is checked only when checkPinCode is true, so a call with false accepts any
                    // PIN text.
                    if (checkPinCode)   //2015.03.12 因為只有先Custom Setting OK才確認PIN碼
                    {
                        //PIN
                        if (PinCodeBox.Text.Length > 0)
                        {
                            // Same rule as the name but with pinCodeChrMin as the minimum; both
                            // use kind 0, so the PIN and the name share one allowed character set.
                            if (PinCodeBox.Text.Length < DeviceInfo.pinCodeChrMin || IsValidInput(0, PinCodeBox.Text) == false) //最小字數 & 空白
                            {
                                textBox = PinCodeBox;
                                labelName = PinCodeLabel.Text;
                                return false;
                            }
                        }
                    }
                }
            }
            if (DeviceInfo.lanInfo.IFSupported)
            {
                // nTimeValue is reused by both timeout checks; each check overwrites it before
                // comparing.
                int nTimeValue = 0;
                //DHCP Timeout
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    // Kind 1 runs first, so int.Parse below only sees ASCII digits or an empty
                    // string; for example "12a" fails here at its third character and never
                    // reaches the parse.
                    if (IsValidInput(1, DhcpTimeoutBox.Text) == false)
                    {
                        textBox = DhcpTimeoutBox;
                        labelName = DhcpTimeoutLabel.Text;
                        return false;
                    }

                    //20150819 space should be "passed" during custom mode setting
                    if (DhcpTimeoutBox.Text.Length != 0)
                    {
                        nTimeValue = int.Parse(DhcpTimeoutBox.Text);
                        // The range is inclusive at both ends: a value equal to DHCPTimeValMin or
                        // DHCPTimeValMax passes, and one step past either fails.
                        if (nTimeValue < DeviceInfo.DHCPTimeValMin || nTimeValue > DeviceInfo.DHCPTimeValMax)
                        {
                            textBox = DhcpTimeoutBox;
                            labelName = DhcpTimeoutLabel.Text;
                            return false;
                        }
                    }
                }
                //recieve data timeout
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    // Same two-step check as DHCP: digits first, then the inclusive
                    // ReceiveTimeoutValMin..ReceiveTimeoutValMax range for any non-empty text.
                    if (IsValidInput(1, ReceiveTimeoutBox.Text) == false)
                    {
                        textBox = ReceiveTimeoutBox;
                        labelName = ReceiveTimeoutLabel.Text;
                        return false;
                    }

                    //20150819 space should be "passed" during custom mode setting
                    if (ReceiveTimeoutBox.Text.Length != 0)
                    {
                        nTimeValue = int.Parse(ReceiveTimeoutBox.Text);
                        if (nTimeValue < DeviceInfo.ReceiveTimeoutValMin || nTimeValue > DeviceInfo.ReceiveTimeoutValMax)
                        {
                            textBox = ReceiveTimeoutBox;
                            labelName = ReceiveTimeoutLabel.Text;
                            return false;
                        }
                    }

                }
            }


            if (DeviceInfo.usbInfo.IFSupported)
            {
                //iSerial number
                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    // An empty serial number fails only while the input radio is checked; with any
                    // other radio an empty box passes. Non-empty text must use only OKchar_ISERIAL
                    // characters, whichever radio is checked.
                    bool bRadCustIsChk = InputRadio.Checked;
                    if ((bRadCustIsChk && SerialNumberBox.Text.Length == 0) ||
                        IsValidInput(2, SerialNumberBox.Text) == false)
                    {
                        textBox = SerialNumberBox;
                        // This field's caption comes from a resource string, not from a label
                        // control.
                        labelName = Properties.Resources.LABEL_ISERIAL;
                        return false;
                    }
                }
            }
            textBox = null;
            labelName = "";
            return true;
        }

        /// <summary>
        /// Refreshes IsModified from the boxes first and then reports it, so a box edited and then
        /// typed back to its old text still counts as changed until ResetModifiedState runs.
        /// </summary>
        private bool HasUnsavedChanges()
        {
            UpdateModifiedFlag();
            if (IsModified)
            {
                return true;
            }
            else
            {
                //no custom value entered
                return false;
            }
        }

        /// <summary>
        /// 設定畫面 - 檢查內部輸入值,為判斷功能顯示行為"判斷值"
        /// </summary>
        private void UpdateModifiedFlag()
        {
            // This only ever sets IsModified. It stays true until ResetModifiedState clears
            // it, even if the boxes' Modified flags are cleared in between.
            if (DeviceNameBox.Modified || PinCodeBox.Modified || DhcpTimeoutBox.Modified || ReceiveTimeoutBox.Modified ||
               SerialNumberBox.Modified)
            {
                IsModified = true;
            }
        }
        /// <summary>
        /// Clears only the text boxes' flags. IsModified is left alone, so a change already
        /// recorded still counts.
        /// </summary>
        private void ClearModifiedFlags()
        {
            DeviceNameBox.Modified = false;
            PinCodeBox.Modified = false;
            DhcpTimeoutBox.Modified = false;
            ReceiveTimeoutBox.Modified = false;
            SerialNumberBox.Modified = false;
        }
        /// <summary>
        /// Clears both levels of change tracking, so HasUnsavedChanges returns false until some
        /// box's Modified flag is set again.
        /// </summary>
        private void ResetModifiedState()
        {
            ClearModifiedFlags();
            IsModified = false;
        }
        #endregion

        #region 設定值異動檢查Inerface - ChkStrBlank - Interface Function
        /// <summary>
        /// 設定畫面 - 文字輸入 - 黑名單防呆檢查
        /// </summary>
        /// <param name="kind">0:BT NAME/PIN(ASCII)</param>
        private bool IsValidInput(int kind, String text)
        {
            // Each character of text is checked against the rule for kind: 0 uses the BT
            // name/PIN allowed set, 1 allows ASCII digits, 2 uses the serial-number allowed set.
            // An empty string always passes, and an unknown kind accepts anything.
            switch (kind)
            {
                // Each character is taken as a one-character string and looked up in
                // OKchar_BTName_PIN; the first character not found ends the check with false. For
                // example, if a space is not in that set, "AB C" fails at index 2.
                case 0:
                    for (int i = 0; i < text.Length; i++)
                    {
                        String tempStr = text.Substring(i, 1);
                        if (!DeviceInfo.OKchar_BTName_PIN.Contains(tempStr))
                        { return false; }
                    }
                    return true;

                case 1:
                    // Each one-character substring becomes a char, and only '0' through '9' pass,
                    // so a sign, a decimal point or a full-width digit makes the text fail.
                    for (int i = 0; i <= text.Length - 1; i++)
                    {
                        char ch = System.Convert.ToChar(text.Substring(i, 1));
                        if (ch < '0' || ch > '9') { return false; }
                    }
                    return true;

                // Same per-character lookup as kind 0, but against OKchar_ISERIAL.
                case 2:
                    for (int i = 0; i < text.Length; i++)
                    {
                        String tempStr = text.Substring(i, 1);
                        if (!DeviceInfo.OKchar_ISERIAL.Contains(tempStr))
                        { return false; }
                    }
                    return true;

                // Kinds other than 0, 1 and 2 return true without reading text, so even null
                // passes there; the listed kinds read text.Length and throw on null.
                default:
                    return true;
            }
        }
        #endregion

        #region Interface : ShowMessage / MessageBox - Interface Function
        /// <summary>
        /// 設定畫面 - 訊息顯示
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private DialogResult ShowMessage(String content, MessageBoxButtons buttons, MessageBoxIcon icon = MessageBoxIcon.None, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        {
            // The form's own caption is used as the message box title, and the result is the
            // button the user pressed.
            return MessageBox.Show(content, this.Text, buttons,
                icon, defaultButton);
        }
        #endregion

        #region Property Optionality自動偵測 - Interface Function
        /// <summary>
        /// 自動偵測 - 依登錄檔判斷連接埠的種類
        /// </summary>
        /// <returns> </returns>
        /// 

        private bool DetectPortKind(string portName, ref SettingTable.PortKind portKind)
        {
            // Starting at zero lets the finally block tell whether RegOpenKeyEx handed back a
            // handle that needs closing.
            nuint deviceRegHandle = UIntPtr.Zero;
            // portKind is reset up front, so every return path, including the catch, leaves it at
            // a defined value.
            portKind = SettingTable.PortKind.Unknown;

            try
            {
                // The key is opened for value queries only. If RegOpenKeyEx returns nonzero, the
                // scan is skipped and the method falls through to Unknown with true.
                if (RegOpenKeyEx(RegistryKeyHandle, ResourceKeys.Messages.GetString(2256), 0u, RegistryRights.QueryValues, out deviceRegHandle) == 0)
                {
                    uint retCode = 999;

                    // Values are read by index, at most 257 of them. If none matches and the list
                    // has not ended by then, the loop exits and the method returns true with
                    // portKind still Unknown.
                    for (uint index = 0; index < 257; index++)
                    {
                        // Fresh buffers and counters are set up on each pass because RegEnumValue
                        // writes the copied lengths back into the two counters; reusing them would
                        // shrink the sizes passed on the next call.
                        StringBuilder valueName = new StringBuilder(255);
                        uint lengthOfNameCopied = 255;
                        StringBuilder valueData = new StringBuilder(255);
                        uint lengthOfDataCopied = 255;

                        retCode = RegEnumValue(deviceRegHandle, index, valueName, ref lengthOfNameCopied, UIntPtr.Zero, UIntPtr.Zero, valueData, ref lengthOfDataCopied);

                        // Reaching the end of the list without a match leaves the loop and returns
                        // true with Unknown, through the return after the loop.
                        if (retCode == 259)      // Got the end of registry value list
                        {
                            break;
                        }
                        if (retCode == 0)
                        {
                            // Only a value whose data text equals portName exactly (ordinal,
                            // case-sensitive) is inspected; all others are skipped.
                            if (!(valueData.ToString() == portName))
                            {
                                continue;
                            }
                            // The value name is tested against three resource strings in a fixed
                            // order, so a name containing more than one of them is classed by the
                            // first match: Bluetooth, then Serial, then Usb.
                            if (valueName.ToString().Contains(ResourceKeys.Messages.GetString(2318)))
                            {
                                portKind = SettingTable.PortKind.Bluetooth;
                                return true;
                            }
                            if (valueName.ToString().Contains(ResourceKeys.Messages.GetString(2350)))
                            {
                                portKind = SettingTable.PortKind.Serial;
                                return true;
                            }
                            if (valueName.ToString().Contains(ResourceKeys.Messages.GetString(2386)))
                            {
                                portKind = SettingTable.PortKind.Usb;
                                return true;
                            }
                            // A matching port whose name fits none of the three still counts as
                            // found: the method returns true with Unknown.
                            portKind = SettingTable.PortKind.Unknown;
                            return true;
                        }
                        // Any other RegEnumValue result, such as a value too long for the
                        // 255-character buffers, stops the scan with a message and false.
                        string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2412));
                        ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    return true;
                }
                portKind = SettingTable.PortKind.Unknown;
                return true;
            }
            catch
            {
                // Any exception during the scan shows a message and returns false, with portKind
                // left at Unknown.
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2456));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                // The finally block runs on every exit, including the early returns inside the
                // loop, so an opened key is closed each time.
                if (deviceRegHandle != UIntPtr.Zero)
                {
                    RegCloseKey(deviceRegHandle);
                }
            }
        }

        #endregion

        #region Property資訊自動偵測 - Interface Function
        /// <summary>
        /// 自動偵測 - 全部介面欄位,各寫成指令送出
        /// </summary>
        /// <returns> </returns>
        /// 
        private bool RequestAllDefaults()
        {
            // The four interfaces are requested in this order, and the chain stops at the first
            // false. Each helper returns false only from its catch block and returns true for an
            // unavailable interface, so only an exception cuts the chain short. Frames queued by
            // earlier helpers stay queued when a later helper fails.
            if (!RequestBluetoothDefaults())
            {
                return false;
            }
            if (!RequestLanDefaults())
            {
                return false;
            }
            if (!RequestUsbDefaults())
            {
                return false;
            }
            if (!RequestSerialDefaults())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 自動偵測 - SERIAL 全部欄位,寫成指令送出
        /// </summary>
        /// <returns> </returns>
        /// 
        private bool RequestSerialDefaults()
        {
            byte[] empty;
            try
            {
                // 3 is the serial interface here, as 0, 1 and 2 are Bluetooth, LAN and USB in the
                // sibling methods; when it is unavailable, nothing is queued and the chain goes
                // on.
                if (!IsConnectionAvailable(3))  //Serial not support
                {
                    return true;
                }
                // GET_DEFAULT_SWDIP is queued whenever the serial interface is available, before
                // the optional per-field frames.
                QueueCommandFrame(Command.GET_DEFAULT_SWDIP, CommandTarget.SerialDefaults);

                empty = new byte[] { };

                // The baud rate and parity frames use PARAM_GET rather than PARAM_DEFAULT, and
                // each is queued only when its Hwdip flag is enabled; with the empty payload, the
                // length byte is 2.
                if (DeviceInfo.serialInfo.HwdipBaudrate.itemEnabled)
                {
                    //hwdip baudrate
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_BAUDRATE, empty).ToArray(), CommandTarget.SerialBaudrate);
                }
                if (DeviceInfo.serialInfo.HwdipParity.itemEnabled)
                {
                    //hwdip parity
                    QueueCommandFrame(BuildSerialCommand(Command.PARAM_GET, Command.FW_SETTING_NUM_SC_PARITY, empty).ToArray(), CommandTarget.SerialParity);
                }
                return true;

            }
            catch
            {
                // An exception while building or queuing a frame shows a message and returns
                // false, which makes RequestAllDefaults stop before the later interfaces.
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2500));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        private bool RequestUsbDefaults()
        {
            try
            {
                // With USB available, a single prebuilt frame, GET_DEFAULT_ISERIALNUM, is queued
                // and tagged UsbSettingInputDefault.
                if (!IsConnectionAvailable(2)) //USB not support
                {
                    return true;
                }
                QueueCommandFrame(Command.GET_DEFAULT_ISERIALNUM, CommandTarget.UsbSettingInputDefault);
                return true;
            }
            catch
            {
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2544));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// 自動偵測 - LAN SPP 全部欄位,寫成指令送出
        /// </summary>
        /// <returns> </returns>
        /// 
        private bool RequestLanDefaults()
        {
            byte[] empty;
            try
            {
                if (!IsConnectionAvailable(1))  //LAN not support
                {
                    return true;
                }

                // All three LAN frames are PARAM_DEFAULT with no payload, so each is the LAN_INFO
                // prefix followed by 02 00 00 00, the parameter byte and the setting number byte.
                empty = new byte[] { };
                //lan info
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    //save DHCP Info/ disable "set ip default"
                    QueueCommandFrame(BuildLanCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_SAVEDHCP, empty).ToArray(), CommandTarget.LanSaveDhcpInfoDefault);
                }
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    //DHCP Timeout
                    QueueCommandFrame(BuildLanCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_DHCPTIMEOUT, empty).ToArray(), CommandTarget.LanDhcpTimeoutDefault);
                }
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    //set receive timeout
                    QueueCommandFrame(BuildLanCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_WL_RECEIVETIMEOUT, empty).ToArray(), CommandTarget.LanReceiveTimeoutDefault);
                }
                return true;
            }
            catch
            {
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2588));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        /// <summary>
        /// 自動偵測 - BT SPP 全部欄位,寫成指令送出
        /// </summary>
        /// <returns> </returns>
        /// 

        private bool RequestBluetoothDefaults()
        {
            byte[] empty;
            try
            {
                if (!IsConnectionAvailable(0)) //Bluetooth not support
                {
                    return true;
                }
                else
                {
                    // The Bluetooth frames are queued in field order, name first and iOS auto
                    // connection last; each is gated by its own itemEnabled flag except the PIN
                    // request.
                    empty = new byte[] { };
                    //

                    if (DeviceInfo.btInfo.deviceName.itemEnabled)
                    {
                        //BT name 
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_DEVICENAME, empty).ToArray(), CommandTarget.BtDeviceNameDefault);
                    }

                    if (DeviceInfo.btInfo.securityMode.itemEnabled)
                    {
                        //BT security
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_SECURITYMODE, empty).ToArray(), CommandTarget.BtSecurityModeDefault);
                    }
                    if (DeviceInfo.btInfo.associationModel.itemEnabled)
                    {
                        //BT Association
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_ASSOCIATION, empty).ToArray(), CommandTarget.BtAssociationModelDefault);
                    }
                    if (DeviceInfo.btInfo.profileMode.itemEnabled)
                    {
                        //BT Profile
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_PROFILE, empty).ToArray(), CommandTarget.BtProfileModeDefault);
                    }
                    // The PIN default request is gated by deviceName.itemEnabled, not
                    // pinCode.itemEnabled, so it is queued exactly when the name request is.
                    if (DeviceInfo.btInfo.deviceName.itemEnabled)
                    {
                        //2015.03.08  client mode iOS use. when client need read BT server name. 
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_PINCODE, empty).ToArray(), CommandTarget.BtPinCodeDefault);
                    }
                    if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                    {
                        //BT Response //Not in client mode
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_INQUIRYRESPONSE, empty).ToArray(), CommandTarget.BtInquiryResponseDefault);
                    }
                    if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                    {
                        //BT iOS auto connection
                        QueueCommandFrame(BuildBluetoothCommand(Command.PARAM_DEFAULT, Command.FW_SETTING_NUM_BT_IOSAUTO, empty).ToArray(), CommandTarget.BtIosAutoConnectDefault);
                    }
                }
                return true;
            }
            catch
            {
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2632));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        #endregion

        #region Property值設定 - Default Value - Default to screen
        /// <summary>
        /// object option default 讀取, write 到 screeen
        /// </summary>
        /// <returns></returns>
        /// 
        private bool ShowBluetoothDefaults()
        {
            try
            {
                // 0 is the Bluetooth interface, as in RequestBluetoothDefaults; when it is
                // unavailable, the controls are left untouched and the result is true.
                if (!IsConnectionAvailable(0))
                {
                    return true;
                }

                if (DeviceInfo.btInfo.deviceName.itemEnabled)
                {
                    // The name box gets defaultVal as it is, with no length or character check.
                    DeviceNameBox.Text = DeviceInfo.btInfo.deviceName.defaultVal;
                }

                if (DeviceInfo.btInfo.securityMode.itemEnabled)
                {

                    string tmpSecurity = "";
                    // Each option default is an integer key: defaultVal is converted with
                    // Convert.ToInt32, the key is looked up in items to get the display text, and
                    // FindStringExact finds that text in the combo box. If the key is missing, the
                    // combo keeps its selection; if the text is not in the list, FindStringExact
                    // gives -1, and setting SelectedIndex to -1 clears the selection.
                    if (DeviceInfo.btInfo.securityMode.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.securityMode.defaultVal), out tmpSecurity))
                    {
                        SecurityModeComboBox.SelectedIndex = SecurityModeComboBox.FindStringExact(tmpSecurity);
                    }
                }

                if (DeviceInfo.btInfo.associationModel.itemEnabled)
                {

                    string tmpPairing = "";
                    if (DeviceInfo.btInfo.associationModel.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.associationModel.defaultVal), out tmpPairing))
                    {
                        AssociationModelComboBox.SelectedIndex = AssociationModelComboBox.FindStringExact(tmpPairing);
                    }
                }
                if (DeviceInfo.btInfo.profileMode.itemEnabled)
                {

                    string tmpProfile = "";
                    if (DeviceInfo.btInfo.profileMode.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.profileMode.defaultVal), out tmpProfile))
                    {
                        ProfileModeComboBox.SelectedIndex = ProfileModeComboBox.FindStringExact(tmpProfile);
                    }
                }

                // The PIN box is emptied here rather than filled with a default.
                PinCodeBox.Text = "";
                if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
                {

                    string tmpRes = "";
                    if (DeviceInfo.btInfo.inquiryResponse.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.inquiryResponse.defaultVal), out tmpRes))
                    {
                        InquiryResponseComboBox.SelectedIndex = InquiryResponseComboBox.FindStringExact(tmpRes);
                    }
                }
                if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
                {

                    string tmpiOS = "";
                    if (DeviceInfo.btInfo.iOSAutoConnection.items.TryGetValue(Convert.ToInt32(DeviceInfo.btInfo.iOSAutoConnection.defaultVal), out tmpiOS))
                    {
                        IosAutoConnectComboBox.SelectedIndex = IosAutoConnectComboBox.FindStringExact(tmpiOS);
                    }
                }

                return true;
            }
            catch
            {
                // A failure part way through, such as a defaultVal that Convert.ToInt32 cannot
                // parse, leaves the controls already set as they are and reports false.
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2676));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        #endregion

        #region Property值設定 - Default Value - Default to screen
        /// <summary>
        /// object option default 讀取, write 到 screeen
        /// </summary>
        /// <returns></returns>
        private bool ShowLanDefaults()
        {
            try
            {
                if (!IsConnectionAvailable(1))
                {
                    return true;
                }
                if (DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
                {
                    string tmpSaveDHCP = "";
                    // Same lookup as the Bluetooth combos: integer key to display text to combo
                    // index.
                    if (DeviceInfo.lanInfo.saveDHCPinfo.items.TryGetValue(Convert.ToInt32(DeviceInfo.lanInfo.saveDHCPinfo.defaultVal), out tmpSaveDHCP))
                    {
                        SaveDhcpComboBox.SelectedIndex = SaveDhcpComboBox.FindStringExact(tmpSaveDHCP);
                    }
                }
                if (DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
                {
                    // The timeout defaults go straight into the text boxes; their digits and range
                    // are checked only when ValidateTextBoxes runs.
                    DhcpTimeoutBox.Text = DeviceInfo.lanInfo.DHCPTimeout.defaultVal;
                }
                if (DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
                {
                    ReceiveTimeoutBox.Text = DeviceInfo.lanInfo.receiveTimeout.defaultVal;
                }
                return true;
            }
            catch
            {
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2720));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        private bool ShowUsbDefaults()
        {
            try
            {
                // The serial number box is cleared before the availability check, so it ends up
                // empty even when USB is unavailable.
                SerialNumberBox.Text = "";
                if (!IsConnectionAvailable(2))
                {
                    return true;
                }
                if (DeviceInfo.usbInfo.iSerialNumber.itemEnabled)
                {
                    //Current ISerialNumber
                    if (DeviceInfo.usbInfo.settingInput.defaultVal == "")
                    {
                        DeviceInfo.usbInfo.iSerialNumber.defaultVal = (int)BaseInfo.iSerialSettingType.CLEAR;
                    }
                    else
                    {
                        DeviceInfo.usbInfo.iSerialNumber.defaultVal = (int)BaseInfo.iSerialSettingType.INPUT;
                    }
                    // Each case checks its radio button only when that option is enabled;
                    // otherwise goto default checks CurrentRadio. For example, with
                    // settingInput.defaultVal "A1" and settingInput enabled, InputRadio is checked
                    // and the box shows "A1"; with settingInput disabled, CurrentRadio is checked
                    // and the box stays empty.
                    switch (DeviceInfo.usbInfo.iSerialNumber.defaultVal)
                    {
                        case (int)BaseInfo.iSerialSettingType.CURRENT:
                            if (DeviceInfo.usbInfo.settingCurrent.itemEnabled)
                            {
                                CurrentRadio.Checked = true;
                                break;
                            }
                            else
                            {
                                goto default;
                            }
                        case (int)BaseInfo.iSerialSettingType.PRN_SERIAL:
                            if (DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled)
                            {
                                PrinterSerialRadio.Checked = true;
                                break;
                            }
                            else
                            {
                                goto default;
                            }
                        case (int)BaseInfo.iSerialSettingType.INPUT:
                            if (DeviceInfo.usbInfo.settingInput.itemEnabled)
                            {
                                InputRadio.Checked = true;
                                SerialNumberBox.Text = DeviceInfo.usbInfo.settingInput.defaultVal;
                                break;
                            }
                            else
                            {
                                goto default;
                            }
                        case (int)BaseInfo.iSerialSettingType.CLEAR:
                            if (DeviceInfo.usbInfo.settingClear.itemEnabled)
                            {
                                ClearRadio.Checked = true;
                                break;
                            }
                            else
                            {
                                goto default;
                            }
                        default:
                            CurrentRadio.Checked = true;
                            break;
                    }
                }
                return true;
            }
            catch
            {
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2764));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        private bool ShowSerialDefaults()
        {
            try
            {
                if (!IsConnectionAvailable(3))
                {
                    return true;
                }
                // Baud rate is shown when itemEnabled is true or when items is not empty. This
                // lets a disabled item that still has entries show its default.
                if (DeviceInfo.serialInfo.baudRate.itemEnabled ||
                    (!DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count != 0))
                {
                    string tmpBaudRate = "";
                    if (DeviceInfo.serialInfo.baudRate.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.baudRate.defaultVal), out tmpBaudRate))
                    {
                        BaudRateComboBox.SelectedIndex = BaudRateComboBox.FindStringExact(tmpBaudRate);
                    }
                }
                // Parity uses the same rule as baud rate: enabled, or disabled with a non-empty
                // items table.
                if (DeviceInfo.serialInfo.parity.itemEnabled ||
                   (!DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count != 0))
                {
                    string tmpParity = "";
                    if (DeviceInfo.serialInfo.parity.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.parity.defaultVal), out tmpParity))
                    {
                        ParityComboBox.SelectedIndex = ParityComboBox.FindStringExact(tmpParity);
                    }
                }
                // The remaining serial options are shown only when enabled, with the same
                // key-to-text-to-index lookup.
                if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
                {
                    string tmpBusyConditions = "";
                    if (DeviceInfo.serialInfo.busyConditions.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.busyConditions.defaultVal), out tmpBusyConditions))
                    {
                        BusyConditionsComboBox.SelectedIndex = BusyConditionsComboBox.FindStringExact(tmpBusyConditions);
                    }
                }
                if (DeviceInfo.serialInfo.flowControl.itemEnabled)
                {
                    string tmpFlowControl = "";
                    if (DeviceInfo.serialInfo.flowControl.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.flowControl.defaultVal), out tmpFlowControl))
                    {
                        FlowControlComboBox.SelectedIndex = FlowControlComboBox.FindStringExact(tmpFlowControl);
                    }
                }
                if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
                {
                    string tmpSerialPrinterBusy = "";
                    if (DeviceInfo.serialInfo.printerBusy.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.printerBusy.defaultVal), out tmpSerialPrinterBusy))
                    {
                        PrinterBusyComboBox.SelectedIndex = PrinterBusyComboBox.FindStringExact(tmpSerialPrinterBusy);
                    }
                }

                if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
                {
                    string tmpSerialHostBusy = "";
                    if (DeviceInfo.serialInfo.hostBusy.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.hostBusy.defaultVal), out tmpSerialHostBusy))
                    {
                        HostBusyComboBox.SelectedIndex = HostBusyComboBox.FindStringExact(tmpSerialHostBusy);
                    }
                }
                if (DeviceInfo.serialInfo.Break.itemEnabled)
                {
                    string tmpSerialBreak = "";
                    if (DeviceInfo.serialInfo.Break.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.Break.defaultVal), out tmpSerialBreak))
                    {
                        BreakComboBox.SelectedIndex = BreakComboBox.FindStringExact(tmpSerialBreak);
                    }
                }
                if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
                {
                    string tmpSerialThr = "";
                    if (DeviceInfo.serialInfo.busyThreshold.items.TryGetValue(Convert.ToInt32(DeviceInfo.serialInfo.busyThreshold.defaultVal), out tmpSerialThr))
                    {
                        BusyThresholdComboBox.SelectedIndex = BusyThresholdComboBox.FindStringExact(tmpSerialThr);
                    }
                }
                return true;
            }
            catch
            {
                string strMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2808));
                ShowMessage(strMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }
        #endregion
        #region Interface : 設定Window Version - Interface
        /// <summary>
        /// 設定 - 軟體名稱和版本號
        /// </summary>
        private string GetAppTitle()
        {
            try
            {
                // If the assembly has no AssemblyProductAttribute, the cast yields null and
                // reading Product throws, so the catch returns an empty title.
                AssemblyProductAttribute assproduct = (AssemblyProductAttribute)Attribute.GetCustomAttribute(System.Reflection.Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute));
                // AppProductName is set as a side effect before the title is built.
                AppProductName = assproduct.Product;
                System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
                System.Version version = assembly.GetName().Version;
                System.Version verOutput = new System.Version(version.Major, version.Minor, version.Build);
                // The title is the product name, then the resource separator, then the three-part
                // version, in that order.
                return string.Format(assproduct.Product + ResourceKeys.Messages.GetString(2852) + verOutput);
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region Command Interface
        /// <summary>
        /// 加入command header format
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="settingNumber"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<byte> BuildBluetoothCommand(int parameter, int settingNumber, byte[] data)
        {
            // Frame layout is the BLUETOOTH_INFO prefix, a length byte, three zero bytes, parameter,
            // settingNumber, then data. The length byte counts parameter, settingNumber and data but not the zeros.
            // For BuildBluetoothCommand(0xff, 0x23, empty) the bytes after the prefix are 02 00 00
            // 00 FF 23.
            List<byte> commandHead = new List<byte>();

            commandHead.AddRange(Command.BLUETOOTH_INFO);
            // Cast to byte, so a payload over 253 bytes wraps the length. parameter and settingNumber keep
            // only their low 8 bits.
            commandHead.Add((byte)(2 + data.Length));
            commandHead.Add(0x00);
            commandHead.Add(0x00);
            commandHead.Add(0x00);
            commandHead.Add((byte)parameter);
            commandHead.Add((byte)settingNumber);
            commandHead.AddRange(data);
            return commandHead;
        }
        /// <summary>
        /// 加入command header format for lan
        /// </summary>
        private List<byte> BuildLanCommand(int parameter, int settingNumber, byte[] data)
        {
            // Same layout as BuildBluetoothCommand but with the LAN_INFO prefix; callers turn the
            // returned list into an array with ToArray before queuing it.
            List<byte> commandHead = new List<byte>();

            commandHead.AddRange(Command.LAN_INFO);
            commandHead.Add((byte)(2 + data.Length));
            commandHead.Add(0x00);
            commandHead.Add(0x00);
            commandHead.Add(0x00);
            commandHead.Add((byte)parameter);
            commandHead.Add((byte)settingNumber);
            commandHead.AddRange(data);
            return commandHead;
        }
        private List<byte> BuildSerialCommand(int parameter, int settingNumber, byte[] data)
        {
            List<byte> commandHead = new List<byte>();

            // Same layout again with the SERIAL_INFO prefix; the payload is appended as given.
            commandHead.AddRange(Command.SERIAL_INFO);
            commandHead.Add((byte)(2 + data.Length));
            commandHead.Add(0x00);
            commandHead.Add(0x00);
            commandHead.Add(0x00);
            commandHead.Add((byte)parameter);
            commandHead.Add((byte)settingNumber);
            commandHead.AddRange(data);
            return commandHead;
        }
        /// <summary>
        /// Splits num into 4-bit digits, one per byte, filling byteArray from its last element
        /// toward its first, so the most significant digit ends up first. For a 4-byte array and
        /// num 0x1A3 (419), the result is 00 01 0A 03. The caller sizes the array, and a
        /// zero-length array is left as it is.
        /// </summary>
        private void EncodeNibbles(int num, ref byte[] byteArray)
        {
            for (int i = byteArray.Length - 1; i >= 0; i--)
            {
                //extract the last 4 bits as byte value and store in msg[index]
                byteArray[i] = (byte)(num & 0xF);
                // Digits beyond the array's length are dropped: 0x12345 in 4 bytes gives 02 03 04
                // 05. The shift is arithmetic, so a negative num fills the leading bytes with 0F.
                num >>= 4;
            }
        }
        /// <summary>
        /// Reverses EncodeNibbles by weighting each byte as one hex digit, first byte most
        /// significant; an empty array returns 0.
        /// </summary>
        private int DecodeNibbles(byte[] byteArray)
        {
            int result = 0;
            int mask = 0x1;
            //calculate the value of mask
            for (int i = 1; i < byteArray.Length; i++)
            {
                // mask ends up as 16 to the power of (Length minus 1); for 4 bytes that is 0x1000.
                mask <<= 4;
            }
            for (int i = 0; i < byteArray.Length; i++)
            {
                // Bytes are not limited to 4 bits, so a byte above 0F spills into the next digit:
                // 00 01 0A 03 gives 0x100 + 0xA0 + 3 = 419, while 01 20 gives 0x10 + 0x20 = 48.
                result += (byteArray[i] * mask);
                //remove the last 4 bits of mask
                mask >>= 4;
            }
            return result;
        }
        #endregion
    }
}
