/*
 * Declares the disk-usage data operations as abstract members and supplies a static Create factory
 * that returns the SQL Server implementation, so callers depend only on this abstract type. The
 * operations cover drive lists, the earliest and latest recorded dates, FPH and file-size figures
 * per user or per camera over a time window, SMART drive history reads and writes, and updating a
 * drive by letter. Instances derive from DisposableObject, so whoever calls Create owns the
 * returned object and its disposal.
 */
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    /// <summary>
    /// DiskUsageAdapter encapsulates logic for working with
    /// <c>DiskUsage</c> objects.
    /// </summary>
    public abstract class DiskUsageAdapter : DisposableObject
    {
        #region Constructor

        protected DiskUsageAdapter()
            : base()
        {
        }
        #endregion

        #region Methods

        public abstract System.Collections.Generic.List<DiskUsage> SelectAll();

        public abstract System.Collections.Generic.List<DiskUsage> GetDriveList();

        /// <summary>
        /// This method returns the earliest recorded date, based upon the recording schedule
        /// for the active cameras.  If there are no active cameras, or no events, it will return
        /// DateTime.Now.
        /// </summary>
        /// <returns></returns>
        public abstract System.DateTime SelectEarliestRecordedDate();

        public abstract System.DateTime SelectLatestRecordedDate();

        /// <summary>
        /// SelectFileSize shares this four-argument shape; both return plain integer lists for a
        /// user and a time window, with the bEnableCamerasOnly flag passed through to the
        /// implementation.
        /// </summary>
        public abstract System.Collections.Generic.List<int> SelectFPH(
            short UserID, System.DateTime dtStart, System.DateTime dtEnd,
            bool bEnableCamerasOnly
        );

        public abstract System.Collections.Generic.List<FPHByCamera> SelectFPHByCamera(
            System.DateTime dtStart, System.DateTime dtEnd, int nCameraID
        );

        public abstract System.Collections.Generic.List<int> SelectFileSize(
            short UserID, System.DateTime dtStart, System.DateTime dtEnd,
            bool bEnableCamerasOnly
        );

        public abstract System.Collections.Generic.List<FPHByCamera> SelectFileSizeByCamera(
            System.DateTime dtStart, System.DateTime dtEnd, int nCameraID
        );

        public abstract System.Collections.Generic.List<SMARTDriveHistory> SelectSMARTDriveHistory();

        /// <summary>
        /// System.DateTime is a value type and cannot be null, so each bound travels with its own
        /// bool flag to the implementation.
        /// </summary>
        public abstract System.Collections.Generic.List<DiskUsage> SelectSMARTDriveHistoryData(
              System.DateTime dtStart, bool bUsedtStart, System.DateTime dtEnd, 
              bool bUsedtEnd, string sDriveLetter, string sSerialNumber
        );

        public abstract void SetSMARTDriveHistory();

        public abstract System.Collections.Generic.List<DiskUsage> GetAvailableSystemDrives();

        public abstract bool UpdateDrive(string strDriveLetter, bool bRemove);
        #endregion

        #region Factory Method

        /// <summary>
        /// Each call builds a new DiskUsageDataAdapter, which creates its own SqlConnection object
        /// in its constructor; the caller disposes the result to release it.
        /// </summary>
        public static DiskUsageAdapter Create()
        {
            return new DiskUsageDataAdapter();
        }
        #endregion
    }
}
