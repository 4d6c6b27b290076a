/*
 * Implements the main window of a Windows Forms tool that reads, edits and writes a printer's
 * Bluetooth, LAN, USB and serial interface settings through native calls into SiiPosApi.dll, with
 * registry and COM-port queries from advapi32 and kernel32. The constructor names the tabs from
 * SettingTable.Labels, records which label key each tab carries, fills the port list and starts
 * with the setting panels disabled. OnFormLoad then picks a port from the first command-line
 * argument, or the only port listed, and reads its settings. Once DeviceInfo describes the
 * connected model, InitializeFieldLimits sets text lengths, enables or blanks each control per
 * item and binds the drop-down lists. IsModified and DefaultsLoaded track user edits and port
 * changes between these steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Text;
using System.Windows.Forms;
using Firmware.Settings;
using ResourceKeys;
using BelreNia.TabVisibility;

namespace BelreNia
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Win32 registry functions return an error code where 0 means success; RegistryRights
		/// values are the Win32 key access masks, so they can be passed as samDesired.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegOpenKeyEx")]
		internal static extern int RegOpenKeyEx(UIntPtr hKey, string subKey, uint ulOptions, RegistryRights samDesired, out UIntPtr hkResult);

		[DllImport("advapi32.dll", EntryPoint = "RegCloseKey", SetLastError = true)]
		public static extern int RegCloseKey(UIntPtr hKey);

		/// <summary>
		/// Both length arguments are in-out: on entry the capacity of the matching StringBuilder in
		/// characters, on return the count written, so an enumeration loop has to reset them before
		/// each call.
		/// </summary>
		[DllImport("advapi32.dll", EntryPoint = "RegEnumValue", SetLastError = true)]
		private static extern uint RegEnumValue(UIntPtr hKey, uint Index, StringBuilder sValueName, ref uint LenValueName, UIntPtr rezered1, UIntPtr rezered2, StringBuilder sValue, ref uint LenValue);

		/// <summary>
		/// CharSet.Unicode marshals pszName as UTF-16, matching the W export.
		/// </summary>
		[DllImport("SiiPosApi.dll", EntryPoint = "OpenMonPrinterW", CharSet = CharSet.Unicode)]
		public static extern int OpenMonPrinterW(int i_type, string pszName);

		[DllImport("SiiPosApi.dll", EntryPoint = "CloseMonPrinter")]
		public static extern int CloseMonPrinter(int dwSessionId);

		[DllImport("SiiPosApi.dll", EntryPoint = "DirectIOEx")]
		public static extern int DirectIOEx(int dwSessionId, uint cbCmd, IntPtr pCmd, ref uint cbData, IntPtr pData, uint dwTimeout, bool bReadFlag, byte bIncASBData);

		[DllImport("SiiPosApi.dll", EntryPoint = "GetStatus")]
		public static extern int GetStatus(int dwSessionId, ref uint pdwStatus);

		[DllImport("SiiPosApi.dll", EntryPoint = "ControlFeature")]
		public static extern int ControlFeature(int dwSessionId, int feature, int arg1, int arg2);

		[DllImport("SiiPosApi.dll", EntryPoint = "Reset")]
		public static extern int Reset(int dwSessionId);

		/// <summary>
		/// An entry point starting with # imports the export by ordinal, so these three bind to
		/// ordinals 31, 50 and 51 of SiiPosApi.dll whatever names that DLL gives them.
		/// </summary>
		[DllImport("SiiPosApi.dll", EntryPoint = "#31", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern int DirectInput(int nHandle, ref uint pcbReadlen, IntPtr pReadData, byte byFilter);

		[DllImport("SiiPosApi.dll", EntryPoint = "#50", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern IntPtr GetPortNameListEx();

		[DllImport("SiiPosApi.dll", EntryPoint = "#51", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true)]
		public static extern IntPtr FreeArray(IntPtr ptr);

		/// <summary>
		/// [In][Out] copies the COMMCONFIG both ways; lpdwSize is in-out, giving the structure size
		/// on entry and the size needed on return.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint = "GetDefaultCommConfigW", CharSet = CharSet.Unicode, SetLastError = true)]
		public static extern bool GetDefaultCommConfig(string lpszName, [In][Out] ref COMMCONFIG lpCC, ref uint lpdwSize);

		/// <summary>
		/// Host part of the URL that OnWebPageClick opens.
		/// </summary>
		private string PrinterAddress;

		private int ConnectionType;

		private string PrinterId;

		private string TypeId;

		private SettingTable.ModelKind ModelKind;

		private string SavedPrinterId;

		private string SavedTypeId;

		private int SavedConnectionType;

		private SettingTable.ModelKind SavedModelKind;

		private uint SessionId;

		/// <summary>
		/// Set true by OnSettingChanged when a focused control changes, and cleared after
		/// OnFormLoad reads a port's settings.
		/// </summary>
		private bool IsModified;

		/// <summary>
		/// Cleared by OnPortChanged whenever the selected port changes outside a list refresh.
		/// </summary>
		private bool DefaultsLoaded;

		private string AppTitle;

		private string AppProductName;

		private ToolTip HelpToolTip;

		/// <summary>
		/// Label key of each tab, indexed by tab position, rebuilt in the constructor from the tab
		/// captions.
		/// </summary>
		private List<int> TabConnectionTypes;

		private byte[] ReadBuffer;

		private uint ReadLength;

		private uint PrinterStatus;

		/// <summary>
		/// Holds the predefined HKEY_LOCAL_MACHINE handle that RegistryHive.LocalMachine carries;
		/// the unchecked cast keeps its bit pattern when the negative enum value becomes a uint.
		/// </summary>
		private static UIntPtr RegistryKeyHandle = new UIntPtr(unchecked((uint)Microsoft.Win32.RegistryHive.LocalMachine));

		private char[] SplitChars;

		private Label BluetoothUnsupportedLabel;

		private Label LanUnsupportedLabel;

		private Label UsbUnsupportedLabel;

		private Label SerialUnsupportedLabel;

		private ReceivedData receivedData;

		private TabPageSwitcher TabSwitcher;

		private KeyValuePair<string, int> SelectedPortEntry;

		/// <summary>
		/// Describes the connected model's text limits, item flags and allowed characters; read by
		/// InitializeFieldLimits, UpdateInterfaceState, the Bind methods and the serial-number key
		/// filter.
		/// </summary>
		private BaseInfo DeviceInfo;

		private FileStruct ConfigFile;

		/// <summary>
		/// OnPortChanged resets DefaultsLoaded only while this is true, so setting it false keeps
		/// selection changes from counting as a port change.
		/// </summary>
		private bool IsPortListReady;

		private List<byte> OutgoingBytes;

		private int QueuedByteCount;

		private IContainer Components;

		private Button SaveButton;

		private Button OpenButton;

		private Button ReadButton;

		private Button DefaultsButton;

		private Button WriteButton;

		private Button ExitButton;

		private ComboBox PortComboBox;

		private ComboBox SaveDhcpComboBox;

		private Label PrinterPortLabel;

		private Label DhcpTimeoutLabel;

		private Label DhcpTimeoutUnitLabel;

		private Label ReceiveTimeoutLabel;

		private Label ReceiveTimeoutUnitLabel;

		private Label SaveDhcpLabel;

		private RadioButton InputRadio;

		private RadioButton PrinterSerialRadio;

		private TabControl MainTabs;

		private TabPage BluetoothTab;

		private TabPage LanTab;

		private TabPage UsbTab;

		private TextBox SerialNumberBox;

		private TextBox DhcpTimeoutBox;

		private TextBox ReceiveTimeoutBox;

		private ToolStripMenuItem FileMenuItem;

		private ToolStripMenuItem ToolsMenuItem;

		private ToolStripMenuItem HelpMenuItem;

		private ToolStripMenuItem ViewMenuItem;

		private ToolStripMenuItem ExitMenuItem;

		private Label SerialNumberLabel;

		private Label SerialNumberHintLabel;

		private Button WebPageButton;

		private GroupBox UsbGroupBox;

		private RadioButton CurrentRadio;

		private Panel SerialNumberPanel;

		private GroupBox WebPageGroupBox;

		private Label CurrentSerialNumberLabel;

		private Label PrinterSerialNumberLabel;

		private RadioButton ClearRadio;

		private TabPage SerialTab;

		private Label BaudRateLabel;

		private Label BusyConditionsLabel;

		private ComboBox BreakComboBox;

		private ComboBox HostBusyComboBox;

		private ComboBox PrinterBusyComboBox;

		private ComboBox FlowControlComboBox;

		private ComboBox BusyConditionsComboBox;

		private Label ParityLabel;

		private Label BreakLabel;

		private Label HostBusyLabel;

		private Label PrinterBusyLabel;

		private Label FlowControlLabel;

		private ComboBox BaudRateComboBox;

		private ComboBox ParityComboBox;

		private ComboBox SecurityModeComboBox;

		private Label SecurityModeLabel;

		private TextBox PinCodeBox;

		private ComboBox ProfileModeComboBox;

		private Label PinCodeLabel;

		private TextBox DeviceNameBox;

		private Label PinCodeHintLabel;

		private ComboBox IosAutoConnectComboBox;

		private Button DefaultPinButton;

		private Label DeviceNameHintLabel;

		private ComboBox InquiryResponseComboBox;

		private Label IosAutoConnectLabel;

		private Label InquiryResponseLabel;

		private Label ProfileModeLabel;

		private Label DeviceNameLabel;

		private Panel BluetoothPanel;

		private Panel LanPanel;

		private Panel UsbPanel;

		private Panel SerialPanel;

		private Button RefreshButton;

		private ComboBox BusyThresholdComboBox;

		private Label BusyThresholdLabel;

		private ComboBox AssociationModelComboBox;

		private Label AssociationModelLabel;

		private Label BaudRateDipSwitchLabel;

		private Label ParityDipSwitchLabel;

		/// <summary>
		/// Builds the form, names and maps the tabs and fills the port list; any exception shows a
		/// message and ends the process through Environment.Exit rather than escaping the
		/// constructor.
		/// </summary>
		public MainForm()
		{
			PrinterAddress = "";
			PrinterId = "";
			TypeId = "";
			SavedPrinterId = "";
			SavedTypeId = "";
			SavedConnectionType = 99;
			AppTitle = "";
			AppProductName = "";
			HelpToolTip = new ToolTip();
			TabConnectionTypes = new List<int>();
			SplitChars = new char[1] { '\t' };
			// Starts true so OnPortChanged treats selection changes as real port changes.
			IsPortListReady = true;
			OutgoingBytes = new List<byte>();
			try
			{
				InitializeComponent();
				// Each pass selects a tab so SelectedTab points at it, then gives it the next
				// label in the enumeration order of Labels. The loop stops after the last tab, so
				// with 4 tabs and 5 labels the fifth label is unused; with fewer labels than tabs
				// the later tabs keep their designer captions.
				int index = 0;
				foreach (KeyValuePair<int, string> item in SettingTable.Labels)
				{
					MainTabs.SelectedIndex = index;
					MainTabs.SelectedTab.Text = item.Value;
					if (index == MainTabs.TabPages.Count - 1)
					{
						break;
					}
					index++;
				}
				// TabConnectionTypes is rebuilt by matching each tab's caption back to a label key, so its
				// order follows the tabs. If two labels share the same text, one tab adds several
				// keys and the indexes no longer line up with the tabs.
				for (int tabIndex = 0; tabIndex < MainTabs.TabCount; tabIndex++)
				{
					MainTabs.SelectedIndex = tabIndex;
					foreach (KeyValuePair<int, string> item2 in SettingTable.Labels)
					{
						if (item2.Value == MainTabs.SelectedTab.Text)
						{
							TabConnectionTypes.Add(item2.Key);
						}
					}
				}
				AppTitle = GetAppTitle();
				UpdateTitle("");
				CreateUnsupportedLabels();
				// The refresh icon is scaled to leave a 4-pixel margin on each side: a 24x24
				// button gets a 16x16 image.
				if (RefreshButton.Size.Width - 8 > 0 || RefreshButton.Size.Height - 8 > 0)
				{
					Bitmap image = new Bitmap(BelreNia.Properties.Resources.refresh.ToBitmap(), RefreshButton.Size.Width - 8, RefreshButton.Size.Height - 8);
					RefreshButton.Image = image;
				}
				// Native imports are resolved when first called, so a missing SiiPosApi.dll, a
				// missing export or a DLL built for the other processor architecture can surface
				// here as one of the exceptions below; each shows a message and exits with code 0.
				try
				{
					if (!RefreshPortList())
					{
						// A false result returns from the constructor at once, leaving the tooltip
						// delays below unset and SetControlsEnabled(false) not called.
						return;
					}
				}
				catch (DllNotFoundException)
				{
					string message = string.Format(AppProductName + BelreNia.Properties.Resources.ERR_MSG_NOT_INSTALLED + Messages.GetString(442));
					ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					Environment.Exit(0);
				}
				catch (EntryPointNotFoundException)
				{
					string message = string.Format(AppProductName + BelreNia.Properties.Resources.ERR_MSG_NOT_INSTALLED + Messages.GetString(486));
					ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					Environment.Exit(0);
				}
				catch (BadImageFormatException)
				{
					string message = string.Format(AppProductName + BelreNia.Properties.Resources.ERR_MSG_NOT_INSTALLED + Messages.GetString(530));
					ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
					Environment.Exit(0);
				}
				catch (Exception)
				{
					string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(574));
					ShowMessage(message, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
					Environment.Exit(0);
				}
				// Tooltips appear after half a second, reappear after half a second when moving
				// between controls and stay ten seconds; ShowAlways false hides them while the
				// form is inactive.
				HelpToolTip.InitialDelay = 500;
				HelpToolTip.ReshowDelay = 500;
				HelpToolTip.AutoPopDelay = 10000;
				HelpToolTip.ShowAlways = false;
				SetControlsEnabled(false);
			}
			catch (Exception)
			{
				// Catches exceptions from the steps outside the port-list call, such as
				// InitializeComponent, the tab setup or the icon scaling.
				string message = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(618));
				MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Returns to the first tab, since the constructor's tab loops leave the last tab selected,
		/// hides the profile-mode, DHCP-save and DIP-switch controls, and then chooses which port
		/// to read.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
			try
			{
				MainTabs.SelectedIndex = 0;
				ProfileModeLabel.Visible = false;
				ProfileModeComboBox.Visible = false;
				SaveDhcpLabel.Visible = false;
				SaveDhcpComboBox.Visible = false;
				BaudRateDipSwitchLabel.Visible = false;
				BaudRateDipSwitchLabel.Text = "";
				ParityDipSwitchLabel.Visible = false;
				ParityDipSwitchLabel.Text = "";
				// Element 0 is the executable path, so the first user argument is at index 1. It
				// is compared with the key ExtractPortName derives from each entry's display text, not
				// with that text itself.
				string[] commandLineArgs = Environment.GetCommandLineArgs();
				if (commandLineArgs.Length > 1)
				{
					for (int index = 0; index < PortComboBox.Items.Count; index++)
					{
						// Selecting each entry in turn exposes its key; when no entry matches, the
						// loop ends with the last port selected.
						PortComboBox.SelectedIndex = index;
						KeyValuePair<string, int> entry = (KeyValuePair<string, int>)PortComboBox.SelectedItem;
						string portName = ExtractPortName(entry.Key);
						if (portName == commandLineArgs[1])
						{
							// Reselects by exact display text, so with duplicate texts the first
							// match wins; the combo box is then locked so the port named on the
							// command line stays in use.
							PortComboBox.SelectedIndex = PortComboBox.FindStringExact(entry.Key);
							PortComboBox.Enabled = false;
							ReadSettings();
							// Reading fills the controls, so IsModified is cleared afterwards to
							// keep the loaded values from counting as edits. This return also
							// skips setting the focus below.
							IsModified = false;
							return;
						}
					}
				}
				// With exactly one port listed it is read at once; with none or several the user
				// picks one.
				if (PortComboBox.Items.Count == 1)
				{
					ReadSettings();
					IsModified = false;
				}
				ActiveControl = PortComboBox;
			}
			catch (Exception)
			{
				string text = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + Messages.GetString(662));
				MessageBox.Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// Applies the limits and item states of the model in DeviceInfo, so DeviceInfo must be set
		/// first. UpdateInterfaceState clears the lists of disabled items before the Bind methods
		/// attach data to the enabled ones. Always returns true.
		/// </summary>
		private bool InitializeFieldLimits()
		{
			// A MaxLength of 0 lifts the limit rather than blocking input.
			DeviceNameBox.MaxLength = DeviceInfo.BTDeviceNameChrMax;
			PinCodeBox.MaxLength = DeviceInfo.pinCodeChrMax;
			DhcpTimeoutBox.MaxLength = DeviceInfo.DHCPTimeChrMax;
			ReceiveTimeoutBox.MaxLength = DeviceInfo.receiveTimeoutChrMax;
			SerialNumberBox.MaxLength = DeviceInfo.iSerialNumChrMax;
			UpdateInterfaceState();
			BindBluetoothLists();
			BindLanLists();
			BindSerialLists();
			return true;
		}

		/// <summary>
		/// Enables each control together with its labels from the model's item flags and blanks any
		/// value the model does not support. The Bluetooth and LAN sections apply only when that
		/// interface is supported, the USB section always runs, and the serial section comes last
		/// behind an early return.
		/// </summary>
		private void UpdateInterfaceState()
		{
			if (DeviceInfo.btInfo.IFSupported)
			{
				DeviceNameBox.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
				DeviceNameLabel.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
				DeviceNameHintLabel.Enabled = DeviceInfo.btInfo.deviceName.itemEnabled;
				if (!DeviceInfo.btInfo.deviceName.itemEnabled)
				{
					DeviceNameBox.Text = "";
				}
				SecurityModeComboBox.Enabled = DeviceInfo.btInfo.securityMode.itemEnabled;
				SecurityModeLabel.Enabled = DeviceInfo.btInfo.securityMode.itemEnabled;
				if (!DeviceInfo.btInfo.securityMode.itemEnabled)
				{
					// Combo boxes are cleared by dropping their data source, text boxes by
					// emptying their text.
					SecurityModeComboBox.DataSource = null;
				}
				PinCodeBox.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
				PinCodeLabel.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
				PinCodeHintLabel.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
				DefaultPinButton.Enabled = DeviceInfo.btInfo.pinCode.itemEnabled;
				if (!DeviceInfo.btInfo.pinCode.itemEnabled)
				{
					PinCodeBox.Text = "";
				}
				InquiryResponseComboBox.Enabled = DeviceInfo.btInfo.inquiryResponse.itemEnabled;
				InquiryResponseLabel.Enabled = DeviceInfo.btInfo.inquiryResponse.itemEnabled;
				if (!DeviceInfo.btInfo.inquiryResponse.itemEnabled)
				{
					InquiryResponseComboBox.DataSource = null;
				}
				IosAutoConnectComboBox.Enabled = DeviceInfo.btInfo.iOSAutoConnection.itemEnabled;
				IosAutoConnectLabel.Enabled = DeviceInfo.btInfo.iOSAutoConnection.itemEnabled;
				if (!DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
				{
					IosAutoConnectComboBox.DataSource = null;
				}
				ProfileModeComboBox.Enabled = DeviceInfo.btInfo.profileMode.itemEnabled;
				ProfileModeLabel.Enabled = DeviceInfo.btInfo.profileMode.itemEnabled;
				if (!DeviceInfo.btInfo.profileMode.itemEnabled)
				{
					ProfileModeComboBox.DataSource = null;
				}
				AssociationModelComboBox.Enabled = DeviceInfo.btInfo.associationModel.itemEnabled;
				AssociationModelLabel.Enabled = DeviceInfo.btInfo.associationModel.itemEnabled;
				if (!DeviceInfo.btInfo.associationModel.itemEnabled)
				{
					AssociationModelComboBox.DataSource = null;
				}
			}
			if (DeviceInfo.lanInfo.IFSupported)
			{
				SaveDhcpComboBox.Enabled = DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled;
				SaveDhcpLabel.Enabled = DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled;
				if (!DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
				{
					// SelectedIndex -1 leaves no item selected, so a disabled field shows blank.
					SaveDhcpComboBox.SelectedIndex = -1;
				}
				DhcpTimeoutBox.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
				DhcpTimeoutLabel.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
				DhcpTimeoutUnitLabel.Enabled = DeviceInfo.lanInfo.DHCPTimeout.itemEnabled;
				if (!DeviceInfo.lanInfo.DHCPTimeout.itemEnabled)
				{
					DhcpTimeoutBox.Text = "";
				}
				ReceiveTimeoutBox.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
				ReceiveTimeoutLabel.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
				ReceiveTimeoutUnitLabel.Enabled = DeviceInfo.lanInfo.receiveTimeout.itemEnabled;
				if (!DeviceInfo.lanInfo.receiveTimeout.itemEnabled)
				{
					ReceiveTimeoutBox.Text = "";
				}
				WebPageButton.Enabled = DeviceInfo.lanInfo.settingButtonEnabled;
			}
			UsbGroupBox.Enabled = DeviceInfo.usbInfo.iSerialNumber.itemEnabled;
			CurrentRadio.Enabled = DeviceInfo.usbInfo.settingCurrent.itemEnabled;
			PrinterSerialRadio.Enabled = DeviceInfo.usbInfo.settingUsePrinterSerialNum.itemEnabled;
			InputRadio.Enabled = DeviceInfo.usbInfo.settingInput.itemEnabled;
			if (DeviceInfo.usbInfo.settingInput.itemEnabled)
			{
				SerialNumberBox.Text = DeviceInfo.usbInfo.settingInput.defaultVal;
			}
			ClearRadio.Enabled = DeviceInfo.usbInfo.settingClear.itemEnabled;
			// All four USB radios are unchecked and the serial-number texts cleared, so no earlier
			// port's choice remains on screen.
			ClearRadio.Checked = false;
			CurrentRadio.Checked = false;
			InputRadio.Checked = false;
			PrinterSerialRadio.Checked = false;
			SerialNumberBox.Text = "";
			PrinterSerialNumberLabel.Text = "";
			CurrentSerialNumberLabel.Text = "";
			// Without serial support the serial controls keep their previous enabled state and
			// selection.
			if (!DeviceInfo.serialInfo.IFSupported)
			{
				return;
			}
			BaudRateComboBox.Enabled = DeviceInfo.serialInfo.baudRate.itemEnabled;
			BaudRateLabel.Enabled = DeviceInfo.serialInfo.baudRate.itemEnabled;
			if (!DeviceInfo.serialInfo.baudRate.itemEnabled || (!DeviceInfo.serialInfo.baudRate.itemEnabled && DeviceInfo.serialInfo.baudRate.items.Count == 0))
			{
				BaudRateComboBox.SelectedIndex = -1;
			}
			ParityComboBox.Enabled = DeviceInfo.serialInfo.parity.itemEnabled;
			ParityLabel.Enabled = DeviceInfo.serialInfo.parity.itemEnabled;
			if (!DeviceInfo.serialInfo.parity.itemEnabled || (!DeviceInfo.serialInfo.parity.itemEnabled && DeviceInfo.serialInfo.parity.items.Count == 0))
			{
				ParityComboBox.SelectedIndex = -1;
			}
			BusyConditionsComboBox.Enabled = DeviceInfo.serialInfo.busyConditions.itemEnabled;
			BusyConditionsLabel.Enabled = DeviceInfo.serialInfo.busyConditions.itemEnabled;
			if (!DeviceInfo.serialInfo.busyConditions.itemEnabled)
			{
				BusyConditionsComboBox.SelectedIndex = -1;
			}
			FlowControlComboBox.Enabled = DeviceInfo.serialInfo.flowControl.itemEnabled;
			FlowControlLabel.Enabled = DeviceInfo.serialInfo.flowControl.itemEnabled;
			if (!DeviceInfo.serialInfo.flowControl.itemEnabled)
			{
				FlowControlComboBox.SelectedIndex = -1;
			}
			PrinterBusyComboBox.Enabled = DeviceInfo.serialInfo.printerBusy.itemEnabled;
			PrinterBusyLabel.Enabled = DeviceInfo.serialInfo.printerBusy.itemEnabled;
			if (!DeviceInfo.serialInfo.printerBusy.itemEnabled)
			{
				PrinterBusyComboBox.SelectedIndex = -1;
			}
			HostBusyComboBox.Enabled = DeviceInfo.serialInfo.hostBusy.itemEnabled;
			HostBusyLabel.Enabled = DeviceInfo.serialInfo.hostBusy.itemEnabled;
			if (!DeviceInfo.serialInfo.hostBusy.itemEnabled)
			{
				HostBusyComboBox.SelectedIndex = -1;
			}
			BreakComboBox.Enabled = DeviceInfo.serialInfo.Break.itemEnabled;
			BreakLabel.Enabled = DeviceInfo.serialInfo.Break.itemEnabled;
			if (!DeviceInfo.serialInfo.Break.itemEnabled)
			{
				BreakComboBox.SelectedIndex = -1;
			}
			BusyThresholdComboBox.Enabled = DeviceInfo.serialInfo.busyThreshold.itemEnabled;
			BusyThresholdLabel.Enabled = DeviceInfo.serialInfo.busyThreshold.itemEnabled;
			if (!DeviceInfo.serialInfo.busyThreshold.itemEnabled)
			{
				BusyThresholdComboBox.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// For each enabled Bluetooth item, binds its items list through a new BindingSource and
		/// selects the first entry; a disabled item gets no data source. Each enabled items list
		/// needs at least one entry, since setting SelectedIndex to 0 on an empty combo box throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void BindBluetoothLists()
		{
			if (!DeviceInfo.btInfo.IFSupported)
			{
				return;
			}
			if (!DeviceInfo.btInfo.securityMode.itemEnabled)
			{
				SecurityModeComboBox.DataSource = null;
			}
			else
			{
				SecurityModeComboBox.DataSource = new BindingSource(DeviceInfo.btInfo.securityMode.items, null);
				// The display member name comes from Messages rather than a literal; it must name
				// a property of the list's elements.
				SecurityModeComboBox.DisplayMember = Messages.GetString(706);
				SecurityModeComboBox.SelectedIndex = 0;
			}
			if (!DeviceInfo.btInfo.inquiryResponse.itemEnabled)
			{
				InquiryResponseComboBox.DataSource = null;
			}
			else
			{
				InquiryResponseComboBox.DataSource = new BindingSource(DeviceInfo.btInfo.inquiryResponse.items, null);
				InquiryResponseComboBox.DisplayMember = Messages.GetString(706);
				InquiryResponseComboBox.SelectedIndex = 0;
			}
			if (!DeviceInfo.btInfo.iOSAutoConnection.itemEnabled)
			{
				IosAutoConnectComboBox.DataSource = null;
			}
			else
			{
				IosAutoConnectComboBox.DataSource = new BindingSource(DeviceInfo.btInfo.iOSAutoConnection.items, null);
				IosAutoConnectComboBox.DisplayMember = Messages.GetString(706);
				IosAutoConnectComboBox.SelectedIndex = 0;
			}
			if (!DeviceInfo.btInfo.profileMode.itemEnabled)
			{
				ProfileModeComboBox.DataSource = null;
			}
			else
			{
				ProfileModeComboBox.DataSource = new BindingSource(DeviceInfo.btInfo.profileMode.items, null);
				ProfileModeComboBox.DisplayMember = Messages.GetString(706);
				ProfileModeComboBox.SelectedIndex = 0;
			}
			if (!DeviceInfo.btInfo.associationModel.itemEnabled)
			{
				AssociationModelComboBox.DataSource = null;
			}
			else
			{
				AssociationModelComboBox.DataSource = new BindingSource(DeviceInfo.btInfo.associationModel.items, null);
				AssociationModelComboBox.DisplayMember = Messages.GetString(706);
				AssociationModelComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Same pattern for the single LAN list; the early return leaves the combo box without a
		/// data source when the model lacks DHCP-save support.
		/// </summary>
		private void BindLanLists()
		{
			if (!DeviceInfo.lanInfo.IFSupported)
			{
				return;
			}
			if (!DeviceInfo.lanInfo.saveDHCPinfo.itemEnabled)
			{
				SaveDhcpComboBox.DataSource = null;
				return;
			}
			SaveDhcpComboBox.DataSource = new BindingSource(DeviceInfo.lanInfo.saveDHCPinfo.items, null);
			SaveDhcpComboBox.DisplayMember = Messages.GetString(706);
			SaveDhcpComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// The four tab panels and the buttons that need a printer's settings.
		/// </summary>
		private void SetControlsEnabled(bool enabled)
		{
			// Read, Open, Defaults and Exit are not touched, so a port can still be read or a file
			// opened while the panels are off.
			BluetoothPanel.Enabled = enabled;
			LanPanel.Enabled = enabled;
			UsbPanel.Enabled = enabled;
			SerialPanel.Enabled = enabled;
			SaveButton.Enabled = enabled;
			WriteButton.Enabled = enabled;
		}

		private void OnReadClick(object sender, EventArgs e)
		{
			ReadSettings();
		}

		/// <summary>
		/// Both default buttons share ReadDefaults; the SettingsSource value tells it which
		/// defaults to load.
		/// </summary>
		private void OnDefaultsClick(object sender, EventArgs e)
		{
			ReadDefaults(SettingsSource.Defaults);
		}

		private void OnDefaultPinClick(object sender, EventArgs e)
		{
			ReadDefaults(SettingsSource.DefaultPinCode);
		}

		private void OnSaveClick(object sender, EventArgs e)
		{
			// Validation runs first with false as its flag, and a failed check leaves the save
			// dialog unopened.
			if (ValidateInputs(false))
			{
				ShowSaveDialog();
			}
		}

		private void OnOpenClick(object sender, EventArgs e)
		{
			// The using block disposes the dialog after use; a cancelled dialog opens nothing.
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					OpenConfigFile(dialog.FileName);
				}
			}
		}

		private void OnWriteClick(object sender, EventArgs e)
		{
			ApplySettings();
		}

		private void OnExitClick(object sender, EventArgs e)
		{
			Close();
		}

		private void OnRefreshClick(object sender, EventArgs e)
		{
			RefreshPortList();
		}

		/// <summary>
		/// Opens the printer's own page at the address read for a LAN port.
		/// </summary>
		private void OnWebPageClick(object sender, EventArgs e)
		{
			try
			{
				// Process.Start hands the URL to the system's default handler; a failure to start
				// it is reported in a message, not thrown.
				System.Diagnostics.Process.Start("http://" + PrinterAddress);
			}
			catch (Exception)
			{
				string text = string.Format(BelreNia.Properties.Resources.ERR_MSG_UNKNOWN + "(2160)");
				ShowMessage(text, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Another port needs its settings read again; a refresh of the list is not a change.
		/// </summary>
		private void OnPortChanged(object sender, EventArgs e)
		{
			if (IsPortListReady)
			{
				DefaultsLoaded = false;
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			// Closes the printer session whenever the form closes, whether through Exit or the
			// window frame.
			ClosePort();
		}

		/// <summary>
		/// A setting the user changed; a control changed by the program does not have the focus.
		/// </summary>
		private void OnSettingChanged(object sender, EventArgs e)
		{
			if (((Control)sender).Focused)
			{
				IsModified = true;
			}
		}

		private void OnUsbRadioCheckedChanged(object sender, EventArgs e)
		{
			// The serial-number box is editable only while the Input option is checked. Both the
			// radio losing the check and the one gaining it raise this event, and sender is
			// forwarded so only the focused one marks the form modified.
			SerialNumberBox.Enabled = InputRadio.Checked;
			OnSettingChanged(sender, e);
		}

		private void OnNameOrPinKeyPress(object sender, KeyPressEventArgs e)
		{
			// Setting Handled to true discards the key, so only characters IsValidPinChar accepts
			// reach the box.
			e.Handled = !IsValidPinChar(e.KeyChar);
		}

		private void OnSerialNumberKeyPress(object sender, KeyPressEventArgs e)
		{
			// The key is kept if its one-character string occurs in the model's allowed set or if
			// it is backspace, so deleting always works; for example '-' can be typed only when
			// OKchar_ISERIAL contains "-".
			e.Handled = !DeviceInfo.OKchar_ISERIAL.Contains(e.KeyChar.ToString()) && e.KeyChar != '\b';
		}
	}
}
