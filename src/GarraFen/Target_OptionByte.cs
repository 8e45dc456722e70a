/*
 * Packed 16-byte option image that matches OptionByte field for field. RDP, USER, Data0, Data1 and
 * WRP0 to WRP3 are each followed by their n-prefixed byte.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Target_OptionByte
    {
        public byte RDP;
        public byte nRDP;
        public byte USER;
        public byte nUSER;
        public byte Data0;
        public byte nData0;
        public byte Data1;
        public byte nData1;
        public byte WRP0;
        public byte nWRP0;
        public byte WRP1;
        public byte nWRP1;
        public byte WRP2;
        public byte nWRP2;
        public byte WRP3;
        public byte nWRP3;
    }
}
