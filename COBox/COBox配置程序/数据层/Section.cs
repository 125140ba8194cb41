using System;
using System.Collections.Generic;

namespace COBox.COBox配置程序.数据层
{
    /// <summary>
    /// 设备描述文件（EDS/DCF）中的一节，Name 为带方括号的小写节名，如 "[1800]"、"[1a00sub1]"
    /// </summary>
    public class Section
    {
        /// <summary>
        /// 节名（带方括号，小写）
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 本节的 key=value 行，key 不区分大小写
        /// </summary>
        internal Dictionary<string, string> Keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal Section(string name)
        {
            Name = name.ToLower();
        }
    }
}
