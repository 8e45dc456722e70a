/*
 * Partition name texts for ROM, BOOT, DATA, the three option areas and WRP. Every value except WRP
 * is identical to an IniKeys section name.
 */
namespace JsonReader
{
    public static class jsonValues
    {
        public const string ValueMemoryNameROM          = "ROM";
        public const string ValueMemoryNameBOOT         = "BOOT";
        public const string ValueMemoryNameDATA         = "DATA";
        public const string ValueMemoryNameOptionByte   = "OptionByte";
        public const string ValueMemoryNameUserOption   = "UserOption";
        public const string ValueMemoryNameDesignOption = "DesignOption";
        public const string ValueMemoryNameWRP          = "WRP";

    }
}
