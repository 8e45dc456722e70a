/*
 * Runs a firmware upgrade for a USB HID device from a form that starts work as soon as it is
 * shown: it finds the selected device by its path, loads the image file named after the supported
 * version, tells the device to start its bootloader, waits for the bootloader-mode device, erases
 * and downloads the image, then sends the exit command and waits for the normal device to return.
 * Normal-mode traffic goes through ExchangeOutInData, which wraps data in a command frame carrying
 * a running PacketNumber that each reply must advance by one. Bootloader traffic skips that
 * framing and writes raw 128-byte reports to devIndex through SendBootloaderCommand. ReadData,
 * VerifyData and WriteFile split a memory range into 1024-byte blocks of 56-byte frames over the
 * framed channel. The upgrade runs on the UI thread, and Delay pumps window messages so the labels
 * and progress bar repaint during its waits.
 */
using System.Windows.Forms;
using System.Threading;
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;

using Sollador.USBHidDevice;
using GarraFen;

namespace BraveTro
{
    public class UpgradeFirmware : Form
    {
        #region 函数
        /// <summary>
        /// Millisecond tick count used only by Delay; its uint result wraps around, which Delay's
        /// unsigned subtraction tolerates.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint GetTickCount();
        #endregion
        #region 成员变量
        //*Device--
        //定义USB设备管理类
        private DeviceManagement MyDeviceManagement = new DeviceManagement();
        /// <summary>
        /// A field initializer, so the path is read from Main once, when the form is constructed;
        /// later changes in Main do not reach this instance.
        /// </summary>
        public string SelectedDevicePath = Main.SelectedDevicePath;
        /// <summary>
        /// -1 means no normal-mode device is selected. Startup closes the form only if this is 0 or
        /// more after the upgrade, and the upgrade sets it back to -1 on early failures so the form
        /// stays open with its status text.
        /// </summary>
        public int SelectedDeviceIndex = -1;

        /// <summary>
        /// Neither control is among those InitializeComponent adds to the form. ReadData and
        /// WriteFile drive these two, while DownloadFlashData drives progressBar_Upgrade and
        /// label_progressValue.
        /// </summary>
        public ProgressBar progress = new ProgressBar();
        public Label progressLabel = new Label();

        /// <summary>
        /// The file name is built from the supported version as two-digit fields. For example,
        /// 1.2.3 gives "GarraFen_FW_APP_V01.02.03.bin" under Main.firmwarePath.
        /// </summary>
        public string UpgradeFilePath = string.Format("{0}GarraFen_FW_APP_V{1:D2}.{2:D2}.{3:D2}.bin", Main.firmwarePath, Main.GlobalVersion.IniManager.SupportFirmwareVersion.majorVersion, Main.GlobalVersion.IniManager.SupportFirmwareVersion.minorVersion, Main.GlobalVersion.IniManager.SupportFirmwareVersion.revisionVersion);
        #endregion
        /// <summary>
        /// Only builds the layout; the upgrade itself starts from the Shown event wired in
        /// InitializeComponent.
        /// </summary>
        public UpgradeFirmware()
        {
            InitializeComponent();
        }

        //==========================固件升级===============================
        #region 自己添加的成员函数
        //获取设备应用程序版本信息
        public void GetDeviceAPPVersionInformation(string str, ref string strVersion, ref string strDate)
        {
            // The marker is found with IndexOf, so the first "TEST" or the first 'V' in the string
            // is the one used.
            string verChar = "";
            if (str.Contains("TEST"))
            {
                verChar = "TEST";
                strVersion = "TEST";
            }
            else
            {
                verChar = "V";
                // Takes the 8 characters after the 'V'. For example, with the 'V' at index 10,
                // strVersion is characters 11 to 18 and strDate is characters 0 to 9.
                strVersion = str.Substring(str.IndexOf(verChar) + 1, 8);
            }
            // Needs at least 10 characters before the marker (and 8 after a 'V'); otherwise
            // Substring throws ArgumentOutOfRangeException, which this method does not catch.
            strDate = str.Substring(str.IndexOf(verChar) - 10, 10);
        }

        //检查下位机程序版本信息的合法性
        public bool CheckVersionInfo(string DeviceVersionInfo, string SupportVersionInfo)//设备版本信息和支持的版本信息
        {
            uint[] DeviceInfo = new uint[3];
            uint[] NormalInfo = new uint[3];
            try
            {
                // Any device string containing "TEST" passes without looking at the supported
                // version.
                if (DeviceVersionInfo.Contains("TEST"))
                {
                    return true;
                }
                // Both strings are cut the same way: 8 characters after the first 'V', split on
                // '.', read in base 10. For example "V01.02.03" gives {1, 2, 3}.
                DeviceInfo = StringToUInt32(DeviceVersionInfo.Substring(DeviceVersionInfo.IndexOf("V") + 1, 8), new string[] { "." }, 10);
                NormalInfo = StringToUInt32(SupportVersionInfo.Substring(SupportVersionInfo.IndexOf("V") + 1, 8), new string[] { "." }, 10);
                
                // Compares field by field up to the device array's length. For example 1.2.3
                // against 1.2.4 fails on the third field.
                for (int i = 0; i < DeviceInfo.Length; i++)
                {
                    if (DeviceInfo[i] != NormalInfo[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                // Reached when a string is too short to cut, when StringToUInt32 returns null, or
                // when the supported version has fewer fields than the device version; each ends
                // in a message and false.
                MessageBox.Show("下位机版本信息内容不匹配！");
                return false;
            }
        }

        //将用分隔符分隔的多字节字符串，变换为UInt32整型数组
        public uint[] StringToUInt32(string str, string[] splitString, int fromBase)
        {
            //用分隔符拆分成字符串数组
            string[] arrString = str.Split(splitString, StringSplitOptions.RemoveEmptyEntries);
            // Split with RemoveEmptyEntries gives an empty array when the input holds only
            // separators or is empty; null is returned then, not an empty array.
            if (arrString == null || arrString.Length == 0)
            {
                return null;
            }
            //将字符串数组的每个字符串都进行转换
            uint[] arrUInt32 = new uint[arrString.Length];
            for (int i = 0; i < arrString.Length; i++)
            {
                try
                {
                    // A field that fails to convert keeps its default of 0 after the message, and
                    // the loop goes on. For example "01.0x.03" in base 10 yields {1, 0, 3}.
                    arrUInt32[i] = Convert.ToUInt32(arrString[i], fromBase);
                }
                catch (SystemException)
                {
                    MessageBox.Show("发现不可转换的字符串->" + arrString[i]);
                }
            }
            return (arrUInt32);
        }

        //按厂家查询设备
        public bool FindTheHid()		//找到我们的HID 
        {
            Int32 Vid, Pid;
            // Vendor and product IDs of the device in normal (application) mode; FindIAPDevices
            // uses a second pair for the bootloader mode.
            Vid = 0x0483;
            Pid = 0x5751;

            return MyDeviceManagement.findHidDevices(ref Vid, ref Pid);
        }

        //获取设备序号
        public int GetDeviceIndex(string devPath)
        {
            // Indexes into the device manager's current list, so FindTheHid (or FindIAPDevices)
            // must have run first for the index to match that list.
            if (MyDeviceManagement.DeviceCount <= 0)
            {
                return -1;
            }
            int devIndex = -1;
            for (int i = 0; i < MyDeviceManagement.DeviceCount; i++)
            {
                // string.Equals here is ordinal and case-sensitive, and the first match wins.
                if ((MyDeviceManagement[i].myDevicePathName).Equals(devPath))
                {
                    devIndex = i;
                    break;
                }
            }
            return devIndex;
        }
        #endregion
        #region    通过串口读写HID 
        
        //----------------------写入数据-------------------------------
        //关闭句柄
        public void CloseCommunications()
        {
            MyDeviceManagement.CloseCommunications();
        }

        // 找到设备消失了
        public void DeviceHasChanged()
        {
            MyDeviceManagement.StopReceiveDeviceNotificationHandle();
        }
        //设置Hid输入缓冲个数
        public void SetInputReportsBufferSize(int size)
        {
            // Uses SelectedDeviceIndex as is, so a device must have been selected (index 0 or
            // more) before calling this or GetInputReportsBufferSize.
            MyDeviceManagement.SetInputReportBufferSize(MyDeviceManagement[SelectedDeviceIndex], size);
        }
        //获取Hid输入缓冲个数
        public int GetInputReportsBufferSize()
        {
            // The size is read back through the device object's NumberOfInputBuffers after the
            // query call updates it.
            MyDeviceManagement.GetInputReportBufferSize(MyDeviceManagement[SelectedDeviceIndex]);
            return (MyDeviceManagement[SelectedDeviceIndex].NumberOfInputBuffers);
        }
        //向HID设备写入数据，从HID设备读出数据
        public int ExchangeInputAndOutputReports(byte[] outdata, ref byte[] indata)
        {
            int errCode = (int)ErrorState.Success;
            
            // Default 16-byte frame, used only when outdata is null or empty; otherwise the
            // caller's array itself is sent.
            byte[] byOutput = new byte[16];
            byOutput[0] = 0x55;
            byOutput[1] = 0x02;
            byOutput[2] = 0x01;
            byOutput[3] = 0x00;
            //字节数组赋值，即传入指令
            if (outdata != null && outdata.Length != 0)
            {
                byOutput = outdata;
            }
            //*USB 通信
            //通过此方法，完成设备的搜索。并记录Hid设备的vid,pid,vendor,product,serials等信息
            if (!FindTheHid())
            {
                // The device search runs again before every exchange, and a failed search is
                // reported as NoDevice without attempting I/O.
                errCode = (int)ErrorState.NoDevice;
            }
            //通过这种方式控制设备的IO，实现x12工具与设备的通讯
            else if (!MyDeviceManagement.InputAndOutputReports(SelectedDeviceIndex, false, byOutput, ref indata, 5000))
            {
                // Any failure of the report exchange is reported as Timeout.
                errCode = (int)ErrorState.Timeout;
            }
            return (errCode);
        }
        //关闭程序
        public void Shutdown()		//Closing the application.
        {
            MyDeviceManagement.ShutDown();
        }
        //---------------------与设备交换数据（发送和接收）-----------------------
        public ErrorState HIDCommunicationWithDevice(CommandFrame SendData, ref CommandFrame ReceivedData)
        {
            ErrorState state;

            // The frame is serialized with StructConvertByte, and the reply is read into a fresh
            // 64-byte buffer before being turned back into a CommandFrame.
            byte[] SendDataToByte = StructConvertByte.StructToBytes(SendData);
            byte[] ReceivedDataByte = new byte[64];
            state = (ErrorState)ExchangeInputAndOutputReports(SendDataToByte, ref ReceivedDataByte);
            if (state != ErrorState.Success)
                return state;
            ReceivedData = (CommandFrame)StructConvertByte.BytesToStruct(ReceivedDataByte, typeof(CommandFrame));
            // The reply must carry the sent number plus one. For example, sending 7 needs a reply
            // of 8, and the next frame is then sent as 9.
            if (ReceivedData.PacketNumber != (SendData.PacketNumber + 1))
            {
                return ErrorState.PacketNoErr;
            }
            // PacketNumber is only advanced on success; after a mismatch it keeps its old value
            // for the next call.
            PacketNumber = ReceivedData.PacketNumber + 1;
            return ErrorState.Success;
        }
        //发生错误提示错误
        public void ReportHIDCommError(ErrorState State)
        {
            string strErr = "";
            // Success and PacketNoErr show no message, so a packet-number mismatch makes
            // ExchangeOutInData return false without telling the user.
            switch (State)
            {
                case ErrorState.NoDevice:
                    strErr = "设备未连接！";
                    break;
                case ErrorState.Timeout:
                    strErr = "指令接收已超时！";
                    break;
                case ErrorState.Success:
                    break;
                case ErrorState.PacketNoErr:
                    break;
                default:
                    strErr = "未知通信错误！";
                    break;
            }
            if (strErr != "")
            {
                MessageBox.Show(strErr);
            }
        }

        //与设备交换数据，从而得到返回的数据
        public bool ExchangeOutInData(CommandName name, byte[] SendData, ref byte[] ReceivedData)
        {
            CommandFrame HIDCommuFrame;
            CommandFrame HIDCommuRecFrame = new CommandFrame();

            HIDCommuFrame.Name = name;
            // Every normal-mode command takes its packet number from the shared PacketNumber
            // field, so calls must stay in sequence.
            HIDCommuFrame.PacketNumber = PacketNumber;
            // The payload area is always 56 bytes. SendData longer than that makes Array.Copy
            // throw; shorter data leaves the rest zero.
            HIDCommuFrame.Data = new byte[56];
            if (SendData != null)
            {
                Array.Copy(SendData, HIDCommuFrame.Data, SendData.Length);
            }

            ErrorState state = HIDCommunicationWithDevice(HIDCommuFrame, ref HIDCommuRecFrame);
            if (state != ErrorState.Success)
            {
                ReportHIDCommError(state);
                return (false);
            }
            // A null ReceivedData discards the reply payload. Otherwise at most 56 bytes are
            // copied; for example a 27-byte buffer receives the first 27.
            if (ReceivedData != null)
            {
                int len = ReceivedData.Length >= 56 ? 56 : ReceivedData.Length;
                Array.Copy(HIDCommuRecFrame.Data, ReceivedData, len);
            }
            return (true);
        }
        #endregion
        #region 设备应用程序升级
        //读sdram数据
        public bool ReadData(CommandName CmdRead, CommandName CmdReadcontinuous, ref byte[] ReceivedData, uint StartAddress, uint DataLength, int index)
        {
            // Sized index plus DataLength so positions in this buffer line up with positions in
            // ReceivedData.
            byte[] Received = new byte[index + DataLength];
            byte[] dataReceived = null, dataOut = null;

            uint len = DataLength;
            uint firstIndex = (uint)index;
            //设置初始进度
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = (int)DataLength;
                progress.Value = progress.Minimum;
            }

            //连续发送
            uint addrStart = StartAddress;
            // Reads use the same 1024-byte blocks and 56-byte frames as WriteFile. Received is
            // indexed from index, and the data goes into ReceivedData from that position.
            uint addrRealLen = (len > 1024u) ? 1024u : len;
            uint indexStart = firstIndex;
            uint currAddrRealLen = addrRealLen;
            // Outer loop steps through 1024-byte blocks. For example 1100 bytes give a block of
            // 1024 and one of 76.
            while (addrStart < (StartAddress + DataLength) && len > 0)
            {
                addrRealLen = (len > 1024u) ? 1024u : len;
                currAddrRealLen = addrRealLen;
                uint indexOffCurrBlockStart = indexStart;
                uint addrOffCurrBlockStart = addrStart;

                while (addrOffCurrBlockStart < (addrStart + addrRealLen) && currAddrRealLen > 0)
                {
                    // Frame sizes within a block. A 1024-byte block takes 18 frames of 56 (1008
                    // bytes) and one of 16; a 76-byte block takes 56 then 20.
                    uint tmpLen = (currAddrRealLen > 56u) ? 56u : currAddrRealLen;
                    dataReceived = new byte[tmpLen];
                    DataInCommandRead DataIn = new DataInCommandRead();
                    CommandName cmdTemp;
                    // The first frame of each block sends CmdRead with the block's start and whole
                    // block length; later frames send CmdReadcontinuous with their own address and
                    // frame length.
                    if (addrOffCurrBlockStart != addrStart)
                    {
                        DataIn.StartAddress = addrOffCurrBlockStart;
                        DataIn.DataLength = tmpLen;
                        cmdTemp = CmdReadcontinuous;
                    }
                    else
                    {
                        DataIn.StartAddress = addrStart;
                        DataIn.DataLength = addrRealLen;
                        cmdTemp = CmdRead;
                    }

                    dataOut = StructConvertByte.StructToBytes(DataIn);
                    if (!ExchangeOutInData(cmdTemp, dataOut, ref dataReceived))
                    {
                        return false;
                    }

                    //位数据格式->字节数据的缓冲区
                    Array.Copy(dataReceived, 0, Received, indexOffCurrBlockStart, tmpLen);
                    addrOffCurrBlockStart += tmpLen;
                    indexOffCurrBlockStart += tmpLen;
                    currAddrRealLen -= tmpLen;
                    //刷新进度条
                    if (progress != null)
                    {
                        // Progress counts bytes done since index, matching the Maximum of
                        // DataLength set above.
                        progress.Value = (int)(indexOffCurrBlockStart - firstIndex);
                    }

                    if (progressLabel != null)
                    {
                        // The percentage uses integer division before formatting, so it always
                        // ends in ".00"; for example 512 of 1100 bytes shows "46.00%".
                        progressLabel.Text = string.Format("{0:0.00}%", (indexOffCurrBlockStart - firstIndex) * 100 / DataLength);
                    }
                }

                // Address and buffer index move together, so buffer position index + k always
                // holds device address StartAddress + k.
                addrStart += addrRealLen;
                indexStart += addrRealLen;
                len -= addrRealLen;
            }

            // ReceivedData must hold at least index plus DataLength bytes, or this copy throws.
            Array.Copy(Received, index, ReceivedData, index, DataLength);
            return true;
        }
        //验证sdram写入数据准确性
        public bool VerifyData(CommandName CmdRead, CommandName CmdReadcontinuous, byte[] VerifyData, uint StartAddress, uint DataLength, int index, ref uint ErrAddress)
        {
            // Uses the same block and frame split as ReadData but sets no progress.
            byte[] Received = new byte[index + DataLength];
            byte[] dataReceived = null, dataOut = null;

            uint len = DataLength;
            uint firstIndex = (uint)index;

            //连续发送
            uint addrStart = StartAddress;
            uint addrRealLen = (len > 1024u) ? 1024u : len;
            uint indexStart = firstIndex;
            uint currAddrRealLen = addrRealLen;
            while (addrStart < (StartAddress + DataLength) && len > 0)
            {
                addrRealLen = (len > 1024u) ? 1024u : len;
                currAddrRealLen = addrRealLen;
                uint indexOffCurrBlockStart = indexStart;
                uint addrOffCurrBlockStart = addrStart;

                while (addrOffCurrBlockStart < (addrStart + addrRealLen) && currAddrRealLen > 0)
                {
                    uint tmpLen = (currAddrRealLen > 56u) ? 56u : currAddrRealLen;
                    dataReceived = new byte[tmpLen];
                    DataInCommandRead DataIn = new DataInCommandRead();

                    CommandName cmdTemp;
                    // Same command choice as ReadData: CmdRead opens each block, CmdReadcontinuous
                    // follows within it.
                    if (addrOffCurrBlockStart != addrStart)
                    {
                        DataIn.StartAddress = addrOffCurrBlockStart;
                        DataIn.DataLength = tmpLen;
                        cmdTemp = CmdReadcontinuous;
                    }
                    else
                    {
                        DataIn.StartAddress = addrStart;
                        DataIn.DataLength = addrRealLen;
                        cmdTemp = CmdRead;
                    }
                    dataOut = StructConvertByte.StructToBytes(DataIn);
                    // A communication failure returns false and leaves ErrAddress unchanged; only
                    // a byte mismatch sets it.
                    if (!ExchangeOutInData(cmdTemp, dataOut, ref dataReceived))
                    {
                        return false;
                    }

                    //位数据格式->字节数据的缓冲区
                    Array.Copy(dataReceived, 0, Received, indexOffCurrBlockStart, tmpLen);

                    // VerifyData is indexed from index, like Send in WriteFile, so it must hold at
                    // least index plus DataLength bytes.
                    for (uint i = 0; i < tmpLen; i++)
                    {
                        if (VerifyData[indexOffCurrBlockStart + i] != dataReceived[i])
                        {
                            // The device address of the first differing byte. For example a
                            // mismatch at the third byte of a frame starting at 0x100 gives 0x102.
                            ErrAddress = addrOffCurrBlockStart + i;
                            return false;
                        }
                    }
                    addrOffCurrBlockStart += tmpLen;
                    indexOffCurrBlockStart += tmpLen;
                    currAddrRealLen -= tmpLen;
                }

                addrStart += addrRealLen;
                indexStart += addrRealLen;
                len -= addrRealLen;
            }

            return true;
        }
        //分段写入Sdram内存
        public bool WriteFile(CommandName CmdWrite, CommandName CmdWritecontinuous, byte[] Send, uint StartAddress, uint DataLength, int index)
        {
            byte[] dataOut = null, dataReceived = null;

            uint len = DataLength;
            uint firstIndex = (uint)index;
            //设置初始进度
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = (int)DataLength;
                progress.Value = progress.Minimum;
            }

            //连续发送
            uint addrStart = StartAddress;
            uint addrRealLen = (len > 1024u) ? 1024u : len;
            uint indexStart = firstIndex;
            uint currAddrRealLen = addrRealLen;
            while (addrStart < (StartAddress + DataLength) && len > 0)
            {
                addrRealLen = (len > 1024u) ? 1024u : len;
                currAddrRealLen = addrRealLen;
                uint indexOffCurrBlockStart = indexStart;
                uint addrOffCurrBlockStart = addrStart;

                while (addrOffCurrBlockStart < (addrStart + addrRealLen) && currAddrRealLen > 0)
                {
                    // Continuation frames carry up to 56 bytes of raw data with no address, so the
                    // frames of a block are sent in order after its first frame.
                    uint tmpLen = (currAddrRealLen > 56u) ? 56u : currAddrRealLen;
                    DataInCommandWriteNoType DataIn = new DataInCommandWriteNoType();

                    CommandName cmdTemp;
                    // The first frame of a block is handled in the else branch.
                    if (addrOffCurrBlockStart != addrStart)
                    {
                        dataOut = new byte[tmpLen];
                        Array.Copy(Send, indexOffCurrBlockStart, dataOut, 0, tmpLen);
                        cmdTemp = CmdWritecontinuous;
                    }
                    else
                    {
                        // The opening frame sends CmdWrite with the block start, the whole block
                        // length and at most 48 data bytes. For a 1024-byte block that is 48
                        // bytes, then 17 frames of 56 (952 bytes), then one of 24.
                        tmpLen = tmpLen > 48u ? 48u : tmpLen;
                        DataIn.StartAddress = addrStart;
                        DataIn.DataLength = addrRealLen;
                        DataIn.FirstFrameData = new byte[48];
                        Array.Copy(Send, indexOffCurrBlockStart, DataIn.FirstFrameData, 0, tmpLen);
                        dataOut = StructConvertByte.StructToBytes(DataIn);
                        cmdTemp = CmdWrite;
                    }
                    // dataReceived is null, so the reply payload is dropped; only the success of
                    // the exchange counts.
                    if (!ExchangeOutInData(cmdTemp, dataOut, ref dataReceived))
                    {
                        return false;
                    }
                    addrOffCurrBlockStart += tmpLen;
                    indexOffCurrBlockStart += tmpLen;
                    currAddrRealLen -= tmpLen;
                    //刷新进度条
                    if (progress != null)
                    {
                        progress.Value = (int)(indexOffCurrBlockStart - firstIndex);
                    }

                    if (progressLabel != null)
                    {
                        progressLabel.Text = string.Format("{0:0.00}%", (indexOffCurrBlockStart - firstIndex) * 100 / DataLength);
                    }
                }

                addrStart += addrRealLen;
                indexStart += addrRealLen;
                len -= addrRealLen;
            }
            return true;
        }
        //读取应用程序固件版本信息
        public bool ReadAppFirmwareVersion(ref string VersionInfo)
        {
            // 27-byte buffer, so only the first 27 bytes of the 56-byte reply payload are kept.
            byte[] FirmwareVersion = new byte[27];

            if (!ExchangeOutInData(CommandName.LinkBasic_LowerInfo_ReadAppFirmwareVersion, null, ref FirmwareVersion))
            {
                return false;
            }
            // Decoded as ASCII with no trimming, so zero bytes in the reply become '\0' characters
            // in VersionInfo.
            VersionInfo = System.Text.Encoding.ASCII.GetString(FirmwareVersion);
            return true;
        }
        //读取应用程序硬件版本信息
        public bool ReadAppHardwareVersion(ref string VersionInfo)
        {
            byte[] HardwareVersion = new byte[27];

            if (!ExchangeOutInData(CommandName.LinkBasic_LowerInfo_ReadHardwareVersion, null, ref HardwareVersion))
            {
                return false;
            }
            VersionInfo = System.Text.Encoding.ASCII.GetString(HardwareVersion);
            return true;
        }
        //运行下位机引导程序
        public bool RunBootloader()
        {
            byte[] ReceiveData = null;
            if (!ExchangeOutInData(CommandName.LinkBasic_LowerInfo_RunBootloader, null, ref ReceiveData))
            {
                return false;
            }
            return true;
        }
        //关闭电源
        public bool SetPowerOff()
        {
            byte[] Volt = new byte[4];
            if (!ExchangeOutInData(CommandName.LinkBasic_Power_SetOutOff, null, ref Volt))
            {
                return false;
            }
            // The first four reply bytes form a little-endian value, which must read 0 for the
            // power-off to count as done.
            uint Voltage = (uint)(Volt[0] | (Volt[1] << 8) | (Volt[2] << 16) | (Volt[3] << 24));
            if (Voltage != 0)
            {
                return false;
            }
            return true;
        }
        //打开电源
        public bool SetPowerOn()
        {
            byte[] Volt = new byte[4];
            if (!ExchangeOutInData(CommandName.LinkBasic_Power_SetOutOn, null, ref Volt))
            {
                return false;
            }
            uint Voltage = (uint)(Volt[0] | (Volt[1] << 8) | (Volt[2] << 16) | (Volt[3] << 24));
            // Same little-endian read as SetPowerOff; here the device must answer 1.
            if (Voltage != 1)
            {
                return false;
            }
            return true;
        }
        //设置VADJ的电压值，返回值与设置值一致才是成功，反之失败
        public bool SetVADJValue(uint VoltValue)
        {
            // The voltage goes out little-endian. For example 3300 (0x0CE4) is sent as E4 0C 00
            // 00.
            byte[] DataOut = new byte[4],
                DataReceived = new byte[4];
            //数据格式处理
            DataOut[0] = (byte)VoltValue;
            DataOut[1] = (byte)(VoltValue >> 8);
            DataOut[2] = (byte)(VoltValue >> 16);
            DataOut[3] = (byte)(VoltValue >> 24);
            if (!ExchangeOutInData(CommandName.LinkBasic_Power_SetVADJVoltage, DataOut, ref DataReceived))
            {
                return false;
            }
            // Success needs the device to echo back exactly the value that was sent.
            uint temp = (uint)(DataReceived[0] | (DataReceived[1] << 8) | (DataReceived[2] << 16) | (DataReceived[3] << 24));
            if (temp != VoltValue)
            {
                return false;
            }
            return true;
        }
        #endregion
        //==========================寻找arm-IAP模式设备===============================
        #region IAP设备
        //初始定时器
        public bool DeviceIsDetected = false;
        public bool devIsDetected = false;
        public int devDetectCount = 0;
        /// <summary>
        /// Shared by every framed command; HIDCommunicationWithDevice sets it to the reply's number
        /// plus one after each good exchange.
        /// </summary>
        public uint PacketNumber = 0;
        private System.Timers.Timer timer;

        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, and AutoReset makes it
        /// fire repeatedly until disabled.
        /// </summary>
        private void InitTimer(int interval)
        {
            timer = new System.Timers.Timer(interval);
            timer.AutoReset = true;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(TimerUp);
            timer.Enabled = true;
        }
        //设备定时到时事件
        private void TimerUp(object sender, ElapsedEventArgs e)
        {
            // Runs off the UI thread; a search hit sets the flag and selects entry 0, and a miss
            // only increments devDetectCount.
            try
            {
                if (FindIAPDevices())
                {
                    this.devIsDetected = true;
                    this.devIndex = 0;
                }
                else
                {
                    this.devDetectCount++;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("执行定时到点事件失败:" + ex.Message);
            }
        }

        //找IAP模式设备
        public bool FindIAPDevices()		//找到我们的HID 
        {
            // Vendor and product IDs of the device once it is in bootloader mode; callers then use
            // index 0 of the found list.
            Int32 Vid, Pid;
            Vid = 0x1209;
            Pid = 0xBABE;

            return MyDeviceManagement.findHidDevices(ref Vid, ref Pid);
        }

        //改用此方式延时，用thread.Sleep()得不到效果
        private void Delay(uint ms)
        {
            // Busy-waits rather than blocking, so the UI thread keeps handling messages. Unsigned
            // subtraction gives the right elapsed time even when the tick count wraps.
            uint nowTimes = GetTickCount();
            //GetTickCount  方法用于获得计算机启动到现在经过的毫秒数
            while (GetTickCount() - nowTimes < ms)
            {
                // DoEvents lets labels and the progress bar repaint, and it can also run other
                // queued events, such as clicks, during the wait.
                Application.DoEvents();
            }
        }
        #endregion

        #region  窗体事件
        //触发升级
        private void UpgradeForm_Shown(object sender, EventArgs e)
        {
            // Startup reports an exception from the upgrade itself; nothing else reaches here.
            try
            {
                // Shown fires when the form is first displayed, so the upgrade runs at that moment
                // on the UI thread.
                Startup();
            }
            catch (Exception)
            {
            }
        }
        //开始升级固件
        private void Startup()
        {
            try
            {
                UpgradeAPPFirmware();

                // SelectedDeviceIndex is 0 or more only when UpgradeAPPFirmware found the normal
                // device again at the end; after any failure the form stays open.
                if (SelectedDeviceIndex >= 0)
                {
                    Delay(500);
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("固件升级失败:" + ex.Message);
            }
        }
        #endregion
        //以16进制格式获取升级文件的数据缓冲区
        public byte[] GetUpgradeFileBuffer(string path)
        {
            // Missing file shows a message and returns null, which the upgrade treats as a reason
            // to stop before the device leaves normal mode.
            if (!File.Exists(path))
            {
                MessageBox.Show("固件升级文件不存在！");
                return null;
            }

            using (FileStream fs = new FileStream(path.Trim(), FileMode.Open, FileAccess.Read))
            using (BinaryReader reader = new BinaryReader(fs))
            {
                // Reads the whole file in one call.
                int totalLength = (int)fs.Length;
                return reader.ReadBytes(totalLength);
            }
        }
        //发送下位机程序升级的指令
        private bool SendBootloaderCommand(byte[] data)
        {
            // Every bootloader write is a full 128-byte report: shorter data is zero-padded and
            // longer data is cut. For example an 8-byte command goes out as 8 bytes and 120 zeros.
            byte[] byOutput = new byte[128];//128
            int len = byOutput.Length < data.Length ? byOutput.Length : data.Length;
            Array.Copy(data, byOutput, len);
            // devIndex is set to 0 only after FindIAPDevices succeeds, so -1 here means the
            // bootloader device was not found.
            if (devIndex < 0)
            {
                MessageBox.Show("未查找到升级设备！");
                return false;
            }

            return MyDeviceManagement.WriteReportToDevice(devIndex, byOutput);
        }
        //重置flash页面，首先要清除下位程序。然后再写入新固件
        public char[] IAPCommandHeader = new char[]{
        'B',
        'T',
        'L',
        'D',
        'C',
        'M',
        'D',
        };

        /// <summary>
        /// Sends the 7-character header followed by opcode 0x00; RebootMCU uses the same header
        /// with 0x01.
        /// </summary>
        private bool ResetFlashPages()
        {
            label_process.Text = "正重置APP区空间。。。";
            // One byte longer than the header to hold the opcode; SendBootloaderCommand pads it to
            // 128 bytes.
            byte[] buf = new byte[IAPCommandHeader.Length + 1];
            for (int i = 0; i < IAPCommandHeader.Length; i++)
            {
                buf[i] = (byte)IAPCommandHeader[i];
            }
            buf[IAPCommandHeader.Length] = 0x00;

            //消除下位机程序
            bool sendSuccess = SendBootloaderCommand(buf);
            if (sendSuccess)
            {
                label_process.Text = "APP区空间重置完成！";
            }
            else
            {
                label_process.Text = "APP区空间重置失败！";
            }
            return sendSuccess;
        }

        //apply 的下载
        public static int IAPInputReportBufferSize = 128;
        private bool DownloadFlashData(byte[] data)
        {
            // The image is sent in 2048-byte packages, rounded up. For example, 5000 bytes give 3
            // packages and a bar maximum of 6144, and the last package copies 904 bytes and is
            // padded with zeros.
            int totalPackages = (data.Length % 2048) == 0 ? data.Length / 2048 : (data.Length / 2048) + 1;
            // The bar runs in bytes over whole packages, including the zero padding of the last
            // one.
            progressBar_Upgrade.Minimum = 0;
            progressBar_Upgrade.Maximum = totalPackages * 2048;
            progressBar_Upgrade.Value = 0;

            //分包下发
            int totalLength = 0;
            int currPackageLength = 0;
            byte[] sendBuffer = new byte[128];
            byte[] packageBuffer = new byte[2048];

            // Each package goes out as 16 reports of 128 bytes, always all 16 even when the
            // package is padded.
            for (int i = 0; i < totalPackages; i++)
            {
                //获取当前包长度
                currPackageLength = (data.Length - totalLength) > 2048 ? 2048 : (data.Length - totalLength);
                // Clearing first stops bytes of the previous package from being resent as the
                // padding of a short last package.
                Array.Clear(packageBuffer, 0, packageBuffer.Length);
                Array.Copy(data, totalLength, packageBuffer, 0, currPackageLength);
                //每个包分128一帧包数据进行下发
                for (int j = 0; j < 2048; j += 128)
                {
                    // sendBuffer is reused for each report, and each 128-byte slice of the package
                    // overwrites it completely.
                    Array.Copy(packageBuffer, j, sendBuffer, 0, sendBuffer.Length);
                    if (!SendBootloaderCommand(sendBuffer))
                    {
                        return false;
                    }
                    //给进度条赋值
                    progressBar_Upgrade.Value = totalLength;
                    // Integer percentage of reports started. For example with 3 packages, package
                    // 1 at offset 1024 shows (3072 × 100) / 6144 = "50.00%".
                    label_progressValue.Text = string.Format("{0:f2}%", (i * 2048 + j) * 100 / (totalPackages * 2048));
                }

                // Pause of about 100 ms after each 2048-byte package, with window messages still
                // pumped.
                Delay(100);

                totalLength += currPackageLength;
            }
            // Forced to full once all packages are written, because the per-report updates above
            // lag by one package.
            progressBar_Upgrade.Value = progressBar_Upgrade.Maximum;
            label_progressValue.Text = "100.00%";
            return true;
        }
        //升级app固件，升级成功后MCU会自动重启
        public int devIndex = -1;
        /// <summary>
        /// Sends the header with opcode 0x01 to leave bootloader mode; the caller then waits for
        /// the normal-mode device to reappear.
        /// </summary>
        private bool RebootMCU()
        {
            //*退出下位机程序升级

            label_process.Text = "正在退出固件升级模式。。。";

            byte[] buf = new byte[IAPCommandHeader.Length + 1];
            for (int i = 0; i < IAPCommandHeader.Length; i++)
            {
                buf[i] = (byte)IAPCommandHeader[i];
            }
            buf[IAPCommandHeader.Length] = 0x01;

            bool sendSuccess = SendBootloaderCommand(buf);
            if (sendSuccess)
            {
                label_process.Text = "固件升级模式退出成功！";
            }
            else
            {
                label_process.Text = "固件升级模式退出失败！";
            }

            return sendSuccess;
        }

        /// <summary>
        /// The order matters: the normal device and the image file are checked before the device is
        /// sent into the bootloader, and the device list is only searched again for the normal
        /// device after the exit command has been sent.
        /// </summary>
        private void UpgradeAPPFirmware()
        {
            //*-----------------------从Bootloader模式切换到app模式
            //先进入下位机程序升级模式
            if (this.FindTheHid())		//找到设备
            {
                // The device is matched by the path chosen in Main, not by position in the list.
                SelectedDeviceIndex = GetDeviceIndex(SelectedDevicePath);
            }
            if (SelectedDeviceIndex < 0)
            {
                label_process.Text = "未查找到设备！";
                return;
            }

            //----------------准备数据-----------------
            //检索Bootloader文件
            label_process.Text = "正在查找升级文件。。。";
            // Read while the device is still in normal mode, so a missing file stops here and the
            // device is never switched.
            byte[] iapFileBuf = GetUpgradeFileBuffer(UpgradeFilePath);
            if (iapFileBuf == null)
            {
                SelectedDeviceIndex = -1;
                return;
            }
            //----------------查找设备-----------------
            //进入Bootloader模式
            label_process.Text = "正在进入固件升级模式。。。";
            // After this succeeds the device leaves normal mode, so later failures return with
            // SelectedDeviceIndex at -1 and the form stays open.
            if (!RunBootloader())
            {
                SelectedDeviceIndex = -1;
                return;
            }
            //通信句柄初始化
            if (MyDeviceManagement.DeviceCount > 0)
            {
                // Closes the handles to the normal-mode device before searching for the bootloader
                // device.
                CloseCommunications();
            }
            // Cleared so the final loop looks for the normal device again, and so an early return
            // below leaves Startup unable to close the form.
            SelectedDeviceIndex = -1;

            //搜索Bootloader设备
            for (int i = 0; i < 100; i++)
            {
                // Up to 100 tries with 100 ms between them, about 10 seconds for the bootloader
                // device to appear.
                if (FindIAPDevices())
                {
                    devIsDetected = true;
                    devIndex = 0;
                    break;
                }
                Delay(100);
            }
            // If it was never found, this returns with no status message beyond "正在进入固件升级模式".
            if (!devIsDetected)
            {
                return;
            }
            label_process.Text = "已进入固件升级模式。。。";
            //*--------------------------升级app程序
            //标志下位机程序的起止地址
            label_process.Text = "正在清除设备数据。。。";
            // Flash is erased before the download; a failed erase stops with nothing written.
            if (!ResetFlashPages())
            {
                return;
            }

            label_process.Text = "正在升级设备。。。";
            //写入数据
            if (!DownloadFlashData(iapFileBuf))
            {
                return;
            }

            //------------------标志重启
            label_process.Text = "固件升级已完成，正在退出固件升级模式。。。";
            // Only a successful exit command leads to the search for the normal-mode device below.
            if (!RebootMCU())
            {
                return;
            }
            // count exceeds 20 after the 21st miss, so there are 21 tries roughly 100 ms apart
            // before giving up.
            int count = 0;
            while (SelectedDeviceIndex < 0)
            {
                if (this.FindTheHid())		//找到设备
                {
                    SelectedDeviceIndex = GetDeviceIndex(SelectedDevicePath);
                    if (SelectedDeviceIndex >= 0)
                    {
                        label_process.Text = "固件升级完成！";
                        return;
                    }
                }
                Delay(100);
                count++;
                if (count > 20)
                {
                    label_process.Text = "升级设备搜索失败！";
                    return;
                }
            }
        }

        //***test_code: 测试进入bootloader程序升级模式
        private void button1_Click(object sender, EventArgs e)
        {
            // Same sequence as UpgradeAPPFirmware with these differences: flash is reset before
            // the image file is loaded, and the bootloader search runs its 100 tries with no Delay
            // between them. The button is hidden in the layout.
            if (this.FindTheHid())		//找到设备
            {
                SelectedDeviceIndex = GetDeviceIndex(SelectedDevicePath);
            }
            if (SelectedDeviceIndex < 0)
            {
                label_process.Text = "未查找到设备！";
                return;
            }
            //进入下位程序升级模式
            if (!RunBootloader())
            {
                return;
            }

            //通信句柄初始化
            CloseCommunications();
            // CloseCommunications runs here whether or not the device list is empty, unlike
            // UpgradeAPPFirmware.
            label_process.Text = "正在查找IAP设备。。。";

            //搜索升级设备
            for (int i = 0; i < 100; i++)
            {
                if (FindIAPDevices())
                {
                    this.devIsDetected = true;
                    this.devIndex = 0;
                    break;
                }
            }
            //设备没查找到
            if (!this.devIsDetected)
            {
                return;
            }

            //*--------------------------test
            //标志下位机程序的起止地址
            if (!ResetFlashPages())
            {
                return;
            }
            //检索Bootloader文件
            byte[] iapFileBuf = GetUpgradeFileBuffer(UpgradeFilePath);
            if (iapFileBuf == null)
            {
                return;
            }
            //写入数据
            if (!DownloadFlashData(iapFileBuf))
            {
                return;
            }
            //*退出升级，重启MCU
            RebootMCU();
        }
        /// <summary>
        /// Standard form cleanup: the designer container is released only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 程序集生成的代码
        /// <summary>
        /// Designer-managed controls; progressBar_Upgrade, label_progressValue and label_process
        /// are the ones the upgrade steps update.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar_Upgrade;
        private System.Windows.Forms.Label label_progressValue;
        private System.Windows.Forms.Label label_process;
        private System.Windows.Forms.Button button1;

        /// <summary>
        /// Lays out the form and hooks Shown to UpgradeForm_Shown, which is what starts the
        /// upgrade; button1 is created with Visible set to false.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar_Upgrade = new System.Windows.Forms.ProgressBar();
            this.label_progressValue = new System.Windows.Forms.Label();
            this.label_process = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "更新进度：";
            // 
            // progressBar_Upgrade
            // 
            this.progressBar_Upgrade.Location = new System.Drawing.Point(97, 20);
            this.progressBar_Upgrade.Name = "progressBar_Upgrade";
            this.progressBar_Upgrade.Size = new System.Drawing.Size(245, 23);
            this.progressBar_Upgrade.TabIndex = 1;
            // 
            // label_progressValue
            // 
            this.label_progressValue.AutoSize = true;
            this.label_progressValue.Location = new System.Drawing.Point(348, 22);
            this.label_progressValue.Name = "label_progressValue";
            this.label_progressValue.Size = new System.Drawing.Size(48, 20);
            this.label_progressValue.TabIndex = 2;
            this.label_progressValue.Text = "0.00%";
            // 
            // label_process
            // 
            this.label_process.AutoSize = true;
            this.label_process.Location = new System.Drawing.Point(12, 60);
            this.label_process.Name = "label_process";
            this.label_process.Size = new System.Drawing.Size(107, 20);
            this.label_process.TabIndex = 3;
            this.label_process.Text = "准备更新。。。";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(266, 56);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // UpgradeFirmware
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 99);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label_process);
            this.Controls.Add(this.label_progressValue);
            this.Controls.Add(this.progressBar_Upgrade);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "UpgradeFirmware";
            this.Text = "固件更新";
            this.Shown += new System.EventHandler(this.UpgradeForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
