/*
 * Exercises the main window and the chip-file reader. Loading the bundled GF32F030 chip file
 * should fill the static reader and the default option words, malformed JSON should throw, and the
 * reader's string helpers should convert as expected.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GarraFen;
using JsonReader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraveTro.Tests
{
    public class MainTests
    {
        /// <summary>
        /// The path is resolved from the test output folder, so the chip file must be copied there.
        /// </summary>
        public static readonly string ChipFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChipFile", "GF32F030.json");

        [Fact]
        public void MainWindowStartsWithItsMenu()
        {
            using (Main main = new Main())
            {
                // Showing the form and pumping messages runs its load before the menu is read.
                main.Show();
                Application.DoEvents();
                Assert.True(main.Visible);
                string[] items = main.MainMenuStrip.Items.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
                Assert.Equal(new[] { "打开芯片文件", "Option Byte", "User Option", "版本信息", "固件升级" }, items);
                main.Close();
            }
        }

        [Fact]
        public void LoadingTheShippedChipFileFillsTheReaderAndTheOptionWords()
        {
            using (Main main = new Main())
            {
                Assert.True(main.LoadChipFile(ChipFile));

                ChipFileReader reader = Main.GlobalJsonData.chipFileReader;
                Assert.Equal("GF32F030", reader.GetChipName());
                Assert.Equal(0x08000000u, reader.GetChipROMAddrStart());
                Assert.Equal(65536u, reader.GetChipROMSize());
                Assert.True(reader.GetChipOptionByteEnable());
                Assert.Equal(new[] { "RDP", "Data0" }, reader.jsonChipInfo.OptionList.Select(option => option.strName).ToArray());
                Assert.Equal(3, reader.jsonChipInfo.OptionList[0].itemList.Count);
                Assert.Equal("OPT0", reader.jsonChipInfo.UserOptionList.Single().strName);

                // Each 32-bit word holds a value byte with its complement in the next byte: the
                // RDP default 0xAA sits with 0x55, and the other words hold 0xFF with 0x00.
                Assert.Equal(new uint[] { 0x00FF55AA, 0x00FF00FF, 0x00FF00FF, 0x00FF00FF },
                    Main.BytesToUInt32Array(StructConvertByte.StructToBytes(Main.UIFileInfo.Items.TargetOptionByte)));
                Assert.Equal(new uint[] { 0x00FF00FF },
                    Main.BytesToUInt32Array(StructConvertByte.StructToBytes(Main.UIFileInfo.Items.TargetUserOption)));
                // Loading a chip file enables the Option Byte and User Option menus.
                Assert.True(main.MainMenuStrip.Items[1].Enabled);
                Assert.True(main.MainMenuStrip.Items[2].Enabled);
                Assert.Contains("GF32F030", main.Text);
            }
        }

        [Fact]
        public void MalformedChipJsonThrowsToTheCaller()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "{ \"BASIC_INFO\": ");
                // ThrowsAny accepts any Json.NET exception subtype, and the parser lets the error
                // reach the caller.
                Assert.ThrowsAny<Newtonsoft.Json.JsonException>(() => new ChipFileReader().ParseChipJson(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ChipFileReaderHelpers()
        {
            ChipFileReader reader = new ChipFileReader();
            Assert.Equal("00000002", reader.EnumKeywordCode(typeof(ChipFileReader.MemoryNameValue), "DATA"));
            // Keyword lookup is case-sensitive and gives an empty string when nothing matches.
            Assert.Equal("", reader.EnumKeywordCode(typeof(ChipFileReader.MemoryNameValue), "data"));
            // Bytes come out low byte first, and an odd count of digits leaves the top digit as
            // its own byte, so "ABC" gives BC then 0A.
            Assert.Equal(new byte[] { 0x34, 0x12 }, reader.StringToHEXArray("0x1234"));
            Assert.Equal(new byte[] { 0xBC, 0x0A }, reader.StringToHEXArray("ABC"));
        }
    }
}
