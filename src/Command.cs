/*
 * Holds the fixed byte sequences and numeric parameters used to build requests to the printer. The
 * static constructor builds each byte array once before first use. Each property returns that same
 * array instance, so a caller that writes into a returned array changes it for every later caller.
 */
namespace BelreNia
{
	public static class Command
	{
		/// <summary>
		/// Values repeat across the constant groups; PARAM_GET and FW_SETTING_NUM_SC_BUSYCONDITIONS
		/// are both 0, for example. A bare number therefore does not say which group it came from.
		/// </summary>
		public const int COMMON_PARAM_1 = 2;
		public const int COMMON_PARAM_2 = 0;
		public const int COMMON_PARAM_3 = 0;
		public const int COMMON_PARAM_4 = 0;
		public const int PARAM_GET = 0;
		public const int PARAM_SET = 1;
		public const int PARAM_DEFAULT = 255;
		public const int FW_SETTING_NUM_BT_IOSAUTO = 32;
		public const int FW_SETTING_NUM_BT_PROFILE = 36;
		public const int FW_SETTING_NUM_BT_INQUIRYRESPONSE = 34;
		public const int FW_SETTING_NUM_BT_SECURITYMODE = 33;
		public const int FW_SETTING_NUM_BT_DEVICENAME = 35;
		public const int FW_SETTING_NUM_BT_PINCODE = 128;
		public const int FW_SETTING_NUM_BT_ASSOCIATION = 37;
		public const int FW_SETTING_NUM_WL_DHCPTIMEOUT = 68;
		public const int FW_SETTING_NUM_WL_SAVEDHCP = 69;
		public const int FW_SETTING_NUM_WL_RECEIVETIMEOUT = 70;
		public const int FW_SETTING_NUM_SC_BAUDRATE = 8;
		public const int FW_SETTING_NUM_SC_PARITY = 9;
		public const int FW_SETTING_NUM_SC_BUSYCONDITIONS = 0;
		public const int FW_SETTING_NUM_SC_FLOWCONTROL = 1;
		public const int FW_SETTING_NUM_SC_PRINTERBUSY = 2;
		public const int FW_SETTING_NUM_SC_HOSTBUSY = 3;
		public const int FW_SETTING_NUM_SC_BREAK = 4;
		public const int FW_SETTING_NUM_SC_BUSYTHRESHOLD = 5;
		public const int FW_SETTING_NUM_ID_INDEX = 2;
		/// <summary>
		/// The three iSerial parameters are 0, 1 and 2, distinct from each other but overlapping
		/// the PARAM_GET and PARAM_SET values.
		/// </summary>
		public const int PARAM_ISERIAL_SET_PRNSERIAL = 0;
		public const int PARAM_ISERIAL_SET_INPUTDATA = 1;
		public const int PARAM_ISERIAL_GET = 2;
		/// <summary>
		/// Private and written only by the static constructor; the properties below expose them
		/// read-only by reference, not by copy.
		/// </summary>
		private static byte[] bluetoothInfo;
		private static byte[] lanInfo;
		private static byte[] iSerialNum;
		private static byte[] serialInfo;
		private static byte[] getPrinterId;
		private static byte[] getPrinterSerialNum;
		private static byte[] getResponseRequest;
		private static byte[] getDefaultSwdip;
		private static byte[] getDefaultISerialNum;


		public static byte[] BLUETOOTH_INFO
		{
			get
			{
				return Command.bluetoothInfo;
			}
		}

		public static byte[] LAN_INFO
		{
			get
			{
				return Command.lanInfo;
			}
		}

		public static byte[] ISERIAL_NUM
		{
			get
			{
				return Command.iSerialNum;
			}
		}

		public static byte[] SERIAL_INFO
		{
			get
			{
				return Command.serialInfo;
			}
		}

		public static byte[] GET_PRINTER_ID
		{
			get
			{
				return Command.getPrinterId;
			}
		}

		public static byte[] GET_PRINTER_SERIALNUM
		{
			get
			{
				return Command.getPrinterSerialNum;
			}
		}

		public static byte[] GET_RESPONSE_REQUEST
		{
			get
			{
				return Command.getResponseRequest;
			}
		}

		public static byte[] GET_DEFAULT_SWDIP
		{
			get
			{
				return Command.getDefaultSwdip;
			}
		}

		public static byte[] GET_DEFAULT_ISERIALNUM
		{
			get
			{
				return Command.getDefaultISerialNum;
			}
		}

		static Command()
		{
			// BLUETOOTH_INFO, LAN_INFO and SERIAL_INFO share their first four bytes and differ
			// only in the last two.
			Command.bluetoothInfo = new byte[]
			{
				22,
				27,
				73,
				70,
				66,
				84
			};
			Command.lanInfo = new byte[]
			{
				22,
				27,
				73,
				70,
				87,
				76
			};
			// GET_DEFAULT_ISERIALNUM below repeats these two bytes and adds a third.
			Command.iSerialNum = new byte[]
			{
				18,
				117
			};
			Command.serialInfo = new byte[]
			{
				22,
				27,
				73,
				70,
				83,
				67
			};
			Command.getPrinterId = new byte[]
			{
				29,
				73,
				0
			};
			// At 21 bytes this is the longest sequence here.
			Command.getPrinterSerialNum = new byte[]
			{
				17,
				64,
				170,
				85,
				0,
				byte.MaxValue,
				170,
				85,
				0,
				byte.MaxValue,
				170,
				85,
				0,
				byte.MaxValue,
				170,
				85,
				0,
				byte.MaxValue,
				80,
				0,
				1
			};
			Command.getResponseRequest = new byte[]
			{
				18,
				113,
				0
			};
			Command.getDefaultSwdip = new byte[]
			{
				18,
				108,
				254,
				83,
				87,
				68,
				73,
				80,
				82,
				69,
				83,
				69,
				84
			};
			Command.getDefaultISerialNum = new byte[]
			{
				18,
				117,
				4
			};
		}
	}
}
