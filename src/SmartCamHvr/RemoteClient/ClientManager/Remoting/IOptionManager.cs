/*
 * WCF contract covering option storage, system and hardware queries, central log entries, and
 * retrieval of recorded images, audio, date ranges and log files keyed by camera ID and time
 * window. Many operations are C# overloads. A WCF contract cannot hold two operations with the
 * same name, so overloads get explicit Names such as OMGetList and OMGetListWithNames, and those
 * strings, not the method names, are what client and service must agree on. Out parameters travel
 * back in the reply together with the return value, so one round trip yields several values.
 */
using System;
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

using BelriMex.API.Interfaces.BusinessObjects.Enums;


namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  [System.ServiceModel.ServiceContract]
  public interface IOptionManager
  {



    [System.ServiceModel.OperationContract]
    string GetVersionInfo();

    [System.ServiceModel.OperationContract]
    string GetOSVersionInfo();

    /// <summary>
    /// Both GetList overloads carry explicit names; dropping either Name would leave two operations
    /// called GetList, and WCF would refuse to load the contract.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "OMGetList")]
    List<BelriMex.SmartCamHvr.Client.Data.Option> GetList();

    [System.ServiceModel.OperationContract(Name = "OMGetListWithNames")]
    List<BelriMex.SmartCamHvr.Client.Data.Option> GetList(IList<string> optionNames);

    [System.ServiceModel.OperationContract(Name = "OMGetItem")]
    BelriMex.SmartCamHvr.Client.Data.Option GetItem(string optionName);

    [System.ServiceModel.OperationContract]
    string GetOptionValue(string optionName);

    /// <summary>
    /// Save returns an Option rather than void because WCF serializes the argument and does not
    /// update the caller's instance, so the returned object is the only way to see what the service
    /// stored.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "OMSave")]
    BelriMex.SmartCamHvr.Client.Data.Option Save(BelriMex.SmartCamHvr.Client.Data.Option value);

    /// <summary>
    /// The two Delete overloads differ only by parameter type, which the wire cannot tell apart,
    /// hence OMDelete1 for the name string and OMDelete2 for the Option object; both return an int.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "OMDelete1")]
    int Delete(string optionName);
    [System.ServiceModel.OperationContract(Name = "OMDelete2")]
    int Delete(BelriMex.SmartCamHvr.Client.Data.Option value);

    [System.ServiceModel.OperationContract]
    string GetCPUID();

    [System.ServiceModel.OperationContract]
    bool IsRebootOnIPSignalLossSupported();

    [System.ServiceModel.OperationContract]
    bool IsRebootOnAnalogSignalLossSupported();

    [System.ServiceModel.OperationContract]
    string GetUniqueID();

    [System.ServiceModel.OperationContract]
    string GetCPUName();

    /// <summary>
    /// A nullable double lets the reply carry no value at all, which stays distinct from a reported
    /// value of zero.
    /// </summary>
    [System.ServiceModel.OperationContract]
    double? GetSystemMemory();

    [System.ServiceModel.OperationContract]
    int GetMaxAnalogH264Channel();

    /// <summary>
    /// This overload takes the Enum2 types and is exposed as AddCentralLogEntry2. The next overload
    /// takes the BelriMex.BusinessObjects enums and sets no Name, so it keeps the plain method
    /// name, and the two stay distinct on the wire.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "AddCentralLogEntry2")]
    bool AddCentralLogEntry(CentralLogCategoryEnum2 nCategory, CentralLogTypeEnum2 nType, HVRLogEntryEnum2 nLogType, string strDescription, bool bEmail, string source);

    [System.ServiceModel.OperationContract]
    bool AddCentralLogEntry(BelriMex.BusinessObjects.CentralLogCategoryEnum nCategory, BelriMex.BusinessObjects.CentralLogTypeEnum nType, BelriMex.BusinessObjects.HVRLogEntryEnum nLogType, string strDescription, bool bEmail, string source);

    /// <summary>
    /// FirstImageInTimeframe, NextImage and PrevImage each come in four shapes numbered 1 to 4:
    /// width only, width and height, and each of those again with a bRemote flag (so
    /// FirstImageInTimeFrame3 is width only plus bRemote). The wire names spell TimeFrame with a
    /// capital F, and clients must use that exact form. Every variant returns the image as a byte
    /// array and fills dtFileDateTime, TotalFrames, nOrigWidth and nOrigHeight.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "FirstImageInTimeFrame1")]
    byte[] FirstImageInTimeframe(int nCameraID, int nWidth, int nQuality,
                                                 DateTime dtStart, DateTime dtEnd,
                                                 out DateTime dtFileDateTime, out int TotalFrames,
                                                 out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "FirstImageInTimeFrame2")]
    byte[] FirstImageInTimeframe(int nCameraID, int nWidth, int nHeight, int nQuality,
                                                 DateTime dtStart, DateTime dtEnd,
                                                 out DateTime dtFileDateTime, out int TotalFrames,
                                                 out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "NextImage1")]
    byte[] NextImage(int nCameraID, int nWidth, int nQuality, DateTime dtStart, out DateTime dtFileDateTime,
      out int TotalFrames, out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "NextImage2")]
    byte[] NextImage(int nCameraID, int nWidth, int nHeight, int nQuality, DateTime dtStart, out DateTime dtFileDateTime,
      out int TotalFrames, out int nOrigWidth, out int nOrigHeight);   

    /// <summary>
    /// PrevImage takes dtStart plus dtRequest in place of the dtEnd bound that
    /// FirstImageInTimeframe uses.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "PrevImage1")]
    byte[] PrevImage(int nCameraID, int nWidth, int nQuality,
                                     DateTime dtStart, DateTime dtRequest,
                                     out DateTime dtFileDateTime, out int TotalFrames,
                                     out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "PrevImage2")]
    byte[] PrevImage(int nCameraID, int nWidth, int nHeight, int nQuality,
                                     DateTime dtStart, DateTime dtRequest,
                                     out DateTime dtFileDateTime, out int TotalFrames,
                                     out int nOrigWidth, out int nOrigHeight);

    /// <summary>
    /// These return a bool alongside their out values; the contract does not tie the out values to
    /// the bool, so what they hold on false is up to the service.
    /// </summary>
    [System.ServiceModel.OperationContract]
    bool GetVideoFileDateMinMax(DateTime dtStart, DateTime dtEnd, int nCameraID,
                                        out DateTime dtMinDate, out DateTime dtMaxDate);

    [System.ServiceModel.OperationContract]
    bool GetVideoFileDateName(DateTime dtStart, DateTime dtEnd, int nCameraID, out string strFileName, out DateTime dtFileDateTime, out int nFrameCount);

    [System.ServiceModel.OperationContract]
    byte[] GetAudio(int nCameraID, DateTime dtStart, DateTime dtEnd);

    /// <summary>
    /// GetFrameImage1 takes only a camera ID, while GetFrameImage2 takes a file name and frame
    /// number and also reports TotalFrames.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "GetFrameImage1")]
    byte[] GetFrameImage(int nCameraID);

    [System.ServiceModel.OperationContract(Name = "GetFrameImage2")]
    byte[] GetFrameImage(string FileName, int FrameNumber, out int TotalFrames);

    [System.ServiceModel.OperationContract(Name = "FirstImageInTimeFrame3")]
    byte[] FirstImageInTimeframe(int nCameraID, int nWidth, int nQuality, bool bRemote,
                                                 DateTime dtStart, DateTime dtEnd,
                                                 out DateTime dtFileDateTime, out int TotalFrames,
                                                 out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "FirstImageInTimeFrame4")]
    byte[] FirstImageInTimeframe(int nCameraID, int nWidth, int nHeight, int nQuality, bool bRemote,
                                                 DateTime dtStart, DateTime dtEnd,
                                                 out DateTime dtFileDateTime, out int TotalFrames,
                                                 out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "NextImage3")]
    byte[] NextImage(int nCameraID, int nWidth, int nQuality, bool bRemote, DateTime dtStart, out DateTime dtFileDateTime,
      out int TotalFrames, out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "NextImage4")]
    byte[] NextImage(int nCameraID, int nWidth, int nHeight, int nQuality, bool bRemote, DateTime dtStart, out DateTime dtFileDateTime,
      out int TotalFrames, out int nOrigWidth, out int nOrigHeight);   

    [System.ServiceModel.OperationContract(Name = "PrevImage3")]
    byte[] PrevImage(int nCameraID, int nWidth, int nQuality, bool bRemote,
                                     DateTime dtStart, DateTime dtRequest,
                                     out DateTime dtFileDateTime, out int TotalFrames,
                                     out int nOrigWidth, out int nOrigHeight);

    [System.ServiceModel.OperationContract(Name = "PrevImage4")]
    byte[] PrevImage(int nCameraID, int nWidth, int nHeight, int nQuality, bool bRemote,
                                     DateTime dtStart, DateTime dtRequest,
                                     out DateTime dtFileDateTime, out int TotalFrames,
                                     out int nOrigWidth, out int nOrigHeight);


    /// <summary>
    /// NextImageDateTime1 bounds the search with dtStart and dtEnd, NextImageDateTime2 with dtStart
    /// only. Both take ImageCountToReturn yet hand back a single DateTime through the out
    /// parameter.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "NextImageDateTime1")]
    bool NextImageDateTime(int nCameraID, DateTime dtStart, DateTime dtEnd, int ImageCountToReturn, out DateTime dtImageDateTime);

    [System.ServiceModel.OperationContract(Name = "NextImageDateTime2")]    
    bool NextImageDateTime(int nCameraID, System.DateTime dtStart, int ImageCountToReturn, out System.DateTime dtImageDateTime);

    /// <summary>
    /// The out array of page DateTimes is created and sized by the service; NumberImagesPerPage is
    /// the only input that sets the page size.
    /// </summary>
    [System.ServiceModel.OperationContract]
    bool GetPagesDateTime(int nCameraID, DateTime dtStart, DateTime dtEnd, int NumberImagesPerPage, out DateTime[] PageDateTimes);

    [System.ServiceModel.OperationContract]
    bool IsGetLogFileNameSupported();

    [System.ServiceModel.OperationContract]
    string[][] GetLogFileName();
    [System.ServiceModel.OperationContract]
    byte[] GetLogFile(string FileName);

    [System.ServiceModel.OperationContract]
    bool IsEthernetMonitoringSupported();

    [System.ServiceModel.OperationContract]
    string[] GetFirmwareFileNames(string sFilter);


  }
}
