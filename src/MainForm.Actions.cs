/*
 * Runs the configuration window's printer actions: reading the current settings, reading the
 * defaults and applying edited settings. Each action asks for confirmation when needed, then calls
 * ExecuteConnectAction, which opens the selected port, identifies the model, queues request or
 * write frames in OutgoingBytes, sends them, parses the reply and closes the port on every exit
 * path. The Api methods pass the SessionId set by ApiOpen to each printer call and turn any
 * exception into -430. Form state such as DeviceInfo, ConnectionType, ModelKind, DefaultsLoaded
 * and the Saved* snapshot carries results between these steps. Smaller helpers validate inputs,
 * find a control's tab and build display text from resource strings.
 */
using System.Windows.Forms;
using System;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using BelreNia.SerialDevices;
using BelreNia.FullDevices;
using BelreNia.Properties;
using Firmware.Settings;

namespace BelreNia
{
	public partial class MainForm : Form
	{
		private void UpdateInterfaceVisibility()
		{
			// A panel is shown when the model supports that interface and either other connections
			// exist or ConnectionType matches. The ConnectionType values are 0 for Bluetooth, 1
			// for LAN, 2 for UsbPanel with usbInfo and 3 for SerialPanel with serialInfo. The
			// labels in the else branches are only ever made visible here.
			if (DeviceInfo.btInfo.IFSupported && (DeviceInfo.hasOtherConnection || (DeviceInfo.hasOtherConnection == false && ConnectionType == 0)))
			{
				BluetoothPanel.Visible = true;
			}
			else
			{
			    BluetoothPanel.Visible = false;
				BluetoothUnsupportedLabel.Visible = true;
			}
			if (DeviceInfo.lanInfo.IFSupported && (DeviceInfo.hasOtherConnection || (DeviceInfo.hasOtherConnection == false && ConnectionType == 1)))
			{
			    LanPanel.Visible = true;
			}
			else
			{
			    LanPanel.Visible = false;
			    LanUnsupportedLabel.Visible = true;
			}
			if (DeviceInfo.usbInfo.IFSupported && (DeviceInfo.hasOtherConnection || (DeviceInfo.hasOtherConnection == false && ConnectionType == 2)))
			{
				UsbPanel.Visible = true;
			}
			else
			{
			    UsbPanel.Visible = false;
				UsbUnsupportedLabel.Visible = true;
			}
			if (DeviceInfo.serialInfo.IFSupported && (DeviceInfo.hasOtherConnection || (DeviceInfo.hasOtherConnection == false && ConnectionType == 3)))
			{
			    SerialPanel.Visible = true;
			}
			else
			{
			    SerialPanel.Visible = false;
				SerialUnsupportedLabel.Visible = true;
			}
		}
		/// <summary>
		/// Returns the index of the first tab page that contains the text box. If no page holds it,
		/// the result is 0, so callers still select a valid tab.
		/// </summary>
		private int FindTabIndexForTextBox(TextBox textBox)
		{
			for (int i = 0; i < MainTabs.TabCount; i++)
			{
				if (MainTabs.TabPages[i].Contains(textBox))
				{
					return i;
				}
			}
			return 0;
		}
		/// <summary>
		/// Same search as FindTabIndexForTextBox, for a combo box, with the same fallback to tab 0.
		/// </summary>
		private int FindTabIndexForComboBox(ComboBox comboBox)
		{
			for (int i = 0; i < MainTabs.TabCount; i++)
			{
				if (MainTabs.TabPages[i].Contains(comboBox))
				{
					return i;
				}
			}
			return 0;
		}
		/// <summary>
		/// Matches tab text exactly and case-sensitively, and the first match wins. A title that no
		/// tab has gives 0.
		/// </summary>
		private int FindTabIndexByTitle(string title)
		{
			for (int i = 0; i < MainTabs.TabCount; i++)
			{
				if (MainTabs.TabPages[i].Text == title)
				{
					return i;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// Open monitored printer
		/// </summary>
		/// <param name="portName">port name</param>
		/// <returns>returns 0 when successful</returns>
		public int ApiOpen(string portName)
		{
			try
			{
				int result = OpenMonPrinterW(1, portName);
				// A result from 1 to 8 is kept in SessionId, which every later Api call passes
				// on, and is reported as 0. Other results are returned unchanged, and an exception
				// becomes -430.
				if (result > 0 && result <= 8)
				{
					SessionId = (uint)result;
					result = 0;
				}
				return result;
			}
			catch
			{
				return -430;
			}
		}

		/// <summary>
		/// Close monitored printer
		/// </summary>
		/// <returns>returns 0 when successful</returns>
		public int ApiClose()
		{
			try
			{
				// SessionId keeps its value after closing, and later Api calls still pass it.
				int result = CloseMonPrinter((int)SessionId);
				return result;
			}
			catch
			{
				return -430;
			}
		}
		
		/// <summary>
		/// Gets printer status. Don't call it alone. Don't call it in QR Code reading processing.
		/// </summary>
		/// <returns>returns 0 when successful</returns>
		public int ApiGetStatus()
		{
			uint status = 0;
			int ret = 0;
			try
			{
				ret = GetStatus((int)SessionId, ref status);
				// The status word read back is stored in PrinterStatus, while the call's own return
				// code is returned.
				PrinterStatus = status;
				return ret;
			}
			catch
			{
				return -430;
			}
		}
		
		/// <summary>
		/// wait printer status idle by timer out
		/// </summary>
		/// <param name="timeout">time limit. millisecond</param>
		/// <returns>true:status become idle  false:error or timeout</returns>
		public bool WaitForIdle(int timeout)
		{
			uint status = 0;
			Stopwatch sw = new Stopwatch();
			sw.Start();
			try
			{
				// A timeout of 0 or less skips the loop and returns false without polling.
				// Otherwise the status is polled about every 10 ms, so the 30000 used after Apply
				// allows at most about 3000 polls.
				while (sw.ElapsedMilliseconds < timeout)
				{
					GetStatus((int)SessionId, ref status);
					// The wait ends at the first status word other than 0x80000000.
					if (status != 0x80000000)
					{
						return true;
					}
					Thread.Sleep(10);
				}
				return false;
			}
			catch
			{
				// An exception from GetStatus ends the wait with false and does not propagate.
				return false;
			}
			finally
			{
				sw.Stop();
			}
		}
		
		/// <summary>
		/// Passes the feature byte and both arguments with the current SessionId. It returns the
		/// call's own code, or -430 on an exception.
		/// </summary>
		public int ApiControlFeature(byte feature, int arg1, int arg2)
		{
			int ret = 0;
			try
			{
				ret = ControlFeature((int)SessionId, feature, arg1, arg2);
				return ret;
			}
			catch
			{
				return -430;
			}
		}

		/// <summary>
		/// ExecuteConnectAction calls this after a successful Apply and treats any nonzero code as
		/// failure.
		/// </summary>
		public int ApiReset()
		{
			int ret = 0;

			try
			{
				ret = Reset((int)SessionId);
				return ret;
			}
			catch
			{
				return -430;
			}
		}
		
		/// <summary>
		/// Returns the first required combo box with no data source or no selection, along with its
		/// label text for the message. The check order decides which control is reported when
		/// several are empty. On success comboBox is null and labelName is empty.
		/// </summary>
		private bool ValidateComboSelections(out ComboBox comboBox, out string labelName)
		{
			if (DeviceInfo.btInfo.IFSupported)
			{
				if (DeviceInfo.btInfo.securityMode.itemEnabled)
				{
					if (SecurityModeComboBox.DataSource == null || SecurityModeComboBox.SelectedIndex < 0)
					{
						comboBox = SecurityModeComboBox;
						labelName = SecurityModeLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.btInfo.associationModel.itemEnabled)
				{
					if (AssociationModelComboBox.DataSource == null || AssociationModelComboBox.SelectedIndex < 0)
					{
						comboBox = AssociationModelComboBox;
						labelName = AssociationModelLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.btInfo.profileMode.itemEnabled)
				{
					if (ProfileModeComboBox.DataSource == null || ProfileModeComboBox.SelectedIndex < 0)
					{
						comboBox = ProfileModeComboBox;
						labelName = ProfileModeLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.btInfo.inquiryResponse.itemEnabled)
				{
					if (InquiryResponseComboBox.DataSource == null || InquiryResponseComboBox.SelectedIndex < 0)
					{
						comboBox = InquiryResponseComboBox;
						labelName = InquiryResponseLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
				{
					if (IosAutoConnectComboBox.DataSource == null || IosAutoConnectComboBox.SelectedIndex < 0)
					{
						comboBox = IosAutoConnectComboBox;
						labelName = IosAutoConnectLabel.Text;
						return false;
					}
				}
			}
			if (DeviceInfo.lanInfo.IFSupported && DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
			{
				if (SaveDhcpComboBox.DataSource == null || SaveDhcpComboBox.SelectedIndex < 0)
				{
					comboBox = SaveDhcpComboBox;
					labelName = SaveDhcpLabel.Text;
					return false;
				}
			}
			if (DeviceInfo.serialInfo.IFSupported)
			{
				// The condition reduces to itemEnabled or a nonempty item list, so a disabled baud
				// rate list that still has items must also have a selection.
				if (DeviceInfo.serialInfo.baudRate.itemEnabled || !DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count != 0)
				{
					if (BaudRateComboBox.DataSource == null || BaudRateComboBox.SelectedIndex < 0)
					{
						comboBox = BaudRateComboBox;
						labelName = BaudRateLabel.Text;
						return false;
					}
				}
				// Same rule as the baud rate check: parity needs a selection whenever it is
				// enabled or has items.
				if (DeviceInfo.serialInfo.parity.itemEnabled || !DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count != 0)
				{
					if (ParityComboBox.DataSource == null || ParityComboBox.SelectedIndex < 0)
					{
						comboBox = ParityComboBox;
						labelName = ParityLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.serialInfo.busyConditions.itemEnabled)
				{
					if (BusyConditionsComboBox.DataSource == null || BusyConditionsComboBox.SelectedIndex < 0)
					{
						comboBox = BusyConditionsComboBox;
						labelName = BusyConditionsLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.serialInfo.flowControl.itemEnabled)
				{
					if (FlowControlComboBox.DataSource == null || FlowControlComboBox.SelectedIndex < 0)
					{
						comboBox = FlowControlComboBox;
						labelName = FlowControlLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.serialInfo.printerBusy.itemEnabled)
				{
					if (PrinterBusyComboBox.DataSource == null || PrinterBusyComboBox.SelectedIndex < 0)
					{
						comboBox = PrinterBusyComboBox;
						labelName = PrinterBusyLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.serialInfo.hostBusy.itemEnabled)
				{
					if (HostBusyComboBox.DataSource == null || HostBusyComboBox.SelectedIndex < 0)
					{
						comboBox = HostBusyComboBox;
						labelName = HostBusyLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.serialInfo.Break.itemEnabled)
				{
					if (BreakComboBox.DataSource == null || BreakComboBox.SelectedIndex < 0)
					{
						comboBox = BreakComboBox;
						labelName = BreakLabel.Text;
						return false;
					}
				}
				if (DeviceInfo.serialInfo.busyThreshold.itemEnabled)
				{
					if (BusyThresholdComboBox.DataSource == null || BusyThresholdComboBox.SelectedIndex < 0)
					{
						comboBox = BusyThresholdComboBox;
						labelName = BusyThresholdLabel.Text;
						return false;
					}
				}
			}
			comboBox = null;
			labelName = "";
			return true;
		}
		/// <summary>
		/// Checks the text boxes, then the lists. The first control that fails is shown on its
		/// tab, focused and named in a message.
		/// </summary>
		private bool ValidateInputs(bool checkPinCode)
		{
			TextBox textBox;
			ComboBox comboBox;
			string labelName;
			if (!ValidateTextBoxes(checkPinCode, out textBox, out labelName))
			{
				// The tab is selected before Focus because a control on a hidden tab page cannot
				// take focus.
				MainTabs.SelectedIndex = FindTabIndexForTextBox(textBox);
				textBox.Focus();
			}
			else if (!ValidateComboSelections(out comboBox, out labelName))
			{
				MainTabs.SelectedIndex = FindTabIndexForComboBox(comboBox);
				comboBox.Focus();
			}
			else
			{
				return true;
			}
			// Both failure branches reach this call, and the labelName from whichever check failed
			// is the format argument.
			ShowMessage(string.Format(Resources.ERR_MSG_INVALID_INPUT, labelName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return false;
		}
		private void ShowFileSavedMessage()
		{
			ShowMessage(Resources.MSG_FILE_SAVED, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		private void UpdateTitle(string deviceName)
		{
			string suffix = "";
			// With an empty device name, the title is the bare AppTitle.
			if (deviceName != "")
			{
				// The suffix is a resource string followed by the device name.
				suffix = ResourceKeys.Messages.GetString(2868) + deviceName;
			}
			Text = AppTitle + suffix;
		}
		private string GetInterfaceName(int connectionType)
		{
		    // Uses the same 0 to 3 connection codes as UpdateInterfaceVisibility. Any other value
		    // gives an empty name.
		    switch (connectionType)
		    {
                case 0:
                    return ResourceKeys.Messages.GetString(2890);
                case 1:
                    return ResourceKeys.Messages.GetString(2896);
                case 2:
                    return ResourceKeys.Messages.GetString(2902);
                case 3:
                    return ResourceKeys.Messages.GetString(2908);
			    default:
			        return "";
			}
		}
		private string GetAvailableConnectionNames()
		{
			string names = "";
			string name = "";
			if (DeviceInfo.hasOtherConnection)
			{
				int count = 0;
				// Keys with no label are skipped and not counted, so no separator is added for
				// them. For example, keys 0 and 2 with labels A and B give A, the separator
				// string, then B. If only key 2 has a label, the result is just B.
				foreach (int key in DeviceInfo.availableConnections)
				{
					if (SettingTable.Labels.TryGetValue(key, out name))
					{
						if (count > 0)
						{
							names = names + ResourceKeys.Messages.GetString(2914);
						}
						names = names + name;
						count++;
					}
				}
			}
			else if (SettingTable.Labels.TryGetValue(ConnectionType, out name))
			{
			    names = name;
			}
			return names;
		}
		/// <summary>
		/// Returns a new description object on each call. An unlisted kind gives null, which
		/// ExecuteConnectAction reports as an unknown error.
		/// </summary>
		private BaseInfo CreateInfoForModel(SettingTable.ModelKind kind)
		{
			switch (kind)
			{
				case SettingTable.ModelKind.SerialOnly:
					return new SerialOnlyDevice();
				case SettingTable.ModelKind.Mpb30Bluetooth:
					return new Mpb30BluetoothInfo();
				case SettingTable.ModelKind.Mpb30WirelessLan:
					return new Mpb30WirelessLanInfo();
				case SettingTable.ModelKind.FullFeature:
					return new FullFeatureDevice();
				case SettingTable.ModelKind.Mpb30LiteBluetooth:
					return new Mpb30LiteBluetoothInfo();
				case SettingTable.ModelKind.Mpb30LiteWirelessLan:
					return new Mpb30LiteWirelessLanInfo();
				default:
					return null;
			}
		}
		private string ExtractPortName(string entry)
		{
            // Only the text before the first SplitChars separator is kept. An entry with no
            // separator is used whole.
            string[] fields = entry.Split(SplitChars);
            string portName = fields[0];
            // When the name has both resource-defined markers, only its last character is dropped.
            if (portName.StartsWith(ResourceKeys.Messages.GetString(720)) && portName.EndsWith(ResourceKeys.Messages.GetString(2194)))
            {
                portName = portName.Substring(0, portName.Length - 1);
            }
			return portName;
		}
		private bool IsValidPinChar(char c)
		{
			// Allowed characters come from the device's OKchar_BTName_PIN string. Backspace is
			// always accepted, so the user can still delete text in the field.
			if (!DeviceInfo.OKchar_BTName_PIN.Contains(c.ToString()) && c != '\b')
			{
				return false;
			}
			return true;
		}
		private bool TryLookupModel(int printerId, int typeId)
		{
			bool ret = false;
			// The first matching entry wins. The printer and type IDs are compared as strings formatted with
			// the same format text.
			foreach (SettingTable.SettingEntry entry in SettingTable.Entries)
			{
				if (entry.PrinterId == printerId.ToString(ResourceKeys.Messages.GetString(1532)) && entry.TypeId == typeId.ToString(ResourceKeys.Messages.GetString(1532)))
				{
					// ModelKind is left unchanged when no entry matches, and the method then
					// returns false.
					ModelKind = entry.Kind;
					ret = true;
					break;
				}
			}
			return ret;
		}
		private void ClearSerialNumberLabels(bool clear)
		{
			// Passing false does nothing, so both labels keep their text.
			if (clear)
			{
				PrinterSerialNumberLabel.Text = "";
				CurrentSerialNumberLabel.Text = "";
			}
		}
		
		/// <summary>
		/// Converts the byte data obtained from the printer and converts it implicitly to the sending format.
		/// </summary>
		/// <param name="data">byte data</param>
		/// <param name="mode">data type</param>
		/// <returns>The converted printer data</returns>
		private string DecodeReceivedText(byte[] data, byte mode)
		{
			string ret = null;
			// Mode 2 decodes the bytes as text in an encoding named by a resource string. Mode 14
			// runs UnpackNibbles and formats the result with the same format text used by
			// TryLookupModel. Any other mode gives an empty string.
			switch (mode)
			{
			    case 2:
			        ret = Encoding.GetEncoding(ResourceKeys.Messages.GetString(2922)).GetString(data);
					break;
				case 14:
					ret = UnpackNibbles(data).ToString(ResourceKeys.Messages.GetString(1532));
					break;
				default:
					ret = "";
					break;
			}
			// Keeps callers from ever receiving null.
			if (ret == null)
			{
				ret = "";
			}
			return ret;
		}
		private void ReadSettings()
		{
			try
			{
				if (HasUnsavedChanges())
				{
					string message = string.Format(Resources.WARN_MSG_READCONTINUE);
					DialogResult result =
				ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
					if (result == DialogResult.No)
					{
						return;
					}
				}
				Cursor.Current = Cursors.WaitCursor;
				// A new ReceivedData replaces the old one and controls are disabled before
				// connecting, so nothing from the previous read stays in use during the transfer.
				receivedData = new ReceivedData();
				SetControlsEnabled(false);
				if (!ExecuteConnectAction(ConnectAction.Read))
				{
					// On failure the form is reset to an empty state: the title loses its device
					// name and DeviceInfo becomes null.
					receivedData.InitSettings();
					ResetModifiedState();
					SetControlsEnabled(false);
					UpdateTitle("");
					DeviceInfo = null;
					return;
				}
				receivedData.connectType = ConnectionType;
				// Only a type-1 connection queries PrinterAddress from the selected port's name. For
				// other types, PrinterAddress is left as it was.
				if (ConnectionType == 1)
				{
					KeyValuePair<string, int> keyVal = (KeyValuePair<string, int>)PortComboBox.SelectedItem;
					PrinterAddress = QueryWmiValue(ExtractPortName(keyVal.Key));
				}
				// InitSettings and ResetModifiedState run only after RedrawSettings, once the new
				// values are on screen.
				RedrawSettings(SettingsSource.Values);
				receivedData.InitSettings();
				ResetModifiedState();
				Cursor.Current = Cursors.Default;
			}
			catch (Exception)
			{
				string message = string.Format(Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(2944));
				// Any exception ends with the error message and disabled controls. The wait cursor
				// is not reset on this path.
				ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1);
				SetControlsEnabled(false);
			}
		}
		private void ReadDefaults(SettingsSource source)
		{
			try
			{
				// The printer is read only when its defaults are not loaded. When they are, the
				// defaults already read are shown as they are.
				if (!DefaultsLoaded)
				{
					// The first part of the message is always shown. The discard-changes part is
					// added only when there are unsaved edits.
					string message = string.Format(Resources.WARN_MSG_DEFAULTCONTINUE_FROM_PRINTER + ResourceKeys.Messages.GetString(2988) + Resources.ERR_MSG_OFFLINE);
					if (HasUnsavedChanges())
					{
						message += string.Format(ResourceKeys.Messages.GetString(2996) + Resources.WARN_MSG_DISCARD_CHANGE);
					}
					DialogResult result = ShowMessage(message,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button2);
					if (result == DialogResult.No)
					{
						return;
					}
					Cursor.Current = Cursors.WaitCursor;
					receivedData = new ReceivedData();
					SetControlsEnabled(false);
					if (!ExecuteConnectAction(ConnectAction.ReadDefaults))
					{
						receivedData.InitSettings();
						ResetModifiedState();
						SetControlsEnabled(false);
						UpdateTitle("");
						DeviceInfo = null;
						return;
					}
					receivedData.connectType = ConnectionType;
				}
				// This step also runs when the defaults were already loaded. Unlike ReadSettings,
				// a connection type other than 1 clears PrinterAddress.
				if (ConnectionType == 1)
				{
					KeyValuePair<string, int> keyVal = (KeyValuePair<string, int>)PortComboBox.SelectedItem;
					PrinterAddress = QueryWmiValue(ExtractPortName(keyVal.Key));
				}
				else
				{
					PrinterAddress = "";
				}
				// The caller's source decides which values are drawn, while ReadSettings always
				// draws SettingsSource.Values.
				RedrawSettings(source);
				receivedData.InitSettings();
				ResetModifiedState();
				Cursor.Current = Cursors.Default;
			}
			catch (Exception)
			{
				string message = string.Format(Resources.ERR_MSG_UNKNOWN +
				ResourceKeys.Messages.GetString(3002));
				ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None,
				MessageBoxDefaultButton.Button1);
				SetControlsEnabled(false);
			}
		}
		private void ApplySettings()
		{
			try
			{
				string message;
				// Passing true makes ValidateInputs include the PIN code check. Any invalid field
				// has already been reported there.
				if (!ValidateInputs(true))
				{
					return;
				}
				message = Resources.WARN_MSG_APPLYCONTINUE;
				message += Resources.WARN_MSG_APPLYCONTINUE_RESET;
				// Warning text is built from parts: the serial part only when the serial panel is
				// shown, and the USB part only when the USB panel is shown and CurrentRadio is not
				// checked.
				if (SerialPanel.Visible)
				{
					message += Resources.WARN_MSG_APPLYCONTINUE_SERIAL;
				}
				if (UsbPanel.Visible && !CurrentRadio.Checked)
				{
					message += Resources.WARN_MSG_APPLYCONTINUE_ISERIAL;
				}
				DialogResult result = ShowMessage(message, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
				{
					return;
				}
				Cursor.Current = Cursors.WaitCursor;
				if (!ExecuteConnectAction(ConnectAction.Apply))
				{
					// A failed apply resets received data but keeps the modified state, so the
					// user's edits stay marked as unsaved.
					receivedData.InitSettings();
					return;
				}
				// RefreshPortList runs before the success message.
				RefreshPortList();
				ResetModifiedState();
				// After writing, the defaults count as not loaded, so they are read again before
				// further edits.
				DefaultsLoaded = false;
				// The DIP switch labels for baud rate and parity are cleared after writing.
				BaudRateDipSwitchLabel.Text = "";
				ParityDipSwitchLabel.Text = "";
				message = Resources.ERR_MSG_WRITESUCCESS;
				ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				Cursor.Current = Cursors.Default;
			}
			catch (Exception)
			{
				string message = string.Format(Resources.ERR_MSG_UNKNOWN +
				ResourceKeys.Messages.GetString(3046));
				ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				SetControlsEnabled(false);
			}
		}
		
		/// <returns>
		/// true : OK
		/// false: NG
		/// </returns>
		private bool ExecuteConnectAction(ConnectAction action)
		{
			try
			{
				int result = -1;
				// Steps run in a fixed order: open port, apply the model setting, detect the
				// printer, then check the connection. Each returns false at the first failure, and
				// the finally block still closes the port.
				if (!OpenSelectedPort())
				{
					return false;
				}
				if (!ApplyModelSetting())
				{
					return false;
				}
				if (!DetectPrinter())
				{
					// Only Apply rolls the connection fields back. Read and ReadDefaults keep
					// whatever detection left.
					if (action == ConnectAction.Apply)
					{
						ConnectionType = SavedConnectionType;
						PrinterId = SavedPrinterId;
						TypeId = SavedTypeId;
						ModelKind = SavedModelKind;
					}
					return false;
				}
				if (!IsConnectionMatched())
				{
					if (action == ConnectAction.Apply)
					{
						ConnectionType = SavedConnectionType;
						PrinterId = SavedPrinterId;
						TypeId = SavedTypeId;
						ModelKind = SavedModelKind;
						string message = string.Format(Resources.ERR_MSG_CANNOT_APPLY);
						ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand,
							MessageBoxDefaultButton.Button1);
						return false;
					}
					// For Read and ReadDefaults, a mismatch is not fatal. The device description is
					// rebuilt from ModelKind and its defaults count as not loaded.
					DefaultsLoaded = false;
					DeviceInfo = CreateInfoForModel(ModelKind);
					if (DeviceInfo == null)
					{
						string message = string.Format(Resources.ERR_MSG_UNKNOWN +
						ResourceKeys.Messages.GetString(3090));
						ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
						return false;
					}
				}
				// The snapshot is updated only once detection has passed. A later failed Apply
				// therefore rolls back to the values from the last action that got this far.
				SavedTypeId = TypeId;
				SavedPrinterId = PrinterId;
				SavedConnectionType = ConnectionType;
				SavedModelKind = ModelKind;
				switch (action)
				{
				    case ConnectAction.ReadDefaults:
				        RequestAllDefaults();
				        break;
				    case ConnectAction.Read:
				        RequestAllSettings();
				        // Read requests the defaults as well only when they are not loaded.
				        if (!DefaultsLoaded)
				        {
				            RequestAllDefaults();
				        }
				        break;
				    case ConnectAction.Apply:
				        // FillFileStruct fills ConfigFile. Then every public field is read by
				        // reflection and appended to the command, so each field must hold a byte
				        // array or the cast throws into the catch below.
				        ConfigFile = new FileStruct();
				        FillFileStruct();
// Fileメンバ要素を取得
				        Type type = typeof(FileStruct);
				        FieldInfo[] fields = type.GetFields();
				        List<byte> command = new List<byte>();
				        foreach (FieldInfo field in fields)
				        {
				            command.AddRange((byte[])(field.GetValue(ConfigFile)));
				        }
				        // PrinterIDチェックを追加
				        Command.GET_PRINTER_ID[2] = 1;
				        command.AddRange(Command.GET_PRINTER_ID);
				        
				        // The whole payload goes out as one frame whose target is
				        // WrittenPrinterId.
				        QueueCommandFrame(command.ToArray(), CommandTarget.WrittenPrinterId);
				        break;
				    // Reached only for an action value outside the three handled cases.
				    default:
				        string message = string.Format(Resources.ERR_MSG_UNKNOWN +
				        ResourceKeys.Messages.GetString(3134));
				        ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				        return false;
				}
				// The result code from the send is a format argument of the error message.
				if (!SendCommandEx(out result))
				{
					string message = string.Format(Resources.ERR_MSG_INVALID_RESPCODE +
					ResourceKeys.Messages.GetString(2988) + Resources.ERR_MSG_OFFLINE +
					ResourceKeys.Messages.GetString(812), result);
					ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand,
					MessageBoxDefaultButton.Button1);
					return false;
				}
				// A reply that cannot be parsed is reported as a read failure, even for Apply.
				if (!ParseResponse())
				{
					string message = string.Format(Resources.ERR_MSG_FAILED_READ + ResourceKeys.Messages.GetString(2988) + Resources.ERR_MSG_OFFLINE);
					ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					return false;
				}
				if (action == ConnectAction.Apply)
				{
					// Only Apply resets the printer, waits up to 30 seconds for idle and repeats
					// the model setting. Read actions end after parsing.
					result = ApiReset();
					if (result != 0)
					{
						string message = string.Format(Resources.ERR_MSG_RESET_FAILED + ResourceKeys.Messages.GetString(812), result);
						ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand,
						MessageBoxDefaultButton.Button1);
						return false;
					}
					if (!WaitForIdle(30000))
					{
						string message = string.Format(ResourceKeys.Messages.GetString(1052), Resources.ERR_MSG_NORESPONSE, Resources.ERR_MSG_OFFLINE);
						ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
						return false;
					}
					// Resetして再度型番取得を行う
					if (!ApplyModelSetting())
					{
						return false;
					}
				}
				return true;
			}
			catch
			{
				string message = string.Format(Resources.ERR_MSG_UNKNOWN + ResourceKeys.Messages.GetString(3178));
				ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				return false;
			}
			finally
			{
				// Runs on every exit path, including early returns and the catch block.
				ClosePort();
			}
		}
		
		/// <returns>
		/// true : OK
		/// false: NG
		/// </returns>
		private bool QueueCommandFrame(byte[] data, CommandTarget target)
		{
			// Targets above 0x3F are rejected because the header carries only six bits of the
			// target.
			if ((uint)target > 0x3F)
			{
				return false;
			}
			// The header is 0x12 0x71 followed by the low four target bits, then 0x12 0x71
			// followed by the upper two bits OR 0x08. For example, target 0x25 gives third byte
			// 0x05 and sixth byte 0x0A, so the sixth byte always lies between 0x08 and 0x0B.
			byte[] cmdHeader = new byte[] { 0x12, 0x71, (byte)((uint)target & 0x0F), 0x12, 0x71, (byte)(((uint)target >> 4)|0x08) };
			OutgoingBytes.AddRange(cmdHeader);
			// Frames are appended after anything already in OutgoingBytes, so several frames can
			// be queued before one send.
			OutgoingBytes.AddRange(data);
			// QueuedByteCount is set to the total number of bytes buffered so far, including frames
			// queued earlier.
			QueuedByteCount = OutgoingBytes.Count;
			return true;
		}
	}
}
