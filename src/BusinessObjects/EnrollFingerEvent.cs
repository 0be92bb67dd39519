/*
 * Models a fingerprint-enrolment event. On top of the user and time data held by EventUserBase, it
 * carries a result code, a finger index, a template length and the template text. The object has
 * two XML forms. XmlSerializer uses the upper-case element names from the attributes, while
 * XMLStringInternal builds a hand-written fragment with mixed-case names, starting with whatever
 * the base class produces. Every constructor tags the event as OnEnrollFinger. The parameterless
 * and five-argument constructors stamp the current UTC time and the local offset at that instant,
 * while the seven-argument one takes both from the caller.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("ENROLLFINGEREVENT")]
    public class EnrollFingerEvent : EventUserBase
    {
        int _actionResult = 0;
        int _fingerIndex = 0;
        int _templateLength = 0;
        string _template = "";

        public EnrollFingerEvent()
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.OnEnrollFinger;
            this.EventDateTime = DateTime.UtcNow;//Unknown since the device uses GMT when recording this event
            // This is the offset, in minutes, of this machine's zone at that UTC instant, so a
            // zone six hours behind UTC gives -360.
            this.MinutesToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(this.EventDateTime).TotalMinutes;
        }
        /// <summary>
        /// Use this when the caller already knows when the event happened and its offset. Template
        /// must be non-null because it is trimmed here.
        /// </summary>
        public EnrollFingerEvent(DateTime EventDateTime, int MinutesToLocalTime,int PIN, int ActionResult, int FingerIndex
            , int TemplateLength, string Template)
        {
            this.EventDateTime = EventDateTime;
            this.MinutesToLocal = MinutesToLocalTime;
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.OnEnrollFinger;
            this.PIN = PIN;
            this._actionResult = ActionResult;
            this._fingerIndex = FingerIndex;
            this._templateLength = TemplateLength;
            this._template = Template.Trim();
        }

        public EnrollFingerEvent(int PIN, int ActionResult, int FingerIndex
            , int TemplateLength, string Template)
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.OnEnrollFinger;
            this.EventDateTime = DateTime.UtcNow;//Unknown since the device uses GMT when recording this event
            this.MinutesToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(this.EventDateTime).TotalMinutes;
            this.PIN = PIN;
            this._actionResult = ActionResult;
            this._fingerIndex = FingerIndex;
            this._templateLength = TemplateLength;
            this._template = Template.Trim();
        }
        #region  Properties


        [DataMember]
        [XmlElement("ACTIONRESULT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int ActionResult
        {
            get { return _actionResult; }
            set { _actionResult = value; }
        }

        [DataMember]
        [XmlElement("FINGERINDEX", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int FingerIndex
        {
            get { return _fingerIndex; }
            set { _fingerIndex = value; }
        }

        /// <summary>
        /// Stored as given; nothing checks it against the actual length of Template.
        /// </summary>
        [DataMember]
        [XmlElement("LENGTH", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int TemplateLength
        {
            get { return _templateLength; }
            set { _templateLength = value; }
        }

        [DataMember]
        [XmlElement("TEMPLATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "string")]
        public string Template
        {
            get { return _template; }
            // Trimming happens on every write, so a null value throws and surrounding whitespace
            // never reaches either XML form.
            set { _template = value.Trim(); }
        }
        #endregion


        #region Internal Properties
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "EnrollFingerEvent";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The order of these pieces fixes the element order after the base fragment:
                // ActionResult, FingerIndex, Length, then Template.
                string xml = base.XMLStringInternal + this.ActionResultXML + this.FingerIndexXML + this.TemplateLengthXML + this.TemplateXML;
                return xml;
            }
        }

        private string ActionResultXML
        {
            get
            {
                return "<ActionResult>" + _actionResult.ToString() + "</ActionResult>";
            }
        }
        private string FingerIndexXML
        {
            get
            {
                return "<FingerIndex>" + _fingerIndex.ToString() + "</FingerIndex>";
            }
        }

        private string TemplateLengthXML
        {
            get
            {
                // Written as Length, not TemplateLength, matching the LENGTH name in the
                // serializer attribute.
                return "<Length>" + _templateLength.ToString() + "</Length>";
            }
        }
        private string TemplateXML
        {
            get
            {
                return "<Template>" + _template.Trim() + "</Template>";
            }
        }
        #endregion
    }
}
