namespace FileParse
{
    /// <summary>
    /// Kinds of Intel HEX records; the values run 0 to 5 and must match the record type field in
    /// the file.
    /// </summary>
    public enum HexDataType
    {
        Data = 0,   //实际(实体)数据：数据长度n，偏移地址offset，数据data0~datan
        FileEnd,    //文件结尾：固定值即"01FF"
        ExtendedSegAddress,   //扩展段地址(4bits)：数据长度2，偏移0，高位地址高位
        StartSegAddress, //开始段地址: 数据长度4，偏移0，高位地址高位
        ExtendedLinearAddress,   //(32bits)扩展线性地址：数据长度2，偏移0，高位地址高位
        StartLinearAddress,  //开始线性地址: 数据长度4，偏移0，高位地址高位
    }
}
