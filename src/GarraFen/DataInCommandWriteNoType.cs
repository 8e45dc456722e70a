/*
 * Write request header: start address, length and the first 48 data bytes, giving 56 bytes in all.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    public struct DataInCommandWriteNoType
    {
        public uint StartAddress;
        public uint DataLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public byte[] FirstFrameData;
    }
}
