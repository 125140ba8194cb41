/*
 * Uses the base bus behaviour unchanged, reading everything from the XML.
 */
using IMdls;
using System.Xml;

namespace ABox
{
    public class CustomBus :BusBase
        {
        public CustomBus(XmlDocument _xmlBus):base( _xmlBus)
        {
        }
    }
}
