/*
 * Drives the printer-configuration workflow of the main form: it lists ports from a native buffer,
 * opens the chosen port, confirms the printer's identity, applies model-specific control, requests
 * each interface's settings, and redraws or exports them. RefreshPortList binds PortComboBox to a
 * dictionary from the raw port entry to a connection kind. OpenSelectedPort reads that selection
 * back into SelectedPortEntry and ConnectionType, which ApplyModelSetting, FillFileHeader and
 * IsConnectionMatched later consult. SessionId is shared state: nonzero means a port is regarded
 * as open, and ClosePort clears it only when the close succeeds. DetectPrinter stores PrinterId
 * and TypeId, and FillFileHeader later converts them into the export header. The port, model and
 * detection steps catch their own exceptions, show a message box and return false rather than
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Firmware.Settings;
using ResourceKeys;

namespace BelreNia
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 機能：ボーレートやビット長などを一旦クリアし、送られてきたDeviceKindのデータsを
        /// 　　　画面にバインドする
        /// </summary>
        /// <returns></returns>
        private void BindSerialLists()
        {
            // When the serial interface is unsupported, no combo box is touched, so each keeps
            // whatever data source it already had.
            if (!DeviceInfo.serialInfo.IFSupported)
            {
                return;
            }

            // コムボックスにバインド。
            if (DeviceInfo.serialInfo.baudRate.itemEnabled
                || !DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count != 0)
            {
                // The baud rate and parity tests reduce to "itemEnabled or a non-empty item list",
                // so these two lists are bound even when disabled as long as items exist. The six
                // lists below are bound only when itemEnabled is true.
                BaudRateComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.baudRate.items, null);
                BaudRateComboBox.DisplayMember = Messages.GetString(706);
                // Selecting index 0 assumes the bound list holds at least one item.
                BaudRateComboBox.SelectedIndex = 0;
            }
            else
            {
                // Clearing the data source empties the box, so values from a previously read
                // device do not remain on screen.
                BaudRateComboBox.DataSource = null;
            }

            if (DeviceInfo.serialInfo.parity.itemEnabled
                || !DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count != 0)
            {
                ParityComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.parity.items, null);
                ParityComboBox.DisplayMember = Messages.GetString(706);
                ParityComboBox.SelectedIndex = 0;
            }
            else
            {
                ParityComboBox.DataSource = null;
            }

            // Busy conditions and the following lists ignore the item count and follow itemEnabled
            // alone.
            if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
            {
                BusyConditionsComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.busyConditions.items, null);
                BusyConditionsComboBox.DisplayMember = Messages.GetString(706);
                BusyConditionsComboBox.SelectedIndex = 0;
            }
            else
            {
                BusyConditionsComboBox.DataSource = null;
            }

            if (DeviceInfo.serialInfo.flowControl.itemEnabled)
            {
                FlowControlComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.flowControl.items, null);
                FlowControlComboBox.DisplayMember = Messages.GetString(706);
                FlowControlComboBox.SelectedIndex = 0;
            }
            else
            {
                FlowControlComboBox.DataSource = null;
            }

            if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
            {
                PrinterBusyComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.printerBusy.items, null);
                PrinterBusyComboBox.DisplayMember = Messages.GetString(706);
                PrinterBusyComboBox.SelectedIndex = 0;
            }
            else
            {
                PrinterBusyComboBox.DataSource = null;
            }

            if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
            {
                HostBusyComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.hostBusy.items, null);
                HostBusyComboBox.DisplayMember = Messages.GetString(706);
                HostBusyComboBox.SelectedIndex = 0;
            }
            else
            {
                HostBusyComboBox.DataSource = null;
            }

            if (DeviceInfo.serialInfo.Break.itemEnabled)
            {
                BreakComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.Break.items, null);
                BreakComboBox.DisplayMember = Messages.GetString(706);
                BreakComboBox.SelectedIndex = 0;
            }
            else
            {
                BreakComboBox.DataSource = null;
            }

            if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
            {
                BusyThresholdComboBox.DataSource = new BindingSource(DeviceInfo.serialInfo.busyThreshold.items, null);
                BusyThresholdComboBox.DisplayMember = Messages.GetString(706);
                BusyThresholdComboBox.SelectedIndex = 0;
            }
            else
            {
                BusyThresholdComboBox.DataSource = null;
            }
        }

        /// <summary>
        /// 機能：GetPortNameListEx API を使用して、ポートリストを取得。
        /// 　　　コンボボックスにバインドして画面に表示させる
        /// </summary>
        /// <returns></returns>
        private bool RefreshPortList()
        {
            // IsPortListReady stays false during the refresh and is set true only on success, so
            // handlers fired by the combo box can tell a refresh is under way; on failure it stays
            // false.
            IsPortListReady = false;

            // 選択されていたアイテムを退避
            string currentPortValue = "";
            // A previous selection exists only once the box has been bound. The cast relies on the
            // items being KeyValuePair<string, int>, as produced by binding the ports dictionary
            // further down.
            if (PortComboBox.DataSource != null)
            {
                KeyValuePair<string, int> selectedItem = (KeyValuePair<string, int>)PortComboBox.SelectedItem;

                // Only the text before the first '(' is kept for matching later. For example,
                // "COM3(x)" gives "COM3".
                string[] parts = selectedItem.Key.Split(new Char[] { '(' });
                currentPortValue = parts[0];
            }

            // 処理前の値を保持しておく。処理の合間に、もう一度描画メソッドが叩かれてしまうので、これは退避しておかなければならない。
            bool defaultsLoaded = DefaultsLoaded;

            int offset;
            string entry;
            string portName;
            string description;
            int kind;
            string[] fields;
            // The returned buffer holds consecutive NUL-terminated UTF-16 strings, with an empty
            // string marking the end. The finally block releases it through FreeArray on every
            // path out of the try, including the early returns.
            IntPtr portList = GetPortNameListEx();

            // 値格納用の変数
            Dictionary<string, int> ports = new Dictionary<string, int>();

            try
            {
                offset = 0;
                entry = "";
                do
                {
                    // DLL.GetPortNameList の取得情報はbyte[]型だが、文字列が返ってきているので、自前で処理する必要がある。
                    IntPtr ptr = new System.IntPtr(portList.ToInt64() + offset * 2);

                    // offset counts UTF-16 characters, so the byte address is the base plus offset
                    // * 2. For example, a first entry "COM1" moves offset to 5, and the next read
                    // starts 10 bytes into the buffer.
                    entry = Marshal.PtrToStringUni(ptr);
                    // Null comes back only for a zero address, which happens when no buffer was
                    // returned. The loop then ends with an empty dictionary, and the no-port
                    // branch follows.
                    if (entry == null)
                    {
                        break;
                    }

                    // 取得文字列長分 + NUL文字を加算(short型なので+1で、次の文字列を取得できる)
                    offset += entry.Length + 1;
                    // The empty string is the list terminator. The offset has already moved past
                    // it, but nothing reads further.
                    if (entry == "")
                    {
                        break;
                    }

                    kind = -1;
                    // Only the second element is used: it is the description text that decides
                    // between USB, serial and other.
                    fields = entry.Split(SplitChars);
                    portName = ExtractPortName(entry);

                    // TCP ports are recognised by the port name prefix, not the description part,
                    // and their kind comes from DetectPortKind; failing that aborts the whole
                    // refresh, and the finally block still frees the list.
                    if (portName.StartsWith(Messages.GetString(720)))
                    {
                        SettingTable.PortKind tcpPortKind = 0;
                        // DetectPortKind fills tcpPortKind through the ref parameter; its bool
                        // result decides whether the refresh continues.
                        if (!DetectPortKind(portName, ref tcpPortKind))
                        {
                            return false;
                        }

                        kind = (int)tcpPortKind;
                    }
                    else if (fields.Length > 1)
                    {
                        description = fields[1];
                        // The description prefixes are tested in order, so text matching both the
                        // USB and the serial prefix is classed as USB.
                        if (description.StartsWith(Messages.GetString(730)))
                        {
                            // USB
                            kind = 2;
                        }
                        else if (description.StartsWith(Messages.GetString(744)))
                        {
                            // シリアル
                            kind = 1;
                        }
                        else
                        {
                            // その他
                            kind = 99;
                        }
                    }
                    else
                    {
                        // その他
                        kind = 99;
                    }

                    // Only kinds listed in TabConnectionTypes reach the combo box, so 99 ("other") ports are
                    // dropped unless TabConnectionTypes holds 99. A duplicate entry would make Add throw
                    // and land in the catch below.
                    if (TabConnectionTypes.Contains(kind))
                    {
                        // The key is the whole entry string, so the description stays part of the
                        // displayed item. The value is the kind that OpenSelectedPort later copies
                        // into ConnectionType.
                        ports.Add(entry, kind);
                    }

                } while (entry != "");

                // Unbinding before the count check means that when no port is found, the box is
                // left empty instead of showing the old list.
                PortComboBox.DataSource = null;

                // DLL.GetPortNameList で取得する情報は事前にわからないので、判定ロジックを書く必要がある。
                if (ports.Count < 1)
                {
                    // With no usable port, every communication control and the read, save and
                    // write buttons are disabled, and false is returned while IsPortListReady
                    // stays false.
                    SetControlsEnabled(false);

                    ReadButton.Enabled = false;
                    SaveButton.Enabled = false;
                    WriteButton.Enabled = false;

                    string msg = string.Format(BelreNia.Properties.Resources.ERR_MSG_NO_PORT);
                    ShowMessage(msg, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else
                {
                    ReadButton.Enabled = true;
                    SaveButton.Enabled = true;
                    WriteButton.Enabled = true;
                }

                // Binding a Dictionary through BindingSource makes each item a
                // KeyValuePair<string, int>, which is what the casts on SelectedItem here and in
                // OpenSelectedPort expect.
                PortComboBox.DataSource = new BindingSource(ports, null);
                PortComboBox.DisplayMember = Messages.GetString(758);
                PortComboBox.ValueMember = Messages.GetString(706);

                // The earlier selection is matched by the text before the first '(', so a port
                // keeps its selection even if its description changes; if it vanished, index 0 is
                // picked and the saved DefaultsLoaded state is cleared.
                int selectIdx = PortComboBox.FindString(currentPortValue);
                // FindString matches items whose text begins with the saved value, ignoring case.
                if (selectIdx < 0)
                {
                    selectIdx = 0;
                    defaultsLoaded = false;
                }
                // Setting SelectedIndex can fire the selection handlers while IsPortListReady is
                // still false, which is why DefaultsLoaded is restored only afterwards.
                PortComboBox.SelectedIndex = selectIdx;
            }
            catch
            {
                // Any exception, including a duplicate key from Add or a failed cast of the old
                // selection, lands here. It disables the controls, returns false, and leaves
                // DefaultsLoaded unrestored and IsPortListReady false.
                SetControlsEnabled(false);

                ReadButton.Enabled = false;
                SaveButton.Enabled = false;
                WriteButton.Enabled = false;

                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(768));
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                FreeArray(portList);
            }

            // Reached only after a non-empty list has been bound and an index selected.
            PortComboBox.Enabled = true;

            // 一応処理した後に、処理前の値をセット
            DefaultsLoaded = defaultsLoaded;
            IsPortListReady = true;
            return true;
        }

        /// <summary>
        /// 機能：ウィジェット類をすべて描画するメソッド
        /// </summary>
        private void CreateUnsupportedLabels()
        {
            // 「I/Fなし」ラベルを作成
            BluetoothUnsupportedLabel = new Label();
            // Each label is centred in its tab using integer halves of the size difference. For
            // example, a tab 400 wide and a label 120 wide give x = 140. The tab's size is read
            // once, here, so later resizing does not re-centre it.
            BluetoothUnsupportedLabel.Text = BelreNia.Properties.Resources.NOT_SUPPORT_IF;
            BluetoothUnsupportedLabel.AutoSize = true;
            Size dispAreaSize = BluetoothTab.Size;
            // PreferredSize reports the size the text needs even though the label has no parent
            // yet.
            Size widgetSize = BluetoothUnsupportedLabel.PreferredSize;
            int x = (dispAreaSize.Width - widgetSize.Width) / 2;
            int y = (dispAreaSize.Height - widgetSize.Height) / 2;
            BluetoothUnsupportedLabel.Location = new Point(x, y);
            BluetoothUnsupportedLabel.TextAlign = ContentAlignment.TopLeft;
            // All four labels start hidden, so nothing shows until another method makes them
            // visible.
            BluetoothUnsupportedLabel.Visible = false;
            BluetoothTab.Controls.Add(BluetoothUnsupportedLabel);

            // 「I/Fなし」ラベルを作成
            LanUnsupportedLabel = new Label();
            LanUnsupportedLabel.Text = BelreNia.Properties.Resources.NOT_SUPPORT_IF;
            LanUnsupportedLabel.AutoSize = true;
            // The same centring variables are reused for the LAN tab, so each tab's own size is
            // read before computing x and y.
            dispAreaSize = LanTab.Size;
            widgetSize = LanUnsupportedLabel.PreferredSize;
            x = (dispAreaSize.Width - widgetSize.Width) / 2;
            y = (dispAreaSize.Height - widgetSize.Height) / 2;
            LanUnsupportedLabel.Location = new Point(x, y);
            LanUnsupportedLabel.TextAlign = ContentAlignment.TopLeft;
            LanUnsupportedLabel.Visible = false;
            LanTab.Controls.Add(LanUnsupportedLabel);

            // 「I/Fなし」ラベルを作成
            UsbUnsupportedLabel = new Label();
            UsbUnsupportedLabel.Text = BelreNia.Properties.Resources.NOT_SUPPORT_IF;
            UsbUnsupportedLabel.AutoSize = true;
            dispAreaSize = UsbTab.Size;
            widgetSize = UsbUnsupportedLabel.PreferredSize;
            x = (dispAreaSize.Width - widgetSize.Width) / 2;
            y = (dispAreaSize.Height - widgetSize.Height) / 2;
            UsbUnsupportedLabel.Location = new Point(x, y);
            UsbUnsupportedLabel.TextAlign = ContentAlignment.TopLeft;
            UsbUnsupportedLabel.Visible = false;
            UsbTab.Controls.Add(UsbUnsupportedLabel);

            // 「I/Fなし」ラベルを作成
            SerialUnsupportedLabel = new Label();
            SerialUnsupportedLabel.Text = BelreNia.Properties.Resources.NOT_SUPPORT_IF;
            SerialUnsupportedLabel.AutoSize = true;
            dispAreaSize = SerialTab.Size;
            widgetSize = SerialUnsupportedLabel.PreferredSize;
            x = (dispAreaSize.Width - widgetSize.Width) / 2;
            y = (dispAreaSize.Height - widgetSize.Height) / 2;
            SerialUnsupportedLabel.Location = new Point(x, y);
            SerialUnsupportedLabel.TextAlign = ContentAlignment.TopLeft;
            SerialUnsupportedLabel.Visible = false;
            SerialTab.Controls.Add(SerialUnsupportedLabel);
        }

        /// <summary>
        /// 機能：接続種別に応じて API ApiControlFeature() を実行する。
        /// 　　　結果は Bool 型の戻り値に調整している。
        /// </summary>
        /// <returns></returns>
        private bool ApplyModelSetting()
        {
            int rtn;
            string message;
            string errMessage;
            try
            {
                rtn = -1;
                // Only connection kind 3 issues the ApiControlFeature call. Every other kind
                // returns true without contacting the device.
                if (ConnectionType == 3)
                {
                    rtn = ApiControlFeature(128, 0, 0);
                    if (rtn != 0)
                    {
                        // A return of -100 gets the model-ID message; any other nonzero code gets
                        // the port-setting message. Both paths pass rtn to string.Format and
                        // return false.
                        if (rtn == -100)
                        {
                            string msgDetail = BelreNia.Properties.Resources.ERR_MSG_MODELID;
                            message = string.Format(msgDetail + Messages.GetString(812), rtn);
                            ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }
                        else
                        {
                            message = string.Format(BelreNia.Properties.Resources.ERR_MSG_PORT_SET_FAILED + Messages.GetString(812), rtn);
                            ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        }

                        return false;
                    }
                }

                return true;
            }
            catch (System.Exception)
            {
                // An exception from ApiControlFeature is reported without an error icon and turns
                // into false.
                errMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(856));
                ShowMessage(errMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// 機能：ApiOpen を実行。ポートオープンと、必要なものを格納する
        /// </summary>
        /// <returns></returns>
        private bool OpenSelectedPort()
        {
            int rtn = 0;
            string message;

            try
            {
                // An existing session is closed first. SessionId is then forced to 0 even if
                // ApiClose failed, so that session is dropped rather than retried.
                if (SessionId != 0)
                {
                    ClosePort();
                    SessionId = 0;
                }

                // 選択された接続方法を検知し、保持しておく
                SelectedPortEntry = (KeyValuePair<string, int>)PortComboBox.SelectedItem;
                // ConnectionType and SelectedPortEntry are updated before ApiOpen runs, so they
                // reflect the new selection even when the open fails.
                string portName = ExtractPortName(SelectedPortEntry.Key);
                ConnectionType = SelectedPortEntry.Value;
                rtn = ApiOpen(portName);
                if (rtn != 0)
                {
                    message = string.Format(BelreNia.Properties.Resources.ERR_MSG_OPENPRINTER + Messages.GetString(812), rtn);
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    // Because SessionId was zeroed above, this close does anything only if
                    // SessionId became nonzero during ApiOpen.
                    ClosePort();
                    return false;
                }

                return true;
            }
            catch
            {
                // Reached, for example, when nothing is selected: unboxing a null SelectedItem to
                // the KeyValuePair struct throws.
                message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(900));
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// 機能：ApiClose を実行する。ポートクローズ
        /// </summary>
        private void ClosePort()
        {
            try
            {
                int rtn = 0;
                // SessionId is cleared only when ApiClose returns 0, so a failed close leaves
                // the port marked open and a later close will retry.
                if (SessionId != 0)
                {
                    // Called with SessionId of 0, the method does nothing at all.
                    rtn = ApiClose();
                    if (rtn == 0)
                    {
                        SessionId = 0;
                    }
                }
            }
            catch
            {
                // If ApiClose throws, SessionId keeps its value, so the port still counts as open.
                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(944));
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 機能：ポートオープン後、GET_PRINTER_ID を実行し、プリンタが認識できる状態になっているかを確認する。
        /// </summary>
        /// <returns></returns>
        private bool DetectPrinter()
        {
            string message;
            string resultPrinterId;
            string resultTypeId;
            string errMessage;
            int rtn;
            try
            {
                message = "";
                resultPrinterId = "";
                resultTypeId = "";
                // With retries = 1 the loop runs at most twice. Only a first-pass failure with a
                // code other than -110 leads to a reset and a second attempt.
                int retries = 1;
                for (int i = 0; i <= retries; ++i)
                {
                    // The same Command array is patched between the two queue calls. The frames
                    // differ only if QueueCommandFrame takes the bytes at the time of the call.
                    // Index 2 is left at 2 afterwards.
                    Command.GET_PRINTER_ID[2] = 1;
                    QueueCommandFrame(Command.GET_PRINTER_ID, CommandTarget.PrinterId);
                    Command.GET_PRINTER_ID[2] = 2;
                    QueueCommandFrame(Command.GET_PRINTER_ID, CommandTarget.TypeId);

                    // SendCommandEx sends the queued frames and reports its code through rtn.
                    // Success breaks out of the loop to parse the replies.
                    if (SendCommandEx(out rtn))
                    {
                        break;
                    }
                    else if (rtn == -110)
                    {
                        // -110 is treated as no response: it ends detection at once, with no reset
                        // attempt.
                        message = string.Format(Messages.GetString(988), BelreNia.Properties.Resources.ERR_MSG_NORESPONSE, BelreNia.Properties.Resources.ERR_MSG_OFFLINE, rtn);
                        ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    else if (i == 0)
                    {
                        // The first failure with any other code triggers ApiReset. A reset also
                        // answering -110 is reported the same way as above.
                        rtn = ApiReset();
                        if (rtn == -110)
                        {
                            message = string.Format(Messages.GetString(988), BelreNia.Properties.Resources.ERR_MSG_NORESPONSE, BelreNia.Properties.Resources.ERR_MSG_OFFLINE, rtn);
                            ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                        else if (rtn == 0)
                        {
                            // The next pass queues both frames again and resends them once
                            // WaitForIdle(30000) returns true.
                            if (WaitForIdle(30000))
                            {
                                //送信リトライ
                                continue;
                            }
                            else
                            {
                                message = string.Format(Messages.GetString(1052), BelreNia.Properties.Resources.ERR_MSG_FAILED_SEND, BelreNia.Properties.Resources.ERR_MSG_OFFLINE);
                                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return false;
                            }
                        }
                        else
                        {
                            message = string.Format(Messages.GetString(988), BelreNia.Properties.Resources.ERR_MSG_FAILED_SEND, BelreNia.Properties.Resources.ERR_MSG_OFFLINE, rtn);
                            ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return false;
                        }
                    }
                    else
                    {
                        // A second failed send is final. Together with the break, this means
                        // ParseResponse is reached only after a successful send.
                        message = string.Format(Messages.GetString(988), BelreNia.Properties.Resources.ERR_MSG_FAILED_SEND, BelreNia.Properties.Resources.ERR_MSG_OFFLINE, rtn);
                        ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }

                ParseResponse();
                resultPrinterId = receivedData.printerID;
                // Both IDs must be decimal text for Convert.ToInt32 below. An empty or non-numeric
                // value throws FormatException and ends in the generic catch.
                resultTypeId = receivedData.typeID;

                //PrinterIdとTypeIdがDLLが用意した機種情報と一致しているか確認
                if(!TryLookupModel(Convert.ToInt32(resultPrinterId), Convert.ToInt32(resultTypeId)))
                {
                    // An unrecognised pair leaves PrinterId and TypeId at their previous values.
                    message = string.Format(Messages.GetString(1072), BelreNia.Properties.Resources.ERR_MSG_MODELID, resultPrinterId, resultTypeId);
                    ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }

                //GET_PRINTER_ID正常応答時のみIDを保持
                PrinterId = resultPrinterId;
                TypeId = resultTypeId;

                return true;
            }
            catch
            {
                errMessage = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(1152));
                ShowMessage(errMessage, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);

                return false;
            }
        }

        /// <summary>
        /// 機能：指定した値で WMI を検索し、最初に見つかった項目の値を取得する。
        /// </summary>
        /// <param name="parentPath"></param>
        /// <returns></returns>
        private string QueryWmiValue(string parentPath)
        {
            string result = "";
            string qry = "";
            ManagementObjectSearcher searcher = null;
            ManagementObjectCollection col = null;
            try
            {
                // The query text comes from a Messages format string with parentPath substituted
                // in.
                qry = string.Format(Messages.GetString(1196), parentPath);
                searcher = new ManagementObjectSearcher(qry);
                col = searcher.Get();

                // Only the first result is read. An empty collection leaves result as "".
                foreach (ManagementObject mo in col)
                {
                    result = mo[Messages.GetString(1310)].ToString();
                    break;
                }
            }
            catch
            {
                // Any failure, including a missing property value whose ToString throws, yields
                // "". Callers therefore cannot tell a failure from an empty value.
                result = "";
            }
            finally
            {
                // The collection and the searcher are disposed whether or not the query succeeded.
                if (col != null)
                {
                    col.Dispose();
                }

                if (searcher != null)
                {
                    searcher.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// 機能：設定内容の確認を順に行う
        /// </summary>
        /// <returns></returns>
        private bool RequestAllSettings()
        {
            // Bluetooth, LAN, USB and serial are requested in that order. The first failure stops
            // the chain, so later interfaces are not requested.
            if (!RequestBluetoothSettings())
            {
                return false;
            }

            if (!RequestLanSettings())
            {
                return false;
            }

            if (!RequestUsbSettings())
            {
                return false;
            }

            if (!RequestSerialSettings())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 機能：ファイルインポート後に、画面を再描画するメソッド
        /// </summary>
        /// <param name="source"></param>
        private void RedrawSettings(SettingsSource source)
        {
            // defDeviceNameを見て画面タイトルをセットする
            UpdateTitle(DeviceInfo.defDeviceName);

            // Showing the default PIN keeps the serial number labels, PIN and field limits; values
            // and defaults reset them.
            if (source != SettingsSource.DefaultPinCode)
            {
                // Values and Defaults both clear the serial number labels, the PIN box and the
                // field limits before anything is shown.
                ClearSerialNumberLabels(true);

                PinCodeBox.Text = "";

                InitializeFieldLimits();
            }

            switch (source)
            {
                case SettingsSource.Values:
                    // Values shows what was read or imported for every interface; Defaults shows
                    // each interface's defaults.
                    ShowBluetoothSettings();
                    ShowLanSettings();
                    ShowUsbSettings();
                    ShowSerialSettings();
                    break;

                case SettingsSource.Defaults:
                    ShowBluetoothDefaults();
                    ShowLanDefaults();
                    ShowUsbDefaults();
                    ShowSerialDefaults();
                    break;

                case SettingsSource.DefaultPinCode:
                    if (DeviceInfo.btInfo.pinCode.itemEnabled)
                    {
                        // When the PIN item is disabled, the box keeps its current text, since it
                        // was not cleared for this source.
                        PinCodeBox.Text = DeviceInfo.btInfo.pinCode.defaultVal;
                    }
                    break;

                // An unknown source leaves the communication widgets disabled and skips enabling and
                // tab selection.
                default:
                    // エラー時は画面を空表示としておく。
                    SetControlsEnabled(false);
                    return;
            }

            // Visibility and enabling run only for the three known sources; the default branch
            // returns before this point.
            UpdateInterfaceVisibility();

            SetControlsEnabled(true);

            // The tab follows the connection kind only on imports, so the default PIN does not
            // move the user to another tab.
            if (source != SettingsSource.DefaultPinCode)
            {
                // 選択中の接続種別に対応するタブを選択する
                string tabTitle = "";
                // The connection kind is mapped to a tab title. A kind with no title leaves the
                // current tab selected.
                if (SettingTable.Labels.TryGetValue(ConnectionType, out tabTitle))
                {
                    MainTabs.SelectedIndex = FindTabIndexByTitle(tabTitle);
                }
            }
        }

        /// <summary>
        /// 機能：プリンタ情報の保存開始を担うメソッド
        /// 　　　保存するインスタンスを生成し、SaveConfigFile()を呼び出す。
        /// </summary>
        private void ShowSaveDialog()
        {
            try
            {
                SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                // 出力ファイルは、DocumentInfoのIFにより動的に変わる
                string modelName = DeviceInfo.defDeviceName;
                // The model name is lower-cased and two Messages substrings are removed before it
                // is placed into the file name format.
                modelName = modelName.ToLower();
                modelName = modelName.Replace(Messages.GetString(1336), "");
                modelName = modelName.Replace(Messages.GetString(1342), "");
                string filename = string.Format(Messages.GetString(1348), Messages.GetString(1368), modelName);

                // hasOtherConnection の時はdocumentInfo内にある対応IFの説明を見て、Prefixをを整える。
                if (DeviceInfo.hasOtherConnection)
                {
                    // One interface suffix is appended per entry in availableConnections, in list
                    // order. Otherwise only the saved connection kind contributes a suffix.
                    foreach (int kind in DeviceInfo.availableConnections)
                    {
                        filename += GetInterfaceName(kind);
                    }
                }
                else
                {
                    filename += GetInterfaceName(SavedConnectionType);
                }

                saveFileDialog.FileName = filename;
                saveFileDialog.Filter = Messages.GetString(1384);
                saveFileDialog.OverwritePrompt = true;

                DialogResult result = saveFileDialog.ShowDialog();
                // Repaints the form area under the closed dialog before the save work begins.
                this.Update();
                if (result == DialogResult.OK)
                {
                    // export用のFileStructを生成しなおす
                    ConfigFile = new FileStruct();

                    // export用のデータをセットする
                    FillFileStruct();

                    // パスワードを初期化する
                    Array.Clear(ConfigFile.pinCode, 0, ConfigFile.pinCode.Length);

                    // ConfigFile is rebuilt for every save, so nothing carries over between
                    // exports, and the PIN bytes are zeroed after filling, so the written file
                    // holds no PIN. A cancelled dialog leaves ConfigFile untouched.
                    SaveConfigFile(saveFileDialog.FileName);

                    // 書き出した旨を知らせる
                    ShowFileSavedMessage();
                }
            }
            catch (System.Exception)
            {
                // Covers dialog, fill and write failures alike. The saved-file message is skipped
                // whenever an exception occurs.
                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(1422));
                ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// 機能：エクスポート用の構造体に、各設定値をセットする。
        /// </summary>
        private void FillFileStruct()
        {
            // The header is filled first, then the four interface sections in the same order that
            // RequestAllSettings uses.
            FillFileHeader();
            ApplyBluetoothFormToFileData();
            ApplyLanFormToFileData();
            ApplyUsbFormToFileData();
            ApplySerialFormToFileData();
        }

        /// <summary>
        /// PrinterId and TypeId must be decimal text from 0 to 255. Otherwise Convert.ToByte
        /// throws, and ShowSaveDialog's catch reports the failure.
        /// </summary>
        private void FillFileHeader()
        {
            // 16 and 390 are written as byte values; EncodeNibbles must accept 390, which
            // exceeds a byte, so its parameter type decides how it is stored.
            EncodeNibbles(16, ref ConfigFile.fileVer);
            EncodeNibbles(390, ref ConfigFile.fileSize);
            EncodeNibbles(Convert.ToByte(PrinterId), ref ConfigFile.printerId);
            EncodeNibbles(Convert.ToByte(TypeId), ref ConfigFile.typeId);

            // connectType receives one byte holding the connection kind. CopyTo needs connectType
            // to have at least one element and writes only its first.
            List<byte> ct = new List<byte>() { (byte)ConnectionType };

            ct.CopyTo(ConfigFile.connectType);
        }

        /// <summary>
        /// 機能：現在の設定と選択された接続種別が一致しているかを確認する処理
        /// </summary>
        /// <returns></returns>
        private bool IsConnectionMatched()
        {
            bool result = false;
            // Without device information, no connection counts as matched.
            if (DeviceInfo == null)
            {
                return false;
            }

            // A different model never matches, whatever the connection kind.
            if (ModelKind != SavedModelKind)
            {
                return false;
            }

            // A kind equal to SavedConnectionType always matches; any other kind matches only when it
            // is listed among availableConnections.
            if (ConnectionType != SavedConnectionType)
            {
                // When the kinds differ and hasOtherConnection is false, result stays false.
                if (DeviceInfo.hasOtherConnection)
                {
                    foreach (int kind in DeviceInfo.availableConnections)
                    {
                        if (kind == ConnectionType)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                result = true;
            }

            return result;
        }
    }
}
