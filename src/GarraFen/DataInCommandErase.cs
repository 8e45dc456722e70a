/*
 * Erase request holding start address, length, partition type and erase type, all 32-bit.
 */
namespace GarraFen
{
    public struct DataInCommandErase
    {
        public uint StartAddr;
        public uint DataLength;
        public uint PartitionType;
        public uint EraseType;
    }
}
