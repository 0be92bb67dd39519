/*
 * Reads, saves and deletes recording schedules. Each method opens its own RecordingScheduleAdapter
 * and disposes it before returning. Save is the only method that checks the adapter's result: when
 * no rows are written it throws instead of returning 0. The Delete overloads return the adapter's
 * row count unchanged, so 0 there only means that nothing matched.
 */
using System;
using System.IO;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class RecordingScheduleManager : DisposableObject
    {

        public RecordingSchedule GetItem()
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                return itemTable.Select();
            }
        }

        /// <summary>
        /// Selects the schedule for one date, while the parameterless overload leaves the choice of
        /// schedule to the adapter.
        /// </summary>
        public RecordingSchedule GetItem(DateTime date)
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                return itemTable.Select(date);
            }
        }

        /// <summary>
        /// The adapter takes the camera ID first and the date second, which is the reverse of this
        /// method's parameters, so the arguments are swapped here on purpose.
        /// </summary>
        public string GetCameraSchedule(DateTime date, int cameraID)
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                return itemTable.SelectCameraSchedule(cameraID, date);
            }
        }

        public int Save(RecordingSchedule value)
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                // A zero row count becomes an exception. Callers therefore never see 0 from Save
                // and must catch the exception to notice a failed write.
                int rows = itemTable.Save(value);
                if (rows == 0)
                {
                    throw new Exception("Save recording schedule failed.");
                }
                return rows;
            }
        }

        public int Delete(RecordingSchedule value)
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                return itemTable.Delete(value);
            }
        }

        /// <summary>
        /// Deletes by date. The overloads are told apart only by the argument type: a
        /// RecordingSchedule, a DateTime or an int camera ID.
        /// </summary>
        public int Delete(DateTime date)
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                return itemTable.Delete(date);
            }
        }

        public int Delete(int cameraID)
        {
            using (RecordingScheduleAdapter itemTable = RecordingScheduleAdapter.Create())
            {
                return itemTable.Delete(cameraID);
            }
        }
    }
}
