/*
 * Reads and writes per-camera recording schedules kept in two forms. CameraSched holds default
 * schedules matched by the DateTypeName column, and SchedOther holds date-specific overrides.
 * Reading merges the two, giving each camera its override for the day when one exists and its
 * default otherwise. Saving writes every camera entry to one form, chosen by the schedule's
 * IsDefault flag, inside a transaction that commits only when a nonzero count was reported. Each
 * public method opens its own connection with SqlConnectionEx.Create(true) and closes it before
 * returning.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal sealed class RecordingScheduleDataAdapter : RecordingScheduleAdapter
    {
        #region Constructor

        public RecordingScheduleDataAdapter()
            : base()
        {
        }

        #endregion

        #region Interface Implementation

        public override RecordingSchedule Select(DateTime date)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    // Starts as a default schedule for the day with the time part dropped, so a
                    // date at 14:30 becomes midnight of that day; the second query below clears
                    // IsDefault when overrides exist.
                    RecordingSchedule recordingSchedule = new RecordingSchedule(date.Date, true);

                    // Default rows are fetched only for cameras with no SchedOther row on this
                    // date, so the override pass below never has to replace a default entry for
                    // the same camera.
                    using (SqlCommand command = new SqlCommand(
"SELECT CameraID, Schedule \nFROM CameraSched \n WHERE DateTypeName = @ScheduleName \n  AND NOT EXISTS( \n        SELECT 1 \n        FROM SchedOther \n        WHERE SchedDate = @ScheduleDate \n          AND CameraID = CameraSched.CameraID)", connection))
                    {
                        command.CommandType = CommandType.Text;

                        command.Parameters.Add(
                            DefaultScheduleParameter.ScheduleName()).Value = recordingSchedule.Name;
                        command.Parameters.Add(
                            OverrideScheduleParameter.ScheduleDate()).Value = date.Date;

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            try
                            {
                                while (reader.Read())
                                {
                                    // The CameraID is read through ToString and int.Parse, so any
                                    // column type whose text form is an integer is accepted.
                                    recordingSchedule.SetSchedule(
                                        int.Parse(reader[0].ToString()),
                                        reader.GetString(1));
                                }
                            }
                            finally
                            {
                                // This reader must be closed before the next command runs: the
                                // connection string does not enable multiple active result sets,
                                // so a second ExecuteReader while a reader is open would throw.
                                reader.Close();
                            }
                        }
                    }

                    using (SqlCommand command = new SqlCommand(
"SELECT CameraID, Schedule \nFROM SchedOther \n WHERE SchedDate = @ScheduleDate \n", connection))
                    {
                        command.CommandType = CommandType.Text;

                        command.Parameters.Add(
                            OverrideScheduleParameter.ScheduleDate()).Value = date.Date;

                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            try
                            {
                                // IsDefault becomes false as soon as the day has any override row;
                                // for example, four cameras with one override give three default
                                // entries and one override, and the whole schedule is marked
                                // non-default.
                                if (reader.HasRows)
                                {
                                    recordingSchedule.IsDefault = false;
                                    while (reader.Read())
                                    {
                                        recordingSchedule.SetSchedule(
                                            int.Parse(reader[0].ToString()),
                                            reader.GetString(1));
                                    }
                                }
                            }
                            finally
                            {
                                reader.Close();
                            }
                        }
                    }

                    return recordingSchedule;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        public override string SelectCameraSchedule(int cameraID, DateTime date)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    // Lookup order matches Select: an override for the camera on this date wins,
                    // and the default set is consulted only when none exists.
                    CameraSchedule value = OverrideScheduleTableAdapter.Select(cameraID,
                        date, connection);

                    if (value != null)
                    {
                        return value.Schedule;
                    }

                    string defaultScheduleName = RecordingSchedule.GetDefaultScheduleName(date);

                    value = DefaultScheduleTableAdapter.Select(cameraID,
                        defaultScheduleName, connection);

                    if (value != null)
                    {
                        return value.Schedule;
                    }

                    // Null means the camera has neither an override nor a default under that
                    // schedule name.
                    return null;
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        public override int Save(RecordingSchedule value)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    // One transaction covers every row, so a partial save can be undone; a result
                    // of 0 is rolled back and anything else is committed.
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            int result = Save(value, connection, transaction);

                            if (result == 0)
                            {
                                transaction.TryRollback();
                            }
                            else
                            {
                                transaction.Commit();
                            }
                            return result;
                        }
                        catch
                        {
                            // TryRollback swallows its own errors, so the original exception is
                            // the one rethrown, with its stack trace kept.
                            transaction.TryRollback();
                            throw;
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        private int Save(RecordingSchedule value, SqlConnection connection,
            SqlTransaction transaction)
        {
            int result = 0;

            // A non-default schedule writes override rows for every camera it holds, including
            // entries that Select filled from defaults; a loaded schedule with three default
            // entries and one override saves four override rows for that date.
            if (value.IsDefault)
            {
                using (DefaultScheduleTableAdapter adapter = new DefaultScheduleTableAdapter(
                    connection, transaction))
                {
                    foreach (CameraSchedule item in value)
                    {
                        // result sums what each adapter.Save returns; an empty schedule leaves it
                        // at 0, which the public Save treats as nothing saved and rolls back.
                        result += adapter.Save(new DefaultSchedule(item.CameraID, value.Name,
                            item.Schedule));
                    }
                }
            }
            else
            {
                using (OverrideScheduleTableAdapter adapter = new OverrideScheduleTableAdapter(
                    connection, transaction))
                {
                    foreach (CameraSchedule item in value)
                    {
                        result += adapter.Save(new OverrideSchedule(item.CameraID,
                            value.Date, item.Schedule));
                    }
                }
            }
            return result;
        }

        public override int Delete(DateTime scheduleDate)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    // Runs without a transaction and touches only override rows for the date, so
                    // default schedules stay as they are.
                    return OverrideScheduleTableAdapter.Delete(scheduleDate, connection);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        public override int Delete(int cameraID)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    using (SqlTransaction transaction =
                        connection.BeginTransaction())
                    {
                        try
                        {
                            int result = 0;

                            // Both tables are cleared for the camera in one transaction: two
                            // default rows and three override rows give 5 and a commit, while a
                            // camera with no rows gives 0 and a rollback.
                            result += DefaultScheduleTableAdapter.Delete(cameraID,
                                connection, transaction);

                            result += OverrideScheduleTableAdapter.Delete(cameraID,
                                connection, transaction);

                            if (result == 0)
                            {
                                transaction.TryRollback();
                            }
                            else
                            {
                                transaction.Commit();
                            }
                            return result;
                        }
                        catch
                        {
                            transaction.TryRollback();
                            throw;
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        #endregion
    }
}
