/*
 * Models one central log entry: a type, a category, a description, a source and a log entry kind
 * stored on top of EventInfoRowBase. Every constructor sets EventInfoType to CentralLog and stamps
 * EventDateTime, using the current UTC time unless the caller passes a time. Type, category and
 * entry kind can be set directly through the Enum2 properties, or through the integer properties
 * that XmlSerializer and the data contract use; the integer setters only store numbers defined in
 * the Enum2 types. XMLStringInternal appends hand-built elements to the base class string, and
 * GetCentralLog hands out a copy of the entry rather than this instance.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    //*****************************************************************************************
    //IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT
    //When modifiying the DataContract or any of the DataMembers, make sure to update 
    //the KnownType list in the ServiceReference if needed
    //*****************************************************************************************
    [DataContractAttribute()]
    [XmlRoot("CENTRALLOG")]
    public class CentralLog : EventInfoRowBase, ICentralLog, IClassXML
    {
        
        public CentralLog()
            : base(){

            EventInfoType = EventInfoTypeEnum.CentralLog;
            // When no time is supplied, the entry is stamped with the moment of construction, in
            // UTC.
            EventDateTime = DateTime.UtcNow;
        }

        public CentralLog(CentralLogCategoryEnum2 category, CentralLogTypeEnum2 type, 
                            string description, string source)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CentralLog;
            EventDateTime = DateTime.UtcNow;

            // Description and source are trimmed here, so neither may be null; calling Trim on
            // null throws NullReferenceException.
            _description = description.Trim();
            _clType = type;
            _clCategory = category;
            _source = source.Trim();

        }

        /// <summary>
        /// Overload for the older enum types: the values are cast to int and routed through TypeINT
        /// and CategoryINT. A number that is not defined in the matching Enum2 type is dropped, and
        /// that field stays Unknown.
        /// </summary>
        public CentralLog(CentralLogCategoryEnum category, CentralLogTypeEnum type, 
                            string description, string source)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CentralLog;
            EventDateTime = DateTime.UtcNow;

            _description = description.Trim();

            // Example: if (int)type is not a member of CentralLogTypeEnum2, the setter ignores it
            // and Type remains CentralLogTypeEnum2.Unknown.
            TypeINT = (int)type;
            CategoryINT = (int)category;
            _source = source.Trim();

        }

        public CentralLog(CentralLogCategoryEnum2 category, CentralLogTypeEnum2 type,
                            string description, string source, DateTime EventTimeUTC)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CentralLog;
            // The supplied time is stored exactly as given; no conversion to UTC is done here.
            EventDateTime = EventTimeUTC;
            _description = description.Trim();
            _clType = type;
            _clCategory = category;
            _source = source.Trim();

        }

        public CentralLog(CentralLogCategoryEnum category, CentralLogTypeEnum type,
                                    string description, string source, DateTime EventTimeUTC)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CentralLog;
            EventDateTime = EventTimeUTC;

            _description = description.Trim();

            TypeINT = (int)type;
            CategoryINT = (int)category;
            _source = source.Trim();

        }

        public CentralLog(CentralLogCategoryEnum2 category, CentralLogTypeEnum2 type,
                    string description, string source, DateTime EventTimeUTC, HVRLogEntryEnum2 entryType)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CentralLog;
            EventDateTime = EventTimeUTC;
            _description = description.Trim();
            _clType = type;
            _clCategory = category;
            _source = source.Trim();
            // The Enum2 entry kind is stored directly, without the IsDefined check that
            // HVRLogEntryINT applies.
            _logEntry = entryType;

        }

        public CentralLog(CentralLogCategoryEnum category, CentralLogTypeEnum type,
                string description, string source, DateTime EventTimeUTC, HVRLogEntryEnum entryType)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CentralLog;
            EventDateTime = EventTimeUTC;

            _description = description.Trim();

            TypeINT = (int)type;
            CategoryINT = (int)category;
            _source = source.Trim();

            // The older entry kind also goes through the int setter, so an undefined number leaves
            // HVRLogEntry at Unknown.
            HVRLogEntryINT = (int)entryType;
        }

        /// <summary>
        /// Copy constructor used by GetCentralLog. It reads through the properties, so description
        /// and source arrive already trimmed. From the base part of cl, only EventDateTime is
        /// taken.
        /// </summary>
        public CentralLog(CentralLog cl)
            : base()
        {

            EventInfoType = EventInfoTypeEnum.CentralLog;
            EventDateTime = cl.EventDateTime;

            _description = cl.Description;
            _clType = cl.Type;
            _clCategory = cl.Category;
            _source = cl.Source;
            _logEntry = cl.HVRLogEntry;

        }
        

        /// <summary>
        /// With these defaults AllValuesSet reports false until type, description, source and entry
        /// kind have all been given real values.
        /// </summary>
        private CentralLogTypeEnum2 _clType = CentralLogTypeEnum2.Unknown;
        private CentralLogCategoryEnum2 _clCategory = CentralLogCategoryEnum2.Unknown;
        private string _description = "";
        private string _source = "";
        private HVRLogEntryEnum2 _logEntry = HVRLogEntryEnum2.Unknown;


        /// <summary>
        /// Serialized as CATEGORY. The getter casts the current enum; the setter silently ignores a
        /// number not defined in CentralLogCategoryEnum2, so the previous category (Unknown by
        /// default) is kept.
        /// </summary>
        [DataMemberAttribute()]
        [XmlElement("CATEGORY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CategoryINT 
        { 
            get {
                return (int)_clCategory;
            }
            set {
                if (Enum.IsDefined(typeof(CentralLogCategoryEnum2), value))
                {
                    _clCategory = Utility.General.NumToEnum<CentralLogCategoryEnum2>(value);
                }
                
            }
        }

        /// <summary>
        /// Serialized as TYPE, with the same rule as CategoryINT: only numbers defined in
        /// CentralLogTypeEnum2 change the stored type.
        /// </summary>
        [XmlElement("TYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMemberAttribute()]
        public int TypeINT 
        {
            get {
                return (int)_clType;
                
            }
            set {
                if (Enum.IsDefined(typeof(CentralLogTypeEnum2), value))
                {
                    _clType = Utility.General.NumToEnum<CentralLogTypeEnum2>(value);
                }
            }
        }

        /// <summary>
        /// Every assignment is trimmed, so "  door open " is stored as "door open"; assigning null
        /// throws.
        /// </summary>
        [DataMemberAttribute()]
        [XmlElement("DESCRIPTION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Description
        {
            set
            {
                _description = value.Trim();
            }
            get
            {
                return _description;
            }
        }

        [DataMemberAttribute()]
        [XmlElement("SOURCE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Source
        {
            set
            {
                _source = value.Trim();
            }
            get
            {
                return _source;
            }
        }

        /// <summary>
        /// Serialized as HVRLOGENTRYINT; numbers not defined in HVRLogEntryEnum2 are ignored.
        /// </summary>
        [XmlElement("HVRLOGENTRYINT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMemberAttribute()]
        public int HVRLogEntryINT
        {
            get
            {
                return (int)_logEntry;
            }
            set
            {
                if (Enum.IsDefined(typeof(HVRLogEntryEnum2), value))
                {
                    _logEntry = Utility.General.NumToEnum<HVRLogEntryEnum2>(value);
                }
            }
        }


        /// <summary>
        /// Category is not checked. An entry with Unknown category but a known type, non-empty
        /// description and source, and a known entry kind still returns true.
        /// </summary>
        [XmlIgnore()]
        public bool AllValuesSet
        {
            get
            {
                if (_clType == CentralLogTypeEnum2.Unknown) return false;
                if (Description == "") return false;
                if (Source == "") return false;
                if (HVRLogEntry == HVRLogEntryEnum2.Unknown) return false;

                return true;

            }
        }

        /// <summary>
        /// The typed properties assign straight to the fields with no validation and are hidden
        /// from XmlSerializer; the INT properties carry these values in XML.
        /// </summary>
        [XmlIgnore()]
        public CentralLogTypeEnum2 Type
        {
            get { return _clType; }
            set { _clType = value; }
        }

        [XmlIgnore()]
        public CentralLogCategoryEnum2 Category
        {
            get { return _clCategory; }
            set { _clCategory = value; }
        }

        [XmlIgnore()]
        public HVRLogEntryEnum2 HVRLogEntry
        {
            get { return _logEntry; }
            set { _logEntry = value; }
        }

        /// <summary>
        /// Returns a copy, so changes made to the returned entry do not reach this one.
        /// </summary>
        public override ICentralLog[] GetCentralLog()
        {
            // The array is really a CentralLog[] viewed as ICentralLog[], so storing any other
            // ICentralLog implementation in it would throw ArrayTypeMismatchException.
            ICentralLog[] rarray = new CentralLog[1];
            rarray[0] = new CentralLog(this);

            return rarray;
        }

        #region XML Stuff

        /// <summary>
        /// These hand-built elements use mixed-case names (Type, Category and so on), not the
        /// upper-case names XmlSerializer writes from the XmlElement attributes.
        /// </summary>
        private string TypeXML
        {
            get
            {
                return "<Type>" + TypeINT.ToString() + "</Type>";
            }
        }

        private string CategoryXML
        {
            get
            {
                return "<Category>" + CategoryINT.ToString() + "</Category>";
            }
        }

        private string DescriptionXML
        {
            get
            {
                // Only the two free-text values go through XMLHelper.XMLFriendlyString; the
                // numeric values are written with ToString.
                return "<Description>" + XMLHelper.XMLFriendlyString(Description) + "</Description>";
            }
        }

        private string SourceXML
        {
            get
            {
                return "<Source>" + XMLHelper.XMLFriendlyString(Source) + "</Source>";
            }
        }

        private string HVRLogEntryINTXML
        {
            get
            {
                return "<HVRLogEntryINT>" + HVRLogEntryINT.ToString() + "</HVRLogEntryINT>";
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "CentralLog";
            }
        }

        /// <summary>
        /// Element order is base content, then Type, Category, Description, Source and
        /// HVRLogEntryINT.
        /// </summary>
        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                return base.XMLStringInternal +
                    TypeXML +
                    CategoryXML +
                    DescriptionXML +
                    SourceXML +
                    HVRLogEntryINTXML;
            }
        }

        #endregion
    }
}
