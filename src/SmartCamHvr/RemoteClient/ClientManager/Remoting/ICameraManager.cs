/*
 * WCF service contract through which a client manages cameras: listing, saving and deleting
 * cameras, PTZ presets, camera groups, analytics zones and zone types, backing up and restoring
 * cameras, calibrating and toggling features, and querying people-counting and touch-point figures
 * as DataTables. The Name on each OperationContract is the operation's name on the wire, so
 * overloaded C# methods carry distinct Names; changing one breaks clients built against the old
 * name.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.IPCameraStream;
    using BelriMex.SmartCamHvr.Client.Data;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.ServiceModel;

    /// <summary>
    /// ServiceKnownType registers these types with the data contract serializer so they are
    /// recognised when sent where the declared type does not name them; DataState appears in no
    /// signature here, and removing any of them can make messages carrying it fail to deserialize.
    /// </summary>
    [ServiceContract, ServiceKnownType(typeof(CgiZoneData)), ServiceKnownType(typeof(CgiCounterData)), ServiceKnownType(typeof(CgiRuleData)), ServiceKnownType(typeof(DataState)), ServiceKnownType(typeof(ObjectType))]
    public interface ICameraManager
    {
        [OperationContract(Name="AssignZoneTypeToAnalyticsZone")]
        bool AssignZoneTypeToAnalyticsZone(AnalyticsCameraZone zoneToSave);
        [OperationContract(Name="AnalyticsIPCamerasSupported")]
        bool AnalyticsIPCamerasSupported();
        [OperationContract(Name="AnalyticsZoneTypeSupported")]
        bool AnalyticsZoneTypeSupported();
        /// <summary>
        /// Backups are picked by a DateTime in RestoreCameras and DeleteRestoredCameras, while
        /// BackUpCameras takes only a description.
        /// </summary>
        [OperationContract(Name="BackUpCameras")]
        bool BackUpCameras(string Description);
        /// <summary>
        /// roll and pan are nullable, so a caller may leave them unset; height, tiltAngle and
        /// fieldOfView are always sent.
        /// </summary>
        [OperationContract(Name="CalibrateCamera")]
        void CalibrateCamera(int cameraId, double height, double tiltAngle, double fieldOfView, double? roll, double? pan);
        [OperationContract(Name="CameraGroupsPresetInstalled")]
        bool CameraGroupsPresetInstalled();
        [OperationContract(Name="DisableAnalytics")]
        void DisableAnalytics(Camera cam);
        [OperationContract(Name="DisableAudio")]
        void DisableAudio(Camera cam);
        [OperationContract(Name="EnableAnalytics")]
        void EnableAnalytics(Camera cam);
        [OperationContract(Name="EnableAudio")]
        void EnableAudio(Camera cam, bool record);
        [OperationContract(Name="EventMotionBlockSupported")]
        bool EventMotionBlockSupported();
        [OperationContract(Name="IsRotateTypeSupported")]
        bool IsRotateTypeSupported();
        [OperationContract(Name="IsPingCameraSupported")]
        bool IsPingCameraSupported();
        [OperationContract(Name="PingCamera")]
        int PingCamera(string IPAddress);
        [OperationContract(Name="ResetEvents")]
        void ResetEvents(int cameraId);
        [OperationContract(Name="RestoreCamera")]
        void RestoreCamera(int cameraId);
        /// <summary>
        /// One bool chooses on or off, unlike the separate EnableAnalytics and DisableAnalytics
        /// operations above.
        /// </summary>
        [OperationContract(Name="ToggleMetadata")]
        void ToggleMetadata(int cameraId, bool turnOn);
        [OperationContract(Name="ToggleSceneChangeDetection")]
        void ToggleSceneChangeDetection(int cameraId, bool turnOn);
        [OperationContract(Name="TouchPointDataSupported")]
        bool TouchPointDataSupported();

        [OperationContract(Name="AddAnalyticsZoneType")]
        short AddAnalyticsZoneType(string ZoneTypeDescription);
        [OperationContract(Name="ChangeH264ToMPEG4forANALOGCameras")]
        bool ChangeH264ToMPEG4forANALOGCameras();
        [OperationContract(Name="CameraGroupsInstalled")]
        bool CameraGroupsInstalled();
        /// <summary>
        /// Delete has three overloads, published as DeleteByCamera, DeleteByCameraId and
        /// DeletePreset; WCF rejects a contract in which two operations share a name, so each needs
        /// its own Name.
        /// </summary>
        [OperationContract(Name="DeleteByCamera")]
        int Delete(Camera value, short iUserID);
        [OperationContract(Name="DeleteByCameraId")]
        int Delete(int cameraID, short iUserID);
        /// <summary>
        /// Unlike the two camera deletes, the preset delete returns nothing, so no count comes
        /// back.
        /// </summary>
        [OperationContract(Name="DeletePreset")]
        void Delete(int cameraID, CameraPTZPresets value);
        [OperationContract(Name="DeleteAnalyticsZoneType")]
        bool DeleteAnalyticsZoneType(AnalyticsZoneType aZoneType);
        [OperationContract(Name="DeleteCameraGroup")]
        void DeleteCameraGroup(int CameraGroupID);
        [OperationContract(Name="DeleteRestoredCameras")]
        bool DeleteRestoredCameras(DateTime date);
        /// <summary>
        /// The C# method GetList1 is published as GetAllCameras; options is a CameraDetails flag
        /// set, e.g. Settings | Motion giving 3.
        /// </summary>
        [OperationContract(Name="GetAllCameras")]
        List<Camera> GetList1(CameraDetails options);
        /// <summary>
        /// Without a Name, the operation is published under the method name itself; the same holds
        /// for getAnalyticsZoneTypes, getCameraID, ReadCameraGroup, ReadParamGroup and the
        /// five-argument getPeopleCountingData.
        /// </summary>
        [OperationContract]
        List<AnalyticsCameraZone> getAnalyticsCameraZoneData();
        /// <summary>
        /// The parameterless overload is given its own method name explicitly, leaving the bool
        /// overload the Advanced suffix.
        /// </summary>
        [OperationContract(Name="getAnalyticsPeopleCountingCameraZoneData")]
        List<AnalyticsCameraZone> getAnalyticsPeopleCountingCameraZoneData();
        [OperationContract(Name="getAnalyticsPeopleCountingCameraZoneDataAdvanced")]
        List<AnalyticsCameraZone> getAnalyticsPeopleCountingCameraZoneData(bool onlyReturnTouchPointZones);
        [OperationContract]
        List<AnalyticsZoneType> getAnalyticsZoneTypes();
        [OperationContract(Name="GetCameraGroups")]
        CameraGroups GetCameraGroups();
        /// <summary>
        /// The Simple and Advanced pairs for GetItem and GetList differ only by the extra
        /// CameraDetails argument.
        /// </summary>
        [OperationContract(Name="GetItemSimple")]
        Camera GetItem(int cameraID);
        [OperationContract(Name="GetItemAdvanced")]
        Camera GetItem(int cameraID, CameraDetails options);
        [OperationContract(Name="GetListSimple")]
        List<Camera> GetList(short UserID);
        [OperationContract(Name="GetListAdvanced")]
        List<Camera> GetList(short UserID, CameraDetails options);
        [OperationContract(Name="GetMaxChannelNumber")]
        int GetMaxChannelNumber(int nBoardNumber);
        [OperationContract]
        int getCameraID(int cameraNumber);
        [OperationContract(Name="GetNextCameraNumberAvailable")]
        int GetNextCameraNumberAvailable();
        /// <summary>
        /// Each later overload narrows the query: the second adds zoneType, the third a zone name
        /// and camera id instead.
        /// </summary>
        [OperationContract(Name="getPeopleCountingData1")]
        DataTable getPeopleCountingData(DateTime startTime, DateTime endTime, int intervalMinutes);
        [OperationContract(Name="getPeopleCountingData2")]
        DataTable getPeopleCountingData(DateTime startTime, DateTime endTime, int intervalMinutes, string zoneType);
        /// <summary>
        /// This overload has no Name, so it goes out as getPeopleCountingData, which still differs
        /// from getPeopleCountingData1 and getPeopleCountingData2.
        /// </summary>
        [OperationContract]
        DataTable getPeopleCountingData(DateTime startTime, DateTime endTime, int intervalMinutes, string zonename, int cameraid);
        [OperationContract(Name="SelectRestoreCameraDescriptions")]
        List<RestoreCameras> SelectRestoreCameraDescriptions();
        [OperationContract(Name="getPeopleCountingDataSummary1")]
        DataTable getPeopleCountingDataSummary(DateTime startTime, DateTime endTime, int intervalMinutes);
        [OperationContract(Name="getPeopleCountingDataSummary2")]
        DataTable getPeopleCountingDataSummary(DateTime startTime, DateTime endTime, int intervalMinutes, string zoneType);
        /// <summary>
        /// GetTouchPoint1 to 4 differ by an optional zone name and camera id pair and an optional
        /// includeRowsWithZeroEvents flag; the wire names start with a capital G while the methods
        /// start lowercase.
        /// </summary>
        [OperationContract(Name="GetTouchPoint1")]
        DataTable getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents);
        [OperationContract(Name="GetTouchPoint2")]
        DataTable getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents, bool includeRowsWithZeroEvents);
        [OperationContract(Name="GetTouchPoint3")]
        DataTable getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents, string zonename, int cameraid);
        [OperationContract(Name="GetTouchPoint4")]
        DataTable getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents, string zonename, int cameraid, bool includeRowsWithZeroEvents);
        /// <summary>
        /// GetTouchPointEvents2 adds the same zone name and camera id pair to the four shared
        /// arguments.
        /// </summary>
        [OperationContract(Name="GetTouchPointEvents1")]
        DataTable getTouchPointEvents(DateTime startDate, DateTime endDate, int checkSeconds, int checkNumEvents);
        [OperationContract(Name="GetTouchPointEvents2")]
        DataTable getTouchPointEvents(DateTime startDate, DateTime endDate, int checkSeconds, int checkNumEvents, string zonename, int cameraid);
        /// <summary>
        /// GetZoneData and GetClassifications both return CgiZoneData lists for a single camera id.
        /// </summary>
        [OperationContract(Name="GetZoneData")]
        List<CgiZoneData> GetZoneData(int cameraId);
        [OperationContract(Name="GetClassifications")]
        List<CgiZoneData> GetClassifications(int cameraId);
        [OperationContract]
        List<string> ReadCameraGroup(int cameraId, string group);
        [OperationContract]
        List<string> ReadParamGroup(int cameraId, string group);
        [OperationContract(Name="IsSupportSaveCameraNumber")]
        bool IsSupportSaveCameraNumber();
        [OperationContract(Name="RestoreCameras")]
        bool RestoreCameras(DateTime date);
        /// <summary>
        /// Save is published as SaveCamera1 to 4, taking a camera with a user id, video settings, a
        /// PTZ preset, or a camera number.
        /// </summary>
        [OperationContract(Name="SaveCamera1")]
        Camera Save(Camera value, short iUserID);
        [OperationContract(Name="SaveCamera2")]
        VideoSettings Save(int cameraID, VideoSettings value);
        [OperationContract(Name="SaveCamera3")]
        CameraPTZPresets Save(int cameraID, CameraPTZPresets value);
        /// <summary>
        /// Both arguments are int, cameraID then cameraNumber; swapped arguments still compile, so
        /// order matters.
        /// </summary>
        [OperationContract(Name="SaveCamera4")]
        int Save(int cameraID, int cameraNumber);
        [OperationContract(Name="SaveCameraGroup")]
        int SaveCameraGroup(CameraGroup cg);
        [OperationContract(Name="SaveAnalyticsZoneType")]
        bool SaveAnalyticsZoneType(AnalyticsZoneType aZoneType);
        [OperationContract(Name="ServerSupportsPTZDelete")]
        bool ServerSupportsPTZDelete();
        /// <summary>
        /// fields is a list of string key/value pairs, which allows repeated keys, and ObjectType
        /// is one of the known types registered on this contract.
        /// </summary>
        [OperationContract(Name="UpdateAnalyticsObject")]
        string UpdateAnalyticsObject(int cameraId, string id, bool isRemove, List<KeyValuePair<string, string>> fields, ObjectType objectType, string parent);
        /// <summary>
        /// Setting, value and extra data are all strings, so any typed value must be formatted
        /// before the call.
        /// </summary>
        [OperationContract(Name="UpdateAnalyticsSetting")]
        string UpdateAnalyticsSetting(int cameraId, string setting, string value, string extraData);
    }
}
