/*
 * Holds the process-wide state that the other forms read: the parsed chip description, the option
 * values being edited and the confirmed ones, the path of the first programmer found, the firmware
 * folder, and the supported firmware version from Version.ini. Opening a chip file parses it. The
 * Option Byte and User Option items are enabled only when parsing succeeds, and on success the
 * edited options are filled from the chip's initial words. The version and firmware-upgrade items
 * refresh SelectedDevicePath before they open their dialogs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GarraFen;
using iniFileFrm;
using JsonReader;
using Sollador.USBHidDevice;

namespace BraveTro
{
    public partial class Main : Form
    {
        #region 结构体
        /// <summary>
        /// 当前芯片描述文件的数据
        /// </summary>
        public class JsonData
        {
            /// <summary>
            /// LoadChipFile parses every chosen file into this one reader through GlobalJsonData,
            /// then reads basicInfo and the chip name back from it.
            /// </summary>
            public ChipFileReader chipFileReader = new ChipFileReader();
        }
        public struct FirmwareVersion
        {
            public int majorVersion;
            public int minorVersion;
            public int revisionVersion;
        }
        /// <summary>
        /// 从版本配置文件读取支持的固件版本，缺少的键读作0
        /// </summary>
        public class VersionIniManager
        {
            /// <summary>
            /// This is a struct field, so its three parts start at 0 and the constructor assigns
            /// them in place.
            /// </summary>
            public FirmwareVersion SupportFirmwareVersion;

            public VersionIniManager(string path)
            {
                // IniFiles reads the file again on every call, so the file is read three times
                // here. A missing file makes each read return null.
                IniFiles iniFile = new IniFiles(path);
                // Convert.ToInt32 turns null into 0, but non-numeric text throws FormatException.
                // Because GlobalVersion is a static field, that exception surfaces as a
                // TypeInitializationException the first time Main is used.
                SupportFirmwareVersion.majorVersion = Convert.ToInt32(iniFile.IniReadValue("SupportFirmwareVersion", "majorVersion"));
                SupportFirmwareVersion.minorVersion = Convert.ToInt32(iniFile.IniReadValue("SupportFirmwareVersion", "minorVersion"));
                SupportFirmwareVersion.revisionVersion = Convert.ToInt32(iniFile.IniReadValue("SupportFirmwareVersion", "revisionVersion"));
            }
        }
        public class VersionData
        {
            /// <summary>
            /// The path is built from the application's base directory, so the lookup does not
            /// depend on the current working directory.
            /// </summary>
            public VersionIniManager IniManager = new VersionIniManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Version.ini"));
        }
        #endregion
        #region 变量
        /// <summary>
        /// 界面上正在编辑的项目，以及确认后的项目
        /// </summary>
        public static File_Info UIFileInfo = new File_Info();
        public static File_Info GlobalFileInfo = new File_Info();
        /// <summary>
        /// This is static, so every form sees the chip file most recently loaded through Main.
        /// </summary>
        public static JsonData GlobalJsonData = new JsonData();
        /// <summary>
        /// 第一个编程器的路径，在打开设备窗口前查找
        /// </summary>
        public static string SelectedDevicePath = "";
        /// <summary>
        /// The trailing separator lets callers append a file name directly, e.g. firmwarePath +
        /// "GarraFen_FW_APP_V01.00.00.bin".
        /// </summary>
        public static string firmwarePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Firmware") + Path.DirectorySeparatorChar;
        /// <summary>
        /// Created by the static initializer, so Version.ini is read once; later edits to the file
        /// are not seen while the program runs.
        /// </summary>
        public static VersionData GlobalVersion = new VersionData();
        #endregion
        #region 构造函数
        public Main()
        {
            InitializeComponent();
        }
        #endregion
        #region 成员函数
        /// <summary>
        /// 按小端将字节数组转换为uint数组，不足4字节的尾部被丢弃
        /// </summary>
        public static uint[] BytesToUInt32Array(byte[] bytes)
        {
            // Integer division sets the word count. For example, 6 bytes give 1 word, and bytes 01
            // 02 03 04 give 0x04030201.
            uint[] array = new uint[bytes.Length / 4];
            for (int i = 0; i < array.Length; i++)
            {
                // Shifts bind tighter than |, so each byte is moved to its lane before the four
                // are combined.
                array[i] = (uint)(bytes[i * 4] | bytes[i * 4 + 1] << 8 | bytes[i * 4 + 2] << 16 | bytes[i * 4 + 3] << 24);
            }
            return array;
        }

        public static byte[] UInt32ArrayToBytes(uint[] array)
        {
            // This is the reverse of BytesToUInt32Array. LoadChipFile passes its output to
            // StructConvertByte.BytesToStruct.
            return Di.DataConvert.ToByteArray(array);
        }

        /// <summary>
        /// 查找编程器，记录第一个设备的路径
        /// </summary>
        public static void FindProgrammer()
        {
            // A fresh DeviceManagement is made on each call, so its device list reflects only this
            // search.
            DeviceManagement deviceManagement = new DeviceManagement();
            int Vid = 0x0483;
            int Pid = 0x5751;
            // When nothing matches, SelectedDevicePath is left as it was and is not cleared.
            if (deviceManagement.findHidDevices(ref Vid, ref Pid))
            {
                SelectedDevicePath = deviceManagement[0].myDevicePathName;
            }
        }

        /// <summary>
        /// 读取芯片描述文件，成功后以芯片的初始值设置Option Byte和User Option
        /// </summary>
        public bool LoadChipFile(string path)
        {
            bool loaded = false;
            try
            {
                // A parse that throws is reported in a message box and is treated the same as one
                // that returns false.
                loaded = GlobalJsonData.chipFileReader.ParseChipJson(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Both items are set on every call, so a failed load disables them even if an earlier
            // file loaded.
            toolStripMenuItem_OptionByte.Enabled = loaded;
            toolStripMenuItem_UserOption.Enabled = loaded;
            if (!loaded)
            {
                return false;
            }
            ChipFileReader.BasicInfo basicInfo = GlobalJsonData.chipFileReader.jsonChipInfo.basicInfo;
            // The chip's initial words become bytes, and those bytes are laid onto the struct. The
            // struct's byte layout must therefore match the order of the words.
            UIFileInfo.Items.TargetOptionByte = (Target_OptionByte)StructConvertByte.BytesToStruct(UInt32ArrayToBytes(basicInfo.InitOptionByte), typeof(Target_OptionByte));
            UIFileInfo.Items.TargetUserOption = (Target_UserOption)StructConvertByte.BytesToStruct(UInt32ArrayToBytes(basicInfo.InitUserOption), typeof(Target_UserOption));
            // The window title shows which chip file is active.
            Text = string.Format("BraveTro - {0}", GlobalJsonData.chipFileReader.GetChipName());
            return true;
        }
        #endregion
        #region 事件响应函数
        private void toolStripMenuItem_OpenChipFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "芯片描述文件(*.json)|*.json";
                // The dialog starts in the ChipFile folder under the base directory, whatever the
                // current directory is.
                dialog.InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChipFile");
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The result is ignored because LoadChipFile already reports errors and sets
                    // the menu state itself.
                    LoadChipFile(dialog.FileName);
                }
            }
        }

        private void toolStripMenuItem_OptionByte_Click(object sender, EventArgs e)
        {
            // The using block disposes the modal form after it closes. Passing this makes Main its
            // owner.
            using (OptionByte form = new OptionByte())
            {
                form.ShowDialog(this);
            }
        }

        private void toolStripMenuItem_UserOption_Click(object sender, EventArgs e)
        {
            using (UserOption form = new UserOption())
            {
                form.ShowDialog(this);
            }
        }

        private void toolStripMenuItem_VersionInformation_Click(object sender, EventArgs e)
        {
            // Refreshes SelectedDevicePath before the version dialog is built.
            FindProgrammer();
            using (VersionInformation form = new VersionInformation())
            {
                form.ShowDialog(this);
            }
        }

        private void toolStripMenuItem_UpgradeFirmware_Click(object sender, EventArgs e)
        {
            // The programmer is looked up again here, because it may have been plugged in or
            // restarted since the last search.
            FindProgrammer();
            using (UpgradeFirmware form = new UpgradeFirmware())
            {
                form.ShowDialog(this);
            }
        }
        #endregion
    }
}
