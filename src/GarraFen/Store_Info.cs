/*
 * Packed storage header with identifier, CRC16 field, info size and file version, a 12-character
 * file ID, an item count, and an inline table of ten Item_Info entries, one per Item_Type value.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Store_Info
    {
        public uint IdentID;
        public uint Crc16;
        public uint InfoSize;
        public uint FileVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = InfoItemSize.FileIDSize)]
        public char[] FileID;
        public uint ItemCnt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = InfoItemSize.ItemInfoSize)]
        public Item_Info[] ItemInfo;
    }
}
