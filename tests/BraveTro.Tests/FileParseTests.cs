/*
 * Writes small hex and binary files to temp paths and reads them with HexFileParse.ReadFile. It
 * checks the base address, length and byte image the parser exposes, along with the checksum
 * helpers, and deletes each file in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using FileParse;
using Xunit;

namespace BraveTro.Tests
{
    public class FileParseTests
    {
        /// <summary>
        /// A fresh Guid keeps file names apart across tests and runs, and the caller deletes the
        /// file.
        /// </summary>
        static string Write(string extension, Action<string> write)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            write(path);
            return path;
        }

        [Fact]
        public void ReadsHexWithExtendedAddressesAndAGap()
        {
            // The 04 record sets base 0x08000000, and data at offsets 0 and 8 give length 8 + 2 =
            // 10 with zeros in the gap; the blank line after the end record must not fail the
            // read.
            string path = Write(".hex", p => File.WriteAllLines(p, new[] { ":020000040800F2", ":04000000DEADBEEFC4", ":02000800AABB91", ":00000001FF", "" }));
            try
            {
                HexFileParse parse = new HexFileParse();
                Assert.True(parse.ReadFile(path));
                Assert.Equal(0x08000000u, parse.szBaseAddr);
                Assert.Equal(10u, parse.szTotalLength);
                Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 0, 0, 0, 0, 0xAA, 0xBB }, parse.szBin);
            }
            finally
            {
                File.Delete(path);
            }
            // Each segment record sets the base again: 0x10, then 0x20.
            path = Write(".hex", p => File.WriteAllLines(p, new[] { ":020000020001FB", ":02000000AABB99", ":020000020002FA", ":02000000CCDD55", ":00000001FF" }));
            try
            {
                HexFileParse parse = new HexFileParse();
                Assert.True(parse.ReadFile(path));
                Assert.Equal(0x10u, parse.szBaseAddr);
                // szBin is indexed from the lowest base 0x10, so the block at 0x20 ends at 0x22,
                // the length is 0x12 and its bytes start at index 0x10.
                Assert.Equal(0x12u, parse.szTotalLength);
                Assert.Equal(new byte[] { 0xCC, 0xDD }, parse.szBin.Skip(0x10).ToArray());
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadsBinFromAddressZero()
        {
            // The uppercase .BIN file is expected back as its raw bytes, starting at base 0.
            string path = Write(".BIN", p => File.WriteAllBytes(p, new byte[] { 1, 2, 3 }));
            try
            {
                HexFileParse parse = new HexFileParse();
                Assert.True(parse.ReadFile(path));
                Assert.Equal(0u, parse.szBaseAddr);
                Assert.Equal(3u, parse.szTotalLength);
                Assert.Equal(new byte[] { 1, 2, 3 }, parse.szBin);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void HexChecksumAndEndRecordRules()
        {
            // The fields 03+00+30+00+02+33+7A sum to 0xE2, whose two's complement is 0x1E, so a
            // last byte of 1F must fail the check.
            Assert.Equal(0x1E, HexFileParse.hexChecksum(":0300300002337A1E"));
            Assert.False(HexFileParse.checkHexChecksum(":0300300002337A1F"));

            // Without an end record, ReadFile returns false and leaves szBin null.
            string path = Write(".hex", p => File.WriteAllLines(p, new[] { ":04000000DEADBEEFC4" }));
            try
            {
                HexFileParse parse = new HexFileParse();
                Assert.False(parse.ReadFile(path));
                Assert.Null(parse.szBin);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
