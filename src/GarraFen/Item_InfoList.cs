using System.Runtime.InteropServices;

namespace GarraFen
{
    /// <summary>
    /// Ten packed Item_Info entries whose field order matches Item_Type from Target_Info through
    /// Target_Boot. The nth field therefore describes the item whose enum value is n.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Item_InfoList
    {
        public Item_Info ItemInfoTargetInfo;
        public Item_Info ItemInfoTargetCode;
        public Item_Info ItemInfoTargetData;
        public Item_Info ItemInfoTargetOptionByte;
        public Item_Info ItemInfoTargetUserOption;
        public Item_Info ItemInfoTargetDesignOption;
        public Item_Info ItemInfoProgramSetting;
        public Item_Info ItemInfoErasePageSetting;
        public Item_Info ItemInfoWRPSetting;
        public Item_Info ItemInfoTargetBoot;
    }
}
