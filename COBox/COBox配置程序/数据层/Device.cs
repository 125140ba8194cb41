/*
 * Builds a bus device from one description file. The file is loaded twice, so one copy can be
 * edited while the other stays as read. Node ID, master flag and display name are read once, at
 * construction. UpdateRegRanges recomputes the master's PLC register counts from the enabled PDO
 * mappings, and the stored counts change only when it is called.
 */
using System;

namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// 总线上的一个设备，由其设备描述文件建立
    /// </summary>
    public class Device
    {
        /// <summary>
        /// 节点号（[DeviceComissioning] NodeID）
        /// </summary>
        public byte NodeID { get; private set; }

        /// <summary>
        /// 界面显示名：ProductName_节点号，在总线上唯一
        /// </summary>
        public string UIName { get; set; }

        /// <summary>
        /// 是否主站（带PLC寄存器映射的设备）
        /// </summary>
        public bool IsMaster { get; set; }

        /// <summary>
        /// 当前（可修改的）设备描述
        /// </summary>
        public EDS Eds { get; private set; }

        /// <summary>
        /// 读入时的设备描述，删除链接时由此恢复 COB-ID
        /// </summary>
        public EDS EdsBackup { get; private set; }

        /// <summary>
        /// 由设备描述文件建立设备
        /// </summary>
        public Device(string edsFileName)
        {
            Eds = new EDS(edsFileName);
            EdsBackup = new EDS(edsFileName);
            // NodeID may be written in hex or decimal. Convert.ToByte throws for values above 255,
            // and a missing key throws KeyNotFoundException.
            NodeID = Convert.ToByte(EDS.AnyToDecimal(Eds.GetKeyValue("[DeviceComissioning]", "NodeID")));
            IsMaster = Eds.IsPeltaroMaster();
            // For example, ProductName "IO" on node 5 gives "IO_5".
            UIName = Eds.GetKeyValue("[DeviceInfo]", "ProductName") + "_" + NodeID;
        }

        /// <summary>
        /// 由当前的PDO映射更新主站文件中PLC寄存器的使用范围（RxPdoRegNum、TxPdoRegNum：从起始偏移起所用的寄存器数）。
        /// 对象名为 x_N_y，N 为寄存器号，一个寄存器2字节；只计启用的PDO。无PLC寄存器映射的设备不变。
        /// </summary>
        public void UpdateRegRanges()
        {
            if (!Eds.IsPeltaroMaster())
            {
                return;
            }
            Eds.SetKeyValue(EDS.PLCMapSectionName, "RxPdoRegNum", RegNum(true).ToString());
            Eds.SetKeyValue(EDS.PLCMapSectionName, "TxPdoRegNum", RegNum(false).ToString());
        }

        int RegNum(bool rx)
        {
            int num = 0;
            foreach (Section pdo in Eds.EnabledPdos(NodeID))
            {
                if (EDS.IsTPDOSection(pdo.Name) == rx)
                {
                    continue;
                }
                foreach (Section obj in Eds.MappedObjs(pdo.Name))
                {
                    // Example: an object named x_3_y of 4 bytes uses registers 3 and 4, giving 3 +
                    // (4+1)/2 = 5. A 1-byte object at register 3 gives 4. A name without a numeric
                    // second part throws.
                    int reg = Convert.ToInt32(Eds.GetKeyValue(obj.Name, "ParameterName").Split('_')[1]);
                    num = Math.Max(num, reg + (Eds.GetObjByteSize(obj) + 1) / 2);
                }
            }
            return num;
        }
    }
}
