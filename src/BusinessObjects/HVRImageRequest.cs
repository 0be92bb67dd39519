/*
 * Describes a request for still images from a camera on an HVR. It can be carried through the
 * XmlSerializer and DataContract attributes or through the hand-built XMLStringInternal string.
 * The int wire properties NATIVE, VTYPE and FORCEREFRESH front private bool and enum fields, and
 * the XmlIgnore properties expose those same fields to code, so both views share one state.
 * Setters for sizes, repeat interval and format reject out-of-range input silently and keep the
 * previous value. HasSizeRestriction and IsImageFullSize combine the native flag, the two
 * dimensions and the base ROI check to tell callers whether scaling or cropping is requested.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRootAttribute(ElementName = "HVRIMAGEREQUEST")]
    [KnownType(typeof(HVRVideoRequest))]
    [DataContract]
    public class HVRImageRequest : VideoROI
    {
        /// <summary>
        /// Starts as the local offset from UTC in whole minutes, read once per instance. For
        /// example, on a machine at UTC+2, Now minus UtcNow is about 120 minutes plus the ticks
        /// between the two clock reads, and rounding gives 120.
        /// </summary>
        private int _minToLocal = (int)Math.Round((DateTime.Now - DateTime.UtcNow).TotalMinutes);
        private bool _nativeFormat;
        private VideoRequestVideoType _vtype = VideoRequestVideoType.JPEG;
        /// <summary>
        /// MinValue marks that no start time has been set; it is still formatted and sent as is.
        /// </summary>
        private DateTime _startDateHVRLocal = DateTime.MinValue;
        private int _imageHeight;
        private int _imageWidth;
        private int _cameraIDOnHVR;
        private int _repeatInSeconds;
        private bool _forceRefresh;
        private DateTime _imageTime = DateTime.MinValue;

        [DataMember]
        [XmlElement("MINTOLOCAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        [DataMember]
        [XmlElement("CAMERAIDONHVR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CameraIDOnHVR
        {
            get { return _cameraIDOnHVR; }
            set { _cameraIDOnHVR = value; }
        }

        [XmlElement("START", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string StartDateTimeHVRLocal
        {
            // The getter always formats to whole seconds, and the 24-hour HH keeps afternoon times
            // distinct from morning ones.
            get { return _startDateHVRLocal.ToString("yyyy-MM-dd HH:mm:ss"); }
            set
            {
                DateTime temporarytime;
                // Text that cannot be parsed is ignored rather than thrown, so the previous start
                // time survives. A successful parse is rebuilt to whole seconds with Kind forced
                // to Local.
                if (DateTime.TryParse(value, out temporarytime))
                    _startDateHVRLocal = new DateTime(temporarytime.Year, temporarytime.Month, temporarytime.Day, temporarytime.Hour, temporarytime.Minute, temporarytime.Second, DateTimeKind.Local);
            }
        }

        [DataMember]
        [XmlElement("IMAGEHEIGHT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ImageHeight
        {
            get { return _imageHeight; }
            // Negative sizes are dropped and the old value kept; this applies to width too. A
            // value of 0 means no limit on that side, as HasSizeRestriction shows.
            set { if (value >= 0) _imageHeight = value; }
        }
        [XmlElement("IMAGEWIDTH", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ImageWidth
        {
            get { return _imageWidth; }
            set { if (value >= 0) _imageWidth = value; }
        }

        [DataMember]
        [XmlElement("NATIVE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int NativeFormatInt
        {
            get
            {
                if (_nativeFormat)
                    return 1;
                else
                    return 0;
            }
            // Any non-zero value, not only 1, turns native format on; the getter writes back only
            // 0 or 1.
            set { _nativeFormat = value == 0 ? false : true; }
        }
        [DataMember]
        [XmlElement("VTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int FormatTypeINT
        {
            get { return (int)_vtype; }
            set
            {
                // Numbers that are not members of VideoRequestVideoType are ignored, so a bad
                // VTYPE leaves the default JPEG or the last valid type in place.
                if (Enum.IsDefined(typeof(VideoRequestVideoType), value))
                    _vtype = EnumUtils.NumToEnum<VideoRequestVideoType>(value);
            }
        }
        [DataMember]
        [XmlElement("REPEATSEC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int RepeatFrequencySeconds
        {
            get { return _repeatInSeconds; }
            // Negative intervals are ignored, while 0 is accepted.
            set { if (value >= 0) _repeatInSeconds = value; }
        }

        [XmlElement("FORCEREFRESH", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ForceRefreshINT
        {
            get
            {
                if (_forceRefresh)
                    return 1;
                else
                    return 0;
            }
            // As with NATIVE, any non-zero int sets the flag; ForceRefresh below is the bool view
            // of the same field.
            set { _forceRefresh = value == 0 ? false : true; }
        }
        [XmlIgnore]
        public bool ForceRefresh
        {
            get { return _forceRefresh; }
            set { _forceRefresh = value; }
        }
        [XmlIgnore]
        public DateTime ImageTime
        {
            get { return _imageTime; }
            set { _imageTime = value; }
        }

        [XmlIgnore]
        public bool HasSizeRestriction
        {
            get
            {
                // Native format overrides sizes: with native on, a requested width of 640 still
                // yields false. With native off, either dimension above zero is enough, so height
                // 0 and width 320 gives true.
                if (!IsInNativeFormat)
                    if ((this.ImageHeight > 0) || (this.ImageWidth > 0))
                        return true;

                return false;
            }
        }

        [XmlIgnore]
        public bool IsInNativeFormat
        {
            get { return _nativeFormat; }
            set { _nativeFormat = value; }
        }

        [XmlIgnore]
        public bool IsImageFullSize
        {
            get
            {
                // Full size means that neither scaling nor a region of interest from the base
                // class applies.
                if (HasSizeRestriction || HasValidROI)
                    return false;
                return true;
            }
        }

        [XmlIgnore]
        public DateTime StartDateTimeHVRLocaldt
        {
            get { return _startDateHVRLocal; }
            set { _startDateHVRLocal = value; }
        }
        [XmlIgnore]
        public virtual VideoRequestVideoType FormatType
        {
            get { return _vtype; }
            set { _vtype = value; }
        }

        public HVRImageRequest()
        {
        }

        /// <summary>
        /// Copies through the public setters, so the non-negative checks run again. The start time
        /// goes through the DateTime property, which keeps its Kind and ticks instead of
        /// round-tripping through the whole-second string.
        /// </summary>
        public HVRImageRequest(HVRImageRequest copyMe)
            : base((VideoROI)copyMe)
        {
            this.MinToLocal = copyMe.MinToLocal;
            this.CameraIDOnHVR = copyMe.CameraIDOnHVR;
            this.StartDateTimeHVRLocaldt = copyMe.StartDateTimeHVRLocaldt;
            this.ImageHeight = copyMe.ImageHeight;
            this.ImageWidth = copyMe.ImageWidth;
            this.IsInNativeFormat = copyMe.IsInNativeFormat;
            this.FormatType = copyMe.FormatType;
            this.ForceRefresh = copyMe.ForceRefresh;
            this.ImageTime = copyMe.ImageTime;
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRImageRequest"; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The element order is this class's own elements first, then the base VideoROI
                // content. Most of these hand-built tags differ in case from the XmlElement names,
                // so the two serialization paths must be edited separately.
                return MinToLocalXML + CameraIDOnHVRXML + StartXML + ImageHeightXML + ImageWidthXML + NativeFormatIntXML + FormatTypeINTXML + RepeatFrequencySecondsXML + ForceRefreshINTXML + base.XMLStringInternal;
            }
        }
        [XmlIgnore]

        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRImageRequest; }
        }
        #region XML Serialization Helper

        private string ForceRefreshINTXML
        {
            get { return "<ForceRefresh>" + ForceRefreshINT.ToString() + "</ForceRefresh>"; }
        }
        private string RepeatFrequencySecondsXML
        {
            get { return "<RepeatSec>" + RepeatFrequencySeconds.ToString() + "</RepeatSec>"; }
        }
        private string FormatTypeINTXML
        {
            get { return "<VTYPE>" + FormatTypeINT.ToString() + "</VTYPE>"; }
        }
        private string NativeFormatIntXML
        {
            get { return "<Native>" + NativeFormatInt.ToString() + "</Native>"; }
        }
        private string ImageWidthXML
        {
            get { return "<ImageWidth>" + ImageWidth.ToString() + "</ImageWidth>"; }
        }
        private string ImageHeightXML
        {
            get { return "<ImageHeight>" + ImageHeight.ToString() + "</ImageHeight>"; }
        }
        private string MinToLocalXML
        {
            get { return "<MinToLocal>" + MinToLocal.ToString() + "</MinToLocal>"; }
        }
        private string CameraIDOnHVRXML
        {
            get { return "<CameraIDOnHVR>" + CameraIDOnHVR.ToString() + "</CameraIDOnHVR>"; }
        }
        private string StartXML
        {
            // The start string is embedded without escaping; its fixed format produces only
            // digits, dashes, a space and colons.
            get { return "<Start>" + StartDateTimeHVRLocal + "</Start>"; }
        }
        #endregion
    }

}
