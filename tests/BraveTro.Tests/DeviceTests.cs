/*
 * Drives the forms and Basic against the DeviceManagement in this process, whose behaviour
 * SOLLADOR_HID_* environment variables steer. Each test clears the variables it sets, so the
 * defaults apply again afterwards. The programmer state in DeviceManagement is static and shared:
 * the target memory, the bootloader mode and the flash list last across tests. Tests that enter
 * the bootloader therefore send the reboot report so the application device reappears.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GarraFen;
using Sollador.USBHidDevice;
using Xunit;

namespace BraveTro.Tests
{
    /// <summary>
    /// Forms and classes that talk to the programmer, here the stand-in under stubs/.
    /// </summary>
    public class DeviceTests
    {
        static string LabelText(Form form, string name)
        {
            // Searches all child controls; indexing [0] throws if no control has that name.
            return form.Controls.Find(name, true)[0].Text;
        }

        [Fact]
        public void VersionInformationShowsTheProgrammerVersions()
        {
            // The labels are checked right after construction, so the form fills them without
            // being shown.
            Main.FindProgrammer();
            using (VersionInformation form = new VersionInformation())
            {
                // Compared against the default SOLLADOR_HID_HW_VERSION and SOLLADOR_HID_FW_VERSION
                // texts, split at 'V' into date and version.
                Assert.Equal("02.01.00", LabelText(form, "label_HWVersion"));
                Assert.Equal("2023/11/02", LabelText(form, "label_HWDate"));
                Assert.Equal("01.00.00", LabelText(form, "label_FWVersion"));
                Assert.Equal("2024/03/18", LabelText(form, "label_FWDate"));
            }
            // "0" makes findHidDevices find nothing, so the form falls back to zeros.
            Environment.SetEnvironmentVariable("SOLLADOR_HID_ATTACHED", "0");
            try
            {
                using (VersionInformation form = new VersionInformation())
                {
                    Assert.Equal("00.00.00", LabelText(form, "label_HWVersion"));
                    Assert.Equal("0000/00/00", LabelText(form, "label_FWDate"));
                }
            }
            finally
            {
                // Setting null removes the variable, so the default "1" applies again.
                Environment.SetEnvironmentVariable("SOLLADOR_HID_ATTACHED", null);
            }
        }

        [Fact]
        public void UpgradeFirmwareDownloadsTheFileAndRestartsTheProgrammer()
        {
            // GetTempFileName creates an empty file, which the reboot command then overwrites with
            // the flash contents.
            string flashFile = Path.GetTempFileName();
            string firmware = Main.firmwarePath + "GarraFen_FW_APP_V01.00.00.bin";
            byte[] image = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            Directory.CreateDirectory(Main.firmwarePath);
            // The image goes into Main.firmwarePath, which already ends with a separator.
            File.WriteAllBytes(firmware, image);
            Environment.SetEnvironmentVariable("SOLLADOR_HID_FLASH_FILE", flashFile);
            try
            {
                Main.FindProgrammer();
                UpgradeFirmware form = new UpgradeFirmware();
                // Shown non-modally so the loop below can pump messages while the form works.
                form.Show();
                Stopwatch watch = Stopwatch.StartNew();
                // Waits at most 30 seconds for the form to dispose itself.
                while (!form.IsDisposed && watch.Elapsed.TotalSeconds < 30)
                {
                    Application.DoEvents();
                }
                // If the form is still open, the failure message shows its progress label.
                Assert.True(form.IsDisposed, form.IsDisposed ? "" : form.Controls.Find("label_process", true)[0].Text);

                // Two 2048-byte packages; the second is padded with zeros.
                byte[] expected = image.Concat(new byte[4096 - 3000]).ToArray();
                Assert.Equal(expected, File.ReadAllBytes(flashFile));
                int Vid = 0x0483, Pid = 0x5751;
                // The reboot command clears bootloader mode, so the application VID and PID are
                // found again.
                Assert.True(new DeviceManagement().findHidDevices(ref Vid, ref Pid));
            }
            finally
            {
                Environment.SetEnvironmentVariable("SOLLADOR_HID_FLASH_FILE", null);
                // Runs even when an assertion fails, so no firmware file is left behind.
                File.Delete(firmware);
                File.Delete(flashFile);
            }
        }

        [Fact]
        public void TargetDataWrittenInBlocksReadsBackAndVerifies()
        {
            // 1100 is a multiple of neither 48 nor 56, so the last frame is only partly filled.
            byte[] data = Enumerable.Range(0, 1100).Select(i => (byte)(i * 13 + i / 256 + 1)).ToArray();
            byte[] back = new byte[1100];
            uint errAddress = 0;
            Main.FindProgrammer();
            using (VersionInformation form = new VersionInformation())
            {
                Assert.True(form.WriteFile(CommandName.LinkBasic_Frame_WriteData, CommandName.LinkBasic_Frame_WriteDataContinue, data, 0x08000000, 1100, 0));
                Assert.True(form.ReadData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, ref back, 0x08000000, 1100, 0));
                Assert.Equal(data, back);
                byte[] shifted = new byte[4 + 1100];
                // The last argument is an offset into the buffer, so the data lands from index 4.
                Assert.True(form.ReadData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, ref shifted, 0x08000000, 1100, 4));
                Assert.Equal(data, shifted.Skip(4).ToArray());
                Assert.True(form.VerifyData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, shifted, 0x08000000, 1100, 4, ref errAddress));
                Assert.True(form.VerifyData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, data, 0x08000000, 1100, 0, ref errAddress));
                data[1050] ^= 0xFF;
                // Flipping a single byte breaks verification.
                Assert.False(form.VerifyData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, data, 0x08000000, 1100, 0, ref errAddress));
                // errAddress is the start address plus the index of the first difference, here
                // 1050.
                Assert.Equal(0x08000000u + 1050, errAddress);
            }
            using (UpgradeFirmware form = new UpgradeFirmware())
            {
                // UpgradeFirmware must find its device and set SelectedDeviceIndex before ReadData
                // can talk to it.
                form.FindTheHid();
                form.SelectedDeviceIndex = form.GetDeviceIndex(form.SelectedDevicePath);
                byte[] shifted = new byte[4 + 1100];
                Assert.True(form.ReadData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, ref shifted, 0x08000000, 1100, 4));
                // Reads what VersionInformation wrote, since the target memory is shared.
                Assert.Equal(back, shifted.Skip(4).ToArray());
                Assert.True(form.VerifyData(CommandName.LinkBasic_Frame_ReadData, CommandName.LinkBasic_Frame_ReadDataContinue, shifted, 0x08000000, 1100, 4, ref errAddress));
            }
        }

        [Fact]
        public void BasicSendsEachProgrammerCommand()
        {
            Basic basic = new Basic();
            string firmware = "", hardware = "";
            Assert.True(basic.ReadAppFirmwareVersion(ref firmware));
            // Trailing NULs are trimmed because the reply data is padded with zeros.
            Assert.Equal("2024/03/18V01.00.00", firmware.TrimEnd('\0'));
            Assert.True(basic.ReadAppHardwareVersion(ref hardware));
            Assert.Equal("2023/11/02V02.01.00", hardware.TrimEnd('\0'));
            Assert.True(basic.SetPowerOff());
            Assert.True(basic.SetPowerOn());
            Assert.True(basic.SetVADJValue(3300));
            Assert.False(basic.SetVADJValue(0));

            string flashFile = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("SOLLADOR_HID_FLASH_FILE", flashFile);
            // findHidDevices checks the shared mode on each call, so this instance, made in
            // application mode, can find the bootloader later.
            DeviceManagement bootloader = new DeviceManagement();
            Main.FindProgrammer();
            // The version form sends the same RunBootloader command.
            foreach (Func<bool> runBootloader in new Func<bool>[] { basic.RunBootloader, () => new VersionInformation().RunBootloader() })
            {
                try
                {
                    Assert.True(runBootloader());
                    // The application programmer is gone, so the next command finds no device.
                    Assert.False(basic.SetPowerOn());
                    int Vid = 0x1209, Pid = 0xBABE;
                    Assert.True(bootloader.findHidDevices(ref Vid, ref Pid));
                }
                finally
                {
                    // "BTLDCMD" followed by 0x01 in a 128-byte report writes the flash file and
                    // leaves bootloader mode. If the switch failed, the device is not open and the
                    // report does nothing.
                    byte[] reboot = new byte[128];
                    Encoding.ASCII.GetBytes("BTLDCMD\x01").CopyTo(reboot, 0);
                    bootloader.WriteReportToDevice(0, reboot);
                }
            }
            Environment.SetEnvironmentVariable("SOLLADOR_HID_FLASH_FILE", null);
            File.Delete(flashFile);
        }

        [Fact]
        public void VersionTextIsCutAndComparedWithTheSupportedVersion()
        {
            using (UpgradeFirmware form = new UpgradeFirmware())
            {
                string version = "", date = "";
                // Trailing NULs are dropped, and the text is split at 'V'.
                form.GetDeviceAPPVersionInformation("2024/03/18V01.02.03\0\0", ref version, ref date);
                Assert.Equal("01.02.03", version);
                Assert.Equal("2024/03/18", date);
                // Only the part from 'V' onward is compared with the supported version.
                Assert.True(form.CheckVersionInfo("2024/03/18V01.02.03", "V01.02.03"));
                Assert.False(form.CheckVersionInfo("2024/03/18V01.02.03", "V01.02.04"));
                // A mismatch returns false whether or not a date precedes the version.
                Assert.False(form.CheckVersionInfo("V01.02.03", "V01.02.04"));
            }
        }
    }
}
