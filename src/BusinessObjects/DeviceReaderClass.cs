/*
 * Defines reader-device command messages that share a reader GUID and a reader-type code.
 * DeviceReaderBase upper-cases the GUID, checks its format, and emits both values in
 * XMLStringInternal. Each subclass fixes its reader type in its constructor and reports its own
 * class tag and BelrimexXMLType. DeviceReaderReset adds no data, while DeviceReaderComKey appends
 * an encryption key element after the base elements.
 */
#region Usings
using System;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

#endregion


namespace BelriMex.BusinessObjects
{
    #region DeviceReaderBase

    public class DeviceReaderBase : BelriMexXMLBase
    {
        /// <summary>
        /// Stored upper-cased as set; the getter also trims, and the XML is built from the getter,
        /// so padding does not reach the output.
        /// </summary>
        private string _readerGUID = "";


        [XmlElement("READERGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ReaderGUID
        {
            get { return _readerGUID.Trim().ToUpper(); }
            set { _readerGUID = value.ToUpper(); }
        }


        /// <summary>
        /// True only for a non-empty value that Guid parses and whose default ToString form, 32 hex
        /// digits in 8-4-4-4-12 groups with hyphens, matches it ignoring case. A braced form or 32
        /// digits without hyphens parse but fail the comparison; text Guid cannot parse throws and
        /// ends in the catch as false.
        /// </summary>
        [XmlIgnore]
        public bool ReaderGUIDOK
        {
            get
            {
                bool retVal = true;

                try
                {
                    if (ReaderGUID.Length > 0)
                    {
                        Guid newGuid = new Guid(ReaderGUID);
                        string newGuidStr = newGuid.ToString();
                        if (newGuidStr.ToUpper() != ReaderGUID.ToUpper())
                        {
                            retVal = false;
                        }
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                catch
                {
                    retVal = false;
                }

                return retVal;
            }
        }


        /// <summary>
        /// Holds the enum's default until the constructor sets ReaderBase; subclass constructors
        /// then overwrite it.
        /// </summary>
        private DeviceReaderTypeEnum _readerDeviceType;


        [XmlElement("DEVICEREADERTYPE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int DeviceReaderType
        {
            get { return (int)_readerDeviceType; }
            set
            {
                // Numbers that are not defined members of DeviceReaderTypeEnum are ignored, so a
                // deserialized unknown code keeps the type the constructor set.
                if (Enum.IsDefined(typeof(DeviceReaderTypeEnum), value))
                {
                    _readerDeviceType = BelriMex.Utility.General.NumToEnum<DeviceReaderTypeEnum>(value);
                }
            }
        }
        
        
        /// <summary>
        /// Typed access to the same field; subclass constructors use it to fix their reader type.
        /// </summary>
        [XmlIgnore]
        public DeviceReaderTypeEnum DeviceReaderTypeE
        {
            get { return _readerDeviceType; }
            set { _readerDeviceType = value; }
        }


        [XmlIgnore]
        public override string XMLStringInternal
        {
            // The order is fixed, ReaderGUID then DeviceReaderType, and subclasses append their
            // elements after these.
            get { return ReaderGUIDXML + DeviceReaderTypeXML; }
        }


        private string ReaderGUIDXML
        {
            get
            {
                // An empty GUID is written as a self-closing element instead of an empty pair.
                if (ReaderGUID == "")
                {
                    return "<ReaderGUID />";
                }
                else
                {
                    return "<ReaderGUID>" + ReaderGUID + "</ReaderGUID>";
                }
            }
        }

        private string DeviceReaderTypeXML
        {
            get
            {
                int readerType = (int)_readerDeviceType;
                return "<DeviceReaderType>" + readerType.ToString() + "</DeviceReaderType>";
            }
        }


        public DeviceReaderBase():base()
        {
            _readerDeviceType = DeviceReaderTypeEnum.ReaderBase;
        }


    }

    #endregion



    #region DeviceReaderReset

    [XmlRootAttribute("DEVICEREADERRESET", Namespace = "", IsNullable = false)]
    public class DeviceReaderReset : DeviceReaderBase
    {
        #region Overrides
        [XmlIgnore]
        public override String XMLStringInternal
        {
            get
            {
                // A reset carries nothing beyond the GUID and reader type, so the base elements
                // are returned unchanged.
                return base.XMLStringInternal;
            }
        }

        [XmlIgnore]
        public override String XMLClassTag
        {
            get
            {
                return "DeviceReaderReset";
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.DeviceReaderReset; }
        }

        #endregion


        #region Constructors

        
        public DeviceReaderReset():base()
        {
            // need to set the type to be a devicereader reset type
            this.DeviceReaderTypeE = DeviceReaderTypeEnum.ReaderReset;
        }


        #endregion

    }
    #endregion


    #region DeviceReaderComKey

    [XmlRootAttribute("DEVICEREADERCOMKEY", Namespace = "", IsNullable = false)]
    public class DeviceReaderComKey : DeviceReaderBase
    {
        /// <summary>
        /// Stored untrimmed; the getter trims, so a whitespace-only key reads as empty and is
        /// written as &lt;EncryptionKey /&gt;.
        /// </summary>
        private string _encryptionKey = "";

        [XmlElement("ENCRYPTIONKEY", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string EncryptionKey
        {
            get { return _encryptionKey.Trim(); }
            set { _encryptionKey = value; }
        }





        #region Overrides
        [XmlIgnore]
        public override String XMLStringInternal
        {
            get
            {
                // The key element follows the base GUID and type elements.
                return base.XMLStringInternal + EncryptionKeyXML;
            }
        }

        [XmlIgnore]
        public override String XMLClassTag
        {
            get
            {
                return "DeviceReaderComKey";
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.DeviceReaderComKey; }
        }
        #endregion


        #region Constructors


        public DeviceReaderComKey()
            : base()
        {
            // need to set the type to be a devicereader ComKey type
            this.DeviceReaderTypeE= DeviceReaderTypeEnum.ReaderSetComKey;
        }


        #endregion

        private string EncryptionKeyXML
        {
            get
            {
                if (EncryptionKey == "")
                {
                    return "<EncryptionKey />";
                }
                else
                {
                    return "<EncryptionKey>" + EncryptionKey + "</EncryptionKey>";
                }
            }
        }


    }

    #endregion
}
