/*
 * Loads one communication protocol description, an XML file named after the protocol in a BusInfo
 * folder under the shared documents folder, and answers queries about it. The constructor loads
 * the document once into xmlBus, and every instance method then runs XPath queries under the Info
 * root. Object names are the child elements of Info/Bits, Bytes, Words and DWords. Per-object
 * settings such as increment or maxDecimalNum are read from the object element first, then from
 * its format element, then taken from a hard-coded default. For the ModbusEx bus type, view
 * commands written with the file's own object names are range-checked against each object's Map.
 * They are also translated to and from the _0x and _4x Modbus objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using MultiLanguage;
using System.Runtime.InteropServices;

namespace ABox
{

    /*******************通讯协议读取类***********************/
    public class CBusInfoFile
    {
        /// <summary>
        /// Shell API that writes the path of the folder selected by nFolder into lpszPath; neither
        /// caller here checks its bool result.
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);
        private const int CSIDL_COMMON_DOCUMENTS = 0x002e;//common document文件路径

        /// <summary>
        /// Parsed protocol file. It is loaded once in the constructor and only read afterwards by
        /// every instance method.
        /// </summary>
        private XmlDocument xmlBus = new XmlDocument();//文档
        private string BusPath;

        /// <summary>
        /// 通讯协议文件读取类构造函数。
        /// </summary>
        /// <param name="_commuProtocol">通讯协议名</param>
        public CBusInfoFile(string _commuProtocol)
        {
            // The buffer is sized to the 260-character MAX_PATH limit that the shell call writes
            // into.
            StringBuilder szPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, szPath, CSIDL_COMMON_DOCUMENTS, false);
            // For a protocol named X the file is <shared documents>\...\BusInfo\X.xml. A missing
            // or malformed file makes Load throw, so construction fails instead of yielding an
            // empty object.
            BusPath = szPath.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\BusInfo\\" + _commuProtocol + ".xml";

            // A null XmlResolver stops Load from fetching external entities or DTDs that the file
            // refers to.
            xmlBus.XmlResolver = null;
            xmlBus.Load(BusPath);
        }

        /*********************属性区************************/
        /// <summary>
        /// 真实的通讯协议名
        /// </summary>
        public string RealProtocol
        {
            get
            {
                // ModbusEx is resolved by its transport: Info/Interface "Serial" gives ModbusRtu
                // and "Ethernet" gives ModbusTcp, and any other interface text throws. Every other
                // bus type reports Info/BusName as written.
                string _busType = GetValue("Info/BusType");
                if (_busType == "ModbusEx")
                {
                    string _interface = GetValue("Info/Interface");
                    switch (_interface)
                    {
                        case "Serial":
                            return "ModbusRtu";
                        case "Ethernet":
                            return "ModbusTcp";
                        default:
                            throw new Exception(Language.GetString("协议配置文件中存在未知接口。", "Unknow interface in protocol file."));
                    }
                }
                return GetValue("Info/BusName");
            }
        }

        /*********************静态方法区***********************/
        /// <summary>
        /// 获取指定类通讯协议列表（静态）
        /// </summary>
        /// <param name="_interface">要查找的接口</param>
        public static List<string> GetCommuProtocolList(string _interface)
        {
            // Parses every file in the BusInfo folder and keeps the base names of those whose
            // Info/Interface text equals _interface exactly and case-sensitively. A file that is
            // not XML, or that has no Info/Interface element, makes the whole call throw.
            List<string> _busNames = new List<string>();

            StringBuilder szPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, szPath, CSIDL_COMMON_DOCUMENTS, false);
            // This is the constructor's folder without the file name, so any name returned here
            // can be passed back to the constructor.
            string BusPath = szPath.ToString() + "\\PELTARO\\XNET\\modules\\ABox\\BusInfo";

            DirectoryInfo dir = new DirectoryInfo(BusPath);
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                //读取xml配置文件，判断，放入一个序列
                XmlDocument xmlBus = new XmlDocument();
                xmlBus.XmlResolver = null;
                xmlBus.Load(BusPath + "\\" + file.Name);
                XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + "Interface");

                //如果通讯协议
                if (_ele.InnerText == _interface)
                {

                    // The name is the file name without its extension, so "Modbus.v2.xml" is
                    // listed as "Modbus.v2".
                    _busNames.Add(Path.GetFileNameWithoutExtension(file.Name));
                }
            }
            return _busNames;
        }


        /*********************成员方法定义*************************/

        /// <summary>
        /// 获取xml选择路径下的值 该值应为一个字符串
        /// </summary>
        /// <param name="_selectPath">选择路径</param>
        /// <returns></returns>
        public string GetValue(string _selectPath)
        {
            // Returns the text of the first node the XPath selects, e.g. "Info/BusType" reads
            // <Info><BusType>…</BusType></Info>. The path must select an element: no match leaves
            // _ele null and throws NullReferenceException, and a non-element match fails the cast.
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode(_selectPath);
            return _ele.InnerText;
        }

        /// <summary>
        /// 获取节点属性node该属性形如<A atr="XXX"></A> 传入属性名atr，返回"XXX" （要求自行检查A是否存在）
        /// </summary>
        /// <param name="_attributeName">属性名，注意与file中的不同</param>
        /// <returns></returns>
        public string GetAttribute(string _selectPath, string _attributeName)
        {
            // XmlElement.GetAttribute returns an empty string when the element exists but lacks
            // the attribute, so only a missing element throws.
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode(_selectPath);
            return _ele.GetAttribute(_attributeName);
        }

        /// <summary>
        /// 获取通讯协议能读出或者写入的数据格式类型
        /// </summary>
        /// <returns></returns>
        public List<string> GetFormats()
        {
            // Walks the direct children of Info in document order and keeps the four format
            // elements with the trailing s removed, so Bits becomes Bit and DWords becomes DWord.
            // These singular names are the _objType values the per-object lookups expect, because
            // those lookups append the s back.
            List<string> _formats = new List<string>();
            XmlElement _eles = (XmlElement)xmlBus.SelectSingleNode("Info");
            foreach (XmlNode _ele in _eles.ChildNodes)
            {
                switch (_ele.Name)
                {
                    case "Bits":
                    case "Bytes":
                    case "Words":
                    case "DWords":
                        _formats.Add(_ele.Name.Substring(0, _ele.Name.Length - 1));
                        break;
                }
            }
            return _formats;
        }

        /// <summary>
        /// 获取协议支持的Bits
        /// </summary>
        public List<string> GetBits()
        {
            return GetObjs("Bits");
        }

        /// <summary>
        /// 获取协议支持的Bytes
        /// </summary>
        public List<string> GetBytes()
        {
            return GetObjs("Bytes");
        }

        /// <summary>
        /// 获取协议支持的Words
        /// </summary>
        public List<string> GetWords()
        {
            return GetObjs("Words");
        }

        /// <summary>
        /// 获取协议支持的DWords
        /// </summary>
        public List<string> GetDWords()
        {
            return GetObjs("DWords");
        }

        //获取协议支持的对象，并组成列表返回
        private List<string> GetObjs(string _objType)
        {
            try
            {
                // Each child tag of Info/<_objType> is an object name. When the format element is
                // missing, the catch returns an empty list, so GetObjFormat, IfReadOnly and the
                // Modbus helpers treat an unsupported format as having no objects.
                List<string> _objNames = new List<string>();
                XmlElement _eles = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objType);
                foreach (XmlNode _ele in _eles.ChildNodes)
                {
                    _objNames.Add(_ele.Name);
                }
                return _objNames;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// 获取对象每加一，实际地址增加多少。
        /// </summary>
        /// <param name="_objName">对象名</param>
        /// <param name="_objType">对象类型</param>
        /// <returns></returns>
        public float GetObjectIncrement(string _objName, string _objType)
        {
            // Lookup order is the increment attribute on Info/<type>s/<name>, then on
            // Info/<type>s, then the default 1. Any failure in a step (missing element, missing
            // attribute or non-numeric text) moves on to the next step. E.g. type Word and name D
            // with <Words increment="2"><D/></Words> gives 2.
            string _objFormat = _objType + "s";
            float _increment = 1;
            //优先释放对象的放大倍数
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat + "/" + _objName);
            try
            {
                _increment = float.Parse(_ele.Attributes["increment"].Value);
            }
            catch
            {
                //如果没有专属设置，则释放类型的默认设置
                _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat);
                try
                {
                    _increment = float.Parse(_ele.Attributes["increment"].Value);
                }
                catch
                {
                    //后续通讯协议应都有此项
                    //返回默认
                }
            }
            return _increment;
        }

        /// <summary>
        /// 获取可以小数点后面的最大位数。
        /// </summary>
        /// <param name="_objName">对象名</param>
        /// <param name="_objType">对象类型</param>
        /// <returns></returns>
        public uint GetObjectMaxDecimalNum(string _objName, string _objType)
        {
            string _objFormat = _objType + "s";
            // Same three-step chain as GetObjectIncrement, using maxDecimalNum with default 7. A
            // negative value fails uint.Parse and falls through just like a missing attribute.
            uint _decNum = 7;
            //优先释放对象的设置
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat + "/" + _objName);
            try
            {
                _decNum = uint.Parse(_ele.Attributes["maxDecimalNum"].Value);
            }
            catch
            {
                //如果没有专属设置，则释放类型的默认设置
                _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat);
                try
                {
                    _decNum = uint.Parse(_ele.Attributes["maxDecimalNum"].Value);
                }
                catch
                {
                    //后续通讯协议应都有此项
                    //返回默认
                }
            }
            return _decNum;
        }

        /// <summary>
        /// 获取某一变量属于什么数据格式。搜索顺序bit byte word dword
        /// </summary>
        /// <param name="_objName"></param>
        /// <returns></returns>
        private string GetObjFormat(string _objName)
        {
            // Tests Bits, Bytes, Words and DWords in that order, so a name listed under two
            // formats is reported as the earlier one. Null means no format lists it. Each test
            // re-reads the document through GetObjs.
            if (GetBits().Contains(_objName))
            {
                return "Bits";
            }
            else if (GetBytes().Contains(_objName))
            {
                return "Bytes";
            }
            else if (GetWords().Contains(_objName))
            {
                return "Words";
            }
            else if (GetDWords().Contains(_objName))
            {
                return "DWords";
            }
            else
                return null;
        }

        /// <summary>
        /// 获取单条指令最大可以操作的数量
        /// </summary>
        /// <param name="_objName">对象名</param>
        /// <param name="_objType">对象类型</param>
        /// <returns></returns>
        public int GetMaxNumInOneCmd(string _objName, string _objType)
        {
            string _objFormat = _objType + "s";
            // Same three-step chain with maxNumOneCmd and default 100.
            int _maxNum = 100;
            //优先释放对象的设置
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat + "/" + _objName);
            try
            {
                _maxNum = int.Parse(_ele.Attributes["maxNumOneCmd"].Value);
            }
            catch
            {
                _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat);
                try
                {
                    _maxNum = int.Parse(_ele.Attributes["maxNumOneCmd"].Value);
                }
                catch
                {
                    //后续通讯协议应都有此项
                    //返回默认
                }
            }
            return _maxNum;
        }

        /// <summary>
        /// 检查通讯指令部分是否合法。如果不合法，抛出异常。
        /// </summary>
        /// <param name="_obj">要查的变量名</param>
        /// <param name="_objType">要查的变量类型</param>
        /// <param name="_offset">要查的位置</param>
        /// <param name="_num">要查的数量</param>
        public void CheckViewCmd(string _obj, string _objType, string _offset, string _num)
        {
            // Outside ModbusEx, the command passes when the whole range offset..offset+num-1 lies
            // inside one interval of the object's Map, a comma list of a-b pairs written in the
            // object's ViewPower base. E.g. Map "0-7,10-17" with ViewPower 8 becomes (0-7),(8-15).
            // Offset 9 with num 3 covers 9..11 and passes. Offset 6 with num 3 spans 6..8 across
            // both intervals and throws.
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                string[] _objMaps;//映射表
                try
                {
                    _objMaps = xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj + "/Map").InnerText.Split(',');
                }
                catch
                {
                    // Any failure to read the Map, including a missing object element, counts as
                    // having no map and accepts the command.
                    return;//无映射表，说明是可以无限使用（4x）
                }

                int _viewPower, _hardPower;
                // Offset and count are always parsed as decimal whatever ViewPower is; non-numeric
                // text throws FormatException out of this method.
                int _off = int.Parse(_offset); ;
                int _off_last = int.Parse(_offset) + int.Parse(_num) - 1;
                try
                {
                    _viewPower = int.Parse((xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj)).Attributes["ViewPower"].Value);
                }
                catch//如果没有显示进制，则为10
                {
                    _viewPower = 10;
                }
                try//如果没有真实进制，则为10
                {
                    _hardPower = int.Parse((xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj)).Attributes["HardPower"].Value);
                }
                catch
                {
                    _hardPower = 10;
                }

                // The regex takes the alphanumeric runs of an entry, so for "10-17" mc[0] is 10
                // and mc[1] is 17. An entry with fewer than two runs throws.
                Regex reg = new Regex("[A-Za-z0-9]+");
                for (int i = 0; i < _objMaps.Length; i++)
                {
                    MatchCollection mc = reg.Matches(_objMaps[i]);
                    //将切出来的-是十x，其他的按x进制换算
                    _objMaps[i] = "(" + Convert.ToInt32(mc[0].Value, _viewPower) + "-" + Convert.ToInt32(mc[1].Value, _viewPower) + ")";
                    mc = reg.Matches(_objMaps[i]);
                    int _offEx = Convert.ToInt32(mc[0].Value);
                    int _offEx_last = Convert.ToInt32(mc[1].Value);
                    //如若在这个区间内，是合法的
                    if (_off >= _offEx && _off <= _offEx_last && _off_last >= _offEx && (_off_last <= _offEx_last))
                    {
                        return;
                    }
                }
                throw new Exception( Language.GetString("指令异常：指令越界。", "Num error: over limit."));
            }
            else
            {
                CheckModbusExViewCmd(_obj, _offset, _num);
            }
        }

        private void CheckModbusExViewCmd(string _obj, string _offset, string _num)
        {
            // First caps the count by Modbus object kind, 1900 for _0x and 120 for _4x. Then the
            // range must fit inside one view interval of GetObjMaps; only the left pair of each
            // (a-b)->(c-d) entry is used here. GetModbusObj throws for a name that is neither a
            // Bits nor a Words object.
            if (GetModbusObj(_obj) == "_0x" && int.Parse(_num) > 1900)
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。", "Num error: Modbus coil obj num should be no more then 1900."));
            if (GetModbusObj(_obj) == "_4x" && int.Parse(_num) > 120)
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。", "Num error: Modbus reg obj num should be no more then 120."));
            int _off = int.Parse(_offset); ;
            int _off_last = int.Parse(_offset) + int.Parse(_num) - 1;
            string[] _objMaps = GetObjMaps(_obj);
            foreach (string _objMap in _objMaps)
            {
                Regex reg = new Regex("[A-Za-z0-9]+");
                MatchCollection mc = reg.Matches(_objMap);
                int _offEx = Convert.ToInt32(mc[0].Value);
                int _offEx_last = Convert.ToInt32(mc[1].Value);

                //如若在这个区间内，是合法的
                if (_off >= _offEx && _off <= _offEx_last && _off_last >= _offEx && (_off_last <= _offEx_last))
                {
                    return;
                }
            }
            throw new Exception( Language.GetString("指令异常：指令越界。", "Num error: over limit."));
        }


        /// <summary>
        /// 查看指令逆解析为真实指令
        /// </summary>
        /// <returns></returns>
        public string ViewCmdToRealCmd(string _cmdUnit)
        {
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                return _cmdUnit;
            }
            else
            {
                // A ModbusEx command "name,offset,num" goes through the first Map entry whose view
                // interval holds the offset, keeping the offset's distance from the interval
                // start. E.g. entry (0-99)->(200-299) on a Words object D turns "D,5,3" into
                // "_4x,205,3". num is copied as is; range checks are done by CheckViewCmd.
                string _obj = _cmdUnit.Split(',')[0];
                int _offset = int.Parse(_cmdUnit.Split(',')[1]);
                int _num = int.Parse(_cmdUnit.Split(',')[2]);

                string[] _objMaps = GetObjMaps(_obj);
                //只读取第一个有交集的映射集
                foreach (string _objMap in _objMaps)
                {
                    Regex reg = new Regex("[A-Za-z0-9]+");
                    MatchCollection mc = reg.Matches(_objMap);
                    int _offEx = Convert.ToInt32(mc[0].Value);
                    int _offEx_last = Convert.ToInt32(mc[1].Value);
                    int _offCm = Convert.ToInt32(mc[2].Value);
                    int _offCm_last = Convert.ToInt32(mc[3].Value);
                    //如若在这个区间内，是合法的
                    if (_offset >= _offEx && _offset <= _offEx_last)
                    {
                        return GetModbusObj(_obj) + ","
                            + (_offCm + _offset - _offEx).ToString()
                            + "," + _num.ToString();
                    }
                }
                throw new Exception("Illegal cmd:Don't have " + _obj + _offset.ToString());
            }
        }

        /// <summary>
        /// 真实指令解析为查看指令
        /// </summary>
        /// <returns></returns>
        public string RealCmdToViewCmd(string _cmdUnit)
        {
            if (GetValue("Info/BusType") != "ModbusEx")
            {
                return _cmdUnit;
            }
            else
            {
                // Inverse of ViewCmdToRealCmd. It searches Bits objects for _0x or Words objects
                // for _4x, in document order, and returns the first whose hardware interval holds
                // the offset. E.g. entry (0-99)->(200-299) on D turns "_4x,205,3" into "D,5,3".
                // When hardware ranges of two objects overlap, the first listed wins. Any other
                // object name, _1x and _3x included, throws.
                string _obj = _cmdUnit.Split(',')[0];
                int _offset = int.Parse(_cmdUnit.Split(',')[1]);
                int _num = int.Parse(_cmdUnit.Split(',')[2]);
                List<string> _objList;
                switch (_obj)
                {
                    case "_0x":
                        _objList = GetBits();
                        break;
                    case "_4x":
                        _objList = GetWords();
                        break;
                    default:
                        throw new Exception("Illegal cmd:Don't have " + _obj);
                }
                foreach (string _objEx in _objList)
                {
                    string[] _objMaps = GetObjMaps(_objEx);
                    foreach (string _objMap in _objMaps)
                    {
                        Regex reg = new Regex("[A-Za-z0-9]+");
                        MatchCollection mc = reg.Matches(_objMap);
                        int _offEx = Convert.ToInt32(mc[0].Value);
                        int _offEx_last = Convert.ToInt32(mc[1].Value);
                        int _offCm = Convert.ToInt32(mc[2].Value);
                        int _offCm_last = Convert.ToInt32(mc[3].Value);
                        //如若在这个区间内，是合法的
                        if (_offset >= _offCm && _offset <= _offCm_last)
                        {
                            return _objEx + "," + (_offEx + (_offset - _offCm)).ToString() + "," + _num.ToString();
                        }
                    }
                }
                throw new Exception("Illegal cmd:Don't have matching obj to " + _obj + _offset.ToString());
            }
        }

        //获取对象的正映射表。根据对象名，读取映射表生成对应的数组，返回
        //返回值：(0-1)->(12-13)此格式，第一个例子就是下标为0的对应于12
        private string[] GetObjMaps(string obj)
        {
            // Words is checked after Bits and overrides it, so a name in both resolves to Words,
            // and a name in neither leaves objFormat null.
            string objFormat = null;
            if (GetBits().Contains(obj))
            {
                objFormat = "Bits";
            }
            if (GetWords().Contains(obj))
            {
                objFormat = "Words";
            }
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + objFormat + "/" + obj);
            int _viewPower;
            try
            {
                _viewPower = int.Parse(_ele.Attributes["ViewPower"].Value);
            }
            catch//如果没有显示进制，则为10
            {
                _viewPower = 10;
            }
            int _hardPower;
            try//如果没有真实进制，则为10
            {
                _hardPower = int.Parse(_ele.Attributes["HardPower"].Value);
            }
            catch
            {
                _hardPower = 10;
            }
            XmlElement _eleMap = (XmlElement)xmlBus.SelectSingleNode("Info/" + objFormat + "/" + obj + "/Map");//拿到映射表元素
            string[] _objMaps = _eleMap.InnerText.Split(',');//拿到映射表
            // Each comma-separated entry must hold four alphanumeric runs a, b, c, d; the
            // characters between them are ignored. a and b are read in ViewPower and c and d in
            // HardPower, each defaulting to 10. E.g. ViewPower 8, HardPower 16 and runs 10, 17,
            // C8, CF give (8-15)->(200-207). Convert.ToInt32 accepts only bases 2, 8, 10 and 16,
            // so any other power throws.
            Regex reg = new Regex("[A-Za-z0-9]+");
            for (int i = 0; i < _objMaps.Length; i++)
            {
                MatchCollection mc = reg.Matches(_objMaps[i]);
                //将切出来的-是十x，其他的按x进制换算
                _objMaps[i] = "(" + Convert.ToInt32(mc[0].Value, _viewPower) + "-" + Convert.ToInt32(mc[1].Value, _viewPower) + ")->("
                    + Convert.ToInt32(mc[2].Value, _hardPower) + "-" + Convert.ToInt32(mc[3].Value, _hardPower) + ")";
            }
            return _objMaps;
        }

        /// <summary>
        /// A Bits object maps to coils (_0x) and a Words object to registers (_4x). Bits is checked
        /// first.
        /// </summary>
        private string GetModbusObj(string _obj)
        {
            if (GetBits().Contains(_obj))
            {
                return "_0x";
            }
            else if (GetWords().Contains(_obj))
            {
                return "_4x";
            }
            else
                throw new Exception("Illegal cmd:Don't have " + _obj);
        }



        /// <summary>
        /// 读取协议文件中“只读”属性
        /// 若没有对应对象，则返回false
        /// </summary>
        /// <param name="_dataFormat"></param>
        /// <param name="_obj"></param>
        /// <returns></returns>
        public bool IfReadOnly(string _dataFormat, string _obj)
        {
            // _dataFormat is singular (Bit, Byte, Word, DWord) and gets an s appended for the
            // XPath. The result is true only when the object is listed in that format and its
            // power attribute is exactly "readOnly". Unknown formats, unknown objects and a
            // missing attribute all give false.
            List<string> _objs;
            switch (_dataFormat)
            {
                case "Bit":
                    _objs = GetBits();
                    break;
                case "Byte":
                    _objs = GetBytes();
                    break;
                case "Word":
                    _objs = GetWords();
                    break;
                case "DWord":
                    _objs = GetDWords();
                    break;
                default:
                    return false;
            }

            if (_objs.Contains(_obj))
            {
                try
                {
                    string _power = ((XmlElement)xmlBus.SelectSingleNode("Info/" + _dataFormat + "s/" + _obj)).Attributes["power"].Value;
                    if (_power == "readOnly")
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }
            return false;
        }

        /// <summary>
        /// 获取对象数据源单位标记数。
        /// </summary>
        /// <param name="_objName">对象名</param>
        /// <param name="_objType">对象类型</param>
        /// <returns></returns>
        public int GetObjectNumScale(string _objName, string _objType)
        {
            string _objFormat = _objType + "s";
            // Same three-step chain as GetObjectIncrement, using objectNumScale with default 1.
            int _scale = 1;
            //优先释放对象的放大倍数
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat + "/" + _objName);
            try
            {
                _scale = int.Parse(_ele.Attributes["objectNumScale"].Value);
            }
            catch
            {
                //如果没有专属设置，则释放类型的默认设置
                _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat);
                try
                {
                    _scale = int.Parse(_ele.Attributes["objectNumScale"].Value);
                }
                catch
                {
                    //后续通讯协议应都有此项
                    //返回默认
                }
            }
            return _scale;
        }

        /// <summary>
        /// 获取对象数据源单位（进制）。
        /// </summary>
        /// <param name="_objName">对象名</param>
        /// <param name="_objType">对象类型</param>
        /// <returns></returns>
        public string GetObjectShowPower(string _objName, string _objType)
        {
            // Unlike the other lookups, ShowPower is read only from the object element, with no
            // format-level fallback. The raw text is returned, defaulting to "10".
            string _power = "10";
            string _objFormat = _objType + "s";

            //优先释放对象的显示倍数
            XmlElement _ele = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objFormat + "/" + _objName);
            try
            {
                _power = _ele.Attributes["ShowPower"].Value;
            }
            catch
            {

            }
            return _power;
        }

        /// <summary>
        /// 翻译对象字符串
        /// </summary>
        /// <param name="_realStr"></param>
        /// <returns></returns>
        public static string GetObjShowStr(string _realStr)
        {
            // Removes the leading underscore from the four Modbus object names; GetObjRealStr
            // below adds it back. Any other string passes through unchanged in both directions.
            switch (_realStr)
            {
                case "_0x":
                    return "0x";
                case "_1x":
                    return "1x";
                case "_3x":
                    return "3x";
                case "_4x":
                    return "4x";
            }
            return _realStr;
        }

        /// <summary>
        /// 翻译对象字符串
        /// </summary>
        /// <param name="_showStr"></param>
        /// <returns></returns>
        public static string GetObjRealStr(string _showStr)
        {
            switch (_showStr)
            {
                case "0x":
                    return "_0x";
                case "1x":
                    return "_1x";
                case "3x":
                    return "_3x";
                case "4x":
                    return "_4x";
            }
            return _showStr;
        }

        /// <summary>
        /// 判断是否为16进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsHexadecimal(string str)
        {
            //十六进制数
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"^[A-Fa-f0-9]+$");
        }

        /// <summary>
        /// 判断是否为8进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsOctal(string str)
        {
            //八进制数
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"^[0-7]+$");
        }

        /// <summary>
        /// 判断是否为2进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsBinary(string str)
        {
            //二进制
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"^[0-1]+$");
        }
        /// <summary>
        /// 判断是否为10进制
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsDecimal(string str)
        {
            // Like the hexadecimal, octal and binary checks above, the pattern needs one or more
            // digits and nothing else, so an empty string, a sign, spaces or a 0x prefix all give
            // false.
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"^[0-9]+$");
        }

    }
}
