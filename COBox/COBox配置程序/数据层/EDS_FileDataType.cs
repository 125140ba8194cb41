namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// 设备描述文件 DataType 的数据类型编码（CANopen 基本类型）
    /// </summary>
    public enum EDS_FileDataType : ushort
    {
        BOOLEAN = 1,
        INTEGER8 = 2,
        INTEGER16 = 3,
        INTEGER32 = 4,
        UNSIGNED8 = 5,
        UNSIGNED16 = 6,
        UNSIGNED32 = 7,
    }
}
