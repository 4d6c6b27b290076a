/*
 * Drives the command and reply exchange with the printer over the session given by SessionId.
 * SendCommandEx appends a fixed trailer to the bytes queued in OutgoingBytes and sends them with
 * DirectIOEx. It then polls DirectInput until two consecutive 0x8f bytes arrive, leaving the raw
 * reply in ReadBuffer and ReadLength. ParseResponse splits that buffer into tagged fields and
 * stores each value in receivedData or in the DeviceInfo defaults. SendSettings builds a full
 * settings image from ConfigFile, appends a printer-ID readback, and calls those two methods in
 * that order, while CheckPrinterReady, IsXonXoff and HideTabById gate communication on printer
 * status and port settings and hide the tab for a connection type.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;
using Firmware.Settings;
using BelreNia.TabVisibility;


namespace BelreNia
{
    public partial class MainForm : Form
    {
        // 定数
        const int RS232C_ERR_FAIL_THREAD = 123;

        //------------------------------------------------
        // 通信用　共通処理
        //------------------------------------------------

        /// <summary>
        /// プリンタ通信用　コマンド送受信
        /// </summary>
        /// <param name="errorCode">エラーコード, 成功[0]</param>
        /// <returns>true:応答受信完了</returns>
        private bool SendCommandEx(out int errorCode)
        {
            int dwRet;
            // Receives each polled chunk; 4096 is also the capacity passed to DirectInput on every
            // read.
            byte[] response = new byte[4096];
            uint responseLength = (uint)response.Length;

            // Trailer appended to every outgoing command, after whatever has already been queued
            // in OutgoingBytes.
            byte[] completion = {
				  0x12,
				  0x71,
				  0x0f,
				  0x12,
				  0x71,
				  0x0f
			};
            OutgoingBytes.AddRange(completion);

            // Both buffers are pinned so the native calls get stable addresses; the command pin
            // covers the copy made by ToArray, so later changes to OutgoingBytes do not reach it.
            GCHandle pinnedCommand = GCHandle.Alloc(OutgoingBytes.ToArray(), GCHandleType.Pinned);
            GCHandle pinnedResp = GCHandle.Alloc(response, GCHandleType.Pinned);
            responseLength = 0;
            // This call only sends: the reply pointer is IntPtr.Zero and responseLength starts at
            // 0, so all reply bytes are collected by the DirectInput polling below. Any nonzero
            // return is handed back as errorCode.
            dwRet = DirectIOEx((int)SessionId, (uint)OutgoingBytes.Count, pinnedCommand.AddrOfPinnedObject(), ref responseLength, IntPtr.Zero, SettingTable.TimeoutMs, false, 0);
            pinnedCommand.Free();
            if (dwRet != 0)
            {
                // The reply pin must be released on this early exit as well, since the code after
                // the polling loop that normally frees it is skipped.
                pinnedResp.Free();
                errorCode = dwRet;
                return false;
            }

            // 送信バッファをクリア
            OutgoingBytes.Clear();

            // Accumulates every chunk, so a reply split across several reads is returned as one
            // buffer.
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // Back-off delay before each read; it doubles on every empty read and is not reset
            // when data arrives.
            int sleepMs = 1;
            bool finished = false;
            int markCount = 0;
            do
            {
                System.Threading.Thread.Sleep(sleepMs);
                // DirectInput takes responseLength as the buffer capacity on entry and returns the
                // byte count in it, so it must be reset before each call.
                responseLength = 4096;
                // ポーリングで読み出し
                dwRet = DirectInput((int)SessionId, ref responseLength, pinnedResp.AddrOfPinnedObject(), 0);
                if (dwRet != 0)
                {
                    break;
                }
                // Empty read, so the next wait is longer. Starting from 1 ms the waits run 1, 2,
                // 4, 8, 16, 32, 64; the next doubling gives 128, so after seven empty reads in the
                // whole exchange (127 ms of sleeping) it gives up with RS232C_ERR_FAIL_THREAD.
                if (responseLength == 0)
                {
                    sleepMs *= 2;
                    if (sleepMs > 64)
                    {
                        dwRet = RS232C_ERR_FAIL_THREAD;
                        break;
                    }
                    continue;
                }
                bw.Write(response, 0, (int)responseLength);
                // Scans the new chunk from its last byte backwards, counting consecutive 0x8f
                // bytes; any other byte resets the count, and a count of two marks the end of the
                // reply. markCount is kept across chunks.
                while (responseLength-- != 0)
                {
                    if (response[responseLength] != 0x8f)
                    {
                        markCount = 0;
                        continue;
                    }
                    if (++markCount >= 2)
                    {
                        finished = true;
                        break;
                    }
                }
            } while (!finished);
            pinnedResp.Free();
            // ReadBuffer and ReadLength hold everything received, including the end mark, and are
            // what ParseResponse reads; they are replaced even when polling failed, so they then
            // hold the partial reply.
            ReadBuffer = ms.ToArray();
            ReadLength = (uint)ms.Length;
            ms.Dispose();
            // errorCode is 0 when the end mark was seen; otherwise it is the DirectInput error or
            // RS232C_ERR_FAIL_THREAD.
            errorCode = dwRet;
            return finished;
        }

        /// <summary>
        /// 応答データ解析
        /// </summary>
        /// <returns>true:見つかった/false:見つからない</returns>
        private bool ParseResponse()
        {
            // The result is overwritten by every terminated field, so it reflects only the last
            // one: true when its target is known and, for WrittenPrinterId, its value matches
            // PrinterId.
            bool found = false;
            byte[] data = ReadBuffer;
            uint bufferLen = ReadLength;
            UInt32 i;
            // Pre-check: finds the first byte whose high nibble is 8. If that byte starts a 0x8f
            // 0x8f pair, the reply holds no fields before its end mark and counts as found.
            for (i = 0; i < bufferLen; i++)
            {
                if ((data[i] & 0xf0) == 0x80)
                {
                    if (data[i] == 0x8f && data[i + 1] == 0x8f)
                    {
                        return true;
                    }
                    break;
                }
            }

            // A field header needs three bytes, so shorter replies cannot contain one.
            if (bufferLen < 3)
            {
                return false;
            }

            uint pos = 0;
            int target = -1;
            byte type = 0;
            UInt32 dataStart = 0;
            byte[] payload = { };
            // Header layout: byte 0 has high nibble 8, byte 1 is 0x88 to 0x8f, and byte 2 is the
            // value type 0x02, 0x0e or 0x80; the value then runs to the next 0x00. Any byte with
            // high nibble 8 drops a field still in progress.
            for (pos = 0; pos < bufferLen - 2; pos++)
            {
                if ((data[pos] & 0xf0) == 0x80)
                {
                    target = -1;
                    if ((data[pos + 1] & 0xf8) == 0x88)
                    {
                        if (data[pos + 2] == 0x02 || data[pos + 2] == 0x0e || data[pos + 2] == 0x80)
                        {
                            // Target number is the low nibble of byte 0 plus the low three bits of
                            // byte 1 times 16, giving a range of 0 to 127; for example 0x83 0x89
                            // 0x02 gives 3 + 1 × 16 = 19.
                            target = (data[pos] & 0x0f) + (data[pos + 1] & 0x07) * (16);
                            type = data[pos + 2];
                            // Moves to the first value byte; the loop's own increment then steps
                            // past it, so that byte is never tested as the terminator.
                            pos += 3;
                            dataStart = pos;
                            // For type 0x02 an immediate 0x00 means an empty value; stepping back
                            // lets the next pass see that 0x00 and store an empty payload.
                            if (type == 0x02 && data[pos] == 0x00)
                            {
                                pos--;
                            }
                        }
                        else
                        {
                            // Second header byte matched but the type did not, so that byte is
                            // skipped too.
                            pos++;
                        }
                    }
                }
                else if (target != -1 && data[pos] == 0x00)
                {
                    found = true;
                    // Payload is the bytes between the header and the terminating 0x00, without
                    // the 0x00 itself.
                    Array.Resize(ref payload, (int)(pos - dataStart));
                    Array.Copy(data, dataStart, payload, 0, pos - dataStart);

                    // DecodeReceivedText turns the payload into text according to the header's
                    // type byte.
                    string text = DecodeReceivedText(payload, type);
                    switch ((CommandTarget)target)
                    {
                        case CommandTarget.WrittenPrinterId:
                            // Readback after writing settings: an ID that differs from PrinterId
                            // makes this field count as not found.
                            if (PrinterId != text)
                            {
                                found = false;
                            }
                            break;

                        case CommandTarget.PrinterId:
                            receivedData.printerID = text;
                            break;

                        case CommandTarget.TypeId:
                            receivedData.typeID = text;
                            break;

                        case CommandTarget.BtDeviceName:
                            receivedData.deviceName = text;
                            break;

                        case CommandTarget.BtSecurityMode:
                            receivedData.securityMode = text;
                            break;

                        case CommandTarget.BtInquiryResponse:
                            receivedData.inquiryResponse = text;
                            break;

                        case CommandTarget.BtAssociationModel:
                            receivedData.associationModel = text;
                            break;

                        case CommandTarget.BtIosAutoConnect:
                            receivedData.iOSAutoConnect = text;
                            break;

                        case CommandTarget.BtProfileMode:
                            receivedData.profileMode = text;
                            break;

                        case CommandTarget.BtDeviceNameDefault:
                            // Default values go into DeviceInfo rather than receivedData, and
                            // DefaultsLoaded records that at least one default arrived.
                            DeviceInfo.btInfo.deviceName.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.BtSecurityModeDefault:
                            DeviceInfo.btInfo.securityMode.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.BtInquiryResponseDefault:
                            DeviceInfo.btInfo.inquiryResponse.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.BtAssociationModelDefault:
                            DeviceInfo.btInfo.associationModel.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.BtIosAutoConnectDefault:
                            DeviceInfo.btInfo.iOSAutoConnection.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.BtProfileModeDefault:
                            DeviceInfo.btInfo.profileMode.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.BtPinCodeDefault:
                            DeviceInfo.btInfo.pinCode.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.LanDhcpTimeout:
                            receivedData.DHCPTimeout = text;
                            break;

                        case CommandTarget.LanReceiveTimeout:
                            receivedData.receiveTimeout = text;
                            break;

                        case CommandTarget.LanSaveDhcpInfo:
                            receivedData.saveDHCPInfo = text;
                            break;

                        case CommandTarget.LanDhcpTimeoutDefault:
                            DeviceInfo.lanInfo.DHCPTimeout.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.LanReceiveTimeoutDefault:
                            DeviceInfo.lanInfo.receiveTimeout.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.LanSaveDhcpInfoDefault:
                            DeviceInfo.lanInfo.saveDHCPinfo.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.PrinterSerialNumber:
                            receivedData.printerSerialNumber = text;
                            break;

                        case CommandTarget.CurrentSerialNumber:
                            receivedData.currentiSerialNumber = text;
                            break;

                        case CommandTarget.UsbSettingInputDefault:
                            DeviceInfo.usbInfo.settingInput.defaultVal = text;
                            DefaultsLoaded = true;
                            break;

                        case CommandTarget.SerialBaudrate:
                            {
                                receivedData.baudrate = text;
                                // Convert.ToInt32 throws FormatException on non-numeric text.
                                // Values above 128 mean the rate comes from the DIP switch: the
                                // stored value becomes the key of the BAUDRATE_HWDIP item, and the
                                // label shows the matching HwdipBaudrate text.
                                int resNum = Convert.ToInt32(receivedData.baudrate);
                                if (resNum > 128)
                                {
                                    BaudRateDipSwitchLabel.Visible = true;
                                    foreach (KeyValuePair<int, string> vp in DeviceInfo.serialInfo.baudRate.items)
                                    {
                                        if (vp.Value == BelreNia.Properties.Resources.BAUDRATE_HWDIP)
                                        {
                                            receivedData.baudrate = vp.Key.ToString();
                                        }
                                    }
                                    foreach (KeyValuePair<int, string> vp in DeviceInfo.serialInfo.HwdipBaudrate.items)
                                    {
                                        if (vp.Key == resNum)
                                        {
                                            BaudRateDipSwitchLabel.Text = BelreNia.Properties.Resources.DIP_SWITCH + vp.Value;
                                        }
                                    }
                                }
                                else
                                {
                                    BaudRateDipSwitchLabel.Visible = false;
                                    BaudRateDipSwitchLabel.Text = "";
                                }
                            }
                            break;

                        case CommandTarget.SerialParity:
                            {
                                receivedData.parity = text;
                                // Same scheme as the baud rate, but here the DIP-switch range
                                // starts above 127; the stored key is again that of the item whose
                                // text equals BAUDRATE_HWDIP, and the label shows the matching
                                // HwdipParity text.
                                int resNum = Convert.ToInt32(receivedData.parity);
                                if (resNum > 127)
                                {
                                    ParityDipSwitchLabel.Visible = true;
                                    foreach (KeyValuePair<int, string> vp in DeviceInfo.serialInfo.parity.items)
                                    {
                                        if (vp.Value == BelreNia.Properties.Resources.BAUDRATE_HWDIP)
                                        {
                                            receivedData.parity = vp.Key.ToString();
                                        }
                                    }
                                    foreach (KeyValuePair<int, string> vp in DeviceInfo.serialInfo.HwdipParity.items)
                                    {
                                        if (vp.Key == resNum)
                                        {
                                            ParityDipSwitchLabel.Text = BelreNia.Properties.Resources.DIP_SWITCH + vp.Value;
                                        }
                                    }
                                }
                                else
                                {
                                    ParityDipSwitchLabel.Visible = false;
                                    ParityDipSwitchLabel.Text = "";
                                }
                            }
                            break;

                        case CommandTarget.SerialBusyConditions:
                            receivedData.busyConditions = text;
                            break;

                        case CommandTarget.SerialFlowControl:
                            receivedData.flowControl = text;
                            break;

                        case CommandTarget.SerialPrinterBusy:
                            receivedData.printerBusy = text;
                            break;

                        case CommandTarget.SerialHostBusy:
                            receivedData.hostBusy = text;
                            break;

                        case CommandTarget.SerialBreak:
                            receivedData.Break = text;
                            break;

                        case CommandTarget.SerialBusyThreshold:
                            receivedData.busyThreshold = text;
                            break;

                        case CommandTarget.SerialDefaults:
                            // These defaults come as bit fields in payload bytes 80 to 83, so the
                            // payload must be at least 84 bytes long; each value is a single bit
                            // except the baud rate and parity.
                            DeviceInfo.serialInfo.busyConditions.defaultVal =
                                ((payload[80] & 0X04) >> 2)
                            .ToString();
                            DeviceInfo.serialInfo.busyThreshold.defaultVal =
                                ((payload[80] & 0X08) >> 3)
                            .ToString();
                            DeviceInfo.serialInfo.flowControl.defaultVal =
                                (payload[81] & 0X01)
                            .ToString();
                            DeviceInfo.serialInfo.printerBusy.defaultVal =
                                ((payload[81] & 0X02) >> 1)
                            .ToString();
                            DeviceInfo.serialInfo.hostBusy.defaultVal =
                                ((payload[81] & 0X04) >> 2)
                            .ToString();
                            DeviceInfo.serialInfo.Break.defaultVal =
                                ((payload[81] & 0X08) >> 3)
                            .ToString();
                            // Baud rate default is the low three bits of byte 82: 0x85 gives 5.
                            DeviceInfo.serialInfo.baudRate.defaultVal =
                                (payload[82] & 0X07)
                            .ToString();
                            // Parity spans two bytes: bit 7 of byte 82 is the low bit and bit 0 of
                            // byte 83 the high bit; with 0x85 and 0x01 the value is 1 + 2 = 3.
                            int parityVal = ((payload[82] & 0X80) >> 7)
                                    + ((payload[83] & 0X01) << 1);
                            DeviceInfo.serialInfo.parity.defaultVal =
                                parityVal.ToString();
                            DefaultsLoaded = true;
                            break;

                        default:
                            // unknown data.
                            found = false;
                            break;
                    }
                    // Clears the target, so bytes after this terminator are ignored until the next
                    // header.
                    target = -1;
                }
            }
            return found;

        }

        /// <summary>
        /// ステータス確認
        /// </summary>
        /// <returns>状態</returns>
        private bool CheckPrinterReady()
        {
            // With connection type 3 and the selected port's default configuration set for
            // XON/XOFF, the status poll is skipped and the printer is taken as ready.
            if (ConnectionType == 3 && IsXonXoff())
            {
                return true;
            }
            int ret = -1;
            // Up to five status reads. A status of exactly 0x80000000 is retried after 300 ms, so
            // at most 1.2 s is spent waiting before the fifth such read reports offline and closes
            // the port.
            for (int TIMEOUT = 0; TIMEOUT < 5; TIMEOUT++)
            {
                // A nonzero return from ApiGetStatus is a failure that ends the check at once with
                // the port closed; otherwise PrinterStatus is examined.
                ret = ApiGetStatus();
                if (ret != 0)
                {
                    string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_FAILED_GET_PRINTER_STATUS + BelreNia.Properties.Resources.ERR_MSG_CODE_MSG, ret);
                    ShowMessage(
                        message,
                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    ClosePort();
                    return false;
                }

                if (PrinterStatus == 0x80000000)
                {
                    if (TIMEOUT == 4)
                    {
                        string message2 = string.Format(BelreNia.Properties.Resources.ERR_MSG_OFFLINE + BelreNia.Properties.Resources.ERR_MSG_STATUS_CODE, PrinterStatus.ToString(BelreNia.Properties.Resources.HEX_FORMAT));
                        ShowMessage(
                                message2,
                            MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        ClosePort();
                        return false;
                    }
                    System.Threading.Thread.Sleep(300);
                }
                else
                {
                    // Any other status value counts as ready.
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// プリンタ設定書き込み処理
        /// </summary>
        private bool SendSettings()
        {
            try
            {
                // Concatenates the byte[] value of each public field of ConfigFile, in the order
                // GetFields returns them. A field that is not byte[] throws and lands in the
                // catch.
                System.Type type = typeof(FileStruct);
                System.Reflection.FieldInfo[] fields = type.GetFields();
                var command = new List<byte>();
                foreach (System.Reflection.FieldInfo item in fields)
                {
                    command.AddRange((byte[])item.GetValue(ConfigFile));
                }
                // Sets byte 2 of the GET_PRINTER_ID array itself, not a copy, and appends it. The
                // reply then carries the printer ID that ParseResponse checks against PrinterId
                // under WrittenPrinterId.
                Command.GET_PRINTER_ID[2] = 1;
                command.AddRange(Command.GET_PRINTER_ID);
                QueueCommandFrame(command.ToArray(), CommandTarget.WrittenPrinterId);
                int errorCode = -1;
                if (SendCommandEx(out errorCode))
                {
                    // Modified state is reset only when the reply is complete and its last field
                    // passes ParseResponse.
                    if (ParseResponse())
                    {
                        ResetModifiedState();
                        return true;
                    }
                    else
                    {
                        string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_INVALID_RESPCODE + BelreNia.Properties.Resources.ERR_MSG_CODE_MSG + BelreNia.Properties.Resources.ERR_MSG_OFFLINE);
                        ShowMessage(
                            message,
                            MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                }
                else
                {
                    string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_INVALID_RESPCODE + BelreNia.Properties.Resources.ERR_MSG_CODE_MSG + BelreNia.Properties.Resources.ERR_MSG_OFFLINE);
                    ShowMessage(
                        message,
                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            catch
            {
                // Any exception, including a failed cast while building the command, is reported
                // with a generic message and a false result.
                string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + BelreNia.Properties.Resources.ERR_MSG_STATUS_CODE);
                ShowMessage(
                    message,
                    MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
                return false;
            }
        }

        /// <summary>
        /// タブ切り替え
        /// </summary>
        /// <param name="connectionType">タブID</param>
        private void HideTabById(int connectionType)
        {
            string title;
            int tabIndex = -1;
            // A missing label leaves title null, so no tab matches and tabIndex stays -1.
            SettingTable.Labels.TryGetValue(connectionType, out title);
            for (int n = 0; n < MainTabs.TabPages.Count; n++)
            {
                // Each tab is selected in turn to read its text, which changes the selection; it
                // is left on the matching tab, or on the last one when none matches.
                MainTabs.SelectedIndex = n;
                if (MainTabs.SelectedTab.Text == title)
                {
                    tabIndex = n;
                    break;
                }
            }
            // A new TabPageSwitcher is created on each call and replaces the stored one.
            TabSwitcher = new TabPageSwitcher(MainTabs);
            TabSwitcher.SetTabVisible(tabIndex, false);
        }

        /// <summary>
        /// XON/XOFF格納チェック
        /// </summary>
        /// <returns>true:格納されている</returns>
        public bool IsXonXoff()
        {
            try
            {
                // GetDefaultCommConfig needs the structure size passed in, hence the
                // Marshal.SizeOf value.
                COMMCONFIG cc = new COMMCONFIG();
                uint size = (uint)System.Runtime.InteropServices.Marshal.SizeOf(cc);
                // The cast throws if no port item is selected or the item is of another type, and
                // the catch turns that into false.
                KeyValuePair<string, int> portInfo = (KeyValuePair<string, int>)PortComboBox.SelectedItem;
                string port = ExtractPortName(portInfo.Key);
                // Reads the Windows default configuration for the named port, not the state of an
                // open handle.
                bool ret = GetDefaultCommConfig(port, ref cc, ref size);
                if (!ret)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(1000);
                // XON/XOFF counts as configured only with InX and OutX on, CTS and DSR output flow
                // off, and DTR and RTS both simply enabled.
                if (cc.dcb.DtrControl == DtrControl.Enable
                    && cc.dcb.InX == true
                    && cc.dcb.OutX == true
                    && cc.dcb.OutxCtsFlow == false
                    && cc.dcb.OutxDsrFlow == false
                    && cc.dcb.RtsControl == RtsControl.Enable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components can be null when the designer created no components; base.Dispose must
            // run either way.
            if (disposing && Components != null)
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
