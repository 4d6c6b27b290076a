/*
 * Checks the byte layout that the three frame builders produce, and how QueueCommandFrame splits a
 * target over two header bytes and refuses one that does not fit.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BelreNia.Tests
{
    public class CommandFrameTests
    {
        [Theory]
        [InlineData("BuildBluetoothCommand", new byte[] { 22, 27, 73, 70, 66, 84 })]
        [InlineData("BuildLanCommand", new byte[] { 22, 27, 73, 70, 87, 76 })]
        [InlineData("BuildSerialCommand", new byte[] { 22, 27, 73, 70, 83, 67 })]
        public void BuildersLayOutPrefixLengthZerosParametersAndData(string builder, byte[] prefix)
        {
            var frame = (List<byte>)new FormUnderTest().Call(builder, 1, 35, new byte[] { 0x41 });
            // With parameters 1 and 35 and one data byte, the frame is the builder's six-byte
            // prefix, then a length of 3 matching those three bytes, then three zeros, then 1, 35
            // and 0x41.
            Assert.Equal(prefix.Concat(new byte[] { 3, 0, 0, 0, 1, 35, 0x41 }), frame);
        }

        [Fact]
        public void QueueSplitsTheTargetOverTwoHeaderBytesAndRefusesOneAbove3F()
        {
            var form = new FormUnderTest();
            var outgoing = new List<byte>();
            form.Set("OutgoingBytes", outgoing);

            Assert.True((bool)form.Call("QueueCommandFrame", new byte[] { 0xAA }, (CommandTarget)0x25));
            Assert.False((bool)form.Call("QueueCommandFrame", new byte[] { 0xBB }, (CommandTarget)0x40));

            // Target 0x25 gives 0x05 from its low four bits and 0x0A, which is 0x08 plus its high
            // bits 2. The refused 0x40 adds nothing, so the count stays at 7.
            Assert.Equal(new byte[] { 0x12, 0x71, 0x05, 0x12, 0x71, 0x0A, 0xAA }, outgoing);
            Assert.Equal(7, form.Get<int>("QueuedByteCount"));
        }
    }
}
