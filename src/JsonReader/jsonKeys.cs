/*
 * JSON property names for a chip description. These cover a BASIC_INFO object with chip name, chip
 * ID, file version, a partition_info array and initial option values. They also cover OPTION_BYTE
 * and USER_OPTION arrays, whose entries use name, enable, bytes, bits, items and
 * functional_specification, with controltype, open, value and annotation inside.
 */
namespace JsonReader
{
    public static class jsonKeys
    {
        /// <summary>
        /// Top-level names are upper case, while the nested keys below use lower snake case.
        /// </summary>
        public const string ObjectBasicInfo         = "BASIC_INFO";
        public const string ArrayOptionByte         = "OPTION_BYTE";
        public const string ArrayUserOption         = "USER_OPTION";

        public const string KeyChipName             = "chip_name";
        public const string KeyChipID               = "chip_id";
        public const string KeyFileVersion          = "file_version";
        public const string ArrayMemoryInfo         = "partition_info";
        public const string KeyIniOptionByte        = "initial_optionbyte";
        public const string KeyIniUserOption        = "initial_useroption";

        public const string KeyMemoryName           = "partition_name";
        public const string KeyMemoryEnable         = "partition_enable";
        public const string KeyMemoryAddr           = "partition_addr";
        public const string KeyMemorySize           = "partition_size";
        public const string KeyMemorySectorSize     = "partition_sectorsize";

        public const string KeyOptionName           = "name";
        public const string KeyOptionEnable         = "enable";
        public const string ArrayOptionBytes        = "bytes";
        public const string ArrayOptionBits         = "bits";
        public const string KeyOptionItemsCount     = "items";
        public const string ArrayItemsSpec          = "functional_specification";
        public const string KeyItemControlType      = "controltype";
        /// <summary>
        /// The item enable flag uses the text open, which differs from KeyOptionEnable's text
        /// enable, so the two keys are not interchangeable.
        /// </summary>
        public const string KeyItemEnable           = "open";
        public const string KeyItemValue            = "value";
        public const string KeyItemAnnotation       = "annotation";
    }
}
