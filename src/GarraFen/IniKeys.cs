/*
 * Section and key names for an INI settings file, paired with IniValuesDefault, which holds a
 * default value text for each key. The constants are grouped by section, with each Section
 * constant followed by the keys listed under it. Some key texts repeat across sections (Data,
 * FilePath, StartAddr), so a lookup needs both the section and the key to find one value.
 */
namespace GarraFen
{
    public static class IniKeys
    {
        public const string SectionDevice="Device";
        public const string KeyDeviceName="DeviceName";

        /// <summary>
        /// Action switches, stored as the text 1 or 0. By default, blank check, erase, program and
        /// verify are on and auto program is off.
        /// </summary>
        public const string SectionProgramActionEnable="ProgramActionEnable";
        public const string KeyBlankCheckEnable="BlankCheckEnable";
        public const string KeyEraseEnable="EraseEnable";
        public const string KeyProgramEnable="ProgramEnable";
        public const string KeyVerifyEnable="VerifyEnable";
        public const string KeyAutoProgramEnable="AutoProgramEnable";

        /// <summary>
        /// Function switches. By default, read and write protection are on, while rolling code and
        /// limit times are off.
        /// </summary>
        public const string SectionProgramFunctionEnable = "ProgramFunctionEnable";
        public const string KeyRDPEnable="RDPEnable";
        public const string KeyWRPEnable="WRPEnable";
        public const string KeyRollingCodeEnable="RollingCodeEnable";
        public const string KeyLimitTimesEnable="LimitTimesEnable";

        /// <summary>
        /// Per-space switches. Of these six, only ROM is enabled by default.
        /// </summary>
        public const string SectionSpaceEnable = "SpaceEnable";
        public const string KeyBOOTEnable="BOOTEnable";
        public const string KeyROMEnable="ROMEnable";
        public const string KeyDATAEnable="DATAEnable";
        public const string KeyOptionByteEnable="OptionByteEnable";
        public const string KeyUserOptionEnable="UserOptionEnable";
        public const string KeyDesignOptionEnable="DesignOptionEnable";

        public const string SectionErase="Erase";
        public const string KeyEraseType="EraseType";
        /// <summary>
        /// The key text Data also appears under OptionByte, UserOption and DesignOption, so only
        /// the section tells these values apart.
        /// </summary>
        public const string KeyEraseData="Data";

        public const string SectionReadProtect="ReadProtect";
        public const string KeyRDPLevel="RPDLevel";

        public const string SectionWriteProtect="WriteProtect";
        public const string KeyWRPPageSelectBits="WRPPageSelectBits";

        public const string SectionRollingCode="RollingCode";
        /// <summary>
        /// Rolling-code parameters, each with the default hex text 0x00.
        /// </summary>
        public const string KeyRollingCodeLen="RollingCodeLen";
        public const string KeyRollingCodeAddr="RollingCodeAddr";
        public const string KeyRollingCodeStep="RollingCodeStep";
        public const string KeyRollingCodeMin="RollingCodeMin";
        public const string KeyRollingCodeMax="RollingCodeMax";
        public const string KeyRollingCodeCurrent="RollingCodeCurrent";

        public const string SectionLimitTimes="LimitTimes";
        public const string KeyLimitTimes="LimitTimes";

        public const string SectionBOOT="BOOT";
        /// <summary>
        /// BOOT, ROM and DATA share the key texts FilePath and StartAddr, which differ only by
        /// section.
        /// </summary>
        public const string KeyBOOTFilePath="FilePath";
        public const string KeyBOOTStartAddr="StartAddr";

        public const string SectionROM="ROM";
        public const string KeyROMFilePath="FilePath";
        public const string KeyROMStartAddr="StartAddr";

        public const string SectionDATA="DATA";
        public const string KeyDATAFilePath="FilePath";
        public const string KeyDATAStartAddr="StartAddr";

        public const string SectionOptionByte="OptionByte";
        public const string KeyOptionByteData="Data";

        public const string SectionUserOption="UserOption";
        public const string KeyUserOptionData="Data";

        public const string SectionDesignOption="DesignOption";
        public const string KeyDesignOptionData="Data";

        public const string SectionDATADisplay="DATADisplay";
        public const string KeyBitWidth="BitWidth";
    }

    /// <summary>
    /// Default value texts. Each key constant has a matching Value constant, switches use 1 or 0,
    /// numbers are hex strings with a 0x prefix, and file paths are empty.
    /// </summary>
    public static class IniValuesDefault
    {
        public const string ValueDeviceName = "DeviceDefault";

        public const string ValueBlankCheckEnable="1";
        public const string ValueEraseEnable="1";
        public const string ValueProgramEnable="1";
        public const string ValueVerifyEnable="1";
        public const string ValueAutoProgramEnable="0";

        public const string ValueRDPEnable="1";
        public const string ValueWRPEnable="1";
        public const string ValueRollingCodeEnable="0";
        public const string ValueLimitTimesEnable="0";

        public const string ValueBOOTEnable="0";
        public const string ValueROMEnable="1";
        public const string ValueDATAEnable="0";
        public const string ValueOptionByteEnable="0";
        public const string ValueUserOptionEnable="0";
        public const string ValueDesignOptionEnable="0";
        public const string ValueEraseType="0x00";
        /// <summary>
        /// Eight comma-separated hex bytes. Split on commas and parsed in base 16, as
        /// DataConvert.StringToBytes does, this gives eight zero bytes.
        /// </summary>
        public const string ValueEraseData="0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00";
        public const string ValueRDPLevel="0x00";
        public const string ValueWRPPageSelectBits="0x00";
        public const string ValueRollingCodeLen="0x00";
        public const string ValueRollingCodeAddr="0x00";
        public const string ValueRollingCodeStep="0x00";
        public const string ValueRollingCodeMin="0x00";
        public const string ValueRollingCodeMax="0x00";
        public const string ValueRollingCodeCurrent="0x00";
        public const string ValueLimitTimes="0x00";
        public const string ValueBOOTFilePath="";
        public const string ValueBOOTStartAddr="0x00";
        public const string ValueROMFilePath="";
        public const string ValueROMStartAddr="0x00";
        public const string ValueDATAFilePath="";
        public const string ValueDATAStartAddr="0x00";
        public const string ValueOptionByteData="0x00";
        public const string ValueUserOptionData="0x00";
        public const string ValueDesignOptionData="0x00";
        public const string ValueBitWidth="0x00";
    }
}
