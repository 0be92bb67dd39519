using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// The base class from which all SQL Server table adapters shall derive.
    /// </summary>
    internal abstract class SqlTableAdapter : DisposableObject
    {
        /// <summary>
        /// Flag that indicates whether the database connection shall be disposed.
        /// </summary>
        protected bool m_disposeConnection;

        /// <summary>
        /// The SQL Server database connection object.
        /// </summary>
        protected SqlConnection m_connection;

        /// <summary>
        /// The SQL Server transaction object within which this table adapter may be running.
        /// </summary>
        protected SqlTransaction m_transaction;

        /// <summary>
        /// Initializes the various members.  This shall be called only by the derived
        /// class.
        /// </summary>
        protected SqlTableAdapter()
        {
            // An adapter that creates its own connection owns it. DisposeManaged closes and
            // disposes that connection only when this flag is set.
            m_connection = SqlConnectionEx.Create();
            m_disposeConnection = true;
        }

        protected SqlTableAdapter(string DBName)
        {
            m_connection = SqlConnectionEx.Create(DBName);
            m_disposeConnection = true;
        }

        /// <summary>
        /// Initializes the table adapter with the specified database connection.  This 
        /// shall be called only by the derived class.
        /// </summary>
        /// <param name="connection">The SQL Server database connection object.</param>
        protected SqlTableAdapter(SqlConnection connection)
            : this(connection, null)
        {
        }

        /// <summary>
        /// Initializes the table adapter with the specified database connection and 
        /// transaction.  This shall be called only by the derived class.
        /// </summary>
        /// <param name="connection">The SQL Server database connection object.</param>
        /// <param name="transaction">The SQL Server transaction object within which this 
        /// table adapter shall run.</param>
        protected SqlTableAdapter(SqlConnection connection, SqlTransaction transaction)
        {
            // A connection and transaction passed in belong to the caller. m_disposeConnection
            // stays false, so disposing this adapter leaves both of them alone.
            m_connection = connection;
            m_transaction = transaction;
        }

        /// <summary>
        /// Disposes the various members.
        /// </summary>
        protected override void DisposeManaged()
        {
            // Only an adapter that owns its connection disposes the transaction as well. A
            // transaction passed in by the caller is left for the caller to commit or roll back.
            if (m_disposeConnection)
            {
            if (m_transaction != null)
            {
                m_transaction.Dispose();
                m_transaction = null;
            }

            if (m_connection != null)
            {
                if (SqlConnectionEx.IsOpen(m_connection))
                {
                    m_connection.Close();
                }

                m_connection.Dispose();
                m_connection = null;
            }
                // Clearing the flag makes a second dispose call do nothing.
                m_disposeConnection = false;
        }
        }

        /// <summary>
        /// Opens the database connection.
        /// </summary>
        public void Open()
        {
            m_connection.Open();
        }

        /// <summary>
        /// Closes the database connection.
        /// </summary>
        public void Close()
        {
            m_connection.Close();
        }

        /// <summary>
        /// Returns a flag that indicates whether the database connection has been opened.
        /// </summary>
        /// <returns>True if the database connection is opened, otherwise false.</returns>
        public bool IsOpen()
        {
            return SqlConnectionEx.IsOpen(m_connection);
        }

        /// <summary>
        /// Reads the CICommDBConnect app setting. If the setting is missing or empty, it falls back
        /// to a local SQL Express instance using the CICommDB catalog and Windows authentication.
        /// </summary>
        public string CICommDBConnectionString
        {
            get
            {
                string sConnection = "";

                try
                {
                    sConnection = ConfigurationManager.AppSettings["CICommDBConnect"];
                }
                catch (Exception)
                {
                    sConnection = "";
                }

                if (sConnection != "" && sConnection != null)
                {
                    return sConnection;
                }
                else
                {
                    return "Data Source=(local)\\sqlexpress;Initial Catalog=CICommDB;Integrated Security=True;";
                }
            }
        }

        /// <summary>
        /// Returns true only when the CICommDB database exists and the query reports a user table
        /// named dbo.CITransactions. A connection or query failure is traced and gives false.
        /// </summary>
        public bool CICommDBIsInstalled()
        {
            bool bReturn = false;

            //First check if the database exists, if it doesn't return false.
            if (DatabaseExists("CICommDB"))
            {
                //Then check if the dbo.CITransactions table exists.
                try
                {
                    using (SqlConnection sqlConn = new SqlConnection(CICommDBConnectionString))
                    {
                        sqlConn.Open();
                        // The query always returns exactly one row, so the loop runs once. Its
                        // result is a string, '1' or '0', not a bit value.
                        string strQuery = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[CITransactions]') AND type in (N'U')) select '1' TableExists else select '0' TableExists";
                        SqlCommand sqlComm = new SqlCommand(strQuery, sqlConn);
                        sqlComm.CommandType = CommandType.Text;
                        DataTable sqlDT = new DataTable();
                        SqlDataAdapter sqlDA = new SqlDataAdapter(sqlComm);
                        sqlDA.Fill(sqlDT);
                        foreach (DataRow drDBs in sqlDT.Rows)
                        {
                            string sTableExists = drDBs["TableExists"].ToString();
                            if (sTableExists.Trim() == "1")
                            {
                                bReturn = true;
                            }
                            else
                            {
                                bReturn = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The trace text refers to a stored procedure even though this check is for a
                    // table.
                    Trace.WriteLine("Error trying to check if a stored procedure exists: " + ex.ToString());
                }
            }
            return bReturn;
        }    

        /// <summary>
        /// Checks sys.databases through the MasterDBConnect setting, or through a local scdvr
        /// catalog when that setting is missing. Any exception gives false.
        /// </summary>
        private bool DatabaseExists(string dbName)
        {
            bool bReturn = false;

            // The name "scdvr" is reported as existing without querying the server. The comparison
            // ignores case but does not trim the name.
            if (dbName.ToLower() == "scdvr")
            {
                return true;
            }

            try
            {
                string sMasterDBConnect = "";

                try
                {
                    sMasterDBConnect = ConfigurationManager.AppSettings["MasterDBConnect"];
                }
                catch (Exception)
                {
                    sMasterDBConnect = "";
                }
                if (sMasterDBConnect == "" || sMasterDBConnect == null)
                {
                    sMasterDBConnect = "Data Source=(local)\\sqlexpress;Initial Catalog=scdvr;Integrated Security=True;";
                }
                using (SqlConnection sqlConn = new SqlConnection(sMasterDBConnect))
                {
                    sqlConn.Open();
                    string strQuery = "IF  EXISTS (SELECT name FROM sys.databases WHERE name = @dbName) select '1' AS DBExists else select '0' AS DBExists";
                    SqlCommand sqlComm = new SqlCommand(strQuery, sqlConn);
                    sqlComm.CommandType = CommandType.Text;
                    // The name is passed as a parameter, not joined into the SQL text. It is
                    // trimmed before the comparison, and 128 matches the length of sysname.
                    sqlComm.Parameters.Add("@dbName", SqlDbType.NVarChar, 128).Value = dbName.Trim();
                    DataTable sqlDT = new DataTable();
                    SqlDataAdapter sqlDA = new SqlDataAdapter(sqlComm);
                    sqlDA.Fill(sqlDT);
                    foreach (DataRow drDBs in sqlDT.Rows)
                    {
                        string sDBExists = drDBs["DBExists"].ToString();
                        if (sDBExists.Trim() == "1")
                        {
                            bReturn = true;
                        }
                        else
                        {
                            bReturn = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return bReturn;
        }

        /// <summary>
        /// Works like CICommDBIsInstalled but looks for a T-SQL or CLR stored procedure. sProcName
        /// may include a schema, for example "dbo.MyProc".
        /// </summary>
        public bool CICommDBSprocInstalled(string sProcName)
        {
            bool bReturn = false;

            //First check if the database exists, if it doesn't return false.
            if (DatabaseExists("CICommDB"))
            {
                //Then check if the stored procedure exists.
                try
                {
                    using (SqlConnection sqlConn = new SqlConnection(CICommDBConnectionString))
                    {
                        sqlConn.Open();
                        string strQuery = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(@sProcName) AND type in (N'P', N'PC')) select '1' SprocExists else select '0' SprocExists";
                        SqlCommand sqlComm = new SqlCommand(strQuery, sqlConn);
                        sqlComm.CommandType = CommandType.Text;
                        // A null name is sent as DBNull, so OBJECT_ID returns NULL and the result
                        // is false. The length of 776 covers a fully qualified name with four
                        // parts.
                        sqlComm.Parameters.Add("@sProcName", SqlDbType.NVarChar, 776).Value = (object)sProcName ?? DBNull.Value;
                        DataTable sqlDT = new DataTable();
                        SqlDataAdapter sqlDA = new SqlDataAdapter(sqlComm);
                        sqlDA.Fill(sqlDT);
                        foreach (DataRow drDBs in sqlDT.Rows)
                        {
                            string sSprocExists = drDBs["SprocExists"].ToString();
                            if (sSprocExists.Trim() == "1")
                            {
                                bReturn = true;
                            }
                            else
                            {
                                bReturn = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error trying to check if a stored procedure exists: " + ex.ToString());
                }
            }
            return bReturn;
        }    

        /// <summary>
        /// Ensures the SQL Server connection is open.
        /// </summary>
        protected bool EnsureOpen()
        {
            return SqlConnectionEx.EnsureOpen(m_connection);
        }

        /// <summary>
        /// Executes the SQL command and returns the number of records affected.
        /// </summary>
        /// <param name="command">The SQL command object.</param>
        /// <returns>The number of records affected by the SQL command.</returns>
        protected int ExecuteNonQuery(SqlCommand command)
        {
            // EnsureOpen is expected to return true when the connection was already open. Only a
            // connection that this call opened is closed in finally, so a caller that opened the
            // connection keeps it open.
            bool wasOpened = EnsureOpen();

            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
            if (!wasOpened)
            {
                Close();
            }
            }
        }

        /// <summary>
        /// Executes the SQL command and returns the first column of the first row.
        /// </summary>
        /// <param name="command">The SQL command object.</param>
        /// <returns>The first column of the first row returned by the SQL command.</returns>
        protected object ExecuteScalar(SqlCommand command)
        {
            bool wasOpened = EnsureOpen();

            try
            {
                return command.ExecuteScalar();
            }
            finally
            {
            if (!wasOpened)
            {
                Close();
            }
        }
        }

        /// <summary>
        /// Conducts an SQL upsert operation on the specified object.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="obj">The object to be saved.</param>
        /// <param name="insertMethod">The method to be invoked for inserting.</param>
        /// <param name="updateMethod">The method to be invoked for updating.</param>
        /// <returns>The number of affected rows.</returns>
        protected int Save<T>(T obj, Func<T, int> insertMethod, Func<T, int> updateMethod)
        {
            // Tries the update first and inserts only when the update matched no rows. The two
            // calls are not atomic, so a competing insert between them can add a duplicate or fail
            // on a key.
            int affectedRows = updateMethod.Invoke(obj);
            if (affectedRows == 0)
            {
                affectedRows = insertMethod.Invoke(obj);
            }

            return affectedRows;
        }

        /// <summary>
        /// Executes the specified method for each item in the list.
        /// </summary>
        /// <typeparam name="T">The list item type.</typeparam>
        /// <param name="list">The object list.</param>
        /// <param name="executeMethod">The method to be executed.</param>
        /// <returns>The number of affected rows overall.</returns>
        protected int ExecuteMultiple<T>(IList<T> list, Func<T, int> executeMethod)
        {
            // Opens the connection once for the whole list instead of opening and closing it per
            // item. If an item throws, the items already processed stay applied unless a
            // transaction is in use. An empty list returns 0.
            bool wasOpened = EnsureOpen();

            try
            {
                int affectedRows = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    affectedRows += executeMethod.Invoke(list[i]);
                }

                return affectedRows;
            }
            finally
            {
                if (!wasOpened)
                {
                    Close();
                }
            }
        }
    }
}
