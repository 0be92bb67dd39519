/*
 * Reads and writes rows of the CameraSched table as DefaultSchedule objects, keyed by camera id
 * and the DateTypeName column. Each static helper builds a short-lived adapter on the caller's
 * connection and optional transaction, runs one instance method and disposes the adapter. The
 * instance methods build a parameterized text command from the DefaultScheduleParameter factories,
 * set values through the shared DefaultName keys and return what the base ExecuteNonQuery reports.
 * Only Select calls EnsureOpen, and it decides afterwards whether to close the connection again.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class DefaultScheduleTableAdapter : SqlTableAdapter
    {
        public DefaultScheduleTableAdapter() : base() { }

        public DefaultScheduleTableAdapter(SqlConnection connection) : base(connection) { }

        /// <summary>
        /// Commands built by this instance enlist in the given transaction; the static helpers pass
        /// null when the caller supplies none.
        /// </summary>
        public DefaultScheduleTableAdapter(SqlConnection connection, SqlTransaction transaction) : base(connection, transaction) { }

        /// <summary>
        /// Uses the constructor without a transaction, so the lookup runs on the connection alone;
        /// the result is null when no row matches.
        /// </summary>
        public static DefaultSchedule Select(int cameraID, string scheduleName, SqlConnection connection)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection))
            {
                return adapter.Select(cameraID, scheduleName);
            }
        }

        /// <summary>
        /// Forwards with a null transaction; every two-argument static helper below follows the
        /// same pattern.
        /// </summary>
        public static int Save(DefaultSchedule value, SqlConnection connection)
        {
            return Save(value, connection, null);
        }

        public static int Save(DefaultSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Save(value);
            }
        }

        public static int Insert(DefaultSchedule value, SqlConnection connection)
        {
            return Insert(value, connection, null);
        }

        public static int Insert(DefaultSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Insert(value);
            }
        }

        public static int Update(DefaultSchedule value, SqlConnection connection)
        {
            return Update(value, connection, null);
        }

        public static int Update(DefaultSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Update(value);
            }
        }

        public static int Delete(DefaultSchedule value, SqlConnection connection)
        {
            return Delete(value, connection, null);
        }

        public static int Delete(DefaultSchedule value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(value);
            }
        }

        /// <summary>
        /// Removes the row for this camera and schedule name and returns the base ExecuteNonQuery
        /// result.
        /// </summary>
        public static int Delete(int cameraID, string scheduleName, SqlConnection connection)
        {
            return Delete(cameraID, scheduleName, connection, null);
        }

        public static int Delete(int cameraID, string scheduleName, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(cameraID, scheduleName);
            }
        }

        /// <summary>
        /// Removes every schedule row of one camera, whatever its name.
        /// </summary>
        public static int Delete(int cameraID, SqlConnection connection)
        {
            return Delete(cameraID, connection, null);
        }

        public static int Delete(int cameraID, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(cameraID);
            }
        }

        /// <summary>
        /// Removes the rows with this schedule name across all cameras.
        /// </summary>
        public static int Delete(string scheduleName, SqlConnection connection)
        {
            return Delete(scheduleName, connection, null);
        }

        public static int Delete(string scheduleName, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new DefaultScheduleTableAdapter(connection, transaction))
            {
                return adapter.Delete(scheduleName);
            }
        }

        public DefaultSchedule Select(int cameraID, string scheduleName)
        {
            // The value returned here decides, in the finally block, whether this method closes
            // the connection.
            var aCreated = EnsureOpen();
            try
            {
                using (var command = new SqlCommand(
    @"SELECT Schedule 
FROM [dbo].[CameraSched] 
 WHERE CameraID = @CameraID 
  AND DateTypeName = @ScheduleName", m_connection))
                {
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(DefaultScheduleParameter.CameraID()).Value = cameraID;
                    command.Parameters.Add(DefaultScheduleParameter.ScheduleName()).Value = scheduleName;
                    // SingleRow lets the provider stop after the first row, so a second matching
                    // row is never read.
                    using (var reader = command.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        try
                        {
                            // HasRows guards the empty result, and Read must still succeed before
                            // column 0 can be read.
                            if (reader.HasRows && reader.Read())
                            {
                                // Column 0 is Schedule; the key values in the new object come from
                                // the arguments, not from the row. GetString throws on a database
                                // null, so a null Schedule surfaces as an exception.
                                return (new DefaultSchedule(cameraID, scheduleName, reader.GetString(0)));
                            }
                            else
                            {
                                // No match gives null rather than an empty schedule, so callers
                                // must check for it.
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
                // Runs on every exit, exceptions included; Close is called only when EnsureOpen
                // returned false.
                if (!aCreated) Close();
            }
        }

        /// <summary>
        /// Insert and Update are handed over as delegates, and the base Save chooses which one runs
        /// for this value.
        /// </summary>
        public int Save(DefaultSchedule value)
        {
            return (base.Save<DefaultSchedule>(value, Insert, Update));
        }

        public int Insert(DefaultSchedule value)
        {
            // The model's ScheduleName is stored in the DateTypeName column.
            const string cmdText =
@"INSERT INTO CameraSched 
( CameraID, DateTypeName, Schedule ) 
VALUES 
( @CameraID 
, @ScheduleName 
, @Schedule 
)";
            // The command carries m_transaction, so it joins the caller's transaction when one was
            // given.
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.Parameters.AddRange(new SqlParameter[] {
                DefaultScheduleParameter.CameraID()
                , DefaultScheduleParameter.ScheduleName()
                , DefaultScheduleParameter.Schedule()
            });
            // Values are set by name after AddRange, so the order of the factories above does not
            // matter.
            command.Parameters[DefaultScheduleParameter.DefaultName.CameraID].Value = value.CameraID;
            command.Parameters[DefaultScheduleParameter.DefaultName.ScheduleName].Value = value.ScheduleName;
            command.Parameters[DefaultScheduleParameter.DefaultName.Schedule].Value = value.Schedule;
            return (ExecuteNonQuery(command));
        }

        /// <summary>
        /// Changes only the Schedule text; CameraID and DateTypeName select the row and are never
        /// modified, and no row is added when none matches.
        /// </summary>
        public int Update(DefaultSchedule value)
        {
            string cmdText =
@"UPDATE CameraSched 
SET Schedule = @Schedule 
WHERE CameraID = @CameraID 
  AND DateTypeName = @ScheduleName";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            // Listed in a different order than in Insert; SqlClient binds parameters by name, so
            // this has no effect.
            command.Parameters.AddRange(new SqlParameter[] {
                DefaultScheduleParameter.Schedule()
                , DefaultScheduleParameter.CameraID()
                , DefaultScheduleParameter.ScheduleName()
            });
            command.Parameters[DefaultScheduleParameter.DefaultName.CameraID].Value = value.CameraID;
            command.Parameters[DefaultScheduleParameter.DefaultName.ScheduleName].Value = value.ScheduleName;
            command.Parameters[DefaultScheduleParameter.DefaultName.Schedule].Value = value.Schedule;
            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// Only the key fields are used; the Schedule text of value plays no part in the delete.
        /// </summary>
        public int Delete(DefaultSchedule value)
        {
            return this.Delete(value.CameraID, value.ScheduleName);
        }

        public int Delete(int cameraID, string scheduleName)
        {
            string cmdText =
@"DELETE FROM CameraSched 
WHERE CameraID = @CameraID 
AND DateTypeName = @ScheduleName";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.CommandType = CommandType.Text;
            command.Parameters.AddRange(new SqlParameter[] {
                DefaultScheduleParameter.CameraID()
                , DefaultScheduleParameter.ScheduleName()
            });
            command.Parameters[DefaultScheduleParameter.DefaultName.CameraID].Value = cameraID;
            command.Parameters[DefaultScheduleParameter.DefaultName.ScheduleName].Value = scheduleName;
            return ExecuteNonQuery(command);
        }

        public int Delete(int cameraID)
        {
            string cmdText = @"DELETE FROM CameraSched 
WHERE CameraID = @CameraID";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.Parameters.Add(DefaultScheduleParameter.CameraID());
            command.Parameters[DefaultScheduleParameter.DefaultName.CameraID].Value = cameraID;
            return ExecuteNonQuery(command);
        }

        public int Delete(string scheduleName)
        {
            string cmdText = @"DELETE FROM CameraSched 
WHERE DateTypeName = @ScheduleName";
            SqlCommand command = new SqlCommand(cmdText, m_connection, m_transaction);
            command.Parameters.Add(DefaultScheduleParameter.ScheduleName());
            command.Parameters[DefaultScheduleParameter.DefaultName.ScheduleName].Value = scheduleName;
            return ExecuteNonQuery(command);
        }
    }
}
