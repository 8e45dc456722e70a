/*
 * Ten item kinds numbered 0 to 9, in the same order as the fields of Item_InfoList and Items.
 */
namespace GarraFen
{
    public enum Item_Type
    {
        Target_Info=0,
        Target_Code,
        Target_Data,
        Target_OptionByte,
        Target_UserOption,
        Target_DesignOption,
        Program_Setting,
        ErasePage_Setting,
        WPR_Setting,
        Target_Boot
    }
}
