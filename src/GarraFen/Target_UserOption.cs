/*
 * Packed four-byte user option image: OPT0 and OPT1, each paired with its n-prefixed byte.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Target_UserOption
    {
        public byte OPT0;
        public byte nOPT0;
        public byte OPT1;
        public byte nOPT1;
    }
}
