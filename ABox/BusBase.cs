/*
 * Answers questions about a bus from an XML description rooted at Info: which data formats it has,
 * which objects each format holds, whether an object is read-only, its value step, and whether a
 * command's address range fits the object's Map. Each query reads the shared document again on
 * every call, so nothing is cached. Objects are shown without a leading underscore, so lookups
 * that go back to the document first turn the shown name into the stored element name through
 * GetRealObjName. The list properties are virtual and the helpers call them, so a subclass that
 * replaces a list changes what every lookup accepts.
 */
using IMdls;
using MultiLanguage;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ABox
{
   public class BusBase:IBus
    {
       /// <summary>
       /// Shared by all queries; every path starts at Info, so the root element must be named Info.
       /// </summary>
       protected XmlDocument xmlBus;
        /// <summary>
        /// Requires an Info/BusName element; without one InnerText is read from null and
        /// construction throws a NullReferenceException.
        /// </summary>
        protected BusBase(XmlDocument _xmlBus) 
        {
            xmlBus = _xmlBus;
            RealProtocol = _xmlBus.SelectSingleNode("Info/BusName").InnerText;
        }
       public virtual string RealProtocol { get; set; }
        /// <summary>
        /// Keeps, in document order, the Info children named Bits, Bytes, Words or DWords and drops
        /// the trailing s, so Words becomes Word; other children such as BusName are ignored.
        /// </summary>
        List<string> GetFormats()
        {
            List<string> lReturn = new List<string>();
            XmlElement xnInfo = (XmlElement)xmlBus.SelectSingleNode("Info");
            foreach (XmlNode xnTemp in xnInfo.ChildNodes)
            {
                switch (xnTemp.Name)
                {
                    case "Bits":
                    case "Bytes":
                    case "Words":
                    case "DWords": lReturn.Add(xnTemp.Name.Substring(0, xnTemp.Name.Length - 1)); break;
                    default: break;
                }
            }
            return lReturn;
        }

        public virtual List<string> Formats => GetFormats();
        /// <summary>
        /// Lists element names under Info/_objType with one leading underscore removed, so _1x is
        /// shown as 1x; any failure, such as a missing group node, gives an empty list.
        /// </summary>
        List<string> GetObjs(string _objType)
        {
            try
            { 
                List<string> lReturn = new List<string>();
                XmlElement xnInfo = (XmlElement)xmlBus.SelectSingleNode("Info/"+_objType);
                foreach (XmlNode xnTemp in xnInfo.ChildNodes)
                {
                    if (xnTemp.Name[0] == '_')
                    {
                        lReturn.Add(xnTemp.Name.Substring(1));
                    }
                    else
                    {
                        lReturn.Add(xnTemp.Name);
                    }
                }
                return lReturn;
            }
            catch
            {
                return new List<string>();
            }
        }
        public virtual List<string> Bits => GetObjs("Bits");
        public virtual List<string> Bytes => GetObjs("Bytes");

        public virtual List<string> Words => GetObjs("Words");

        public virtual List<string> DWords => GetObjs("DWords");

        /// <summary>
        /// The singular format is made plural, so Word reads Info/Words; a missing node or
        /// attribute, or a value float.Parse rejects, leaves the default of 1.
        /// </summary>
        public virtual float FormatIncrement(string _dataFormat)
        {
            XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + _dataFormat + "s");
            float incrementReturn = 1;
            try
            {
                incrementReturn = float.Parse(xnObj.Attributes["increment"].Value);
            }
            catch
            {

            }
            return incrementReturn;
        }

        /// <summary>
        /// True only when the object is in the list for this singular format and its stored element
        /// has power equal to readOnly; an unknown format, an unlisted object, or a missing element
        /// or attribute gives false.
        /// </summary>
        public virtual bool IfReadOnly(string _dataFormat, string _obj)
        {
            List<string> lDataFormat;
            switch(_dataFormat)
            {

                case "Bit": lDataFormat = Bits; break;
                case "Byte": lDataFormat = Bytes; break;
                case "Word": lDataFormat = Words; break;
                case "DWord": lDataFormat = DWords; break;
                default: return false;
            }
          
            if (lDataFormat.Contains(_obj))
            {
                string _objReal = GetRealObjName(_obj);
                try
                {
                    if (xmlBus.SelectSingleNode("Info/" + _dataFormat + "s/" + _objReal).Attributes["power"].Value == "readOnly")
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
        /// Identity mappings between shown and real command text, which subclasses may override.
        /// </summary>
        public virtual string ViewCmdToRealCmd(string _cmdUnit)
        {
            return _cmdUnit;
        }

        public virtual string RealCmdToViewCmd(string _cmdUnit)
        {
            return _cmdUnit;
        }

        /// <summary>
        /// Silently accepts the command when the object has no Map node; otherwise the range offset
        /// to offset+num-1 must fall inside one mapped range or it throws.
        /// </summary>
        public virtual void CheckViewCmd(string _obj, string _offset, string _num)
        {
           string _objReal = GetRealObjName(_obj);
            string[] sMaps;
            try
            {
                // The group node is the plural type, and the element has the real name stored in
                // the document, as in IfReadOnly.
                sMaps = xmlBus.SelectSingleNode("Info/" + GetObjType(_obj) + "s/" + _objReal + "/Map").InnerText.Split(',');
            }
            catch
            {
                // Also reached when GetObjType does not know the object, so unknown objects pass
                // unchecked.
                return;
            }
            int iViewPower, iHardPower;
            int iOffset = int.Parse(_offset);
            // The last address used is offset+num-1, so offset 0 and num 10 must fit a range
            // covering 0 to 9.
            int iLastOffset = int.Parse(_offset) + int.Parse(_num) - 1;
            try
            {
                // ViewPower is the number base of the Map bounds, defaulting to 10 when absent or
                // not an integer; HardPower is read the same way.
                iViewPower = int.Parse(xmlBus.SelectSingleNode("Info/" + GetObjType(_obj) + "s/" + _objReal).Attributes["ViewPower"].Value);
            }
            catch
            {
                iViewPower = 10;
            }
            try
            {
                iHardPower = int.Parse(xmlBus.SelectSingleNode("Info/" + GetObjType(_obj) + "s/" + _objReal).Attributes["HardPower"].Value);
            }
            catch
            {
                iHardPower = 10;
            }
            // Runs of letters and digits are tokens, so a separator such as a dash splits a range
            // into its two bounds.
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"[A-Za-z0-9]+");
            for (int i = 0; i < sMaps.Length; i++)
            {
                System.Text.RegularExpressions.MatchCollection mc = reg.Matches(sMaps[i]);
                // Each range is rewritten in decimal as (min-max) and parsed again; for example
                // 0-FF with ViewPower 16 becomes (0-255), so offset 250 with num 10 ends at 259
                // and fails this range. An entry with fewer than two tokens throws here.
                sMaps[i] = "(" + Convert.ToInt32(mc[0].Value, iViewPower).ToString() + "-" + Convert.ToInt32(mc[1].Value, iViewPower) + ")";
                mc = reg.Matches(sMaps[i]);
                int iMapMin = Convert.ToInt32(mc[0].Value);
                int iMapMax = Convert.ToInt32(mc[1].Value);
                // Both ends must lie in one range; a command spanning two adjacent ranges is
                // rejected.
                if (iOffset >= iMapMin && iOffset <= iMapMax && iLastOffset >= iMapMin && iLastOffset <= iMapMax)
                {
                    return;
                }
            }
            throw new Exception(Language.GetString("指令异常：指令越界。", "Num error: over limit."));
           
        }
        /// <summary>
        /// An exact element name under any of the four groups is returned as is; otherwise, if a
        /// list holds the name, the stored element carries the underscore GetObjs stripped, so 1x
        /// becomes _1x. Missing groups are skipped.
        /// </summary>
        string GetRealObjName(string _obj)
        {
            XmlElement xnObj;
            try
            {
                xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/Bits");
                foreach (XmlNode xnTempNode in xnObj.ChildNodes)
                {
                    if (xnTempNode.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {

            }
            try
            {
                xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/Bytes");
                foreach (XmlNode xnTempNode in xnObj.ChildNodes)
                {
                    if (xnTempNode.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {

            }
            try
            {
                xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/Words");
                foreach (XmlNode xnTempNode in xnObj.ChildNodes)
                {
                    if (xnTempNode.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {

            }
            try
            {
                xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/DWords");
                foreach (XmlNode xnTempNode in xnObj.ChildNodes)
                {
                    if (xnTempNode.Name == _obj)
                    {
                        return _obj;
                    }
                }
            }
            catch
            {

            }
            if (Bits.Contains(_obj) || Bytes.Contains(_obj) || Words.Contains(_obj) || DWords.Contains(_obj))
            {
                return '_' + _obj;
            }
            else return _obj;



        }
        /// <summary>
        /// Checks the lists in this order, so a name in several lists gets the first type; the
        /// singular result has s appended by callers to reach the group node.
        /// </summary>
        string GetObjType(string _showObj)
        {
            if (Bits.Contains(_showObj))
            {
                return "Bit";
            }
            else if (Bytes.Contains(_showObj))
            {
                return "Byte";
            }
            else if (Words.Contains(_showObj))
            {
                return "Word";
            }
            else if (DWords.Contains(_showObj))
            {
                return "DWord";
            }
            else
            {
                throw new Exception(Language.GetString("未知数据对象","Unknow data obj"));
            }
        }
        /// <summary>
        /// Takes the plural group name as stored, such as Words, and the real element name; a
        /// missing Map node throws on InnerText.
        /// </summary>
        string[] GetObjMaps(string _obj,string _objType)
        {
            XmlElement xnObj = (XmlElement)xmlBus.SelectSingleNode("Info/" + _objType + "/" + _obj+"/Map");
            return xnObj.InnerText.Split(',');
        }

    }
}
