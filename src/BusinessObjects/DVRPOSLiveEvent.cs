/*
 * Describes a point-of-sale transaction event reported through a DVR. It carries terminal,
 * operator, authorizer, timestamp, transaction type, status, raw text and a list of POSParm
 * key/value rows. The properties have XmlSerializer and DataContract attributes for automatic
 * serialization, and every string setter trims its input. XMLStringInternal separately builds a
 * hand-written fragment: it starts from the base class output, appends each field in a fixed
 * order, escaping most of them, and then appends each POSParm row's own XMLString. Whichever
 * member first needs the POSParm list creates it.
 */
using BelriMex.Utility;
using System;
using System.Xml.Serialization;
using BelriMex.BusinessObjects;
using System.Collections;
using System.Collections.Generic;


namespace BelriMex.BusinessObjects
{
    [System.Runtime.Serialization.DataContractAttribute()]
    [XmlRoot("DVRPOSLIVEEVENT")]
    public class DVRPOSLiveEvent : DVREventInfoBase
    {
        /// <summary>
        /// Name and description start as non-empty text, so their empty-element forms appear only
        /// after they are set to empty or whitespace.
        /// </summary>
        string _eventDesc = "POS Live Event";
        string _eventName = "POS Live Event";
        string _terminal = "";
        string _operator = "";
        string _authorizer = "";
        string _timeStamp = "";
        string _transactionType = "";
        string _status = "";
        /// <summary>
        /// This field has no initializer and no constructor creates it, so it stays null until a
        /// member below creates it on first use.
        /// </summary>
        ArrayList _posParms;
        string _rawData = "";

        public DVRPOSLiveEvent()
            : base()
        {
            // Every constructor tags the event as DVRPOSLiveEvent, so code reading EventInfoType
            // can tell this type apart from other events.
            EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVRPOSLiveEvent;
        }

        /// <summary>
        /// Passes the DVR name, address list and credentials to the base class; the POS fields keep
        /// their defaults.
        /// </summary>
        public DVRPOSLiveEvent(string dvrname, List<string> dvrIP, string username, string password)
            : base(dvrname, dvrIP, username, password)
        {
            EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVRPOSLiveEvent;
        }

        /// <summary>
        /// Stores the GUID in its default Guid.ToString() form, which BelriMexUtil.GuidISOK
        /// accepts.
        /// </summary>
        public DVRPOSLiveEvent(System.Guid hvrguid)
        {
            EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVRPOSLiveEvent;
            HVRGuid = hvrguid.ToString();
        }

        [XmlElement("EVENTNAME",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EventName 
        {
            get { return _eventName; }
            // Trim throws a NullReferenceException on null, here and in every other string setter
            // of this class.
            set { _eventName = value.Trim(); }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("EVENTDESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string EventDescription
        {
            get { return _eventDesc; }
            set { _eventDesc = value.Trim(); }
        }

        [XmlElement("TERMINAL",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Terminal        
        {
            get { return _terminal; }
            set { _terminal = value.Trim(); }
        }
        [XmlElement("OPERATOR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Operator
        {
            get { return _operator; }
            set { _operator = value.Trim(); }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("AUTHORIZER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Authorizer
        {
            get { return _authorizer; }
            set { _authorizer = value.Trim(); }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("TIMESTAMP", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value.Trim(); }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("TRANSACTIONTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string TransactionType
        {
            get { return _transactionType; }
            set { _transactionType = value.Trim(); }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("STATUS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Status
        {
            get { return _status; }
            set { _status = value.Trim(); }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("POSPARM")]
        public POSParm[] POSParmData
        {
            get 
            {
                if (_posParms == null)
                {
                    _posParms = new ArrayList();
                }
                // Returns a copy array; changing it does not alter the stored list, but the
                // POSParm objects are shared.
                POSParm[] p = new POSParm[_posParms.Count];
                _posParms.CopyTo(p);
                return p; 
            }
            set 
            {
                // A null assignment is ignored and the current rows stay; otherwise the list is
                // cleared and refilled in array order.
                if (value == null)
                {
                    return;
                }
                if (_posParms == null)
                {
                    _posParms = new ArrayList();
                }
                _posParms.Clear();
                POSParm[] ps = value;
                foreach (POSParm p in ps)
                {
                    _posParms.Add(p);
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        [XmlElement("RAW",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string RawData
        {
            get { return _rawData; }
            set { _rawData = value.Trim(); }
        }

        public void AddPOSParm(POSParm p)
        {
            if (_posParms == null)
            {
                _posParms = new ArrayList();
            }
            // Stores a new POSParm constructed from p rather than p itself. No duplicate check is
            // made here; POSParmExists is the separate check.
            POSParm parm = new POSParm(p);
            _posParms.Add(parm);
        }

        public void AddPOSParm(Dictionary<string,string> posParmData)
        {
            // Unlike the other overload, this replaces the whole list and discards earlier rows. A
            // null dictionary throws in the loop after the old rows are already gone.
            _posParms = new ArrayList();
            foreach (KeyValuePair<string,string> data in posParmData)
            {
                POSParm p = new POSParm();
                p.ParmKey = data.Key;
                p.ParmValue = data.Value;
                _posParms.Add(p);
            }
        }

        public bool POSParmExists(POSParm p)
        {
            if (_posParms == null)
            {
                _posParms = new ArrayList();
            }
            // Scans linearly using POSParm.IsEqual. It returns false for an empty list and creates
            // the list as a side effect if it was null.
            foreach (POSParm parm in _posParms)
            {
                if (parm.IsEqual(p))
                {
                    return true;
                }
            }
            return false;
        }

        private string TerminalXML
        {
            get { return "<Terminal>" + XMLHelper.XMLFriendlyString(this.Terminal) + "</Terminal>"; }
        }

        private string OperatorXML
        {
            get { return "<Operator>" + XMLHelper.XMLFriendlyString(this.Operator) + "</Operator>"; }
        }

        private string AuthorizerXML
        {
            get { return "<Authorizer>" + XMLHelper.XMLFriendlyString(this.Authorizer) + "</Authorizer>"; }
        }
        private string TimeStampXML
        {
            // The timestamp is written as stored, without XMLFriendlyString, unlike the
            // neighbouring fields.
            get { return "<TimeStamp>" + this.TimeStamp + "</TimeStamp>"; }
        }
        private string TransactionTypeXML
        {
            get { return "<TransactionType>" + XMLHelper.XMLFriendlyString(this.TransactionType) + "</TransactionType>"; }
        }
        private string StatusXML
        {
            get { return "<Status>" + XMLHelper.XMLFriendlyString(this.Status) + "</Status>"; }
        }
        private string EventDescriptionXML 
        {
            get 
            {
                // The setter has already trimmed the value, so a description set to spaces also
                // produces the self-closing element.
                if (EventDescription == "")
                {
                    return "<EventDesc />";
                }
                return "<EventDesc>" + XMLHelper.XMLFriendlyString(EventDescription) + "</EventDesc>"; 
            } 
        }

        private string EventNameXML
        {
            get 
            {
                if (EventName == "")
                {
                    return "<EventName />";
                }
                return "<EventName>" + XMLHelper.XMLFriendlyString(EventName) + "</EventName>"; 
            }
        }

        private string RawDataXML
        {
            get
            {
                // An empty raw payload yields <Raw /> rather than an empty open and close pair.
                if (RawData == "")
                {
                    return "<Raw />";
                }
                return "<Raw>" + XMLHelper.XMLFriendlyString(RawData) + "</Raw>";
            }
        }

        [XmlIgnore()]
        public override bool HasCameras
        {
            // Reports no cameras for this event type, whatever the base data holds.
            get { return false; }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "DVRPOSLiveEvent"; }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Base fields come first, then name, description, terminal, operator, authorizer,
                // timestamp, transaction type, status and raw data, in that order.
                string xml = base.XMLStringInternal;
                xml += EventNameXML;
                xml += EventDescriptionXML;
                xml += TerminalXML;
                xml += OperatorXML;
                xml += AuthorizerXML;
                xml += TimeStampXML;
                xml += TransactionTypeXML;
                xml += StatusXML;
                xml += RawDataXML;
                if (_posParms == null)
                {
                    _posParms = new ArrayList();
                }
                if (_posParms.Count > 0)
                {
                    // Each row is appended with its own XMLString and no wrapping element, unlike
                    // ConfigParms, which wraps each row. An empty list writes a single <POSParm
                    // />.
                    foreach (POSParm row in _posParms)
                    {
                        xml += row.XMLString;
                    }
                }
                else
                {
                    xml += "<POSParm />";
                }
                return xml;
            }
        }
    }
}
