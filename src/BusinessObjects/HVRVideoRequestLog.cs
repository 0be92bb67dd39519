/*
 * Extends a native-resolution file request with the progress of a video request: a log message,
 * error, upload-done and request-done flags, a DVR date and an image time. The DVR date is held in
 * UTC and converted to local time with a minute offset captured at construction. Both dates are
 * serialized as tick counts and the flags as 0/1 ints. XMLStringInternal appends these fields
 * after the base class fragment, and the copy constructors rely on the base class to copy the
 * inherited fields.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.Windows.Forms;
using log4net;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRVIDEOREQUESTLOG")]
    [System.Runtime.Serialization.DataContract]
    public class HVRVideoRequestLog : HVRFileRequestNativeResolution
    {
        private DateTime _dvrDateUTC = DateTime.MinValue;
        /// <summary>
        /// The local zone's current UTC offset in minutes, including daylight saving at the moment
        /// of construction. For example, a UTC+1 zone gives 60. The cast truncates any fraction.
        /// </summary>
        private int _minToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(System.DateTime.UtcNow).TotalMinutes;
        private string _logmsg = "";
        private bool _isError = false;
        /// <summary>
        /// Backs both IsUploadDone and the DONE element.
        /// </summary>
        private bool _isDone = false;
        private bool _isVideoRequestDone = false;
        /// <summary>
        /// MinValue means no image time. IsImageTimeSet tests for exactly that value.
        /// </summary>
        private DateTime _imageDateTime = DateTime.MinValue;

        [XmlIgnore]
        public bool IsUploadDone
        {
            get { return _isDone; }
            set { _isDone = value; }
        }

        [XmlIgnore]
        public bool IsVideoRequestDone
        {
            get { return _isVideoRequestDone; }
            set { _isVideoRequestDone = value; }
        }

        [XmlIgnore]
        public bool IsError
        {
            get { return _isError; }
            set { _isError = value; }
        }

        [XmlElement("MINTOLOCAL",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int MinToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        [XmlIgnore]
        public DateTime DVRDateUTC
        {
            get { return _dvrDateUTC; }
            set { _dvrDateUTC = value; }
        }

        [XmlIgnore]
        public DateTime DVRDateLocal
        {
            // Reading adds the offset. For example, 23:30 UTC with an offset of 60 gives 00:30 the
            // next day. The setter subtracts it, so writing a local time and reading it back
            // returns the same value.
            get { return _dvrDateUTC.AddMinutes((double)_minToLocal); }
            set { _dvrDateUTC = value.AddMinutes((double)(_minToLocal * -1)); }
        }

        [XmlIgnore]
        public bool IsImageTimeSet
        {
            get
            {
                // Only the exact MinValue counts as unset, so ticks of 0 read through
                // ImageTimeHVRLocalTicks also mean unset.
                if (_imageDateTime == System.DateTime.MinValue)
                    return false;
                else
                    return true;
            }
        }

        [XmlIgnore]
        public DateTime ImageTime
        {
            get { return _imageDateTime; }
            set { _imageDateTime = value; }
        }

        [XmlElement("DVRUTCTICKS",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="long")]
        [System.Runtime.Serialization.DataMember]
        public long DVRDateUTCTicks
        {
            get { return _dvrDateUTC.Ticks; }
            // The tick count is rebuilt with Kind Utc, so 0 restores MinValue.
            set { _dvrDateUTC = new DateTime(value, DateTimeKind.Utc); }
        }

        [XmlElement("MSG",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string LogMessage
        {
            // Trimmed on both read and write. Null throws on write.
            get { return _logmsg.Trim(); }
            set { _logmsg = value.Trim(); }
        }

        [XmlElement("ISERR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [System.Runtime.Serialization.DataMember]
        public int IsErrorINT
        {
            get
            {
                if (_isError)
                    return 1;
                else
                    return 0;
            }
            set
            {
                // Nonzero means true, and the getter returns only 0 or 1. DONE and VDONE follow
                // the same rule.
                bool err = (value == 0 ? false : true);
                _isError = err;
            }
        }

        [XmlElement("DONE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [System.Runtime.Serialization.DataMember]
        public int IsDoneINT
        {
            get
            {
                if (_isDone)
                    return 1;
                else
                    return 0;
            }
            set
            {
                bool done = (value == 0 ? false : true);
                _isDone = done;
            }
        }

        [XmlElement("VDONE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [System.Runtime.Serialization.DataMember]
        public int IsVideoRequestDoneINT
        {
            get
            {
                if (_isVideoRequestDone)
                    return 1;
                else
                    return 0;
            }
            set
            {
                bool vdone = (value == 0 ? false : true);
                _isVideoRequestDone = vdone;
            }
        }

        private string IsVideoRequestDoneINTXML
        {
            get { return "<VDone>" + IsVideoRequestDoneINT.ToString() + "</VDone>"; }
        }

        [XmlElement("IMAGETIME",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="long")]
        [System.Runtime.Serialization.DataMember]
        public long ImageTimeHVRLocalTicks
        {
            get { return _imageDateTime.Ticks; }
            // Rebuilt without a Kind, so the value is Unspecified. Ticks of 0 return it to
            // MinValue, and IsImageTimeSet then reports false.
            set { _imageDateTime = new DateTime(value); }
        }

        private string ImageTimeHVRLocalTicksXML
        {
            get { return "<ImageTime>" + ImageTimeHVRLocalTicks.ToString() + "</ImageTime>"; }
        }


        private string IsDoneINTXML
        {
            get { return "<DONE>" + IsDoneINT.ToString() + "</DONE>"; }
        }

        private string IsErrorINTXML
        {
            get { return "<ISERR>" + IsErrorINT.ToString() + "</ISERR>"; }
        }

        private string DVRDateUTCTicksXML
        {
            get { return "<DVRUTCTicks>" + DVRDateUTCTicks.ToString() + "</DVRUTCTicks>"; }
        }

        private string LogMessageXML
        {
            // Only the message is escaped with XMLFriendlyString. Every other element here is a
            // number.
            get {  return "<MSG>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(LogMessage) + "</MSG>"; }
        }

        private string MinToLocalXML
        {
            get { return "<MinToLocal>" + MinToLocal.ToString() + "</MinToLocal>"; }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRVideoRequestLog"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // The base fragment comes first, then offset, DVR ticks, message, error, done,
            // video-done and image ticks.
            get { return base.XMLStringInternal + MinToLocalXML + DVRDateUTCTicksXML + LogMessageXML + IsErrorINTXML + IsDoneINTXML + IsVideoRequestDoneINTXML + ImageTimeHVRLocalTicksXML; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.HVRVideoRequestLog;
            }
        }


        public  HVRVideoRequestLog()
            : base()
        {
            
        }

        /// <summary>
        /// Only the inherited fields come from baseData. The fields declared here keep their
        /// defaults, including an offset taken from this machine's zone.
        /// </summary>
        public HVRVideoRequestLog(HVRFileRequestNativeResolution baseData)
            : base(baseData)
        {
        }

        /// <summary>
        /// The cast selects the base copy constructor for the inherited fields. The offset is
        /// copied rather than recomputed, so DVRDateLocal on the copy matches the source.
        /// </summary>
        public HVRVideoRequestLog(HVRVideoRequestLog copyMe)
            : base((HVRFileRequestNativeResolution)copyMe)
        {
            this.MinToLocal = copyMe.MinToLocal;
            this.DVRDateUTCTicks = copyMe.DVRDateUTCTicks;
            this.LogMessage = copyMe.LogMessage;
            this.IsError = copyMe.IsError;
            this.IsUploadDone = copyMe.IsUploadDone;
        }

       
    }
}
