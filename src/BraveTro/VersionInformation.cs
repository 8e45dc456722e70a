/*
 * Talks to a USB HID device through numbered command frames and shows its hardware and firmware
 * version strings. The constructor finds the device, looks up the index of the path taken from
 * Main.SelectedDevicePath, then reads and parses both version strings into the labels. Every
 * command goes from ExchangeOutInData through HIDCommunicationWithDevice to
 * ExchangeInputAndOutputReports, which searches for the device again before each exchange.
 * PacketNumber is shared state: each frame carries it, and the reply must carry the next number.
 * ReadData, VerifyData and WriteFile split large transfers into 1024-byte blocks and frames of up
 * to 56 data bytes, and ReadData and WriteFile also update progress and progressLabel.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using Sollador.USBHidDevice;
using GarraFen;

namespace BraveTro
{
    public partial class VersionInformation : Form
    {
        #region 变量
        /// <summary>
        /// Holds the device list from the most recent FindTheHid call; indices into it refer to
        /// that list.
        /// </summary>
        DeviceManagement MyDeviceManagement = new DeviceManagement();

        /// <summary>
        /// Read once when the form is created; later changes to Main.SelectedDevicePath are not
        /// seen.
        /// </summary>
        public string SelectedDevicePath = Main.SelectedDevicePath;
        /// <summary>
        /// Stays -1 unless the constructor finds SelectedDevicePath in the device list.
        /// </summary>
        public int SelectedDeviceIndex = -1;

        public bool DeviceIsDetected = false;
        /// <summary>
        /// Number for the next outgoing frame; HIDCommunicationWithDevice advances it after each
        /// reply that is accepted.
        /// </summary>
        public uint PacketNumber = 0;

        /// <summary>
        /// ReadData and WriteFile set its range to the byte count and its value to the bytes done.
        /// </summary>
        public System.Windows.Forms.ProgressBar progress = new ProgressBar();
        /// <summary>
        /// ReadData and WriteFile write the percentage done here.
        /// </summary>
        public System.Windows.Forms.Label progressLabel = new Label();
        #endregion
        #region 构造与析构函数
        public VersionInformation()
        {
            InitializeComponent();
            // Without a device the labels keep their designer placeholder text and no message is
            // shown.
            if (!FindTheHid())
            {
                return;
            }
            // Each failed read below shows a message and returns, so the firmware version is read
            // only after the hardware version succeeds.
            SelectedDeviceIndex = GetDeviceIndex(SelectedDevicePath);
            string strVersionInfo = "";
            string strVersion = "";
            string strDate = "";
            if(!ReadAppHardwareVersion(ref strVersionInfo))
            {
                MessageBox.Show("查询设备硬件版本信息失败！");
                return;
            }
            // strVersionInfo and the two outputs are reused for the firmware read.
            GetDeviceAPPVersionInformation(strVersionInfo, ref strVersion, ref strDate);
            label_HWVersion.Text = strVersion;
            label_HWDate.Text = strDate;
            if(!ReadAppFirmwareVersion(ref strVersionInfo))
            {
                MessageBox.Show("查询设备固件版本信息失败！");
                return;
            }
            GetDeviceAPPVersionInformation(strVersionInfo, ref strVersion, ref strDate);
            label_FWVersion.Text = strVersion;
            label_FWDate.Text = strDate;
        }
        #endregion
        #region 成员函数
        /// <summary>
        /// 根据得到的版本号信息，读取其中版本号信息和更新时间信息
        /// </summary>
        public void GetDeviceAPPVersionInformation(string str,ref string strVersion,ref string strDate)
        {
            // The marker is "TEST" when present, otherwise the first "V"; in both cases the date
            // is the 10 characters before the marker. Example: with "V" at position 10, the date
            // is characters 0-9 and the version characters 11-18, such as "01.02.03".
            string VersionInformationSplit = "";
            if (str.Contains("TEST"))
            {
                VersionInformationSplit = "TEST";
                strVersion = "TEST";
            }
            else
            {
                VersionInformationSplit = "V";
                // Substring throws if the marker sits before position 10 or fewer than 8
                // characters follow "V".
                strVersion = str.Substring(str.IndexOf(VersionInformationSplit) + 1, 8);
            }
            strDate = str.Substring(str.IndexOf(VersionInformationSplit) - 10, 10);
        }
        /// <summary>
        /// 检查版本号信息是否合法
        /// </summary>
        public bool CheckVersionInfo(string DeviceVersionInfo,string SupportVersionInfo)
        {
            // Any device string containing "TEST" passes at once. Otherwise the 8 characters after
            // the first "V" in each string are split on "." and compared as decimal fields, so
            // "01.02.03" matches "01.2.003" because both give {1, 2, 3}.
            UInt32 [] nDeviceVersionInfo = new UInt32[3];
            UInt32 [] nSupportVersionInfo = new UInt32[3];
            try
            {
                if (DeviceVersionInfo.Contains("TEST"))
                    return true;
                nDeviceVersionInfo = StringToUInt32(DeviceVersionInfo.Substring(DeviceVersionInfo.IndexOf("V") + 1, 8), new string[] { "." }, 10);
                nSupportVersionInfo = StringToUInt32(SupportVersionInfo.Substring(SupportVersionInfo.IndexOf("V") + 1, 8), new string[] { "." }, 10);
                // The loop bound is the device array; a shorter support array throws, and that and
                // a null array from StringToUInt32 both end in the catch below.
                for (int i = 0; i < nDeviceVersionInfo.Length; i++)
                {
                    if (nDeviceVersionInfo[i] != nSupportVersionInfo[i])
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                // Any parse or index failure shows a mismatch message and returns false.
                MessageBox.Show("下位机版本信息内容不匹配！");
                return false;
            }
        }
        /// <summary>
        /// 将格式化的先将转化为uint 数组
        /// </summary>
        /// <param name="str">字符串</param>
        /// <param name="splitString">格式</param>
        /// <param name="fromBase">指定进制</param>
        /// <returns>如果没有可转换的内容 则返回null</returns>
        public UInt32[] StringToUInt32(string str, string[] splitString, Int32 fromBase)
        {
            // Empty parts are dropped, so "1..2" gives {1, 2}.
            string[] words = str.Split(splitString, StringSplitOptions.RemoveEmptyEntries);
            if (words == null || words.Length==0)
                return null;
            UInt32[] converterStringData = new UInt32[words.Length];
            for (int i = 0; i < words.Length; i++)
            {
                try
                {
                    converterStringData[i] = Convert.ToUInt32(words[i], fromBase);
                }
                catch (SystemException)
                {
                    // A bad part shows a message and leaves 0 in its slot, and conversion goes on,
                    // so the array length equals the number of non-empty parts.
                    MessageBox.Show("发现不可转换的字符串->" + words[i]);
                }
            }
            return converterStringData;
        }
        /// <summary>
        /// 根据Vid Pid匹配所有设备
        /// </summary>
        public bool FindTheHid()
        {
            // These vendor and product IDs are passed to findHidDevices, which fills
            // MyDeviceManagement's device list; ExchangeInputAndOutputReports calls this again
            // before every exchange.
            int Vid = 0x483;
            int Pid = 0x5751;
            return MyDeviceManagement.findHidDevices(ref Vid, ref Pid);
        }
        /// <summary>
        /// 获取指定路径设备的索引值
        /// </summary>
        public int GetDeviceIndex(string devPath)
        {
            // Returns the first index whose path equals devPath exactly, or -1 when the list is
            // empty or nothing matches.
            if (MyDeviceManagement.DeviceCount <= 0)
            {
                return -1;
            }
            int index = -1;
            for (int i = 0; i < MyDeviceManagement.DeviceCount; i++)
            {
                if (MyDeviceManagement[i].myDevicePathName.Equals(devPath))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// 断开设备的通信连接
        /// </summary>
        public void CloseCommunications()
        {
            MyDeviceManagement.CloseCommunications();
        }
        /// <summary>
        /// 停止接收设备变化通知
        /// </summary>
        public void DeviceHasChanged()
        {
            MyDeviceManagement.StopReceiveDeviceNotificationHandle();
        }
        /// <summary>
        /// 与设备进行命令交互
        /// </summary>
        /// <param name="outdata">下发的数据</param>
        /// <param name="indata">返回的数据</param>
        public int ExchangeInputAndOutputReports(byte[] outdata, ref byte[] indata)
        {
            // Returns 0 on success, 1 when no device is found, and 2 when the report exchange
            // fails.
            int res = 0;

            // This 16-byte default frame is sent only when outdata is null or empty; otherwise
            // outdata is sent as given.
            byte[] outputReportBuffer = new byte[16];
            outputReportBuffer[0] = 0x55;
            outputReportBuffer[1] = 0x02;
            outputReportBuffer[2] = 0x01;
            outputReportBuffer[3] = 0x00;

            byte[] inputReportBuffer = new byte[16];
            if (outdata != null && outdata.Length != 0)
                outputReportBuffer = outdata;

            // The device list is rebuilt here, then InputAndOutputReports uses SelectedDeviceIndex
            // from the constructor with a timeout value of 5000.
            if (!FindTheHid())//未找到设备
            {
                res = 1;
            }
            else if (!MyDeviceManagement.InputAndOutputReports(SelectedDeviceIndex, false, outputReportBuffer, ref indata, 5000))
            {
                res = 2;
            }
            return res;
        }
        /// <summary>
        /// 终止Usb通信断开
        /// </summary>
        public void Shutdown()
        {
            MyDeviceManagement.ShutDown();
        }
        /// <summary>
        /// Accepts a reply only if it carries SendData.PacketNumber + 1, and sets the next number
        /// to the reply's plus one. Example: sending 4 expects 5 back and sets PacketNumber to 6.
        /// The codes 0, 1 and 2 from ExchangeInputAndOutputReports are cast straight to ErrorState,
        /// so they depend on that enum's numeric values.
        /// </summary>
        public ErrorState HIDCommunicationWithDevice(CommandFrame SendData, ref CommandFrame ReceivedData)
        {
            byte[] SendBuffer, ReceiveData;
            ErrorState res;
            SendBuffer = StructConvertByte.StructToBytes(SendData);
            // Reply buffer of 64 bytes handed to the library, later turned into a CommandFrame.
            ReceiveData = new byte[64];
            res = (ErrorState)this.ExchangeInputAndOutputReports(SendBuffer, ref ReceiveData);
            if (res != ErrorState.Success)
                return res;
            ReceivedData = (CommandFrame)StructConvertByte.BytesToStruct(ReceiveData, typeof(CommandFrame));
            // A wrong number returns PacketNoErr without changing PacketNumber, so the next
            // command reuses the same number.
            if (ReceivedData.PacketNumber != SendData.PacketNumber + 1)
                return ErrorState.PacketNoErr;
            PacketNumber = ReceivedData.PacketNumber + 1;
            return ErrorState.Success;
        }
        /// <summary>
        /// Success and PacketNoErr show nothing; any state not named here shows the generic
        /// message.
        /// </summary>
        public void ReportHIDCommError(ErrorState State)
        {
            string Info = "";
            switch (State)
            {
                case ErrorState.NoDevice:
                    Info = "设备未连接！";
                    break;
                case ErrorState.Timeout:
                    Info = "指令接收已超时！";
                    break;
                case ErrorState.Success:
                case ErrorState.PacketNoErr:
                    break;
                default:
                    Info = "未知通信错误！";
                    break;
            }
            if (Info != "")
                MessageBox.Show(Info);
        }
        /// <summary>
        /// Wraps the bytes in a CommandFrame with a 56-byte data field numbered from PacketNumber.
        /// SendData longer than 56 bytes makes Array.Copy throw. A null ReceivedData discards the
        /// reply data; otherwise at most its first 56 bytes are filled. Errors are reported to the
        /// user here, so callers only get false.
        /// </summary>
        public bool ExchangeOutInData(CommandName name, byte[] SendData, ref byte[] ReceivedData)
        {
            CommandFrame SendCommand, ReceiveCommand = new CommandFrame();
            SendCommand.Name = name;
            SendCommand.PacketNumber = PacketNumber;
            SendCommand.Data = new byte[56];
            if (SendData != null)
            {
                Array.Copy(SendData, SendCommand.Data, SendData.Length);
            }
            var result = HIDCommunicationWithDevice(SendCommand, ref ReceiveCommand);
            if (result != ErrorState.Success)
            {
                ReportHIDCommError(result);
                return false;
            }
            if (ReceivedData != null)
            {
                int length = ReceivedData.Length >= 56 ? 56 : ReceivedData.Length;
                Array.Copy(ReceiveCommand.Data, ReceivedData, length);
            }
            return true;
        }
        /// <summary>
        /// 从下位机读取固件
        /// </summary>
        public bool ReadData(CommandName CmdRead, CommandName CmdReadcontinuous, ref byte[] ReceivedData, UInt32 StartAddress, UInt32 DataLength, int index)
        {
            // Reads in blocks of up to 1024 bytes. The first frame of a block sends CmdRead with
            // the block start and the whole block length; each later frame sends CmdReadcontinuous
            // with its own address and up to 56 bytes. Example: 1100 bytes at address A take 19
            // frames for the first block, then CmdRead(A+1024, 76) returning 56 bytes and
            // CmdReadcontinuous(A+1080, 20). The data goes into ReceivedData from position index.
            byte[] Data = new byte[index + DataLength];
            // Data is sized index + DataLength so each byte lands at the same position it takes in
            // ReceivedData, which must hold at least that many bytes.
            byte[] receiveData = null;
            byte[] SendBuffer = null;
            UInt32 reindex = (UInt32)index;
            UInt32 remainLength = DataLength;
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = (int)DataLength;
                progress.Value = progress.Minimum;
            }

            UInt32 sAddress = StartAddress;                                //每次读取起始位置
            UInt32 CurLength = remainLength > 1024 ? 1024 : remainLength; //每次读取的数据长度
            UInt32 rdataIndex = reindex;                                   //从data的第几位开始存储读取到的数据
            UInt32 CurRemainLength = CurLength;                            //本块剩余待读取的数据长度

            
            // With DataLength 0 the loop is skipped, nothing is sent and the final copy moves no
            // bytes.
            while (sAddress < StartAddress + DataLength && remainLength > 0)
            {
                CurLength = remainLength > 1024 ? 1024 : remainLength;
                CurRemainLength = CurLength;
                UInt32 CurReceiveLen, cIndex = rdataIndex;
                for (UInt32 j = sAddress; j < sAddress + CurLength && CurRemainLength > 0; )
                {
                    CurReceiveLen = CurRemainLength <= 56 ? CurRemainLength : 56;
                    receiveData = new byte[CurReceiveLen];
                    DataInCommandRead readData = default(DataInCommandRead);
                    CommandName Command;
                    // The first frame of a block asks for the whole block length; later frames
                    // give their own address and length.
                    if (j != sAddress)
                    {
                        readData.StartAddress = j;
                        readData.DataLength = CurReceiveLen;
                        Command = CmdReadcontinuous;
                    }
                    else
                    {
                        readData.StartAddress = sAddress;
                        readData.DataLength = CurLength;
                        Command = CmdRead;
                    }
                    SendBuffer = StructConvertByte.StructToBytes(readData);
                    if (!ExchangeOutInData(Command, SendBuffer, ref receiveData))
                    {
                        return false;
                    }

                    // Only the length asked for in this frame is copied, even though the reply
                    // field holds 56 bytes.
                    Array.Copy(receiveData, 0, Data, cIndex, CurReceiveLen);
                    j += CurReceiveLen;
                    cIndex += CurReceiveLen;
                    CurRemainLength -= CurReceiveLen;

                    if (progress != null)
                        progress.Value = (int)(cIndex - reindex);
                    if (progressLabel != null)
                        progressLabel.Text = String.Format("{0:0.00}%", ((cIndex - reindex) * 100) / DataLength);
                }
                // After a full block the address and the store position both move on by 1024.
                sAddress += CurLength;
                rdataIndex += CurLength;
                remainLength -= CurLength;
            }
            // Copies DataLength bytes from position index of Data. Any earlier failure returns
            // false and leaves ReceivedData untouched.
            Array.Copy(Data, index, ReceivedData, index, DataLength);
            return true;
        }
        /// <summary>
        /// 从下位机读取固件后校验数据
        /// </summary>
        public bool VerifyData(CommandName CmdRead, CommandName CmdReadcontinuous, byte[] VerifyData, UInt32 StartAddress, UInt32 DataLength, int index, ref UInt32 ErrAddress)
        {
            // Same framing as ReadData without progress updates; Data keeps the bytes read but is
            // not handed back.
            byte[] Data = new byte[index + DataLength];
            byte[] receiveData = null;
            byte[] SendBuffer = null;
            UInt32 reindex = (UInt32)index;
            UInt32 remainLength = DataLength;

            UInt32 sAddress = StartAddress;                                //每次读取起始位置
            UInt32 CurLength = remainLength > 1024 ? 1024 : remainLength; //每次读取的数据长度
            UInt32 rdataIndex = reindex;                                   //从data的第几位开始存储读取到的数据
            UInt32 CurRemainLength = CurLength;                            //本块剩余待读取的数据长度

            
            while (sAddress < StartAddress + DataLength && remainLength > 0)
            {
                CurLength = remainLength > 1024 ? 1024 : remainLength;
                CurRemainLength = CurLength;
                UInt32 CurReceiveLen, cIndex = rdataIndex;
                for (UInt32 j = sAddress; j < sAddress + CurLength && CurRemainLength > 0;)
                {
                    CurReceiveLen = CurRemainLength <= 56 ? CurRemainLength : 56;
                    receiveData = new byte[CurReceiveLen];
                    DataInCommandRead readData = default(DataInCommandRead);
                    CommandName Command;
                    if(j!= sAddress)
                    {
                        readData.StartAddress = j;
                        readData.DataLength = CurReceiveLen;
                        Command = CmdReadcontinuous;
                    }
                    else
                    {
                        readData.StartAddress = sAddress;
                        readData.DataLength = CurLength;
                        Command = CmdRead;
                    }
                    SendBuffer = StructConvertByte.StructToBytes(readData);
                    if (!ExchangeOutInData(Command, SendBuffer, ref receiveData))
                    {
                        return false;
                    }

                    Array.Copy(receiveData, 0, Data, cIndex, CurReceiveLen);
                    for (UInt32 i = 0; i < CurReceiveLen; ++i)
                    {
                        // VerifyData is indexed like Data, from position index. ErrAddress is the
                        // device address of the first differing byte: a mismatch at the fourth
                        // byte of a frame sent at address j gives j + 3.
                        if (VerifyData[cIndex+i] != receiveData[i])
                        {
                            ErrAddress = j + i;
                            return false;
                        }
                    }
                    
                    j += CurReceiveLen;
                    cIndex += CurReceiveLen;
                    CurRemainLength -= CurReceiveLen;
                }
                sAddress += CurLength;
                rdataIndex += CurLength;
                remainLength -= CurLength;
            }
            // Every byte matched; ErrAddress is left unchanged.
            return true;
        }
        /// <summary>
        /// 向下位机写固件
        /// </summary>
        public bool WriteFile(CommandName CmdWrite, CommandName CmdWritecontinuous,byte[] Send, UInt32 StartAddress, UInt32 DataLength, int index)
        {
            // Stays null, so reply data is discarded.
            byte[] ReceivedData = null;
            byte[] SendData = null;
            UInt32 reindex = (UInt32)index;
            UInt32 remainLength = DataLength;
            if (progress != null)
            {
                progress.Minimum = 0;
                progress.Maximum = (int)DataLength;
                progress.Value = progress.Minimum;
            }

            UInt32 sAddress = StartAddress;                                //每次写入起始位置
            UInt32 CurLength = remainLength > 1024 ? 1024 : remainLength; //每次写入的数据长度
            UInt32 rdataIndex = reindex;                                   //从Send的第几位开始取待写入的数据
            UInt32 CurRemainLength = CurLength;                            //本块剩余待写入的数据长度

            // Each block opens with a CmdWrite frame holding its address, block length and up to
            // 48 data bytes, then CmdWritecontinuous frames carry up to 56 bytes each with no
            // address. Example: a full 1024-byte block sends 48 bytes, 17 frames of 56 and one of
            // 24, 19 frames in all; a 100-byte write sends 48, then 52.
            while (sAddress < StartAddress + DataLength && remainLength > 0)
            {
                CurLength = remainLength > 1024 ? 1024 : remainLength;
                CurRemainLength = CurLength;
                UInt32 CurSendLen, cIndex = rdataIndex;
                for (UInt32 j = sAddress; j < sAddress + CurLength && CurRemainLength > 0;)
                {
                    CurSendLen = CurRemainLength <= 56 ? CurRemainLength : 56;
                    DataInCommandWriteNoType writeData = default(DataInCommandWriteNoType);
                    CommandName Command;
                    if (j != sAddress)
                    {
                        SendData = new byte[CurSendLen];
                        Array.Copy(Send, cIndex, SendData, 0, CurSendLen);
                        Command = CmdWritecontinuous;
                    }
                    else
                    {
                        // The 48-byte cap applies only to the first frame, so j and cIndex advance
                        // by at most 48 there.
                        CurSendLen = CurSendLen > 48 ? 48 : CurSendLen;
                        writeData.StartAddress = sAddress;
                        writeData.DataLength = CurLength;
                        // Always a full 48-byte array; a shorter first frame leaves its tail zero.
                        writeData.FirstFrameData = new byte[48];
                        Array.Copy(Send, cIndex, writeData.FirstFrameData, 0, CurSendLen);
                        SendData = StructConvertByte.StructToBytes(writeData);
                        Command = CmdWrite;
                    }
                    if (!ExchangeOutInData(Command, SendData, ref ReceivedData))
                    {
                        return false;
                    }
                    j += CurSendLen;
                    cIndex += CurSendLen;
                    CurRemainLength -= CurSendLen;
                    if (progress != null)
                        progress.Value = (int)(cIndex - reindex);
                    if (progressLabel != null)
                        progressLabel.Text = String.Format("{0:0.00}%", ((cIndex - reindex) * 100) / DataLength);
                }
                sAddress += CurLength;
                rdataIndex += CurLength;
                remainLength -= CurLength;
            }
            return true;
        }
        /// <summary>
        /// 从下位机读取固件版本信息
        /// </summary>
        public bool ReadAppFirmwareVersion(ref string VersionInfo)
        {
            // Up to 27 reply bytes are decoded as ASCII; zero bytes become NUL characters, so the
            // string length stays 27.
            byte[] Data = new byte[27];
            if (!ExchangeOutInData(CommandName.LinkBasic_LowerInfo_ReadAppFirmwareVersion,null, ref Data))
            {
                return false;
            }
            VersionInfo = Encoding.ASCII.GetString(Data);
            return true;
        }
        /// <summary>
        /// 从下位机读取固件硬件信息
        /// </summary>
        public bool ReadAppHardwareVersion(ref string VersionInfo)
        {
            // Same decoding as the firmware read.
            byte[] Data = new byte[27];
            if (!ExchangeOutInData(CommandName.LinkBasic_LowerInfo_ReadHardwareVersion, null, ref Data))
            {
                return false;
            }
            VersionInfo = Encoding.ASCII.GetString(Data);
            return true;
        }
        /// <summary>
        /// 使设备跳转到Bootload
        /// </summary>
        public bool RunBootloader()
        {
            // Null Data discards the reply; success means only that a correctly numbered reply
            // came back.
            byte[] Data = null;
            if (!ExchangeOutInData(CommandName.LinkBasic_LowerInfo_RunBootloader, null, ref Data))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 下位机断电
        /// </summary>
        public bool SetPowerOff()
        {
            byte[] Data = new byte[4];
            if (!ExchangeOutInData(CommandName.LinkBasic_Power_SetOutOff, null, ref Data))
            {
                return false;
            }           
            // Reads the first four reply bytes as a little-endian number and requires 0;
            // SetPowerOn below requires 1.
            if ((Data[0] | Data[1] << 8 | Data[2] << 16 | Data[3] << 24) != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 下位机开始供电
        /// </summary>
        public bool SetPowerOn()
        {
            byte[] Data = new byte[4];
            if (!ExchangeOutInData(CommandName.LinkBasic_Power_SetOutOn, null, ref Data))
            {
                return false;
            }
            if ((Data[0] | Data[1] << 8 | Data[2] << 16 | Data[3] << 24) != 1)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 设置电压值
        /// </summary>
        public bool SetVADJValue(UInt32 VoltValue)
        {
            // VoltValue goes out as four little-endian bytes, so 3300 is sent as {0xE4, 0x0C,
            // 0x00, 0x00}; a reply word of zero counts as failure.
            byte[] SendData = new byte[4];
            byte[] Data = new byte[4];
            SendData[0] = (byte)(VoltValue);
            SendData[1] = (byte)(VoltValue >> 8);
            SendData[2] = (byte)(VoltValue >> 16);
            SendData[3] = (byte)(VoltValue >> 24);
            if (!ExchangeOutInData(CommandName.LinkBasic_Power_SetVADJVoltage, SendData, ref Data))
            {
                return false;
            }
            if ((uint)(Data[0] | Data[1] << 8 | Data[2] << 16 | Data[3] << 24) == 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
