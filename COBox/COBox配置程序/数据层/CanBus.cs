/*
 * Keeps the devices of one bus by node ID, plus a reverse index from each COB-ID to the PDOs that
 * use it. An RPDO and a TPDO on different nodes that share a COB-ID count as linked. Only
 * AddDevice and SetDeviceCobId rebuild a device's index entries. A COB-ID written to a device's
 * EDS any other way is not seen until one of them runs for that device.
 */
using System.Collections.Generic;
using System.Linq;

namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// CAN总线：设备及各PDO的 COB-ID 表
    /// </summary>
    public class CanBus
    {
        /// <summary>
        /// 总线名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 节点号 → 设备（由 AddDevice 加入）
        /// </summary>
        public Dictionary<byte, Device> Devices { get; private set; }

        /// <summary>
        /// COB-ID → 节点号 → PDO通讯参数节，覆盖所有设备的所有PDO，随 AddDevice、SetDeviceCobId 更新
        /// </summary>
        public Dictionary<uint, Dictionary<byte, Section>> CobIdPdoMaps { get; private set; }

        public CanBus(string name)
        {
            Name = name;
            Devices = new Dictionary<byte, Device>();
            CobIdPdoMaps = new Dictionary<uint, Dictionary<byte, Section>>();
        }

        /// <summary>
        /// 加入设备并登记其PDO的 COB-ID
        /// </summary>
        public void AddDevice(Device device)
        {
            // Dictionary.Add throws on a duplicate node ID before anything is mapped, so the bus
            // stays unchanged.
            Devices.Add(device.NodeID, device);
            MapDevice(device);
        }

        /// <summary>
        /// 写设备PDO的 COB-ID 并更新 CobIdPdoMaps
        /// </summary>
        public void SetDeviceCobId(byte nodeId, Section pdoSection, uint cobId)
        {
            Device device = Devices[nodeId];
            // Writes sub-index 1 of the PDO. For example, "[1800]" becomes "[1800sub1]", and cobId
            // 0x185 is stored as "0x185", replacing any $NODEID expression.
            device.Eds.SetKeyValue(pdoSection.Name.Substring(0, 5) + "sub1]", "DefaultValue", "0x" + cobId.ToString("x"));
            MapDevice(device);
        }

        /// <summary>
        /// 另一设备中与该PDO方向相反、COB-ID 相同的PDO
        /// </summary>
        public bool GetLinkPdo(Device device, string pdoName, ref Device linkDevice, ref string linkPdoName)
        {
            Dictionary<byte, Section> nodes;
            // The COB-ID is read with bit 31 kept. A disabled PDO therefore matches only other
            // PDOs whose stored COB-ID also has that bit set.
            if (!CobIdPdoMaps.TryGetValue(device.Eds.GetCobId(pdoName, device.NodeID), out nodes))
            {
                return false;
            }
            foreach (KeyValuePair<byte, Section> node in nodes)
            {
                // Takes the first other node with the opposite direction, in dictionary order. The
                // ref arguments are written only when a match is found.
                if (node.Key != device.NodeID && EDS.IsTPDOSection(node.Value.Name) != EDS.IsTPDOSection(pdoName))
                {
                    linkDevice = Devices[node.Key];
                    linkPdoName = node.Value.Name;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 重新登记一个设备的全部PDO
        /// </summary>
        void MapDevice(Device device)
        {
            // Keys are copied first because entries are removed inside the loop. Empty entries are
            // dropped so old COB-IDs leave the index.
            foreach (uint cobId in CobIdPdoMaps.Keys.ToList())
            {
                CobIdPdoMaps[cobId].Remove(device.NodeID);
                if (CobIdPdoMaps[cobId].Count == 0)
                {
                    CobIdPdoMaps.Remove(cobId);
                }
            }
            foreach (Section pdo in device.Eds.GetRPDOSections().Concat(device.Eds.GetTPDOSections()))
            {
                uint cobId = device.Eds.GetCobId(pdo.Name, device.NodeID);
                if (!CobIdPdoMaps.ContainsKey(cobId))
                {
                    CobIdPdoMaps[cobId] = new Dictionary<byte, Section>();
                }
                // Disabled PDOs are indexed too. If two PDOs of one device share a COB-ID, the
                // later one replaces the earlier, and TPDOs come after RPDOs.
                CobIdPdoMaps[cobId][device.NodeID] = pdo;
            }
        }
    }
}
