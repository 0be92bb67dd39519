/*
 * Implements the SettingsAdapter operations for SQL Server by forwarding each call to a
 * SettingsTableAdapter. Every method creates its own SettingsTableAdapter with the default
 * constructor, returns that adapter's result unchanged and disposes it before returning, so no
 * adapter outlives a call. The instance also owns a SqlConnection made by SqlConnectionEx.Create
 * at construction and released in DisposeManaged.
 */
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class SettingsDataAdapter : SettingsAdapter
    {
        /// <summary>
        /// Created in the constructor and owned by this instance until DisposeManaged releases it.
        /// </summary>
        private SqlConnection m_connection;

        public SettingsDataAdapter() : base()
        {
            m_connection = SqlConnectionEx.Create();
        }

        protected override void DisposeManaged()
        {
            // The null check and the reset to null make a second disposal a no-op.
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        /// <summary>
        /// Passes all three severity flags as true and null for the category.
        /// </summary>
        public override List<CentralLogHVR> SelectCentralLogs()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectCentralLog(true, true, true, null);
            }
        }

        /// <summary>
        /// Severity flags go through in the same order, with null for the category.
        /// </summary>
        public override List<CentralLogHVR> SelectCentralLogs(bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectCentralLog(IncludeInformational, IncludeWarning, IncludeCritical, null);
            }
        }

        /// <summary>
        /// Category comes first here but is the last argument of SelectCentralLog; any reordering
        /// must keep that mapping.
        /// </summary>
        public override List<CentralLogHVR> SelectCentralLogs(int Category, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectCentralLog(IncludeInformational, IncludeWarning, IncludeCritical, Category);
            }
        }

        /// <summary>
        /// Each date travels with its own flag, and the table adapter decides how bUsedtStart and
        /// bUsedtEnd affect the query.
        /// </summary>
        public override List<SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, short iCategory)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectSystemLogs(dtStart, bUsedtStart, dtEnd, bUsedtEnd, iCategory);
            }
        }

        /// <summary>
        /// Same as the overload above, plus the three severity flags passed in the same order.
        /// </summary>
        public override List<SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, short iCategory, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectSystemLogs(dtStart, bUsedtStart, dtEnd, bUsedtEnd, iCategory, IncludeInformational, IncludeWarning, IncludeCritical);
            }
        }

        /// <summary>
        /// Calls DeleteSystemLogs with no range, and the returned count comes straight from the
        /// table adapter.
        /// </summary>
        public override int DeleteSystemLog()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.DeleteSystemLogs();
            }
        }

        /// <summary>
        /// Both bounds go through unchanged; the table adapter handles their order and
        /// inclusiveness.
        /// </summary>
        public override int DeleteSystemLog(DateTime dtStart, DateTime dtEnd)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.DeleteSystemLogs(dtStart, dtEnd);
            }
        }

        /// <summary>
        /// bMaxDate is passed through unchanged to choose which date the table adapter reports.
        /// </summary>
        public override DateTime GetSystemLogDate(bool bMaxDate)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.GetSystemLogDate(bMaxDate);
            }
        }

        public override List<ArchiveSettings> SelectArchiveSettings()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectArchiveSettings();
            }
        }

        public override DateTime SelectFileDataStartDate(int FileID)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectFileDataStartDate(FileID);
            }
        }

        public override int UpdateArchiveSettings()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.UpdateArchiveSettings();
            }
        }

        /// <summary>
        /// FileIDs is a single string handed on as it is; its format is defined by
        /// SettingsTableAdapter.
        /// </summary>
        public override int UpdateArchiveSettings(string FileIDs)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.UpdateArchiveSettings(FileIDs);
            }
        }

        /// <summary>
        /// Same as the string overload, with the date passed alongside unchanged.
        /// </summary>
        public override int UpdateArchiveSettings(string FileIDs, DateTime date)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.UpdateArchiveSettings(FileIDs, date);
            }
        }

        public override List<SiteInfo> SelectSiteInfo()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectSiteInfo();
            }
        }

        /// <summary>
        /// The SiteInfo object goes through by reference, so any change the table adapter makes to
        /// it is visible to the caller.
        /// </summary>
        public override int SaveSiteInfo(SiteInfo siteInfo)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SaveSiteInfo(siteInfo);
            }
        }

        public override int SiteInfoClearImage()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SiteInfoClearImage();
            }
        }

        public override List<EmailSettings> SelectEmailSettings()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectEmailSettings();
            }
        }

        public override int SaveEmailSettings(EmailSettings value)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SaveEmailSettings(value);
            }
        }

        public override List<Trigger> SelectTriggerSettings()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectTriggerSettings();
            }
        }

        /// <summary>
        /// Passes the caller's list object itself, not a copy, in one table adapter call.
        /// </summary>
        public override int SaveTriggerSettings(List<Trigger> list)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SaveTriggerSettings(list);
            }
        }

        public override List<PTZType> SelectPTZCameraSetting(bool bOnlyInUse)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectPTZCameraSetting(bOnlyInUse);
            }
        }

        public override int UpdatePTZSettings(PTZType obj)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.UpdatePTZSettings(obj);
            }
        }

        public override List<CameraModels> SelectCameraModels()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectCameraModels();
            }
        }

        public override List<SerialDataType> SelectSerialDataSetting()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectSerialDataSetting();
            }
        }

        /// <summary>
        /// Both bounds and the port list go through unchanged; filtering is done by the table
        /// adapter.
        /// </summary>
        public override List<SerialData> SelectSerialData(DateTime fromDateTime, DateTime toDateTime, List<int> listComPort)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.SelectSerialData(fromDateTime, toDateTime, listComPort);
            }
        }

        public override int UpdateSerialDataSettings(SerialDataType obj)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.UpdateSerialDataSettings(obj);
            }
        }

        /// <summary>
        /// The lowercase name must match the SettingsAdapter member that it overrides.
        /// </summary>
        public override int deleteDataSettings(List<int> portsToDelete)
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.deleteDataSettings(portsToDelete);
            }
        }

        /// <summary>
        /// Returns whatever count ClearData in SettingsTableAdapter reports.
        /// </summary>
        public override int ClearData()
        {
            using (var adapter = new SettingsTableAdapter())
            {
                return adapter.ClearData();
            }
        }
    }
}
