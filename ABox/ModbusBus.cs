/*
 * Modbus bus whose bit and word object lists are fixed, and whose command check replaces the base
 * Map check with count limits.
 */
using MultiLanguage;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ABox
{
    public class ModbusBus : BusBase
    {
        public ModbusBus(XmlDocument _xmlBus) : base(_xmlBus)
        {
        }
        /// <summary>
        /// The base helpers call these lists, so read-only and name lookups use them; Bytes and
        /// DWords still come from XML.
        /// </summary>
        public override List<string> Bits =>new List<string>() { "0x","1x"};

        public override List<string> Words => new List<string>() { "3x","4x"};

        public override void CheckViewCmd(string _obj, string _offset, string _num)
        {
            // Only 0x counts above 1900 and 4x counts above 120 are rejected; every other object
            // passes.
            if (_obj == "0x" && int.Parse(_num)>1900)
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写线圈的数量此处限制为1900个。", "Num error: Modbus coil obj num should be no more then 1900."));
            }
            if (_obj == "4x" && int.Parse(_num) >120 )
            {
                throw new Exception(Language.GetString("指令异常：单条Modbus指令，最对读写寄存器的数量此处限制为120个。", "Num error: Modbus reg obj num should be no more then 120."));
            }
        }
    }
       
    
}
