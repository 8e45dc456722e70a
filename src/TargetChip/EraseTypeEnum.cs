/*
 * Erase kinds numbered from 1, so the value zero names no member.
 */
namespace TargetChip
{
    public enum EraseTypeEnum
    {
        ChipErase=1, SectorErase, pageErase, ByteErase
    }
}
