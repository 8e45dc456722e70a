/*
 * Erase reply carrying a single signed 32-bit start address.
 */
namespace GarraFen
{
    public struct DataOutCommandErase
    {
        public int StartAddr;
    }
}
