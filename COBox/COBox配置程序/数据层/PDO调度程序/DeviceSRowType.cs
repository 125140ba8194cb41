/*
 * PdoRow is value 0, so an unset DeviceSRowType means a PDO row.
 */
namespace COBox.COBox配置程序.数据层.PDO调度程序
{
    /// <summary>
    /// 从站PDO表中一行的类型：PDO标题行或其映射对象行
    /// </summary>
    public enum DeviceSRowType
    {
        PdoRow,
        ObjRow,
    }
}
