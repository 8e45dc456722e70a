using System;
using Sollador.USBHidDevice;

namespace GarraFen
{
    /// <summary>
    /// One command exchange with the first programmer found (VID 0x0483, PID 0x5751). Every reply
    /// must carry the sent packet number plus one, and the next command continues from the reply
    /// number plus one, as the forms do.
    /// </summary>
    public class HIDComm
    {
        DeviceManagement MyDeviceManagement = new DeviceManagement();
        uint PacketNumber = 0;

        /// <summary>
        /// Returns false when no programmer is found, the exchange fails or the packet number is
        /// wrong. A null ReceivedData discards the reply; otherwise at most 56 bytes are copied.
        /// </summary>
        public bool ExchangeOutInData(CommandName name, byte[] SendData, ref byte[] ReceivedData)
        {
            int Vid = 0x0483;
            int Pid = 0x5751;
            if (!MyDeviceManagement.findHidDevices(ref Vid, ref Pid))
            {
                return false;
            }
            CommandFrame SendCommand;
            SendCommand.Name = name;
            SendCommand.PacketNumber = PacketNumber;
            SendCommand.Data = new byte[56];
            if (SendData != null)
            {
                Array.Copy(SendData, SendCommand.Data, SendData.Length);
            }
            byte[] ReceiveBuffer = new byte[64];
            if (!MyDeviceManagement.InputAndOutputReports(0, false, StructConvertByte.StructToBytes(SendCommand), ref ReceiveBuffer, 5000))
            {
                return false;
            }
            CommandFrame ReceiveCommand = (CommandFrame)StructConvertByte.BytesToStruct(ReceiveBuffer, typeof(CommandFrame));
            if (ReceiveCommand.PacketNumber != SendCommand.PacketNumber + 1)
            {
                return false;
            }
            PacketNumber = ReceiveCommand.PacketNumber + 1;
            if (ReceivedData != null)
            {
                int length = ReceivedData.Length >= 56 ? 56 : ReceivedData.Length;
                Array.Copy(ReceiveCommand.Data, ReceivedData, length);
            }
            return true;
        }
    }
}
