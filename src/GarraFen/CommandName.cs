namespace GarraFen
{
    /// <summary>
    /// Command codes sent to the programmer. Each number is fixed by the programmer's firmware, so
    /// existing values must never be renumbered.
    /// </summary>
    public enum CommandName
    {
        /// <summary>
        /// 读取下位机最后一次运行的错误码
        /// </summary>
        LinkBasic_Frame_ReadErrorCode=0,
        /// <summary>
        /// 写数据（带长度）--目标芯片写数据(Flash/DateFlash/Config/EEPROM/SRAM)--INT8U Blocks[57]：第1块中存储有该芯片要写入的数据总长度；第2~2块中存储实际要写入芯片Flash部分的长度和数据
        /// </summary>
        LinkBasic_Frame_WriteData=1,
        /// <summary>
        ///  写数据（仅数据）--目标芯片数据读写--INT8U Blocks[57]：根据芯片要接收的数据总长度，将数据分块写入数据流中，每个Block最大为56字节
        /// </summary>
        LinkBasic_Frame_WriteDataContinue=2,
        /// <summary>
        ///  重发上次写数据(仅数据)
        /// </summary>
        LinkBasic_Frame_WriteDataContinueResend=3,
        /// <summary>
        ///  读数据（请求）
        /// </summary>
        LinkBasic_Frame_ReadData=4,
        /// <summary>
        ///  读数据（请求继续）
        /// </summary>
        LinkBasic_Frame_ReadDataContinue=5,
        /// <summary>
        ///  读数据（请求重发）
        /// </summary>
        LinkBasic_Frame_ReadDataContinueReskend=6,
        /// <summary>
        ///  写包序号
        /// </summary>
        LinkBasic_Frame_WritePacketNum=7,

        /// <summary>
        ///  读取App固件版本
        /// </summary>
        LinkBasic_LowerInfo_ReadAppFirmwareVersion=8,
        /// <summary>
        ///  读取BootLoader固件版本
        /// </summary>
        LinkBasic_LowerInfo_ReadBootloaderFirmwareVersion=9,
        /// <summary>
        ///  读取硬件版本
        /// </summary>
        LinkBasic_LowerInfo_ReadHardwareVersion=10,
        /// <summary>
        ///  读取目标主控芯片芯片的ID
        /// </summary>
        LinkBasic_LowerInfo_ReadMainChipChipID=11,
        /// <summary>
        ///  读取下位机产品ID(质检专用)
        /// </summary>
        LinkBasic_LowerInfo_ReadProductID=12,
        /// <summary>
        ///  写下位机产品ID(质检专用)
        /// </summary>
        LinkBasic_LowerInfo_WriteProductID=13,
        /// <summary>
        ///  读取下位机最后一次运行的错误码
        /// </summary>
        LinkBasic_LowerInfo_ReadErrorCode=14,
        /// <summary>
        ///  从APP部分通过软件跳转到boot部分
        /// </summary>
        LinkBasic_LowerInfo_RunBootloader=15,
        /// <summary>
        ///  下位机上电后进入使用前的自检(硬件检查，如果电压偏差，跳转到固件升级)
        /// </summary>
        LinkBasic_LowerInfo_RunSelfCheck=16,
        /// <summary>
        ///  下位机上电后进入使用前的手动检查
        /// </summary>
        LinkBasic_LowerInfo_RunManualCheck=17,

        /// <summary>
        ///  读取APP程序软件版本
        /// </summary>
        LinkBasic_UperInfo_ReadAPPSoftwareVersion=18,
        /// <summary>
        ///  读取APP程序软件时间
        /// </summary>
        LinkBasic_UperInfo_ReadAppSoftwareTime=19,
        /// <summary>
        ///  写APP程序软件版本（固件升级部分）
        /// </summary>
        LinkBasic_UperInfo_WriteAPPSoftwareVersion=20,
        /// <summary>
        ///  写APP程序软件时间
        /// </summary>
        LinkBasic_UperInfo_WriteAppSoftwareTime=21,

        /// <summary>
        ///  设置下位机电源输出关闭
        /// </summary>
        LinkBasic_Power_SetOutOff = 22,
        /// <summary>
        ///  设置下位机电源输出打开
        /// </summary>
        LinkBasic_Power_SetOutOn=23,
        /// <summary>
        ///  读取下位机电源输出状态
        /// </summary>
        LinkBasic_Power_ReadOutStatus=24,
        /// <summary>
        ///  设置下位机电源输出电压
        /// </summary>
        LinkBasic_Power_SetVADJVoltage=25,
        /// <summary>
        ///  读取下位机电源输出电压
        /// </summary>
        LinkBasic_Power_ReadVoltage=26,
        /// <summary>
        ///  读取目标芯片工作电流
        /// </summary>
        LinkBasic_Power_ReadTargetCurrent=27,


        /// <summary>
        ///  保留
        /// </summary>
        Reserved_1 = 28,
        /// <summary>
        ///  保留
        /// </summary>
        Reserved_2 = 29,
        /// <summary>
        ///  保留
        /// </summary>
        Reserved_3 = 30,

        /// <summary>
        ///  读取下位机引脚复用状态
        /// </summary>
        LinkBasic_SocketPin_ReadMode=31,
        /// <summary>
        ///  读取16路引脚输入数据
        /// </summary>
        LinkBasic_SocketPin_ReadDataIN=32,
        /// <summary>
        ///  读取16路引脚输出数据
        /// </summary>
        LinkBasic_SocketPin_ReadDataOUT=33,
        /// <summary>
        ///  写16路引脚输出数据
        /// </summary>
        LinkBasic_SocketPin_WriteDataOUT=34,

        /// <summary>
        ///  读下位机EEPROM数据
        /// </summary>
        LinkBasic_EEPROM_Read=35,
        /// <summary>
        ///  EEPROM擦除
        /// </summary>
        LinkBasic_EEPROM_Erase=36,
        /// <summary>
        ///  EEPROM写数据
        /// </summary>
        LinkBasic_EEPROM_Write=37,

        /// <summary>
        ///  读下位机外部Flash数据
        /// </summary>
        LinkBasic_ExternFlash_Read=38,
        /// <summary>
        ///  外部Flash擦除
        /// </summary>
        LinkBasic_ExternFlash_Erase=39,
        /// <summary>
        ///  外部Flash写数据
        /// </summary>
        LinkBasic_ExternFlash_Write = 40,

        /// <summary>
        ///  设置LCD关闭
        /// </summary>
        LinkBasic_Lcd_SetOff=41,
        /// <summary>
        ///  设置LCD打开
        /// </summary>
        LinkBasic_Lcd_SetOn=42,
        /// <summary>
        ///  写LCD数据
        /// </summary>
        LinkBasic_Lcd_WriteDisplay=43,
        /// <summary>
        ///  读LCD数据
        /// </summary>
        LinkBasic_Lcd_ReadDisplay=44,

        /// <summary>
        ///  选择当前的读写目标
        /// </summary>
        LinkBasic_Target_SetMemoryType=45,
        /// <summary>
        ///  写目标数据
        /// </summary>
        LinkBasic_Target_WriteData=46,
        /// <summary>
        ///  读目标数据
        /// </summary>
        LinkBasic_Target_ReadData=47,
        /// <summary>
        ///  目标芯片：设置信息（Flash起始地址、Flash操作范围、Flash页单元大小、Flash擦除值、型号和ID）
        /// </summary>
        LinkBasic_Target_SetInfo=48,
        /// <summary>
        ///  目标芯片连接
        /// </summary>
        LinkBasic_Target_SetConnect=49,
        /// <summary>
        ///  目标芯片断开连接
        /// </summary>
        LinkBasic_Target_SetDisconnect=50,
        /// <summary>
        ///  设置目标控制器进入复位模式
        /// </summary>
        LinkBasic_Target_SetReset=51,
        /// <summary>
        ///  获取目标的信息
        /// </summary>
        LinkBasic_Target_GetInfo=52,
        /// <summary>
        ///  获取下位机与目标的状态
        /// </summary>
        LinkBasic_Target_GetLowerStatus=53,
        /// <summary>
        ///  获取目标状态(执行命令下发后的总状态(成功与否))
        /// </summary>
        LinkBasic_Target_GetStatus=54,

        /// <summary>
        ///  进入仿真状态
        /// </summary>
        Link51_Simulator_SetModeEnter=55,
        /// <summary>
        ///  退出仿真状态
        /// </summary>
        Link51_Simulator_SetModeExit=56,
        /// <summary>
        ///  复位仿真状态
        /// </summary>
        Link51_Simulator_SetModeReset=57,
        /// <summary>
        ///  获取步骤状态
        /// </summary>
        Link51_Simulator_GetProcessStatus=58,
        /// <summary>
        ///  接收Code区数据（请求）
        /// </summary>
        Link51_Simulator_ReadCode=59,
        /// <summary>
        ///  接收Code区数据（请求继续）
        /// </summary>
        Link51_Simulator_ReadCodeContinue=60,
        /// <summary>
        ///  接收Xdata区和SFR数据（请求）
        /// </summary>
        Link51_Simulator_ReadData=61,
        /// <summary>
        ///  接收Xdata区和SFR数据（请求继续）
        /// </summary>
        Link51_Simulator_ReadDataContinue=62,
        /// <summary>
        ///  发送Xdata区和SFR数据（请求）
        /// </summary>
        Link51_Simulator_WriteData=63,
        /// <summary>
        ///  发送Xdata区和SFR数据（请求继续）
        /// </summary>
        Link51_Simulator_WriteDataContinue=64,

        /// <summary>
        ///  接收Idata区数据（请求）
        /// </summary>
        Link51_Simulator_ReadIdata=65,
        /// <summary>
        ///  接收Idata区数据（请求继续）
        /// </summary>
        Link51_Simulator_ReadIdataContinue=66,
        /// <summary>
        ///  发送Idata区数据（请求）
        /// </summary>
        Link51_Simulator_WriteIdata=67,
        /// <summary>
        /// 发送Idata区数据（请求继续）
        /// </summary>
        Link51_Simulator_WriteIdataContinue=68,
        /// <summary>
        ///  接收Xdata区数据（请求）
        /// </summary>
        Link51_Simulator_ReadXdata=69,
        /// <summary>
        ///  接收Xdata区数据（请求继续）
        /// </summary>
        Link51_Simulator_ReadXdataContinue=70,
        /// <summary>
        ///  发送Xdata区数据（请求）
        /// </summary>
        Link51_Simulator_WriteXdata=71,
        /// <summary>
        ///  发送Xdata区数据（请求继续）
        /// </summary>
        Link51_Simulator_WriteXdataContinue=72,
        /// <summary>
        ///  接收SFR区数据（请求）
        /// </summary>
        Link51_Simulator_ReadSFR=73,
        /// <summary>
        ///  接收SFR区数据（请求继续）
        /// </summary>
        Link51_Simulator_ReadSFRContinue=74,
        /// <summary>
        ///  发送SFR区数据（请求）
        /// </summary>
        Link51_Simulator_WriteSFR=75,
        /// <summary>
        /// 发送SFR区数据（请求继续）
        /// </summary>
        Link51_Simulator_WriteSFRContinue=76,

        /// <summary>
        ///  获取芯片仿真部分状态
        /// </summary>
        Link51_Simulator_GetChipStatus=77,
        /// <summary>
        ///  设置芯片GO状态
        /// </summary>
        Link51_Simulator_SetChipGo=78,
        /// <summary>
        ///  设置芯片Halt状态
        /// </summary>
        Link51_Simulator_SetChipHalt=79,
        /// <summary>
        ///  设置芯片断点
        /// </summary>
        Link51_Simulator_SetChipBreakpointSet=80,
        /// <summary>
        ///  清除芯片断点
        /// </summary>
        Link51_Simulator_SetChipBreakpointClear=81,
        /// <summary>
        ///  复位芯片
        /// </summary>
        Link51_Simulator_SetChipReset=82,
        /// <summary>
        ///  芯片单步执行（StepInto、StepOver）
        /// </summary>
        Link51_Simulator_SetChipStep=83,
        /// <summary>
        ///  获取芯片的当前指令地址（PC指针）
        /// </summary>
        Link51_Simulator_GetChipPC=84,
        /// <summary>
        ///  设置芯片的当前指令指针（PC指针）
        /// </summary>
        Link51_Simulator_SetChipPC=85,

        /// <summary>
        ///  进入51编程在线状态
        /// </summary>
        Link51_ProgOnline_SetModeEnter=86,
        /// <summary>
        ///  退出51编程在线状态
        /// </summary>
        Link51_ProgOnline_SetModeExit=87,
        /// <summary>
        ///  复位51编程在线状态
        /// </summary>
        Link51_ProgOnline_SetModeReset=88,
        /// <summary>
        ///  获取步骤状态
        /// </summary>
        Link51_ProgOnline_GetProcessStatus=89,

        /// <summary>
        ///  接收Code区数据（请求）
        /// </summary>
        Link51_ProgOnline_ReadCode=90,
        /// <summary>
        ///  接收Code区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_ReadCodeContinue=91,
        /// <summary>
        ///  发送Code区数据（请求）
        /// </summary>
        Link51_ProgOnline_WriteCode=92,
        /// <summary>
        /// 发送Code区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_WriteCodeContinue=93,
        /// <summary>
        ///  接收UserOption区数据（请求）
        /// </summary>
        Link51_ProgOnline_ReadUserOption=94,
        /// <summary>
        ///  接收UserOption区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_ReadUserOptionContinue=95,
        /// <summary>
        ///  发送UserOption区数据（请求）
        /// </summary>
        Link51_ProgOnline_WriteUserOption=96,
        /// <summary>
        ///  发送UserOption区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_WriteUserOptionContinue=97,

        /// <summary>
        ///  接收Eeprom区数据（请求）
        /// </summary>
        Link51_ProgOnline_ReadEeprom=98,
        /// <summary>
        ///  接收Eeprom区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_ReadEepromContinue=99,
        /// <summary>
        ///  发送Eeprom区数据（请求）
        /// </summary>
        Link51_ProgOnline_WriteEeprom=100,
        /// <summary>
        /// 发送Eeprom区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_WriteEepromContinue=101,
        /// <summary>
        ///  接收Encrypt区数据（请求）
        /// </summary>
        Link51_ProgOnline_ReadEncrypt=102,
        /// <summary>
        ///  接收Encrypt区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_ReadEncryptContinue=103,
        /// <summary>
        ///  发送Encrypt区数据（请求）
        /// </summary>
        Link51_ProgOnline_WriteEncrypt=104,
        /// <summary>
        /// 发送Encrypt区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_WriteEncryptContinue=105,
        /// <summary>
        ///  接收DesignOption区数据（请求）
        /// </summary>
        Link51_ProgOnline_ReadDesignOption=106,
        /// <summary>
        ///  接收DesignOption区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_ReadDesignOptionContinue=107,
        /// <summary>
        ///  发送DesignOption区数据（请求）
        /// </summary>
        Link51_ProgOnline_WriteDesignOption=108,
        /// <summary>
        /// 发送DesignOption区数据（请求继续）
        /// </summary>
        Link51_ProgOnline_WriteDesignOptionContinue=109,
        /// <summary>
        ///  擦除对应的Flash存储区
        /// </summary>
        Link51_ProgOnline_Erase=110,
        /// <summary>
        ///  获取擦除错误码
        /// </summary>
        Link51_ProgOnline_GetErrorCode=111,
        /// <summary>
        ///  获取芯片读取的ID
        /// </summary>
        Link51_ProgOnline_GetChipID=112,


        /// <summary>
        ///  设置ARM通用编程Program在线模式进入
        /// </summary>
        LinkArm_ProgOnline_SetModeEnter=113,
        /// <summary>
        ///  设置ARM通用编程Program在线模式退出
        /// </summary>
        LinkArm_ProgOnline_SetModeExit=114,
        /// <summary>
        ///  设置ARM通用编程Program在线模式复位
        /// </summary>
        LinkArm_ProgOnline_SetModeReset=115,
        /// <summary>
        ///  获取ARM通用编程Program在线模式状态
        /// </summary>
        LinkArm_ProgOnline_GetProcessStatus=116,

        /// <summary>
        ///  读取数据（请求读）
        /// </summary>
        LinkArm_ProgOnline_ReadChipData=117,
        /// <summary>
        ///  读取数据（继续读）
        /// </summary>
        LinkArm_ProgOnline_ReadChipDataContinue=118,
        /// <summary>
        ///  读取数据（重发）
        /// </summary>
        LinkArm_ProgOnline_ReadChipDataContinueResend=119,
        /// <summary>
        ///  发送数据（请求写）
        /// </summary>
        LinkArm_ProgOnline_WriteData=120,
        /// <summary>
        ///  发送数据（继续写）
        /// </summary>
        LinkArm_ProgOnline_WriteDataContinue=121,
        /// <summary>
        ///  发送数据（重发）
        /// </summary>
        LinkArm_ProgOnline_WriteDataContinueResend=122,

        /// <summary>
        ///  擦除
        /// </summary>
        LinkArm_ProgOnline_Erase=123,
        /// <summary>
        ///  获取错误码
        /// </summary>
        LinkArm_ProgOnline_GetErrorCode=124,
        /// <summary>
        ///  挂载目标芯片的文件系统
        /// </summary>
        LinkFile_Mount=125,
        /// <summary>
        ///  删除目标芯片文件系统中的文件
        /// </summary>
        LinkFile_Delete=126,
        /// <summary>
        ///  从目标芯片的文件系统向下位机读取文件
        /// </summary>
        LinkFile_Read=127,
        /// <summary>
        ///  从目标芯片的文件系统读取文件（继续读）
        /// </summary>
        LinkFile_ReadContinue=128,
        /// <summary>
        ///  向目标芯片的文件系统写文件
        /// </summary>
        LinkFile_Write=129,
        /// <summary>
        ///  向目标芯片的文件系统写文件（继续写）
        /// </summary>
        LinkFile_WriteContinue=130,

        /// <summary>
        ///  芯片信息空间进行全空操作（擦除）
        /// </summary>
        LinkFab_Info_BlankCheck=131,
        /// <summary>
        ///  读取芯片信息
        /// </summary>
        LinkFab_Info_Read=132,
        /// <summary>
        ///  首次烧录时将信息写入芯片信息区
        /// </summary>
        LinkFab_Info_Write=133,


        /// <summary>
        ///  读OptionByte数据（请求读）
        /// </summary>
        LinkArm_ProgOnline_ReadOptionByte=134,
        /// <summary>
        ///  读OptionByte数据（继续读）
        /// </summary>
        LinkArm_ProgOnline_ReadOptionByteContinue=135,
        /// <summary>
        ///  发送数据（请求写）
        /// </summary>
        LinkArm_ProgOnline_WriteOptionByte=136,
        /// <summary>
        ///  发送数据（继续写）
        /// </summary>
        LinkArm_ProgOnline_WriteByteOptionContinue=137
    }
}
