/*
 * Sends device commands through one HIDComm object and turns the replies into results: firmware
 * and hardware version text, starting the bootloader, switching an output off or on, and setting a
 * VADJ voltage. Every method passes a CommandName, an optional payload and a receive buffer to
 * ExchangeOutInData, and returns false when that exchange returns false. The power methods then
 * read the four reply bytes as a little-endian integer and check it: 0 after switching off, 1
 * after switching on, and anything nonzero after setting the voltage.
 */
using System.Text;

namespace GarraFen
{
    public class Basic
    {
        /// <summary>
        /// Each Basic instance creates and keeps its own HIDComm, and every command below goes
        /// through it.
        /// </summary>
        HIDComm hidcomm = new HIDComm();

        public enum PowerState
        {
            OFF,
            VADJ,
        }

        public bool ReadAppFirmwareVersion(ref string VersionInfo)
        {
            // The reply bytes are decoded one character per byte, so a 27-byte buffer gives a
            // 27-character string, and zero bytes appear as '\0' characters in it.
            byte[] revBuffer = new byte[27];
            if (!hidcomm.ExchangeOutInData(CommandName.LinkBasic_LowerInfo_ReadAppFirmwareVersion, null, ref revBuffer))
            {
                return false;
            }
            VersionInfo = Encoding.ASCII.GetString(revBuffer);
            return true;
        }
        public bool ReadAppHardwareVersion(ref string VersionInfo)
        {
            byte[] revBuffer = new byte[27];
            if (!hidcomm.ExchangeOutInData(CommandName.LinkBasic_LowerInfo_ReadHardwareVersion, null, ref revBuffer))
            {
                return false;
            }
            VersionInfo = Encoding.ASCII.GetString(revBuffer);
            return true;
        }
        public bool RunBootloader()
        {
            // No reply buffer is prepared for this command, so success depends only on what
            // ExchangeOutInData returns.
            byte[] revBuffer = null;
            if (!hidcomm.ExchangeOutInData(CommandName.LinkBasic_LowerInfo_RunBootloader, null, ref revBuffer))
            {
                return false;
            }
            return true;
        }
        public bool SetPowerOff()
        {
            byte[] revBuffer = new byte[4];
            if (!hidcomm.ExchangeOutInData(CommandName.LinkBasic_Power_SetOutOff, null, ref revBuffer))
            {
                return false;
            }
            // The reply is rebuilt little-endian from bytes 0 to 3, and it must equal 0 (bytes 00
            // 00 00 00) or the call counts as failed.
            if (((revBuffer[0]) | (revBuffer[1] << 8) | (revBuffer[2] << 16) | (revBuffer[3] << 24)) != 0)
            {
                return false;
            }
            return true;
        }
        public bool SetPowerOn()
        {
            byte[] revBuffer = new byte[4];
            if (!hidcomm.ExchangeOutInData(CommandName.LinkBasic_Power_SetOutOn, null, ref revBuffer))
            {
                return false;
            }
            // This uses the same decoding as SetPowerOff, but here the reply must equal 1, that
            // is, bytes 01 00 00 00.
            if (((revBuffer[0]) | (revBuffer[1] << 8) | (revBuffer[2] << 16) | (revBuffer[3] << 24)) != 1)
            {
                return false;
            }
            return true;
        }
        public bool SetVADJValue(uint VoltValue)
        {
            byte[] sendBuffer = new byte[4];
            byte[] revBuffer = new byte[4];

            // The voltage is sent least significant byte first; for example, 3300 = 0x00000CE4
            // becomes E4 0C 00 00.
            sendBuffer[0] = (byte)(VoltValue);
            sendBuffer[1] = (byte)(VoltValue >> 8);
            sendBuffer[2] = (byte)(VoltValue >> 16);
            sendBuffer[3] = (byte)(VoltValue >> 24);
            if (!hidcomm.ExchangeOutInData(CommandName.LinkBasic_Power_SetVADJVoltage, sendBuffer, ref revBuffer))
            {
                return false;
            }
            // After the cast to uint, <= 0 is true only for a zero reply; bytes FF FF FF FF give
            // 0xFFFFFFFF and pass.
            if ((uint)((revBuffer[0]) | (revBuffer[1] << 8) | (revBuffer[2] << 16) | (revBuffer[3] << 24)) <= 0)
            {
                return false;
            }
            return true;
        }
    }
}
