namespace  BelriMex.API.Interfaces.BusinessObjects.Enums
{
    /// <summary>
    /// This needs to stay in sync with the same enum in the above IClassXML object. Try to autogenerate this if possible,
    /// it would be nice for all this to be in the same place, but some objects are not created in .NET.
    /// </summary>
    public enum BelrimexXMLType
    {
        /// <summary>
        /// Stored values are sent on the wire, so existing numbers must never change. Unknown marks
        /// a type that is not a transaction.
        /// </summary>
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
        /// <summary>
        /// Value 32 is skipped, and everything from HVRImageRequest onward takes its number from
        /// its position.
        /// </summary>
        SoftwareUpdateBase = 33, 
        SoftwareUpdateStatus = 34, 
        SoftwareUpdateLogEntry = 35, 
        SoftwareUpdateBase0 = 36,

        SoftwareUpdateTypesSupported = 37, 
        SoftwareUpdateTypeDetail = 38, 

        DataMiningCentral = 39, 

        /// <summary>
        /// These take implicit values starting at 40, so inserting or reordering members here
        /// silently renumbers every later type. Add new members only at the end.
        /// </summary>
        HVRImageRequest, 
        HVRVideoRequest, 
        HVRFileRequest, 
        HVRVideoRequestLog, 
        HVRVideoRequestVersion, 
        HVRCameraUsage2, 
        HVRFileRequestNative, 
        PingTS, 
        HVRGetRecorderList,
        HVRList, 
        HVRFileRequestPrep, 
        HVRRestart, 

        HVRSerialNumberStauts, 
        FeaturesSupported,
        Feature,
        ItemType,
        Manufacturer,
        Item,
        ItemTypes,
        ProductItem,
        ProductItems,
        Product,
        ProductShipped,

        POSReportData, //POS Report/Info XML Status 
        Items, 
        ItemGetRequest, 
        ProductGet, 

        CentralLogin, 
        HVRGetCentralAlarms, 
        HVRClearCentralAlarms, 
        HVRCentralAlarm, 
        HVRCentralAlarms, 

        HVRLogRequest, 
        HVRIPCameraCmd, 
        HVRCameraPingResult, 
        HVRFileRequestStatus,
        HVRCameraRebootResult,
        HVROption,
        HVROptions,
        HVROptionCategory,
        HVRPOSSummary,
        HVRPOSSummaryConfig,
        HVRPOSSummaryTransactionType,
        HVRCameraFlipResult,
        HVRPOSInfo,
        /// <summary>
        /// This member and the four before it have no counterpart in BelrimexXMLType_old.
        /// </summary>
        HVRPOSTerminalInfo
    }
}
