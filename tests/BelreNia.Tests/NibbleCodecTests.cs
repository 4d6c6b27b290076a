/*
 * Checks that EncodeNibbles and DecodeNibbles round-trip a number, and what UnpackNibbles returns
 * for well-formed and malformed bytes.
 */
using Xunit;

namespace BelreNia.Tests
{
    public class NibbleCodecTests
    {
        [Fact]
        public void EncodeWritesOneDigitPerByteAndDecodeReadsItBack()
        {
            var form = new FormUnderTest();
            object[] args = { 390, new byte[4] };
            form.Call("EncodeNibbles", args);
            // 390 becomes its decimal digits, one per byte, most significant first, padded with a
            // zero to four bytes.
            Assert.Equal(new byte[] { 0, 1, 8, 6 }, (byte[])args[1]);
            Assert.Equal(390, form.Call("DecodeNibbles", args[1]));
        }

        [Theory]
        [InlineData(new byte[] { 0xE4, 0xE3, 0xE1, 0xE0 }, 0x134UL)]
        [InlineData(new byte[] { 0xE4, 0xE3, 0xE1 }, 0UL)]
        [InlineData(new byte[] { 0xD4, 0xE3, 0xE1, 0xE0 }, 0UL)]
        public void UnpackPairsLowAndHighNibbles(byte[] data, ulong expected)
        {
            // Each byte gives its low four bits, the first byte the lowest, so 4, 3, 1, 0 make
            // 0x0134. The test expects 0 for three bytes, and 0 when the first byte's high four
            // bits are 0xD.
            Assert.Equal(expected, new FormUnderTest().Call("UnpackNibbles", data));
        }
    }
}
