// Stand-in for the USB HID library: no USB device is opened. Every instance in the process talks
// to one simulated programmer, set up from environment variables (see README):
//   SOLLADOR_HID_ATTACHED    "0" means no programmer is attached (default "1")
//   SOLLADOR_HID_FW_VERSION  firmware version text (default "2024/03/18V01.00.00")
//   SOLLADOR_HID_HW_VERSION  hardware version text (default "2023/11/02V02.01.00")
//   SOLLADOR_HID_FLASH_FILE  file the bootloader writes its flash to (default in the temp folder)
// Target data written with the LinkBasic_Frame_Write commands is kept in one memory and read back
// with the LinkBasic_Frame_Read commands; a byte never written reads 0xFF, as blank flash.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Sollador.USBHidDevice
{
    public class HidDevice
    {
        public string myDevicePathName;
        public int NumberOfInputBuffers = 32;
    }

    public class DeviceManagement
    {
        const int AppVid = 0x0483, AppPid = 0x5751, BootVid = 0x1209, BootPid = 0xBABE;
        const string AppDevicePath = "sim-hid-0483-5751";
        const string BootDevicePath = "sim-hid-1209-babe";

        // Shared by every instance: the programmer either runs its application or its bootloader.
        static bool bootloaderMode = false;
        static List<byte> flash = new List<byte>();
        static Dictionary<uint, byte> memory = new Dictionary<uint, byte>();
        static uint writeAddress, writeRemaining;

        List<HidDevice> devices = new List<HidDevice>();

        public int DeviceCount
        {
            get { return devices.Count; }
        }

        public HidDevice this[int index]
        {
            get { return devices[index]; }
        }

        static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        string CurrentPath
        {
            get { return bootloaderMode ? BootDevicePath : AppDevicePath; }
        }

        bool IsOpen(int deviceIndex, string path)
        {
            return deviceIndex >= 0 && deviceIndex < devices.Count
                && devices[deviceIndex].myDevicePathName == path && CurrentPath == path;
        }

        public bool findHidDevices(ref int Vid, ref int Pid)
        {
            devices.Clear();
            bool wanted = bootloaderMode ? (Vid == BootVid && Pid == BootPid) : (Vid == AppVid && Pid == AppPid);
            if (Setting("SOLLADOR_HID_ATTACHED", "1") != "0" && wanted)
            {
                devices.Add(new HidDevice { myDevicePathName = CurrentPath });
            }
            return devices.Count > 0;
        }

        /// <summary>
        /// Answers one 64-byte command frame (Name, PacketNumber, 56 data bytes) in application mode.
        /// </summary>
        public bool InputAndOutputReports(int deviceIndex, bool useControlTransfers, byte[] outputReport, ref byte[] inputReport, int timeout)
        {
            if (!IsOpen(deviceIndex, AppDevicePath) || outputReport == null || outputReport.Length < 64 || inputReport == null)
            {
                return false;
            }
            int name = BitConverter.ToInt32(outputReport, 0);
            uint packetNumber = BitConverter.ToUInt32(outputReport, 4);
            byte[] data = new byte[0];
            uint address = BitConverter.ToUInt32(outputReport, 8), length = BitConverter.ToUInt32(outputReport, 12);
            switch (name)
            {
                case 1:     // WriteData: StartAddress, DataLength, then the block's first 48 bytes
                    writeAddress = address;
                    writeRemaining = length;
                    StoreTarget(outputReport, 16, 48);
                    break;
                case 2:     // WriteDataContinue: the block's next 56 bytes
                    StoreTarget(outputReport, 8, 56);
                    break;
                case 4:     // ReadData
                case 5:     // ReadDataContinue
                    data = new byte[Math.Min(56, length)];
                    for (uint i = 0; i < data.Length; i++)
                    {
                        byte value;
                        data[i] = memory.TryGetValue(address + i, out value) ? value : (byte)0xFF;
                    }
                    break;
                case 8:     // ReadAppFirmwareVersion
                    data = Encoding.ASCII.GetBytes(Setting("SOLLADOR_HID_FW_VERSION", "2024/03/18V01.00.00"));
                    break;
                case 10:    // ReadHardwareVersion
                    data = Encoding.ASCII.GetBytes(Setting("SOLLADOR_HID_HW_VERSION", "2023/11/02V02.01.00"));
                    break;
                case 15:    // RunBootloader
                    bootloaderMode = true;
                    break;
                case 22:    // Power_SetOutOff
                    data = BitConverter.GetBytes(0);
                    break;
                case 23:    // Power_SetOutOn
                    data = BitConverter.GetBytes(1);
                    break;
                case 25:    // Power_SetVADJVoltage
                    data = new byte[4];
                    Array.Copy(outputReport, 8, data, 0, 4);
                    break;
            }
            byte[] reply = new byte[64];
            Array.Copy(BitConverter.GetBytes(name), 0, reply, 0, 4);
            Array.Copy(BitConverter.GetBytes(packetNumber + 1), 0, reply, 4, 4);
            Array.Copy(data, 0, reply, 8, Math.Min(data.Length, 56));
            Array.Copy(reply, inputReport, Math.Min(reply.Length, inputReport.Length));
            return true;
        }

        static void StoreTarget(byte[] report, int offset, uint most)
        {
            uint count = Math.Min(most, writeRemaining);
            for (uint i = 0; i < count; i++)
            {
                memory[writeAddress + i] = report[offset + i];
            }
            writeAddress += count;
            writeRemaining -= count;
        }

        /// <summary>
        /// Takes one 128-byte bootloader report: "BTLDCMD" then 0x00 erases the flash, "BTLDCMD" then
        /// 0x01 writes the flash to the flash file and restarts the application; anything else is
        /// appended to the flash.
        /// </summary>
        public bool WriteReportToDevice(int deviceIndex, byte[] report)
        {
            if (!IsOpen(deviceIndex, BootDevicePath) || report == null || report.Length != 128)
            {
                return false;
            }
            bool command = Encoding.ASCII.GetString(report, 0, 7) == "BTLDCMD";
            if (command && report[7] == 0x00)
            {
                flash.Clear();
            }
            else if (command && report[7] == 0x01)
            {
                File.WriteAllBytes(Setting("SOLLADOR_HID_FLASH_FILE", Path.Combine(Path.GetTempPath(), "sollador-hid-flash.bin")), flash.ToArray());
                bootloaderMode = false;
            }
            else
            {
                flash.AddRange(report);
            }
            return true;
        }

        public void CloseCommunications()
        {
            devices.Clear();
        }

        public void StopReceiveDeviceNotificationHandle()
        {
        }

        public bool SetInputReportBufferSize(HidDevice device, int size)
        {
            device.NumberOfInputBuffers = size;
            return true;
        }

        public bool GetInputReportBufferSize(HidDevice device)
        {
            return true;
        }

        public void ShutDown()
        {
            devices.Clear();
        }
    }
}
