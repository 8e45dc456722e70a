/*
 * Packed wrapper that holds the erase-page bytes as a variable-length managed array.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ErasePage_Setting
    {
        public byte[] erasePage;
    }
}
