/*
 * Describes a log request: whether automatic requests are on and at what local time, whether logs
 * are wanted immediately, and two GUID strings for the central request and the HVR. Booleans are
 * serialized as 0/1 ints and the time as a fixed-pattern string. GUIDs are normalized to trimmed
 * uppercase on every write, so the validity checks and any comparisons see one form.
 * XMLStringInternal appends these fields after the base fragment in a fixed order.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Security.Cryptography;
using BelriMex.Utility;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRLOGREQUEST")]
    [System.Runtime.Serialization.DataContract]
    public class HVRLogRequest : BelriMexXMLBase
    {
        /// <summary>
        /// Automatic requests start enabled and immediate requests start off until set otherwise.
        /// </summary>
        private bool _autoRequestOn = true;
        private bool _requestNow = false;
        /// <summary>
        /// Defaults to 02:00:00 on the day the object is built, read from the local clock, with
        /// Kind Unspecified.
        /// </summary>
        private DateTime _hvrLocalRequestTime = new DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,2,0,0);
        private string _centralRequestGUID = "";
        private string _hvrGuid = "";


        [XmlIgnore]
        public bool IsAutoRequestOn
        {
            get { return _autoRequestOn; }
            set { _autoRequestOn = value; }
        }

        [XmlIgnore]
        public bool RequestLogsNow
        {
            get { return _requestNow; }
            set { _requestNow = value; }
        }

        [XmlIgnore]
        public DateTime AutoRequestTime
        {
            get { return _hvrLocalRequestTime; }
            set { _hvrLocalRequestTime = value; }
        }

        [XmlElement("REQTIME",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string HVRLocalTimeString
        {
            // A fixed, culture-independent pattern, so the setter's TryParse reads it back. The
            // default time is written with 02:00:00 as its time part.
            get { return _hvrLocalRequestTime.ToString("yyyy-MM-dd HH:mm:ss"); }
            set
            {
                DateTime dtVal;
                // Rebuilt from its parts, so the stored value is marked Local and any fraction of
                // a second is dropped. An unparseable string leaves the previous time in place.
                if (DateTime.TryParse(value, out dtVal))
                    _hvrLocalRequestTime = new DateTime(dtVal.Year,dtVal.Month,dtVal.Day,dtVal.Hour,dtVal.Minute,dtVal.Second,DateTimeKind.Local);
            }
        }

        [XmlElement("AUTOINT",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int AutoRequestOnINT
        {
            get 
            {
                if (!_autoRequestOn)
                    return 0;
                else
                    return 1;
            }
            set
            {
                // Any nonzero value turns automatic requests on. Only 0 turns them off.
                bool on = (value == 0 ? false : true);
                _autoRequestOn = on;
            }
        }

        [XmlElement("REQINT",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int RequestNowINT
        {
            get
            {
                if (!_requestNow)
                    return 0;
                else
                    return 1;
            }
            set
            {
                // Same rule as AutoRequestOnINT: any nonzero value asks for logs now.
                bool req = (value == 0 ? false : true);
                _requestNow = req;
            }
        }

        private string RequestNowINTXML
        {
            get { return "<REQINT>" + RequestNowINT.ToString() + "</REQINT>"; }
        }

        private string AutoRequestOnINTXML
        {
            get { return "<AUTOINT>" + AutoRequestOnINT.ToString() + "</AUTOINT>"; }
        }

        private string HVRLocalTimeStringXML
        {
            get { return "<REQTIME>" + HVRLocalTimeString + "</REQTIME>"; }
        }

        [XmlElement("CGUID",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string CentralRequestGUIDString
        {
            get { return _centralRequestGUID; }
            // Normalized to uppercase with surrounding spaces removed, as HGUID is. Null throws
            // here.
            set { _centralRequestGUID = value.ToUpper().Trim(); }
        }

        [XmlElement("HGUID",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string HVRGuidString
        {
            get { return _hvrGuid; }
            set { _hvrGuid = value.Trim().ToUpper(); }
        }

        private string HVRGuidStringXML
        {
            get { return "<HGUID>" + HVRGuidString + "</HGUID>"; }
        }

        private string CentralRequestGUIDStringXML
        {
            get {
                // An empty central GUID becomes a self-closing element, while HGUID is always
                // written as a full pair, even when empty.
                if (CentralRequestGUIDString == "")
                    return "<CGUID />";
                return "<CGUID>" + CentralRequestGUIDString + "</CGUID>"; 
            }
        }

        [XmlIgnore]
        public bool HVRGuidIsOK
        {
            // Validity is decided by General.GuidISOK on the already normalized string.
            get { return BelriMex.Utility.General.GuidISOK(HVRGuidString); }
        }

        [XmlIgnore]
        public bool CentralRequestGUIDIsOK
        {
            get { return BelriMex.Utility.General.GuidISOK(CentralRequestGUIDString); }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRLogRequest"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // Order after the base fragment: request time, auto flag, request-now flag, central
            // GUID, then HVR GUID.
            get { return base.XMLStringInternal + HVRLocalTimeStringXML + AutoRequestOnINTXML + RequestNowINTXML + CentralRequestGUIDStringXML + HVRGuidStringXML ; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.HVRLogRequest; ;
            }
        }

        
        public HVRLogRequest()
            : base()
        {

        }
                
    }
}
