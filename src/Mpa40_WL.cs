/*
 * Sets up a model with LAN and USB but no Bluetooth or serial; the 1 in its connection list is the
 * LAN value that the PortKind comment names.
 */
using System.Collections.Generic;
using ResourceKeys;
using BelreNia.Properties;

namespace BelreNia
{
	public class Mpa40_WL : BaseInfo
	{
		public Mpa40_WL()
		{
			base.defDeviceName = Messages.GetString(420);
			base.hasOtherConnection = true;
			base.availableConnections = new List<int>(new int[] { 2, 1 });
			this.btInfo.IFSupported = false;
			this.lanInfo.IFSupported = true;
			this.lanInfo.saveDHCPinfo.defaultVal = Messages.GetString(436);
			this.lanInfo.saveDHCPinfo.items = new Dictionary<int, string>()
			{
				{ 0, Resources.DISABLE},
				{ 1, Resources.ENABLE},
			};
			this.serialInfo.IFSupported = false;
		}
	}
}
