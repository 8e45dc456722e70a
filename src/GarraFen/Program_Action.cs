/*
 * Packed action settings holding a 32-bit enable word and an erase type.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Program_Action
    {
        public uint actionEnable;
        public uint eraseType;
    }
}
