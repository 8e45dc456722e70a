/*
 * Holds programming settings in memory as section → key → string, first filled with built-in
 * defaults and then overwritten by values read from an INI file through IniFiles. The defaults
 * decide which sections and keys are read at load time, while SaveIniData writes whatever iniData
 * holds at that moment. Typed getters and setters sit on top of GetValue, SetValue and
 * GetValueToUint32: flags are stored as "1"/"0" and numbers as hex text such as "0x05". A missing
 * section, missing key or badly formatted number shows a message box and falls back to a default.
 * The constructor loads, callers change values, and SaveIniData must then be called to persist
 * them.
 */
using iniFileFrm;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GarraFen
{
    public class IniManager
    {
        /// <summary>
        /// This is the single path used both by LoadIniData and by SaveIniData; it is fixed at
        /// construction.
        /// </summary>
        private string filePath;
        /// <summary>
        /// The outer key is the section name and the inner key is the setting name. Both levels are
        /// cleared and rebuilt on every load.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> iniData = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Loading happens right away, so a missing file or section shows its message box during
        /// construction.
        /// </summary>
        public IniManager(string filePath)
        {
            this.filePath = filePath;
            LoadIniData();
        }

        /// <summary>
        /// Defaults are set first so that any key the file lacks keeps its default value. A missing
        /// file returns with defaults only, and keys in the file that are not in the defaults are
        /// never read.
        /// </summary>
        public void LoadIniData()
        {
            InitializeDefaultIniData();

            if (!File.Exists(filePath))
            {
                MessageBox.Show($"配置文件 {filePath} 不存在，inidata将使用默认配置文件。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            IniFiles iniFile = new IniFiles(filePath);

            // Only the outer dictionary is enumerated here, and it is not changed inside the loop;
            // only the inner dictionaries receive new values.
            foreach (string section in iniData.Keys)
            {
                // A section absent from the file is skipped as a whole, so all of its keys keep
                // their defaults.
                if (iniFile.GetSection(section) == null)
                {
                    MessageBox.Show($"INI文件中不存在 {section} 部分，跳过加载该部分。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    continue;
                }

                // The loop walks a copy of the key/value pairs so that writing values into the
                // same inner dictionary does not disturb the enumeration.
                foreach (KeyValuePair<string, string> kvp in iniData[section].ToList())
                {
                    string value = iniFile.IniReadValue(section, kvp.Key);
                    // Only a null result keeps the default; any other string, an empty one
                    // included, replaces it.
                    if (value != null)
                    {
                        iniData[section][kvp.Key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilding from scratch drops any value set through SetValue that has not been saved,
        /// including sections SetValue created. Flags default to "1"/"0", numbers to hex text, and
        /// file paths to empty strings.
        /// </summary>
        public void InitializeDefaultIniData()
        {
            iniData.Clear();
            iniData["Device"] = new Dictionary<string, string>
            {
                { "DeviceName", "DeviceDefault" }
            };
            iniData["ProgramActionEnable"] = new Dictionary<string, string>
            {
                { "BlankCheckEnable", "1" },
                { "EraseEnable", "1" },
                { "ProgramEnable", "1" },
                { "VerifyEnable", "1" },
                { "AutoProgramEnable", "0" }
            };
            iniData["ProgramFunctionEnable"] = new Dictionary<string, string>
            {
                { "RDPEnable", "1" },
                { "WRPEnable", "1" },
                { "RollingCodeEnable", "0" },
                { "LimitTimesEnable", "0" }
            }; 
            iniData["SpaceEnable"] = new Dictionary<string, string>
            {
                { "BOOTEnable", "0" },
                { "ROMEnable", "1" },
                { "DATAEnable", "0" },
                { "OptionByteEnable", "0" },
                { "UserOptionEnable", "0" },
                { "DesignOptionEnable", "0" }
            };
            // Erase Data is eight comma-separated hex bytes kept as one string and is never parsed
            // in this class.
            iniData["Erase"] = new Dictionary<string, string>
            {
                { "EraseType", "0x00" },
                { "Data", "0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00" }
            };
            // The key is spelled RPDLevel, and GetRDPLevel and SetRDPLevel use that same spelling,
            // so renaming it means changing all three places and any existing INI files.
            iniData["ReadProtect"] = new Dictionary<string, string>
            {
                { "RPDLevel", "0x00" }
            };
            iniData["WriteProtect"] = new Dictionary<string, string>
            {
                { "WRPPageSelectBits", "0x00" }
            };
            iniData["RollingCode"] = new Dictionary<string, string>
            {
                { "RollingCodeLen", "0x00" },
                { "RollingCodeAddr", "0x00" },
                { "RollingCodeStep", "0x00" },
                { "RollingCodeMin", "0x00" },
                { "RollingCodeMax", "0x00" },
                { "RollingCodeCurrent", "0x00" }
            };
            iniData["LimitTimes"] = new Dictionary<string, string>
            {
                { "LimitTimes", "0x00" }
            };
            iniData["BOOT"] = new Dictionary<string, string>
            {
                { "FilePath", "" },
                { "StartAddr", "0x00" }
            };
            iniData["ROM"] = new Dictionary<string, string>
            {
                { "FilePath", "" },
                { "StartAddr", "0x00" }
            };
            iniData["DATA"] = new Dictionary<string, string>
            {
                { "FilePath", "" },
                { "StartAddr", "0x00" }
            };
            iniData["OptionByte"] = new Dictionary<string, string>
            {
                { "Data", "0x00" }
            };
            iniData["UserOption"] = new Dictionary<string, string>
            {
                { "Data", "0x00" }
            };
            iniData["DesignOption"] = new Dictionary<string, string>
            {
                { "Data", "0x00" }
            };
            // BitWidth is stored as hex text like the other numeric settings and read back through
            // GetValueToUint32.
            iniData["DATADisplay"] = new Dictionary<string, string>
            {
                { "BitWidth", "0x00" }
            };
        }

        /// <summary>
        /// The method writes every section and key currently in iniData, one IniWriteValue call per
        /// key, including sections added by SetValue after loading.
        /// </summary>
        public void SaveIniData()
        {
            IniFiles iniFile = new IniFiles(filePath);

            foreach (KeyValuePair<string, Dictionary<string, string>> sectionPair in iniData)
            {
                foreach (KeyValuePair<string, string> kvp in sectionPair.Value)
                {
                    iniFile.IniWriteValue(sectionPair.Key, kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// The method returns the live inner dictionary rather than a copy, so changes a caller
        /// makes to it go straight into iniData and are saved by SaveIniData. An unknown section
        /// gives null.
        /// </summary>
        public Dictionary<string, string> GetSection(string section)
        {
            if (!iniData.ContainsKey(section))
            {
                return null;
            }
            return iniData[section];
        }
        /// <summary>
        /// A missing section is created here, so SaveIniData will write it; the next LoadIniData
        /// drops it again because it only restores the default sections.
        /// </summary>
        public void SetValue(string section, string key, string value)
        {
            if (!iniData.ContainsKey(section))
            {
                iniData[section] = new Dictionary<string, string>();
            }
            iniData[section][key] = value;
        }

        /// <summary>
        /// Unlike GetSection, this shows a message box before falling back to defaultValue. A
        /// stored value is returned as-is, even when it is empty.
        /// </summary>
        public string GetValue(string section, string key, string defaultValue = "")
        {
            if (!iniData.ContainsKey(section))
            {
                MessageBox.Show($"Section [{section}] 不存在，返回默认值：{defaultValue}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return defaultValue;
            }

            if (!iniData[section].ContainsKey(key))
            {
                MessageBox.Show($"Key [{key}] 不存在于 Section [{section}] 中，返回默认值：{defaultValue}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return defaultValue;
            }

            return iniData[section][key];
        }

        /// <summary>
        /// Every lowercase "0x" is removed, and the rest is parsed as hex; for example, "0x1F"
        /// becomes "1F", which gives 31. "0X1F" keeps the X, throws FormatException and returns
        /// defaultValue. Empty or whitespace-only text also returns defaultValue. Text above
        /// FFFFFFFF throws OverflowException, which this catch does not handle, so it reaches the
        /// caller.
        /// </summary>
        public uint GetValueToUint32(string section, string key, uint defaultValue)
        {
            try
            {
                if (!iniData.ContainsKey(section))
                {
                    MessageBox.Show($"Section [{section}] 不存在，返回默认值：{defaultValue}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return defaultValue;
                }

                if (!iniData[section].ContainsKey(key))
                {
                    MessageBox.Show($"Key [{key}] 不存在于 Section [{section}] 中，返回默认值：{defaultValue}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return defaultValue;
                }

                string valueStr = iniData[section][key];
                if (string.IsNullOrWhiteSpace(valueStr))
                {
                    MessageBox.Show($"[{section}] 的键 {key}，值为空，使用默认值 {defaultValue}。");
                    return defaultValue;
                }

                return uint.Parse(valueStr.Replace("0x", ""), NumberStyles.HexNumber);
            }
            catch (FormatException ex)
            {
                MessageBox.Show($"[{section}] 的键 {key} 的值格式错误：{ex.Message}，使用默认值 {defaultValue}。");
                return defaultValue;
            }
        }

        /// <summary>
        /// The fallback matches the built-in default, so a missing key and an untouched default
        /// read the same.
        /// </summary>
        public string GetDeviceName()
        {
            return GetValue("Device", "DeviceName", "DeviceDefault");
        }

        public void SetDeviceName(string deviceName)
        {
            SetValue("Device", "DeviceName", deviceName);
        }

        public Dictionary<string, string> GetProgramActionEnable()
        {
            return GetSection("ProgramActionEnable");
        }

        /// <summary>
        /// The string flags are packed into one number by FileInfoUtils.ConvertIniToU32 using the
        /// ActionEnableMapping table. The section passed is the live dictionary, or null if the
        /// section is missing.
        /// </summary>
        public uint GetProgramActionEnableToUInt32()
        {
            Dictionary<string, string> section = GetSection("ProgramActionEnable");
            Dictionary<string, uint> mapping = FileInfoUtils.ActionEnableMapping;
            return FileInfoUtils.ConvertIniToU32(section, mapping);
        }

        public Dictionary<string, string> GetProgramFunctionEnable()
        {
            return GetSection("ProgramFunctionEnable");
        }

        /// <summary>
        /// This works the same way as the action flags, using FunctionEnableMapping on the
        /// ProgramFunctionEnable section.
        /// </summary>
        public uint GetProgramFunctionEnableToUInt32()
        {
            Dictionary<string, string> section = GetSection("ProgramFunctionEnable");
            Dictionary<string, uint> mapping = FileInfoUtils.FunctionEnableMapping;
            return FileInfoUtils.ConvertIniToU32(section, mapping);
        }

        public Dictionary<string, string> GetSpaceEnable()
        {
            return GetSection("SpaceEnable");
        }

        /// <summary>
        /// This works the same way using SpaceEnableMapping on the SpaceEnable section.
        /// </summary>
        public uint GetSpaceEnableToUInt32()
        {
            Dictionary<string, string> section = GetSection("SpaceEnable");
            Dictionary<string, uint> mapping = FileInfoUtils.SpaceEnableMapping;
            return FileInfoUtils.ConvertIniToU32(section, mapping);
        }

        /// <summary>
        /// Only the exact text "1" reads as true; "true", " 1", or a missing key (which shows a
        /// message and returns "") all read as false. The other flag getters below follow the same
        /// rule.
        /// </summary>
        public bool GetBlankCheckEnable()
        {
            return GetValue("ProgramActionEnable", "BlankCheckEnable", "") == "1";
        }

        /// <summary>
        /// Writing "1"/"0" keeps the value readable by the matching getter and by the
        /// ConvertIniToU32 packing.
        /// </summary>
        public void SetBlankCheckEnable(bool enable)
        {
            SetValue("ProgramActionEnable", "BlankCheckEnable", enable ? "1" : "0");
        }

        public bool GetEraseEnable()
        {
            return GetValue("ProgramActionEnable", "EraseEnable", "") == "1";
        }

        public void SetEraseEnable(bool enable)
        {
            SetValue("ProgramActionEnable", "EraseEnable", enable ? "1" : "0");
        }

        public bool GetProgramEnable()
        {
            return GetValue("ProgramActionEnable", "ProgramEnable", "") == "1";
        }

        public void SetProgramEnable(bool enable)
        {
            SetValue("ProgramActionEnable", "ProgramEnable", enable ? "1" : "0");
        }

        public bool GetVerifyEnable()
        {
            return GetValue("ProgramActionEnable", "VerifyEnable", "") == "1";
        }

        public void SetVerifyEnable(bool enable)
        {
            SetValue("ProgramActionEnable", "VerifyEnable", enable ? "1" : "0");
        }

        public bool GetAutoProgramEnable()
        {
            return GetValue("ProgramActionEnable", "AutoProgramEnable", "") == "1";
        }

        public void SetAutoProgramEnable(bool enable)
        {
            SetValue("ProgramActionEnable", "AutoProgramEnable", enable ? "1" : "0");
        }

        public bool GetRDPEnable()
        {
            return GetValue("ProgramFunctionEnable", "RDPEnable", "") == "1";
        }

        public void SetRDPEnable(bool enable)
        {
            SetValue("ProgramFunctionEnable", "RDPEnable", enable ? "1" : "0");
        }

        public bool GetWRPEnable()
        {
            return GetValue("ProgramFunctionEnable", "WRPEnable", "") == "1";
        }

        public void SetWRPEnable(bool enable)
        {
            SetValue("ProgramFunctionEnable", "WRPEnable", enable ? "1" : "0");
        }

        public bool GetRollingCodeEnable()
        {
            return GetValue("ProgramFunctionEnable", "RollingCodeEnable", "") == "1";
        }

        public void SetRollingCodeEnable(bool enable)
        {
            SetValue("ProgramFunctionEnable", "RollingCodeEnable", enable ? "1" : "0");
        }

        public bool GetLimitTimesEnable()
        {
            return GetValue("ProgramFunctionEnable", "LimitTimesEnable", "") == "1";
        }

        public void SetLimitTimesEnable(bool enable)
        {
            SetValue("ProgramFunctionEnable", "LimitTimesEnable", enable ? "1" : "0");
        }

        public bool GetBOOTSpaceEnable()
        {
            return GetValue("SpaceEnable", "BOOTEnable", "") == "1";
        }

        public void SetBOOTSpaceEnable(bool enable)
        {
            SetValue("SpaceEnable", "BOOTEnable", enable ? "1" : "0");
        }

        public bool GetDATASpaceEnable()
        {
            return GetValue("SpaceEnable", "DATAEnable", "") == "1";
        }

        public void SetDATASpaceEnable(bool enable)
        {
            SetValue("SpaceEnable", "DATAEnable", enable ? "1" : "0");
        }

        public bool GetROMSpaceEnable()
        {
            return GetValue("SpaceEnable", "ROMEnable", "") == "1";
        }

        public void SetROMSpaceEnable(bool enable)
        {
            SetValue("SpaceEnable", "ROMEnable", enable ? "1" : "0");
        }

        public bool GetOptionByteSpaceEnable()
        {
            return GetValue("SpaceEnable", "OptionByteEnable", "") == "1";
        }

        public void SetOptionByteSpaceEnable(bool enable)
        {
            SetValue("SpaceEnable", "OptionByteEnable", enable ? "1" : "0");
        }

        public bool GetUserOptionSpaceEnable()
        {
            return GetValue("SpaceEnable", "UserOptionEnable", "") == "1";
        }

        public void SetUserOptionSpaceEnable(bool enable)
        {
            SetValue("SpaceEnable", "UserOptionEnable", enable ? "1" : "0");
        }

        public bool GetDesignOptionSpaceEnable()
        {
            return GetValue("SpaceEnable", "DesignOptionEnable", "") == "1";
        }

        public void SetDesignOptionSpaceEnable(bool enable)
        {
            SetValue("SpaceEnable", "DesignOptionEnable", enable ? "1" : "0");
        }

        /// <summary>
        /// A missing or malformed value gives 0, after a message box.
        /// </summary>
        public uint GetEraseType()
        {
            return GetValueToUint32("Erase", "EraseType", 0);
        }

        /// <summary>
        /// The X2 format pads to at least two hex digits and widens as needed; 5 is stored as
        /// "0x05" and 0x1234 as "0x1234". Both forms parse back through GetValueToUint32.
        /// </summary>
        public void SetEraseType(uint eraseType)
        {
            SetValue("Erase", "EraseType", $"0x{eraseType:X2}");
        }

        /// <summary>
        /// The raw comma-separated text is returned; splitting it into bytes is left to the caller.
        /// </summary>
        public string GetEraseData()
        {
            return GetValue("Erase", "Data", "0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00");
        }

        public void SetEraseData(string eraseData)
        {
            SetValue("Erase", "Data", eraseData);
        }

        public uint GetRDPLevel()
        {
            return GetValueToUint32("ReadProtect", "RPDLevel", 0);
        }

        public void SetRDPLevel(uint rdpLevel)
        {
            SetValue("ReadProtect", "RPDLevel", $"0x{rdpLevel:X2}");
        }

        /// <summary>
        /// The page select bits are kept and returned as text, not parsed into a number.
        /// </summary>
        public string GetWRPPageSelectBits()
        {
            return GetValue("WriteProtect", "WRPPageSelectBits", "0x00");
        }

        public void SetWRPPageSelectBits(string wrpPageSelectBits)
        {
            SetValue("WriteProtect", "WRPPageSelectBits", wrpPageSelectBits);
        }

        /// <summary>
        /// Length, address and step are numeric, while RollingCodeMin, Max and Current below are
        /// plain strings, and callers must parse those themselves.
        /// </summary>
        public uint GetRollingCodeLen()
        {
            return GetValueToUint32("RollingCode", "RollingCodeLen", 0);
        }

        public void SetRollingCodeLen(uint rollingCodeLen)
        {
            SetValue("RollingCode", "RollingCodeLen", $"0x{rollingCodeLen:X2}");
        }

        public uint GetRollingCodeAddr()
        {
            return GetValueToUint32("RollingCode", "RollingCodeAddr", 0);
        }

        public void SetRollingCodeAddr(uint rollingCodeAddr)
        {
            SetValue("RollingCode", "RollingCodeAddr", $"0x{rollingCodeAddr:X2}");
        }

        public uint GetRollingCodeStep()
        {
            return GetValueToUint32("RollingCode", "RollingCodeStep", 0);
        }

        public void SetRollingCodeStep(uint rollingCodeStep)
        {
            SetValue("RollingCode", "RollingCodeStep", $"0x{rollingCodeStep:X2}");
        }

        public string GetRollingCodeMin()
        {
            return GetValue("RollingCode", "RollingCodeMin", "0x00");
        }

        public void SetRollingCodeMin(string rollingCodeMin)
        {
            SetValue("RollingCode", "RollingCodeMin", rollingCodeMin);
        }

        public string GetRollingCodeMax()
        {
            return GetValue("RollingCode", "RollingCodeMax", "0x00");
        }

        public void SetRollingCodeMax(string rollingCodeMax)
        {
            SetValue("RollingCode", "RollingCodeMax", rollingCodeMax);
        }
        public string GetRollingCodeCurrent()
        {
            return GetValue("RollingCode", "RollingCodeCurrent", "0x00");
        }
        /// <summary>
        /// The current rolling code is stored exactly as given, so its format is whatever the
        /// caller writes.
        /// </summary>
        public void SetRollingCodeCurrent(string rollingCodeCurrent)
        {
            SetValue("RollingCode", "RollingCodeCurrent", rollingCodeCurrent);
        }

        /// <summary>
        /// The section and key share the name LimitTimes; a missing or malformed value gives 0.
        /// </summary>
        public uint GetLimitTimes()
        {
            return GetValueToUint32("LimitTimes", "LimitTimes", 0);
        }

        public void SetLimitTimes(uint limitTimes)
        {
            SetValue("LimitTimes", "LimitTimes", $"0x{limitTimes:X2}");
        }

        public string GetBOOTFilePath()
        {
            return GetValue("BOOT", "FilePath", "");
        }

        public void SetBOOTFilePath(string bootFilePath)
        {
            SetValue("BOOT", "FilePath", bootFilePath);
        }

        public uint GetBOOTStartAddr()
        {
            return GetValueToUint32("BOOT", "StartAddr", 0);
        }

        /// <summary>
        /// The start address is stored as hex text; for example, 0x08000000 is written as
        /// "0x8000000", because X2 only sets a two-digit minimum.
        /// </summary>
        public void SetBOOTStartAddr(uint bootStartAddr)
        {
            SetValue("BOOT", "StartAddr", $"0x{bootStartAddr:X2}");
        }

        public string GetDATAFilePath()
        {
            return GetValue("DATA", "FilePath", "");
        }

        public void SetDATAFilePath(string dataFilePath)
        {
            SetValue("DATA", "FilePath", dataFilePath);
        }

        /// <summary>
        /// The DATA start address is parsed like the other hex values, with 0 as the fallback.
        /// </summary>
        public uint GetDATAStartAddr()
        {
            return GetValueToUint32("DATA", "StartAddr", 0);
        }

        public void SetDATAStartAddr(uint dataStartAddr)
        {
            SetValue("DATA", "StartAddr", $"0x{dataStartAddr:X2}");
        }

        public string GetROMFilePath()
        {
            return GetValue("ROM", "FilePath", "");
        }

        public void SetROMFilePath(string romFilePath)
        {
            SetValue("ROM", "FilePath", romFilePath);
        }

        /// <summary>
        /// The ROM start address is read the same way as the BOOT and DATA ones.
        /// </summary>
        public uint GetROMStartAddr()
        {
            return GetValueToUint32("ROM", "StartAddr", 0);
        }

        public void SetROMStartAddr(uint romStartAddr)
        {
            SetValue("ROM", "StartAddr", $"0x{romStartAddr:X2}");
        }

        public string GetOptionByteData()
        {
            return GetValue("OptionByte", "Data", "0x00");
        }

        public void SetOptionByteData(string optionByteData)
        {
            SetValue("OptionByte", "Data", optionByteData);
        }

        public string GetUserOptionData()
        {
            return GetValue("UserOption", "Data", "0x00");
        }

        public void SetUserOptionData(string userOptionData)
        {
            SetValue("UserOption", "Data", userOptionData);
        }

        public string GetDesignOptionData()
        {
            return GetValue("DesignOption", "Data", "0x00");
        }

        public void SetDesignOptionData(string designOptionData)
        {
            SetValue("DesignOption", "Data", designOptionData);
        }

        /// <summary>
        /// The bit width defaults to 0 when the key is missing or malformed.
        /// </summary>
        public uint GetDATABitWidth()
        {
            return GetValueToUint32("DATADisplay", "BitWidth", 0);
        }

        public void SetDATABitWidth(uint bitWidth)
        {
            SetValue("DATADisplay", "BitWidth", $"0x{bitWidth:X2}");
        }
    }
}
