/*
 * Declares an abstract data-access contract for event logs, system logs, archive, site, email,
 * trigger, PTZ, camera-model and serial-data records, plus a static factory. Callers get an
 * instance from Create and then call the abstract members. The class holds no state and implements
 * no queries; each abstract member's behavior, including what its int or list results mean, is
 * defined only by the concrete subclass. The protected constructor means the class is only built
 * through a subclass.
 */
namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    using System;
    using System.Collections.Generic;


    #region public abstract class SettingsAdapter : DisposableObject
    public abstract class SettingsAdapter : DisposableObject
    {
        #region SelectCentralLogs
        /// <summary>
        /// The three overloads share one return type. The parameterless one takes no filter; the
        /// others add Boolean flags and, in the last, an int Category, all left to the subclass to
        /// apply.
        /// </summary>
        public abstract List<CentralLogHVR> SelectCentralLogs();
        public abstract List<CentralLogHVR> SelectCentralLogs(Boolean IncludeInformational, Boolean IncludeWarning, Boolean IncludeCritical);
        public abstract List<CentralLogHVR> SelectCentralLogs(int Category, Boolean IncludeInformational, Boolean IncludeWarning, Boolean IncludeCritical);
        #endregion

        #region SelectSystemLogs
        /// <summary>
        /// DateTime is a value type and cannot be null, so each bound comes with a Boolean that
        /// tells the implementation whether to use that date.
        /// </summary>
        public abstract List<SystemLog> SelectSystemLogs(DateTime dtStart, Boolean bUsedtStart, DateTime dtEnd, Boolean bUsedtEnd, Int16 iCategory);
        public abstract List<SystemLog> SelectSystemLogs(DateTime dtStart, Boolean bUsedtStart, DateTime dtEnd, Boolean bUsedtEnd, Int16 iCategory, Boolean IncludeInformational, Boolean IncludeWarning, Boolean IncludeCritical);
        #endregion

        #region DeleteSystemLog
        public abstract int DeleteSystemLog();
        public abstract int DeleteSystemLog(DateTime dtStart, DateTime dtEnd);
        #endregion

        #region GetSystemLogDate()
        public abstract DateTime GetSystemLogDate(Boolean bMaxDate);
        #endregion
        #region SelectArchiveSettings
        public abstract List<ArchiveSettings> SelectArchiveSettings();
        #endregion

        #region public abstract DateTime SelectFileDataStartDate(int FileID)
        public abstract DateTime SelectFileDataStartDate(int FileID);
        #endregion

        #region UpdateArchiveSettings
        public abstract int UpdateArchiveSettings();
        public abstract int UpdateArchiveSettings(string FileIDs);
        public abstract int UpdateArchiveSettings(string FileIDs, DateTime date);
        #endregion

        #region SelectSiteInfo
        public abstract List<SiteInfo> SelectSiteInfo();
        #endregion
        #region SaveSiteInfo
        public abstract int SaveSiteInfo(SiteInfo siteInfo);
        #endregion

        #region SiteInfoClearImage
        public abstract int SiteInfoClearImage();
        #endregion

        #region SelectEmailSettings
        public abstract List<EmailSettings> SelectEmailSettings();
        #endregion
        #region SaveEmailSettings
        public abstract int SaveEmailSettings(EmailSettings value);
        #endregion

        #region SelectTriggerSettings
        public abstract List<Trigger> SelectTriggerSettings();
        #endregion

        #region SaveTriggerSettings
        public abstract int SaveTriggerSettings(List<Trigger> list);
        #endregion

        #region SelectTriggerPTZSetting
        public abstract List<PTZType> SelectPTZCameraSetting(Boolean bOnlyInUse);
        #endregion

        #region UpdatePTZSettings
        public abstract int UpdatePTZSettings(PTZType obj);
        #endregion
        #region SelectCameraModels
        public abstract List<CameraModels> SelectCameraModels();
        #endregion
        #region SelectSerialDataSetting
        public abstract List<SerialDataType> SelectSerialDataSetting();
        #endregion
        #region SelectSerialData
        public abstract List<SerialData> SelectSerialData(DateTime fromDateTime, DateTime toDateTime, List<int> listComPort);
        #endregion

        #region UpdateSerialDataSettings
        public abstract int UpdateSerialDataSettings(SerialDataType obj);
        #endregion

        #region deleteDataSettings
        public abstract int deleteDataSettings(List<int> portsToDelete);
        #endregion
        #region ClearData
        public abstract int ClearData();
        #endregion

        // Methods
        #region public static SettingsAdapter Create()
        public static SettingsAdapter Create()
        {
            // Always returns the SqlServer implementation, typed as this abstract class, so every
            // caller of Create gets the same concrete adapter; this line is where the storage
            // choice lives.
            return new SqlServer.SettingsDataAdapter();
        }
        #endregion

        #region constructor
        /// <summary>
        /// Protected, so instances exist only through a subclass such as the one Create returns.
        /// </summary>
        protected SettingsAdapter()
        {
        }
        #endregion
    }
    #endregion
}
