/*
 * Same OPT0/OPT1 layout as Target_UserOption, but with no explicit packing attribute.
 */
namespace GarraFen
{
    public struct UserOption
    {
        public byte OPT0;
        public byte nOPT0;
        public byte OPT1;
        public byte nOPT1;
    }
}
