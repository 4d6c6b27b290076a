/*
 * Configures a wireless-LAN-only profile: Bluetooth and serial are marked unsupported, and the LAN
 * item for saving DHCP information is disabled.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30LiteWirelessLanInfo : BaseInfo
    {
        public Mpb30LiteWirelessLanInfo()
        {
            defDeviceName   = Resources.MPB30L_NAME;
            hasOtherConnection = true;
            availableConnections = new List<int>( new int[]{ 2, 1 });
            btInfo.IFSupported = false;
            lanInfo.IFSupported = true;
            lanInfo.saveDHCPinfo.itemEnabled = false;
            serialInfo.IFSupported = false;
        }
   }
}
