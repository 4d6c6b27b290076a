/*
 * Sets up a LAN-only profile with the same interfaces as the Lite variant, differing only in
 * taking its default name from Resources.MPB30_NAME.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30WirelessLanInfo : BaseInfo
    {
        public Mpb30WirelessLanInfo()
        {
            defDeviceName   = Resources.MPB30_NAME;
            hasOtherConnection = true;
            availableConnections = new List<int>( new int[]{ 2, 1 });
            btInfo.IFSupported = false;
            lanInfo.IFSupported= true;
            lanInfo.saveDHCPinfo.itemEnabled = false;
            serialInfo.IFSupported = false;
        }
   }
}
