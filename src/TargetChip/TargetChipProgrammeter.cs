/*
 * Declares an empty internal class TargetChipProgrammeter with no members.
 */
namespace TargetChip
{
    class TargetChipProgrammeter
    {
    }
}
