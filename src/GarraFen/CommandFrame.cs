/*
 * Marshalled command packet holding a command code, a packet sequence number and a 56-byte inline
 * payload.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    public struct CommandFrame
    {
        public CommandName Name;
        public uint PacketNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 56)]
        public byte[] Data;
    }
}
