/*
 * Reads and writes monitoring data through stored procedures on the local SQL Server Express
 * instance. The scdvr catalog holds logs, email settings and the serial number, and the CICommDB
 * catalog holds central-management settings and DVR package transactions. Every internal method
 * first asks StoredProcedureInstalled whether its procedure exists, and that answer is cached per
 * procedure and connection string in a shared static dictionary after a DatabaseExists check on
 * the target catalog. Each call opens its own connection and runs one command. If the procedure is
 * missing, log writes and log clearing throw, reads return defaults or, for the serial number,
 * fall back to an inline query, and the package save does nothing.
 */
namespace BelriMex.CentralMonitor.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading;
    using BelriMex.API.Interfaces.BusinessObjects.Enums;
    using BelriMex.Utility;

    /// <summary>
    /// Static, so the procedure-existence cache below is shared by every caller in the process.
    /// </summary>
    internal static class CMHVRDAL
    {
        /// <summary>
        /// Keyed by procedure name concatenated with the connection string, so the same name
        /// checked against scdvr and against CICommDB gets separate entries. Answers of false are
        /// cached too, and nothing here removes entries, so a procedure installed later is not
        /// detected through this cache.
        /// </summary>
        private static Dictionary<string, bool> _sprocExists;

        /// <summary>
        /// Runs once before the class is first used, so the cache exists before
        /// StoredProcedureInstalled reads it.
        /// </summary>
        static CMHVRDAL()
        {
            try
            {
                if (_sprocExists == null)
                {
                    _sprocExists = new Dictionary<string, bool>();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes one entry through spCentralLogAdd; a missing procedure throws instead of dropping
        /// the entry.
        /// </summary>
        internal static void SaveToCentralLog(DateTime eventDate, int type, int category, string desc, string source)
        {
            SaveLogData(eventDate, type, category, desc, source, "spCentralLogAdd");
        }

        /// <summary>
        /// Same parameters as the other log writers, sent to spSystemLogAdd instead.
        /// </summary>
        internal static void SaveToSystemLog(DateTime eventDate, int type, int category, string desc, string source)
        {
            SaveLogData(eventDate, type, category, desc, source, "spSystemLogAdd");
        }

        /// <summary>
        /// Same parameters again, sent to spCentralSystemLogAdd.
        /// </summary>
        internal static void SaveToCentralSystemLog(DateTime eventDate, int type, int category, string desc, string source)
        {
            SaveLogData(eventDate, type, category, desc, source, "spCentralSystemLogAdd");
        }

        /// <summary>
        /// Deletes central-log entries for one category. As with the log writers, a missing
        /// procedure is an error here rather than a silent no-op.
        /// </summary>
        internal static void ClearCentralLog(int category)
        {
            if (StoredProcedureInstalled("spCentralLogDeleteCategory"))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(MyConnectionString))
                    {
                        const string cmdText = "spCentralLogDeleteCategory";
                        conn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(cmdText, conn);
                            cmd.CommandType = CommandType.StoredProcedure;

                            cmd.Parameters.Add("@category", SqlDbType.SmallInt).Value = category;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception exc)
                        {
                            Debugging.DebugMessage("Error calling " + cmdText + ":" + exc.ToString());
                            // Rethrown inside the using, so the outer catch logs the same failure
                            // a second time under the connection message; one failure therefore
                            // produces two debug lines.
                            throw;
                        }

                        conn.Close();
                    }
                }
                catch (Exception exc)
                {
                    Debugging.DebugMessage("Error opening connection to SCDVR database:" + exc.ToString());
                    throw;
                }
            }
            else
            {
                throw new Exception("CentralLog database objects not installed on this HVR");
            }
        }

        /// <summary>
        /// Builds the recipient list for a category from spGetEmailAddrToSend, one cmEmailInfo per
        /// returned row that passes IsValid. Returns an empty list when the procedure is not
        /// installed.
        /// </summary>
        internal static List<cmEmailInfo> GetEmailInfo(int category, bool IgnoreDebounce)
        {
            List<cmEmailInfo> lst = new List<cmEmailInfo>();

            const string cmdText = "spGetEmailAddrToSend";

            if (StoredProcedureInstalled(cmdText))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(MyConnectionString))
                    {
                        conn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(cmdText, conn);
                            cmd.CommandType = CommandType.StoredProcedure;

                            cmd.Parameters.Add("@Category", SqlDbType.Int).Value = category;
                            cmd.Parameters.Add("@IgnoreDebounce", SqlDbType.Bit).Value = IgnoreDebounce ? 1 : 0;

                            DataTable tbl = new DataTable();
                            SqlDataAdapter ad = new SqlDataAdapter(cmd);
                            ad.Fill(tbl);

                            foreach (DataRow row in tbl.Rows)
                            {
                                try
                                {
                                    cmEmailInfo info = new cmEmailInfo();
                                    info.EmailServer = row["EmailServer"].ToString().Trim();

                                    info.FromAddress = row["SendAccount"].ToString().Trim();

                                    info.FromAddressPassword = row["SendPassword"].ToString().Trim();

                                    // TryParse writes 0 into p when parsing fails, so the starting
                                    // 25 is lost and the else branch restores it. For example, a
                                    // DBNull PortNumber gives "" from ToString and ends up as port
                                    // 25.
                                    int p = 25;
                                    if (Int32.TryParse(row["PortNumber"].ToString(), out p))
                                    {
                                        info.PortNumber = p;
                                    }
                                    else
                                    {
                                        info.PortNumber = 25;
                                    }
                                    info.UseSSL = false;
                                    // Only the exact text "1" after trimming counts as true; any
                                    // other text, for example "True", leaves UseSSL false.
                                    if (row["UseSSL"].ToString().Trim() == "1")
                                    {
                                        info.UseSSL = true;
                                    }

                                    // UseCustomPort is only ever set to true here; otherwise it
                                    // keeps whatever default cmEmailInfo gives it.
                                    if (row["UseCustomPort"].ToString().Trim() == "1")
                                    {
                                        info.UseCustomPort = true;
                                    }

                                    info.ToAddress = row["AddressTo"].ToString().Trim();

                                    // Rows failing IsValid are dropped without a message; the
                                    // optional fields below are still read for them but never
                                    // reach the list.
                                    if (info.IsValid()) { lst.Add(info); }

                                    // SiteID, SiteName and SiteAddress are read inside their own
                                    // swallowed try. A result set without these columns, where the
                                    // DataRow indexer throws, still yields entries. A SiteID that
                                    // does not parse leaves SiteID unchanged.
                                    try
                                    {
                                        int i = 0;
                                        if (Int32.TryParse(row["SiteID"].ToString(), out i))
                                        {
                                            info.SiteID = i;
                                        }

                                        info.SiteName = row["SiteName"].ToString();

                                        info.SiteAddress = row["SiteAddress"].ToString();
                                    }
                                    catch
                                    {

                                    }

                                    // FromDisplayName is optional in the same way: a missing
                                    // column leaves the display name unset without failing the
                                    // row.
                                    try
                                    {
                                        info.FromAddressDisplayname = row["FromDisplayName"].ToString();
                                    }
                                    catch
                                    {

                                    }
                                }
                                catch (Exception exc)
                                {
                                    // A failure reading any required column aborts the whole call
                                    // rather than skipping the row, and it is logged again by each
                                    // enclosing catch.
                                    Debugging.DebugMessage("Error processing results from spGetEmailAddrToSend: " + exc.ToString());
                                    throw;
                                }

                            }

                        }
                        catch (Exception exc)
                        {
                            Debugging.DebugMessage("Error calling " + cmdText + ":" + exc.ToString());
                            throw;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Debugging.DebugMessage("Error opening connection to SCDVR database:" + exc.ToString());
                    throw;
                }
            }

            return lst;
        }


        /// <summary>
        /// Returns 5 when the procedure is missing, returns no rows or has no parsable
        /// EmailFrequency. With several rows the last parsable one wins, and zero or negative
        /// values pass through unchanged.
        /// </summary>
        internal static int MinutesBetweenEmail()
        {
            int MinBetweenEmail = 5;

            const string cmdText = "spGetMinutesBetweenEmail";

            if (StoredProcedureInstalled(cmdText))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(MyConnectionString))
                    {
                        conn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(cmdText, conn);
                            cmd.CommandType = CommandType.StoredProcedure;

                            DataTable tbl = new DataTable();
                            SqlDataAdapter ad = new SqlDataAdapter(cmd);
                            ad.Fill(tbl);

                            foreach (DataRow row in tbl.Rows)
                            {
                                try
                                {
                                    int freq = 0;

                                    if (Int32.TryParse(row["EmailFrequency"].ToString(), out freq))
                                    {
                                        MinBetweenEmail = freq;
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Debugging.DebugMessage("Error processing results from spGetMinutesBetweenEmail: " + exc.ToString());
                                    throw;
                                }

                            }

                        }
                        catch (Exception exc)
                        {
                            Debugging.DebugMessage("Error calling " + cmdText + ":" + exc.ToString());
                            throw;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Debugging.DebugMessage("Error opening connection to SCDVR database:" + exc.ToString());
                    throw;
                }
            }

            return MinBetweenEmail;
        }


        /// <summary>
        /// Reads the central-management settings from CICommDB. The result is true only if some row
        /// is marked managed; otherwise the three out values stay empty strings, including when the
        /// procedure is not installed.
        /// </summary>
        internal static bool GetDVRCentralConfig(out string UniqueName, out string dvrGUID, out string CentralIPDns)
        {
            bool ManagedByCentral = false;
            UniqueName = "";
            dvrGUID = "";
            CentralIPDns = "";
            const string cmdText = "spGetDVRUniqueName";

            if (StoredProcedureInstalled(cmdText, MyCICommDBConnectionString))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(MyCICommDBConnectionString))
                    {
                        conn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(cmdText, conn);
                            cmd.CommandType = CommandType.StoredProcedure;

                            DataTable tbl = new DataTable();
                            SqlDataAdapter ad = new SqlDataAdapter(cmd);
                            ad.Fill(tbl);

                            foreach (DataRow row in tbl.Rows)
                            {
                                try
                                {
                                    bool mbc = false;

                                    // Boolean.TryParse accepts "True" or "False" text in any
                                    // letter case, so a value such as "1" fails to parse and the
                                    // row is treated as not managed.
                                    if (Boolean.TryParse(row["ManagedByCentral"].ToString(), out mbc))
                                    {
                                        // Only managed rows overwrite the outputs, so with several
                                        // such rows the last one wins, and unmanaged rows never
                                        // clear values set earlier.
                                        if (mbc == true)
                                        {
                                            UniqueName = row["UniqueNameCentral"].ToString();
                                            dvrGUID = row["DVRGUID"].ToString();
                                            CentralIPDns = row["CentralIPDns"].ToString();
                                            ManagedByCentral = true;
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    Debugging.DebugMessage("Error processing results from " + cmdText + ": " + exc.ToString());
                                    throw;
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            Debugging.DebugMessage("Error calling " + cmdText + ":" + exc.ToString());
                            throw;
                        }
                    }
                }
                catch (Exception exc)
                {
                    Debugging.DebugMessage("Error opening connection to CICommDB database:" + exc.ToString());
                    throw;
                }
            }

            return ManagedByCentral;
        }


        /// <summary>
        /// Saves a transaction to CICommDB with both XML documents, the type as its integer value
        /// and the serial number.
        /// </summary>
        internal static void SaveDVRPackageToCentral(string ciComDataXML, string PackageXML, Guid? dvrGUID, bool IgnoreDuplicateTransaction, BelrimexXMLType xmlType, string serialNum)
        {
            const string cmdText = "spSaveTransactionForDVR";

            // When the procedure is not installed the method returns without saving and without
            // signalling anything to the caller.
            if (StoredProcedureInstalled(cmdText, MyCICommDBConnectionString))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(MyCICommDBConnectionString))
                    {
                        conn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(cmdText, conn);
                            cmd.CommandType = CommandType.StoredProcedure;

                            cmd.Parameters.Add("@CommDataXML", SqlDbType.Xml).Value = ciComDataXML;
                            cmd.Parameters.Add("@PackageXML", SqlDbType.Xml).Value = PackageXML;
                            cmd.Parameters.Add("@ignoreDupTrans", SqlDbType.Bit).Value = IgnoreDuplicateTransaction ? 1 : 0;
                            cmd.Parameters.Add("@belriMexXMLType", SqlDbType.Int).Value = (int)xmlType;
                            // @DVRGUID is added only when a value is given, so a null dvrGUID
                            // leaves the parameter out of the call entirely rather than sending
                            // NULL.
                            if (dvrGUID.HasValue) { cmd.Parameters.Add("@DVRGUID", SqlDbType.UniqueIdentifier).Value = dvrGUID; }
                            cmd.Parameters.Add("@serialNum", SqlDbType.NVarChar, 200).Value = serialNum;

                            // Up to three attempts. A deadlock (number 1205) on the first or
                            // second attempt waits 100 ms and retries. Trace: deadlock at tries 0
                            // → 1, at 1 → 2, at 2 → rethrown. Any other SqlException is rethrown
                            // at once.
                            int tries = 0;
                            while (tries < 3)
                            {
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                    // Setting tries past the loop bound is what ends the loop
                                    // after a successful execute.
                                    tries = 4;
                                }
                                catch (System.Data.SqlClient.SqlException sqlException)
                                {
                                    if (sqlException.Number == 1205)
                                    {
                                        //deadlock
                                        if (tries < 2)
                                        {
                                            Thread.Sleep(100);
                                            tries++;
                                        }
                                        else
                                        {
                                            throw sqlException;
                                        }
                                    }
                                    else
                                    {
                                        throw sqlException;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }
                            }

                            cmd = null;
                        }
                        catch (Exception exc)
                        {
                            // Failures are wrapped here and wrapped again by the outer catch, so
                            // the original exception sits two InnerException levels down. No debug
                            // message is written on this path.
                            throw new Exception("Error calling spSaveTransactionForDVR", exc);
                        }
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception("Error opening connection to CICommDB", exc);
                }
            }
        }

        /// <summary>
        /// Returns the trimmed serial number, or an empty string when no row comes back.
        /// </summary>
        internal static string GetHVRSerialNumber()
        {
            string serialnumber = "";

            const string cmdText = "spGetHVRSerialNumber";

            // Checked outside the try, so an error from the existence check reaches the caller
            // without this method's debug messages.
            bool spInstalled = StoredProcedureInstalled(cmdText);

            try
            {
                using (SqlConnection conn = new SqlConnection(MyConnectionString))
                {
                    conn.Open();
                    try
                    {
                        SqlCommand cmd = null;
                        if (spInstalled)
                        {
                            cmd = new SqlCommand(cmdText, conn);
                            cmd.CommandType = CommandType.StoredProcedure;
                        }
                        else
                        {
                            // The fallback reads the value straight from the Options table and
                            // aliases it to HVRSerialNumber, the column the row loop below reads
                            // for both paths.
                            string scmd = "SELECT\tltrim(rtrim(OptionValue)) HVRSerialNumber";
                            scmd += " FROM\tOptions ";
                            scmd += " WHERE\tOptionName='GTSerialNumber' ";
                            cmd = new SqlCommand(scmd, conn);
                        }

                        DataTable tbl = new DataTable();
                        SqlDataAdapter ad = new SqlDataAdapter(cmd);
                        ad.Fill(tbl);

                        // The last row wins; with no rows the result stays an empty string.
                        foreach (DataRow row in tbl.Rows)
                        {
                            serialnumber = row["HVRSerialNumber"].ToString().Trim();
                        }

                    }
                    catch (Exception exc)
                    {
                        Debugging.DebugMessage("Error calling " + cmdText + ":" + exc.ToString());
                        throw;
                    }
                }
            }
            catch (Exception exc)
            {
                Debugging.DebugMessage("Error opening connection to SCDVR database:" + exc.ToString());
                throw;
            }

            return serialnumber;
        }

        /// <summary>
        /// Answers whether a catalog exists on the local instance. Other names are looked up in
        /// sys.databases through the scdvr connection, which works because sys.databases lists
        /// every database on the server.
        /// </summary>
        private static bool DatabaseExists(string dbName)
        {
            bool exists = false;
            // scdvr, in any letter case, is taken as present without a query. A null name throws
            // here.
            if (dbName.ToLower() == "scdvr") { return true; }

            try
            {
                using (SqlConnection conn = new SqlConnection(MyConnectionString))
                {
                    conn.Open();
                    string cmdText = "IF  EXISTS (SELECT name FROM sys.databases WHERE name = @dbName) select '1' AS DBExists else select '0' AS DBExists";

                    SqlCommand cmd = new SqlCommand(cmdText, conn);
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.Add("@dbName", SqlDbType.NVarChar, 128).Value = dbName.Trim();

                    DataTable tbl = new DataTable();
                    SqlDataAdapter ad = new SqlDataAdapter(cmd);
                    ad.Fill(tbl);

                    foreach (DataRow row in tbl.Rows)
                    {
                        string strExists = row["DBExists"].ToString();
                        if (strExists.Trim() == "1")
                        {
                            exists = true;
                        }
                        else
                        {
                            exists = false;
                        }
                    }
                }
            }
            catch
            { throw; }

            return exists;
        }

        /// <summary>
        /// Asks sys.objects in the connection's catalog whether the named procedure exists, caching
        /// the answer per key after the first successful query.
        /// </summary>
        private static bool StoredProcedureInstalled(string sProcName, string connectionString)
        {
            bool exists = false;

            string key = sProcName + connectionString;
            try
            {
                if (_sprocExists.ContainsKey(key))
                {
                    return _sprocExists[key];
                }
            }
            catch
            {

            }

            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    // conn.Database gives the catalog named in the connection string before the
                    // connection is opened. If that catalog is absent, the method returns false
                    // without caching, so the check is repeated on every call.
                    if (DatabaseExists(conn.Database))
                    {
                        conn.Open();
                        // OBJECT_ID resolves the name within the connection's catalog, and types P
                        // and PC cover both T-SQL and CLR procedures.
                        string cmdText = "IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(@sprocName) AND type in (N'P', N'PC')) select '1' SprocExists else select '0' SprocExists";

                        SqlCommand cmd = new SqlCommand(cmdText, conn);
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.Add("@sprocName", SqlDbType.NVarChar, 776).Value = sProcName;

                        DataTable tbl = new DataTable();
                        SqlDataAdapter ad = new SqlDataAdapter(cmd);
                        ad.Fill(tbl);

                        foreach (DataRow row in tbl.Rows)
                        {
                            string strExists = row["SprocExists"].ToString();
                            if (strExists.Trim() == "1")
                            {
                                exists = true;
                            }
                            else
                            {
                                exists = false;
                            }
                            // Add throws if another call has already stored this key; that
                            // exception is ignored and the first stored answer is kept.
                            try
                            {
                                _sprocExists.Add(key, exists);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are traced here and rethrown, so callers do not handle them as "not
                // installed".
                System.Diagnostics.Trace.WriteLine("Error trying to check if a stored procedure exists: " + e.ToString());
                throw;
            }

            return exists;
        }

        /// <summary>
        /// Checks against the scdvr catalog, which every non-CICommDB method uses.
        /// </summary>
        private static bool StoredProcedureInstalled(string sProcName)
        {
            return StoredProcedureInstalled(sProcName, MyConnectionString);
        }

        /// <summary>
        /// Shared by the three log writers. The procedure name selects the target log, and all
        /// three procedures receive the same five parameters.
        /// </summary>
        private static void SaveLogData(DateTime eventDate, int type, int category, string desc, string source, string sProc)
        {
            if (StoredProcedureInstalled(sProc))
            {
                try
                {
                    using (SqlConnection conn = new SqlConnection(MyConnectionString))
                    {
                        conn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(sProc, conn);
                            cmd.CommandType = CommandType.StoredProcedure;

                            cmd.Parameters.Add("@eventDateTime", SqlDbType.DateTime).Value = eventDate;
                            cmd.Parameters.Add("@type", SqlDbType.SmallInt).Value = type;
                            cmd.Parameters.Add("@category", SqlDbType.SmallInt).Value = category;
                            // desc and source are trimmed and declared with sizes 150 and 15. A
                            // null desc or source makes Trim throw, which is logged and rethrown
                            // like any other call failure.
                            cmd.Parameters.Add("@description", SqlDbType.NVarChar, 150).Value = desc.Trim();
                            cmd.Parameters.Add("@source", SqlDbType.NVarChar, 15).Value = source.Trim();
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception exc)
                        {
                            Debugging.DebugMessage("Error calling " + sProc + ":" + exc.ToString());
                            throw;
                        }

                        conn.Close();
                    }
                }
                catch (Exception exc)
                {
                    Debugging.DebugMessage("Error opening connection to SCDVR database:" + exc.ToString());
                    throw;
                }
            }
            else
            {
                // The same message is used whichever of the three log procedures is missing.
                throw new Exception("CentralLog database objects not installed on this HVR");
            }
        }

        /// <summary>
        /// Fixed connection to the scdvr catalog on the local SQL Server Express instance with
        /// Windows authentication. All scdvr calls and the DatabaseExists lookup use it.
        /// </summary>
        private static string MyConnectionString
        {
            get
            {
                return "Data Source=(local)\\sqlexpress;Initial Catalog=scdvr;Integrated Security=True;";
            }
        }

        /// <summary>
        /// Same instance and authentication with the CICommDB catalog, used by GetDVRCentralConfig,
        /// SaveDVRPackageToCentral and their existence checks.
        /// </summary>
        private static string MyCICommDBConnectionString
        {
            get
            {
                return "Data Source=(local)\\sqlexpress;Initial Catalog=CICommDB;Integrated Security=True;";
            }
        }
    }
}
