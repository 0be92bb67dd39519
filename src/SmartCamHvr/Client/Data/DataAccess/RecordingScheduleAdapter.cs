/*
 * Declares storage operations for recording schedules, with two virtual convenience methods that
 * forward to abstract overloads and a static Create factory for the SQL Server implementation.
 */
using System;

using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    /// <summary>
    /// RecordingScheduleAdapter encapsulates logic for working with
    /// <c>RecordingSchedule</c> objects.
    /// </summary>
    public abstract class RecordingScheduleAdapter : DisposableObject
    {
        #region Constructor

        protected RecordingScheduleAdapter()
            : base()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the recording schedule for the current date.
        /// </summary>
        public virtual RecordingSchedule Select()
        {
            // DateTime.Today carries no time part, so this reads the schedule for midnight of the
            // current local day.
            return this.Select(DateTime.Today);
        }

        public abstract RecordingSchedule Select(DateTime date);

        public abstract string SelectCameraSchedule(int cameraID, DateTime date);

        public abstract int Save(RecordingSchedule value);

        public virtual int Delete(RecordingSchedule value)
        {
            // Only the schedule's Date is used, so in the SQL Server implementation this removes
            // that day's override rows and leaves default-schedule rows in place; a null value
            // throws here.
            return Delete(value.Date);
        }

        public abstract int Delete(DateTime date);

        public abstract int Delete(int cameraID);
        #endregion

        #region Factory Method

        public static RecordingScheduleAdapter Create()
        {
            return new RecordingScheduleDataAdapter();
        }
        #endregion
    }
}
