/*
 * Sets up a model with Bluetooth and USB but no LAN or serial, overriding the BaseInfo defaults
 * that ran first.
 */
using System.Collections.Generic;
using ResourceKeys;
using BelreNia.Properties;

namespace BelreNia
{
	public class Mpa40_BT : BaseInfo
	{
		public Mpa40_BT()
		{
			base.defDeviceName = Messages.GetString(420);
			base.hasOtherConnection = true;
			// 2 and 0 equal the values of SettingTable.PortKind.Usb and PortKind.Bluetooth.
			base.availableConnections = new List<int>(new int[] { 2, 0 });
			this.btInfo.IFSupported = true;
			// Must follow the defDeviceName assignment, since it copies the value as it stands
			// now.
			this.btInfo.deviceName.defaultVal = base.defDeviceName;
			this.btInfo.securityMode.itemEnabled = false;
			this.btInfo.profileMode.defaultVal = Messages.GetString(436);
			this.btInfo.profileMode.items = new Dictionary<int, string>()
			{
				{ 0, Resources.SPP},
				{ 1, Resources.IAP2},
			};
			this.btInfo.inquiryResponse.defaultVal = Messages.GetString(436);
			this.btInfo.inquiryResponse.items = new Dictionary<int, string>()
			{
				{ 0, Resources.PAIRING},
				{ 1, Resources.ALWAYS},
			};
			this.btInfo.iOSAutoConnection.defaultVal = Messages.GetString(436);
			this.btInfo.iOSAutoConnection.items = new Dictionary<int, string>()
			{
				{ 0, Resources.DISABLE},
				{ 1, Resources.ENABLE},
			};
			this.lanInfo.IFSupported = false;
			this.serialInfo.IFSupported = false;
		}
	}
}
