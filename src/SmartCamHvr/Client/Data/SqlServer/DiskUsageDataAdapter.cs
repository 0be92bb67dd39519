/*
 * Implements the disk-usage operations for SQL Server by forwarding each call to a
 * DiskUsageTableAdapter. Every method creates its own table adapter inside a using block, makes
 * one call, and returns that call's result unchanged. No table adapter or state is shared between
 * calls, and each table adapter is disposed even when the call throws. The only instance state is
 * a SqlConnection created at construction and released on disposal.
 */
using System;
using System.Data.SqlClient;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class DiskUsageDataAdapter : DiskUsageAdapter
    {
        /// <summary>
        /// Owned by this instance: built but not opened by SqlConnectionEx.Create, and disposed in
        /// DisposeManaged.
        /// </summary>
        private SqlConnection m_connection;

        public DiskUsageDataAdapter()
            : base()
        {
            // SqlConnectionEx.Create targets the local sqlexpress instance and the scdvr catalog
            // with integrated security and a ten-second connect timeout; it does not open the
            // connection.
            m_connection = SqlConnectionEx.Create();
        }

        /// <summary>
        /// Setting the field to null after disposing it makes any later call skip the Dispose step.
        /// </summary>
        protected override void DisposeManaged()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        public override System.Collections.Generic.List<DiskUsage> SelectAll()
        {
            // The table adapter is created with its parameterless constructor, so m_connection is
            // not passed into this call.
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.SelectAll();
            }
        }

        public override System.Collections.Generic.List<DiskUsage> GetDriveList()
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.GetDriveList();
            }
        }

        /// <summary>
        /// This method returns the earliest recorded date, based upon the recording schedule
        /// for the active cameras.  If there are no active cameras, or no events, it will return
        /// DateTime.Now.
        /// </summary>
        /// <returns></returns>
        public override DateTime SelectEarliestRecordedDate()
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                // The DateTime comes straight from the table adapter; this method substitutes no
                // fallback value of its own.
                return diskUsageTableAdapter.SelectEarliestRecordedDate();
            }
        }

        public override DateTime SelectLatestRecordedDate()
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.SelectLatestRecordedDate();
            }
        }

        public override System.Collections.Generic.List<int> SelectFPH(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                // UserID, the date window and the flag are passed through untouched; this class
                // does not check that dtStart precedes dtEnd.
                return diskUsageTableAdapter.SelectFPH(UserID, dtStart, dtEnd, bEnableCamerasOnly);
            }
        }

        public override System.Collections.Generic.List<FPHByCamera> SelectFPHByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                // nCameraID is an int here, while the per-user overloads take a short UserID; both
                // go to the table adapter without conversion.
                return diskUsageTableAdapter.SelectFPHByCamera(dtStart, dtEnd, nCameraID);
            }
        }

        public override System.Collections.Generic.List<int> SelectFileSize(short UserID, DateTime dtStart, DateTime dtEnd,bool bEnableCamerasOnly)
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                // Same argument order as SelectFPH; only the table adapter method differs.
                return diskUsageTableAdapter.SelectFileSize(UserID,dtStart,dtEnd,bEnableCamerasOnly);
            }
        }

        public override System.Collections.Generic.List<FPHByCamera> SelectFileSizeByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.SelectFileSizeByCamera(dtStart, dtEnd, nCameraID);
            }
        }

        public override System.Collections.Generic.List<SMARTDriveHistory> SelectSMARTDriveHistory()
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.SelectSMARTDriveHistory();
            }
        }

        public override System.Collections.Generic.List<DiskUsage> SelectSMARTDriveHistoryData(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, string sDriveLetter, string sSerialNumber)
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                // All six arguments, including the two bUse flags, are forwarded in the same
                // order.
                return diskUsageTableAdapter.SelectSMARTDriveHistoryData(dtStart, bUsedtStart,dtEnd, bUsedtEnd, sDriveLetter, sSerialNumber);
            }
        }

        public override void SetSMARTDriveHistory()
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                // Returns nothing, so a failure surfaces only as an exception from the table
                // adapter, after the using block has disposed it.
                diskUsageTableAdapter.SetSMARTDriveHistory();
            }
        }

        public override System.Collections.Generic.List<DiskUsage> GetAvailableSystemDrives()
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.GetAvailableSystemDrives();
            }
        }

        public override bool UpdateDrive(string strDriveLetter, bool bRemove)
        {
            using (DiskUsageTableAdapter diskUsageTableAdapter = new DiskUsageTableAdapter())
            {
                return diskUsageTableAdapter.UpdateDrive(strDriveLetter, bRemove);
            }
        }
    }
}
