/*
 * Holds a batch of HVR central alarms together with an error string and a separately set total. It
 * turns them into hand-built XML or into the shapes that the XmlSerializer and DataContract
 * serializers expect. HVRCentralAlarms keeps its alarms in an ArrayList and clones each
 * HVRCentralAlarm as it comes in through AddAlarm, the Alarms setter and the copy constructor, so
 * callers keep their own instances. Each HVRCentralAlarm keeps its two timestamps as DateTime
 * values and exposes them as tick counts for serialization. Both XMLStringInternal overrides write
 * elements with the same names as the XmlElement attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BelriMex.BusinessObjects;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// A queue class of HVR central alarms to transmit
    /// </summary>
    [XmlRootAttribute("HVRCENTRALALARMS")]
    [DataContract]
    public class HVRCentralAlarms : BelriMexXMLBase
    {

        #region Private
        /// <summary>
        /// Created lazily by the Alarms getter and by AddAlarm, and replaced by the Alarms setter;
        /// it holds only HVRCentralAlarm objects.
        /// </summary>
        private System.Collections.ArrayList _alarms;
        /// <summary>
        /// Not tied to the number of stored alarms; it holds only what was assigned through
        /// TotalNumberAlarms and defaults to 0.
        /// </summary>
        private long _totalAlarms = 0;
        private string _errorString = "";
        #endregion

        #region Construction
        public HVRCentralAlarms()
            : base()
        {
        }

        /// <summary>
        /// Clones every alarm of the source; the error string and the total are not taken over and
        /// stay at their defaults.
        /// </summary>
        public HVRCentralAlarms(HVRCentralAlarms copyMe)
        {
            this._alarms = new System.Collections.ArrayList();
            foreach (HVRCentralAlarm alarm in copyMe.Alarms)
            {
                this._alarms.Add(new HVRCentralAlarm(alarm));
            }
        }
        #endregion

        #region XML

        [XmlElement("HALARM")]
        [DataMember]
        /// <summary>
        /// input for the prep object
        /// </summary>
        public HVRCentralAlarm[] Alarms
        {
            get
            {
                if (this._alarms == null)
                {
                    this._alarms = new System.Collections.ArrayList();
                }
                // The returned array is a fresh copy of the list, but its elements are the stored
                // alarm objects, so editing an element changes this collection.
                HVRCentralAlarm[]  retval = new HVRCentralAlarm[this._alarms.Count];
                this._alarms.CopyTo(retval);
                return retval ;

            }
            set
            {
                // Null leaves the current alarms in place; any other array rebuilds the list from
                // clones of the given alarms and discards anything added before.
                if (value == null)
                {
                    return;
                }
                else
                {
                    this._alarms = new System.Collections.ArrayList();
                    HVRCentralAlarm[] aAlarms = value;
                    foreach ( HVRCentralAlarm alarm in aAlarms )
                    {
                        this._alarms.Add(new HVRCentralAlarm(alarm));
                    }
                }
            }
        }

        /// <summary>
        /// If prep object returned an error it is here
        /// </summary>
        [XmlElement("ERS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string ErrorString
        {
            get
            {
                return this._errorString;
            }
            set
            {
                // The value is stored trimmed, so an input of "  " becomes an empty string and
                // HasErrorFromCentral then reports false.
                this._errorString = value.Trim();
            }
        }

        [XmlIgnore]
        public bool HasErrorFromCentral
        {
            get
            {
                // Any error text that is non-empty after trimming counts as an error from central;
                // the default empty string counts as none.
                return (this.ErrorString != "");
            }
        }


        [XmlElement("NUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        /// <summary>
        /// Total number of alarms from output
        /// </summary>
        
        public long TotalNumberAlarms
        {
            get
            {
                return this._totalAlarms;
            }
            set
            {
                this._totalAlarms = value;
            }
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Add an alarm clone
        /// </summary>
        public void AddAlarm(HVRCentralAlarm addMe)
        {


            if (this._alarms == null)
            {
                this._alarms = new System.Collections.ArrayList();
            }
            // Stores a clone, so later changes to addMe do not reach the queued alarm.
            this._alarms.Add( new HVRCentralAlarm(addMe));
        }
        #endregion

        #region Object XML
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "HVRCentralAlarms";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string sAlarms = "";

                // Wraps the inner fields of each alarm in a HALARM element, which matches the
                // XmlElement name on Alarms; the ERS element and then the NUM element follow all
                // the alarms.
                foreach (HVRCentralAlarm alarm in this.Alarms)
                {
                    sAlarms += "<HALARM>" + alarm.XMLStringInternal + "</HALARM>";
                }

                string sRetVal = base.XMLStringInternal + sAlarms + this.ErrorStringXML + this.TotalAlarmsXML;
                return sRetVal;
            }
        }

        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRCentralAlarms;
            }
        }

        private string ErrorStringXML
        {
            get
            {
                // The error text goes through XMLHelper.XMLFriendlyString before it is placed in
                // ERS, as the free-text alarm fields are below.
                return "<ERS>" + BelriMex.Utility.XMLHelper.XMLFriendlyString( this.ErrorString) + "</ERS>";
            }
        }

        private string TotalAlarmsXML
        {
            get
            {
                return "<NUM>" + TotalNumberAlarms.ToString() + "</NUM>";
            }
        }

        #endregion
    }


    /// <summary>
    /// A class of HVR central alarms to transmit
    /// </summary>
    [XmlRootAttribute("HVRCENTRALALARM")]
    [DataContract]
    public class HVRCentralAlarm : BelriMexXMLBase
    {

        #region fields
        /// <summary>
        /// Both timestamps default to DateTime.MinValue, so an alarm built without times serializes
        /// 0 for both ATIMETICKS and ATUTCTICKS.
        /// </summary>
        private System.DateTime _alarmTimeHVRLocal = DateTime.MinValue;
        private string _alarmDescription = "";
        private string _analyticsEventTypeDesc = "";
        private string _cameraName = "";
        private string _storeNumber = "";
        private long _alarmID = 0;
        private int _dvrCameraID = 0;
        private System.DateTime _dvrUTCDate = DateTime.MinValue;
        #endregion


        #region Constructors
        public HVRCentralAlarm() : base()
        {
        }

        /// <summary>
        /// Copies field by field through the public properties. The times travel through their tick
        /// properties, so the copy gets DateTimeKind.Unspecified whatever kind the source held.
        /// </summary>
        public HVRCentralAlarm(HVRCentralAlarm copyMe)
        {
            this.AlarmID = copyMe.AlarmID;
            this.AlarmTimeHVRLocalTicks = copyMe.AlarmTimeHVRLocalTicks;
            this.AlarmDescription = copyMe.AlarmDescription;
            this.AnalyticsTypeDescription = copyMe.AnalyticsTypeDescription;
            this.CameraName = copyMe.CameraName;
            this.CameraIDOnHVR = copyMe.CameraIDOnHVR;
            this.StoreNumber = copyMe.StoreNumber;
            this.AlarmTimeUTCTicks = copyMe.AlarmTimeUTCTicks;
        }
        #endregion

        #region Properties
        [XmlElement("ALARMID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        /// <summary>
        /// Actual alarm identifier from the input to check against and remove from input if already there
        /// </summary>
        public long AlarmID
        {
            get
            {
                return this._alarmID;
            }
            set
            {
                this._alarmID = value;
            }
        }

        /// <summary>
        /// Serializable structures will want to show the ticks
        /// </summary>
        [XmlElement("ATIMETICKS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        public long AlarmTimeHVRLocalTicks
        {
            get
            {
                // Exposes the local alarm time as ticks for the serializers; the setter builds a
                // DateTime of unspecified kind from the ticks, so 0 gives DateTime.MinValue.
                return this._alarmTimeHVRLocal.Ticks;
            }
            set
            {
                this._alarmTimeHVRLocal = new DateTime(value);
            }
        }


        [XmlElement("ADESC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember]
        public string AlarmDescription
        {
            get
            {
                return this._alarmDescription;
            }
            set
            {
                this._alarmDescription = value;
            }
        }

        [XmlElement("ATDESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string AnalyticsTypeDescription
        {
            get
            {
                return this._analyticsEventTypeDesc;
            }
            set
            {
                this._analyticsEventTypeDesc = value;
            }
        }

        [XmlElement("CNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string CameraName
        {
            get
            {
                return this._cameraName;
            }
            set
            {
                this._cameraName = value;
            }
        }

        [XmlElement("DVRCID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CameraIDOnHVR
        {
            get
            {
                return this._dvrCameraID;
            }
            set
            {             	
                this._dvrCameraID = value;
            }
        }

        [XmlElement("STORE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string StoreNumber
        {
            get
            {
                return this._storeNumber;
            }
            set
            {
                this._storeNumber = value;
            }
        }

        [XmlElement("ATUTCTICKS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        public long AlarmTimeUTCTicks
        {
            get
            {
                return this._dvrUTCDate.Ticks;
            }
            set
            {             	
                // The UTC time is rebuilt from ticks alone, so a value set through AlarmTimeUTC
                // with Kind Utc comes back as Unspecified after a round trip through ticks.
                this._dvrUTCDate = new DateTime(value);
            }
        }


        #endregion

        #region NonseriableProperties


        /// <summary>
        /// This is the actual datetime of the alarm on the HVR
        /// </summary>
        [XmlIgnore]
        public System.DateTime AlarmTimeHVRLocal
        {
            get
            {
                return this._alarmTimeHVRLocal;
            }
            set
            {
                this._alarmTimeHVRLocal = value;
            }
        }

        /// <summary>
        /// This is the time on the HVR UTC
        /// </summary>
        [XmlIgnore]
        public System.DateTime AlarmTimeUTC
        {
            get
            {
                return _dvrUTCDate;
            }
            set
            {
                _dvrUTCDate = value;
            }
        }

        #endregion


       



        #region Object XML
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "HVRCentralAlarm";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Concatenates the fields after whatever the base writes, in this order: ALARMID,
                // ATIMETICKS, ADESC, ATDESC, CNAME, DVRCID, STORE, ATUTCTICKS.
                string sRetVal = base.XMLStringInternal + this.AlarmIDXML + this.AlarmTimeHVRLocalTicksXML +
                                        this.AlarmDescriptionXML + this.AnalyticsTypeDescriptionXML + this.CameraNameXML +
                                        this.CameraIDOnHVRXML + this.StoreNumberXML + this.AlarmTimeUTCTicksXML;
                return sRetVal;
            }
        }

        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRClearCentralAlarms;
            }
        }


        private string AlarmIDXML
        {
            get
            {
                // Numeric fields are written with plain ToString() and do not pass through
                // XMLFriendlyString, unlike the text fields.
                return "<ALARMID>" + AlarmID.ToString() + "</ALARMID>";
            }
        }



        private string AlarmTimeHVRLocalTicksXML
        {
            get
            {
                return "<ATIMETICKS>" + AlarmTimeHVRLocalTicks.ToString() + "</ATIMETICKS>";
            }
        }


        private string AlarmDescriptionXML
        {
            get
            {
                return "<ADESC>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(AlarmDescription) + "</ADESC>";
            }
        }

        private string AnalyticsTypeDescriptionXML
        {
            get
            {
                return "<ATDESC>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(AnalyticsTypeDescription) + "</ATDESC>";
            }
        }

        private string CameraNameXML
        {
            get
            {
                return "<CNAME>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(CameraName) + "</CNAME>";
            }
        }

        private string CameraIDOnHVRXML
        {
            get
            {
                return "<DVRCID>" + CameraIDOnHVR.ToString() + "</DVRCID>";
            }
        }


        private string StoreNumberXML
        {
            get
            {
                return "<STORE>" + BelriMex.Utility.XMLHelper.XMLFriendlyString( StoreNumber) + "</STORE>";
            }
        }

        private string AlarmTimeUTCTicksXML
        {
            get
            {
                return "<ATUTCTICKS>" + AlarmTimeUTCTicks.ToString() + "</ATUTCTICKS>";
            }
        }


        #endregion
    }
}
