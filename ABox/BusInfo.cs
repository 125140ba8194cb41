/*
 * Two classes read a protocol description XML file kept in a fixed subfolder of the shared
 * Documents folder. BusInfo loads the file once, picks a bus object by the Info/BusType text and
 * forwards every query to it. CBusInfoFile2 keeps the loaded document itself and answers queries
 * directly, reading nodes again on every call. When Info/BusType is "ModbusEx", it also converts
 * "object,offset,count" view commands to and from Modbus coil or register commands using each
 * object's Map ranges. Both classes have a static method that lists protocol names whose
 * Info/Interface text matches a given interface.
 */
using IMdls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using MultiLanguage;

namespace ABox
{
    /// <summary>
    /// Facade that loads one protocol file and forwards every query to the bus type chosen by
    /// Info/BusType.
    /// </summary>
    public class BusInfo
    {

        /// <summary>
        /// CSIDL value passed to SHGetSpecialFolderPath to ask for the all-users Documents folder,
        /// which is the root of every protocol path built here.
        /// </summary>
        private const int CSIDL_COMMON_DOCUMENTS = 0x002E;
        /// <summary>
        /// Shell call that writes the folder path into lpszPath; the buffer must already hold room
        /// for a full Windows path, which is why callers pass a 260-character StringBuilder.
        /// </summary>
        [DllImport("shell32.dll")]//定义 API 函数  
        static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [System.Runtime.InteropServices.Out] StringBuilder lpszPath, int nFolder, bool fCreate);
        /// <summary>
        /// Full path of the protocol file this instance loaded, built once in the constructor.
        /// </summary>
        string BusPath;
        /// <summary>
        /// Set once by InitBus during construction; every instance property and method below
        /// forwards to it.
        /// </summary>
        IBus bus;
        /// <summary>
        /// A missing file or malformed XML throws from Load, and a file without Info/BusType throws
        /// in InitBus, so a BusInfo that exists always has a bus.
        /// </summary>
        public BusInfo(string _commuProtocol)
        {
            // Capacity 260 matches the Windows path limit that the shell call writes into.
            StringBuilder strPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, strPath, CSIDL_COMMON_DOCUMENTS, false);
            // Protocol files live under the shared Documents folder; the protocol name is the file
            // name without ".xml".
            BusPath = strPath.ToString() + @"\XINJE\XNET\modules\ABox\BusInfo\" + _commuProtocol + ".xml";
            XmlDocument xmlBus = new XmlDocument();
            // Setting XmlResolver to null stops the loader from fetching external entities or
            // DTDs.
            xmlBus.XmlResolver = null;
            // The document must be loaded before InitBus, because the chosen bus receives it and
            // BusBase reads Info/BusName in its constructor.
            xmlBus.Load(BusPath);
            InitBus(xmlBus);
            
        }
        void InitBus(XmlDocument _xmlBus)
        {
            // A missing BusType node makes this null, and reading InnerText on the next line then
            // throws a NullReferenceException.
            XmlElement xnBusType = (XmlElement)_xmlBus.SelectSingleNode("Info/BusType");
            switch (xnBusType.InnerText)
            {
                case "Custom": bus = new CustomBus(_xmlBus); break;
                case "ModbusEx": bus = new ModbusExBus(_xmlBus); break;
                case "Modbus": bus = new ModbusBus(_xmlBus); break;
                // Any unrecognised BusType, including an empty one, is handled as a custom bus.
                default: bus = new CustomBus(_xmlBus); break;
                
            }
        }
        /// <summary>
        /// Each member from here on passes straight through to the chosen bus. Results therefore
        /// depend on that type's overrides; BusBase, for one, re-reads the document on every
        /// access.
        /// </summary>
        public string RealProtocol => bus.RealProtocol;

       
        public List<string> Formats=> bus.Formats;

        public List<string> Bits => bus.Bits;
        public List<string> Bytes => bus.Bytes;
        public List<string> Words => bus.Words;
        public List<string> DWords => bus.DWords;
        /// <summary>
        /// The format argument uses the singular names "Bit", "Byte", "Word" and "DWord", the same
        /// strings that Formats returns.
        /// </summary>
        public bool IfReadOnly(string _dataFormat, string _obj) => bus.IfReadOnly(_dataFormat, _obj);
        public float FormatIncrement(string _dataFormat)=> bus.FormatIncrement(_dataFormat);
       
        
        /// <summary>
        /// In BusBase both conversions return the text unchanged, so a change only happens when the
        /// chosen bus type overrides them.
        /// </summary>
        public string ViewCmdToRealCmd(string _cmdUnit) => bus.ViewCmdToRealCmd(_cmdUnit);

        public string RealCmdToViewCmd(string _cmdUnit)=> bus.RealCmdToViewCmd(_cmdUnit);

        /// <summary>
        /// Returns normally when the bus accepts the range, and throws when the range is out of
        /// bounds.
        /// </summary>
        public void CheckViewCmd(string _obj, string _offset, string _num)=> bus.CheckViewCmd(_obj, _offset, _num);
        /// <summary>
        /// Every file in the folder is loaded as XML; one unreadable file or one without
        /// Info/Interface makes the whole listing throw.
        /// </summary>
        public static List<string> GetCommuProtocolList(string _interface)
        {
            // Static, so it can list protocols before any file has been chosen and loaded.
            List<string> lProtocol = new List<string>();
            StringBuilder strPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, strPath, CSIDL_COMMON_DOCUMENTS, false);
            string _busListPath = strPath.ToString() + @"\XINJE\XNET\modules\ABox\BusInfo";
            DirectoryInfo protocolDir = new DirectoryInfo(_busListPath);
            // GetFiles returns every file in the folder, not only .xml files, so any other file
            // placed there must also parse as XML.
            FileInfo[] files = protocolDir.GetFiles();
            foreach (FileInfo f in files)
            {
                XmlDocument xmlBus = new XmlDocument();
                xmlBus.XmlResolver = null;
                // Each file gets its own resolver-less document, as in the constructor.
                xmlBus.Load(_busListPath + "\\" + f.Name);
                XmlElement xnInterface = (XmlElement)xmlBus.SelectSingleNode("Info/Interface");
                // An exact, case-sensitive string comparison, so "serial" does not match "Serial".
                if (xnInterface.InnerText == _interface)
                {
                    // Only the extension is dropped, so "a.b.xml" is listed as "a.b".
                    lProtocol.Add(Path.GetFileNameWithoutExtension(f.Name));

                }

            }
            // The list follows the order GetFiles returns, which the framework does not guarantee
            // to be sorted.
            return lProtocol;
        }
    }
    /// <summary>
    /// 协议文件类，管理协议文件中的所有信息，将原协议内容放入自己xml框架中，为显示和读写服务
    /// </summary>
    public class CBusInfoFile2
    {
        //通讯协议文件
        private const int CSIDL_COMMON_DOCUMENTS = 0x002E;
        /// <summary>
        /// The same shell import as in BusInfo; it is private, so each class declares its own.
        /// </summary>
        [DllImport("shell32.dll")]//定义 API 函数  
        static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [System.Runtime.InteropServices.Out] StringBuilder lpszPath, int nFolder, bool fCreate);
        string BusPath;
        /// <summary>
        /// The xmlBus field initialiser runs before this body, so the document exists when its
        /// resolver is set and Load is called.
        /// </summary>
        public CBusInfoFile2(string _commuProtocol)
        {
            StringBuilder strPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, strPath, CSIDL_COMMON_DOCUMENTS, false);
            BusPath = strPath.ToString() + @"\XINJE\XNET\modules\ABox\BusInfo\" + _commuProtocol + ".xml";
            // With the resolver cleared, Load does not fetch external entities or DTDs.
            xmlBus.XmlResolver = null;
            xmlBus.Load(BusPath);

        }
        /// <summary>
        /// The one document every instance method reads; it is loaded once and never reloaded.
        /// </summary>
        private XmlDocument xmlBus = new XmlDocument();

        /// <summary>
        /// ModbusEx files report a standard Modbus name chosen by interface; other bus types report
        /// Info/BusName as written.
        /// </summary>
        public string RealProtocol
        {
            // The getter reads the nodes on each call. A missing BusType or Interface node throws
            // from GetValue rather than falling to a default.
            get
            {

                string cBusType = GetValue("Info/BusType" );
                // For example, BusType "ModbusEx" with Interface "Ethernet" returns "ModbusTcp",
                // whatever Info/BusName says.
                if (cBusType == "ModbusEx")//模拟modbus_ex
                {
                    string cInterface = GetValue("Info/Interface" );
                    switch (cInterface)
                    {
                        case "Serial":
                            return "ModbusRtu";
                        case "Ethernet":
                            return "ModbusTcp";
                        default:
                            throw new Exception(Language.GetString("协议配置文件中存在未知接口。", "Unknow interface in protocol file."));
                    }
                }
                else
                {
                    return  GetValue("Info/BusName" );
                }

              
            }
        }
        ////////////////////初始化读入协议类型///////////////////////////////////////
        public static List<string> GetCommuProtocolList(string _interface)
        {
            // The folder, the per-file load and the Interface filter match
            // BusInfo.GetCommuProtocolList.
            List<string> lProtocol = new List<string>();
            StringBuilder strPath = new StringBuilder(260);
            SHGetSpecialFolderPath(IntPtr.Zero, strPath, CSIDL_COMMON_DOCUMENTS, false);
            string _busListPath = strPath.ToString() +@"\XINJE\XNET\modules\ABox\BusInfo";
            DirectoryInfo protocolDir = new DirectoryInfo(_busListPath);
            FileInfo[] files = protocolDir.GetFiles();
            foreach (FileInfo f in files)
            {
                XmlDocument xmlBus = new XmlDocument();
                xmlBus.XmlResolver = null;
                xmlBus.Load(_busListPath+"\\" + f.Name);
                XmlElement xnInterface = (XmlElement)xmlBus.SelectSingleNode("Info/Interface");
                if (xnInterface.InnerText == _interface)
                {
                    lProtocol.Add(Path.GetFileNameWithoutExtension(f.Name));

                }

            }
            return lProtocol;
        }
        ///  <summary>
        ///  获取某个path下节点的值
        ///  </summary>
        ///  <param name="_selectPath">完整节点路径</param>
        /// <returns></returns>
        public string GetValue(string _selectPath)
        {
            // A missing node makes the cast result null, so InnerText throws; callers such as
            // RealProtocol and CheckViewCmd depend on that throw rather than on an empty result.
            XmlElement xnInfoElement = (XmlElement)xmlBus.SelectSingleNode(_selectPath);
            return xnInfoElement.InnerText;

        }
        /// <summary>
        /// XmlElement.GetAttribute returns an empty string when the attribute is absent, but a
        /// missing element still throws.
        /// </summary>
        public string GetAttribute(string _selectPath, string _attributeName)
        {
            XmlElement TempElement = (XmlElement)xmlBus.SelectSingleNode(_selectPath);
            return TempElement.GetAttribute( _attributeName);

        }
        /// <summary>
        /// 获取格式组
        /// </summary>
        /// <returns></returns>
        public List<string> GetFormats()
        {
            // Only the four group names count, in document order, each with its trailing "s"
            // removed.
            List<string> lReturn = new List<string>();
            XmlElement xnInfo = (XmlElement)xmlBus.SelectSingleNode("Info");
            foreach (XmlNode xnTemp in xnInfo.ChildNodes)
            {
                switch(xnTemp.Name)
                {
                    case "Bits":
                    case "Bytes":
                    case "Words":
                    case "DWords": lReturn.Add(xnTemp.Name.Substring(0,xnTemp.Name.Length-1)); break;
                    default: break;
                }
            } 
            return lReturn;
        }
        /// <summary>
        /// Unlike the BusBase lists, names come back exactly as stored, so an element "_4x" is
        /// listed as "_4x".
        /// </summary>
        public List<string> GetBits()
        {
            return GetObjs("Bits");
        }
        public List<string> GetBytes()
        {
            return GetObjs("Bytes");
        }
        public List<string> GetWords()
        {
            return GetObjs("Words");
        }
        public List<string> GetDWords()
        {
            return GetObjs("DWords");

        }

        /// <summary>
        /// A missing group node leaves xnObjs null; the loop then throws and the catch turns that
        /// into an empty list.
        /// </summary>
        List<string> GetObjs(string _objType)
        {
            try
            {
                List<string> lReturn = new List<string>();
                XmlElement xnObjs = (XmlElement)xmlBus.SelectSingleNode("Info/"+_objType);
                foreach (XmlNode xnTemp in xnObjs.ChildNodes)
                {
                    lReturn.Add(xnTemp.Name );
                }
                return lReturn;
            }
            catch
            {
                return new List<string>();
            }
        }
        /// <summary>
        /// The object's own "increment" attribute wins, then the group's, else 1. The null test
        /// never holds, since the concatenation yields at least "s".
        /// </summary>
        public float GetObjectIncrement(string _objName, string _objType)
        {
            // Example: an object with increment="0.5" gives 0.5; an object without one, inside a
            // group with increment="2", gives 2.
            string sObjType = _objType + "s"; ;

            if (sObjType == null)
            {
                return 1;
            }
            else
            {
                float iReturn = 1;
                XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/"+sObjType+"/"+_objName);
                // The catch covers a missing object node, a missing attribute and a value
                // float.Parse rejects under the current culture's number format; each of these
                // falls through to the group.
                try
                {
                    iReturn = float.Parse(xnObj.Attributes["increment"].Value);
                }
                catch
                {
                    xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + sObjType);
                    try
                    {
                        iReturn = float.Parse(xnObj.Attributes["increment"].Value);
                    }
                    catch
                    {

                    }
                }
                return iReturn;
            }
        }
        /// <summary>
        /// The object's maxDecimalNum wins, then the group's. A negative or non-numeric value fails
        /// uint.Parse and falls through the same way.
        /// </summary>
        public uint GetObjectMaxDecimalNum(string _objName, string _objType)
        {
            string sObjType = _objType + "s"; ;

            if (sObjType == null)
            {
                return 1;
            }
            else
            {
                // Default of 7 decimals applies when neither the object nor its group sets
                // maxDecimalNum.
                uint iReturn = 7;
                XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/"+sObjType+"/" + _objName);
                try
                {
                    // If the object's value parses, the group is not consulted at all.
                    iReturn = uint.Parse(xnObj.Attributes["maxDecimalNum"].Value);
                }
                catch
                {
                    xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + sObjType);
                    try
                    {
                        iReturn = uint.Parse(xnObj.Attributes["maxDecimalNum"].Value);
                    }
                    catch
                    {

                    }
              
                }
                return iReturn;
            }
        }

        /// <summary>
        /// Returns the plural group name of the first group, in the order Bits, Bytes, Words,
        /// DWords, that lists the name, or null if none does.
        /// </summary>
        string GetObjFormat(string _objName)
        {
            if (GetBits().Contains(_objName))
            {
                return "Bits";
            }
            else if (GetBytes().Contains(_objName))
            {
                return "Bytes";
            }
            else if(GetWords().Contains(_objName))
            {
                return "Words";
            }
            else if(GetDWords().Contains(_objName))
            {
                return "DWords";
            }
            return null;
        }
        /// <summary>
        /// The object's maxNumOneCmd wins over the group's, with the same fallback chain as the
        /// increment lookup.
        /// </summary>
        public int GetMaxNumInOneCmd(string _objName, string _objType)
        {
            string sObjType = _objType + "s"; ;
            if (sObjType == null)
            {
                return 100;
            }
            else
            {
                // Default of 100 items per command when neither object nor group sets
                // maxNumOneCmd.
                int iReturn = 100 ;
                XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + sObjType + "/" + _objName);
                try
                {
                    iReturn = int.Parse(xnObj.Attributes["maxNumOneCmd"].Value);
                }
                catch
                {
                    xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + sObjType);
                    try
                    {
                        iReturn = int.Parse(xnObj.Attributes["maxNumOneCmd"].Value);
                    }
                    catch
                    {

                    }

                }
                return iReturn;
            }
        }
        /// <summary>
        /// Outside ModbusEx, _objType is the singular format name and gets "s" appended to find the
        /// group node. ModbusEx files ignore _objType and find the group from the object lists.
        /// </summary>
        public void CheckViewCmd(string _obj,string _objType, string _offset, string _num)
        {
            // A file without Info/BusType throws here before any check runs.
            if (GetValue("Info/BusType") != "ModbusEx")//非modbus格式
            {
                string[] sMaps;
                try
                {
                    // An object without a Map node, or a type and name that find no node, is
                    // accepted silently.
                    sMaps = xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj+"/Map").InnerText.Split(',');
                }
                catch
                {
                    return;
                }
                int iViewPower, iHardPower;
                // A non-numeric offset or count throws FormatException from int.Parse rather than
                // the over-limit message.
                int iOffset = int.Parse(_offset);
                // The last address used is offset+num-1, so offset 10 and num 5 must fit a range
                // covering 10 to 14.
                int iLastOffset = int.Parse(_offset) + int.Parse(_num)-1;
                try
                {
                    iViewPower = int.Parse(xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj).Attributes["ViewPower"].Value);
                }
                catch
                {
                    iViewPower = 10;
                }
                try
                {
                    iHardPower = int.Parse(xmlBus.SelectSingleNode("Info/" + _objType + "s/" + _obj).Attributes["HardPower"].Value);
                }
                catch
                {
                    iHardPower = 10;
                }
                // The pattern splits each entry on any character that is not a letter or digit, so
                // "(10-17)" yields the tokens "10" and "17".
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[A-Za-z0-9]+");
                // Each entry needs at least two tokens, or reading mc[1] throws
                // ArgumentOutOfRangeException.
                for (int i = 0; i < sMaps.Length; i++)
                {
                    System.Text.RegularExpressions.MatchCollection mc = reg.Matches(sMaps[i]);
                    // Convert.ToInt32 with a base accepts only 2, 8, 10 or 16; any other ViewPower
                    // throws ArgumentException. With base 16, "(A-1F)" becomes "(10-31)".
                    sMaps[i] = "(" + Convert.ToInt32(mc[0].Value, iViewPower).ToString() + "-" + Convert.ToInt32(mc[1].Value, iViewPower) + ")";
                    mc = reg.Matches(sMaps[i]);
                    int iMapMin = Convert.ToInt32(mc[0].Value);
                    int iMapMax = Convert.ToInt32(mc[1].Value);
                    // Both ends must lie in the same entry. With maps "(0-9),(10-19)", offset 8
                    // and count 4 gives a last offset of 11, which fits neither entry and is
                    // rejected.
                    if (iOffset >= iMapMin && iOffset <= iMapMax && iLastOffset >= iMapMin && iLastOffset <= iMapMax)
                    {
                        return;
                    }
                }
                throw new Exception(Language.GetString("指令异常：指令越界。", "Num error: over limit."));
            }
            else
            {
                // The ModbusEx path checks per-command limits first and then the converted view
                // ranges.
                CheckModbusExViewCmd(_obj, _offset, _num);
            }
        }
        /// <summary>
        /// GetModbusObj throws for names that are in neither Bits nor Words, so those never reach
        /// the limit checks.
        /// </summary>
        private void CheckModbusExViewCmd(string _obj, string _offset, string _num)
        {
            // Limits per command: 1900 coils for bit objects, 120 registers for word objects.
            if (GetModbusObj(_obj)== modbusCoilName && int.Parse(_num) > 1900)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。", "Num error: Modbus coil obj num should be no more then 1900."));
            }
            if (GetModbusObj(_obj) == modbusRegName && int.Parse(_num) > 120)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。", "Num error: Modbus reg obj num should be no more then 120."));
            }
            // The last offset follows the same offset+num-1 rule used by the non-Modbus branch.
            int iOffset = int.Parse(_offset);
            int iLastOffset = int.Parse(_offset) + int.Parse(_num)-1;
            // Only the first two numbers of each converted map, the view range, are checked here.
            string[] maps = GetObjMaps(_obj);
            foreach (string map in maps)
            {
                // A converted entry such as "(10-20)->(177-187)" yields four tokens: 10, 20, 177
                // and 187.
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[A-Za-z0-9]+");
                System.Text.RegularExpressions.MatchCollection mc = reg.Matches(map);
                int iMapMin = Convert.ToInt32(mc[0].Value);
                int iMapMax = Convert.ToInt32(mc[1].Value);
                int iMapStart = Convert.ToInt32(mc[2].Value);
                int iMapEnd = Convert.ToInt32(mc[3].Value);
                // A range that starts inside one map entry but ends past its view maximum is
                // rejected, even if the next entry continues the range.
                if (iOffset >= iMapMin && iOffset <= iMapMax && iLastOffset >= iMapMin && iLastOffset <= iMapMax)
                {
                    return;
                }
            }
            throw new Exception(Language.GetString("指令异常：指令越界。", "Num error: over limit."));
        }
        /// <summary>
        /// 将视图命令转为对应协议命令
        /// </summary>
        /// <param name="_cmdUnit">输入格式:自己的指定格式</param>
        /// <returns>输出格式：modbus data es</returns>
        public string ViewCmdToRealCmd(string _cmdUnit)
        {
            // For any bus type other than ModbusEx, the command passes through unchanged.
            if (GetValue("Info/BusType") != "ModbusEx")//非modbus格式
            {
                return _cmdUnit;
            }
            else
            {
                // The command must have at least three comma-separated parts, or indexing throws
                // IndexOutOfRangeException. Parts after the third are ignored.
                string _obj = _cmdUnit.Split(',')[0];
                int iOffset = int.Parse(_cmdUnit.Split(',')[1]);
                int iNum = int.Parse(_cmdUnit.Split(',')[2]);
                // Converts "obj,offset,num" to a Modbus coil or register command; offset 12 in a
                // map "(10-20)->(177-187)" gives start 177+12-10 = 179. Only the start is tested
                // against the range; num is passed through.
                string[] maps = GetObjMaps(_obj);
                foreach (string map in maps)
                {
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[A-Za-z0-9]+");
                    System.Text.RegularExpressions.MatchCollection mc = reg.Matches(map);
                    int iMapMin = Convert.ToInt32(mc[0].Value);
                    int iMapMax = Convert.ToInt32(mc[1].Value);
                    int iMapStart = Convert.ToInt32(mc[2].Value);
                    int iMapEnd = Convert.ToInt32(mc[3].Value);
                    // The first map whose view range holds the offset is used, so overlapping maps
                    // resolve in file order.
                    if (iOffset >= iMapMin && iOffset <= iMapMax)
                    {
                        // The object part becomes "_0x" or "_4x", so a Words object at offset 12
                        // and count 5 gives "_4x,179,5" with the map in the comment above.
                        return GetModbusObj(_obj) + "," + (iMapStart + iOffset - iMapMin).ToString() + "," + iNum.ToString();
                    }
                }
                // Reached when no map entry holds the offset. The message joins the name and
                // offset with no separator.
                throw new Exception("Illegal cmd:Don't have " + _obj + iOffset.ToString());
            }
           
        }
        /// <summary>
        /// 当前协议的命令格式转化为系统指定数据
        /// </summary>
        /// <param name="_cmdUnit"></param>
        /// <returns></returns>
        public string RealCmdToViewCmd(string _cmdUnit)
        {
            // The reverse conversion runs only for ModbusEx files; other bus types get the text
            // back unchanged.
            if (GetValue("Info/BusType") != "ModbusEx")//非modbus格式
            {
                return _cmdUnit;
            }
            else
            {
                // The object part must be the underscore constant, such as "_4x", not its shown
                // form "4x".
                string _obj = _cmdUnit.Split(',')[0];
                int iOffset = int.Parse(_cmdUnit.Split(',')[1]);
                int iNum = int.Parse(_cmdUnit.Split(',')[2]);
                List<string> lObj;
                // Only coil and holding register names come back to view form; other Modbus areas
                // throw.
                switch (_obj)
                {
                    // Coil commands are searched across every Bits object, and register commands
                    // across every Words object.
                    case modbusCoilName:lObj=GetBits();break;
                    case modbusRegName: lObj = GetWords(); break;
                    default:throw new Exception("Illegal cmd:Don't have " + _obj);
                }

                // Each object's Map is converted through GetObjMaps, so an object in the list
                // without a Map node throws and stops the search.
                foreach (string objTemp in lObj)
                {
                    string[] maps = GetObjMaps(objTemp);
                    foreach (string map in maps)
                    {
                        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[A-Za-z0-9]+");
                        System.Text.RegularExpressions.MatchCollection mc = reg.Matches(map);
                        int iMapMin = Convert.ToInt32(mc[0].Value);
                        int iMapMax = Convert.ToInt32(mc[1].Value);
                        int iMapStart = Convert.ToInt32(mc[2].Value);
                        int iMapEnd = Convert.ToInt32(mc[3].Value);
                        // Reverse of the view-to-real mapping: register 179 in
                        // "(10-20)->(177-187)" gives view offset 10+179-177 = 12. The first
                        // matching object in list order wins.
                        if (iOffset >= iMapStart && iOffset <= iMapEnd)
                        {
                            // The result names the view object as stored, so "_4x,179,5" can
                            // become "D,12,5" when an object named D maps 10-20 to 177-187.
                            return objTemp + "," + (iMapMin + (iOffset - iMapStart)).ToString() + "," + iNum.ToString();
                        }
                    }
                }
                throw new Exception("Illegal cmd:Don't have matching obj to " + _obj + iOffset.ToString());
            }

        }
        /// <summary>
        /// Only Bits and Words objects have maps; for other names the type stays null and the node
        /// lookup fails.
        /// </summary>
        string[] GetObjMaps(string  obj)
        {
            ///返回格式：177x,10-20,177-187
            string _objType = null;
            if (GetBits().Contains(obj))
            {
                _objType = "Bits";
            }
            if (GetWords().Contains(obj))
            {
                _objType = "Words";
            }
            try
            {

            }
            catch
            {

            }
            // When a name is in both Bits and Words, the second test overwrites the first, so
            // Words is used.
            XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objType + "/" + obj);

            int iViewPower, iHardPower;
            try
            {
                // Both bases come from the object element itself, and each defaults to decimal
                // when absent or unparsable.
                iViewPower = int.Parse(xnObj.Attributes["ViewPower"].Value);
            }
            catch
            {
                iViewPower =  10;
            }
            try
            {
                iHardPower = int.Parse(xnObj.Attributes["HardPower"].Value);
            }
            catch
            {
                iHardPower=10;
            }
            XmlElement xnMap = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objType + "/" + obj + "/Map");
            // Entries are separated by commas, and each must yield four letter-or-digit tokens, or
            // indexing throws.
            string[] maps = xnMap.InnerText.Split(',');
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[A-Za-z0-9]+");
            for (int i = 0; i < maps.Length; i++)
            {
                System.Text.RegularExpressions.MatchCollection mc = reg.Matches(maps[i]);
                // View bounds are parsed in base ViewPower and device bounds in base HardPower,
                // both rewritten as decimal "(min-max)->(start-end)".
                maps[i] = "(" + Convert.ToInt32(mc[0].Value, iViewPower).ToString() + "-" + Convert.ToInt32(mc[1].Value, iViewPower) + ")->(" + Convert.ToInt32(mc[2].Value, iHardPower).ToString() + "-" + Convert.ToInt32(mc[3].Value, iHardPower) + ")";
            }
             // The returned strings are always decimal, so callers parse them with Convert.ToInt32
             // and no base.
             return maps;

        }
        /// <summary>
        /// Underscore names are the element names used in the document for Modbus areas;
        /// GetObjShowStr and GetObjRealStr convert to and from shown names.
        /// </summary>
        const string modbusCoilName = "_0x";
        /// <summary>
        /// These values also appear as element names inside the Bits and Words groups of a ModbusEx
        /// file.
        /// </summary>
        const string modbusRegName = "_4x";
        /// <summary>
        /// Bits is tested first, so a name that appears in both lists maps to the coil area.
        /// </summary>
        string GetModbusObj(string _obj)
        {
            if (GetBits().Contains(_obj))
            {
                return modbusCoilName;
            }
            else if (GetWords().Contains(_obj))
            {
                return modbusRegName;
            }
            throw new Exception("Illegal cmd:Don't have " + _obj);
        }
        /// <summary>
        /// 目标位读写属性
        /// </summary>
        /// <param name="_dataFormat">位号数据类型，bit byte word 32bit</param>
        /// <param name="_obj">数据对象</param>
        /// <returns></returns>
        public bool IfReadOnly(string _dataFormat, string _obj)
        {
            // Unlike the BusBase version, the name is used as stored, so a caller must pass "_4x"
            // rather than "4x".
            List<string> lDataFormat;
            switch (_dataFormat)
            {

                case "Bit": lDataFormat = GetBits(); break;
                case "Byte": lDataFormat = GetBytes(); break;
                case "Word": lDataFormat = GetWords(); break;
                case "DWord": lDataFormat = GetDWords(); break;
                default: return false;
            }

            if (lDataFormat.Contains(_obj))
            {
                try
                {
                    // A missing power attribute or missing node throws inside the try and ends as
                    // false.
                    if (xmlBus.SelectSingleNode("Info/"+_dataFormat+"s/"+_obj).Attributes["power"].Value == "readOnly")
                    {
                        return true;
                    }
                }
                catch
                { }
                
            }
            return false;
        }


        /// <summary>
        /// The object's objectNumScale wins over the group's, following the same fallback chain as
        /// the other attribute lookups.
        /// </summary>
        public int GetObjectNumScale(string _objName, string _objType)
        {
            string objectType = _objType + "s"; ;

            if (objectType == null)
            {
                return 1;
            }
            else
            {
                // Scale defaults to 1 when neither object nor group sets objectNumScale.
                int iReturn = 1;
                XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/"+objectType+"/" + _objName);
                try
                {
                    iReturn = int.Parse(xnObj.Attributes["objectNumScale"].Value);
                }
                catch
                {
                    xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + objectType);
                    try
                    {
                        iReturn = int.Parse(xnObj.Attributes["objectNumScale"].Value);
                    }
                    catch
                    {
               
                    }
                }
                return iReturn;
              
            }
        }
        //////////////////数据对象显示类//////////////////
        public string GetObjectShowPower(string _objName, string _objType)
        {
            // ShowPower is read from the object only, with no group fallback, and defaults to
            // "10".
            string sReturn = "10";
            // The group name is built the same way as in the other attribute lookups.
            string sObjType = _objType + "s";
            if (sObjType == null)
            {
                return sReturn;
            }
            else
            {
                XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + sObjType + "/" + _objName);
                try
                {
                    // The value is returned as text without parsing, so any string written in the
                    // file is passed on.
                    sReturn = xnObj.Attributes["ShowPower"].Value;
                }
                catch
                {
               
                } 
                return sReturn;
               
            }
        }

        /// <summary>
        /// Only the four underscore Modbus names change; for example "_3x" gives "3x", and anything
        /// else comes back unchanged.
        /// </summary>
        public static string GetObjShowStr(string _realStr)
        {
            switch (_realStr)
            {
                case "_0x": return "0x";
                case "_1x": return "1x";
                case "_3x": return "3x";
                case "_4x": return "4x";
                default: break;
            }
            return _realStr;   
        }
        /// <summary>
        /// Inverse of GetObjShowStr, so "4x" gives "_4x" and round-trips back to "4x".
        /// </summary>
        public static string GetObjRealStr(string _showStr)
        {
            switch (_showStr)
            {
                case "0x": return "_0x";
                case "1x": return "_1x";
                case "3x": return "_3x";
                case "4x": return "_4x";
                default: break;
            }
            return _showStr;
        }
        /// <summary>
        /// The pattern is anchored at both ends, so "zz1F" does not pass.
        /// </summary>
        public static bool IsHexadecimal(string str)
        {
            // The "+" needs at least one character, so an empty string returns false.
            return Regex.IsMatch(str, @"^[0-9A-Fa-f]+$");
        }
        public static bool IsOctal(string str)
        {
            // "8" and "19" fail, since only the digits 0 to 7 are allowed.
            return Regex.IsMatch(str, @"^[0-7]+$");
        }
        public static bool IsBinary(string str)
        {
            // Only the characters 0 and 1 pass; "102" fails.
            return Regex.IsMatch(str, @"^[0-1]+$");
        }
        public static bool IsDecimal(string str)
        {
            // Only unsigned digit strings pass, so "-5" and "1.5" return false.
            return Regex.IsMatch(str, @"^[0-9]+$");
        }
    }

}
