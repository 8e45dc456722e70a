/*
 * Read request with a 32-bit start address and length plus a one-byte read type.
 */
namespace GarraFen
{
    public struct DataInCommandRead
    {
        public uint StartAddress;
        public uint DataLength;
        public byte ReadType;
    }
}
