/*
 * WCF contract for drive and recording storage queries: listing drives, earliest and latest
 * recorded dates, file size and FPH figures per period or per camera, SMART drive history, and
 * adding or removing a drive by letter.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.SmartCamHvr.Client.Data;
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract]
    public interface IDiskUsageManager
    {
        [OperationContract]
        List<DiskUsage> GetAvailableSystemDrives();
        /// <summary>
        /// GetList is published as IDMGetList; GetDriveList and GetAvailableSystemDrives return the
        /// same DiskUsage list type.
        /// </summary>
        [OperationContract(Name="IDMGetList")]
        List<DiskUsage> GetList();
        [OperationContract]
        List<DiskUsage> GetDriveList();
        [OperationContract]
        DateTime GetEarliestRecordedDate();
        [OperationContract]
        List<int> GetFileSize(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly);
        [OperationContract]
        List<FPHByCamera> GetFileSizeByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID);
        [OperationContract]
        List<int> GetFPH(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly);
        [OperationContract]
        List<FPHByCamera> GetFPHByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID);
        [OperationContract]
        DateTime GetLatestRecordedDate();
        [OperationContract]
        List<SMARTDriveHistory> GetSMARTDriveHistory();
        /// <summary>
        /// Each date bound is paired with a bool; DateTime is not nullable, so a value must be sent
        /// for both bounds whatever the flags say.
        /// </summary>
        [OperationContract]
        List<DiskUsage> GetSMARTDriveHistoryData(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, string sDriveLetter, string sSerialNumber);
        [OperationContract]
        void SetSMARTDriveHistory();
        [OperationContract]
        bool UpdateDrive(string strDriveLetter, bool bRemove);
    }
}
