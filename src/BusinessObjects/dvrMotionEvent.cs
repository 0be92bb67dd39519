/*
 * Models a DVR motion event: an event name and description plus the cameras involved, held as a
 * list of MotionEventCamera entries. AddEventCamera keeps at most one entry per CameraIDOnHVR,
 * while the array property used by both serializers replaces the list wholesale. Members recreate
 * the list when it is null, since DataContract deserialization does not run field initializers.
 * XMLStringInternal appends the name, the description and each camera's XMLString to the base
 * output, and the constructors set the event type and timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("DVRMOTIONEVENT")]
    public class DVRMotionEvent : DVREventInfoBase
    {
        private string _eventDesc = "";
        private string _eventName = "";
        private List<MotionEventCamera> _listCamData = new List<MotionEventCamera>();

        [DataMember]
        [XmlElement("EVENTNAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string EventName
        {
            get
            {
                return _eventName;
            }
            set
            {
                _eventName = value.Trim();
            }
        }
        [XmlElement("EVENTDESC", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string EventDescription
        {
            get
            {
                return _eventDesc;
            }
            set
            {
                _eventDesc = value.Trim();
            }
        }
        [DataMember]
        [XmlElement("MOTIONEVENTCAMERA")]
        public MotionEventCamera[] EventCameras
        {
            // Returns a new array, so callers cannot change the stored list through it.
            get
            {
                if (_listCamData == null)
                    _listCamData = new List<MotionEventCamera>();

                MotionEventCamera[] retArray = new MotionEventCamera[_listCamData.Count];

                _listCamData.CopyTo(retArray);
                return retArray;
            }
            // Ignores null; otherwise clears the list and adds every element without the duplicate
            // check that AddEventCamera applies.
            set
            {
                if (value == null) { return; }
                if (_listCamData == null)
                    _listCamData = new List<MotionEventCamera>();
                _listCamData.Clear();

                MotionEventCamera[] tArray = value;

                foreach (MotionEventCamera t in tArray)
                    _listCamData.Add(t);
            }
        }
        [XmlIgnore]
        public override bool HasCameras
        {
            get
            {
                return (_listCamData != null && _listCamData.Count > 0);
            }
        }
        /// <summary>
        /// Skips a camera whose CameraIDOnHVR is already present; otherwise stores a new
        /// MotionEventCamera built from eventCam rather than eventCam itself. eventCam must not be
        /// null.
        /// </summary>
        public void AddEventCamera(MotionEventCamera eventCam)
        {
            if (_listCamData == null)
                _listCamData = new List<MotionEventCamera>();
            if (!MotionEventCameraExists(eventCam.CameraIDOnHVR))
                _listCamData.Add(new MotionEventCamera(eventCam));
        }
        /// <summary>
        /// Performs a linear scan by camera id and creates the list first if it is null, so a fresh
        /// or deserialized event reports false.
        /// </summary>
        public bool MotionEventCameraExists(int camIDOnHVR)
        {
            if (_listCamData == null)
                _listCamData = new List<MotionEventCamera>();
            if (_listCamData.Count > 0)
            {
                foreach (MotionEventCamera ecam in _listCamData)
                {
                    if (ecam.CameraIDOnHVR == camIDOnHVR) { return true; }
                }
            }
            return false;

        } 

        /// <summary>
        /// With cameras present, returns a deferred Select over the live list, so enumerating later
        /// reflects cameras added after the call. With none, returns an empty array.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<int> CameraIds
        {
            get
            {
                if (_listCamData == null || _listCamData.Count <= 0)
                    return new int[0];
                return _listCamData.Select(m => m.CameraIDOnHVR);
            }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "DVRMotionEvent";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string s = "";
                s += base.XMLStringInternal;
                s += EventNameXML;
                s += EventDescriptionXML;

                // Guards _listCamData against null like the other members. With
                // no cameras a self-closing placeholder tag is written.
                if (_listCamData != null && _listCamData.Count > 0)
                {
                    foreach (MotionEventCamera e in EventCameras)
                        s += e.XMLString;
                }
                else
                    s += "<MotionEventCamera />";
                return s;
            }
        }
        /// <summary>
        /// An empty description writes a self-closing element; otherwise the text passes through
        /// XMLHelper.XMLFriendlyString. EventNameXML follows the same rule.
        /// </summary>
        string EventDescriptionXML
        {
            get
            {
                if (EventDescription == "")
                    return "<EventDesc />";
                return "<EventDesc>" + XMLHelper.XMLFriendlyString(EventDescription) + "</EventDesc>";
            }
        }
        string EventNameXML
        {
            get
            {
                if (EventName == "")
                    return "<EventName />";
                return "<EventName>" + XMLHelper.XMLFriendlyString(EventName) + "</EventName>";
            }
        }
        /// <summary>
        /// Marks the event type and stamps the creation time in UTC.
        /// </summary>
        public DVRMotionEvent()
            : base()
        {
            EventInfoType = EventInfoTypeEnum.DVRMotionEvent;
            EventDateTime = DateTime.UtcNow;
        }
        public DVRMotionEvent(string dvrname, List<string> dvrIP, string username, string password) : base (dvrname, dvrIP, username, password)
        {
            EventInfoType = EventInfoTypeEnum.DVRMotionEvent;
            EventDateTime = DateTime.UtcNow;
        }
        /// <summary>
        /// Uses the caller's timestamp as given instead of UtcNow, without converting its
        /// DateTimeKind.
        /// </summary>
        public DVRMotionEvent(string dvrname, List<string> dvrIP, string username, string password, DateTime EventDateTime)
            : base(dvrname, dvrIP, username, password)
        {
            EventInfoType = EventInfoTypeEnum.DVRMotionEvent;
            this.EventDateTime = EventDateTime;
        } 
    }
}
