namespace BelriMex.BusinessObjects
{
    using System;
    using System.ComponentModel;

    public enum AnalyticsEventRuleEnum : byte
    {
        zoneEmpty = 255
    };

    public enum AnalyticsEventTypeEnum : byte
    {
        [Description("Unknown Event")]
        unknown = 0,
        [Description("Presence")]
        presence = 1,
        [Description("Enter")]
        enter = 2,
        [Description("Exit")]
        exit = 3,
        [Description("Appear")]
        appear = 4,
        [Description("Disappear")]
        disappear = 5,
        [Description("Stop")]
        stop = 6,
        [Description("Dwell")]
        dwell = 7,
        [Description("Direction")]
        direction = 8,
        [Description("Speed")]
        speed = 9,
        [Description("Tailgating")]
        tailgating = 10,
        [Description("Line Count In")]
        linecounterA = 11,
        [Description("Line Count Out")]
        linecounterB = 12,
        [Description("Abandoned Object")]
        abobj = 13,
        [Description("Removed Object")]
        rmobj = 14,
        [Description("Zone empty")]
        zoneEmpty = 255
    };

    public enum CameraStreamType
    {
        Unknown_or_Not_Set = 0,

        CC_SAMPLETYPE_MPEG4 = 4352,

        CC_SAMPLETYPE_MJPEG = 0x1200,

        CC_SAMPLETYPE_UNCOMPRESSEDVIDEO = 0x1400,

        CC_SAMPLETYPE_UNCOMPRESSEDVIDEO_YUY2 = 0x1401,

        CC_SAMPLETYPE_MPEG4AVC = 0x3000
    };

    public enum CentralLogCategoryEnum
    {
        Unknown = -1,
        CameraSignal = 1,
        HardDriveInfo = 2,
        VideoRecordingLoss = 3,
        IntelActiveMonitor = 4,
        SmartAlert = 6,
        BatteryBackup = 7,
        Antivirus = 8,
        Systeminfo = 9,
        GreeterStation = 10,
        ShutdownStartup = 11,
        Alarm = 2018,
        TrafficData = 99,
        StorageLocations = 12,
        IPLicense = 14,
        LostConnectionToCentral = 101,
        IPCameraFirmware = 15,
        PosData = 16,
        HealthMonitor = 17,
        AnalogLicense = 18
    };

    public enum CentralLogTypeEnum
    {
        Unknown = -1,
        Informational = 1,
        Warning = 2,
        CriticalError = 3
    };

    //Do Not Edit, autoshared with BelriMex.Common CI_CommData
    public enum BelrimexXMLType_old
    {
        Unknown = -1, 
        CICommData = 0, //Note: This is not actually stand alone as an object - but it does have an enum type for debug 
        //(when a building XML approach is used, including from IClassXML 
        EventInfo = 1, 
        SetUser = 2, 
        TransactionResponse = 3, 
        Heartbeat = 4, 
        Transaction = 5, 
        SetReaderDateTime = 6, 
        DeviceReader = 7, 
        SetSchedule = 8, 
        SetDeviceInfo = 9, 
        UserTemplate = 10, 
        Ping = 11, 
        ErrorLog = 12, 
        DeleteUser = 13, 
        ReaderHWInfo = 14, 
        DeviceReaderReset = 15, 
        DeviceReaderHalt = 16, 
        ConfigParms = 17, 
        DeviceReaderComKey = 18, 
        GetDeviceStatus = 19, 
        DeviceReaderDoorAlarm = 20, 

        HVRecorder = 21,
        HVRecorderCameras = 22,
        HVRHandShake = 23,
        HVRDriveInfo = 24,
        HVRUsage = 25,
        HVRCameraUsage = 26,
        HVRSiteInfo = 27,
        CameraAnalytics = 28,
        HVRUserBaseData = 29,
        HVRecorderUsers = 30,

        SoftwareUpdate = 31,  //Command To  Update Software 
        SoftwareUpdateBase = 33, 
        SoftwareUpdateStatus = 34, 
        SoftwareUpdateLogEntry = 35, 
        SoftwareUpdateBase0 = 36,

        SoftwareUpdateTypesSupported = 37, 
        SoftwareUpdateTypeDetail = 38, 

        DataMiningCentral = 39, 

        HVRImageRequest = 40, 
        HVRVideoRequest = 41, 
        HVRFileRequest = 42, 
        HVRVideoRequestLog = 43, 
        HVRVideoRequestVersion = 44, 
        HVRCameraUsage2 = 45, 
        HVRFileRequestNative = 46, 
        PingTS = 47, 
        HVRGetRecorderList = 48,
        HVRList = 49, 
        HVRFileRequestPrep = 50, 
        HVRRestart = 51, 

        HVRSerialNumberStauts = 52, 
        FeaturesSupported = 53,
        Feature = 54,
        ItemType = 55,
        Manufacturer = 56,
        Item = 57,
        ItemTypes = 58,
        ProductItem = 59,
        ProductItems = 60,
        Product = 61,
        ProductShipped = 62,

        POSReportData = 63, //POS Report/Info XML Status 
        Items = 64, 
        ItemGetRequest = 65, 
        ProductGet = 66, 

        CentralLogin = 67, 
        HVRGetCentralAlarms = 68, 
        HVRClearCentralAlarms = 69, 
        HVRCentralAlarm = 70, 
        HVRCentralAlarms = 71, 

        HVRLogRequest = 72, 
        HVRIPCameraCmd = 73, 
        HVRCameraPingResult = 74, 
        HVRFileRequestStatus = 75,
        HVRCameraRebootResult = 76,
        HVROption = 77,
        HVROptions = 78,
        HVROptionCategory = 79
    }

    public enum ComPortUseType
    {
        [Description("Point of Sale")]
        POS = 0, 

        [Description("ATM")]
        ATM = 1
    };

    public enum ConfigParmsActionEnum
    {
        Unknown = -1, 
        RequestConfigParms = 0, 
        ReturnConfigParms = 1, 
        SetConfigParms = 2
    }

    public enum ContactTypeEnum
    {
        NotSet = -1, 
        UDPBoardContact = 0, 
        IPCameraContact = 1
    }

    public enum DeviceInfoTypesEnum
    {
        DoorSensorDelay = -1000, 
        UnlockDuration = -1001, 
        LockMode = -1002, 
        MustChooseButton = -1003, 
        EuropACLock = -1004, 
        Unknown = 0, 
        MaxManagerCount = 1, 
        MachineNumbers = 2, 
        Language = 3, 
        AutoMachineShutDownTimeLength = 4, 
        MaxAttendanceRecordcountWarning = 6, 
        MaxManagementRecordcountWarning = 7, 
        LeastIntervalBetweenAttendanceRecords = 8, 
        BaudRate = 9, 
        Parity = 10, 
        BitStop = 11, 
        DivideSymbolData = 12, 
        NetworkConnectionUsed = 13, 
        RS232ConnectionUsed = 14, 
        RS485ConnectionUsed = 15, 
        VoicePromptProvided = 16, 
        VerificationSpeed = 17, 
        IdleTime = 18, 
        ShutdownTime = 19, 
        TurnOnTime = 20, 
        SleepTime = 21, 
        AutomaticBell = 22, 
        ComparingThreshold = 23, 
        MatchingThreshold = 24,
        OneToOneMatchingThreshold = 25, 
        ShowScore = 26, 
        TotalUsersWhoCanUnlock = 27, 
        UseCardToVerify = 28, 
        NetworkSpeed = 29, 
        CardNumberRegistrationMandatory = 30, 
        TimeToKeepMachineTemporaryCondition = 31,
        TimeToKeepInputNumeral = 32, 
        TimeToKeepMenu = 33, 
        TimeFormulate = 34,
        IsOneToOneMatching = 35
    };

    /// <summary>
    /// Values follow declaration order from 0, so inserting or reordering members changes the
    /// number each name stands for.
    /// </summary>
    public enum DeviceReaderTypeEnum
    {
        ReaderBase,
        ReaderFull,
        ReaderReset,
        ReaderHalt,
        ReaderSetComKey,
        ReaderDoorAlarm
    }

    public enum DeviceTypeEnum_old
    {
        /// <summary>
        /// Explicit values: -1 marks a device whose type could not be found, and 2 means no device.
        /// </summary>
        UnknownDeviceType = -1,
        Reader = 0,
        DVR = 1,
        NONE = 2
    }

    /// <summary>
    /// The first ten members take 0 to 9 by position; Unknown sits far outside that range so new
    /// alarm types can be added without meeting it.
    /// </summary>
    public enum EventAlarmTypeEnum
    {
        DoorOpen,
        DoorNotClosed,
        Tamper,
        TriggerFailed,
        TriggerExitDoor,
        TriggerDoorClosing,
        TriggerSchedule,
        TriggerFailedOnVerify,
        TriggerDurress,
        InvalidLoginAttempt,
        /// <summary>
        /// -9999 is set explicitly, so this member is never confused with a positional value.
        /// </summary>
        Unknown = -9999
    }

    /// <summary>
    /// Unknown is -1 and OnEnrollFinger is 0; the members after it count up from 1 by position, so
    /// DVRCompoundEvent is 15.
    /// </summary>
    public enum EventInfoTypeEnum_old
    {
        /// <summary>
        /// An empty Description means the member has no display text; only the members with text
        /// are meant to be shown by name.
        /// </summary>
        [Description("")]
        Unknown = -1,
        [Description("")]
        OnEnrollFinger = 0,
        [Description("")]
        CardEvent,
        [Description("")]
        EventTransaction,
        [Description("")]
        EventAlarm,
        [Description("")]
        MenuLogin,
        [Description("")]
        EventNumber,
        [Description("")]
        EventUserEnable,
        [Description("System Log")]
        CentralLog,
        [Description("")]
        DVREventInfoBase,
        [Description("Contact Trigger Event")]
        DVRUDPContactEvent,
        [Description("Video Loss Event")]
        DVREventSignalLoss,
        [Description("")]
        DVREventInfoCameraBase,
        [Description("Analytics Event")]
        DVREventAnalytics,
        [Description("Motion Event")]
        DVRMotionEvent,
        [Description("")]
        DVRPOSLiveEvent,
        [Description("Event Sequence")]
        DVRCompoundEvent
    }

    /// <summary>
    /// Numbering starts at 1 and runs up by position (HVRRestart is 2, FlipIPCamera is 11), with -1
    /// reserved for an unrecognised feature.
    /// </summary>
    public enum FeatureEnum
    {
        UnknownFeature = -1,
        /// <summary>
        /// Description holds the display text, which can differ from the member name.
        /// </summary>
        [Description("VideoRequest")]
        VideoRequest = 1,
        [Description("HVR Restart")]
        HVRRestart,
        [Description("User Manager")]
        UserManager,
        [Description("Ping IP Camera")]
        PingIPCamera,
        [Description("HVR Log Files")]
        HVRLogFiles,
        [Description("Reboot IP Camera")]
        RebootIPCamera,
        [Description("Central Command Heartbeat")]
        CentralCommandHeartbeat,
        [Description("Send HVR Options")]
        SendHVROptions,
        [Description("Central Data Un-Encrypted")]
        CentralDataNoEncryption,
        [Description("Send POS Summary Statistics to Central")]
        HVRPOSSummary,
        [Description("Flip Image on an IP Camera")]
        FlipIPCamera
    }

    public enum HeartBeatTypeEnum
    {
        Unknown = -1,
        Reader,
        BelriMexDVR,
        Service,
        Basic
    }

    public enum HVRIPCameraCmdEnum
    {
        Unknown,
        PingIPCamera,
        RebootIPCamera,
        FlipCameraImage
    }

    /// <summary>
    /// CentralAndSystemLog is its own value, not a bit combination of CentralLog and SystemLog.
    /// </summary>
    public enum HVRLogEntryEnum
    {
        Unknown = -1,
        CentralLog = 0,
        SystemLog = 1,
        CentralAndSystemLog = 2,
        HealthMonitor = 3
    }

    public enum HVRUserChangeEnum
    {
        NoChange,
        DataChange,
        NewUser,
        DeleteUser
    }

    /// <summary>
    /// Values mix hexadecimal and decimal but form one unbroken run from 0 to 22: 0x10 is 16, 20 is
    /// 0x14 and 0x16 is 22.
    /// </summary>
    public enum ItemTypeEnum
    {
        Unknown = -1,
        MotherBoard = 0,
        HardDiskInternal = 1,
        Memory = 2,
        CPU = 3,
        Keyboard = 4,
        Mouse = 5,
        KeyboardAndMouse = 6,
        Casing = 7,
        HardDiskExternal = 8,
        NetLimiter = 9,
        PowerSupply = 10,
        DVDPlayerRewriter = 11,
        OS = 12,
        CablesWires = 13,
        MasterPart = 14,
        BelriMexVideoBoard = 15,
        /// <summary>
        /// 0x10 carries on directly from BelriMexVideoBoard at 15.
        /// </summary>
        Monitor = 0x10,
        Camera = 0x11,
        CameraAccessory = 0x12,
        SerialNum = 0x13,
        /// <summary>
        /// 20 written in decimal sits between 0x13 (19) and 0x15 (21).
        /// </summary>
        VGACard = 20,
        NetworkCard = 0x15,
        Fan = 0x16
    }

    public enum ProductGetActionEnum
    {
        Unknown,
        GetNextNewOrUpdatedProduct,
        ProductSavedOK
    }

    /// <summary>
    /// Values follow declaration order from 0, so inserting or reordering members changes the
    /// number each name stands for.
    /// </summary>
    public enum ReaderTypeEnum
    {
        ZK_FCP,
        ZK_FP,
        ZK_CP,
        ZK_C,
        ZK_P
    }

    public enum ServiceHeartbeatCommandEnum
    {
        Unknown = -1,
        GetDevices,
        Basic
    }

    public enum ServicesEnum_old
    {
        UnknownService = -1,
        CIReader = 0,
        CIDeviceController = 1,
        CIReaderServer = 2,
        CIAction = 3,
        CIActionServer = 4,
        CIDVR = 5,
        CIDVRServer = 6,
        CICentral = 7,
        CISoftwareUpdate = 8
    }

    /// <summary>
    /// Description holds the text shown for each download type; values run from 0 by position.
    /// </summary>
    public enum SoftwareUpdateDownloadType
    {
        [Description("Not Set")]
        NotSet,
        [Description("BelriMex HVR Update")]
        BelriMexHVRUpdate,
        [Description("AVI File")]
        AVIFile,
        [Description("HVR Configuration Snapshot")]
        HVRConfigurationSnapshot,
        [Description("IP Camera Firmware Update")]
        IPCameraFirmware,
        [Description("POS Data Update")]
        POSDataUpdate
    }

    public enum TemplateActionEnum
    {
        RetrieveTemplate,
        DeleteTemplate,
        UpdateTemplate
    }

    /// <summary>
    /// Values run unbroken from 0x80 (128) to 0x8e (142); PIN is 130 (0x82) and
    /// Fingerprint_And_Password_And_RF is 140 (0x8c), written in decimal.
    /// </summary>
    public enum VerifyTypeEnum
    {
        FP_or_PW_or_RF = 0x80,
        Fingerprint = 0x81,
        PIN = 130,
        Password = 0x83,
        RF = 0x84,
        Fingerprint_OR_Password = 0x85,
        Fingerprint_OR_RF = 0x86,
        Password_OR_RF = 0x87,
        PIN_And_Fingerprint = 0x88,
        Fingerprint_And_Password = 0x89,
        Fingerprint_And_RF = 0x8a,
        Password_And_RF = 0x8b,
        Fingerprint_And_Password_And_RF = 140,
        PIN_And_Fingerprint_And_Password = 0x8d,
        Fingerprint_And_RF_Or_PIN = 0x8e
    }

    /// <summary>
    /// Members are not in value order: H264 is 1 and JPEG is 2. Description gives the file
    /// extension, and several types share one extension.
    /// </summary>
    public enum VideoRequestVideoType
    {
        [Description(".JPG")]
        JPEG = 2,
        [Description(".MP4")]
        H264 = 1,
        [Description(".AVI")]
        MPEG4 = 3,
        [Description(".JPG")]
        AutoLiveJPEG = 4,
        [Description(".MP4")]
        HVRH264 = 5,
        [Description(".AVI")]
        HVRMPEG4 = 6,
        [Description(".JPG")]
        HVRJPEG = 7,
        [Description(".WMV")]
        WMV = 8
    }
}
