using System;
using System.ComponentModel;

namespace BelriMex.BusinessObjects
{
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
}
