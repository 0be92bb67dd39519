/*
 * Holds the settings and identity of one camera as seen by an HVR, and turns them into XML in two
 * separate ways. The XmlElement attributes give XmlSerializer upper-case element names.
 * XMLStringInternal instead joins hand-built fragments that mostly use mixed-case tags, after the
 * base class's own fragment. The class also compares two states. IsEqual gives a yes-or-no answer,
 * and GetLogEntriesForChangedData turns each differing field into a CentralLog row. Several string
 * setters trim their input, so a null passed to them throws rather than being stored.
 */
using System;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// XmlSerializer uses the root name HVRCAMERASTATE, while the hand-built XML path takes its
    /// class tag from XMLClassTag, which returns "HVRCameraState"; the two paths do not share
    /// names.
    /// </summary>
    [XmlRootAttribute("HVRCAMERASTATE")]
    public class HVRCameraState : HVRCameraVideoStatus
    {
        #region Privates
        /// <summary>
        /// Backs both CameraDeleted and CameraDeletedINT, so the bool and the 0/1 integer form
        /// always agree.
        /// </summary>
        private bool _cameraDeleted = false;
        private Int16 _brightness = 0;
        private Int16 _contrast = 0;
        /// <summary>
        /// Empty by default, which the hand-built XML writes as a self-closing FrameRate element.
        /// </summary>
        private string _frameRate = "";
        private string _frameSize = "";
        private Int16 _hue = 0;
        private Int16 _keyFrameFreq = 0;
        private string _modeldesc = "";
        private int _modelID = 0;
        private Int16 _quality = 0;
        private Int16 _saturation = 0;
        private Int16 _sharpness = 0;
        /// <summary>
        /// Raw stream type code, kept as an int so values outside the CameraStreamType enum can
        /// still be stored through StreamTypeINT and read back unchanged.
        /// </summary>
        private int _streamtype = 0;
        private string _vendordesc = "";
        private int _motionWidth = 0;
        private int _motionHeight = 0;
        private Int16 _motionGlobalSensitivity = 0;
        private Int16 _motionGlobalThreshold = 0;
        private int _boardID = 0;
        private int _channelID = 0;
        private Int16 _preAlarm = 0;
        private Int16 _postAlarm = 0;
        private Int16 _preMotion = 0;
        private Int16 _postMotion = 0;
        private int _port = 0;
        private int _cameraType = 0;
        private string _ipAddress = "";
        private int _sequence = 0;
        /// <summary>
        /// Shared by Last10Set and Last10SetInt, the bool view and the 0/1 view used for XML.
        /// </summary>
        private bool _last10Set = false;
        private string _cameraModel = "";
        private string _firmware = "";
        private string _macAddress = "";
        private string _serialNum = "";
        #endregion //Privates

        #region Properties
        #region XML Serialization Properties
        #region Motion properties

        /// <summary>
        /// Each serialized property in these regions names its element in upper case, such as
        /// MOTIONHEIGHT. The hand-built fragment further down writes MotionHeight instead, so
        /// renaming one form does not change the other.
        /// </summary>
        [XmlElement("MOTIONHEIGHT", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MotionHeight
        {
            get { return _motionHeight; }
            set
            {
                _motionHeight = value;
            }
        }

        [XmlElement("MOTIONWIDTH", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MotionWidth
        {
            get { return _motionWidth; }
            set
            {
                _motionWidth = value;
            }
        }

        [XmlElement("GLOBALSENSITIVITY", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 GlobalSensitivity
        {
            get { return _motionGlobalSensitivity; }
            set { _motionGlobalSensitivity = value; }
        }

        [XmlElement("GLOBALTHRESHOLD", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 GlobalThreshold
        {
            get { return _motionGlobalThreshold; }
            set { _motionGlobalThreshold = value; }
        }

        #endregion

        [XmlElement("BOARDID", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int BoardID
        {
            get { return _boardID; }
            set { _boardID = value; }
        }

        [XmlElement("CHANNELID", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ChannelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }

        [XmlElement("PREALARM", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 PreAlarm
        {
            get { return _preAlarm; }
            set { _preAlarm = value; }
        }

        [XmlElement("POSTALARM", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 PostAlarm
        {
            get { return _postAlarm; }
            set { _postAlarm = value; }
        }

        [XmlElement("PREMOTION", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 PreMotion
        {
            get { return _preMotion; }
            set { _preMotion = value; }
        }

        [XmlElement("POSTMOTION", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 PostMotion
        {
            get { return _postMotion; }
            set { _postMotion = value; }
        }

        [XmlElement("PORT", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        [XmlElement("CAMERATYPE", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CameraType
        {
            get { return _cameraType; }
            set { _cameraType = value; }
        }

        [XmlElement("IP", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string IPAddress
        {
            get { return _ipAddress; }
            // Trims on set, so an address made only of spaces is stored as "" and IPAddressXML
            // then writes a self-closing IP element; a null value throws in Trim.
            set { _ipAddress = value.Trim(); }
        }

        [XmlElement("SEQUENCE", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        /// <summary>
        /// Any nonzero value counts as set: assigning 5 stores true and the getter then returns 1,
        /// so the original number is not kept.
        /// </summary>
        [XmlElement("L10", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int Last10SetInt
        {
            get
            {
                if (_last10Set)
                    return 1;
                return 0;
            }
            set
            {
                if (value == 0)
                    _last10Set = false;
                else
                    _last10Set = true;
            }
        }

        [XmlElement("CAMMODEL", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string CameraModel
        {
            get { return _cameraModel; }
            set { _cameraModel = value.Trim(); }
        }

        [XmlElement("FWARE", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string FirmwareVersion
        {
            get { return _firmware; }
            set { _firmware = value.Trim(); }
        }

        [XmlElement("MACADDR", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string MACAddress
        {
            get { return _macAddress; }
            // Unlike the other identity strings, this setter does not trim, so surrounding spaces
            // are kept and are compared in IsEqual.
            set { _macAddress = value; }
        }

        /// <summary>
        /// The element name CSUM is what XmlSerializer reads and writes for SerialNumber, and
        /// SerialNumberXML uses the same tag.
        /// </summary>
        [XmlElement("CSUM", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string SerialNumber
        {
            get { return _serialNum; }
            set { _serialNum = value.Trim(); }
        }
        #endregion //XML Serialization Properties
        #region Non-serialized Properties

        [XmlIgnore]
        public bool Last10Set
        {
            get { return _last10Set; }
            set { _last10Set = value; }
        }

        /// <summary>
        /// Treated as true as soon as any one of stream type, model ID or vendor text is present.
        /// IsEqual uses it to decide whether the detailed video settings need comparing at all.
        /// </summary>
        [XmlIgnore]
        public bool CameraHasDetails
        {
            get
            {
                if (StreamTypeINT != 0)
                    return true;
                if (ModelID != 0)
                    return true;
                // VendorDescription is stored untrimmed, so it is trimmed here. A vendor of "  "
                // with stream type 0 and model ID 0 therefore gives false.
                if (VendorDescription.Trim() != "")
                    return true;
                return false;
            }
        }

        #endregion //Non-serialized Properties
        #region XML String Methods

        /// <summary>
        /// Each member in this region returns one XML element as a string, for XMLStringInternal to
        /// join together; these members are never serialized themselves.
        /// </summary>
        private string CameraDeletedINTXML
        {
            get { return "<CameraDeleted>" + CameraDeletedINT.ToString() + "</CameraDeleted>"; }
        }

        private string BrightnessXML
        {
            get { return "<Brightness>" + _brightness.ToString() + "</Brightness>"; }
        }

        private string ContrastXML
        {
            get { return "<Contrast>" + _contrast.ToString() + "</Contrast>"; }
        }

        private string SaturationXML
        {
            get { return "<Saturation>" + _saturation.ToString() + "</Saturation>"; }
        }

        private string HueXML
        {
            get { return "<Hue>" + _hue.ToString() + "</Hue>"; }
        }

        private string SharpnessXML
        {
            get { return "<Sharpness>" + _sharpness.ToString() + "</Sharpness>"; }
        }

        private string FrameRateXML
        {
            get
            {
                // An empty value produces a self-closing element rather than an empty pair of
                // tags; the other string fragments below follow the same pattern.
                if (_frameRate == "")
                {
                    return "<FrameRate />";
                }
                return "<FrameRate>" + _frameRate + "</FrameRate>";
            }
        }

        private string QualityXML
        {
            get
            {
                return "<Quality>" + _quality.ToString() + "</Quality>";
            }
        }

        private string FrameSizeXML
        {
            get
            {
                if (_frameSize == "")
                {
                    return "<FrameSize />";
                }
                return "<FrameSize>" + _frameSize + "</FrameSize>";
            }
        }

        private string KeyFrameFrequencyXML
        {
            get
            {
                return "<KeyFrame>" + _keyFrameFreq.ToString() + "</KeyFrame>";
            }
        }

        private string IPModelIDXML
        {
            get { return "<ModelID>" + _modelID.ToString() + "</ModelID>"; }
        }

        private string IPStreamTypeXML
        {
            get { return "<StreamType>" + _streamtype.ToString() + "</StreamType>"; }
        }

        private string IPModelDescriptionXML
        {
            get
            {
                if (_modeldesc == "")
                {
                    return "<ModelDesc />";
                }
                // The model description is passed through XMLHelper.XMLFriendlyString before it is
                // placed between the tags.
                string tmp = XMLHelper.XMLFriendlyString(_modeldesc);
                return "<ModelDesc>" + tmp + "</ModelDesc>";
            }
        }

        private string VendorDescriptionXML
        {
            get
            {
                // Reads through the property, which is not trimmed, so a value made only of spaces
                // is not empty here and is escaped and written out as is.
                if (VendorDescription == "")
                    return "<VendorDesc />";

                string tmp = XMLHelper.XMLFriendlyString(VendorDescription);

                return "<VendorDesc>" + tmp + "</VendorDesc>";
            }
        }

        private string MotionWidthXML
        {
            get
            {
                return "<MotionWidth>" + MotionWidth.ToString() + "</MotionWidth>";
            }
        }

        private string MotionHeightXML
        {
            get
            {
                return "<MotionHeight>" + MotionHeight.ToString() + "</MotionHeight>";
            }
        }

        private string GlobalSensitivityXML
        {
            get
            {
                return "<GlobalSensitivity>" + GlobalSensitivity.ToString() + "</GlobalSensitivity>";

            }
        }

        private string GlobalThresholdXML
        {
            get
            {
                return "<GlobalThreshold>" + GlobalThreshold.ToString() + "</GlobalThreshold>";

            }
        }

        private string BoardIDXML
        {
            get
            {
                return "<BoardID>" + BoardID.ToString() + "</BoardID>";
            }
        }

        private string ChannelIDXML
        {
            get
            {
                return "<ChannelID>" + ChannelID.ToString() + "</ChannelID>";
            }
        }

        private string PreAlarmXML
        {
            get
            {
                return "<PreAlarm>" + PreAlarm.ToString() + "</PreAlarm>";
            }
        }

        private string PostAlarmXML
        {
            get
            {
                return "<PostAlarm>" + PostAlarm.ToString() + "</PostAlarm>";
            }
        }

        private string PreMotionXML
        {
            get
            {
                return "<PreMotion>" + PreMotion.ToString() + "</PreMotion>";
            }
        }

        private string PostMotionXML
        {
            get
            {
                return "<PostMotion>" + PostMotion.ToString() + "</PostMotion>";
            }
        }

        private string PortXML
        {
            get
            {
                return "<Port>" + Port.ToString() + "</Port>";
            }
        }

        private string CameraTypeXML
        {
            get
            {
                return "<CameraType>" + CameraType.ToString() + "</CameraType>";
            }
        }

        private string IPAddressXML
        {
            get
            {
                // The IP text is placed between the tags without passing through
                // XMLHelper.XMLFriendlyString.
                if (IPAddress == "")
                    return "<IP />";
                return "<IP>" + IPAddress + "</IP>";
            }
        }

        private string SequenceXML
        {
            get
            {
                return "<Sequence>" + Sequence.ToString() + "</Sequence>";
            }
        }

        /// <summary>
        /// Written through Last10SetInt, so the element always holds 0 or 1.
        /// </summary>
        private string Last10SetIntXML
        {
            get
            {
                return "<L10>" + Last10SetInt.ToString() + "</L10>";
            }
        }

        private string CameraModelXML
        {
            get
            {
                if (CameraModel == "")
                {
                    return "<CAMMODEL />";
                }
                return "<CAMMODEL>" + XMLHelper.XMLFriendlyString(CameraModel) + "</CAMMODEL>";
            }
        }

        private string FirmwareVersionXML
        {
            get
            {
                if (FirmwareVersion == "")
                {
                    return "<FWARE />";
                }
                return "<FWARE>" + XMLHelper.XMLFriendlyString(FirmwareVersion) + "</FWARE>";
            }
        }

        private string MACAddressXML
        {
            get
            {
                if (MACAddress == "")
                {
                    return "<MACADDR />";
                }
                return "<MACADDR>" + XMLHelper.XMLFriendlyString(MACAddress) + "</MACADDR>";
            }
        }

        private string SerialNumberXML
        {
            get
            {
                if (SerialNumber == "")
                {
                    return "<CSUM />";
                }
                return "<CSUM>" + XMLHelper.XMLFriendlyString(SerialNumber) + "</CSUM>";
            }
        }


        #endregion //XML String Methods
        #endregion //Properties

        #region Constructors
        /// <summary>
        /// All fields keep their defaults: zeros, empty strings and false for deleted and L10.
        /// </summary>
        public HVRCameraState()
            : base()
        {
        }

        /// <summary>
        /// This is a copy constructor. Fields without trimming or side effects are copied directly;
        /// the others go through their setters, which trim again. CameraModel is copied the same way.
        /// </summary>
        public HVRCameraState(HVRCameraState c)
            : base(c)
        {
            _cameraDeleted = c.CameraDeleted;
            _brightness = c.Brightness;
            _contrast = c.Contrast;
            _frameRate = c.FrameRate;
            _frameSize = c.FrameSize;
            _hue = c.Hue;
            _keyFrameFreq = c.KeyFrameFrequency;
            ModelDescription = c.ModelDescription;
            ModelID = c.ModelID;
            _quality = c.Quality;
            _saturation = c.Saturation;
            _sharpness = c.Sharpness;
            _streamtype = c.StreamTypeINT;
            VendorDescription = c.VendorDescription;
            MotionHeight = c.MotionHeight;
            MotionWidth = c.MotionWidth;
            GlobalSensitivity = c.GlobalSensitivity;
            GlobalThreshold = c.GlobalThreshold;
            BoardID = c.BoardID;
            ChannelID = c.ChannelID;
            PreAlarm = c.PreAlarm;
            PostAlarm = c.PostAlarm;
            PreMotion = c.PreMotion;
            PostMotion = c.PostMotion;
            Port = c.Port;
            CameraType = c.CameraType;
            IPAddress = c.IPAddress;
            Sequence = c.Sequence;
            Last10Set = c.Last10Set;
            CameraModel = c.CameraModel;
            FirmwareVersion = c.FirmwareVersion;
            MACAddress = c.MACAddress;
            SerialNumber = c.SerialNumber;
        }

        public HVRCameraState(string camname, int camid, int cameraNumber)
            : base(camname, camid, cameraNumber) { }

        public HVRCameraState(string camname, int camid, bool hasLiveVideo, int cameraNumber)
            : base(camname, camid, hasLiveVideo, cameraNumber) { }

        /// <summary>
        /// Only this overload sets the deleted flag; the two overloads above leave it false.
        /// </summary>
        public HVRCameraState(string camname, int camid, bool hasLiveVideo, bool cameraDeleted, int cameraNumber)
            : base(camname, camid, hasLiveVideo, cameraNumber)
        {
            _cameraDeleted = cameraDeleted;
        }
        #endregion //Constructors
        #region Instance Methods
        /// <summary>
        /// Compares identity first: deleted flag, number, HVR ID, name and whether details exist.
        /// The parameter must not be null, since its members are read straight away. Motion, board,
        /// channel, alarm, port, camera type, IP, sequence, L10 and camera model are not part of
        /// the comparison.
        /// </summary>
        public bool IsEqual(HVRCameraState test)
        {
            if (test.CameraDeleted != CameraDeleted)
                return false;
            if (test.CameraNumber != CameraNumber)
                return false;
            if (test.CameraIDOnHVR != CameraIDOnHVR)
                return false;
            if (test.CameraName != CameraName)
                return false;
            if (test.CameraHasDetails != this.CameraHasDetails)
                return false;
            // Both sides agree on CameraHasDetails at this point. If neither has details, the
            // video settings are not compared, so two detail-less states with different brightness
            // still count as equal.
            if (!CameraHasDetails)
                return true;
            if (test.Brightness != this.Brightness)
                return false;
            if (test.Contrast != this.Contrast)
                return false;
            if (test.FrameRate != this.FrameRate)
                return false;
            if (test.FrameSize != this.FrameSize)
                return false;
            if (test.Hue != this.Hue)
                return false;
            if (test.ModelDescription != this.ModelDescription)
                return false;
            if (test.ModelID != this.ModelID)
                return false;
            if (test.StreamTypeINT != this.StreamTypeINT)
                return false;
            if (test.KeyFrameFrequency != this.KeyFrameFrequency)
                return false;
            // LiveVideoOK comes from the base class and is checked only when details exist.
            if (test.LiveVideoOK != this.LiveVideoOK)
                return false;
            if (test.Quality != this.Quality)
                return false;
            if (test.Saturation != this.Saturation)
                return false;
            if (test.Sharpness != this.Sharpness)
                return false;
            if (test.VendorDescription != this.VendorDescription)
                return false;
            if (test.FirmwareVersion != this.FirmwareVersion)
                return false;
            if (test.MACAddress != this.MACAddress)
                return false;
            if (test.SerialNumber != this.SerialNumber)
                return false;
            return true;
        }

        /// <summary>
        /// Treats this object as the old state and compareMe as the new one, as the "from ... to
        /// ..." messages show. It adds one log row for each field that differs, in a fixed order,
        /// and adds no rows when none of the checked fields differ. Camera names in the messages
        /// come from compareMe.
        /// </summary>
        public EventInfo GetLogEntriesForChangedData(HVRCameraState compareMe)
        {
            EventInfo ei = new EventInfo();

            if (compareMe.Brightness != this.Brightness)
            {
                // Each change becomes its own CentralLog, so three changed fields give three rows.
                ei.AddEventInfoRow(getCentralLogInstance("Brightness changed for camera " + compareMe.CameraName));
            }
            if (compareMe.CameraName != this.CameraName)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Camera name change from " + this.CameraName + " to " + compareMe.CameraName));
            }
            if (compareMe.Contrast != this.Contrast)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Contrast changed for camera " + compareMe.CameraName));
            }
            if (compareMe.FrameRate != this.FrameRate)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Frame rate changed for camera " + compareMe.CameraName));
            }
            if (compareMe.FrameSize != this.FrameSize)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Frame size changed for camera " + compareMe.CameraName));
            }
            if (compareMe.Hue != this.Hue)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Hue changed for camera " + compareMe.CameraName));
            }
            if (compareMe.ModelID != this.ModelID)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Camera model changed for camera " + compareMe.CameraName));
            }
            if (compareMe.StreamTypeINT != this.StreamTypeINT)
            {
                // Descriptions come from StreamTypeDescription, so a code outside the enum shows
                // as an empty string in the message, for example "changed from  to MJPEG".
                string thisST = this.StreamTypeDescription;
                string compST = compareMe.StreamTypeDescription;
                ei.AddEventInfoRow(getCentralLogInstance("Camera " + compareMe.CameraName + " changed from " + thisST + " to " + compST));
            }
            if (compareMe.Quality != this.Quality)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Quality changed for camera " + compareMe.CameraName));
            }
            if (compareMe.Saturation != this.Saturation)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Saturation changed for camera " + compareMe.CameraName));
            }
            if (compareMe.Sharpness != this.Sharpness)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Sharpness changed for camera " + compareMe.CameraName));
            }
            if (compareMe.VendorDescription != this.VendorDescription)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Camera " + compareMe.CameraName + " changed from " + this.VendorDescription + " to " + compareMe.VendorDescription));
            }
            if (compareMe.CameraNumber != this.CameraNumber)
            {
                // CameraNumber is logged here even though the name and number are identity fields
                // in IsEqual.
                ei.AddEventInfoRow(getCentralLogInstance("Camera Number changed from " + this.CameraNumber.ToString() + " to " + compareMe.CameraNumber.ToString()));
            }
            if (compareMe.FirmwareVersion != this.FirmwareVersion)
            {
                ei.AddEventInfoRow(getCentralLogInstance("Camera firmware from " + this.FirmwareVersion + " to " + compareMe.FirmwareVersion));
            }
            return ei;
        }

        /// <summary>
        /// Builds one informational system-log entry with the source "SYSTEM". The time is taken
        /// from DateTime.UtcNow when the entry is built, so entries from one comparison can differ
        /// slightly in time.
        /// </summary>
        private CentralLog getCentralLogInstance(string changeDesc)
        {
            CentralLog cl = new CentralLog(
                CentralLogCategoryEnum.Systeminfo,
                CentralLogTypeEnum.Informational,
                changeDesc,
                "SYSTEM",
                DateTime.UtcNow,
                HVRLogEntryEnum.SystemLog);
            return cl;
        }
        #endregion //Instance Methods
        #region Class Properties
        [XmlIgnore]
        public bool CameraDeleted
        {
            get { return _cameraDeleted; }
            set { _cameraDeleted = value; }
        }

        [XmlIgnore]
        public CameraStreamType StreamType
        {
            get
            {
                // Codes that are not defined in CameraStreamType read back as Unknown_or_Not_Set,
                // while StreamTypeINT still returns the raw number.
                if (Enum.IsDefined(typeof(CameraStreamType), _streamtype))
                    return BelriMex.Utility.General.NumToEnum<CameraStreamType>(_streamtype);
                return CameraStreamType.Unknown_or_Not_Set;
            }
            set
            {
                // An undefined enum value, such as (CameraStreamType)999, is ignored and the
                // previous code stays in place; no exception is raised.
                if (Enum.IsDefined(typeof(CameraStreamType), value))
                {
                    _streamtype = (int)value;
                }
            }
        }

        [XmlIgnore]
        public string StreamTypeDescription
        {
            get
            {
                CameraStreamType cst = this.StreamType;
                // Maps the known stream types to display text; Unknown_or_Not_Set and any other
                // value give "".
                switch (cst)
                {
                    case CameraStreamType.CC_SAMPLETYPE_MJPEG: return "MJPEG";
                    case CameraStreamType.CC_SAMPLETYPE_MPEG4: return "MPEG-4";
                    case CameraStreamType.CC_SAMPLETYPE_MPEG4AVC: return "H.264";
                    case CameraStreamType.CC_SAMPLETYPE_UNCOMPRESSEDVIDEO: return "Uncompressed";
                    case CameraStreamType.CC_SAMPLETYPE_UNCOMPRESSEDVIDEO_YUY2: return "Uncompressed YUY2";
                    default: return "";
                }
            }
        }
        #endregion //Class Properties
        #region XMLSerialization Properties
        /// <summary>
        /// XML form of CameraDeleted. CameraDeleted itself is XmlIgnore, so this 0/1 integer is the
        /// only way the flag travels through XmlSerializer.
        /// </summary>
        [XmlElement("CAMERADELETED", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CameraDeletedINT
        {
            get
            {
                if (_cameraDeleted)
                    return 1;
                return 0;
            }
            set
            {
                // Any nonzero number, including a negative one, marks the camera as deleted.
                if (value == 0)
                    _cameraDeleted = false;
                else
                    _cameraDeleted = true;
            }
        }

        [XmlElement("BRIGHTNESS", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        [XmlElement("CONTRAST", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 Contrast
        {
            get { return _contrast; }
            set { _contrast = value; }
        }

        [XmlElement("SATURATION", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 Saturation
        {
            get { return _saturation; }
            set { _saturation = value; }
        }

        [XmlElement("HUE", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 Hue
        {
            get { return _hue; }
            set { _hue = value; }
        }

        [XmlElement("SHARPNESS", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 Sharpness
        {
            get { return _sharpness; }
            set { _sharpness = value; }
        }

        [XmlElement("FRAMERATE", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string FrameRate
        {
            get { return _frameRate; }
            set { _frameRate = value.Trim(); }
        }

        [XmlElement("QUALITY", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 Quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        [XmlElement("FRAMESIZE", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string FrameSize
        {
            get { return _frameSize; }
            set { _frameSize = value.Trim(); }
        }

        [XmlElement("KEYFRAME", typeof(Int16), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
        public Int16 KeyFrameFrequency
        {
            get { return _keyFrameFreq; }
            set { _keyFrameFreq = value; }
        }

        [XmlElement("MODELID", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ModelID
        {
            get { return _modelID; }
            set { _modelID = value; }
        }

        [XmlElement("STREAMTYPE", typeof(int), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int StreamTypeINT
        {
            get { return _streamtype; }
            set { _streamtype = value; }
        }

        [XmlElement("MODELDESC", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string ModelDescription
        {
            get { return _modeldesc; }
            set { _modeldesc = value.Trim(); }
        }

        [XmlElement("VENDORDESC", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string VendorDescription
        {
            get { return _vendordesc; }
            // Not trimmed on set, unlike ModelDescription, so CameraHasDetails and
            // VendorDescriptionXML trim or escape it themselves.
            set { _vendordesc = value; }
        }
        #endregion //XMLSerialization Properties
        #region XML Derived Property Definitions
        /// <summary>
        /// Names the class for the hand-built XML path, separate from the XmlRoot name.
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRCameraState"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The base class fragment comes first, then this class's elements in a fixed
                // order. The result has no enclosing element of its own; each fragment handles its
                // empty case and the string fields it escapes.
                string rVal = 
                    base.XMLStringInternal +
                    this.CameraDeletedINTXML +
                    this.BrightnessXML +
                    this.ContrastXML +
                    this.SaturationXML +
                    this.HueXML +
                    this.SharpnessXML +
                    this.FrameRateXML +
                    this.QualityXML +
                    this.FrameSizeXML +
                    this.KeyFrameFrequencyXML +
                    this.IPModelIDXML +
                    this.IPStreamTypeXML +
                    this.IPModelDescriptionXML +
                    this.VendorDescriptionXML +
                    this.MotionWidthXML +
                    this.MotionHeightXML +
                    this.GlobalSensitivityXML +
                    this.GlobalThresholdXML +
                    this.BoardIDXML +
                    this.ChannelIDXML +
                    this.PreAlarmXML +
                    this.PostAlarmXML +
                    this.PreMotionXML +
                    this.PostMotionXML +
                    this.PortXML +
                    this.CameraTypeXML +
                    this.IPAddressXML +
                    this.SequenceXML +
                    this.Last10SetIntXML +
                    this.CameraModelXML +
                    this.FirmwareVersionXML +
                    this.MACAddressXML +
                    this.SerialNumberXML;
                return rVal;
            }
        }
        #endregion //XML Derived Property Definitions
    }
}
