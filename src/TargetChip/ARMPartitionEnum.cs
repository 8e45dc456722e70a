/*
 * ARM partition kinds numbered from 0: BOOT first, then ROM, DATA and three option areas.
 */
namespace TargetChip
{
    public enum ARMPartitionEnum
    {
        BOOT=0, ROM, DATA, OPTByte, UserOPT, DesignOPT
    }
}
