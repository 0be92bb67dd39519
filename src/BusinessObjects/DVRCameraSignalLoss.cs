/*
 * Describes a camera's video-signal status event and turns it into a central log entry. Inherited
 * camera fields plus LiveVideoOK decide the entry's severity and wording in GetCentralLog. The
 * event time, local-minute offset, repeat flag and ignore window travel through DataContract and
 * XmlSerializer properties and through the hand-built XMLStringInternal chain. The DateTime and
 * boolean state sits in private fields and is exposed twice: as typed properties marked XmlIgnore,
 * and as the string or int properties that are actually serialized.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRootAttribute("DVRCAMERASIGNALLOSS", Namespace = "", IsNullable = false)]
    [DataContract]
    public class DVRCameraSignalLoss : HVRCameraVideoStatus
    {
        /// <summary>
        /// MinValue means no event time was recorded; GetCentralLog then keeps the entry's own
        /// creation time.
        /// </summary>
        private DateTime _eventUTC = DateTime.MinValue;
        /// <summary>
        /// The default ignore window is 60 minutes; the property setter replaces it only with a
        /// positive value.
        /// </summary>
        private int _ignoreSignalLossMinutes = 60;
        private int _minToLocal;
        private bool _repeatVideoLoss;


        /// <summary>
        /// Hidden from XmlSerializer; RepeatVideoLossINT carries the same flag on the wire as 0 or
        /// 1.
        /// </summary>
        [XmlIgnore]
        public bool RepeatVideoLoss
        {
            get { return _repeatVideoLoss; }
            set { _repeatVideoLoss = value; }
        }




        /// <summary>
        /// Builds a CameraSignal log entry from the current state: Warning when live video is lost
        /// and Informational when it is back, with the lost-video text chosen by RepeatVideoLoss.
        /// Example: CameraName "Lobby", CameraNumber 3, LiveVideoOK false, RepeatVideoLoss true and
        /// a window of 15 give "Camera Lobby, Camera Number 3 Going in and out of Signal Loss.
        /// Signal Loss ignored for 15 minute(s)."
        /// </summary>
        public CentralLog GetCentralLog()
        {
            var centLogType =CentralLogTypeEnum2.Informational;
            string logMes = "";
            string camNameNumber = CameraName;
            // make camNameNumber = CameraName +", " + CameraNumber if CameraNumber > 0
            if (CameraNumber > 0) camNameNumber += ", Camera Number " + CameraNumber.ToString();

            if (!LiveVideoOK)
            {
                centLogType = CentralLogTypeEnum2.Warning;
                // ignore ON:
                if(RepeatVideoLoss)
                {
                    // The minute count shown is MinutesToIgnoreSignalLoss, which is 60 unless a
                    // positive value was set.
                    logMes = "Camera " + camNameNumber + " Going in and out of Signal Loss. Signal Loss ignored for " + MinutesToIgnoreSignalLoss + " minute(s).";
                }
                else
                {
                    // ignore OFF:
                    logMes = "Camera Signal Missing for " + camNameNumber;
                }
            }
            else
            {
                centLogType = CentralLogTypeEnum2.Informational;
                logMes = "Camera Signal Restored for " + camNameNumber;
            }
            
            // The entry is stamped with the current UTC time and SYSTEM as its source; the block
            // below replaces that stamp only when an event time was recorded.
            CentralLog retVal =  new CentralLog(CentralLogCategoryEnum2.CameraSignal, centLogType, logMes, "SYSTEM", DateTime.UtcNow, HVRLogEntryEnum2.SystemLog);
            
            // set the time
            if(this._eventUTC != DateTime.MinValue)
            {
                // MinutesToLocal is copied only together with a real event time, so an unset event
                // leaves both values as the CentralLog constructor produced them.
                retVal.EventDateTime = this._eventUTC;
                retVal.MinutesToLocal = _minToLocal;
            }
            
            return retVal;
        }





        /// <summary>
        /// Written in the sortable format, which TryParse reads back under any culture.
        /// </summary>
        [DataMember]
        [XmlElement("EVENTUTC", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public String EventUTCString
        {
            get
            {
                // The "s" pattern carries no offset or Kind, so the value comes back from TryParse
                // as an unspecified-kind time; an unset time is written as 0001-01-01T00:00:00.
                return _eventUTC.ToString("s");
            }
            set
            {
                // Text that does not parse leaves the previous event time in place rather than
                // resetting it.
                DateTime evutc;
                if (DateTime.TryParse(value, out evutc))
                    _eventUTC = evutc;
            }
        }

        [XmlIgnore]
        public DateTime EventTimeUTC
        {
            get { return _eventUTC; }
            set { _eventUTC = value; }
        }



        [DataMember]
        [XmlElement("MINUTESTOLOCAL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinutesToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        [DataMember]
        [XmlElement("REPEATVIDEOLOSS", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int RepeatVideoLossINT
        {
            get { return (_repeatVideoLoss ? 1 : 0); }
            // Any non-zero value sets the flag, so 2 reads back as 1.
            set
            {
                if (value == 0)
                    _repeatVideoLoss = false;
                else
                    _repeatVideoLoss = true;
            }
        }

        [XmlElement("MINTOIGNORESIGNALLOSS", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int MinutesToIgnoreSignalLoss
        {
            get { return _ignoreSignalLossMinutes; }
            // Zero or negative input is ignored, which keeps 60 or the last positive value.
            set { if (value > 0) _ignoreSignalLossMinutes = value; }
        }






        [XmlIgnore]
        public override String XMLClassTag
        {
            get { return "DVRCameraSignalLoss"; }
        }

        [XmlIgnore]
        public override String XMLStringInternal
        {
            get
            {
                // Four elements follow the base class's XML in fixed order: EventUTC,
                // MinutesToLocal, RepeatVideoLoss, MinToIgnoreSignalLoss. These mixed-case tags
                // differ from the upper-case XmlElement names used by XmlSerializer.
                return base.XMLStringInternal
                    + EventUTCXML
                    + MinutesToLocalXML
                    + RepeateVideoLossINTXML
                    + MinutesToIgnoreSignalLossXML;
            }
        }

        private String MinutesToIgnoreSignalLossXML
        {
            get { return "<MinToIgnoreSignalLoss>" + MinutesToIgnoreSignalLoss.ToString() + "</MinToIgnoreSignalLoss>"; }
        }


        private String RepeateVideoLossINTXML
        {
            get { return "<RepeatVideoLoss>" + RepeatVideoLossINT.ToString() + "</RepeatVideoLoss>"; }
        }

        private String EventUTCXML
        {
            get { return "<EventUTC>" + EventUTCString + "</EventUTC>"; }
        }

        private String MinutesToLocalXML
        {
            get { return "<MinutesToLocal>" + MinutesToLocal.ToString() + "</MinutesToLocal>"; }
        }


        public DVRCameraSignalLoss()
            : base()
        {
        }
        public DVRCameraSignalLoss(HVRCameraBase c)
            : base(c)
        {
        }
        public DVRCameraSignalLoss(String camname, int camid, int cameraNumber)
            : base(camname, camid, cameraNumber)
        {
        }
        public DVRCameraSignalLoss(HVRCameraBase c, bool hasLiveVideo)
            : base(c, hasLiveVideo)
        {
        }
        public DVRCameraSignalLoss(String camname, int camid, bool hasLiveVideo, int cameraNumber)
            : base(camname, camid, hasLiveVideo, cameraNumber)
        {
        }

        /// <summary>
        /// The window goes through the property setter, so 0 or less keeps the 60-minute default;
        /// the repeat flag is assigned directly.
        /// </summary>
        public DVRCameraSignalLoss(String camname, int camid, bool hasLiveVideo, int cameraNumber, bool repeatVidLoss, int minIgnoreSignalLoss)
            : base(camname, camid, hasLiveVideo, cameraNumber)
        {
            _repeatVideoLoss = repeatVidLoss;
            MinutesToIgnoreSignalLoss = minIgnoreSignalLoss;
        }



    }
}
