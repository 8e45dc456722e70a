/*
 * Packed wrapper that holds the DesignOption bytes as a variable-length array.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Target_DesignOption
    {
        public byte[] Data;
    }
}
