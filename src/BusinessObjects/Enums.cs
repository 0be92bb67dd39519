namespace BelriMex.BusinessObjects
{
    using System;
    using System.ComponentModel;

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
