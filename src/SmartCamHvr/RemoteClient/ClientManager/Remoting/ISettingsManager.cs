/*
 * WCF contract for system settings and logs. It covers central and system log queries and deletes;
 * archive, site, email, trigger, PTZ, camera model and serial data settings; server time and time
 * zone; and network traffic limits. Overloads carry numbered Names, except that the first
 * SelectCentralLogs keeps the plain method name.
 */
using System;
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting 
{
  [System.ServiceModel.ServiceContract]
  public interface ISettingsManager
  {

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.CentralLogHVR> SelectCentralLogs();

    /// <summary>
    /// The three SelectCentralLogs operations travel as SelectCentralLogs, SelectCentralLogs1 and
    /// SelectCentralLogs2. The latter two add three Include flags, and the last also filters by an
    /// Int32 Category.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "SelectCentralLogs1")]
    List<BelriMex.SmartCamHvr.Client.Data.CentralLogHVR> SelectCentralLogs(bool IncludeInformational, bool IncludeWarning, bool IncludeCritical);

    [System.ServiceModel.OperationContract(Name = "SelectCentralLogs2")]
    List<BelriMex.SmartCamHvr.Client.Data.CentralLogHVR> SelectCentralLogs(Int32 Category, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical);


    /// <summary>
    /// Each date bound comes with its own bool flag because DateTime is a value type and cannot be
    /// null, so the flags let the signature express an unused bound.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "SelectSystemLogs1")]
    List<BelriMex.SmartCamHvr.Client.Data.SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, System.Int16 iCategory);

    [System.ServiceModel.OperationContract(Name = "SelectSystemLogs2")]
    List<BelriMex.SmartCamHvr.Client.Data.SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, System.Int16 iCategory, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical);

    /// <summary>
    /// DeleteSystemLog1 takes no arguments and DeleteSystemLog2 takes a start and end date; both
    /// return an int.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "DeleteSystemLog1")]
    int DeleteSystemLog();

    [System.ServiceModel.OperationContract(Name = "DeleteSystemLog2")]
    int DeleteSystemLog(DateTime dtStart, DateTime dtEnd);

    [System.ServiceModel.OperationContract]
    DateTime GetSystemLogDate(bool bMaxDate);


    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.ArchiveSettings> SelectArchiveSettings();

    [System.ServiceModel.OperationContract]
    DateTime SelectFileDataStartDate(int FileID);

    /// <summary>
    /// FileIDs is one string rather than a list, so any separator or format inside it must be
    /// agreed between caller and service outside the contract.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "UpdateArchiveSettings1")]
    int UpdateArchiveSettings();

    [System.ServiceModel.OperationContract(Name = "UpdateArchiveSettings2")]
    int UpdateArchiveSettings(string FileIDs);

    [System.ServiceModel.OperationContract(Name = "UpdateArchiveSettings3")]
    int UpdateArchiveSettings(string FileIDs, DateTime date);


    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.SiteInfo> SelectSiteInfo();

    [System.ServiceModel.OperationContract]
    int SaveSiteInfo(BelriMex.SmartCamHvr.Client.Data.SiteInfo siteInfo);


    [System.ServiceModel.OperationContract]
    int SiteInfoClearImage();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.EmailSettings> SelectEmailSettings();

    [System.ServiceModel.OperationContract]
    int SaveEmailSettings(BelriMex.SmartCamHvr.Client.Data.EmailSettings value);


    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.Trigger> SelectTriggerSettings();

    [System.ServiceModel.OperationContract]
    int SaveTriggerSettings(List<BelriMex.SmartCamHvr.Client.Data.Trigger> list);

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.PTZType> SelectPTZCameraSetting(bool bOnlyInUse);

    [System.ServiceModel.OperationContract]
    int UpdatePTZSettings(BelriMex.SmartCamHvr.Client.Data.PTZType obj);


    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.CameraModels> SelectCameraModels();


    //--COMMS
    [System.ServiceModel.OperationContract]
    string[] getComPortsList();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.SerialDataType> SelectSerialDataSetting();

    /// <summary>
    /// The serial data query takes a time window and a list of int port values, and
    /// deleteDataSettings likewise takes a list of int ports.
    /// </summary>
    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.SerialData> SelectSerialData(DateTime fromDateTime, DateTime toDateTime, List<int> listComPort);

    [System.ServiceModel.OperationContract]
    int UpdateSerialDataSettings(BelriMex.SmartCamHvr.Client.Data.SerialDataType obj);

    [System.ServiceModel.OperationContract]
    int deleteDataSettings(List<int> portsToDelete);
    //--COMMS END

    #region Server Time Setting
    [System.ServiceModel.OperationContract]
    DateTime GetServerDateTime();

    /// <summary>
    /// GetServerTimeZone returns a whole serialized TimeZoneInfo, while GetServerTimeZoneInfoID
    /// returns only its string ID. SetRemoteServerTimeZone takes such an ID string and reports
    /// XError as an out int.
    /// </summary>
    [System.ServiceModel.OperationContract]
    TimeZoneInfo GetServerTimeZone();

    [System.ServiceModel.OperationContract]
    string GetServerTimeZoneInfoID();

    [System.ServiceModel.OperationContract]
    List<TimeZoneInfo> GetServerTimeZoneList();   

    [System.ServiceModel.OperationContract]
    bool IsRemoteSettingSupported();

    [System.ServiceModel.OperationContract]
    bool SetRemoteServerTimeZone(string setZoneId, out int XError);

    [System.ServiceModel.OperationContract]
    bool SetRemoteTime(DateTime setTime);

    [System.ServiceModel.OperationContract]
    bool ConfigureTimeService(string syncMethod, string timeServer, int syncEveryHour);
    #endregion

    #region Service Setting
    [System.ServiceModel.OperationContract]
    void disableWindowsTimeService();
    #endregion

    #region App Setting
    /// <summary>
    /// GetLimit and SetLimit exchange a single Int32, whose parameter name gives its unit as bytes
    /// per second.
    /// </summary>
    [System.ServiceModel.OperationContract]
    Int32 GetLimit();

    [System.ServiceModel.OperationContract]
    void SetLimit(Int32 limitBytesPerSecond);

    [System.ServiceModel.OperationContract]
    Boolean IsNetworkTrafficSettingsSupported();

    /// <summary>
    /// The network cards come back as a string-to-string Dictionary, and SetNetworkTrafficSettings
    /// addresses one card by a single NetworkCard string plus an enable flag.
    /// </summary>
    [System.ServiceModel.OperationContract]
    Dictionary<String,String> GetNetwokCards();

    [System.ServiceModel.OperationContract]
    void SetNetworkTrafficSettings(string NetworkCard, Boolean Enable);
    #endregion
  }

}
