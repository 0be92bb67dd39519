/*
 * Marks a device-reader message as a halt. The constructor sets the reader type to ReaderHalt, and
 * the overrides supply the class tag and XML type enum. The body XML is left entirely to the base
 * class.
 */
using System.Xml.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRootAttribute(ElementName = "DEVICEREADERHALT")]
    public class DeviceReaderHalt : DeviceReaderBase
    {
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                return base.XMLStringInternal;
            }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "DeviceReaderHalt"; }
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.DeviceReaderHalt; }
        }
        public DeviceReaderHalt()
        {
            DeviceReaderTypeE = DeviceReaderTypeEnum.ReaderHalt;
        }
    }

}
