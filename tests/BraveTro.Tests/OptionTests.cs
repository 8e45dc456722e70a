/*
 * Drives the Option Byte and User Option dialogs after a chip file load. It checks that OK packs
 * the chosen values into words stored in both Main.UIFileInfo and Main.GlobalFileInfo, and that
 * reopening a dialog shows them again.
 */
using System.Windows.Forms;
using GarraFen;
using Xunit;

namespace BraveTro.Tests
{
    public class OptionTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too and takes the first match, so a missing name throws on
            // the empty array.
            return (T)form.Controls.Find(name, true)[0];
        }

        static void PressOK(Form form)
        {
            // Showing the form and pumping messages lets it load and makes the button visible
            // before the click.
            form.Show();
            Application.DoEvents();
            Find<Button>(form, "button_OK").PerformClick();
        }

        static uint[] Words(object option)
        {
            return Main.BytesToUInt32Array(StructConvertByte.StructToBytes(option));
        }

        [Fact]
        public void OptionByteStoresThePackedWordsAndShowsThemAgain()
        {
            using (Main main = new Main())
            {
                // Main is disposed at once, but the loaded chip data stays in static fields that
                // the dialogs read.
                main.LoadChipFile(MainTests.ChipFile);
            }
            using (OptionByte form = new OptionByte())
            {
                Assert.True(Find<RadioButton>(form, "RDP_170").Checked);
                Find<RadioButton>(form, "RDP_187").Checked = true;
                Find<TextBox>(form, "Data0_0").Text = "3c";
                PressOK(form);
            }
            // Choosing 0xBB (RDP_187) and typing 3c gives 0x00FF44BB and 0x00FFC33C, each value
            // byte followed by its complement.
            Assert.Equal(new uint[] { 0x00FF44BB, 0x00FFC33C, 0x00FF00FF, 0x00FF00FF }, Words(Main.UIFileInfo.Items.TargetOptionByte));
            Assert.Equal(Main.UIFileInfo.Items.TargetOptionByte, Main.GlobalFileInfo.Items.TargetOptionByte);
            using (OptionByte form = new OptionByte())
            {
                Assert.True(Find<RadioButton>(form, "RDP_187").Checked);
                Assert.False(Find<RadioButton>(form, "RDP_170").Checked);
                Assert.Equal("3c", Find<TextBox>(form, "Data0_0").Text);
            }
        }

        [Fact]
        public void UserOptionStoresThePackedWordAndAnEmptyTextboxKeepsIt()
        {
            using (Main main = new Main())
            {
                main.LoadChipFile(MainTests.ChipFile);
            }
            using (UserOption form = new UserOption())
            {
                // The shown value comes from the default word 0x00FF00FF.
                Assert.Equal("ff", Find<TextBox>(form, "OPT0_0").Text);
                Find<TextBox>(form, "OPT0_0").Text = "5a";
                PressOK(form);
            }
            Assert.Equal(new uint[] { 0x00FFA55A }, Words(Main.UIFileInfo.Items.TargetUserOption));
            Assert.Equal(Main.UIFileInfo.Items.TargetUserOption, Main.GlobalFileInfo.Items.TargetUserOption);
            // Neither an empty box nor non-hex text may change the stored 0x00FFA55A.
            foreach (string text in new[] { "", "zz" })
            {
                using (UserOption form = new UserOption())
                {
                    Assert.Equal("5a", Find<TextBox>(form, "OPT0_0").Text);
                    Find<TextBox>(form, "OPT0_0").Text = text;
                    PressOK(form);
                }
                Assert.Equal(new uint[] { 0x00FFA55A }, Words(Main.UIFileInfo.Items.TargetUserOption));
            }
        }
    }
}
