using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// Class to hold serialized Camera_SecondStreamSettings objects
    /// </summary>
    [Serializable()]
    public class CameraSecondStreamSettings
    {
        /// <summary>
        /// Second-stream settings for one camera. The copy constructor reads the fields directly,
        /// so the "0" defaults for frame rate and frame size are not applied to the copy.
        /// </summary>
        private Boolean m_enabled;
        private string m_frameRate;
        private Int16 m_quality;
        private string m_frameSize;
        private Int16 m_keyFrameFrequency;
        private int m_StreamType;
        private int m_nCameraID;

        public CameraSecondStreamSettings()
        {
        }

        public CameraSecondStreamSettings(CameraSecondStreamSettings obj)
        {
            // Copies the raw fields. A null frame rate or frame size stays null until its getter
            // is read.
            m_enabled = obj.m_enabled;
            m_frameRate = obj.m_frameRate;
            m_quality = obj.m_quality;
            m_frameSize = obj.m_frameSize;
            m_keyFrameFrequency = obj.m_keyFrameFrequency;
            m_StreamType = obj.m_StreamType;
            m_nCameraID = obj.m_nCameraID;
        }

        /// <summary>
        /// Gets/Sets whether second stream is enabled
        /// </summary>
        public Boolean Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Gets/Sets FrameRate of video
        /// </summary>
        public string FrameRate
        {
            get
            {
                // Returns "0" when no frame rate is set. The getter also writes it back, so
                // reading the property changes the stored value.
                if (string.IsNullOrEmpty(m_frameRate))
                {
                    m_frameRate = "0";
                }

                return m_frameRate;
            }
            set { m_frameRate = value; }
        }
        /// <summary>
        /// Gets/Sets video quality. 0 is lowest and 8 is highest
        /// </summary>
        public Int16 Quality
        {
            // The 0–8 range is not enforced. Any Int16 is stored.
            get { return m_quality; }
            set { m_quality = value; }
        }

        public string FrameSize
        {
            get 
            {
                // Same lazy "0" default as FrameRate, and it is written back on the first read.
                if (string.IsNullOrEmpty(m_frameSize))
                {
                    m_frameSize = "0";
                }

                return m_frameSize;
            }
            set { m_frameSize = value; }
        }

        public Int16 KeyFrameFrequency
        {
            get { return m_keyFrameFrequency; }
            set { m_keyFrameFrequency = value; }
        }

        public int StreamType
        {
            get { return m_StreamType; }
            set { m_StreamType = value; }
        }

        public int CameraID
        {
            get { return m_nCameraID; }
            set { m_nCameraID = value; }
        }
    }

    /// <summary>
    /// Analytics Event Type object
    /// </summary>
    [Serializable()]
    public class AnalyticsEventType
    {
        /// <summary>
        /// Analytics Event Type id
        /// </summary>
        private Int16 _id = (Int16)0;
        /// <summary>
        /// An event type, with a system description and a user description. Both are stored
        /// trimmed.
        /// </summary>
        public Int16 ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Analytics Event Type description
        /// </summary>
        private string _desc = "";
        public string Description
        {
            get { return _desc; }
            // Trim() throws on null, so a null description cannot be assigned.
            set { _desc = value.Trim(); }
        }

        /// <summary>
        /// Analytics Event Type user description
        /// </summary>
        private string _userDesc = "";
        public string UserDescription
        {
            get { return _userDesc; }
            // Also throws on null, so the three-argument constructor fails when given a null user
            // description.
            set { _userDesc = value.Trim(); }
        }


        /// <summary>
        /// Creates a new Analytics Event Type object--parameterless constructor
        /// </summary>
        public AnalyticsEventType()
        { }

        /// <summary>
        /// Constructor that is passed an AnalyticsEventType object that will be copied.
        /// This will not copy the reference to the original object--a new object will be
        /// created with its own memory space.
        /// </summary>
        /// <param name="copyMe">AnalyticsEventType object that will be copied</param>
        public AnalyticsEventType(AnalyticsEventType copyMe)
        {
            ID = copyMe.ID;
            // Goes through the setters, so the already-trimmed values are trimmed again. This is
            // harmless because both start as "" and so are never null.
            UserDescription = copyMe.UserDescription;
            Description = copyMe.Description;
        }

        /// <summary>
        /// Creates a new AnalyticsEventType based on the provided values.
        /// </summary>
        /// <param name="analyticsTypeID">EventTypeID for the analytics Event type</param>
        /// <param name="AnalyticsTypeDescription">Description of the analytics Event type</param>
        /// <param name="AnalyticsTypeUserDescription">User Description of the analytics Event type</param>
        public AnalyticsEventType(Int16 analyticsTypeID, 
                                String AnalyticsTypeDescription,
                                String AnalyticsTypeUserDescription)
        {
            ID =  analyticsTypeID;
            Description = AnalyticsTypeDescription;
            UserDescription = AnalyticsTypeUserDescription;
        }

    }

    /// <summary>
    /// Object to hold the an Event generated by the DVR
    /// and stored in the hdvr_system database
    /// </summary>
    [Serializable()]
    public class CentralLogHVR
    {

        /// <summary>
        /// Log ID
        /// </summary>
        private int m_id;
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// An entry that was never set reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_EventDateTime = DateTime.MinValue;
        public DateTime EventDateTime
        {
            get { return m_EventDateTime; }
            set { m_EventDateTime = value; }
        }

        /// <summary>
        /// Log Description
        /// </summary>
        private string m_desc = "";
        public string Description
        {
            get { return m_desc; }
            // Trimmed on assignment. A null value throws.
            set { m_desc = value.Trim(); }
        }

        /// <summary>
        /// Log Source
        /// </summary>
        private string m_source = "";
        public string Source
        {
            get { return m_source; }
            // Trimmed on assignment. A null value throws.
            set { m_source = value.Trim(); }
        }

        /// <summary>
        /// Log type
        /// </summary>
        private int m_type;
        public int Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Log category
        /// </summary>
        private int m_category;
        public int Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        public CentralLogHVR()
        {
        }

        public CentralLogHVR(CentralLogHVR c)
        {
            this.ID = c.ID;
            // Copies through the trimming setters. The source values are never null, because they
            // start as "" and cannot be set to null.
            this.Description = c.Description;
            this.Source = c.Source;
            this.EventDateTime = c.EventDateTime;
            this.Type = c.Type;
            this.Category = c.Category;
        }
    }

    /// <summary>
    /// Object to hold data about a row from the eventtypes table.
    /// </summary>
    /// 
    [Serializable()]
    public class SystemLog
    {
        /// <summary>
        /// Id of the record
        /// </summary>
        private int m_ID;
        /// <summary>
        /// Unlike CentralLogHVR, the strings here are neither trimmed nor defaulted, so Description
        /// and Source can be null.
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Date/Time of the log entry
        /// </summary>
        private DateTime m_EventDateTime;
        public DateTime EventDateTime
        {
            get { return m_EventDateTime; }
            set { m_EventDateTime = value; }
        }

        /// <summary>
        /// Type of system log this is
        /// </summary>
        private short m_Type;
        public short Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        /// <summary>
        /// Category of the system log
        /// </summary>
        private short m_Category;
        public short Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        /// <summary>
        /// short description of the log entry
        /// </summary>
        private string m_Description;
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// id of the user that was logged on when the event occured.
        /// </summary>
        private string m_Source;
        public string Source
        {
            get { return m_Source; }
            set { m_Source = value; }
        }

        public SystemLog()
        {
        }

        public SystemLog(SystemLog obj)
        {
            // Copies field by field. The strings share their references, which is fine because
            // string is immutable.
            this.m_ID = obj.ID;
            this.m_EventDateTime = obj.EventDateTime;
            this.m_Type = obj.Type;
            this.m_Category = obj.Category;
            this.m_Description = obj.Description;
            this.m_Source = obj.Source;
        }
    }

    /// <summary>
    /// Object to hold the various archive settings
    /// </summary>
    [Serializable()]
    public class ArchiveSettings
    {
        /// <summary>
        /// The id of the camera that will be used in the updating process.
        /// </summary>
        private int m_CameraID;
        /// <summary>
        /// Settings for archiving one camera file: its start date, its delete date and an optional
        /// hold.
        /// </summary>
        public int CameraID
        {
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }

        /// <summary>
        /// id of the file that will have the archive settings applied to it.
        /// </summary>
        private int m_FileID;
        public int FileID
        {
            get { return m_FileID; }
            set { m_FileID = value; }
        }

        /// <summary>
        /// date of the file that will have the settings applied to it.
        /// </summary>
        private DateTime m_StartDate;
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        private DateTime m_ArchiveDeleteDate;

        public DateTime ArchiveDeleteDate
        {
            get { return m_ArchiveDeleteDate; }
            set { m_ArchiveDeleteDate = value; }
        }


        /// <summary>
        /// Guid of the hold that will be used in the update.
        /// </summary>
        private string m_HoldID;
        /// <summary>
        /// Stored as given. It is not checked for being a Guid here.
        /// </summary>
        public string HoldID
        {
            get { return m_HoldID; }
            set { m_HoldID = value; }
        }

        private string m_CameraName;

        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public ArchiveSettings()
        {
        }

        /// <summary>
        /// Shallow field copy. No value is validated.
        /// </summary>
        public ArchiveSettings(ArchiveSettings obj)
        {
            this.m_CameraID = obj.CameraID;
            this.m_FileID = obj.FileID;
            this.m_StartDate = obj.StartDate;
            this.m_ArchiveDeleteDate = obj.ArchiveDeleteDate;
            this.m_HoldID = obj.HoldID;
            this.m_CameraName = obj.CameraName;
        }
    }

    /// <summary>
    /// Object to hold the DVR info from the settings table
    /// </summary>
    [Serializable()]
    public class SiteInfo
    {

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public SiteInfo()
        {
            // Goes through the setter, so it also clears the central GUID, the heartbeat, the
            // transaction count, the host and the managed flag.
            this.CentralBitsInstalled = false;
            this.CentralUpdateContinuous = true;
            // Goes through the range-checked setter. 22 is inside 0–23.
            this.CentralUpdateHour = 22;
            this.CentralURL = "";
            this.ConnectMethod = "";
        }

        public SiteInfo(SiteInfo obj)
        {
            this.m_customPortNumber = obj.CustomPortNumber;
            this.m_isCustomPortInUse = obj.IsCustomPortInUse;
            this.m_isCustomPortSupported = obj.IsCustomPortSupported;
            this.m_SiteID = obj.SiteID;
            this.m_Logo = obj.Logo;
            this.m_SiteName = obj.SiteName;
            this.m_SiteAddress = obj.SiteAddress;
            this.m_Transit = obj.Transit;
            this.m_StretchImage = obj.StretchImage;
            this.m_cameraUpdateMinutes = obj.CameraUpdateMinutes;
            this.m_monitorUPS = obj.MonitorUPS;
            // Set through the property so that the clearing side effect runs whenever the source
            // has no central bits. This must come before the check below, which reads
            // m_centralBitsInstalled from this copy.
            this.CentralBitsInstalled = obj.CentralBitsInstalled;
            this.m_antiVirus = obj.AntivirusInstalled;
            // The field names m_anlaytics and AnalyticsToCentral refer to the same setting.
            this.m_anlaytics = obj.AnalyticsToCentral;
            this.m_posalertsToCentralSupported = obj.IsPOSAlertsToCentralSupported;
            this.m_posalertsToCentral = obj.POSAlertstoCentral;

            //central values are only copied when central bits are installed
            if (this.m_centralBitsInstalled)
            {
                // Goes to the field directly, so the value is copied without passing through
                // GUIDOK again.
                this.m_dvrGuid = obj.DVRGUID;
                this.m_transGoingToCentral = obj.TransactionsForCentral;
                // Goes through the setter, so the name is trimmed. A null name on the source would
                // throw here.
                this.UniqueCentralName = obj.UniqueCentralName;
                this.m_centralHeartbeat = obj.HeartbeatToCentral;
                this.m_centralIPDNS = obj.CentralIPDNS;
                // Bypasses the 0–23 check. The source value was already limited by its own setter.
                this.m_centralUpdateHour = obj.CentralUpdateHour;
                this.m_centralUpdateContinuous = obj.CentralUpdateContinuous;
                this.m_managedByCentral = obj.ManagedByCentral;
                this.m_connectMethod = obj.ConnectMethod;
                this.m_centralURL = obj.CentralURL;
                this.m_centralUrlSupported = obj.CentralURLSupported;
                this.m_centralPortNumber = obj.CentralPortNumber;
                this.m_centralPortNumberSupported = obj.CentralPortNumberSupported;
                this.m_saveCentralURLData = obj.CentralURLSaveData;
                this.m_centralProxySupported = obj.CentralProxyServerSupported;
                // Trim() throws when the source's CentralProxyServer is null. The setter prevents
                // that, because it trims and would throw first.
                this.m_centralProxy = obj.CentralProxyServer.Trim();
                this.m_encryptVideo = obj.IsCentralVideoEncrypted;
                this.m_videoEncryptionConfigSupported = obj.IsCentralVideoEncryptConfigSupported;
            }
        }

        /// <summary>
        /// Site ID --SHOULD ALWAYS BE 1
        /// </summary>
        private short m_SiteID;
        public short SiteID
        {
            get { return m_SiteID; }
            set { m_SiteID = value; }
        }

        /// <summary>
        /// Image of site logo
        /// </summary>
        private byte[] m_Logo;
        public byte[] Logo
        {
            get { return m_Logo; }
            set { m_Logo = value; }
        }

        /// <summary>
        /// Name of the Site
        /// </summary>
        private String m_SiteName;
        public String SiteName
        {
            get { return m_SiteName; }
            set { m_SiteName = value; }
        }

        /// <summary>
        /// Address of the site
        /// </summary>
        private String m_SiteAddress;
        public String SiteAddress
        {
            get { return m_SiteAddress; }
            set { m_SiteAddress = value; }
        }

        /// <summary>
        /// Transit number for site. Will be 5 digit number.
        /// </summary>
        private String m_Transit;
        public String Transit
        {
            get { return m_Transit; }
            set { m_Transit = value; }
        }

        /// <summary>
        /// Flag for whether or not the image will be "stretched" or if aspect ratio will be maintained.
        /// </summary>
        private Boolean m_StretchImage;
        public Boolean StretchImage
        {
            get { return m_StretchImage; }
            set { m_StretchImage = value; }
        }

        /// <summary>
        /// Int value of the number of transactions sent in each transmit to central
        /// </summary>
        private int m_transGoingToCentral;
        /// <summary>
        /// Only kept while CentralBitsInstalled is true. Setting that flag to false resets this to
        /// 0.
        /// </summary>
        public int TransactionsForCentral
        {
            get { return m_transGoingToCentral; }
            set { m_transGoingToCentral = value; }
        }

        /// <summary>
        /// Boolean value representing whether or not this system has central bits installed
        /// </summary>
        private bool m_centralBitsInstalled;
        public bool CentralBitsInstalled
        {
            get { return m_centralBitsInstalled; }
            // Setting false clears the central identity and link values. Setting true restores
            // nothing. The URL, connect method, ports and proxy are not cleared.
            set
            {
                m_centralBitsInstalled = value;

                //if this has been uninstalled, clear values
                if (!m_centralBitsInstalled)
                {
                    m_dvrGuid = "";
                    m_transGoingToCentral = 0;
                    m_centralHeartbeat = 0;
                    m_centralIPDNS = "";
                    m_managedByCentral = false;
                }
            }
        }

        /// <summary>
        /// Value representing central heartbeat interval in seconds
        /// </summary>
        private int m_centralHeartbeat;
        /// <summary>
        /// Reset to 0 when CentralBitsInstalled becomes false.
        /// </summary>
        public int HeartbeatToCentral
        {
            get { return m_centralHeartbeat; }
            set { m_centralHeartbeat = value; }
        }

        /// <summary>
        /// Boolean value representing whether or not central bits are installed of the dvr
        /// </summary>
        private bool m_managedByCentral;
        public bool ManagedByCentral
        {
            get { return m_managedByCentral; }
            set { m_managedByCentral = value; }
        }

        /// <summary>
        /// Guid unique to the site/dvr.  This is unique to EVERY DVR and will be created on first install.
        /// Once Central bits are installed and configured with a valid Guid, the GUID against which to search can be 
        /// entered by the customer.
        /// </summary>
        private string m_dvrGuid = "";
        public string DVRGUID
        {
            get { return m_dvrGuid; }
            // An invalid value is ignored without any error, and the previous GUID is kept. A
            // valid value is stored trimmed and uppercased, for example " 0a1b...-... " is stored
            // as "0A1B...-...".
            set
            {
                if (GUIDOK(value))
                {
                    m_dvrGuid = value.Trim().ToUpper();
                }
            }
        }

        public bool DVRGUIDValid
        {
            // False for the initial empty string, and after CentralBitsInstalled has been set to
            // false.
            get { return GUIDOK(m_dvrGuid); }
        }

        /// <summary>
        /// Unique name that can be used by user to know the swreen they are viewing.
        /// </summary>
        private string m_centralName = "";
        public string UniqueCentralName
        {
            get { return m_centralName; }
            // Throws on null.
            set { m_centralName = value.Trim(); }
        }

        /// <summary>
        /// Address of the central host to which the GUI can connect to look at streams
        /// </summary>
        private string m_centralIPDNS = "";
        public string CentralIPDNS
        {
            get { return m_centralIPDNS; }
            // Throws on null. Reset to "" when CentralBitsInstalled becomes false.
            set { m_centralIPDNS = value.Trim(); }
        }

        /// <summary>
        /// Value indicating if central updates
        /// </summary>
        private bool m_centralUpdateContinuous = true;
        public bool CentralUpdateContinuous
        {
            get { return m_centralUpdateContinuous; }
            set { m_centralUpdateContinuous = value; }
        }

        /// <summary>
        /// value representing the hour when central should be updated.
        /// only valid if CentralUpdateConitnual = FALSE
        /// </summary>
        private int m_centralUpdateHour = 22;
        /// <summary>
        /// Valid hours are 0–23. A value outside that range, such as 24 or -1, is ignored and the
        /// previous hour is kept.
        /// </summary>
        public int CentralUpdateHour
        {
            get { return m_centralUpdateHour; }
            set
            {
                if (value >= 0 && value <= 23)
                {
                    m_centralUpdateHour = value;
                }
            }
        }

        /// <summary>
        /// Whether to monitor UPS or not.
        /// </summary>
        private bool m_monitorUPS = true;
        public bool MonitorUPS
        {
            get { return m_monitorUPS; }
            set { m_monitorUPS = value; }
        }

        /// <summary>
        /// Whether DVR(not central) has ANTIVIRUS software installed
        /// </summary>
        private bool m_antiVirus = true;
        public bool AntivirusInstalled
        {
            get { return m_antiVirus; }
            set { m_antiVirus = value; }
        }

        /// <summary>
        /// How many minutes to pause between updating cameras info
        /// </summary>
        private int m_cameraUpdateMinutes = 5;
        public int CameraUpdateMinutes
        {
            get { return m_cameraUpdateMinutes; }
            set { m_cameraUpdateMinutes = value; }
        }

        /// <summary>
        /// True indicates analytics live preview will be sent to central
        /// </summary>
        private bool m_anlaytics = true;
        public bool AnalyticsToCentral
        {
            get { return m_anlaytics; }
            set { m_anlaytics = value; }
        }

        /// <summary>
        /// URL/IPAddress of central server
        /// </summary>
        private string m_centralURL = "";
        public string CentralURL
        {
            get { return m_centralURL; }
            // Stored as given, without trimming, unlike the other central strings.
            set { m_centralURL = value; }
        }

        /// <summary>
        /// Method for connecting to central--will be "web" or "ftp"
        /// </summary>
        private string m_connectMethod = "";
        public string ConnectMethod
        {
            get { return m_connectMethod; }
            set { m_connectMethod = value; }
        }

        /// <summary>
        /// Port number for connecting to central. Default will be 8000.<br></br>
        /// This should be shown in the GUI only if the CentralPortNumberSupport flag is true.
        /// </summary>
        private long m_centralPortNumber = (long)8000;
        /// <summary>
        /// Any long is accepted, including 0, negative numbers and values above 65535.
        /// </summary>
        public long CentralPortNumber
        {
            get { return m_centralPortNumber; }
            set { m_centralPortNumber = value; }
        }

        /// <summary>
        /// Gets/sets whether the central url data needs to be saved on the client computer, or if it is not needed.
        /// </summary>
        private Boolean m_centralUrlSupported;
        public Boolean CentralURLSupported
        {
            get { return m_centralUrlSupported; }
            set { m_centralUrlSupported = value; }
        }

        /// <summary>
        /// Central URL is a number and needs to be saved.
        /// </summary>
        private bool m_saveCentralURLData;
        public bool CentralURLSaveData
        {
            get { return m_saveCentralURLData; }
            set { m_saveCentralURLData = value; }
        }

        /// <summary>
        /// Indicates whether the GUI should show the option to set a port number, or use the default value.
        /// A port number will not always be needed.
        /// </summary>
        private bool m_centralPortNumberSupported;
        public bool CentralPortNumberSupported
        {
            get { return m_centralPortNumberSupported; }
            set { m_centralPortNumberSupported = value; }
        }

        /// <summary>
        /// IP address/URL of proxy server.
        /// This should be shown in the GUI only if CentralProxyServerSupported is TRUE.
        /// </summary>
        private string m_centralProxy = "";
        public string CentralProxyServer
        {
            get { return m_centralProxy; }
            // Trimmed, so a null value throws and the value can never be null.
            set { m_centralProxy = value.Trim(); }
        }

        /// <summary>
        /// Indicates whether the GUI should show the option to set a proxy server, or use no proxy.
        /// A proxy server will not always be needed.
        /// </summary>
        private bool m_centralProxySupported;
        public bool CentralProxyServerSupported
        {
            get { return m_centralProxySupported; }
            set { m_centralProxySupported = value; }
        }

        /// <summary>
        /// True indicates that this DVR should send live POS alerts to central for central display
        /// </summary>
        private bool m_posalertsToCentral;
        public bool POSAlertstoCentral
        {
            get { return m_posalertsToCentral; }
            set { m_posalertsToCentral = value; }
        }

        /// <summary>
        /// True indicates that the version allows sending live POS alerts to central
        /// </summary>
        private bool m_posalertsToCentralSupported;


        /// <summary>
        /// True indicates the version allows for sending live POS alerts to central
        /// </summary>
        public bool IsPOSAlertsToCentralSupported
        {
            get { return m_posalertsToCentralSupported; }
            set { m_posalertsToCentralSupported = value; }
        }


        /// <summary>
        /// true indicates the GUI will allow to modify the custom port.
        /// </summary>
        private bool m_isCustomPortSupported;
        public bool IsCustomPortSupported
        {
            get { return m_isCustomPortSupported; }
            set { m_isCustomPortSupported = value; }
        }

        /// <summary>
        /// Gets/Sets whether custom port is in use
        /// </summary>
        private bool m_isCustomPortInUse;
        public bool IsCustomPortInUse
        {
            get { return m_isCustomPortInUse; }
            set { m_isCustomPortInUse = value; }
        }

        /// <summary>
        /// Custom port that the DVR can listen for feeds on for instances that do not have port
        /// forwarding available and the system uses a dynamic IP. Default is 80.<br></br>
        /// </summary>
        private long m_customPortNumber = (long)80;
        /// <summary>
        /// Values of 0 or less are ignored and the previous port is kept. There is no upper limit.
        /// </summary>
        public long CustomPortNumber
        {
            get { return m_customPortNumber; }
            set
            {
                if (value > 0)
                {
                    m_customPortNumber = value;
                }
            }
        }


        //Whether the dvr will encrypt its video prior to sending it back to central
        private bool m_encryptVideo;
        public bool IsCentralVideoEncrypted
        {
            get { return m_encryptVideo; }
            set { m_encryptVideo = value; }
        }

        //Whether the dvr supports configuring video encryption
        private bool m_videoEncryptionConfigSupported;
        public bool IsCentralVideoEncryptConfigSupported
        {
            get { return m_videoEncryptionConfigSupported; }
            set { m_videoEncryptionConfigSupported = value; }
        }


        /// <summary>
        /// Checks if the passed in string is a valid GUID.
        /// </summary>
        /// <param name="guidToTest">The string to test</param>
        /// <returns>TRUE/FALSE -> is this Guid valid</returns>
        private bool GUIDOK(string guidToTest)
        {
            bool ret = true;

            try
            {
                if (guidToTest.Trim().Length > 0)
                {
                    System.Guid newguid = new Guid(guidToTest.Trim());
                    string t1 = newguid.ToString();
                    // Guid.ToString() emits lowercase, so both sides are uppercased to accept
                    // input in either case.
                    if (t1.ToUpper() != guidToTest.Trim().ToUpper())
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

     
    }
}
