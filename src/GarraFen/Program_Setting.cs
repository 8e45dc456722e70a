/*
 * Packed grouping of action settings, function settings and a 32-bit space-enable word, stored in
 * that order.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Program_Setting
    {
        public Program_Action ProgramAction;
        public Program_Function ProgramFunction;
        public uint spaceEnable;
    }
}
