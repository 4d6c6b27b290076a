/*
 * Holds per-model defaults for a printer's interface settings. These say which Bluetooth, LAN, USB
 * and serial items are shown, what their default values and choice lists are, and the length and
 * range limits for typed input. The constructor first marks every interface supported, enables
 * most items with empty defaults and sets the limits. A subclass constructor body then runs after
 * it and overwrites only what differs for its model. LoadEntriesOfKind copies the rows of
 * SettingTable.Entries that match one ModelKind into matchingEntries. The interface groups are
 * mutable structs held in public fields, so callers read and write their members in place.
 */
using System.Collections.Generic;
using ResourceKeys;
using Firmware.Settings;

namespace BelreNia
{
	public abstract class BaseInfo
	{
		public string OKchar_BTName_PIN;

		public string OKchar_ISERIAL;

		/// <summary>
		/// Held as a field rather than a property, so that nested assignments such as
		/// btInfo.deviceName.itemEnabled = true change this instance. A property would return a
		/// copy of the struct, and those assignments would not compile.
		/// </summary>
		public BaseInfo.BTInfo btInfo;

		public BaseInfo.LANInfo lanInfo;

		public BaseInfo.USBInfo usbInfo;

		public BaseInfo.SerialInfo serialInfo;

		/// <summary>
		/// Starts empty from the constructor and grows only through LoadEntriesOfKind.
		/// </summary>
		internal List<SettingTable.SettingEntry> matchingEntries;

		public bool hasOtherConnection;

		/// <summary>
		/// Left null by this class; each subclass constructor shown assigns its own list.
		/// </summary>
		public List<int> availableConnections;

		private string defaultDeviceName;

		private int btDeviceNameCharMax;

		private int btDeviceNameCharMin;

		private int pinCodeCharMax;

		private int pinCodeCharMin;

		private int dhcpTimeCharMax;

		private int receiveTimeoutCharMax;

		private int iSerialNumCharMax;

		private int dhcpTimeValueMax;

		private int dhcpTimeValueMin;

		private int receiveTimeoutValueMax;

		private int receiveTimeoutValueMin;

		/// <summary>
		/// The setters of these limit properties are protected, so only the constructors of
		/// BaseInfo and its subclasses change them.
		/// </summary>
		public string defDeviceName
		{
			get
			{
				return this.defaultDeviceName;
			}
			protected set
			{
				this.defaultDeviceName = value;
			}
		}

		public int BTDeviceNameChrMax
		{
			get
			{
				return this.btDeviceNameCharMax;
			}
			protected set
			{
				this.btDeviceNameCharMax = value;
			}
		}

		public int BTDeviceNameChrMin
		{
			get
			{
				return this.btDeviceNameCharMin;
			}
			protected set
			{
				this.btDeviceNameCharMin = value;
			}
		}

		public int pinCodeChrMax
		{
			get
			{
				return this.pinCodeCharMax;
			}
			protected set
			{
				this.pinCodeCharMax = value;
			}
		}

		public int pinCodeChrMin
		{
			get
			{
				return this.pinCodeCharMin;
			}
			protected set
			{
				this.pinCodeCharMin = value;
			}
		}

		public int DHCPTimeChrMax
		{
			get
			{
				return this.dhcpTimeCharMax;
			}
			protected set
			{
				this.dhcpTimeCharMax = value;
			}
		}

		public int receiveTimeoutChrMax
		{
			get
			{
				return this.receiveTimeoutCharMax;
			}
			protected set
			{
				this.receiveTimeoutCharMax = value;
			}
		}

		public int iSerialNumChrMax
		{
			get
			{
				return this.iSerialNumCharMax;
			}
			protected set
			{
				this.iSerialNumCharMax = value;
			}
		}

		public int DHCPTimeValMax
		{
			get
			{
				return this.dhcpTimeValueMax;
			}
			protected set
			{
				this.dhcpTimeValueMax = value;
			}
		}

		public int DHCPTimeValMin
		{
			get
			{
				return this.dhcpTimeValueMin;
			}
			protected set
			{
				this.dhcpTimeValueMin = value;
			}
		}

		public int ReceiveTimeoutValMax
		{
			get
			{
				return this.receiveTimeoutValueMax;
			}
			protected set
			{
				this.receiveTimeoutValueMax = value;
			}
		}

		public int ReceiveTimeoutValMin
		{
			get
			{
				return this.receiveTimeoutValueMin;
			}
			protected set
			{
				this.receiveTimeoutValueMin = value;
			}
		}

		/// <summary>
		/// Sets the defaults shared by all models. A derived constructor body runs after this one,
		/// so anything set here is only a fallback that a subclass can replace, as Mpa40_BT does
		/// with securityMode.itemEnabled.
		/// </summary>
		public BaseInfo()
		{
			this.OKchar_BTName_PIN = Messages.GetString(152);
			this.OKchar_ISERIAL = Messages.GetString(292);
			this.matchingEntries = new List<SettingTable.SettingEntry>();
			this.hasOtherConnection = true;
			// Enables every Bluetooth item except associationModel. No items dictionary is
			// assigned here, so each infoList's items stays null until a subclass supplies one.
			this.btInfo.IFSupported = true;
			this.btInfo.deviceName.itemEnabled = true;
			this.btInfo.securityMode.itemEnabled = true;
			this.btInfo.pinCode.itemEnabled = true;
			this.btInfo.inquiryResponse.itemEnabled = true;
			this.btInfo.iOSAutoConnection.itemEnabled = true;
			this.btInfo.profileMode.itemEnabled = true;
			this.btInfo.associationModel.itemEnabled = false;
			this.btInfo.deviceName.defaultVal = "";
			this.btInfo.securityMode.defaultVal = "";
			this.btInfo.pinCode.defaultVal = "";
			this.btInfo.inquiryResponse.defaultVal = "";
			this.btInfo.iOSAutoConnection.defaultVal = "";
			this.btInfo.profileMode.defaultVal = "";
			this.btInfo.associationModel.defaultVal = "";
			this.lanInfo.IFSupported = true;
			this.lanInfo.saveDHCPinfo.itemEnabled = true;
			this.lanInfo.DHCPTimeout.itemEnabled = true;
			this.lanInfo.receiveTimeout.itemEnabled = true;
			this.lanInfo.ipAddress.itemEnabled = true;
			this.lanInfo.saveDHCPinfo.defaultVal = "";
			this.lanInfo.DHCPTimeout.defaultVal = "";
			this.lanInfo.receiveTimeout.defaultVal = "";
			this.lanInfo.ipAddress.defaultVal = "";
			this.lanInfo.settingButtonEnabled = true;
			this.usbInfo.IFSupported = true;
			this.usbInfo.iSerialNumber.itemEnabled = true;
			// iSerialNumber is the only infoInt item, so its default is a number where all others
			// get an empty string.
			this.usbInfo.iSerialNumber.defaultVal = 3;
			this.usbInfo.settingCurrent.itemEnabled = true;
			this.usbInfo.settingCurrent.defaultVal = "";
			this.usbInfo.settingUsePrinterSerialNum.itemEnabled = true;
			this.usbInfo.settingUsePrinterSerialNum.defaultVal = "";
			this.usbInfo.settingInput.itemEnabled = true;
			this.usbInfo.settingInput.defaultVal = "";
			this.usbInfo.settingClear.itemEnabled = true;
			this.usbInfo.settingClear.defaultVal = "";
			this.serialInfo.IFSupported = true;
			this.serialInfo.baudRate.itemEnabled = true;
			this.serialInfo.parity.itemEnabled = true;
			this.serialInfo.busyConditions.itemEnabled = true;
			this.serialInfo.flowControl.itemEnabled = true;
			this.serialInfo.printerBusy.itemEnabled = true;
			this.serialInfo.hostBusy.itemEnabled = true;
			this.serialInfo.Break.itemEnabled = true;
			this.serialInfo.busyThreshold.itemEnabled = false;
			this.serialInfo.baudRate.defaultVal = "";
			this.serialInfo.parity.defaultVal = "";
			this.serialInfo.busyConditions.defaultVal = "";
			this.serialInfo.flowControl.defaultVal = "";
			this.serialInfo.printerBusy.defaultVal = "";
			this.serialInfo.hostBusy.defaultVal = "";
			this.serialInfo.Break.defaultVal = "";
			// databit and stopbit are plain strings with no enabled flag, unlike the other serial
			// items.
			this.serialInfo.databit = "";
			this.serialInfo.stopbit = "";
			this.serialInfo.busyThreshold.defaultVal = "";
			this.serialInfo.HwdipBaudrate.itemEnabled = true;
			this.serialInfo.HwdipBaudrate.defaultVal = "";
			this.serialInfo.HwdipParity.itemEnabled = false;
			this.serialInfo.HwdipParity.defaultVal = "";
			// Length limits in characters: a Bluetooth name may be 2 to 30 long and a PIN 4 to 16.
			this.BTDeviceNameChrMax = 30;
			this.BTDeviceNameChrMin = 2;
			this.pinCodeChrMax = 16;
			this.pinCodeChrMin = 4;
			// Three characters can hold up to 999, above both value maxima of 300, so for large
			// numbers the value pair is the tighter limit. For small numbers it is the minimum: 45
			// fits in two characters yet is under the receive-timeout minimum of 60.
			this.DHCPTimeChrMax = 3;
			this.receiveTimeoutChrMax = 3;
			this.iSerialNumChrMax = 10;
			this.DHCPTimeValMin = 1;
			this.DHCPTimeValMax = 300;
			this.ReceiveTimeoutValMin = 60;
			this.ReceiveTimeoutValMax = 300;
			// Starts empty; subclasses set it before copying it into btInfo.deviceName.defaultVal.
			this.defDeviceName = "";
		}

		/// <summary>
		/// Appends each SettingTable.Entries row whose Kind equals kind, in table order, and does
		/// not clear matchingEntries first, so a second call with the same kind adds those rows
		/// again. For ModelKind.SerialOnly it adds twelve rows, and for FullFeature two. Reading
		/// SettingTable.Entries runs that class's static constructor first if it has not yet run.
		/// </summary>
		internal void LoadEntriesOfKind(SettingTable.ModelKind kind) 
		{
			foreach (SettingTable.SettingEntry item in SettingTable.Entries) 
			{
				if (item.Kind == kind) 
				{
					this.matchingEntries.Add(item);
				}
			}
		}

		/// <summary>
		/// infoStr members hold only a flag and a text default, while infoList members also carry
		/// an items map of numbered choices.
		/// </summary>
		public struct BTInfo
		{
			public bool IFSupported;

			public BaseInfo.infoStr deviceName;

			public BaseInfo.infoList securityMode;

			public BaseInfo.infoStr pinCode;

			public BaseInfo.infoList inquiryResponse;

			public BaseInfo.infoList iOSAutoConnection;

			public BaseInfo.infoList profileMode;

			public BaseInfo.infoList associationModel;
		}

		public struct LANInfo
		{
			public bool IFSupported;

			public BaseInfo.infoList saveDHCPinfo;

			public BaseInfo.infoStr DHCPTimeout;

			public BaseInfo.infoStr receiveTimeout;

			public BaseInfo.infoStr ipAddress;

			public bool settingButtonEnabled;
		}

		public struct SerialInfo
		{
			public bool IFSupported;

			public BaseInfo.infoList baudRate;

			public BaseInfo.infoList parity;

			public BaseInfo.infoList busyConditions;

			public BaseInfo.infoList flowControl;

			public BaseInfo.infoList printerBusy;

			public BaseInfo.infoList hostBusy;

			public BaseInfo.infoList Break;

			public BaseInfo.infoList busyThreshold;

			public string databit;

			public string stopbit;

			public BaseInfo.infoList HwdipBaudrate;

			public BaseInfo.infoList HwdipParity;
		}

		public struct USBInfo
		{
			public bool IFSupported;

			public BaseInfo.infoInt iSerialNumber;

			public BaseInfo.infoStr settingCurrent;

			public BaseInfo.infoStr settingUsePrinterSerialNum;

			public BaseInfo.infoStr settingInput;

			public BaseInfo.infoStr settingClear;
		}

		/// <summary>
		/// Implicit numbering runs from CURRENT as 0 to CLEAR as 3.
		/// </summary>
		public enum iSerialSettingType
		{
			CURRENT,
			PRN_SERIAL,
			INPUT,
			CLEAR
		}

		public struct infoInt
		{
			public bool itemEnabled;

			public int defaultVal;
		}

		public struct infoList
		{
			public bool itemEnabled;

			public string defaultVal;

			/// <summary>
			/// Keys are the number for each choice and values its display text; it stays null
			/// unless a subclass assigns it.
			/// </summary>
			public Dictionary<int, string> items;
		}

		public struct infoStr
		{
			public bool itemEnabled;

			public string defaultVal;
		}
	}
}
