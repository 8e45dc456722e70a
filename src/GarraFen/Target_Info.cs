/*
 * Packed target description: four 16-bit version and ID fields, then a 20-character product name
 * marshalled inline, then the four 32-bit device fields. The device fields therefore start right
 * after the name, and resizing ProductNameSize shifts them.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Target_Info
    {
        public ushort TargetInfoVersion;    //目标信息区版本
        public ushort WriterVersion;        //烧录器版本
        public ushort ProjectID;            //项目ID
        public ushort ProductID;            //产品ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = InfoItemSize.ProductNameSize)]
        public char[] ProductName;          //产品名称--用于质检
        public uint DeviceAddrStart;       //器件可操作的起始地址
        public uint DeviceSize;            //目标芯片大小
        public uint DevicePageSize;        //器件页单元大小
        public uint DeviceBlankValue;      //器件空白页默认值
    }
}
