/*
 * Packed wrapper that holds the code image as a variable-length byte array.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Target_Code
    {
        public byte[] Code;
    }
}
