/*
 * Disk usage lists, earliest and latest recorded dates, FPH and file size figures, SMART drive
 * history and drive updates each go through a DiskUsageAdapter that the method creates, uses once
 * and disposes. No method checks or changes what the adapter returns, so empty lists, default
 * dates or false results reach the caller exactly as produced. No call depends on another having
 * run first.
 */
#region Using directives
using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class DiskUsageManager : DisposableObject
    {
        #region Constructor(s)

        #endregion

        #region DiskUsageManager

        public List<DiskUsage> GetList()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectAll();
            }
        }

        public List<DiskUsage> GetDriveList()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.GetDriveList();
            }
        }

        /// <summary>
        /// Returns the DateTime value type, so there is no null result. Whatever the adapter gives
        /// for an empty range arrives as a date.
        /// </summary>
        public DateTime GetEarliestRecordedDate()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectEarliestRecordedDate();
            }
        }

        public DateTime GetLatestRecordedDate()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectLatestRecordedDate();
            }
        }

        /// <summary>
        /// GetFPH and GetFileSize take the same four arguments and return List&lt;int&gt;. The
        /// ByCamera variants replace the user id and flag with one camera id, and both return
        /// List&lt;FPHByCamera&gt;, including GetFileSizeByCamera.
        /// </summary>
        public List<int> GetFPH(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectFPH(UserID, dtStart, dtEnd, bEnableCamerasOnly);
            }
        }

        public List<FPHByCamera> GetFPHByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectFPHByCamera(dtStart, dtEnd, nCameraID);
            }
        }

        public List<int> GetFileSize(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectFileSize(UserID, dtStart, dtEnd, bEnableCamerasOnly);
            }
        }

        public List<FPHByCamera> GetFileSizeByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectFileSizeByCamera(dtStart, dtEnd, nCameraID);
            }
        }

        public List<SMARTDriveHistory> GetSMARTDriveHistory()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectSMARTDriveHistory();
            }
        }

        /// <summary>
        /// Each date bound travels with its own bool flag, bUsedtStart and bUsedtEnd. All six
        /// arguments reach the adapter in the same order.
        /// </summary>
        public List<DiskUsage> GetSMARTDriveHistoryData(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd,string sDriveLetter, string sSerialNumber)
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.SelectSMARTDriveHistoryData(dtStart, bUsedtStart, dtEnd, bUsedtEnd, sDriveLetter, sSerialNumber);
            }
        }

        /// <summary>
        /// Returns nothing, so a caller has no result to check from this call.
        /// </summary>
        public void SetSMARTDriveHistory()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                adapter.SetSMARTDriveHistory();
            }
        }

        public List<DiskUsage> GetAvailableSystemDrives()
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return adapter.GetAvailableSystemDrives();
            }
        }

        /// <summary>
        /// The drive letter and bRemove flag are passed through. The adapter's bool is the only
        /// outcome reported.
        /// </summary>
        public bool UpdateDrive(string strDriveLetter, bool bRemove)
        {
            using (DiskUsageAdapter adapter = DiskUsageAdapter.Create())
            {
                return (adapter.UpdateDrive(strDriveLetter, bRemove));
            }
        }
 
        #endregion DiskUsageManager
    }
}
