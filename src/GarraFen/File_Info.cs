/*
 * Packed file image: the storage header followed by the item payload block.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct File_Info
    {
        public Store_Info StoreInfo; //存储信息
        public Items Items;      //项目
    }
}
