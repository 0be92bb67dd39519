/*
 * Runs report queries on the connection held by the SqlTableAdapter base and returns each result
 * set flattened into one List<object>, row after row and column after column. Callers must know
 * the column count to regroup it: two rows of three columns come back as six items, the first
 * row's three first. Each SelectRecordset opens the connection through EnsureOpen and closes it
 * afterwards only when EnsureOpen returned false. IsStoredProcedureInstalled instead reports
 * through a bool and swallows errors.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Executes queries used by reports.
    /// </summary>
    internal sealed class ReportsTableAdapter : SqlTableAdapter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTableAdapter"/> class.
        /// </summary>
        public ReportsTableAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTableAdapter"/> class.
        /// </summary>
        public ReportsTableAdapter(SqlConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTableAdapter"/> class.
        /// </summary>
        public ReportsTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }
        /// <summary>
        /// Executes CommandText exactly as given, as a text command with no parameters; a query
        /// that returns no rows yields an empty list.
        /// </summary>
        public List<object> SelectRecordset(string CommandText)
        {
            List<object> rows = new List<object>();

            using (SqlCommand command = new SqlCommand(CommandText, m_connection))
            {
                // Use a single open for all IDataReader operations.
                bool opened = this.EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int iCol = 0; iCol < reader.FieldCount; iCol++)
                                {
                                    // SQL NULL values arrive in the list as DBNull.Value, not as
                                    // null.
                                    rows.Add(reader[iCol]);
                                }
                            }
                            return rows;
                        }
                        catch
                        {
                            // A bare throw rethrows with the original stack trace, and the finally
                            // below still closes the reader first.
                            throw;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (false == opened)
                    {
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the specified stored Procedure exists
        /// </summary>
        public bool IsStoredProcedureInstalled(string sProcName)
        {
            // Stays false on any exception, so a failed connection or query looks the same as a
            // procedure that does not exist.
            bool bIsInstalled = false;

            try
            {
                using (SqlConnection cnn = m_connection)
                {
                    EnsureOpen();

                    // OBJECT_ID resolves the name, and types P and PC cover both Transact-SQL and
                    // CLR stored procedures; the batch returns one row whose SprocExists column is
                    // '1' or '0'.
                    string sQuery = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(@ProcName) AND type in (N'P', N'PC')) select '1' SprocExists else select '0' SprocExists";

                    SqlCommand cmdCreateTable = new SqlCommand(sQuery, cnn);
                    cmdCreateTable.CommandType = System.Data.CommandType.Text;
                    // A null name is sent as an empty string rather than as a database null.
                    cmdCreateTable.Parameters.Add("@ProcName", SqlDbType.NVarChar, 776).Value = (object)(sProcName ?? string.Empty);

                    System.Data.DataTable dt = new System.Data.DataTable();

                    SqlDataAdapter da = new SqlDataAdapter(cmdCreateTable);
                    da.Fill(dt);

                    // Only the last row decides the result; the query above returns one row.
                    foreach (DataRow dr in dt.Rows)
                    {
                        string sResult = dr["SprocExists"].ToString();
                        if (sResult.Trim() == "1")
                        {
                            bIsInstalled = true;

                        }
                        else
                        {
                            bIsInstalled = false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors go only to the trace output, so callers get false and no exception.
                Trace.WriteLine("Error trying to check if a stored procedure exists: " + ex.ToString());
            }

            return bIsInstalled;
        }

        public List<object> SelectRecordset(double fromDate, double toDate, string eventType, string xmlCameraList)
        {
            List<object> rows = new List<object>();
            // Fixed procedure name; this overload binds its four report arguments to that
            // procedure's parameters.
            string storedProc = "spGetEnterExitCounts";

            using (SqlCommand command = new SqlCommand(storedProc, m_connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@startOLE_Time", SqlDbType.Float).Value = fromDate;
                command.Parameters.Add("@endOLE_Time", SqlDbType.Float).Value = toDate;
                command.Parameters.Add("@type", SqlDbType.Char, 50).Value = eventType;
                // xmlCameraList is sent as the Xml type, so text that is not well-formed XML is
                // rejected by the server when the command runs.
                command.Parameters.Add("@camList", SqlDbType.Xml).Value = xmlCameraList;

                // Use a single open for all IDataReader operations.
                bool opened = this.EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int iCol = 0; iCol < reader.FieldCount; iCol++)
                                {
                                    rows.Add(reader[iCol]);
                                }
                            }
                            return rows;
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (false == opened)
                    {
                        this.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Generic form for any stored procedure, with its parameters described by the arrays below
        /// rather than fixed in code.
        /// </summary>
        public List<object> SelectRecordset(string store_proc_name, string[] parameter_list, System.Data.SqlDbType[] parameter_sql_data_types, int[] parameter_sizes, object[] parameter_values)
        {
            List<object> rows = new List<object>();
            string storedProc = store_proc_name;

            using (SqlCommand command = new SqlCommand(storedProc, m_connection))
            {
                command.CommandType = CommandType.StoredProcedure;

                // The four arrays are parallel, with index i of each describing one parameter. The
                // loop runs to parameter_list.Length, so a shorter sizes, types or values array
                // throws IndexOutOfRangeException.
                for (int i = 0; i < parameter_list.Length; i++)
                {
                    // A positive size uses the sized overload, for example NVarChar with 50; a
                    // size of zero or less leaves the size unset.
                    if (parameter_sizes[i] > 0)
                    {
                        // Each value is first converted with Convert.ChangeType to the .NET type
                        // that TypeConvertor.ToNetType gives for the SqlDbType, so a value that
                        // cannot be converted throws before the command runs.
                        command.Parameters.Add(parameter_list[i], parameter_sql_data_types[i], parameter_sizes[i]).Value = Convert.ChangeType(parameter_values[i], TypeConvertor.ToNetType(parameter_sql_data_types[i]));
                    }
                    else
                    {
                        command.Parameters.Add(parameter_list[i], parameter_sql_data_types[i]).Value = Convert.ChangeType(parameter_values[i], TypeConvertor.ToNetType(parameter_sql_data_types[i]));
                    }
                }
                // Use a single open for all IDataReader operations.
                bool opened = this.EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                for (int iCol = 0; iCol < reader.FieldCount; iCol++)
                                {
                                    rows.Add(reader[iCol]);
                                }
                            }
                            return rows;
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (false == opened)
                    {
                        this.Close();
                    }
                }
            }
        }
    }
}
