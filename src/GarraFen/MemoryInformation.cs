/*
 * One memory partition: category, partition name, description, start address, size, user text and
 * an enabled flag.
 */
namespace GarraFen
{
    public struct MemoryInformation
    {
        public string category;
        public string partition;
        public string description;
        public uint initialAddress;
        public uint size;
        public string user;
        public bool enabled;
    }
}
