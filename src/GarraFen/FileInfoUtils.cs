using System.Collections.Generic;
using TargetChip;

namespace GarraFen
{
    /// <summary>
    /// Name-to-bit tables of the three enable sections, and the conversion of such a section into
    /// one bit mask.
    /// </summary>
    public static class FileInfoUtils
    {
        /// <summary>
        /// Each space takes the bit of its ARMPartitionEnum value.
        /// </summary>
        public static Dictionary<string, uint> SpaceEnableMapping = new Dictionary<string, uint>
        {
            { IniKeys.KeyBOOTEnable, 1u << (int)ARMPartitionEnum.BOOT },
            { IniKeys.KeyROMEnable, 1u << (int)ARMPartitionEnum.ROM },
            { IniKeys.KeyDATAEnable, 1u << (int)ARMPartitionEnum.DATA },
            { IniKeys.KeyOptionByteEnable, 1u << (int)ARMPartitionEnum.OPTByte },
            { IniKeys.KeyUserOptionEnable, 1u << (int)ARMPartitionEnum.UserOPT },
            { IniKeys.KeyDesignOptionEnable, 1u << (int)ARMPartitionEnum.DesignOPT }
        };

        public static Dictionary<string, uint> FunctionEnableMapping = new Dictionary<string, uint>
        {
            { IniKeys.KeyRDPEnable, 1u << 0 },
            { IniKeys.KeyWRPEnable, 1u << 1 },
            { IniKeys.KeyRollingCodeEnable, 1u << 2 },
            { IniKeys.KeyLimitTimesEnable, 1u << 3 }
        };

        public static Dictionary<string, uint> ActionEnableMapping = new Dictionary<string, uint>
        {
            { IniKeys.KeyBlankCheckEnable, 1u << 0 },
            { IniKeys.KeyEraseEnable, 1u << 1 },
            { IniKeys.KeyProgramEnable, 1u << 2 },
            { IniKeys.KeyVerifyEnable, 1u << 3 },
            { IniKeys.KeyAutoProgramEnable, 1u << 4 }
        };

        /// <summary>
        /// ORs the bits of the keys whose value is exactly "1", the way IniManager reads a flag.
        /// </summary>
        public static uint ConvertIniToU32(Dictionary<string, string> section, Dictionary<string, uint> mapping)
        {
            uint value = 0;
            foreach (KeyValuePair<string, uint> kvp in mapping)
            {
                string flag;
                if (section != null && section.TryGetValue(kvp.Key, out flag) && flag == "1")
                {
                    value |= kvp.Value;
                }
            }
            return value;
        }
    }
}
