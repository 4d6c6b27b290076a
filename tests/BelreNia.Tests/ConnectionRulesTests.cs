/*
 * Checks IsConnectionAvailable and IsConnectionMatched on forms given a model's DeviceInfo and a
 * connection type, and checks that COMMCONFIG marshals from a buffer laid out as Win32 lays it
 * out. FormFor sets both fields because the uninitialized form starts with neither.
 */
using System;
using System.Runtime.InteropServices;
using Firmware.Settings;
using Xunit;

namespace BelreNia.Tests
{
    public class ConnectionRulesTests
    {
        private static FormUnderTest FormFor(int kind, int connectionType)
        {
            var form = new FormUnderTest();
            form.Set("DeviceInfo", form.Call("CreateInfoForModel", (SettingTable.ModelKind)kind));
            form.Set("ConnectionType", connectionType);
            return form;
        }

        [Theory]
        // The model lacks the interface.
        [InlineData((int)SettingTable.ModelKind.Mpb30WirelessLan, 1, 0, false)]
        // The interface that is loaded.
        [InlineData((int)SettingTable.ModelKind.FullFeature, 3, 3, true)]
        // Another listed interface, with and without hasOtherConnection.
        [InlineData((int)SettingTable.ModelKind.Mpb30Bluetooth, 2, 0, true)]
        [InlineData((int)SettingTable.ModelKind.FullFeature, 2, 3, false)]
        public void IsConnectionAvailable(int kind, int connectionType, int asked, bool expected)
        {
            // Each row gives the model, the loaded connection type, the type asked about and the
            // answer. For FullFeature with 3 loaded, type 3 is available but type 2 is not.
            Assert.Equal(expected, FormFor(kind, connectionType).Call("IsConnectionAvailable", asked));
        }

        [Theory]
        [InlineData((int)SettingTable.ModelKind.SerialOnly, (int)SettingTable.ModelKind.FullFeature, 3, 3, false)]
        [InlineData((int)SettingTable.ModelKind.FullFeature, (int)SettingTable.ModelKind.FullFeature, 3, 3, true)]
        [InlineData((int)SettingTable.ModelKind.Mpb30Bluetooth, (int)SettingTable.ModelKind.Mpb30Bluetooth, 2, 0, true)]
        [InlineData((int)SettingTable.ModelKind.FullFeature, (int)SettingTable.ModelKind.FullFeature, 2, 3, false)]
        public void IsConnectionMatched(int active, int pending, int saved, int current, bool expected)
        {
            // FormFor takes the active model and the current type, and the pending model and saved
            // type are set separately. A serial-only model with a saved FullFeature is not
            // matched, and neither is a FullFeature saved as 2 that is now on 3.
            var form = FormFor(active, current);
            form.Set("ModelKind", (SettingTable.ModelKind)active);
            form.Set("SavedModelKind", (SettingTable.ModelKind)pending);
            form.Set("SavedConnectionType", saved);
            Assert.Equal(expected, form.Call("IsConnectionMatched"));
        }

        [Fact]
        public void ANativeCommConfigMarshalsWithTheDcbsOneByteParityAndStopBits()
        {
            // The COMMCONFIG that IsXonXoff reads: a 28-byte DCB at offset 8 with 8 data bits,
            // even parity (2), two stop bits (2) and XON 0x11, then the provider subtype 1.
            var native = new byte[52];
            // The DCB follows a 4-byte size and two 2-byte fields, so DCBlength sits at 8.
            // ByteSize, Parity, StopBits and XonChar sit at DCB offsets 18 to 21 (26 to 29 here),
            // and dwProviderSubType comes right after the 28-byte DCB, at 36.
            native[8] = 28;
            native[26] = 8;
            native[27] = 2;
            native[28] = 2;
            native[29] = 0x11;
            native[36] = 1;
            IntPtr buffer = Marshal.AllocHGlobal(native.Length);
            try
            {
                Marshal.Copy(native, 0, buffer, native.Length);
                var config = (MainForm.COMMCONFIG)Marshal.PtrToStructure(buffer, typeof(MainForm.COMMCONFIG));
                Assert.Equal(new[] { 28, 8, 2, 2, 0x11, 1 }, new[] { (int)config.dcb.DcbLength, config.dcb.ByteSize,
                    config.dcb.ParityMode, config.dcb.StopBitsMode, config.dcb.XonChar, config.dwProviderSubType });
            }
            finally
            {
                // Freed in finally so the unmanaged buffer is released even when an assertion
                // throws.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
