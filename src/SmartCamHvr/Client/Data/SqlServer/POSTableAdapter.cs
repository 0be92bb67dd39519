/*
 * Reads and writes the point-of-sale database tables behind transaction search and terminal setup:
 * lookup lists (departments, sales, tax, tender, transaction and discount types, cashiers,
 * terminals), terminal-to-camera links, transactions, raw receipt text and configuration
 * parameters. Most methods run inline SQL or a stored procedure on the inherited m_connection.
 * They call EnsureOpen first and, in a finally block, call Close only when EnsureOpen returned
 * false. The backup-log and parser-type readers instead create their own connection through
 * SqlConnectionEx.Create and dispose it. Transaction searches pass a POS_TransactionSearch through
 * GetTransactions or GetPOSHeader, which may first call PatternSearch for matching IDs and then
 * append the filters built by GenerateAndClause; GetReceiptText builds on GetTransactionRawData
 * and GetTransactions. Most string filters go through EscapeSqlText before being placed inside
 * quotes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;
using System.Diagnostics;
using BelriMex.Utility;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Connection handling comes from SqlTableAdapter: m_connection, EnsureOpen, Close and
    /// ExecuteNonQuery are used here but not declared in this class. The only field declared here
    /// is the static logger, so instances carry no search or result state between calls.
    /// </summary>
    internal sealed class POSTableAdapter : SqlTableAdapter
    {
        /// <summary>
        /// Construction does nothing except pass the string "POSDB" to the base constructor.
        /// </summary>
        public POSTableAdapter()
            : base("POSDB")
        { }

        /// <summary>
        /// Gets POSDB data
        /// </summary>
        /// <returns></returns>
        public List<POSDBBackupLog> GetPOSDBBackupLog()
        {
            // The list is created before the try, so any failure, whether connecting or running
            // the procedure, still ends with this list being returned, empty or partly filled.
            List<POSDBBackupLog> results = new List<POSDBBackupLog>();

            try
            {
                // Uses a separate connection from SqlConnectionEx.Create(true) instead of
                // m_connection; the using block disposes it when reading ends or when an exception
                // leaves the block.
                using (SqlConnection conn = SqlConnectionEx.Create(true))
                {
                    // The procedure name is held in a variable so the per-row error message below
                    // can name it.
                    string engineName = "spPOSDB_BackupLogGetAll";

                    SqlCommand cmd = new SqlCommand(engineName, conn);
                    cmd.CommandType = CommandType.StoredProcedure;

                    DataTable table = new DataTable();
                    // SqlDataAdapter.Fill opens the connection if it is closed and closes it again
                    // afterwards, so no explicit Open is needed. All rows are buffered into the
                    // DataTable before the loop starts.
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(table);

                    // add all the backup log entries
                    foreach (DataRow row in table.Rows)
                    {
                        // Each row is converted inside its own try. A row with a bad or NULL value
                        // in a strictly cast column is traced and skipped, and the remaining rows
                        // are still returned.
                        try
                        {
                            POSDBBackupLog backupLog = new POSDBBackupLog();
                            // BackupDate, BackupStart, NumAttempts and TransactionIDMax are direct
                            // casts with no fallback. A DBNull or differently typed value in any
                            // of them throws and drops the whole row.
                            backupLog.LogEntryDate = (DateTime)row["BackupDate"];

                            // BackupOK may be NULL or of another type; a failed cast falls back to
                            // false rather than losing the row.
                            try
                            {
                                backupLog.IsBackupOK = (bool)row["BackupOK"];
                            }
                            catch
                            {
                                backupLog.IsBackupOK = false;
                            }

                            backupLog.BackupStarted = (DateTime)row["BackupStart"];

                            try
                            {
                                // When backupend is NULL the cast throws and BackupEnd is set to
                                // DateTime.MinValue, so callers can test for MinValue to detect a
                                // missing end time.
                                backupLog.BackupEnd = (DateTime)row["backupend"];
                            }
                            catch
                            {
                                backupLog.BackupEnd = DateTime.MinValue;
                            }

                            backupLog.NumberOfAttempts = (int)row["NumAttempts"];
                            backupLog.TransactionIDMax = (int)row["TransactionIDMax"];

                            results.Add(backupLog);
                        }
                        catch (Exception ex)
                        {
                            // ex.ToString() includes the exception type and stack trace, so the
                            // trace line identifies which cast failed.
                            Trace.WriteLine("Error reading row from " + engineName + " " + ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures from creating the connection, the command or Fill. The error
                // goes only to Trace, and the caller receives an empty list, because Fill runs
                // before any row is added.
                Trace.WriteLine("Error connecting to and running spPOSDB_BackupLogGetAll " + ex.ToString());
            }

            return results;
        }

        /// <summary>
        /// Gets POS parser types
        /// </summary>
        /// <returns></returns>
        public List<POSParserType> GetPOSParserTypes()
        {
            // Follows the same pattern as GetPOSDBBackupLog: its own connection, a buffered Fill,
            // a per-row try, and an outer catch that yields an empty list on connection or
            // procedure failure.
            List<POSParserType> results = new List<POSParserType>();

            try
            {
                using (SqlConnection conn = SqlConnectionEx.Create(true))
                {
                    string engineName = "spGetPOSParserTypes";

                    SqlCommand cmd = new SqlCommand(engineName, conn);
                    cmd.CommandType = CommandType.StoredProcedure;

                    DataTable table = new DataTable();
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(table);

                    // add all the parser types
                    foreach (DataRow row in table.Rows)
                    {
                        try
                        {
                            POSParserType posParserType = new POSParserType();
                            // ParserTypeName goes through ToString, so a NULL becomes an empty
                            // string. IsRealTime is a direct bool cast, and a NULL there throws
                            // and the row is skipped.
                            posParserType.ParserName = row["ParserTypeName"].ToString();
                            posParserType.IsRealTime = (bool)row["IsRealTime"];

                            results.Add(posParserType);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine("Error reading row from " + engineName + " " + ex.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error connecting to and calling spGetPOSParserTypes " + ex.ToString());
            }

            return results;
        }

        /// <summary>
        /// Execute Major Department SQL to fill the MajorDepartment object
        /// listing.
        /// </summary>
        /// <returns>POS_MajorDepartment object list</returns>
        public List<POS_MajorDepartment> GetMajorDepartments()
        {
            // The command is bound to the shared m_connection. The using disposes the command but
            // not the connection, whose state is handled by EnsureOpen and the finally below.
            using (SqlCommand cmd = new SqlCommand("Select MajorDepartmentID, MajorDepartmentCode, MajorDepartmentDescription From MajorDepartment Order by MajorDepartmentDescription", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                // The outer finally runs after the reader has been closed, so Close is only
                // reached once reading is over. Exceptions from ExecuteReader or the getters still
                // reach the caller after this cleanup.
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_MajorDepartment> majorDepartmentItems = new List<POS_MajorDepartment>();

                            while (reader.Read() == true)
                            {
                                POS_MajorDepartment det = new POS_MajorDepartment();
                                // Columns are read by ordinal, so they must stay in the SELECT
                                // order: 0 ID, 1 code, 2 description. ID and code use typed
                                // getters with no NULL check, so a NULL in either throws out of
                                // the method.
                                det.DepartmentID = reader.GetInt32(0);

                                det.DepartmentCode = reader.GetString(1);

                                if (!reader.IsDBNull(2))
                                    det.Description = reader.GetString(2);

                                // With code "12" and description "Dairy", DisplayText becomes "12
                                // - Dairy". When the description column is NULL, Description keeps
                                // whatever the new object holds, and a null there gives "12 - ".
                                det.DisplayText = det.DepartmentCode.ToString() + " - " + det.Description;

                                majorDepartmentItems.Add(det);
                            }

                            // Returning from inside the try still runs both finally blocks: the
                            // reader is closed first, then the connection is closed if EnsureOpen
                            // returned false.
                            return majorDepartmentItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }


        /// <summary>
        /// Execute Minor Department SQL to fill the MinorDepartment object
        /// listing.
        /// </summary>
        /// <returns>POS_MinorDepartment object list</returns>
        public List<POS_MinorDepartment> GetMinorDepartments()
        {
            // Rows come back grouped by MajorDepartmentID and sorted by name within each group, so
            // callers can walk them in that nesting.
            using (SqlCommand cmd = new SqlCommand("Select MajorDepartmentID, MinorDepartmentID, DepartmentCode, DepartmentName From MinorDepartment Order by MajorDepartmentID, DepartmentName", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_MinorDepartment> minorDepartmentItems = new List<POS_MinorDepartment>();

                            while (reader.Read() == true)
                            {
                                POS_MinorDepartment det = new POS_MinorDepartment();

                                // MajorDepartmentID may be NULL; such rows keep the property's
                                // initial value instead of failing. MinorDepartmentID and
                                // DepartmentCode have no such guard.
                                if (!reader.IsDBNull(0))
                                    det.MajorDepartmentID = reader.GetInt32(0);

                                det.MinorDepartmentID = reader.GetInt32(1);
                                det.DepartmentCode = reader.GetString(2);

                                if (!reader.IsDBNull(3))
                                    det.Description = reader.GetString(3);

                                det.DisplayText = det.DepartmentCode.ToString() + " - " + det.Description;

                                minorDepartmentItems.Add(det);
                            }

                            return minorDepartmentItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }


        /// <summary>
        /// Execute Sales Types SQL to fill the SalesType object
        /// listing.
        /// </summary>
        /// <returns>POS_SalesType object list</returns>
        public List<POS_SalesType> GetSalesTypes()
        {
            // Sales types are ordered by description. IsException is read with GetBoolean, so that
            // column must be a non-null bit.
            using (SqlCommand cmd = new SqlCommand("Select SalesTypeID, SalesTypeCode, SalesTypeDescription, IsException From SalesType Order by SalesTypeDescription", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_SalesType> salesItems = new List<POS_SalesType>();

                            while (reader.Read() == true)
                            {
                                POS_SalesType sales = new POS_SalesType();
                                sales.SalesTypeID = reader.GetInt32(0);
                                sales.SalesTypeCode = reader.GetString(1);

                                if (!reader.IsDBNull(2))
                                    sales.Description = reader.GetString(2);

                                sales.IsException = reader.GetBoolean(3);

                                // DisplayText uses the same "code - description" form as the
                                // department lists, with an empty description part when the column
                                // is NULL.
                                sales.DisplayText = sales.SalesTypeCode.ToString() + " - " + sales.Description;

                                salesItems.Add(sales);
                            }

                            return salesItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Execute TaxCode SQL to fill the TaxCode object
        /// listing.
        /// </summary>
        /// <returns>POS_TaxCode object list</returns>
        public List<POS_TaxCode> GetTaxCodes()
        {
            // Percentage is read with GetDecimal, which needs a decimal or numeric column and
            // fails on NULL; only the description is optional.
            using (SqlCommand cmd = new SqlCommand("Select TaxCodeID, TaxCode, TaxPercentage, TaxDescription From TaxCode Order by TaxDescription", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_TaxCode> taxCodeItems = new List<POS_TaxCode>();

                            while (reader.Read() == true)
                            {
                                POS_TaxCode taxCode = new POS_TaxCode();
                                taxCode.TaxCodeID = reader.GetInt32(0);
                                taxCode.TaxCode = reader.GetString(1);

                                taxCode.Percentage = reader.GetDecimal(2);

                                if (!reader.IsDBNull(3))
                                    taxCode.Description = reader.GetString(3);

                                taxCode.DisplayText = taxCode.TaxCode.ToString() + " - " + taxCode.Description;

                                taxCodeItems.Add(taxCode);
                            }

                            return taxCodeItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }


        /// <summary>
        /// Execute Tender SQL to fill the Tender object listing.
        /// </summary>
        /// <returns>POS_TenderType object list</returns>
        public List<POS_TenderType> GetTenderTypes()
        {
            // Tender types use the same ordinal layout: 0 ID, 1 code, 2 optional description,
            // ordered by description.
            using (SqlCommand cmd = new SqlCommand("Select TenderTypeID, TenderTypeCode, TenderDescription From TenderType Order by TenderDescription", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_TenderType> tenderItems = new List<POS_TenderType>();

                            while (reader.Read() == true)
                            {
                                POS_TenderType tenderType = new POS_TenderType();
                                tenderType.TenderTypeID = reader.GetInt32(0);
                                tenderType.TenderTypeCode = reader.GetString(1);

                                if (!reader.IsDBNull(2))
                                    tenderType.Description = reader.GetString(2);

                                tenderType.DisplayText = tenderType.TenderTypeCode.ToString() + " - " + tenderType.Description;

                                tenderItems.Add(tenderType);
                            }

                            return tenderItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Execute Cashier SQL to fill the Cashier object listing.
        /// </summary>
        /// <returns>POS_Cashier object list</returns>
        public List<POS_Cashier> GetCashiers()
        {
            // The SELECT order differs from the object: CashierNumber is column 0 and CashierID is
            // column 3, so the ordinals below must match this exact column list.
            using (SqlCommand cmd = new SqlCommand("Select CashierNumber, FirstName, LastName, CashierID From Cashier Order by LastName, FirstName", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_Cashier> cashierItems = new List<POS_Cashier>();

                            while (reader.Read() == true)
                            {
                                POS_Cashier cashier = new POS_Cashier();
                                cashier.CashierID = reader.GetInt32(3);

                                if (!reader.IsDBNull(1))
                                    cashier.FirstName = reader.GetString(1);

                                if (!reader.IsDBNull(2))
                                    cashier.LastName = reader.GetString(2);

                                // When both names are missing, the cashier number is shown
                                // instead; number 104 with NULL names gives FullName "104".
                                // Otherwise the form is "Last, First", and a missing part leaves
                                // only the separator, such as ", Ann".
                                if (string.IsNullOrEmpty(cashier.FirstName) && string.IsNullOrEmpty(cashier.LastName))
                                    cashier.FullName = (reader.GetInt32(0)).ToString();
                                else
                                    cashier.FullName = cashier.LastName + ", " + cashier.FirstName;

                                cashierItems.Add(cashier);
                            }

                            return cashierItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Transaction types
        /// TransactionTypeDescription
        /// </summary>
        /// <returns></returns>
        public List<POS_TransactionType> GetTransactionTypes()
        {
            // Uses the same reader pattern as the other lookup lists. A NULL
            // TransactionTypeDescription is skipped and shows as an empty part of DisplayText.
            using (SqlCommand cmd = new SqlCommand("Select TransactionTypeID, TransactionTypeCode, TransactionTypeDescription From TransactionType Order by TransactionTypeDescription", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_TransactionType> transactionTypes = new List<POS_TransactionType>();

                            while (reader.Read() == true)
                            {
                                POS_TransactionType transactionType = new POS_TransactionType();
                                transactionType.TransactionTypeID = reader.GetInt32(0);
                                transactionType.TransactionTypeCode = reader.GetString(1);

                                if (!reader.IsDBNull(2))
                                    transactionType.Description = reader.GetString(2);


                                transactionType.DisplayText = transactionType.TransactionTypeCode.ToString() + " - " + transactionType.Description;

                                transactionTypes.Add(transactionType);
                            }

                            return transactionTypes;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Gets list of existing terminals
        /// </summary>
        /// <param name="bNonFuelTerminals"></param>
        /// <param name="bFuelTerminals"></param>
        /// <returns></returns>
        public List<POS_Terminal> GetTerminals(bool bNonFuelTerminals, bool bFuelTerminals)
        {
            // The flags choose the clause. Both true returns every terminal; only
            // bNonFuelTerminals returns terminals with IsFuelDispenser false; only bFuelTerminals
            // returns fuel dispensers. With both false nothing is appended, so all terminals come
            // back without the ORDER BY.
            string commandText = "Select TerminalID, TerminalNumber, IsFuelDispenser From Terminal";

            if ((bNonFuelTerminals == true) && (bFuelTerminals == true))
            {
                commandText += " Order by TerminalNumber";
            }
            else if (bNonFuelTerminals == true)
            {
                // SQL Server converts the strings 'False' and 'True' to the bit values 0 and 1 for
                // this comparison.
                commandText += " Where IsFuelDispenser = 'False' Order by TerminalNumber";
            }
            else if (bFuelTerminals == true)
            {
                commandText += " Where IsFuelDispenser = 'True' Order by TerminalNumber";
            }

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_Terminal> terminalItems = new List<POS_Terminal>();

                            while (reader.Read() == true)
                            {
                                POS_Terminal terminal = new POS_Terminal();
                                terminal.TerminalID = reader.GetInt32(0);
                                // TerminalNumber is held as text, not a number. All three columns
                                // are read with typed getters that do not accept NULL.
                                terminal.TerminalNumber = reader.GetString(1);
                                terminal.IsFuelDispenser = reader.GetBoolean(2);
                                
                                terminalItems.Add(terminal);
                            }

                            return terminalItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }


        /// <summary>
        /// Gets list of terminal cameras
        /// </summary>
        /// <param name="iTerminalID"></param>
        /// <returns></returns>
        public List<int> GetTerminalCameras(int iTerminalID)
        {
            // The terminal ID is an int formatted into the SQL text. Results are camera IDs in
            // ascending order, and a terminal with no links gives an empty list.
            string commandText = "Select CameraID From TerminalCameras Where TerminalID = " + iTerminalID.ToString() + " Order by CameraID";

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<int> results = new List<int>();

                            while (reader.Read() == true)
                            {
                                int CameraID = reader.GetInt32(0);

                                results.Add(CameraID);
                            }

                            return results;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }


        /// <summary>
        /// Get a terminal ID from a terminal number
        /// </summary>
        /// <param name="terminalNumber"></param>
        /// <returns></returns>
        public int GetTerminalID(string terminalNumber)
        {
            // The terminal number is matched as a quoted string after EscapeSqlText doubles any
            // single quotes. A null terminalNumber produces the empty literal ''.
            string commandText = "select terminalID from terminal  where terminalnumber='" + EscapeSqlText(terminalNumber) + "' ";

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // Stays 0 when no row matches, so 0 is the not-found result. If several rows
                // match, the loop keeps the last one read.
                int terminalID = 0;

                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read() == true)
                            {
                                terminalID = reader.GetInt32(0);
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }

                return terminalID;
            }
        }


        /// <summary>
        /// Get and/or save then get a terminal ID from a terminal number
        /// </summary>
        /// <param name="terminalNumber"></param>
        /// <returns></returns>
        public int SaveAndGetTerminalID(string terminalNumber)
        {
            // Unlike GetTerminalID, this calls spGetTerminalID with the number as input and reads
            // the ID back from an output parameter. Whether an unknown number is added is up to
            // that procedure.
            using (SqlCommand cmd = new SqlCommand("spGetTerminalID", m_connection))
            {
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.AddWithValue("terminalNumber", terminalNumber);
                // The output parameter has to be in the collection before execution; its Value is
                // only filled after ExecuteNonQuery returns.
                SqlParameter outParam = new SqlParameter("terminalID", SqlDbType.Int);
                outParam.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(outParam);

                int terminalID = 0;

                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    //execute the command
                    cmd.ExecuteNonQuery();

                    // Convert.ToInt32 turns the returned value into an int. If execution throws,
                    // the exception propagates after the finally runs and no ID is returned.
                    terminalID = Convert.ToInt32(outParam.Value);

                }
                finally
                {

                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }

                return terminalID;
            }
        }


        /// <summary>
        /// Add a terminal camera
        /// </summary>
        /// <param name="iTerminalID"></param>
        /// <param name="iCameraID"></param>
        /// <returns></returns>
        public int TerminalCameraAdd(int iTerminalID, int iCameraID)
        {
            // The IF NOT EXISTS guard makes repeated calls harmless: adding a pair that already
            // exists runs no INSERT, so calling twice with terminal 3 and camera 7 leaves one row.
            // Both IDs are ints formatted into the text.
            string commandText = string.Format("IF NOT EXISTS(Select TerminalID From TerminalCameras Where TerminalID={0} AND CameraID={1})    Insert Into TerminalCameras(TerminalID,CameraID) \n   Values ({0},{1})",
                                                                iTerminalID.ToString(), iCameraID.ToString());

            SqlCommand cmd = new SqlCommand(commandText, m_connection);

            // The result and the connection handling come from the base class ExecuteNonQuery.
            return this.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Remove a terminal camera for a specific terminal
        /// </summary>
        /// <param name="iTerminalID"></param>
        /// <param name="iCameraID"></param>
        /// <returns></returns>
        public int TerminalCameraRemove(int iTerminalID, int iCameraID)
        {
            // Deletes only the one terminal and camera pair; other cameras on the same terminal
            // stay linked.
            string commandText = string.Format("Delete From TerminalCameras Where TerminalID = {0} AND CameraID = {1}",
                                                                iTerminalID.ToString(), iCameraID.ToString());

            SqlCommand cmd = new SqlCommand(commandText, m_connection);

            return this.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Remove a terminal camera for all terminals (with multiple terminals per pump)
        /// </summary>
        /// <param name="iCameraID"></param>
        /// <returns></returns>
        public int TerminalCameraRemove(int iCameraID)
        {
            // This overload has no terminal filter, so the camera is unlinked from every terminal
            // that lists it.
            string commandText = string.Format("Delete From TerminalCameras Where CameraID = {0}", iCameraID.ToString());

            SqlCommand cmd = new SqlCommand(commandText, m_connection);

            return this.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Remove a terminal and its data
        /// </summary>
        /// <param name="iTerminalID"></param>
        /// <returns></returns>
        public int TerminalRemove(int iTerminalID)
        {
            string engineName = "spDeleteTerminal";
            // bMore starts true so the loop body runs at least once. Each pass calls
            // spDeleteTerminal, which reports through a MoreToDelete column whether another pass
            // is needed.
            bool bMore = true;

            while (bMore == true)
            {
                bMore = false;

                using (SqlCommand cmd = new SqlCommand(engineName, m_connection))
                {
                    // ensure the connection is open
                    bool isOpen = EnsureOpen();
                    try
                    {
                        // A CommandTimeout of 0 makes ADO.NET wait indefinitely for each pass
                        // instead of timing out.
                        cmd.CommandTimeout = 0;
                        cmd.CommandType = CommandType.StoredProcedure;
                        // A fresh command is created on each pass, so the parameter is added once
                        // per command and does not accumulate across iterations.
                        cmd.Parameters.Add("@terminalID", SqlDbType.Int).Value = iTerminalID;

                        DataTable table = new DataTable();
                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        adapter.Fill(table);

                        // add all the table objects
                        foreach (DataRow row in table.Rows)
                        {
                            // If the procedure returns several rows, the last row's flag decides.
                            // If it returns none, bMore stays false and the loop ends.
                            bMore = Convert.ToBoolean(row["MoreToDelete"]);
                        }
                    }
                    finally
                    {

                        // if it has to be opened, make sure it is closed
                        if (isOpen == false)
                            Close();
                    }
                }
            }

            // The method returns 1 whenever the loop finishes; failures surface as exceptions
            // rather than as a different number.
            return 1;
        }


        /// <summary>
        /// Check for any transactions for a terminal
        /// </summary>
        /// <param name="iTerminalID"></param>
        /// <returns></returns>
        public int CheckTransaction(int iTerminalID)
        {
            // Counts distinct TransactionID values in TransactionMain for the terminal. The
            // aggregate always yields one row, so 0 means the terminal has no transactions.
            string commandText = string.Format("Select\tcount(distinct(TransactionID)) from\tTransactionMain Where TerminalID = {0}",
                                                                    iTerminalID);

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            int iCount = 0;

                            while (reader.Read() == true)
                            {
                                iCount = reader.GetInt32(0);
                            }

                            return iCount;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }


        #region TRANSACTION
        /// <summary>
        /// Get the count of transactions from the view for all columns
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public int GetTransactionCount(POS_TransactionSearch transaction)
        {
            // WHERE 0 = 0 is always true, which lets each optional filter below be appended as "
            // AND ..." without tracking which one comes first. The result counts distinct receipt
            // numbers, not view rows.
            string commandText = string.Format("Select count(distinct receiptNumber) From vTransactionData WHERE 0 = 0");

            // With a null search object, the count covers the whole view.
            if (transaction != null)
            {
                // Dates are concatenated through DateTime's default ToString, so the literal
                // follows the current culture's date format and must be one SQL Server can read.
                if (transaction.StartDate > DateTime.MinValue)
                    commandText += " AND TransactionDate >= '" + transaction.StartDate + "'";

                if (transaction.EndDate > DateTime.MinValue)
                    commandText += " AND TransactionDate <= '" + transaction.EndDate + "'";

                // Numeric filters treat 0 as not set: only positive values add a condition.
                if (transaction.TerminalID > 0)
                    commandText += " AND TerminalID = " + transaction.TerminalID;

                if (transaction.CashierID > 0)
                    commandText += " AND TransactionCashierNumber = " + transaction.CashierID;

                if (transaction.FuelDispenserID > 0)
                    commandText += " AND FuelDispenserTerminalID = " + transaction.FuelDispenserID;

                if (transaction.ReceiptNumber > 0)
                    commandText += " AND ReceiptNumber = " + transaction.ReceiptNumber;

                // String filters here apply whenever they are non-null, so an empty string adds a
                // condition matching empty values. GenerateAndClause skips empty strings instead.
                if (transaction.TransactionTypeCode != null)
                    commandText += " AND TransactionTypeCode = '" + EscapeSqlText(transaction.TransactionTypeCode) + "'";

                if (transaction.SalesTypeCode != null)
                    commandText += " AND SalesTypeCode = '" + EscapeSqlText(transaction.SalesTypeCode) + "'";

                if (transaction.TransactionSubtotal > 0)
                {
                    // The ID chooses the comparison: LessThan gives <=, ExactMatch gives =, and
                    // any other value gives >=. A subtotal of 25 with ExactMatch produces " AND
                    // TransactionSubtotal = 25".
                    switch (transaction.TransactionSubtotalID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND TransactionSubtotal <= " + transaction.TransactionSubtotal;
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND TransactionSubtotal = " + transaction.TransactionSubtotal;
                            break;
                        default:
                            commandText += " AND TransactionSubtotal >= " + transaction.TransactionSubtotal;
                            break;
                    }
                }

                // Only birthdates after 1 January 1901 are used. That date reads the same under
                // month-first and day-first cultures, so this parse does not depend on locale.
                if (transaction.ItemBirthdate.CompareTo(DateTime.Parse("01/01/1901")) > 0)
                {
                    // For birthdates the mapping runs the other way from the amount filters:
                    // LessThan produces Birthdate >= the date, ExactMatch produces =, and any
                    // other ID produces Birthdate <=.
                    switch (transaction.ItemBirthdateID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND Birthdate >= '" + transaction.ItemBirthdate + "'";
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND Birthdate = '" + transaction.ItemBirthdate + "'";
                            break;
                        default:
                            commandText += " AND Birthdate <= '" + transaction.ItemBirthdate + "'";
                            break;
                    }
                }

                if (transaction.TenderTypeCode != null)
                    commandText += " AND TenderTypeCode = '" + EscapeSqlText(transaction.TenderTypeCode) + "'";

                if (transaction.TenderTenderedAmount > 0)
                {
                    switch (transaction.TenderTenderedAmountID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND TenderedAmount <= " + transaction.TenderTenderedAmount;
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND TenderedAmount = " + transaction.TenderTenderedAmount;
                            break;
                        default:
                            commandText += " AND TenderedAmount >= " + transaction.TenderTenderedAmount;
                            break;
                    }
                }

                if (transaction.TenderChange > 0)
                {
                    switch (transaction.TenderChangeID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND Change <= " + transaction.TenderChange;
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND Change = " + transaction.TenderChange;
                            break;
                        default:
                            commandText += " AND Change >= " + transaction.TenderChange;
                            break;
                    }
                }

                if (transaction.TransactionTaxCode != null)
                    commandText += " AND TransactionTaxCode = '" + EscapeSqlText(transaction.TransactionTaxCode) + "'";

                // Tax rate has no comparison choice; a positive value must match exactly.
                if (transaction.TenderTaxRate > 0)
                {
                    commandText += " AND TenderTaxRate = " + transaction.TenderTaxRate;
                }

                if (transaction.TenderTaxTotal > 0)
                {
                    switch (transaction.TenderTaxTotalID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND TenderTaxTotal <= " + transaction.TenderTaxTotal;
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND TenderTaxTotal = " + transaction.TenderTaxTotal;
                            break;
                        default:
                            commandText += " AND TenderTaxTotal >= " + transaction.TenderTaxTotal;
                            break;
                    }
                }

                // The UPC filter is a prefix match: "0123" becomes UPCItemNumber LIKE '0123%'.
                // Here it needs at least two characters; a single character adds no filter.
                if (transaction.ItemUPCNumber != null && transaction.ItemUPCNumber.Length > 1)
                {
                    commandText = string.Format("{0} AND UPCItemNumber LIKE '{1}%'", commandText, EscapeSqlText(transaction.ItemUPCNumber));
                }

                if (transaction.MajorDepartmentCode != null)
                    commandText += " AND MajorDepartmentCode = '" + EscapeSqlText(transaction.MajorDepartmentCode) + "'";

                if (transaction.MinorDepartmentCode != null)
                    commandText += " AND MinorDepartmentCode = '" + EscapeSqlText(transaction.MinorDepartmentCode) + "'";

                // Quantity is always a minimum here: a value of 2 keeps rows with Quantity >= 2.
                if (transaction.ItemQuantity > 0)
                {
                    commandText += " AND Quantity >= " + transaction.ItemQuantity;
                }

                if (transaction.ItemPrice > 0)
                {
                    switch (transaction.ItemPriceID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND Price <= " + transaction.ItemPrice;
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND Price = " + transaction.ItemPrice;
                            break;
                        default:
                            commandText += " AND Price >= " + transaction.ItemPrice;
                            break;
                    }
                }

                if (transaction.CustomerCardNumber != null)
                    commandText += " AND TenderCustomerCardNumber = '" + EscapeSqlText(transaction.CustomerCardNumber) + "'";

                // CustomerAwardsTotal is a string and is compared as a quoted literal, not
                // numerically.
                if (transaction.CustomerAwardsTotal != null)
                    commandText += " AND TenderCustomerAwardsTotal = '" + EscapeSqlText(transaction.CustomerAwardsTotal) + "'";

                if (transaction.CustomerFirstName != null)
                    commandText += " AND TenderCustomerFirstName = '" + EscapeSqlText(transaction.CustomerFirstName) + "'";

                if (transaction.CustomerLastName != null)
                    commandText += " AND TenderCustomerLastName = '" + EscapeSqlText(transaction.CustomerLastName) + "'";

                if (transaction.CustomerPhoneNumber != null)
                    commandText += " AND TenderCustomerPhoneNumber = '" + EscapeSqlText(transaction.CustomerPhoneNumber) + "'";

                if (transaction.DiscountAmount > 0)
                {
                    switch (transaction.DiscountAmountID)
                    {
                        case (int)ItemParameters.Parameters.LessThan:
                            commandText += " AND Disc_amt <= " + transaction.DiscountAmount;
                            break;
                        case (int)ItemParameters.Parameters.ExactMatch:
                            commandText += " AND Disc_amt = " + transaction.DiscountAmount;
                            break;
                        default:
                            commandText += " AND Disc_amt >= " + transaction.DiscountAmount;
                            break;
                    }
                }

                // DiscountCashierId is compared as quoted text against Override_CashierID.
                if (transaction.DiscountCashierId != null)
                    commandText += " AND Override_CashierID = '" + EscapeSqlText(transaction.DiscountCashierId) + "'";

                if (transaction.DiscountCode != null)
                    commandText += " AND Disccode = '" + EscapeSqlText(transaction.DiscountCode) + "'";

                if (transaction.DiscountType != null)
                    commandText += " AND Discount_Type = '" + EscapeSqlText(transaction.DiscountType) + "'";
            }

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            // The count query returns one row. The loop reads it, and the 0 only
                            // remains if no row were read.
                            int iCount = 0;

                            while (reader.Read() == true)
                            {
                                iCount = reader.GetInt32(0);
                            }

                            return iCount;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Gets the raw transaction data from the database
        /// </summary>
        /// <param name="receiptNumber"></param>
        /// <returns></returns>
        public List<POS_Transaction_Raw> GetTransactionRawData(int receiptNumber)
        {
            // receiptNumber is an int but is written as a quoted literal, which SQL Server
            // converts for the comparison. transactionrawid is in the select list, as SQL Server
            // requires when DISTINCT is combined with ORDER BY, and the ordering keeps the raw
            // pieces in ID order.
            string commandText = string.Format("Select distinct tr.transData, tr.TransDate, tr.TransactionParsed, tr.transactionrawid From TransactionRaw tr INNER JOIN transactionMain tm on tr.transactionID=tm.transactionID WHERE tm.receiptNumber='{0}' order by transactionrawid",
                                                                receiptNumber);

            // Stays null when the query returns no rows, and GetReceiptText uses that null to
            // rebuild the receipt from parsed data. A non-null result has at least one entry.
            List<POS_Transaction_Raw> transactions = null;

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // HasRows is checked first so that no list is created when nothing
                        // matches, which is how null signals that no raw data exists.
                        if (reader.HasRows == true)
                        {
                            try
                            {
                                transactions = new List<POS_Transaction_Raw>();

                                while (reader.Read() == true)
                                {
                                    POS_Transaction_Raw t = new POS_Transaction_Raw();
                                    // The receipt number comes from the argument, not from the
                                    // row, and this overload does not set transactionID.
                                    t.receiptNumber = receiptNumber;
                                    t.TransactionData = reader["TransData"].ToString();

                                    DateTime d = DateTime.MinValue;
                                    // TryParse on the text form leaves d at DateTime.MinValue when
                                    // TransDate is NULL or unreadable, so the row is still kept.
                                    DateTime.TryParse(reader["TransDate"].ToString(), out d);
                                    t.TransactionDate = d;

                                    // A NULL TransactionParsed makes the cast throw; the empty
                                    // catch leaves TransactionParsedDate at its initial value and
                                    // keeps the row.
                                    try
                                    {
                                        t.TransactionParsedDate = (DateTime)reader["TransactionParsed"];

                                    }
                                    catch
                                    { }

                                    transactions.Add(t);
                                }
                            }
                            finally
                            {
                                reader.Close();
                            }
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
            return transactions;
        }


        /// <summary>
        /// Gets the raw transaction data from the database
        /// </summary>
        /// <param name="transactionID"></param>
        /// <returns></returns>
        public List<POS_Transaction_Raw> GetTransactionRawData(long transactionID)
        {
            // Filters by transaction ID and also selects ReceiptNumber, so each entry carries both
            // identifiers.
            string commandText = string.Format("Select distinct tr.transData, tr.TransDate, tr.TransactionParsed, tm.ReceiptNumber, tr.transactionrawid From TransactionRaw tr INNER JOIN transactionMain tm on tr.transactionID=tm.transactionID WHERE tm.transactionID = " + transactionID + " order by transactionrawid ");

            List<POS_Transaction_Raw> transactions = null;

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows == true)
                        {
                            try
                            {
                                transactions = new List<POS_Transaction_Raw>();

                                while (reader.Read() == true)
                                {
                                    POS_Transaction_Raw t = new POS_Transaction_Raw();
                                    // This is a direct int cast: a NULL or non-int ReceiptNumber
                                    // throws out of the method after the finally blocks run.
                                    t.receiptNumber = (int)reader["ReceiptNumber"];
                                    t.transactionID = transactionID;
                                    t.TransactionData = reader["TransData"].ToString();

                                    DateTime d = DateTime.MinValue;
                                    DateTime.TryParse(reader["TransDate"].ToString(), out d);
                                    t.TransactionDate = d;

                                    try
                                    {
                                        t.TransactionParsedDate = (DateTime)reader["TransactionParsed"];

                                    }
                                    catch
                                    { }

                                    transactions.Add(t);
                                }
                            }
                            finally
                            {
                                reader.Close();
                            }
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
            return transactions;
        }


        /// <summary>
        /// Get a list of transactions from the view, filtering with the appropriate columns
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public List<POS_Transaction> GetTransactions(POS_TransactionSearch transaction)
        {
            // The alias v lets the free-form join below refer to both the view and TransactionRaw.
            string commandText = "Select v.* From vTransactionData as v WHERE 0 = 0";

            if (transaction != null)
            {
                //If user is doing free form search - ie: text within raw transaction, append do to joins instead.
                if (!string.IsNullOrEmpty(transaction.FreeFormText))
                {
                    string joinClauseAndData = "INNER JOIN TransactionRaw as r on r.TransactionID = v.TransactionID WHERE r.TransData like '%" + EscapeSqlText(transaction.FreeFormText) + "%'";

                    // Replacing the marker keeps a single WHERE for the later filters: "... WHERE
                    // 0 = 0" becomes "... INNER JOIN TransactionRaw as r on r.TransactionID =
                    // v.TransactionID WHERE r.TransData like '%void%'", and every following " AND
                    // ..." attaches to it. A view row then appears once for each raw row that
                    // matches.
                    commandText = commandText.Replace("WHERE 0 = 0", joinClauseAndData);
                }

                // In pattern mode the candidate IDs come from PatternSearch and ReceiptNumber and
                // TransactionID are ignored; otherwise those two filter directly.
                if (transaction.IsPatternSearch)
                {
                    List<long> matchedTransactions = PatternSearch(transaction);

                    commandText += " AND TransactionID in (";

                    foreach (long tranID in matchedTransactions)
                    {
                        // Each ID is followed by ", " so the closing step below can drop the last
                        // separator.
                        commandText = commandText + tranID + ", ";
                    }

                    // This strips the trailing ", " left by the loop above and closes the IN list.
                    // For example, "in (5, 9, " becomes "in (5, 9)". An empty list becomes "in (NULL)",
                    // which matches no rows.
                    commandText = (matchedTransactions.Count > 0 ? commandText.Remove(commandText.Length - 2) : commandText + "NULL") + ")";
                }
                else
                {
                    if (transaction.ReceiptNumber > 0)
                        commandText += " AND ReceiptNumber = " + transaction.ReceiptNumber;

                    if (transaction.TransactionID > 0)
                        commandText += " AND v.TransactionID = " + transaction.TransactionID;
                }

                // GenerateAndClause adds the shared filters in both branches. In pattern mode it
                // leaves out the sales type list, which PatternSearch has already applied.
                commandText += GenerateAndClause(transaction);
                // The final SQL is logged through both log and LogSingleFile, but only when a
                // search object was given.
                log.Debug(commandText);
                LogSingleFile.Log(commandText);
            }

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    // There are two catch levels: the inner one handles failures while mapping
                    // rows, the outer one failures from ExecuteReader. Both log and fall through
                    // to return null, so callers see null on error and an empty list when nothing
                    // matches.
                    try
                    {
                        using (SqlDataReader reader = cmd.ExecuteReader())
                        {
                            try
                            {
                                List<POS_Transaction> transactions = new List<POS_Transaction>();
                                int iTemp = 0;

                                while (reader.Read() == true)
                                {
                                    POS_Transaction tran = new POS_Transaction();

                                    // Most columns are read as text and parsed with TryParse. A
                                    // DBNull becomes "" and fails the parse, so the property keeps
                                    // the value of a new POS_Transaction instead of throwing.
                                    if (int.TryParse(reader["AwardsThisTransaction"].ToString(), out iTemp))
                                        tran.AwardsThisTransaction = iTemp;

                                    tran.CashierFirstName = reader["TransactionCashierFirstName"].ToString();
                                    tran.CashierLastName = reader["TransactionCashierLastName"].ToString();

                                    if (int.TryParse(reader["TransactionCashierID"].ToString(), out iTemp))
                                        tran.CashierID = iTemp;

                                    if (int.TryParse(reader["TransactionCashierNumber"].ToString(), out iTemp))
                                        tran.CashierNumber = iTemp;

                                    tran.CustomerAwardsTotal = reader["TenderCustomerAwardsTotal"].ToString();
                                    tran.CustomerCardNumber = reader["TenderCustomerCardNumber"].ToString();
                                    tran.CustomerFirstName = reader["TenderCustomerFirstName"].ToString();
                                    tran.CustomerLastName = reader["TenderCustomerLastName"].ToString();
                                    tran.CustomerPhoneNumber = reader["TenderCustomerPhoneNumber"].ToString();

                                    if (int.TryParse(reader["FuelDispenserTerminalID"].ToString(), out iTemp))
                                        tran.FuelDispenserID = iTemp;

                                    bool bTemp = false;

                                    if (bool.TryParse(reader["FuelInvolved"].ToString(), out bTemp))
                                        tran.FuelInvolved = bTemp;

                                    long lTemp = 0;

                                    if (long.TryParse(reader["TransactionID"].ToString(), out lTemp))
                                        tran.TransactionID = lTemp;

                                    if (long.TryParse(reader["TransactionItemID"].ToString(), out lTemp))
                                        tran.TransactionItemID = lTemp;

                                    // dtTemp's starting value is overwritten by every TryParse,
                                    // which sets MinValue on failure. The if still leaves
                                    // ItemBirthdate unchanged when parsing fails.
                                    DateTime dtTemp = DateTime.Now;

                                    if (DateTime.TryParse(reader["Birthdate"].ToString(), out dtTemp) == true)
                                        tran.ItemBirthdate = dtTemp;

                                    tran.ItemDescription = reader["ItemDescription"].ToString();

                                    decimal mTemp = 0;

                                    if (decimal.TryParse(reader["ExtendedPrice"].ToString(), out mTemp) == true)
                                        tran.ItemExtendedPrice = mTemp;

                                    if (decimal.TryParse(reader["Price"].ToString(), out mTemp) == true)
                                        tran.ItemPrice = mTemp;

                                    // Quantity may be fractional. int.TryParse fails on text such
                                    // as "2.5", so the value is cast to decimal and converted;
                                    // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and
                                    // 3.5 becomes 4. If that cast also fails, the quantity is left
                                    // unset.
                                    if (int.TryParse(reader["Quantity"].ToString(), out iTemp))
                                    {
                                        tran.ItemQuantity = iTemp;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            decimal q = (decimal)reader["Quantity"];
                                            tran.ItemQuantity = Convert.ToInt32(q);
                                        }
                                        catch
                                        { }
                                    }

                                    if (int.TryParse(reader["ItemTaxCode"].ToString(), out iTemp) == true)
                                        tran.ItemTaxCode = iTemp;

                                    tran.ItemTaxDescription = reader["ItemTaxDescription"].ToString();

                                    if (decimal.TryParse(reader["ItemTaxPercentage"].ToString(), out mTemp) == true)
                                        tran.ItemTaxPercentage = mTemp;

                                    if (decimal.TryParse(reader["ItemTaxTotal"].ToString(), out mTemp) == true)
                                        tran.ItemTaxTotal = mTemp;

                                    tran.ItemUPCNumber = reader["UPCItemNumber"].ToString();
                                    tran.MajorDepartmentCode = reader["MajorDepartmentCode"].ToString();
                                    tran.MajorDepartmentDescription = reader["MajorDepartmentDescription"].ToString();
                                    tran.MinorDepartmentCode = reader["MinorDepartmentCode"].ToString();
                                    tran.MinorDepartmentDescription = reader["MinorDepartmentName"].ToString();

                                    if (int.TryParse(reader["ReceiptNumber"].ToString(), out iTemp) == true)
                                        tran.ReceiptNumber = iTemp;

                                    tran.SalesTypeCode = reader["SalesTypeCode"].ToString();
                                    tran.SalesTypeDescription = reader["SalesTypeDescription"].ToString();

                                    if (bool.TryParse(reader["IsException"].ToString(), out bTemp) == true)
                                        tran.SalesTypeIsException = bTemp;

                                    tran.TenderAccountNumber = reader["AccountNumber"].ToString();

                                    if (decimal.TryParse(reader["Change"].ToString(), out mTemp) == true)
                                        tran.TenderChange = mTemp;

                                    if (decimal.TryParse(reader["Prepay"].ToString(), out mTemp) == true)
                                        tran.TenderPrepay = mTemp;

                                    if (decimal.TryParse(reader["TenderTaxRate"].ToString(), out mTemp) == true)
                                        tran.TenderTaxRate = mTemp;

                                    if (decimal.TryParse(reader["TenderTaxTotal"].ToString(), out mTemp) == true)
                                        tran.TenderTaxTotal = mTemp;

                                    if (decimal.TryParse(reader["TenderedAmount"].ToString(), out mTemp) == true)
                                        tran.TenderTenderedAmount = mTemp;

                                    tran.TenderTypeCode = reader["TenderTypeCode"].ToString();
                                    tran.TenderTypeDescription = reader["TenderDescription"].ToString();

                                    if (int.TryParse(reader["TerminalID"].ToString(), out iTemp) == true)
                                        tran.TerminalID = iTemp;

                                    tran.TerminalNumber = reader["TerminalNumber"].ToString();
                                    
                                    // ItemDate takes precedence over TransactionDate. The parsed
                                    // value has unspecified kind, and ToLocalTime treats such
                                    // values as UTC, so a stored 14:00 is shown as 09:00 on a
                                    // machine at UTC-5.
                                    if (DateTime.TryParse(reader["ItemDate"].ToString(), out dtTemp) == true)
                                    {
                                        tran.TransactionDate = dtTemp.ToLocalTime();
                                    }
                                    else if (DateTime.TryParse(reader["TransactionDate"].ToString(), out dtTemp) == true)
                                    {
                                        tran.TransactionDate = dtTemp.ToLocalTime();
                                    }

                                    if (decimal.TryParse(reader["TransactionSubtotal"].ToString(), out mTemp) == true)
                                        tran.TransactionSubtotal = mTemp;

                                    if (decimal.TryParse(reader["TransactionTotal"].ToString(), out mTemp) == true)
                                        tran.TransactionTotal = mTemp;

                                    tran.TransactionTypeCode = reader["TransactionTypeCode"].ToString();
                                    tran.TransactionTypeDescription = reader["TransactionTypeDescription"].ToString();
                                    tran.TransactionTaxCode = reader["TransactionTaxCode"].ToString();
                                    tran.TransactionTaxDescription = reader["TransactionTaxDescription"].ToString();

                                    if (decimal.TryParse(reader["TransactionTaxPercentage"].ToString(), out mTemp) == true)
                                        tran.TransactionTaxPercentage = mTemp;

                                    tran.DiscountType = reader["Discount_Type"].ToString();

                                    if (decimal.TryParse(reader["Disc_Amt"].ToString(), out mTemp) == true)
                                        tran.DiscountAmount = mTemp;

                                    tran.DiscountCashierId = reader["Override_CashierID"].ToString();
                                    tran.DiscountCode = reader["Disccode"].ToString();
                                    tran.DiscountMixmatch_Flag = reader["MixmatchFlag"].ToString();

                                    transactions.Add(tran);
                                }

                                return transactions;
                            }
                            catch (Exception e)
                            {
                                log.Error(e);
                                LogSingleFile.Log("Error in GetTransactions (Inner Loop) - " + e.Message);
                            }
                            finally
                            {
                                reader.Close();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LogSingleFile.Log("Error in GetTransactions - " + ex.Message);
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }

            // Reached only after one of the catches above, because a successful read returns from
            // inside the try.
            return null;
        }

        /// <summary>
        /// Generates the header information
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public List<POS_Header> GetPOSHeader(POS_TransactionSearch transaction)
        {
            // DISTINCT over the header columns gives one row per transaction rather than per item,
            // as long as those columns agree across a transaction's rows.
            string commandText = "Select DISTINCT TransactionID, TerminalID, TerminalNumber, TransactionTotal, LaneNumber, TransactionDate, ReceiptNumber, TransactionCashierNumber, TransactionCashierFirstName, TransactionCashierLastName, TransactionTypeCode, TransactionTypeDescription From vTransactionData WHERE 0 = 0";

            if (transaction != null)
            {
                // Pattern mode builds the same ID list as GetTransactions.
                if (transaction.IsPatternSearch)
                {
                    List<long> matchedTransactions = PatternSearch(transaction);

                    commandText += " AND TransactionID in (";

                    foreach (long tranID in matchedTransactions)
                    {
                        commandText = commandText + tranID + ", ";
                    }

                    // The IN list is closed the same way as in GetTransactions, including the "in
                    // (NULL)" form for no matches.
                    commandText = (matchedTransactions.Count > 0 ? commandText.Remove(commandText.Length - 2) : commandText + "NULL") + ")";
                }
                else
                {
                    // These branches replace the whole statement with "Select * ... WHERE ..." and
                    // drop DISTINCT, so one header comes back per view row. When both values are
                    // set, the TransactionID query overwrites the receipt query.
                    if (transaction.ReceiptNumber > 0)
                        commandText = "Select * From vTransactionData WHERE ReceiptNumber = " + transaction.ReceiptNumber;
                    

                    if (transaction.TransactionID > 0)
                        commandText = "Select * From vTransactionData WHERE TransactionID = " + transaction.TransactionID;
                }

                commandText += GenerateAndClause(transaction);
            }

            // The SQL is logged here even when no search object is given.
            log.Debug(commandText);
            LogSingleFile.Log(commandText);

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_Header> results = new List<POS_Header>();
                            int iTemp = 0;

                            while (reader.Read() == true)
                            {
                                POS_Header header = new POS_Header();

                                header.CashierFirstName = reader["TransactionCashierFirstName"].ToString();
                                header.CashierLastName = reader["TransactionCashierLastName"].ToString();
                                header.TerminalNumber = reader["TerminalNumber"].ToString();
                                // TransactionID is cast directly to long, so the view column must
                                // be bigint. The other numeric fields go through TryParse and keep
                                // their initial values when empty.
                                header.TransactionID = (long)reader["TransactionID"];

                                if (int.TryParse(reader["TransactionCashierNumber"].ToString(), out iTemp))
                                    header.CashierID = iTemp;

                                if (int.TryParse(reader["TerminalID"].ToString(), out iTemp))
                                    header.TerminalID = iTemp;

                                if (int.TryParse(reader["ReceiptNumber"].ToString(), out iTemp))
                                    header.ReceiptNumber = iTemp;

                                DateTime dtTemp = DateTime.Now;

                                if (DateTime.TryParse(reader["TransactionDate"].ToString(), out dtTemp) == true)
                                    header.TransactionDate = dtTemp.ToLocalTime();

                                decimal mTemp = 0;

                                if (decimal.TryParse(reader["TransactionTotal"].ToString(), out mTemp) == true)
                                    header.TransactionTotal = mTemp;

                                header.TransactionTypeCode = reader["TransactionTypeCode"].ToString();
                                header.TransactionTypeDescription = reader["TransactionTypeDescription"].ToString();

                                results.Add(header);
                            }

                            return results;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Discount Types
        /// </summary>
        /// <returns></returns>
        public List<POS_DiscountType> GetDiscountTypes()
        {
            // The inner join keeps only modifiers whose Override_CashierID matches a cashier,
            // ordered by cashier number. The typed getters need every selected column to be
            // non-null.
            using (SqlCommand cmd = new SqlCommand("SELECT TransactionModifier.Discount_Type, TransactionModifier.Disc_amt, Cashier.CashierNumber, TransactionModifier.Disccode, TransactionModifier.Override_CashierID" +
                                                                                " FROM Cashier INNER JOIN TransactionModifier ON Cashier.CashierID = TransactionModifier.Override_CashierID" +
                                                                                " ORDER BY Cashier.CashierNumber", m_connection))
            {
                // ensure the connection is open
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<POS_DiscountType> discountItems = new List<POS_DiscountType>();

                            while (reader.Read() == true)
                            {
                                POS_DiscountType discount = new POS_DiscountType();
                                discount.DiscountType = reader.GetString(0);
                                discount.DiscountAmount = reader.GetDecimal(1);
                                // Both cashier values are read as ints and stored as text.
                                discount.DiscountCashierNumber = reader.GetInt32(2).ToString();
                                discount.DiscountCode = reader.GetString(3);
                                discount.DiscountCashierId = reader.GetInt32(4).ToString();

                                discountItems.Add(discount);
                            }

                            return discountItems;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // if it has to be opened, make sure it is closed
                    if (isOpen == false)
                        Close();
                }
            }
        }

        /// <summary>
        /// Retrieve the text for the pos receipt
        /// </summary>
        /// <param name="transactionID"></param>
        /// <returns></returns>
        public string GetReceiptText(long transactionID)
        {
            // return of receipt text
            string message = "";

            // check the raw transaction for the receipt text
            List<POS_Transaction_Raw> rawTrans = null;

            // Any exception from the raw lookup is swallowed and leaves rawTrans null, so both
            // errors and missing raw data lead to the rebuilt receipt.
            try
            {
                rawTrans = GetTransactionRawData(transactionID);
            }
            catch
            { }

            // if the raw transaction does not exist, then build the
            // receipt from the transaction data
            if (rawTrans == null)
            {
                try
                {
                    POS_TransactionSearch transaction = new POS_TransactionSearch();
                    transaction.TransactionID = transactionID;

                    // Only TransactionID is set, so GetTransactions filters on v.TransactionID
                    // plus whatever other filters GenerateAndClause finds set on a new search
                    // object.
                    List<POS_Transaction> posTrans = GetTransactions(transaction);

                    SettingsTableAdapter adapter = new SettingsTableAdapter();

                    // Site name, transit and address come from the first SiteInfo entry. An empty
                    // list makes the indexing throw, which the catch below logs.
                    List<SiteInfo> siteInfoList = adapter.SelectSiteInfo();

                    POS_Transaction trans = new POS_Transaction();

                    // The header and totals use the first returned row. If GetTransactions
                    // returned null, this foreach throws and the catch leaves message empty.
                    foreach (POS_Transaction row in posTrans)
                    {
                        trans = row;
                        break;
                    }

                    string rn = "\r\n";
                    // The divider is built once and reused between sections, and its length also
                    // drives the item padding below.
                    string line = String.Format("----------------------------------------------------" + rn);

                    message = String.Format("THANK YOU" + rn);
                    message += String.Format("FOR SHOPPING" + rn);
                    message += String.Format("{0} {1}", siteInfoList[0].SiteName, siteInfoList[0].Transit + rn);
                    message += String.Format("{0}", siteInfoList[0].SiteAddress + rn);
                    message += line;

                    message += String.Format("{0} {1}            Store: {2:4}", trans.CashierID, trans.CashierFirstName, siteInfoList[0].Transit + rn);
                    message += String.Format("Register # {0}.    Receipt#: {1}", trans.TerminalID, trans.ReceiptNumber + rn);
                    message += String.Format("           CUSTOMER COPY" + rn);

                    // The "R" format is the RFC 1123 pattern ending in "GMT". Removing the last
                    // three characters drops "GMT" and leaves the trailing space.
                    string bb = String.Format("{0:R}", trans.TransactionDate);
                    message += bb.Substring(0, bb.Length - 3) + rn;
                    message += line;

                    foreach (POS_Transaction row in posTrans)
                    {
                        string a = row.ItemDescription;
                        // Pads the description so the price sits toward the right edge. b is the
                        // divider's length minus the description's length, and app ends up with b
                        // - 5 spaces, or one space when b is 6 or less. For b = 30 the loop adds
                        // 24 spaces to the first one, giving 25.
                        int b = line.Length - a.Length;
                        string app = " ";
                        for (int i = 1; i < (b - 5); i++)
                            app += " ";

                        // Rows whose tender description contains "Change" are left out of the item
                        // list. Every other row prints the description, the padded price with a TX
                        // suffix, and the UPC on its own line.
                        if (!row.TenderTypeDescription.Contains("Change"))
                        {
                            message += String.Format("{0}", row.ItemDescription) + app;
                            message += String.Format("${0}TX", row.ItemExtendedPrice.ToString("0.00")) + rn;
                            message += String.Format("{0}", row.ItemUPCNumber + rn);
                        }
                    }

                    message += line;

                    // The totals section prints the first row's subtotal, item tax total and
                    // transaction total, each with two decimals.
                    message += String.Format("Subtotal               ${0}", trans.TransactionSubtotal.ToString("0.00") + rn);
                    message += String.Format("Tax Total              ${0}", trans.ItemTaxTotal.ToString("0.00") + rn);
                    message += String.Format("Total                  ${0}", trans.TransactionTotal.ToString("0.00") + rn);
                    // The payment line shows the tender description unless it is exactly "", in
                    // which case it shows the sales type description.
                    message += String.Format("{0}                   ${1}", trans.TenderTypeDescription != "" ? trans.TenderTypeDescription : trans.SalesTypeDescription, trans.TenderTenderedAmount.ToString("0.00") + rn);
                    message += line;
                    message += String.Format("TOTAL AMOUNT = ${0}", trans.TransactionTotal.ToString("0.00") + rn);

                    // For any tender description without "Cash", the receipt adds the tender name,
                    // the account number and fixed AUTHORIZATION and REF lines.
                    if (!trans.TenderTypeDescription.Contains("Cash"))
                    {
                        message += String.Format("{0}", (trans.TenderTypeDescription + rn));
                        message += String.Format("ACCOUNT#: {0}", (trans.TenderAccountNumber + rn));
                        message += String.Format("AUTHORIZATION # XXXXXX" + rn);
                        message += String.Format("REF # XXXXXX" + rn);
                    }

                    // The date is printed as MM/dd/yyyy and the time with the 12-hour "hh" field.
                    message += String.Format("DATE: {0} TIME: {1}", trans.TransactionDate.Date.ToString("MM/dd/yyyy"), (trans.TransactionDate.ToString("hh:mm:ss")) + rn);
                    message += line;
                    message += String.Format("           PLEASE COME AGAIN" + rn);
                    message += String.Format("We Value Your Feedback" + rn);
                    message += String.Format("Tell Us How We Did Today" + rn);
                    message += String.Format("======================================");
                }
                catch (Exception ex)
                {
                    // On any failure the partly built message is kept and returned as it stands.
                    log.Debug("Error getting receipt when raw transaction does not exist:", ex);
                    LogSingleFile.Log("Error getting receipt when raw transaction does not exist: " + ex.Message);
                }
            }
            else
            {
                // else just return the text from the raw transaction
                foreach (POS_Transaction_Raw tr in rawTrans)
                {
                    // Raw pieces are joined in transactionrawid order with no separator added, so
                    // any line breaks must already be in TransData.
                    message += tr.TransactionData;
                }
            }

            return message;
        }
        #endregion

        #region ConfigParmsSearch

        /// <summary>
        /// Get existing config parms
        /// </summary>
        /// <returns></returns>
        public List<POS_ConfigParms> GetConfigParms(List<POS_ConfigParms> configParmsList)
        {
            // Results from every search entry are appended to one list, so overlapping filters can
            // add the same row more than once. A null or empty input list returns an empty list.
            List<POS_ConfigParms> configParmList = new List<POS_ConfigParms>();

            string commandText = string.Empty;

            if (configParmsList != null)
            {
                foreach (POS_ConfigParms curParms in configParmsList)
                {
                    // The query is rebuilt for each entry. A null ParentKey or SubKey drops that
                    // filter, so an entry with both null returns every ConfigParms row.
                    commandText = string.Format("Select * From ConfigParms WHERE 0 = 0");

                    if (curParms.ParentKey != null)
                        commandText = commandText + " AND ParentKey = '" + EscapeSqlText(curParms.ParentKey) + "'";

                    if (curParms.SubKey != null)
                        commandText = commandText + " AND SubKey = '" + EscapeSqlText(curParms.SubKey) + "'";

                    using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
                    {
                        // ensure the connection is open
                        bool isOpen = EnsureOpen();

                        try
                        {
                            using (SqlDataReader reader = cmd.ExecuteReader())
                            {
                                try
                                {
                                    int iTemp = 0;

                                    while (reader.Read() == true)
                                    {
                                        POS_ConfigParms configParms = new POS_ConfigParms();

                                        // ID and Visible are parsed from text and keep their
                                        // initial values when unreadable; the string columns
                                        // become "" when NULL.
                                        if (int.TryParse(reader["ID"].ToString(), out iTemp) == true)
                                            configParms.ID = iTemp;

                                        configParms.ParentKey = reader["ParentKey"].ToString();
                                        configParms.SubKey = reader["SubKey"].ToString();
                                        configParms.Value = reader["Value"].ToString();

                                        bool bTemp = false;

                                        if (bool.TryParse(reader["Visible"].ToString(), out bTemp) == true)
                                            configParms.Visible = bTemp;

                                        configParmList.Add(configParms);
                                    }
                                }
                                finally
                                {
                                    reader.Close();
                                }
                            }
                        }
                        finally
                        {
                            // if it has to be opened, make sure it is closed
                            if (isOpen == false)
                                Close();
                        }
                    }
                }
            }

            return configParmList;
        }

        /// <summary>
        /// Delete any configparms that match the parent and sub key
        /// </summary>
        /// <param name="parentKey"></param>
        /// <param name="subKey"></param>
        public void DeleteConfigParms(string parentKey, string subKey)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("spDeleteConfigParams", m_connection);

                cmd.CommandType = CommandType.StoredProcedure;

                // Both keys are trimmed before being sent as parameters. A null key makes Trim
                // throw; the catch logs it, so nothing is deleted and nothing reaches the caller.
                cmd.Parameters.AddWithValue("parentKey", parentKey.Trim());
                cmd.Parameters.AddWithValue("subKey", subKey.Trim());

                this.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                log.Error("Error deleting config parameter", ex);
                LogSingleFile.Log("Error deleting config parameter: " + ex.Message);
            }
        }

        /// <summary>
        /// Add a new or update existing parameter values
        /// </summary>
        /// <param name="configParmsList"></param>
        /// <returns></returns>
        public int AddUpdateConfigParms(List<POS_ConfigParms> configParmsList)
        {
            string engineName = "spAddUpdateConfigParms";

            int iRowCount = 0;

            try
            {
                // Each item is sent in its own procedure call and the returned counts are summed.
                // If one item fails, the remaining items are skipped but the total so far is still
                // returned; a null list throws inside the try and 0 is returned.
                foreach (POS_ConfigParms item in configParmsList)
                {
                    SqlCommand cmd = new SqlCommand(engineName, m_connection);
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.Add(POSConfigParameter.ParentKey()).Value = item.ParentKey.Trim();
                    cmd.Parameters.Add(POSConfigParameter.SubKey()).Value = item.SubKey.Trim();
                    cmd.Parameters.Add(POSConfigParameter.Value()).Value = item.Value;
                    // Visible is sent as 1 or 0.
                    cmd.Parameters.Add(POSConfigParameter.Visible()).Value = item.Visible == true ? 1 : 0;

                    iRowCount += this.ExecuteNonQuery(cmd);
                }
            }
            catch (Exception ex)
            {
                log.Error("Error executing " + engineName +":", ex);    
                LogSingleFile.Log("Error executing" + engineName + ": " + ex.Message);
            }

            return iRowCount;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Doubles single quotes so a value can be placed inside a quoted SQL literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlText(string value)
        {
            // Doubles each single quote so the text can sit inside a quoted literal: it's becomes
            // it''s. Null stays null, and concatenating null into the SQL gives an empty literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Generates AND clause based off options a user selected in the POS Transaction Search form
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private string GenerateAndClause(POS_TransactionSearch transaction)
        {
            // Every condition starts with " AND ", so the result is empty when nothing is set and
            // attaches to a statement that already has a WHERE.
            string clause = "";

            if (transaction.StartDate > DateTime.MinValue)
                clause += " AND TransactionDate >= '" + transaction.StartDate + "'";

            if (transaction.EndDate > DateTime.MinValue)
                clause += " AND TransactionDate <= '" + transaction.EndDate + "'";

            // A positive single ID takes precedence over the list. A list builds an IN clause, and
            // the trailing ", " is removed before closing, so [3, 7] becomes " AND TerminalID in
            // (3, 7)".
            if (transaction.TerminalID > 0)
                clause += " AND TerminalID = " + transaction.TerminalID;
            else if (transaction.TerminalID_List != null)
            {
                clause += " AND TerminalID in (";

                foreach (int terminalID in transaction.TerminalID_List)
                {
                    clause = clause + terminalID + ", ";
                }

                clause = clause.Remove(clause.Length - 2) + ")";
            }

            // The single cashier value is compared with TransactionCashierNumber, while the list
            // is compared with TransactionCashierID.
            if (transaction.CashierID > 0)
                clause += " AND TransactionCashierNumber = " + transaction.CashierID;
            else if (transaction.CashierID_List != null)
            {
                clause += " AND TransactionCashierID in (";

                foreach (int cashierID in transaction.CashierID_List)
                {
                    clause = clause + cashierID + ", ";
                }

                clause = clause.Remove(clause.Length - 2) + ")";
            }

            if (transaction.FuelDispenserID > 0)
                clause += " AND FuelDispenserTerminalID = " + transaction.FuelDispenserID;

            if (!string.IsNullOrEmpty(transaction.TransactionTypeCode))
                clause += " AND TransactionTypeCode = '" + EscapeSqlText(transaction.TransactionTypeCode) + "'";
            else if (transaction.TransactionTypeID_List != null)
            {
                clause += " AND TransactionTypeID in (";

                foreach (int transID in transaction.TransactionTypeID_List)
                {
                    clause = clause + transID + ", ";
                }

                clause = clause.Remove(clause.Length - 2) + ")";
            }

            // The sales type list is skipped in pattern mode, because PatternSearch has already
            // required every listed sales type; an IN list here would accept any one of them.
            if (!string.IsNullOrEmpty(transaction.SalesTypeCode))
                clause += " AND SalesTypeCode = '" + EscapeSqlText(transaction.SalesTypeCode) + "'";
            else if (transaction.SalesTypeID_List != null && !transaction.IsPatternSearch)
            {
                clause += " AND SalesTypeID in (";

                foreach (int salesID in transaction.SalesTypeID_List)
                {
                    clause = clause + salesID + ", ";
                }

                clause = clause.Remove(clause.Length - 2) + ")";
            }
          

            // Outside advanced search, a comparison is added only for a positive amount. In
            // advanced search it is added whenever the ID is zero or more, even for an amount of
            // 0, so ExactMatch with subtotal 0 gives " AND TransactionSubtotal = 0". A negative ID
            // turns the filter off.
            if ((!transaction.IsAdvancedSearch && transaction.TransactionSubtotal > 0) || (transaction.IsAdvancedSearch && transaction.TransactionSubtotalID >= 0))
            {
                switch (transaction.TransactionSubtotalID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND TransactionSubtotal <= " + transaction.TransactionSubtotal;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND TransactionSubtotal = " + transaction.TransactionSubtotal;
                        break;
                    default:
                        clause += " AND TransactionSubtotal >= " + transaction.TransactionSubtotal;
                        break;
                }
            }
           
            // MinValue is excluded explicitly as well as by the 1901 check, and the comparison
            // mapping matches GetTransactionCount.
            if (transaction.ItemBirthdate.CompareTo(DateTime.Parse("01/01/1901")) > 0 && transaction.ItemBirthdate != DateTime.MinValue)
            {
                switch (transaction.ItemBirthdateID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND Birthdate >= '" + transaction.ItemBirthdate + "'";
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND Birthdate = '" + transaction.ItemBirthdate + "'";
                        break;
                    default:
                        clause += " AND Birthdate <= '" + transaction.ItemBirthdate + "'";
                        break;
                }
            }

            if (!string.IsNullOrEmpty(transaction.TenderTypeCode))
                clause += " AND TenderTypeCode = '" + EscapeSqlText(transaction.TenderTypeCode) + "'";
            else if (transaction.TenderTypeID_List != null)
            {
                clause += " AND TenderTypeID in (";

                foreach (int tenderID in transaction.TenderTypeID_List)
                {
                    clause = clause + tenderID + ", ";
                }

                clause = clause.Remove(clause.Length - 2) + ")";
            }

            if ((!transaction.IsAdvancedSearch && transaction.TenderTenderedAmount > 0) || (transaction.IsAdvancedSearch && transaction.TenderTenderedAmountID >= 0))
            {
                switch (transaction.TenderTenderedAmountID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND TenderedAmount <= " + transaction.TenderTenderedAmount;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND TenderedAmount = " + transaction.TenderTenderedAmount;
                        break;
                    default:
                        clause += " AND TenderedAmount >= " + transaction.TenderTenderedAmount;
                        break;
                }
            }

            if ((!transaction.IsAdvancedSearch && transaction.TenderChange > 0) || (transaction.IsAdvancedSearch && transaction.TenderChangeID >= 0))
            {
                switch (transaction.TenderChangeID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND Change <= " + transaction.TenderChange;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND Change = " + transaction.TenderChange;
                        break;
                    default:
                        clause += " AND Change >= " + transaction.TenderChange;
                        break;
                }
            }

            // Empty strings are skipped here, unlike the non-null checks in GetTransactionCount.
            if (!string.IsNullOrEmpty(transaction.TransactionTaxCode))
                clause += " AND TransactionTaxCode = '" + EscapeSqlText(transaction.TransactionTaxCode) + "'";

            if (transaction.TenderTaxRate > 0)
            {
                clause += " AND TenderTaxRate = " + transaction.TenderTaxRate;
            }

            if ((!transaction.IsAdvancedSearch && transaction.TenderTaxTotal > 0) || (transaction.IsAdvancedSearch && transaction.TenderTaxTotalID >= 0))
            {
                switch (transaction.TenderTaxTotalID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND TenderTaxTotal <= " + transaction.TenderTaxTotal;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND TenderTaxTotal = " + transaction.TenderTaxTotal;
                        break;
                    default:
                        clause += " AND TenderTaxTotal >= " + transaction.TenderTaxTotal;
                        break;
                }
            }

            // Unlike GetTransactionCount, a single UPC character is enough to add the prefix
            // match.
            if (!string.IsNullOrEmpty(transaction.ItemUPCNumber))
            {
                clause = string.Format("{0} AND UPCItemNumber LIKE '{1}%'", clause, EscapeSqlText(transaction.ItemUPCNumber));
            }

            // A department code string takes precedence; otherwise a nonzero department ID filters
            // by ID instead.
            if (!string.IsNullOrEmpty(transaction.MajorDepartmentCode))
                clause += " AND MajorDepartmentCode = '" + EscapeSqlText(transaction.MajorDepartmentCode) + "'";
            else if(transaction.MajorDepartmentCodeID != 0)
                clause += " AND MajorDepartmentID = " + transaction.MajorDepartmentCodeID;

            if (!string.IsNullOrEmpty(transaction.MinorDepartmentCode))
                clause += " AND MinorDepartmentCode = '" + EscapeSqlText(transaction.MinorDepartmentCode) + "'";
            else if (transaction.MinorDepartmentCodeID != 0)
                clause += " AND MinorDepartmentID = " + transaction.MinorDepartmentCodeID;

            // Uses the same minimum-quantity rule as GetTransactionCount.
            if (transaction.ItemQuantity > 0)
            {
                clause += " AND Quantity >= " + transaction.ItemQuantity;
            }

            if ((!transaction.IsAdvancedSearch && transaction.ItemPrice > 0) || (transaction.IsAdvancedSearch && transaction.ItemPriceID >= 0))
            {
                switch (transaction.ItemPriceID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND Price <= " + transaction.ItemPrice;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND Price = " + transaction.ItemPrice;
                        break;
                    default:
                        clause += " AND Price >= " + transaction.ItemPrice;
                        break;
                }
            }

            if (!string.IsNullOrEmpty(transaction.CustomerCardNumber))
                clause += " AND TenderCustomerCardNumber = '" + EscapeSqlText(transaction.CustomerCardNumber) + "'";

            // A non-null awards string is matched exactly as text. Only when it is null is the
            // numeric CustomerRewardsTotal compared, using LessThan, ExactMatch or the default >=.
            if (transaction.CustomerAwardsTotal != null)
                clause += " AND TenderCustomerAwardsTotal = '" + EscapeSqlText(transaction.CustomerAwardsTotal) + "'";
            else if(transaction.CustomerRewardsTotal > 0)
            {
                switch(transaction.CustomerRewardsTotalID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND TenderCustomerAwardsTotal <= " + transaction.CustomerRewardsTotal;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND TenderCustomerAwardsTotal = " + transaction.CustomerRewardsTotal;
                        break;
                    default:
                        clause += " AND TenderCustomerAwardsTotal >= " + transaction.CustomerRewardsTotal;
                        break;
                }
            }

            if (!string.IsNullOrEmpty(transaction.CustomerFirstName))
                clause += " AND TenderCustomerFirstName = '" + EscapeSqlText(transaction.CustomerFirstName) + "'";

            if (!string.IsNullOrEmpty(transaction.CustomerLastName))
                clause += " AND TenderCustomerLastName = '" + EscapeSqlText(transaction.CustomerLastName) + "'";

            if (!string.IsNullOrEmpty(transaction.CustomerPhoneNumber))
                clause += " AND TenderCustomerPhoneNumber = '" + EscapeSqlText(transaction.CustomerPhoneNumber) + "'";

            // Discount amount has no advanced-search variant and applies only when positive.
            if (transaction.DiscountAmount > 0)
            {
                switch (transaction.DiscountAmountID)
                {
                    case (int)ItemParameters.Parameters.LessThan:
                        clause += " AND Disc_amt <= " + transaction.DiscountAmount;
                        break;
                    case (int)ItemParameters.Parameters.ExactMatch:
                        clause += " AND Disc_amt = " + transaction.DiscountAmount;
                        break;
                    default:
                        clause += " AND Disc_amt >= " + transaction.DiscountAmount;
                        break;
                }
            }

            if (!string.IsNullOrEmpty(transaction.DiscountCashierId))
                clause += " AND Override_CashierID = '" + EscapeSqlText(transaction.DiscountCashierId) + "'";

            if (!string.IsNullOrEmpty(transaction.DiscountCode))
                clause += " AND Disccode = '" + EscapeSqlText(transaction.DiscountCode) + "'";

            if (!string.IsNullOrEmpty(transaction.DiscountType))
                clause += " AND Discount_Type = '" + EscapeSqlText(transaction.DiscountType) + "'";

            // The item description is a contains match: "milk" adds ItemDescription like '%milk%'.
            if (!string.IsNullOrEmpty(transaction.ItemDescriptionText))
                clause += " AND ItemDescription like '%" + EscapeSqlText(transaction.ItemDescriptionText) + "%'";

            return clause;
        }

        /// <summary>
        /// Performs a search on pattern variables - (subtotal, salestype, and free form text)
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private List<long> PatternSearch(POS_TransactionSearch transaction)
        {
            // Collects the TransactionMain IDs used by the pattern branch of GetTransactions and
            // GetPOSHeader.
            List<long> transactions = new List<long>();

            string commandText = "Select TransactionID from TransactionMain where 0=0";
            
            // Each listed sales type adds its own subquery joined by AND, so a transaction must
            // contain at least one item of every listed type. For [2, 5], only transactions with
            // an item of type 2 and an item of type 5 are kept.
            if (transaction.SalesTypeID_List != null)
            {
                foreach (int salesID in transaction.SalesTypeID_List)
                {
                    commandText = commandText + " AND TransactionID in (Select TransactionID from TransactionItem where SalesTypeID = " + salesID + ")";
                }
            }

            if (transaction.ItemDescriptionText_List != null)
            {
                foreach (string freeText in transaction.ItemDescriptionText_List)
                {
                    // Each phrase must occur in at least one raw row of the transaction, matched
                    // as a substring with LIKE.
                    commandText = commandText + " AND TransactionID in (Select TransactionID from TransactionRaw where TransData like '%" + EscapeSqlText(freeText) + "%')";
                }
            }

            // Date limits are applied against TransactionMain here, in addition to the same limits
            // GenerateAndClause later adds against the view.
            if (transaction.StartDate > DateTime.MinValue)
                commandText += " AND TransactionDate >= '" + transaction.StartDate + "'";

            if (transaction.EndDate > DateTime.MinValue)
                commandText += " AND TransactionDate <= '" + transaction.EndDate + "'";            

            using (SqlCommand cmd = new SqlCommand(commandText, m_connection))
            {
                // ensure the connection is open
                this.EnsureOpen();
                // A query failure is logged and the IDs read so far are returned. An empty result
                // makes the caller's IN list "in (NULL)", which matches nothing.
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The direct cast expects TransactionID to be a bigint column.
                            transactions.Add((long)reader[0]);
                        }
                    }
                }
                catch (Exception exc)
                {
                    log.Error(exc);
                    LogSingleFile.Log("Error in pattern search - " + exc.Message);
                }
            }

            return transactions;
        }
        #endregion



        #region Logging

        //Get a reference to the log object for this class.
        private static readonly ILog log = Log.GetLogger(typeof(POSTableAdapter));

        #endregion
    }
}
