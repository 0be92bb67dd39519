/*
 * Stores per-date schedule overrides in the SchedOther table, one row per camera id and SchedDate,
 * mapped to OverrideSchedule objects. Each static helper creates a short-lived adapter on the
 * caller's connection and optional transaction, runs one instance method and disposes it. The
 * instance methods build parameterized text commands through OverrideScheduleParameter, fill them
 * by name and return what the base ExecuteNonQuery reports. Only Select opens the connection
 * through EnsureOpen, and it also strips the time of day from its date before querying.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class OverrideScheduleTableAdapter : SqlTableAdapter
    {
        public OverrideScheduleTableAdapter() : base() { }

        public OverrideScheduleTableAdapter(SqlConnection connection) : base(connection) { }

        public OverrideScheduleTableAdapter(SqlConnection connection, SqlTransaction transaction) : base(connection, transaction) { }

        /// <summary>
        /// Looks up one camera's override for a date on the connection without a transaction; null
        /// means no matching row exists.
        /// </summary>
        public static OverrideSchedule Select(int cameraID, DateTime scheduleDate, SqlConnection connection)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection))
            {
                return adapter.Select(cameraID, scheduleDate);
            }
        }

        public static int Save(OverrideSchedule value, SqlConnection connection)
        {
            return Save(value, connection, null);
        }

        /// <summary>
        /// The adapter is disposed as soon as Save returns or throws, while the connection and
        /// transaction remain the caller's.
        /// </summary>
        public static int Save(OverrideSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Save(value);
            }
        }

        public static int Insert(OverrideSchedule value, SqlConnection connection)
        {
            return Insert(value, connection, null);
        }

        public static int Insert(OverrideSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Insert(value);
            }
        }

        public static int Update(OverrideSchedule value, SqlConnection connection)
        {
            return Update(value, connection, null);
        }

        public static int Update(OverrideSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Update(value);
            }
        }

        public static int Delete(OverrideSchedule value, SqlConnection connection)
        {
            return Delete(value, connection, null);
        }

        public static int Delete(OverrideSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(value);
            }
        }

        public static int Delete(int cameraID, DateTime scheduleDate, SqlConnection connection)
        {
            return Delete(cameraID, scheduleDate, connection, null);
        }

        /// <summary>
        /// Deletes the rows matching both camera and date; the date is sent as given, with no
        /// truncation.
        /// </summary>
        public static int Delete(int cameraID, DateTime scheduleDate, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(cameraID, scheduleDate);
            }
        }

        /// <summary>
        /// Clears all overrides of one camera, for every date.
        /// </summary>
        public static int Delete(int cameraID, SqlConnection connection)
        {
            return Delete(cameraID, connection, null);
        }

        public static int Delete(int cameraID, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(cameraID);
            }
        }

        /// <summary>
        /// Clears the given date for all cameras.
        /// </summary>
        public static int Delete(DateTime scheduleDate, SqlConnection connection)
        {
            return Delete(scheduleDate, connection, null);
        }

        public static int Delete(DateTime scheduleDate, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new OverrideScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(scheduleDate);
            }
        }

        public OverrideSchedule Select(int cameraID, DateTime scheduleDate)
        {
            // Whether Close runs in the finally block depends on this value.
            var aCreated = EnsureOpen();
            try
            {
                using (var command = new SqlCommand(
    @"SELECT Schedule 
FROM [dbo].[SchedOther] 
 WHERE CameraID = @CameraID 
  AND SchedDate = @ScheduleDate", m_connection))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(OverrideScheduleParameter.CameraID()).Value = cameraID;
                    // Only the date part is sent: for 5 March at 14:30 the query asks for 5 March
                    // at 00:00, so only rows stored at midnight match.
                    command.Parameters.Add(OverrideScheduleParameter.ScheduleDate()).Value = scheduleDate.Date;
                    using (var reader = command.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        try
                        {
                            if (reader.HasRows && reader.Read())
                            {
                                // The returned object carries the truncated date rather than the
                                // argument as passed; only Schedule is read from the row, and
                                // GetString throws if that column is null.
                                return (new OverrideSchedule(cameraID, scheduleDate.Date, reader.GetString(0)));
                            }
                            else
                            {
                                // An empty result gives null, not an object with an empty
                                // schedule.
                                return null;
                            }
                        }
                        finally
                        {
                            //since SingleRow was requested, need to call Close to retrieve output parameters etc
                            reader.Close();
                        }
                    }
                }
            }
            finally
            {
                // Executes on success, on the null path and on exceptions alike; Close is skipped
                // when EnsureOpen returned true.
                if (!aCreated) Close();
            }
        }

        public int Save(OverrideSchedule value)
        {
            // The choice between Insert and Update is left to the base Save, which receives both
            // as delegates.
            return (base.Save<OverrideSchedule>(value, Insert, Update));
        }

        public int Insert(OverrideSchedule value)
        {
            // Unlike Select, the ScheduleDate written here is the one held by value, time of day
            // included.
            const string cmdText =
@"INSERT INTO [dbo].[SchedOther] 
( CameraID, SchedDate, Schedule ) 
VALUES 
( @CameraID 
, @ScheduleDate 
, @Schedule 
)";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.Parameters.AddRange(new SqlParameter[] {
                OverrideScheduleParameter.CameraID()
                , OverrideScheduleParameter.ScheduleDate()
                , OverrideScheduleParameter.Schedule()
            });
            // Values are assigned by parameter name, so the factory order above is free.
            command.Parameters[OverrideScheduleParameter.DefaultName.CameraID].Value = value.CameraID;
            command.Parameters[OverrideScheduleParameter.DefaultName.ScheduleDate].Value = value.ScheduleDate;
            command.Parameters[OverrideScheduleParameter.DefaultName.Schedule].Value = value.Schedule;
            return (ExecuteNonQuery(command));
        }

        /// <summary>
        /// Rewrites only the Schedule string of the row matching the camera and date; keys stay
        /// unchanged, and no row is added when none matches.
        /// </summary>
        public int Update(OverrideSchedule value)
        {
            string cmdText =
@"UPDATE SchedOther 
SET Schedule = @Schedule 
WHERE CameraID = @CameraID 
  AND SchedDate = @ScheduleDate";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            // The order differs from Insert, but SqlClient matches parameters by name.
            command.Parameters.AddRange(new SqlParameter[] {
                OverrideScheduleParameter.Schedule()
                , OverrideScheduleParameter.CameraID()
                , OverrideScheduleParameter.ScheduleDate()
            });
            command.Parameters[OverrideScheduleParameter.DefaultName.CameraID].Value = value.CameraID;
            command.Parameters[OverrideScheduleParameter.DefaultName.ScheduleDate].Value = value.ScheduleDate;
            command.Parameters[OverrideScheduleParameter.DefaultName.Schedule].Value = value.Schedule;
            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes by key, so the Schedule text of value is ignored.
        /// </summary>
        public int Delete(OverrideSchedule value)
        {
            return this.Delete(value.CameraID, value.ScheduleDate);
        }

        public int Delete(int cameraID, DateTime scheduleDate)
        {
            string cmdText =
@"DELETE FROM SchedOther 
WHERE CameraID= @CameraID 
AND SchedDate = @ScheduleDate";
            // The command joins m_transaction, so the delete commits or rolls back with the
            // caller's other work.
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.CommandType = CommandType.Text;
            command.Parameters.AddRange(new SqlParameter[] {
                OverrideScheduleParameter.CameraID()
                , OverrideScheduleParameter.ScheduleDate()
            });
            command.Parameters[OverrideScheduleParameter.DefaultName.CameraID].Value = cameraID;
            command.Parameters[OverrideScheduleParameter.DefaultName.ScheduleDate].Value = scheduleDate;
            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// Removes every override row of the camera, whatever its date.
        /// </summary>
        public int Delete(int cameraID)
        {
            string cmdText = @"DELETE FROM SchedOther 
WHERE CameraID = @CameraID";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.CommandType = CommandType.Text;
            command.Parameters.Add(DefaultScheduleParameter.CameraID());
            command.Parameters[DefaultScheduleParameter.DefaultName.CameraID].Value = cameraID;
            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// Removes that date's overrides for all cameras; the DateTime is sent unchanged, so a time
        /// part has to match the stored value.
        /// </summary>
        public int Delete(DateTime scheduleDate)
        {
            string cmdText = @"DELETE FROM SchedOther 
WHERE SchedDate = @ScheduleDate";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.CommandType = CommandType.Text;
            command.Parameters.Add(OverrideScheduleParameter.ScheduleDate());
            command.Parameters[OverrideScheduleParameter.DefaultName.ScheduleDate].Value = scheduleDate;
            return ExecuteNonQuery(command);
        }
    }
}
