/*
 * Fixes the conversion rules of Di.DataConvert and the byte sizes StructConvertByte gives the
 * protocol structs.
 */
using Di;
using GarraFen;
using Xunit;

namespace BraveTro.Tests
{
    public class ConvertTests
    {
        [Fact]
        public void DataConvertRules()
        {
            // Bytes come out in reverse order.
            Assert.Equal("34 12", DataConvert.ByteArrayToString(new byte[] { 0x12, 0x34 }, " "));
            // An empty piece is skipped, and the "0x" prefix is optional.
            Assert.Equal(new byte[] { 0x1F, 0x20 }, DataConvert.StringToBytes("0x1F,,20", new[] { "," }, 16));
            // One bad piece makes the whole result null.
            Assert.Null(DataConvert.StringToBytes("0x1F,zz", new[] { "," }, 16));
        }

        [Fact]
        public void ProtocolStructsHaveTheirFrameSizes()
        {
            // The 64 bytes match HIDComm's receive buffer.
            Assert.Equal(64, StructConvertByte.StructToBytes(new CommandFrame { Data = new byte[56] }).Length);
            Assert.Equal(56, StructConvertByte.StructToBytes(new DataInCommandWriteNoType { FirstFrameData = new byte[48] }).Length);
            Assert.Equal(56, StructConvertByte.StructToBytes(new DataInCommandWriteWithType { FirstFrameData = new byte[44] }).Length);
        }
    }
}
