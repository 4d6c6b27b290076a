/*
 * Feeds ParseResponse canned bytes through ReadBuffer and ReadLength, then checks its result and
 * what a SerialDefaults block writes into the device's serial lists.
 */
using System.Collections.Generic;
using BelreNia.SerialDevices;
using Xunit;

namespace BelreNia.Tests
{
    public class ResponseParsingTests
    {
        private static FormUnderTest FormWithResponse(byte[] response)
        {
            var form = new FormUnderTest();
            form.Set("ReadBuffer", response);
            // ReadLength covers the whole array, so ParseResponse sees every byte of the response.
            form.Set("ReadLength", (uint)response.Length);
            return form;
        }

        [Fact]
        public void TheBareCompletionMarkIsASuccess()
        {
            Assert.True((bool)FormWithResponse(new byte[] { 0x8F, 0x8F }).Call("ParseResponse"));
        }

        [Fact]
        public void ASerialDefaultsBlockSetsTheSerialListsDefaults()
        {
            // Header of the SerialDefaults target, type 0x80, then the block up to its closing NUL.
            int target = (int)CommandTarget.SerialDefaults;
            // SerialDefaults is 33 (0x21), so the header bytes are 0x81 and 0x8A, followed by the
            // type byte 0x80.
            var response = new List<byte> { (byte)(0x80 | (target & 0x0F)), (byte)(0x88 | (target >> 4)), 0x80 };
            var block = new byte[84];
            for (int i = 0; i < block.Length; i++)
            {
                block[i] = 0x20;
            }
            block[80] = 0x24;
            block[81] = 0x2A;
            block[82] = 0x93;
            block[83] = 0x21;
            response.AddRange(block);
            // The NUL closes the block, and 0x8F 0x8F is the same completion mark that counts as
            // success on its own.
            response.AddRange(new byte[] { 0x00, 0x8F, 0x8F });
            var form = FormWithResponse(response.ToArray());
            var device = new SerialOnlyDevice();
            form.Set("DeviceInfo", device);
            // The form's constructor never ran, so the device and ReceivedData that ParseResponse
            // works with are supplied here.
            form.Set("receivedData", new ReceivedData());

            Assert.True((bool)form.Call("ParseResponse"));

            BaseInfo.SerialInfo serial = device.serialInfo;
            Assert.Equal(
                new[] { "1", "0", "0", "1", "0", "1", "3", "3" },
                new[] { serial.busyConditions.defaultVal, serial.busyThreshold.defaultVal, serial.flowControl.defaultVal, serial.printerBusy.defaultVal,
                        serial.hostBusy.defaultVal, serial.Break.defaultVal, serial.baudRate.defaultVal, serial.parity.defaultVal });
            // Beyond the strings, the parity default must be one of the keys that the parity list
            // offers.
            Assert.True(serial.parity.items.ContainsKey(int.Parse(serial.parity.defaultVal)));
            Assert.True(form.Get<bool>("DefaultsLoaded"));
        }
    }
}
