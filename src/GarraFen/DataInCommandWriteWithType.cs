/*
 * Write request with a 32-bit type field, which leaves 44 first-frame bytes, so 4+4+4+44 also
 * totals 56.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    public struct DataInCommandWriteWithType
    {
        public uint StartAddress;
        public uint DataLength;
        public uint Type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 44)]
        public byte[] FirstFrameData;
    }

}
