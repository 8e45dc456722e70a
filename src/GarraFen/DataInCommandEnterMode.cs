/*
 * Mode-entry parameters: two IDs, interface code, clock speed, reset mode, voltage selection and
 * value, and a delay.
 */
namespace GarraFen
{
    public struct DataInCommandEnterMode
    {
        public uint ID;
        public uint ID2;
        public uint InterfaceCode;
        public uint ClkSpeed;
        public uint ResetMode;
        public uint VoltageSelect;
        public uint VoltageValue;
        public uint Delayms;
    }
}
