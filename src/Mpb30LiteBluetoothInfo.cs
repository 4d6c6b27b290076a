using BelreNia.Properties;

namespace BelreNia
{
    public class Mpb30LiteBluetoothInfo : Mpb30BluetoothInfo
    {
        public Mpb30LiteBluetoothInfo()
        {
            // Same settings as Mpb30BluetoothInfo, with only the device name differing.
            defDeviceName = Resources.MPB30L_NAME;
            btInfo.deviceName.defaultVal = defDeviceName;
        }
   }
}
