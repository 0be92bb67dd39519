/*
 * Static SQL Server helpers. Two executors retry a command after a deadlock or timeout, and fixed
 * properties give default paths and connection strings for a local SQL Express instance. Further
 * methods check whether a database or stored procedure exists and use WMI to check for an
 * installed SQL Server service. The existence checks open their own connection, run a
 * parameterised query that returns a single '1' or '0' row, and wrap any failure in new
 * Exceptions. The executors take a SqlCommand built by the caller and do not dispose it or its
 * connection.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Management;

namespace BelriMex.Utility
{
    public static class DatabaseHelper
    {
        /// <summary>
        /// Fills a new DataTable from cmd, making at most three attempts. A deadlock (error 1205)
        /// or timeout (-2) on the first or second attempt is traced and followed by a 100 ms sleep
        /// and another try; a third such error, or any other error, is thrown.
        /// </summary>
        public static DataTable execQueryDataTable(SqlCommand cmd)
        {
            DataTable output_table = new DataTable();

            int number_of_tries = 0;
            while (number_of_tries < 3)
            {
                try
                {
                    // A fresh table for each attempt discards any rows a failed Fill had already
                    // added.
                    output_table = new DataTable();

                    using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
                    {
                        sda.Fill(output_table);
                    }

                    // Setting the counter past the loop limit is how success ends the loop.
                    number_of_tries = 4;
                }
                catch (SqlException sqlEx)
                {
                    // Example: deadlock, then timeout, then deadlock; the counter goes to 1, then
                    // 2, and the third error is rethrown.
                    if (sqlEx.Number == 1205 || sqlEx.Number == -2) // SQL deadlock or timeout
                    {
                        if(number_of_tries < 2)
                        {
                            string error_type = sqlEx.Number == -2 ? "Timeout" : "Deadlock";
                            Trace.WriteLine("Datatable Query Error: " + error_type + " going to try again");
                            System.Threading.Thread.Sleep(100);
                            number_of_tries += 1;
                        }
                        else
                        {
                            throw sqlEx;
                        }
                    }
                    else
                    {
                        throw sqlEx;
                    }

                }
                catch (Exception ex)
                {
                    // Catches only exceptions from the try body; the SqlExceptions rethrown in the
                    // block above are not caught again here.
                    throw ex;
                }
            }

            return output_table;

        }

        /// <summary>
        /// Runs cmd with ExecuteNonQuery under the same three-attempt deadlock and timeout retry as
        /// execQueryDataTable. The caller must supply a command whose connection is already open.
        /// </summary>
        public static void execQueryCMD(SqlCommand cmd)
        {
            int number_of_tries = 0;
            while (number_of_tries < 3)
            {
                try
                {
                    cmd.ExecuteNonQuery();
                    number_of_tries = 4;
                }
                catch (SqlException sqlEx)
                {
                    if (sqlEx.Number == 1205 || sqlEx.Number == -2) // SQL deadlock or timeout
                    {
                        if (number_of_tries < 2)
                        {
                            string error_type = sqlEx.Number == -2 ? "Timeout" : "Deadlock";
                            Trace.WriteLine("Exec Query Error: " + error_type + " going to try again");
                            System.Threading.Thread.Sleep(100);
                            number_of_tries += 1;
                        }
                        else
                        {
                            throw sqlEx;
                        }
                    }
                    else
                    {
                        throw sqlEx;
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Fixed default folder for the database files.
        /// </summary>
        public static string DefaultBelriMexDBDirectoryWindows7
        {
            get { return @"C:\SCXIHVR\BelriMexDB"; }
        }

        /// <summary>
        /// These defaults target the named instance sqlexpress on the local machine with Windows
        /// authentication and differ only in the initial catalog.
        /// </summary>
        public static string DefaultLocalSCDVRDBConnection
        {
            get { return @"Data Source=(local)\sqlexpress;Initial Catalog=SCDVR;Integrated Security=True;"; }
        }

        public static string DefaultLocalMasterDBConnection
        {
            get { return @"Data Source=(local)\sqlexpress;Initial Catalog=master;Integrated Security=True;"; }
        }


        public static string DefaultLocalPOSDBConnection
        {
            get { return @"Data Source=(local)\sqlexpress;Initial Catalog=POSDB;Integrated Security=True;"; }
        }

        /// <summary>
        /// Checks against the master catalog, whose sys.databases view lists every database on the
        /// instance.
        /// </summary>
        public static bool DatabaseExists(string databasename)
        {
            return DatabaseExists(databasename, DefaultLocalMasterDBConnection);
        }

        /// <summary>
        /// Returns true when sys.databases has a row whose name equals the trimmed databaseName.
        /// The IF/ELSE query yields one row, '1' or '0', and the loop keeps the value from the last
        /// row. A query failure is wrapped as "Error executing query" and then wrapped again as "DB
        /// Connection Error", so callers see two layers.
        /// </summary>
        public static bool DatabaseExists(string databaseName, string databaseConnectionString)
        {
            bool bRet = false;
            try
            {
                using (SqlConnection cn = new SqlConnection(databaseConnectionString))
                {
                    cn.Open();
                    try
                    {
                        string strQuery = "IF  EXISTS (SELECT name FROM sys.databases WHERE name = @databaseName) select '1' AS DBExists else select '0' AS DBExists";
                        SqlCommand cmdQuery = new SqlCommand(strQuery, cn);
                        cmdQuery.CommandType = CommandType.Text;
                        // Trimming strips whitespace around the name, so " POSDB " is looked up as
                        // POSDB.
                        cmdQuery.Parameters.AddWithValue("@databaseName", databaseName.Trim());

                        DataTable dt = new DataTable();
                        SqlDataAdapter dataAdapter = new SqlDataAdapter(cmdQuery);
                        dataAdapter.Fill(dt);
                        foreach (DataRow myRow in dt.Rows)
                        {
                            string strDBExists = myRow["DBExists"].ToString();
                            if (strDBExists.Trim() == "1")
                            {
                                bRet = true;
                            }
                            else
                            {
                                bRet = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error executing query", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("DB Connection Error", ex);
            }
            return bRet;
        }

        /// <summary>
        /// Checks the database named by the connection string, since OBJECT_ID resolves the name
        /// there; types P and PC are SQL and CLR stored procedures. Errors are wrapped up to three
        /// times, and the outermost message names the procedure.
        /// </summary>
        public static bool StoredProcedureExists(string databaseConnectionString, string stored_Procedure_Name)
        {
            bool bRet = false;
            try
            {
                using (SqlConnection cn = new SqlConnection(databaseConnectionString))
                {
                    try
                    {
                        cn.Open();
                        try
                        {
                            // A name that OBJECT_ID cannot resolve yields NULL, which matches no
                            // object_id, so the result is '0'.
                            string strQuery = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(@procedureName) AND type in (N'P', N'PC')) select '1' SprocExists else select '0' SprocExists";
                            SqlCommand cmdQuery = new SqlCommand(strQuery, cn);
                            cmdQuery.CommandType = CommandType.Text;
                            cmdQuery.Parameters.AddWithValue("@procedureName", stored_Procedure_Name.Trim());

                            DataTable dt = new DataTable();
                            SqlDataAdapter dataAdapter = new SqlDataAdapter(cmdQuery);
                            dataAdapter.Fill(dt);
                            foreach (DataRow myRow in dt.Rows)
                            {
                                string strDBExists = myRow["SprocExists"].ToString();
                                if (strDBExists.Trim() == "1")
                                {
                                    bRet = true;
                                }
                                else
                                {
                                    bRet = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("SQL Query Error", ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("DB Connection Error", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error trying to determine if a stored procedure exists ("+stored_Procedure_Name+")", ex); 
            }
            return bRet;
        }

        /// <summary>
        /// Looks up the SQL Server service through WMI. It returns true only when the service is
        /// registered, its SKU name contains the edition text and its service pack level is at
        /// least 1. For express, MSSQL$SQLEXPRESS must report an Express Edition SKU; otherwise
        /// MSSQLSERVER is checked and, with an empty search string, any SKU passes.
        /// </summary>
        public static bool IsSqlInstalled(bool express)
        {
            string zSearchEditionString = express ? "Express Edition" : "";
            string zWMIServiceName = express ? "MSSQL$SQLEXPRESS" : "MSSQLSERVER";
            bool bEdition = false;
            bool bLevel = false;
            try
            {
                using (ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\Microsoft\SqlServer\ComputerManagement",
                    "select * from SqlServiceAdvancedProperty where SQLServiceType = 1 and ServiceName = '" + zWMIServiceName + "' and (PropertyName = 'SKUNAME' or PropertyName = 'SPLEVEL')"))
                {
                    // No rows means the service is not registered with WMI, so it counts as not
                    // installed.
                    if (mos.Get().Count == 0)
                    {
                        return false;
                    }
                    else
                    {
                        // Get runs the query again for this loop. Each row carries one property,
                        // so SKUNAME and SPLEVEL arrive on separate rows.
                        foreach (ManagementObject mo in mos.Get())
                        {
                            if (mo["ServiceName"].ToString().Equals(zWMIServiceName))
                            {
                                switch (mo["PropertyName"].ToString())
                                {
                                    case "SKUNAME":
                                        bEdition = mo["PropertyStrValue"].ToString().Contains(zSearchEditionString);
                                        break;
                                    case "SPLEVEL":
                                        // A level of 0 fails the check.
                                        bLevel = int.Parse(mo["PropertyNumValue"].ToString()) >= 1;
                                        break;
                                }
                            }
                        }
                        // Both flags start false, so if the row for either property is missing the
                        // method returns false.
                        if (bEdition && bLevel)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }

                    }
                }

            }
            catch (ManagementException mex)
            {
                // Only the WMI error code is kept and the original exception is not attached;
                // other exception types propagate unwrapped.
                throw new Exception("Error in reading WMI query.  Error code: " + mex.ErrorCode);
            }
        }
    }
}
