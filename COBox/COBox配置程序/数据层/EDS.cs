/*
 * Parses a description file into an ordered list of sections plus a lookup map, and answers
 * CANopen questions about it. It finds which sections are RPDO or TPDO communication parameters,
 * with their COB-IDs and settings. It finds which objects each PDO maps and at which byte offsets,
 * and reads the master's PLC register data. Reads and writes touch only the in-memory sections;
 * nothing here writes back to the file. Number strings go through AnyToDecimal, so 0x-hex and
 * decimal both work. Missing keys surface as KeyNotFoundException from GetKeyValue.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// 设备描述文件：CANopen EDS/DCF 的 INI 形式（[节]、key=value 行、";" 注释）。
    /// 节名统一为小写，查找时不区分大小写；值为 DefaultValue。
    /// </summary>
    public class EDS
    {
        /// <summary>
        /// 主站文件中PLC寄存器映射所在的节：RxPdoStartOffset、TxPdoStartOffset（PDO数据在PLC寄存器中的起始偏移），
        /// RxPdoRegNum、TxPdoRegNum（PDO映射所用的寄存器数，由 Device.UpdateRegRanges 更新）
        /// </summary>
        internal const string PLCMapSectionName = "[PLCRegisterMap]";

        /// <summary>
        /// Matches object sections in lower-case hex, such as "[1800]" or "[1800sub1]". Names such
        /// as "[deviceinfo]" do not match.
        /// </summary>
        static readonly Regex objNameRegex = new Regex(@"^\[([0-9a-f]{4})(sub[0-9a-f]+)?\]$");

        /// <summary>
        /// Sections in file order, which every scan below follows. sectionMap gives lookup by name,
        /// and AddSection keeps the two in step.
        /// </summary>
        List<Section> sections = new List<Section>();
        Dictionary<string, Section> sectionMap = new Dictionary<string, Section>();

        /// <summary>
        /// 读入一个设备描述文件
        /// </summary>
        public EDS(string fileName)
        {
            Section current = null;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A repeated section header reuses the earlier section, so the keys merge and
                    // later values win.
                    current = GetSection(line) ?? AddSection(line);
                }
                else if (current != null && line.Contains("="))
                {
                    // Splits at the first '=', so a value may itself contain '='. Key lines before
                    // the first header, or without '=', are skipped.
                    int eq = line.IndexOf('=');
                    current.Keys[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
        }

        Section AddSection(string name)
        {
            Section section = new Section(name);
            sections.Add(section);
            sectionMap[section.Name] = section;
            return section;
        }

        #region 读写

        /// <summary>
        /// 取节，不存在时为 null
        /// </summary>
        public Section GetSection(string sectionName)
        {
            Section section;
            // The requested name is lower-cased. If the name is absent, TryGetValue leaves section
            // null.
            sectionMap.TryGetValue(sectionName.ToLower(), out section);
            return section;
        }

        /// <summary>
        /// 取键值，节或键不存在时抛出 KeyNotFoundException
        /// </summary>
        public string GetKeyValue(string sectionName, string key)
        {
            Section section = GetSection(sectionName);
            string value;
            if (section == null || !section.Keys.TryGetValue(key, out value))
            {
                throw new KeyNotFoundException(sectionName + " " + key);
            }
            return value;
        }

        /// <summary>
        /// 写键值，节不存在时新建
        /// </summary>
        public void SetKeyValue(string sectionName, string key, string value)
        {
            (GetSection(sectionName) ?? AddSection(sectionName)).Keys[key] = value;
        }

        /// <summary>
        /// 对象名（ParameterName）
        /// </summary>
        public string GetObjName(string sectionName)
        {
            return GetKeyValue(sectionName, "ParameterName");
        }

        #endregion

        #region PDO

        /// <summary>
        /// RPDO 通讯参数节 [1400]..[15ff]
        /// </summary>
        public List<Section> GetRPDOSections()
        {
            // The length check keeps main sections such as "[1400]" (6 characters) and leaves out
            // "[1400sub1]". The order follows the file.
            return sections.Where(s => s.Name.Length == 6 && objNameRegex.IsMatch(s.Name) && IndexIn(s.Name, 0x1400, 0x15FF)).ToList();
        }

        /// <summary>
        /// TPDO 通讯参数节 [1800]..[19ff]
        /// </summary>
        public List<Section> GetTPDOSections()
        {
            return sections.Where(s => s.Name.Length == 6 && objNameRegex.IsMatch(s.Name) && IndexIn(s.Name, 0x1800, 0x19FF)).ToList();
        }

        /// <summary>
        /// 通讯参数节对应的映射参数节：索引 + 0x200，如 [1800] 得 [1a00]
        /// </summary>
        public static string GetPdoMapSectionName(string pdoSectionName)
        {
            // Adds 0x200 to the four hex digits and writes the result in lower case, so "[1400]"
            // becomes "[1600]".
            return "[" + (Convert.ToInt32(pdoSectionName.Substring(1, 4), 16) + 0x200).ToString("x4") + "]";
        }

        /// <summary>
        /// 是否 TPDO 通讯参数节
        /// </summary>
        public static bool IsTPDOSection(string sectionName)
        {
            // Only the four characters after "[" are read, so sub-section names like "[1800sub1]"
            // count too. A name that is not hex there throws FormatException.
            return IndexIn(sectionName, 0x1800, 0x19FF);
        }

        static bool IndexIn(string sectionName, int first, int last)
        {
            int index = Convert.ToInt32(sectionName.Substring(1, 4), 16);
            return index >= first && index <= last;
        }

        /// <summary>
        /// PDO 的 COB-ID（子索引1），$NODEID 按给定节点号代入，第31位（失效）保留
        /// </summary>
        public uint GetCobId(string pdoSectionName, byte nodeId)
        {
            // Example: "$NODEID+0x180" on node 5 sums 5 + 384 = 389 (0x185). "0x80000185" is kept
            // as is, with bit 31 set.
            ulong sum = 0;
            foreach (string term in GetKeyValue(SubName(pdoSectionName, 1), "DefaultValue").Replace(" ", "").Split('+'))
            {
                // Spaces are removed first, so "$NODEID + 0x180" also works. Any other term that
                // is not a number throws.
                sum += term.Equals("$NODEID", StringComparison.OrdinalIgnoreCase) ? nodeId : Convert.ToUInt64(AnyToDecimal(term));
            }
            return (uint)sum;
        }

        /// <summary>
        /// 传输类型（子索引2）
        /// </summary>
        public string GetPDOTransmissionType(string pdoSectionName)
        {
            // Returned as written in the file, without conversion.
            return GetKeyValue(SubName(pdoSectionName, 2), "DefaultValue");
        }

        /// <summary>
        /// 禁止时间（子索引3，单位100µs）
        /// </summary>
        public string GetPDOInhibitTime(string pdoSectionName)
        {
            return GetKeyValue(SubName(pdoSectionName, 3), "DefaultValue");
        }

        /// <summary>
        /// 事件触发时间（子索引5，单位ms）
        /// </summary>
        public string GetPDOEventTime(string pdoSectionName)
        {
            return GetKeyValue(SubName(pdoSectionName, 5), "DefaultValue");
        }

        static string SubName(string sectionName, int sub)
        {
            // The sub-index is written in lower-case hex: sub 1 of "[1800]" is "[1800sub1]" and
            // sub 10 is "[1800suba]".
            return sectionName.Substring(0, 5) + "sub" + sub.ToString("x") + "]";
        }

        /// <summary>
        /// 启用的（COB-ID第31位为0）RPDO 与 TPDO
        /// </summary>
        internal IEnumerable<Section> EnabledPdos(byte nodeId)
        {
            // For example, 0x185 is kept and 0x80000185 is left out.
            return GetRPDOSections().Concat(GetTPDOSections()).Where(p => (GetCobId(p.Name, nodeId) & 0x80000000) == 0);
        }

        #endregion

        #region 映射

        /// <summary>
        /// 映射参数节的映射项 sub1..subN，N 为 sub0 的值；无映射节时为空
        /// </summary>
        public List<Section> GetSubMaps(string mapSectionName)
        {
            List<Section> maps = new List<Section>();
            // A map section without sub0 gives an empty list. A sub0 without DefaultValue still
            // throws.
            if (GetSection(SubName(mapSectionName, 0)) == null)
            {
                return maps;
            }
            int count = Convert.ToInt32(AnyToDecimal(GetKeyValue(SubName(mapSectionName, 0), "DefaultValue")));
            // A sub0 of "2" reads sub1 and sub2. A listed sub-section that is missing is skipped
            // without notice.
            for (int n = 1; n <= count; n++)
            {
                Section map = GetSection(SubName(mapSectionName, n));
                if (map != null)
                {
                    maps.Add(map);
                }
            }
            return maps;
        }

        /// <summary>
        /// 映射项 0xIIIISSLL 所指的对象：ARRAY/RECORD（ObjectType 8、9）为 [iiiisubs]，其余为 [iiii]（子索引须为0）；
        /// 映射值为0或对象不存在时为 null
        /// </summary>
        public Section GetObjByMap(Section map)
        {
            // Example: 0x60000108 gives index 0x6000 and sub 0x01. The low byte LL is not used.
            uint value = Convert.ToUInt32(AnyToDecimal(GetKeyValue(map.Name, "DefaultValue")));
            if (value == 0)
            {
                return null;
            }
            string objName = "[" + (value >> 16).ToString("x4") + "]";
            uint sub = (value >> 8) & 0xFF;
            Section obj = GetSection(objName);
            if (obj == null)
            {
                return null;
            }
            int objectType = ObjectTypeOf(obj);
            if (objectType == 8 || objectType == 9)
            {
                // For an ARRAY or RECORD at [6000], sub 1 resolves to "[6000sub1]". That section
                // may be missing, which gives null.
                return GetSection(SubName(objName, (int)sub));
            }
            // A plain object mapped with a non-zero sub-index gives null.
            return sub == 0 ? obj : null;
        }

        static int ObjectTypeOf(Section section)
        {
            string type;
            // Sections without ObjectType count as 7, so they are treated as plain objects.
            return section.Keys.TryGetValue("ObjectType", out type) ? Convert.ToInt32(AnyToDecimal(type)) : 7;
        }

        /// <summary>
        /// 对象字节数（由 DataType 得出，非基本类型为0）
        /// </summary>
        public int GetObjByteSize(Section obj)
        {
            return GetObjSize(obj.Name);
        }

        /// <summary>
        /// 对象字节数（由 DataType 得出，非基本类型为0）
        /// </summary>
        public int GetObjSize(string objSectionName)
        {
            int dataType = Convert.ToInt32(AnyToDecimal(GetKeyValue(objSectionName, "DataType")));
            // Enum.GetName returns null when no EDS_FileDataType member has the value, and GetSize
            // then falls to its default of 0.
            return GetSize(Enum.GetName(typeof(EDS_FileDataType), (ushort)dataType));
        }

        /// <summary>
        /// PDO 映射的对象（跳过映射值为0或不存在的项）
        /// </summary>
        internal List<Section> MappedObjs(string pdoSectionName)
        {
            // Map entries are turned into objects in sub-index order, so the list order is the
            // byte order within the PDO.
            return GetSubMaps(GetPdoMapSectionName(pdoSectionName)).Select(GetObjByMap).Where(o => o != null).ToList();
        }

        /// <summary>
        /// 对象在 PDO 映射中的字节偏移，未映射时为 -1
        /// </summary>
        public int ByteNoOfPdo(string pdoSectionName, string objSectionName)
        {
            // Offsets add up the byte sizes of earlier objects: with sizes 2, 1 and 4, the third
            // object starts at 3. Only the first occurrence is reported, and objects of size 0 add
            // nothing.
            int offset = 0;
            foreach (Section obj in MappedObjs(pdoSectionName))
            {
                if (obj.Name == objSectionName.ToLower())
                {
                    return offset;
                }
                offset += GetObjByteSize(obj);
            }
            return -1;
        }

        /// <summary>
        /// PDO 中占有该字节偏移的对象，没有时为 null
        /// </summary>
        public Section GetObjByByteIndex(string pdoSectionName, int byteIndex)
        {
            int offset = 0;
            foreach (Section obj in MappedObjs(pdoSectionName))
            {
                int size = GetObjByteSize(obj);
                // With sizes 2, 1 and 4, byte 4 falls in bytes 3 to 6 and returns the third
                // object. A 0-byte object covers no byte and is never returned.
                if (byteIndex >= offset && byteIndex < offset + size)
                {
                    return obj;
                }
                offset += size;
            }
            return null;
        }

        /// <summary>
        /// 映射了该对象的启用PDO（通讯参数节）
        /// </summary>
        public List<Section> ObjGetPdos(string objSectionName, byte nodeId)
        {
            // Disabled PDOs are never returned, even if they map the object.
            return EnabledPdos(nodeId).Where(p => MappedObjs(p.Name).Any(o => o.Name == objSectionName.ToLower())).ToList();
        }

        /// <summary>
        /// 对象名 → 映射它的启用PDO个数
        /// </summary>
        public Dictionary<string, int> GetMappedObjDictionary(byte nodeId)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (Section pdo in EnabledPdos(nodeId))
            {
                // Distinct makes an object mapped twice in one PDO count once for that PDO.
                foreach (string name in MappedObjs(pdo.Name).Select(o => o.Name).Distinct())
                {
                    int count;
                    counts.TryGetValue(name, out count);
                    counts[name] = count + 1;
                }
            }
            return counts;
        }

        /// <summary>
        /// 可出现在映射中的对象：PDOMapping 为1的 VAR 对象及 ARRAY/RECORD 的子项
        /// </summary>
        public List<Section> GetCanMapObjSections()
        {
            return sections.Where(s =>
            {
                string mapping;
                int objectType = ObjectTypeOf(s);
                // ARRAY and RECORD parents are left out. Their sub-sections match the pattern and
                // qualify on their own PDOMapping. "0x1" counts like "1", and a PDOMapping that is
                // not a number throws.
                return objNameRegex.IsMatch(s.Name) && objectType != 8 && objectType != 9
                    && s.Keys.TryGetValue("PDOMapping", out mapping) && AnyToDecimal(mapping) == "1";
            }).ToList();
        }

        #endregion

        #region 主站PLC寄存器映射

        /// <summary>
        /// 是否带PLC寄存器映射的主站（文件中有 [PLCRegisterMap] 节）
        /// </summary>
        public bool IsPeltaroMaster()
        {
            // Only the section's presence decides the answer; its keys are not checked here.
            return GetSection(PLCMapSectionName) != null;
        }

        /// <summary>
        /// RPDO 数据在PLC寄存器中的起始偏移
        /// </summary>
        public uint GetRxPdoPLCMapStartOffset_PELTARO()
        {
            // Throws KeyNotFoundException if the section or key is missing, so IsPeltaroMaster
            // should be checked first.
            return Convert.ToUInt32(AnyToDecimal(GetKeyValue(PLCMapSectionName, "RxPdoStartOffset")));
        }

        /// <summary>
        /// TPDO 数据在PLC寄存器中的起始偏移
        /// </summary>
        public uint GetTxPdoPLCMapStartOffset_PELTARO()
        {
            return Convert.ToUInt32(AnyToDecimal(GetKeyValue(PLCMapSectionName, "TxPdoStartOffset")));
        }

        #endregion

        #region 工具

        /// <summary>
        /// 十六进制（0x）或十进制数转为十进制字符串
        /// </summary>
        public static string AnyToDecimal(string value)
        {
            string s = value.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                // Hex is parsed as unsigned 64-bit: "0x1A" gives "26". More than 16 hex digits
                // overflow.
                return Convert.ToUInt64(s.Substring(2), 16).ToString();
            }
            // A decimal value may carry a sign, so "-1" stays "-1". An empty or non-numeric string
            // throws FormatException.
            return long.Parse(s, CultureInfo.InvariantCulture).ToString();
        }

        /// <summary>
        /// 类型名的字节数：BOOLEAN、INTEGER8/16/32、UNSIGNED8/16/32，其余为0
        /// </summary>
        public static int GetSize(string typeName)
        {
            switch (typeName)
            {
                case "BOOLEAN":
                case "INTEGER8":
                case "UNSIGNED8":
                    return 1;
                case "INTEGER16":
                case "UNSIGNED16":
                    return 2;
                case "INTEGER32":
                case "UNSIGNED32":
                    return 4;
                default:
                    return 0;
            }
        }

        #endregion
    }
}
