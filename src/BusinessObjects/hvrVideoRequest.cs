/*
 * Extends an image request into a video request with an end time, a frame rate and an FPM value.
 * The end time is kept as a local DateTime and serialized as a fixed-format text string, and the
 * format-type property replaces the JPG format with H264 on both read and write. XMLStringInternal
 * writes its own three elements ahead of the base output, and the copy constructor copies the base
 * fields first, then these.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("HVRVIDEOREQUEST")]
    public class HVRVideoRequest : HVRImageRequest
    {
        private int _frameRate;
        private double _fpm;
        /// <summary>
        /// MinValue means unset and serializes as "0001-01-01 00:00:00".
        /// </summary>
        private DateTime _end = DateTime.MinValue;

        // Serialization & Deserialization

        [XmlElement("ENDTIME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string EndDateTimeHVRLocal
        {
            get
            {
                return _end.ToString("yyyy-MM-dd HH:mm:ss");
            }
            // Parses with DateTime.TryParse under the current culture, drops fractions of a second
            // and marks the result Local. Text that does not parse leaves the previous end time
            // untouched.
            set
            {
                DateTime dttest;
                if (DateTime.TryParse(value, out dttest))
                {
                    _end = new DateTime(dttest.Year, dttest.Month, dttest.Day, dttest.Hour, dttest.Minute, dttest.Second, DateTimeKind.Local);
                }
            }
        }

        [XmlElement("FRAMERATE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int FrameRate
        {
            get
            {
                return _frameRate;
            }
            // Negative rates are ignored and the old value is kept; 0 is accepted and means full
            // frame rate, as IsFullFrameRate shows.
            set
            {
                if (value >= 0) { _frameRate = value; }
            }
        }
       

        [DataMember]
        [XmlElement("FPM", Form = XmlSchemaForm.Unqualified, DataType = "double")]
        public double FPM
        {
            get { return _fpm; }
            set { _fpm = value; }
        }
      

        // Non-Serializing methods

        [XmlIgnore]
        public bool IsFullFrameRate
        {
            get
            {
                return (FrameRate == 0);
            }
        }

        [XmlIgnore]
        public DateTime EndDateTimeHVRLocaldt
        {
            get
            {
                return _end;
            }
            set
            {
                _end = value;
            }
        }

        /// <summary>
        /// Any format whose EnumUtils.stringValue is ".JPG" becomes H264. The setter stores H264
        /// instead, and the getter rewrites a JPG value already held by the base before returning
        /// it, so reading this property can change state.
        /// </summary>
        [XmlIgnore]
        public override VideoRequestVideoType FormatType
        {
            get
            {
                if (EnumUtils.stringValue(base.FormatType) == ".JPG")
                    base.FormatType = VideoRequestVideoType.H264;
                return base.FormatType;
            }
            set
            {
                if (EnumUtils.stringValue(value) == ".JPG")
                {
                    base.FormatType = VideoRequestVideoType.H264;
                    return;
                }

                base.FormatType = value;
            }
        }


        /// <summary>
        /// Returns the Tag name for this HVR object
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "HVRVideoRequest";
            }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                return EndDateTimeHVRLocalXML + FrameRateXML + FPMXML + base.XMLStringInternal;
            }
        }

        /// <summary>
        /// Invariant culture keeps the decimal separator a dot, so 2.5 is written as 2.5 rather
        /// than 2,5 on a comma-decimal locale.
        /// </summary>
        string FPMXML
        {
            get
            {
                return "<FPM>" + FPM.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</FPM>";
            }
        }
        string FrameRateXML
        {
            get
            {
                return "<FrameRate>" + FrameRate.ToString() + "</FrameRate>";
            }
        }
        string EndDateTimeHVRLocalXML
        {
            get
            {
                return "<EndTime>" + EndDateTimeHVRLocal + "</EndTime>";
            }
        }

        // Object for Identifying HVR object without knowing type explicitly
        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.HVRVideoRequest;
            }
        }

        public HVRVideoRequest() : base()
        {
        }
        /// <summary>
        /// Chains to the base copy first. FrameRate goes through its setter, which keeps the copied
        /// value because a stored rate is never negative.
        /// </summary>
        public HVRVideoRequest(HVRVideoRequest copyMe):base(copyMe)
        {
            EndDateTimeHVRLocaldt = copyMe.EndDateTimeHVRLocaldt;
            FrameRate = copyMe.FrameRate;
            FPM = copyMe.FPM;
        }
    }
}
