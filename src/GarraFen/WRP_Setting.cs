/*
 * Packed wrapper that holds write-protection bytes as a variable-length array.
 */
using System.Runtime.InteropServices;
namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct WRP_Setting
    {
        public byte[] WRP;
    }
}
