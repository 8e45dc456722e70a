/*
 * Reads a chip description JSON file with Newtonsoft.Json and keeps the result in the public
 * jsonChipInfo field. ParseChipJson fills the basic chip facts, a list of memory partitions, and
 * two option lists from the OPTION_BYTE and USER_OPTION sections. Each option carries its byte and
 * bit values and its selectable items. The getters then look up a partition by exact name and
 * return one of its fields, falling back to 0, false or an empty string when it is absent.
 * ParseChipJson has to run first, since the lookups iterate the partition list it creates;
 * EnumKeywordCode and StringToHEXArray are standalone conversion helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.IO;

namespace JsonReader
{
    public class ChipFileReader
    {
        /* 基础信息结构体 */
        public struct BasicInfo {
            public string ChipName;
            public string ChipID;                      /* 芯片ID  */
            public string FileVersion;
            /// <summary>
            /// Partitions in file order; every partition getter searches this list by name.
            /// </summary>
            public List<MemoryInfo> ChipMemInfo;
            public UInt32[]  InitOptionByte;    /* 初始的Option Byte数值 */
            public UInt32[]  InitUserOption;    /* 初始的用户选项数值 */
        };

        /* 所有JSON数据的结构体 */
        public struct JsonChipInfo {
            public BasicInfo basicInfo;
            public List<Option> OptionList;     /* Option Byte的选项列表 */
            public List<Option> UserOptionList; /* 用户选项的选项列表 */
        };


        /* 内存信息结构体 */
        public struct MemoryInfo {
            public string strName;
            public bool bEnable;
            /// <summary>
            /// Parsed from hexadecimal partition_addr text, while nSize and nSectorSize come from
            /// decimal text.
            /// </summary>
            public UInt32 nStartAddr;
            public UInt32 nSize;
            public UInt32 nSectorSize;
        };

        /* 内存名称枚举 */
        public enum MemoryNameValue {
            ROM    = 0,
            BOOT   = 1,
            DATA   = 2,
            OptionByte = 3,
            UserOption = 4,
            DesignOption = 5
        };

        /* 配置选项数据的定义 */
        public struct Option {
            public string strName;
            public bool bEnable;
            /// <summary>
            /// Values of the option's bytes array, each parsed as a decimal number in the range 0
            /// to 255.
            /// </summary>
            public Byte[] bytes;
            public Byte[] bits;
            /// <summary>
            /// Copied from the items key as given; it is not compared with the length of itemList.
            /// </summary>
            public UInt32 nItemNumber;
            public List<OptionItem> itemList;
        };

        public struct OptionItem {
            public string strControlType;
            public bool bEnable;
            /// <summary>
            /// Defaults to 0 for OPTION_BYTE items that have no value key; USER_OPTION items must
            /// supply it.
            /// </summary>
            public UInt32 bValue;
            public string strAnnotation;
        };

        /* 复位极性 */
        public enum ResetPin
        {
            high = 0x01,
            low = 0x00,
        };

        private string _strJsonFileName;
        public string JsonFilename       {
            get{return _strJsonFileName;}
            set { _strJsonFileName = value; }
        }

        /// <summary>
        /// Filled by ParseChipJson and read by every getter; each parse replaces it with a fresh
        /// struct.
        /// </summary>
        public JsonChipInfo jsonChipInfo;

        /// <summary>
        /// Matches KeywordName against the enum's member names, case included, and returns that
        /// member's value formatted with "x": hexadecimal without a prefix, padded to the
        /// underlying type's width. For example, typeof(MemoryNameValue) with "DATA" gives
        /// "00000002". No match gives an empty string, and a type that is not an enum gives null
        /// through the catch.
        /// </summary>
        public string EnumKeywordCode(Type names, string KeywordName)
        {
            string strCode = "";
            
            try
            {
                foreach (string s in Enum.GetNames(names))
                {
                    if (KeywordName == s)
                    {
                        strCode = Enum.Format(names, Enum.Parse(names, s), "x");
                        break;
                    }
                }
                return strCode;
            }
            catch
            {
                return null;
            }            
        }

        /// <summary>
        /// Turns hex text into bytes in reverse pair order, i.e. little-endian. For example,
        /// "0x1234" becomes {0x34, 0x12}, and "0xABC" is padded to "0ABC" and becomes {0xBC, 0x0A}.
        /// </summary>
        public Byte[] StringToHEXArray(string strSrcData)
        {

            // Every occurrence of "0x" is removed, not only a leading one.
            List<char> lstSrc = new List<char>(strSrcData.Replace("0x", "").ToArray());

            ///如果字符数目是单数则补0
            if (lstSrc.Count % 2 != 0)
            {
                lstSrc.Insert(0, '0');
            }

            // An empty input gives zero-length arrays and so an empty result.
            string[] strDestData = new string[lstSrc.Count / 2];
            Byte[] bIntData = new Byte[lstSrc.Count / 2];
            for (int i = 0; i < lstSrc.Count; i += 2)
            {
                strDestData[i / 2] = Convert.ToString(lstSrc[i]) + Convert.ToString(lstSrc[i + 1]);

            }
            for (int j = 0; j < strDestData.Length; j++)
            {
                // Result byte j comes from pair j counted from the end of the text, which reverses
                // the byte order.
                bIntData[j] = Byte.Parse(strDestData[strDestData.Length - 1 - j], System.Globalization.NumberStyles.HexNumber);
            }

            return bIntData;

        }

        public bool ParseChipJson(string JsonFilePath)
        {
            if (JsonFilePath == null)
            {
                return false;
            }
            if (JsonFilePath == "")
            {
                return false;
            }

            // Reading the file and parsing the JSON happen outside the try below, so a missing
            // file or malformed JSON throws to the caller instead of returning false.
            JObject jo = JObject.Parse(File.ReadAllText(JsonFilePath));

            // The previous result is discarded here, so a failed parse leaves a partly filled
            // struct, not the old data.
            jsonChipInfo = new JsonChipInfo();
            // Inside the try, a missing required key yields a null token whose ToString throws;
            // the catch then reports it and returns false.
            try
            {
                /* 基础信息 */
                jsonChipInfo.basicInfo.ChipName              = jo.Root["BASIC_INFO"]["chip_name"].ToString();
                jsonChipInfo.basicInfo.ChipID                = jo.Root["BASIC_INFO"]["chip_id"].ToString();
                jsonChipInfo.basicInfo.FileVersion           = jo.Root["BASIC_INFO"]["file_version"].ToString();
                jsonChipInfo.basicInfo.InitOptionByte        = Di.DataConvert.StringToUInt32(jo.Root["BASIC_INFO"]["initial_optionbyte"].ToString(), new string[] { "0x", " ", "," }, 16);
                jsonChipInfo.basicInfo.InitUserOption        = Di.DataConvert.StringToUInt32(jo.Root["BASIC_INFO"]["initial_useroption"].ToString(), new string[] { "0x", " ", "," }, 16);
                // The list is created before partition_info is read, so it exists, possibly empty,
                // even when that section is absent.
                jsonChipInfo.basicInfo.ChipMemInfo           = new List<MemoryInfo>();

                /* 内存分区信息 */
                JToken jkmeminfo = jo.Root["BASIC_INFO"]["partition_info"];
                // partition_info itself is optional, but each entry in it needs all five keys.
                if (jkmeminfo != null)
                {
                    foreach (JToken j in jkmeminfo)
                    {
                        MemoryInfo tMemInfo = new MemoryInfo();

                        tMemInfo.strName       = j["partition_name"].ToString();
                        // bool.Parse ignores case, so both a JSON boolean, which prints as True or
                        // False, and a quoted "true" are accepted.
                        tMemInfo.bEnable       = bool.Parse(j["partition_enable"].ToString());
                        // The address is hex with an optional 0x, e.g. "0x08000000" gives
                        // 134217728; size and sector size must be plain decimal.
                        tMemInfo.nStartAddr    = UInt32.Parse(j["partition_addr"].ToString().Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
                        tMemInfo.nSize         = UInt32.Parse(j["partition_size"].ToString());
                        tMemInfo.nSectorSize   = UInt32.Parse(j["partition_sectorsize"].ToString());

                        jsonChipInfo.basicInfo.ChipMemInfo.Add(tMemInfo);

                    }
                }




                /* Option Byte信息 */
                jsonChipInfo.OptionList      = new List<Option>();
                // OPTION_BYTE is optional; each entry in it needs name, enable, bytes, bits, items
                // and functional_specification.
                JToken jkopbyte  = jo.Root["OPTION_BYTE"];
                if (jkopbyte != null)
                {
                    foreach (JToken jkopbyteitem in jkopbyte)
                    {


                        Option tOption = new Option();
                        tOption.strName = jkopbyteitem["name"].ToString();
                        tOption.bEnable = bool.Parse(jkopbyteitem["enable"].ToString());

                        /* 读取 bytes */
                        JToken jkbytes = jkopbyteitem["bytes"];
                        // Each element is parsed as a decimal byte, so a negative value or one
                        // above 255 throws and fails the whole parse.
                        tOption.bytes = new Byte[jkbytes.Count<JToken>()];
                        for (int n = 0; n < jkbytes.Count<JToken>(); n++)
                        {
                            tOption.bytes[n] = Byte.Parse(jkbytes[n].ToString());
                        }

                        /* 读取 bits */
                        jkbytes = jkopbyteitem["bits"];
                        tOption.bits = new Byte[jkbytes.Count<JToken>()];
                        for (int n = 0; n < jkbytes.Count<JToken>(); n++)
                        {
                            tOption.bits[n] = Byte.Parse(jkbytes[n].ToString());
                        }

                        // items is stored as given, whatever the number of
                        // functional_specification entries.
                        tOption.nItemNumber = UInt32.Parse(jkopbyteitem["items"].ToString());
                        jkbytes = jkopbyteitem["functional_specification"];

                        tOption.itemList = new List<OptionItem>();
                        foreach (JToken jkfunc in jkbytes)
                        {
                            OptionItem tItem = new OptionItem();

                            // Every item field is optional here, falling back to an empty string,
                            // false or 0.
                            tItem.strControlType    =  jkfunc["controltype"] == null ? "" : jkfunc["controltype"].ToString();
                            tItem.bEnable           =  jkfunc["open"] == null ? false : bool.Parse(jkfunc["open"].ToString());
                            tItem.bValue            =  jkfunc["value"] == null ? 0 : UInt32.Parse(jkfunc["value"].ToString());
                            tItem.strAnnotation     =  jkfunc["annotation"] == null ? "" : jkfunc["annotation"].ToString();


                            tOption.itemList.Add(tItem);
                        }

                        jsonChipInfo.OptionList.Add(tOption);
                    }
                }

                jsonChipInfo.UserOptionList = new List<Option>();
                // USER_OPTION is read the same way as OPTION_BYTE, apart from how its item fields
                // are handled.
                JToken jkusrbyte = jo.Root["USER_OPTION"];
                if (jkusrbyte != null)
                {
                    foreach (JToken jkopbyteitem in jkusrbyte)
                    {


                        Option tOption = new Option();
                        tOption.strName = jkopbyteitem["name"].ToString();
                        tOption.bEnable = bool.Parse(jkopbyteitem["enable"].ToString());

                        /* 读取配置选项所包含的 bytes */
                        JToken jkbytes = jkopbyteitem["bytes"];
                        tOption.bytes = new Byte[jkbytes.Count<JToken>()];
                        for (int n = 0; n < jkbytes.Count<JToken>(); n++)
                        {
                            tOption.bytes[n] = Byte.Parse(jkbytes[n].ToString());
                        }

                        /* 读取配置选项所包含的 bits */
                        jkbytes = jkopbyteitem["bits"];
                        tOption.bits = new Byte[jkbytes.Count<JToken>()];
                        for (int n = 0; n < jkbytes.Count<JToken>(); n++)
                        {
                            tOption.bits[n] = Byte.Parse(jkbytes[n].ToString());
                        }

                        tOption.nItemNumber = UInt32.Parse(jkopbyteitem["items"].ToString());
                        jkbytes = jkopbyteitem["functional_specification"];

                        tOption.itemList = new List<OptionItem>();
                        foreach (JToken jkfunc in jkbytes)
                        {
                            OptionItem tItem = new OptionItem();

                            // Here every item field is required; one missing key throws and fails
                            // the whole parse.
                            tItem.strControlType = jkfunc["controltype"].ToString();
                            tItem.bEnable = bool.Parse(jkfunc["open"].ToString());
                            tItem.bValue = UInt32.Parse(jkfunc["value"].ToString());
                            tItem.strAnnotation = jkfunc["annotation"].ToString();


                            tOption.itemList.Add(tItem);
                        }

                        jsonChipInfo.UserOptionList.Add(tOption);
                    }
                }
            }
            catch(Exception)
            {
                // Every failure inside the try ends here with a message box, so the method shows
                // UI as well as returning false.
                System.Windows.Forms.MessageBox.Show("JSON文件解析错误！");
                return false;
            }

            return true;
        }

        public string GetFileVersion()
        {
            return jsonChipInfo.basicInfo.FileVersion;
        }

        public string GetChipName()
        {
            return jsonChipInfo.basicInfo.ChipName;
        }

        public string GetChipID()
        {
            return jsonChipInfo.basicInfo.ChipID;
        }

        /* 内存操作 */
        public MemoryInfo? GetMemoryInfo(string strMemoryName)
        {
            // The first partition whose name matches exactly, case included, wins; the result is a
            // nullable copy and is null when nothing matches.
            foreach (MemoryInfo mi in jsonChipInfo.basicInfo.ChipMemInfo)
            {
                if (strMemoryName == mi.strName)
                {
                    return mi;
                }
            }
            return null;
        }

        /// <summary>
        /// Private wrappers like this one fix the partition name that each group of public getters
        /// reads.
        /// </summary>
        MemoryInfo? GetROMMemoryInfo()
        {
            return GetMemoryInfo("ROM");
        }
        public UInt32 GetChipROMAddrStart()
        {
            MemoryInfo? mi = GetROMMemoryInfo();
            // An absent partition gives 0, which is also a legal address; GetMemoryInfo returning
            // null is the way to tell the two apart.
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nStartAddr;

        }

        public UInt32 GetChipROMSize()
        {
            MemoryInfo? mi = GetROMMemoryInfo();
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nSize;
        }

        public UInt32 GetChipROMSectorSize()
        {
            MemoryInfo? mi = GetROMMemoryInfo();
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nSectorSize;
        }

        public bool GetChipROMEnable()
        {
            MemoryInfo? mi = GetROMMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }
        public string GetChipROMName()
        {
            MemoryInfo? mi = GetROMMemoryInfo();
            // A partition found here always has the name "ROM", since the lookup matched on it.
            return mi == null ? "" : (mi.Value.strName ?? "");
        }


        MemoryInfo? GetBOOTMemoryInfo()
        {
            return GetMemoryInfo("BOOT");
        }
        public bool GetChipBOOTEnable()
        {
            MemoryInfo? mi = GetBOOTMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }

        MemoryInfo? GetDATAMemoryInfo()
        {
            return GetMemoryInfo("DATA");
        }
        public bool GetChipDATAEnable()
        {
            MemoryInfo? mi = GetDATAMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }


        MemoryInfo? GetOptionByteMemoryInfo()
        {
            return GetMemoryInfo("OptionByte");
        }
        public bool GetChipOptionByteEnable()
        {
            MemoryInfo? mi = GetOptionByteMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }
        public UInt32 GetChipOptionByteAddrStart()
        {
            MemoryInfo? mi = GetOptionByteMemoryInfo();
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nStartAddr;
        }


        MemoryInfo? GetUserOptionMemoryInfo()
        {
            return GetMemoryInfo("UserOption");
        }
        public bool GetChipUserOptionEnable()
        {
            MemoryInfo? mi = GetUserOptionMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }
        public UInt32 GetChipUserOptionAddrStart()
        {
            MemoryInfo? mi = GetUserOptionMemoryInfo();
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nStartAddr;
        }

        MemoryInfo? GetDesignOptionMemoryInfo()
        {
            return GetMemoryInfo("DesignOption");
        }
        public bool GetChipDesignOptionEnable()
        {
            MemoryInfo? mi = GetDesignOptionMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }


        MemoryInfo? GetWRPMemoryInfo()
        {
            // WRP is looked up by name like the others, though MemoryNameValue has no member for
            // it.
            return GetMemoryInfo("WRP");
        }
        public bool GetChipWRPEnable()
        {
            MemoryInfo? mi = GetWRPMemoryInfo();
            if (mi == null)
            {
                return false;
            }
            return mi.Value.bEnable;
        }
        public UInt32 GetChipWRPSectorSize()
        {
            MemoryInfo? mi = GetWRPMemoryInfo();
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nSectorSize;
        }
        /// <summary>
        /// Like the other address getters, returns 0 both for an absent WRP partition and for one
        /// starting at address 0.
        /// </summary>
        public UInt32 GetChipWRPAddrStart()
        {
            MemoryInfo? mi = GetWRPMemoryInfo();
            if (mi == null)
            {
                return 0;
            }
            return mi.Value.nStartAddr;
        }
    }

}
