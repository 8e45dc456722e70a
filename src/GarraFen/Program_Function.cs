/*
 * Packed function settings: an enable word, RDP level, rolling-code length, address and step, two
 * 8-byte inline bounds, and a limit count. The packed size is 5×4 + 8 + 8 + 4 = 40 bytes.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Program_Function
    {
        public uint functionEnable;
        public uint RDPLevel;
        public uint rollingCodeLen;
        public uint rollingCodeAddr;
        public uint rollingCodeStep;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = InfoItemSize.RollingCodeSize)]
        public byte[] rollingCodeMin;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = InfoItemSize.RollingCodeSize)]
        public byte[] rollingCodeMax;
        public uint limitTimes;
    }
}
