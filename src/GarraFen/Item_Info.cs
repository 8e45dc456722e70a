/*
 * Packed entry that locates one item by type, size, CRC16 field, storage start address and target
 * start address.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Item_Info
    {
        public Item_Type ItemType;
        public uint DataSize;
        public uint Crc16;
        public uint StoreAddrStart;
        public uint TargetAddrStart;
    }
}
