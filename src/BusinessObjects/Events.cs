/*
 * Defines the data every event row carries: event type, event time, processing time and the
 * minutes-to-local offset, plus a user-event layer that adds a PIN. Each value is exposed twice
 * over one backing field: as an upper-case XmlElement/DataMember property for serialization and as
 * a typed XmlIgnore property for code. XMLStringInternal builds the same values as a hand-written
 * XML fragment, and each subclass appends its own elements to the base output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [KnownType(typeof(EventUserBase))]
    [KnownType(typeof(DVREventInfoBase))]
    [KnownType(typeof(EventCard))]
    [KnownType(typeof(EventMenuTransaction))]
    [KnownType(typeof(CentralLog))]
    [DataContract()]
    public class EventInfoRowBase :  BelriMexXMLBase, API.Interfaces.BusinessObjects.IEventInfoRowBase, API.Interfaces.BusinessObjects.IClassXML
    {
        #region Local Vars

        /// <summary>
        /// Both times start as the UTC construction time, so a row that never receives them still
        /// reports a time.
        /// </summary>
        private DateTime _processedDateTime = DateTime.UtcNow;
        private DateTime _eventDateTime = DateTime.UtcNow;
        private EventInfoTypeEnum _eventInfoType = EventInfoTypeEnum.Unknown;
        private int _minToLocal = (int)(DateTime.Now - DateTime.UtcNow).TotalMinutes;
        #endregion
        public EventInfoRowBase()
        {
            // The zone offset at the current instant is stored once; a machine at UTC-5 stores
            // -300. Deserializing a row that carries MINUTESTOLOCAL replaces it with the value
            // from the XML.
            TimeSpan span = TimeZoneInfo.Local.GetUtcOffset(System.DateTime.UtcNow);
            _minToLocal = (int)span.TotalMinutes;
        }

        [XmlElement("EVENTINFOTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember()]
        public virtual int EventType
        {
            get { return (int)_eventInfoType; }
            set
            {
                // Undefined numbers are ignored, and the previous type, Unknown by default, is
                // kept.
                if (Enum.IsDefined(typeof(EventInfoTypeEnum), value) == true)
                {
                    _eventInfoType = General.NumToEnum<EventInfoTypeEnum>(value);
                }
            }
        }
        [XmlElement("EVENTTIMETICKS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember()]
        public long EventDateTimeTicks
        {
            get { return _eventDateTime.Ticks; }
            set
            {
                // Ticks are taken as UTC regardless of the machine's zone.
                _eventDateTime = new DateTime(value, DateTimeKind.Utc);
            }
        }
        [XmlElement("PROCESSEDDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public virtual string ProcessedDateTimeString
        {
            // Written in the sortable format, which TryParse reads back under any culture.
            get { return _processedDateTime.ToString("s"); }
            set
            {
                DateTime outDT;
                // Text that does not parse leaves the previous value. The "s" format carries no
                // zone marker, so a parsed value has Kind Unspecified rather than Utc.
                if (DateTime.TryParse(value, out outDT) == true)
                {
                    _processedDateTime = outDT;
                }
            }
        }

        [XmlElement("MINUTESTOLOCAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember()]
        public virtual int MinutesToLocal { get { return _minToLocal; } set { _minToLocal = value; } }

        [XmlIgnore()]
        public virtual EventInfoTypeEnum EventInfoType { get { return _eventInfoType; } set { _eventInfoType = value; } }
        [XmlIgnore()]
        public virtual DateTime EventDateTime { get { return _eventDateTime; } set { _eventDateTime = value; } }

        [XmlIgnore()]
        public DateTime EventDateTimeLocal
        {
            // Shifts by the stored offset, not by the zone rule for the event's own date. For
            // example, 14:00 UTC with -300 gives 09:00, and the setter subtracts the same offset
            // back.
            get{ return EventDateTime.AddMinutes(MinutesToLocal); }
            set { EventDateTime = value.AddMinutes(MinutesToLocal * -1); }
        }

        [XmlIgnore()]
        public virtual DateTime ProcessedDateTime { get { return _processedDateTime; } set { _processedDateTime = value; } }

        [XmlIgnore()]
        public DeviceTypeEnum DeviceTypeForEvent 
        {
            get
            {
                // The type is checked before the class, so an unknown-type row reports
                // UnknownDeviceType even when it is a DVR event. CentralLog rows also count as
                // DVR, and every other row counts as Reader.
                if (EventInfoType == EventInfoTypeEnum.Unknown)
                {
                    return DeviceTypeEnum.UnknownDeviceType;
                }


                if (this is DVREventInfoBase)
                {
                    return DeviceTypeEnum.DVR;
                }
                if (EventInfoType == EventInfoTypeEnum.CentralLog)
                {
                    return DeviceTypeEnum.DVR;
                }
                return DeviceTypeEnum.Reader;
            }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // These element names are mixed-case, unlike the upper-case XmlElement names, and
                // come in the order type, processed time, ticks, offset. Subclasses append their
                // own elements after them.
                string xml = "";
                xml += EventInfoTypeXML;
                xml += ProcessedDateTimeXML;
                xml += EventDateTimeTicksXML;
                xml += MinutesToLocalXML;

                return xml;
            }
        }

        public virtual ICentralLog[] GetCentralLog()
        {
            // Returns null unless a subclass overrides it.
            return null;
        }

        public virtual IEnumerable<int> CameraIds
        {
            // A new empty list is returned on each call, so callers can modify it without
            // affecting the row.
            get { return new List<int>(); }
        }
        #region XML Unique
        private string EventDateTimeTicksXML
        {
            get
            {
                return "<EventTimeTicks>" + EventDateTimeTicks.ToString() + "</EventTimeTicks>";
            }
        }

        private string EventInfoTypeXML
        {
            get
            {
                int type = (int)_eventInfoType;
                return "<EventInfoType>" + type.ToString() + "</EventInfoType>";
            }
        }

        private string ProcessedDateTimeXML
        {
            get
            {
                return "<ProcessedDateTime>" + ProcessedDateTimeString + "</ProcessedDateTime>";
            }
        }

        private string MinutesToLocalXML
        {
            get
            {
                return "<MinutesToLocal>" + MinutesToLocal + "</MinutesToLocal>";
            }
        }

        #endregion
    }
    [KnownType(typeof(EventTransaction))]
    [KnownType(typeof(EnrollFingerEvent))]
    [KnownType(typeof(EventUserEnable))]
    [KnownType(typeof(EventAlarm))]
    [KnownType(typeof(EventMenuTransaction))]
    [DataContract()]
    public class EventUserBase : EventInfoRowBase
    {
        /// <summary>
        /// Stays -1 until a user number is given.
        /// </summary>
        private int _pin = -1;

        public EventUserBase()
            : base()
        {
        }
        /// <summary>
        /// The parameterless base constructor still runs implicitly, so the local offset is set on
        /// this path too.
        /// </summary>
        public EventUserBase(int userNumber)
        {
            _pin = userNumber;
        }

        [XmlElement("PIN", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember()]
        public int PIN { get { return _pin; } set { _pin = value; } }
        /// <summary>
        /// UserNumber and EnrollNumber share the PIN field; only PIN is serialized.
        /// </summary>
        [XmlIgnore()]
        public int UserNumber { get { return _pin; } set { _pin = value; } }
        [XmlIgnore()]
        public int EnrollNumber { get { return _pin; } set { _pin = value; } }

        #region XML Ignore
        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // The PIN element follows all the base elements.
                return base.XMLStringInternal + PINXML;
            }
        }

        #region Unique To This Class
        private string PINXML
        {
            get
            {
                return "<PIN>" + _pin.ToString() + "</PIN>";
            }
        }

        #endregion //Unique to this Class
        #endregion //XML properties
    }
}
