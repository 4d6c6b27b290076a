/*
 * Configures a Bluetooth-only profile: LAN and serial are marked unsupported, and the Bluetooth
 * name default comes from the resource-backed device name.
 */
using System.Collections.Generic;
using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30BluetoothInfo : BaseInfo
    {
        public Mpb30BluetoothInfo()
        {
            defDeviceName   = Resources.MPB30_NAME;
            hasOtherConnection = true;
            availableConnections = new List<int>( new int[]{ 2, 0 });
            btInfo.IFSupported = true;
            btInfo.deviceName.defaultVal = defDeviceName;
            // Security and profile mode are switched off, which leaves inquiry response and iOS
            // auto connection as the selectable items, each defaulting to key 0.
            btInfo.securityMode.itemEnabled = false;
            btInfo.profileMode.itemEnabled = false;
            btInfo.inquiryResponse.defaultVal = "0";
            btInfo.inquiryResponse.items = new Dictionary<int, string>()
            {
                { 0, Resources.PAIRING},
                { 1, Resources.ALWAYS},
            };

            btInfo.iOSAutoConnection.defaultVal = "0";
            btInfo.iOSAutoConnection.items = new Dictionary<int, string>()
            {
                { 0, Resources.DISABLE},
                { 1, Resources.ENABLE},
            };

            lanInfo.IFSupported = false;
            serialInfo.IFSupported = false;
        }
   }
}
