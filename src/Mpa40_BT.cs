using System.Collections.Generic;
using ResourceKeys;
using BelreNia.Properties;

namespace BelreNia
{
	/// <summary>
	/// Model description with Bluetooth but without LAN or serial.
	/// </summary>
	public class Mpa40_BT : BaseInfo
	{
		public Mpa40_BT()
		{
			base.defDeviceName = Messages.GetString(420);
			base.hasOtherConnection = true;
			// Connection ids 2 and 0 are kept in this order.
			List<int> list = new List<int>();
			list.Add(2);
			list.Add(0);
			base.availableConnections = list;
			this.btInfo.IFSupported = true;
			// Copies defDeviceName as set above, so this line must stay after that assignment.
			this.btInfo.deviceName.defaultVal = base.defDeviceName;
			// Security mode is disabled for this model.
			this.btInfo.securityMode.itemEnabled = false;
			this.btInfo.profileMode.defaultVal = Messages.GetString(436);
			// Each choice map is keyed 0 and 1. The defaults come from the message table rather
			// than from these keys.
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			dictionary.Add(0, Resources.SPP);
			dictionary.Add(1, Resources.IAP2);
			this.btInfo.profileMode.items = dictionary;
			this.btInfo.inquiryResponse.defaultVal = Messages.GetString(436);
			Dictionary<int, string> dictionary2 = new Dictionary<int, string>();
			dictionary2.Add(0, Resources.PAIRING);
			dictionary2.Add(1, Resources.ALWAYS);
			this.btInfo.inquiryResponse.items = dictionary2;
			this.btInfo.iOSAutoConnection.defaultVal = Messages.GetString(436);
			Dictionary<int, string> items = new Dictionary<int, string>();
			items.Add(0, Resources.DISABLE);
			items.Add(1, Resources.ENABLE);
			this.btInfo.iOSAutoConnection.items = items;
			this.lanInfo.IFSupported = false;
			this.serialInfo.IFSupported = false;
		}
	}
}
