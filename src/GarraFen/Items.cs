/*
 * Packed payload block with one member per item kind, in Item_Type order. The code, data, boot,
 * erase-page, WRP and DesignOption members wrap variable-length byte arrays, while the rest are
 * fixed fields.
 */
using System.Runtime.InteropServices;

namespace GarraFen
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Items
    {
        public Target_Info TargetInfo;
        public Target_Code TargetCode;
        public Target_Data TargetData;
        public Target_OptionByte TargetOptionByte;
        public Target_UserOption TargetUserOption;
        public Target_DesignOption TargetDesignOption;
        public Program_Setting ProgramSetting;
        public ErasePage_Setting ErasePageSetting;
        public WRP_Setting WRPSetting;
        public Target_Boot TargetBoot;
    }
}
