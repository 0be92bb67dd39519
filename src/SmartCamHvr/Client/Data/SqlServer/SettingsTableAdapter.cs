/*
 * Reads and writes the recorder's configuration and log tables on SQL Server through the base
 * adapter's m_connection. It covers central and system logs, archive delete dates on FileData,
 * site details, email and central options kept as rows in the Options table, triggers, PTZ types,
 * camera models and serial port settings. Each query that runs a reader on m_connection follows
 * one shape: call EnsureOpen, run the command, copy each mapped row into the result list, and in
 * finally call Close only when EnsureOpen returned false. Options are written with an IF EXISTS
 * UPDATE ELSE INSERT batch and read back through GetBoolOption and GetStringOption, with booleans
 * stored as "1" or "0". SaveEmailSettings and SaveTriggerSettings run their statements in one
 * transaction begun on m_connection, while SaveSiteInfo issues its statements one by one and also
 * reaches the CICommDB database on a separate connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Data;
using BelriMex.SmartCamHvr.Client.Data;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Represents a SQL Server table adapter for the settings data.
    /// </summary>
    internal sealed class SettingsTableAdapter
        : SqlTableAdapter
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the SettingsTableAdapter class.
        /// Use this constructor when you do not already have a connection open
        /// and you want to create one.
        /// </summary>
        public SettingsTableAdapter()
        {
        }

        /// <summary>
        /// Creates a new instance of the SettingsTableAdapter class.
        /// Use this constructor when you already have a connection open
        /// that you want to use.
        /// </summary>
        /// <param name="connection">An open connection to use.</param>
        public SettingsTableAdapter(SqlConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Creates a new instance of the SettingsTableAdapter class.
        /// Use this constructor when you want to perform several
        /// operations on a connection within a single transaction.
        /// </summary>
        /// <param name="connection">An open connection to use.</param>
        /// <param name="transaction">An open transaction to use.</param>
        public SettingsTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }
        #endregion Constructors

        /// <summary>
        /// Creates a new Parameter
        /// </summary>
        private SqlParameter getSqlParameter(string name, SqlDbType dataType, int size, Object value)
        {
            // Builds a parameter in one expression so callers can pass name, SQL type, size and
            // value inline. Passing DBNull.Value as the value sends SQL NULL, which the log
            // queries rely on to switch off a date or category filter and the archive updates rely
            // on to clear a delete date.
            SqlParameter sqlParameter = new SqlParameter(name, dataType, size);

            sqlParameter.Value = value;

            return sqlParameter;
        }

        /// <summary>
        /// Adds one parameter per file id in the comma separated list
        /// and returns the parameter names for an IN clause.
        /// </summary>
        private string AddFileIDParameters(SqlCommand command, string FileIDs)
        {
            // Builds one Int parameter per entry so the IN list is never made from caller text.
            // Entries that do not parse as Int32 after trimming are skipped, and numbering follows
            // only the accepted entries. For example, '12, x, 15, ' gives @FileID0 = 12 and
            // @FileID1 = 15, and the empty piece after the last comma is dropped the same way.
            List<string> parameterNames = new List<string>();

            if (FileIDs != null)
            {
                foreach (string part in FileIDs.Split(new char[] { ',' }))
                {
                    int fileID;
                    if (Int32.TryParse(part.Trim(), out fileID))
                    {
                        string parameterName = "@FileID" + parameterNames.Count.ToString();
                        command.Parameters.Add(getSqlParameter(parameterName, SqlDbType.Int, 8, fileID));
                        parameterNames.Add(parameterName);
                    }
                }
            }

            // With null input or no valid id the literal NULL is returned, so the caller's
            // IN(NULL) is still valid SQL and matches no row, because FileID = NULL never
            // evaluates true.
            if (parameterNames.Count == 0)
            {
                return "NULL";
            }

            // Returns text such as '@FileID0,@FileID1' for splicing into the command text. The
            // parameters themselves were already added to the command passed in, so the caller
            // must run that same command.
            return string.Join(",", parameterNames.ToArray());
        }

        #region CentralLog

        /// <summary>
        /// Selects the Central Log records of the requested types.
        /// </summary>
        /// <returns>The recordset of Central Log records.</returns>
        public List<CentralLogHVR> SelectCentralLog(bool IncludeInformational, bool IncludeWarning, bool IncludeCritical, int? Category)
        {
            // if includeInformational, IncludeWarning, and IncludeCritical are all false then just return
            if (!IncludeInformational && !IncludeWarning && !IncludeCritical)
            {
                // Without this early return, no parameter would be added and the else branch below
                // would emit '[Type] in () ', which SQL Server rejects.
                return new List<CentralLogHVR>();
            }

            //parameterize bit values that are true
            List<SqlParameter> SqlParameterList = new List<SqlParameter>();

            // The text and the parameter list are built together. The WHERE clause names exactly
            // the parameters held in SqlParameterList, and the loop after EnsureOpen attaches
            // those same objects to the command.
            string cmdText = "";
            cmdText = "SELECT ID, EventDateTime, Type, Category, Description, Source \n";
            cmdText += "FROM CentralLog \n";
            cmdText += "WHERE ";

            // Each true flag adds one Int parameter holding its type value (1 informational, 2
            // warning, 3 critical), so the number of true flags decides the shape of the condition
            // built next.
            if (IncludeInformational)
            {
                SqlParameter parameter = new SqlParameter("@infoType", SqlDbType.Int);
                parameter.Value = 1;
                SqlParameterList.Add(parameter);
            }
            if (IncludeWarning)
            {
                SqlParameter parameter = new SqlParameter("@warningType", SqlDbType.Int);
                parameter.Value = 2; 
                SqlParameterList.Add(parameter);
            }
            if (IncludeCritical)
            {
                SqlParameter parameter = new SqlParameter("@criticalType", SqlDbType.Int);
                parameter.Value = 3;
                SqlParameterList.Add(parameter);
            }

            // This count must be taken before the category parameter is appended, while the list
            // holds only type parameters. One type gives '[Type] = @warningType'. Two types give
            // '[Type] in (@infoType, @criticalType) ', joined by ', ' with no comma after the last
            // name.
            if (SqlParameterList.Count == 1)
            {
                cmdText = cmdText + "[Type] = " + SqlParameterList[0].ParameterName;
            }
            else
            {
                cmdText += "[Type] in (";
                for (int i = 0; i < SqlParameterList.Count; i++)
                {
                    cmdText += SqlParameterList[i].ParameterName;
                    if (i != SqlParameterList.Count - 1)
                    {
                        cmdText += ", ";
                    }
                }
                cmdText += ") ";
            }

            // Category is optional. When it is null, no clause or parameter is added and rows of
            // every category come back. When it is set, its parameter joins the same list, so the
            // loop below attaches it together with the type parameters.
            if (Category != null)
            {
                cmdText += "\n AND [Category] = @category ";
                SqlParameter parameter = new SqlParameter("@category", SqlDbType.Int);
                parameter.Value = Category;
                SqlParameterList.Add(parameter);
            }

            cmdText += "\n ";
            cmdText += "ORDER BY ID DESC";

            // The command text is complete before the command is built. Parameters are attached
            // inside the try after EnsureOpen, so a failure while attaching them still reaches the
            // finally that may close the connection.
            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                // The finally below calls Close only when EnsureOpen returned false. Every reader
                // method in this class uses the same pairing, so the connection's state on exit
                // follows what EnsureOpen reported on entry.
                bool previouslyOpened = EnsureOpen();

                try
                {
                    foreach (SqlParameter param in SqlParameterList)
                    {
                        command.Parameters.Add(param);
                    }
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<CentralLogHVR> centralLog = new List<CentralLogHVR>();
                            CentralLogHVR tempCentralLog;

                            while (reader.Read())
                            {
                                // Each row fills a scratch object that is then passed to the copy
                                // constructor, and the copy is what enters the list. Type and
                                // Category are read with GetInt16, which does not convert, so
                                // those columns must be smallint or the read throws
                                // InvalidCastException.
                                tempCentralLog = new CentralLogHVR();
                                tempCentralLog.ID = reader.GetInt32(0);
                                tempCentralLog.EventDateTime = reader.GetDateTime(1);
                                tempCentralLog.Type = reader.GetInt16(2);
                                tempCentralLog.Category = reader.GetInt16(3);
                                tempCentralLog.Description = reader.GetString(4);
                                tempCentralLog.Source = reader.GetString(5);

                                centralLog.Add(new CentralLogHVR(tempCentralLog));
                            }
                            return centralLog;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }            
        }
        #endregion CentralLog

        #region SystemLogs
        /// <summary>
        /// Select from System Logs
        /// </summary>
        public List<SystemLog> SelectSystemLogs(DateTime dtStart,bool bUsedtStart, DateTime dtEnd,bool bUsedtEnd, short iCategory)
        {
            // Null date parameters fall back through COALESCE to wide literal bounds, so an unused
            // start or end imposes no limit. Adding 1 to the end moves the bound to the next
            // midnight, making the end day inclusive: an end on the 5th keeps rows before 00:00 on
            // the 6th. '@Category IS NULL OR' lets a NULL category match every row.
            string cmdText = "SELECT ID, EventDateTime, Type, Category, Description, Source \n"
                           + "FROM SystemLog \n"
                           + "WHERE " + " ([EventDateTime] >= COALESCE(@StartDate, '01/01/2000') AND \n"
                           + "       [EventDateTime] < COALESCE(@EndDate, '12/30/9999')+1) \n"
                           + "AND (@Category IS NULL OR [Category] = @Category) \n"
                           + "ORDER BY ID DESC";

            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    // The Date property strips the time of day, so a start of 14:30 still includes
                    // that whole day. When a use flag is false, DBNull.Value is sent and COALESCE
                    // supplies the bound instead.
                    command.Parameters.Add(getSqlParameter("@StartDate", SqlDbType.DateTime,8, (bUsedtStart == true)?(Object)dtStart.Date:DBNull.Value));
                    command.Parameters.Add(getSqlParameter("@EndDate", SqlDbType.DateTime,8, (bUsedtEnd == true) ? (Object)dtEnd.Date : DBNull.Value));
                    // iCategory is shifted down by one before filtering. A value of 0 or less
                    // sends NULL, which means no filter; 1 selects Category 0 and 3 selects
                    // Category 2. The subtraction yields an int, which is sent as SmallInt.
                    command.Parameters.Add(getSqlParameter("@Category", SqlDbType.SmallInt, 2, iCategory>0?(Object)(iCategory - 1):DBNull.Value));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<SystemLog> systemLog = new List<SystemLog>();
                            SystemLog tempSystemLog;

                            while (reader.Read())
                            {
                                tempSystemLog = new SystemLog();
                                tempSystemLog.ID = reader.GetInt32(0);
                                tempSystemLog.EventDateTime = reader.GetDateTime(1);
                                tempSystemLog.Type = reader.GetInt16(2);
                                tempSystemLog.Category = reader.GetInt16(3);
                                tempSystemLog.Description = reader.GetString(4);
                                tempSystemLog.Source = reader.GetString(5);

                                systemLog.Add(new SystemLog(tempSystemLog));
                            }
                            return systemLog;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Select from System Logs
        /// </summary>
        public List<SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, short iCategory,bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            // Uses the same date and category filtering as the overload above, plus a type filter
            // written as integer literals rather than parameters, since its values can only come
            // from the three flags.
            string cmdText = "SELECT ID, EventDateTime, Type, Category, Description, Source \n"
                           + "FROM SystemLog \n"
                           + "WHERE " + " ([EventDateTime] >= COALESCE(@StartDate, '01/01/2000') AND \n"
                           + "       [EventDateTime] < COALESCE(@EndDate, '12/30/9999')+1) \n"
                           + "AND (@Category IS NULL OR [Category] = @Category) \n";

            // With all three flags true the type clause is left out entirely, so rows of any Type
            // come back, including values other than 1, 2 and 3.
            if(!(IncludeCritical && IncludeInformational && IncludeWarning)) // only filter if not all of them are checked
            {
                // Informational and warning append a trailing comma and critical does not, and
                // TrimEnd then removes any comma left dangling. Informational plus warning builds
                // 'in(1,2,', which becomes ' AND [Type] in(1,2) '; critical alone gives 'in(3)'.
                string includedTypes = " AND [Type] in(";
                bool noTypesSelected = true ;
                if(IncludeInformational)
                {
                    includedTypes += "1,";
                    noTypesSelected = false;
                }
                if (IncludeWarning)
                {
                    includedTypes += "2,";
                    noTypesSelected = false;
                }
                if (IncludeCritical)
                {
                    includedTypes += "3";
                    noTypesSelected = false;
                }
                includedTypes = includedTypes.TrimEnd(new char[] { ',' }) + ") \n ";

                // if they are not any of them selected then always return an empty list
                if (noTypesSelected)
                {
                    // With no flag set the list would be 'in()', which is not valid SQL, so it is
                    // replaced with a condition that matches only rows whose Type is NULL.
                    includedTypes = " AND [Type] IS NULL \n ";
                }


                cmdText += includedTypes;
            }

            cmdText += "ORDER BY ID DESC";

            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    command.Parameters.Add(getSqlParameter("@StartDate", SqlDbType.DateTime, 8, (bUsedtStart == true) ? (Object)dtStart.Date : DBNull.Value));
                    command.Parameters.Add(getSqlParameter("@EndDate", SqlDbType.DateTime, 8, (bUsedtEnd == true) ? (Object)dtEnd.Date : DBNull.Value));
                    command.Parameters.Add(getSqlParameter("@Category", SqlDbType.SmallInt, 2, iCategory > 0 ? (Object)(iCategory - 1) : DBNull.Value));

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<SystemLog> systemLog = new List<SystemLog>();
                            SystemLog tempSystemLog;

                            while (reader.Read())
                            {
                                tempSystemLog = new SystemLog();
                                tempSystemLog.ID = reader.GetInt32(0);
                                tempSystemLog.EventDateTime = reader.GetDateTime(1);
                                tempSystemLog.Type = reader.GetInt16(2);
                                tempSystemLog.Category = reader.GetInt16(3);
                                tempSystemLog.Description = reader.GetString(4);
                                tempSystemLog.Source = reader.GetString(5);

                                systemLog.Add(new SystemLog(tempSystemLog));
                            }
                            return systemLog;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Delete All System Logs
        /// </summary>
        public int DeleteSystemLogs()
        {
            // Removes every SystemLog row. The command goes to the base ExecuteNonQuery, whose int
            // result is returned unchanged.
            SqlCommand command = new SqlCommand("Delete \n"
                                                + " From SystemLog", m_connection);
           
            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// Delete All System Logs from the specified date span
        /// </summary>
        public int DeleteSystemLogs(DateTime dtStart, DateTime dtEnd)
        {
            // Unlike the select overloads, both dates are sent with their time of day, and '+1'
            // adds one day to the full value. An end of 18:00 therefore deletes rows up to 18:00
            // on the following day. The start bound is inclusive and the end bound exclusive.
            SqlCommand command = new SqlCommand("Delete \n"
                                               + "From SystemLog \n"
                                               + "WHERE  ([EventDateTime] >= @StartDate AND \n"
                                               + "        [EventDateTime] <  @EndDate +1)", m_connection);
            command.Parameters.Add(getSqlParameter("@StartDate", SqlDbType.DateTime, 8, dtStart));
            command.Parameters.Add(getSqlParameter("@EndDate", SqlDbType.DateTime, 8, dtEnd));
            return ExecuteNonQuery(command);
        }
        /// <summary>
        /// Select Start Date of System Logs
        /// </summary>
        public DateTime GetSystemLogDate(bool bMaxDate)
        {
            // MIN and MAX without GROUP BY always return exactly one row, and on an empty table
            // both columns are NULL.
            string cmdText = "Select MIN(EventDateTime) AS MinStartDate, \n" +
                             "MAX(EventDateTime) as MaxStartDate \n" +
                             "from SystemLog";

            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            // Today's date at midnight is the fallback, returned when the chosen
                            // column is NULL, so an empty log reports today instead of throwing.
                            // bMaxDate false picks the earliest event and true picks the latest;
                            // the loop body runs once because the aggregate yields a single row.
                            DateTime dtTime = DateTime.Now;
                            DateTime dtDate = dtTime.Date;
                            while (reader.Read())
                            {
                              if(bMaxDate == false)
                              {
                                if (!reader.IsDBNull(0))
                                {
                                  dtDate = reader.GetDateTime(0);
                                }
                              }
                              else
                              {
                                if (!reader.IsDBNull(1))
                                {
                                  dtDate = reader.GetDateTime(1);
                                }
                              }
                            }
                            return dtDate;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }
        #endregion SystemLogs

        #region Archive Service Settings
        /// <summary>
        /// Imports Archive Settings from the Database - this is used by the archive service to determine what files need to be backed up.
        /// </summary>
        /// <returns>The record of the Archive Settings.</returns>
        public List<ArchiveSettings> SelectArchiveSettings()
        {
            // Reads only FileData rows whose ArchiveDeleteDate is set, joined to Cameras for the
            // name. The order by camera then StartDate is what ParseRecords needs to group
            // neighbouring files. HoldID is selected as an empty literal and set empty again
            // below, so every row starts with no id list.
            using (SqlCommand command = new SqlCommand("SELECT StartDate, Name as CameraName, " + //Cam Name 
                                                       "ArchiveDeleteDate, " +               //DeleteDate
                                                       "f.cameraid, " +                      //CamID
                                                       "fileid," +                            //FileID
                                                       "'' as HoldID " +
                                                       "FROM FileData f " +
                                                       "INNER JOIN Cameras c on f.cameraid=c.cameraid " +
                                                       "WHERE ArchiveDeleteDate IS NOT NULL " +
                                                       "ORDER BY f.cameraid, StartDate",m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<ArchiveSettings> settings = new List<ArchiveSettings>();
                            ArchiveSettings tempSettings;

                            while (reader.Read())
                            {
                                tempSettings = new ArchiveSettings();
                                tempSettings.StartDate = reader.GetDateTime(0);
                                tempSettings.CameraName = reader.GetString(1);
                                tempSettings.ArchiveDeleteDate = reader.GetDateTime(2);
                                tempSettings.CameraID = reader.GetInt32(3);
                                // fileid is read with GetDecimal and narrowed to int, so the
                                // column comes back as a decimal type. A value outside Int32 range
                                // makes the explicit cast throw OverflowException.
                                tempSettings.FileID = (int)reader.GetDecimal(4);
                                tempSettings.HoldID = string.Empty;

                                settings.Add(new ArchiveSettings(tempSettings));
                            }

                            // ParseRecords reads list[0] without a check, so it is called only
                            // when at least one row was read.
                            if (settings.Count > 0)
                            {
                                ParseRecords(settings);
                            }
 
                            return settings;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }            
        }

        /// <summary>
        /// split up video into 15 minute increments for delete
        /// </summary>
        /// <param name="list"></param>
        private void ParseRecords(List<ArchiveSettings> list)
        {
            //begin
            DateTime startDate = list[0].StartDate;
            // Groups rows in place. The first row of each group, its head, collects the FileIDs of
            // every later row of the same camera whose StartDate is within 15 minutes of the
            // head's own StartDate, as text such as '7, 8, 9, '. Absorbed rows keep an empty
            // HoldID and are removed at the end, leaving one row per group. The window is measured
            // from the head, not from the previous row.
            int cameraID = list[0].CameraID;
            string cam = cameraID.ToString();
            list[0].HoldID = list[0].FileID.ToString() + ", ";
            Int32 ptr = 0;

            if (list.Count > 1)
            {
                // Example: camera 4 files start at 10:00, 10:10 and 10:20. The 10:10 file is 10
                // minutes after the head and joins it. The 10:20 file is 20 minutes after 10:00,
                // so it starts a new head even though it is only 10 minutes after the file before
                // it. A change of camera always starts a new head.
                for (int i = 1; i <= list.Count - 1; i++)
                {
                    //calculate the time difference
                    TimeSpan ts = list[i].StartDate - startDate;
                    // Camera ids are compared as their string forms, which gives the same result
                    // as comparing the ints. The test uses <=, so a file exactly 15 minutes after
                    // the head still joins it.
                    if (cam == list[i].CameraID.ToString() && ts.TotalMinutes <= 15)
                    {
                        list[ptr].HoldID = list[ptr].HoldID + list[i].FileID.ToString() + ", ";
                    }
                    else
                    {
                        // A new head starts its own list with its FileID and becomes the reference
                        // camera and start time for the rows that follow.
                        list[i].HoldID = list[i].HoldID + list[i].FileID.ToString() + ", ";
                        ptr = i;
                        startDate = list[i].StartDate;
                        cam = list[i].CameraID.ToString();
                    }
                }

                //remove rows with no data
                for (int i = 1; i <= list.Count - 1; i++)
                {
                    // RemoveAll drops every absorbed row, the ones whose HoldID is still empty, in
                    // its first pass. Heads always hold at least their own id, so they stay.
                    list.RemoveAll(archiveSettings =>
                        {
                            if (archiveSettings.HoldID == string.Empty)
                            {
                                return true;
                            }
                            return false;
                        });
                }
            }
        }

        /// <summary>
        /// Starting Date of File
        /// </summary>
        /// <param name="FileID"></param>
        public DateTime SelectFileDataStartDate(Int32 FileID)
        {
            // Because of the inner join to Cameras, a file whose camera row is missing returns no
            // row and falls back to the current time below.
            using (SqlCommand command = new SqlCommand("SELECT StartDate " +
                                                       "FROM FileData f " +
                                                       "INNER JOIN Cameras c on f.cameraid=c.cameraid " +
                                                       "Where FileID=@FileID",m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    command.Parameters.Add(getSqlParameter("@FileID", SqlDbType.Int, 8, FileID));
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            DateTime dt = DateTime.Now;

                            if (reader.Read())
                            {
                                // A DateTime read from SQL Server has Kind Unspecified, which
                                // ToLocalTime treats as UTC before converting to local time. With
                                // no matching row or a NULL StartDate the result is DateTime.Now,
                                // which is already local.
                                dt = reader.IsDBNull(0) == false ? reader.GetDateTime(0).ToLocalTime() : DateTime.Now;
                            }
                            return dt;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// updates archive settings 
        /// </summary>
        public int UpdateArchiveSettings()
        {
            // Sets ArchiveDeleteDate to NULL on every row that has one, which empties what
            // SelectArchiveSettings returns.
            SqlCommand command = new SqlCommand("Update FileData " + 
                                                "Set ArchiveDeleteDate = @ArchiveDeleteDate " +
                                                "Where ArchiveDeleteDate IS NOT NULL" , m_connection);
            command.Parameters.Add(getSqlParameter("@ArchiveDeleteDate", SqlDbType.DateTime, 8, DBNull.Value));

            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// updates archive settings 
        /// </summary>
        public int UpdateArchiveSettings(string FileIDs)
        {
            // The command must exist before its text is set, because AddFileIDParameters adds the
            // @FileID parameters to this same command while the IN list is formatted.
            SqlCommand command = new SqlCommand();
            command.Connection = m_connection;

            string sCommand = string.Format("Update FileData \n" + 
                                            "Set ArchiveDeleteDate=@ArchiveDeleteDate \n"+
                                            "Where FileID IN({0})", AddFileIDParameters(command, FileIDs));

            command.CommandText = sCommand;
            // Sending DBNull.Value clears the delete date of the listed files, which takes them
            // out of the set SelectArchiveSettings reads.
            command.Parameters.Add(getSqlParameter("@ArchiveDeleteDate", SqlDbType.DateTime, 8, DBNull.Value));

            return ExecuteNonQuery(command);
        }

        /// <summary>
        /// updates archive settings 
        /// </summary>
        public int UpdateArchiveSettings(string FileIDs,DateTime date)
        {
            // Built the same way as the overload above, but this one sets the given date on the
            // listed files. A string such as '3, 4, ' updates FileID 3 and 4.
            SqlCommand command = new SqlCommand();
            command.Connection = m_connection;

            string sCommand = string.Format("Update FileData " +
                                            "Set ArchiveDeleteDate=@ArchiveDeleteDate " +
                                            "Where FileID IN({0})", AddFileIDParameters(command, FileIDs));

            command.CommandText = sCommand;
            // The date is stored with its time of day exactly as passed.
            command.Parameters.Add(getSqlParameter("@ArchiveDeleteDate", SqlDbType.DateTime, 8, date));

            return ExecuteNonQuery(command);
        }

        #endregion Archive Service Settings

        #region Site Setup
        /// <summary>
        /// Fills the central fields of the given SiteInfo from the CICommDB procedure spGetDVR and
        /// returns the same object. Nothing is queried unless both CICommDBIsInstalled and
        /// CICommDBSprocInstalled report true; otherwise only CentralBitsInstalled changes, to
        /// false. The call runs on its own SqlConnection built from CICommDBConnectionString, so it
        /// issues no command on m_connection, where SelectSiteInfo still holds an open reader when
        /// it calls this.
        /// </summary>
        private SiteInfo GetCentralData(SiteInfo site)
        {
            site.CentralBitsInstalled = false;

            // check for CICommDB
            if (CICommDBIsInstalled() && CICommDBSprocInstalled("spGetDVR"))
            {
                // found the database
                site.CentralBitsInstalled = true;
            }

            if (site.CentralBitsInstalled)
            {
                // Both support flags start true. The URL flag is then decided by the column reads
                // inside the row loop, and the port flag is reset there before its own read.
                site.CentralURLSupported = true;
                site.CentralPortNumberSupported = true;

                try
                {
                    string selectString = "spGetDVR";
                    using (SqlConnection cn = new SqlConnection(CICommDBConnectionString))
                    {
                        cn.Open();
                        try
                        {
                            SqlCommand cmd = new SqlCommand(selectString, cn);
                            cmd.CommandType = CommandType.StoredProcedure;
                            // The site's UniqueCentralName selects the row. SelectSiteInfo fills
                            // it from the GTSerialNumber option, and the UniqueNameCentral value
                            // returned here then overwrites it.
                            cmd.Parameters.Add("@uniqueName", SqlDbType.NVarChar, 200).Value = site.UniqueCentralName;
                            DataTable dt = new DataTable();
                            SqlDataAdapter da = new SqlDataAdapter(cmd);
                            da.Fill(dt);

                            // Each returned row is applied in turn to the same SiteInfo, so when
                            // several come back the last one wins. With no rows, the central
                            // fields keep the values they had on entry, apart from the two support
                            // flags set above.
                            foreach(DataRow dr in dt.Rows)
                            {
                                site.DVRGUID = dr["DVRGUID"].ToString();
                                site.UniqueCentralName = dr["UniqueNameCentral"].ToString();

                                // A heartbeat that is empty or not an integer becomes 0.
                                string tempString = dr["HeartBeatSeconds"].ToString();
                                Int32 i = 0;
                                if (Int32.TryParse(tempString, out i))
                                {
                                    site.HeartbeatToCentral = i;
                                }
                                else
                                {
                                    site.HeartbeatToCentral = 0;
                                }

                                site.CentralIPDNS = dr["CentralIPDns"].ToString();

                                // A bit column converts to 'True' or 'False', which
                                // Boolean.TryParse accepts in any case. Any other text, such as
                                // '1', fails, and TryParse then sets the out value to false, so
                                // the initial true never survives a failed parse.
                                bool tempBool = true;
                                Boolean.TryParse(dr["ManagedByCentral"].ToString(), out tempBool);
                                site.ManagedByCentral = tempBool;

                                // The value is compared as text, so only the exact string '1'
                                // turns continuous update on; anything else turns it off.
                                if (dr["UpdateContinuous"].ToString() == "1")
                                {
                                    site.CentralUpdateContinuous = true;
                                }
                                else
                                {
                                    site.CentralUpdateContinuous = false;
                                }

                                // When UpdateHour does not parse, CentralUpdateHour keeps its
                                // previous value, unlike the heartbeat, which is set to 0.
                                if (Int32.TryParse(dr["UpdateHour"].ToString(), out i))
                                {
                                    site.CentralUpdateHour = i;
                                }

                                // DataRow's string indexer throws ArgumentException when the
                                // column is absent, so each try marks a field as supported only
                                // when the procedure's result has that column. ConnectMethod sets
                                // the same CentralURLSupported flag as CentralURL, so the later of
                                // the two reads decides it.
                                try
                                {
                                    site.CentralURL = dr["CentralURL"].ToString();
                                    site.CentralURLSupported = true;
                                }
                                catch (Exception)
                                {
                                    site.CentralURLSupported = false;
                                }

                                try
                                {
                                    site.ConnectMethod = dr["ConnectMethod"].ToString();
                                    site.CentralURLSupported = true;
                                }
                                catch (Exception)
                                {
                                    site.CentralURLSupported = false;
                                }

                                try
                                {
                                    site.CentralProxyServer = dr["CentralProxy"].ToString();
                                    site.CentralProxyServerSupported = true;
                                }
                                catch (Exception)
                                {
                                    site.CentralProxyServerSupported = false;
                                }

                                // The port flag starts false and becomes true only once the
                                // CentralPortNumber column is found. An unparseable value then
                                // falls back to 8000 while the flag stays true.
                                site.CentralPortNumberSupported = false;
                                try
                                {
                                    string tempString2 = dr["CentralPortNumber"].ToString();
                                    Int64 portnum = 8000;
                                    site.CentralPortNumberSupported = true;
                                    if (Int64.TryParse(tempString2, out portnum))
                                    {
                                        site.CentralPortNumber = portnum;
                                    }
                                    else
                                    {
                                        site.CentralPortNumber = 8000;
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                // CentralURLSaveData mirrors the URL flag. SaveCentralSiteInfo
                                // sends the URL, connect method, port and proxy parameters only
                                // when it is true.
                                site.CentralURLSaveData = site.CentralURLSupported;
                            }

                        }
                        catch (Exception ex)
                        {
                            // The error is traced and wrapped here, and the wrapper is caught
                            // again by the outer catch, so callers see the connection-opening
                            // message with this exception chained inside it.
                            Trace.WriteLine("Error calling " + selectString + ":" + ex.ToString());
                            throw new Exception("Error Error calling " + selectString, ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Error opening connection to CICommDB database:" + ex.ToString());
                    throw new Exception("Error opening connection to CICommDB database", ex);
                }
            }

            return site;
        }

        /// <summary>
        /// Imports Site Information from the Database - this is used for report headings and logos
        /// </summary>
        /// <returns>The recordset of Site Information.</returns>
        public List<SiteInfo> SelectSiteInfo()
        {
            // These defaults apply when an option is missing or holds text other than '1' or '0':
            // UPS and antivirus monitoring on, analytics on, custom port, POS alerts and video
            // encryption off, and port 80. Each option below is looked up by OptionName alone,
            // without the category that SaveSiteInfo writes it under.
            string gtSerialNumber = "";
            bool monitorUpsPower = true;
            bool monitorAntivirus = true;
            bool analyticsToCentral = true;
            bool isCustomPortInUse = false;
            Int64 customPortNumber = 80;
            bool posAlertsToCentral = false;
            bool isCentralVideoEncrypted = false;

            //get SerialNumber
            try
            {
                // The serial number becomes UniqueCentralName on each returned site, and
                // GetCentralData uses it to find the central row. A missing option gives an empty
                // string.
                string CommandText = "SELECT OptionValue FROM Options WHERE OptionName = 'GTSerialNumber'";
                gtSerialNumber = GetStringOption(CommandText);
            }
            catch
            {
                throw;
            }

            //get MonitorUPS
            try
            {
                string CommandText = "SELECT OptionValue FROM Options WHERE OptionName = 'MonitorUPS'";
                monitorUpsPower = GetBoolOption(CommandText, monitorUpsPower);
            }
            catch
            {
                throw;
            }

            //get MonitorAntivirus
            try
            {
                string CommandText = "SELECT OptionValue FROM Options WHERE OptionName = 'MonitorAntivirus'";
                monitorAntivirus = GetBoolOption(CommandText, monitorAntivirus);
            }
            catch
            {
                throw;
            }

            //get AnalyticsToCentral
            try
            {
                string CommandText = "SELECT OptionValue FROM Options WHERE OptionName = 'AnalyticsToCentral'";
                analyticsToCentral = GetBoolOption(CommandText, analyticsToCentral);
            }
            catch
            {
                throw;
            }

            //get IsCustomPortInUse
            try
            {
                string commandText = "SELECT OptionValue FROM Options WHERE OptionName = 'IsCustomPortInUse'";
                isCustomPortInUse = GetBoolOption(commandText, isCustomPortInUse);
            }
            catch
            {
                throw;
            }


            //get POSAlertsToCentral
            try
            {
                string commandText = "SELECT OptionValue FROM Options WHERE OptionName = 'POSAlertsToCentral'";
                posAlertsToCentral = GetBoolOption(commandText, posAlertsToCentral);
            }
            catch
            {
                throw;
            }

            //get HVRCustomPortNumber
            try
            {
                string commandText = "SELECT OptionValue FROM Options WHERE OptionName = 'HVRCustomPortNumber'";
                // The stored text is kept only when it parses as Int64; otherwise customPortNumber
                // stays 80.
                string portnumtext = GetStringOption(commandText);
                Int64 portnum = 80;
                if (Int64.TryParse(portnumtext, out portnum))
                {
                    customPortNumber = portnum;
                }
            }
            catch
            {
                throw;
            }

            //get isCentralVideoEncrypted
            try
            {
                string commandText = "SELECT OptionValue FROM Options WHERE OptionName = 'EncryptVideoToCentral'";
                isCentralVideoEncrypted = GetBoolOption(commandText, isCentralVideoEncrypted);
            }
            catch
            {
                throw;
            }

            // All option reads finish before this reader opens, since each one opens and closes
            // its own reader on m_connection.
            using (SqlCommand command = new SqlCommand("Select SiteID, Logo, SiteName, SiteAddress, Transit, StretchImage " +
                                                       "From SiteInfo", m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<SiteInfo> sites = new List<SiteInfo>();
                            SiteInfo site;

                            while (reader.Read())
                            {
                                site = new SiteInfo();
                                site.SiteID = reader.GetInt16(0);
                                // Logo is read through the indexer and cast to byte[], so the
                                // column holds binary data. A NULL logo becomes an empty array and
                                // a NULL StretchImage becomes false.
                                site.Logo = reader.IsDBNull(1) == false ? (byte[])reader[1] : new byte[0];
                                site.SiteName = reader.GetString(2) ?? string.Empty;
                                site.SiteAddress = reader.GetString(3) ?? string.Empty;
                                site.Transit = reader.GetString(4) ?? string.Empty;
                                site.StretchImage = reader.IsDBNull(5) == false ? reader.GetBoolean(5) : false;
                                site.UniqueCentralName = gtSerialNumber;
                                site.MonitorUPS = monitorUpsPower;
                                site.AntivirusInstalled = monitorAntivirus;
                                site.AnalyticsToCentral = analyticsToCentral;
                                // Every read row gets the POS alert, custom port and video
                                // encryption support flags set to true, together with the option
                                // values read above.
                                site.IsPOSAlertsToCentralSupported = true;
                                site.POSAlertstoCentral = posAlertsToCentral;
                                site.IsCustomPortSupported = true;
                                site.IsCustomPortInUse = isCustomPortInUse;
                                site.CustomPortNumber = customPortNumber;
                                site.IsCentralVideoEncryptConfigSupported = true;
                                site.IsCentralVideoEncrypted = isCentralVideoEncrypted;

                                // GetCentralData runs on each row before the copy constructor, so
                                // the central fields are filled in before the copy is taken.
                                sites.Add(new SiteInfo(GetCentralData(site)));
                            }

                            // if there is no record return an empty record
                            if (sites.Count == 0)
                            {
                                // When SiteInfo has no row, a blank site is still built and passed
                                // through GetCentralData, so the returned list always holds at
                                // least one element. This record sets the video encryption support
                                // flag but leaves the POS alert and custom port fields at
                                // SiteInfo's defaults.
                                SiteInfo emptySite = new SiteInfo();
                                emptySite.SiteID = 0;
                                emptySite.Logo = new byte[0];
                                emptySite.SiteName = "";
                                emptySite.SiteAddress = "";
                                emptySite.Transit = "";
                                emptySite.StretchImage = false;
                                emptySite.UniqueCentralName = gtSerialNumber;
                                emptySite.MonitorUPS = monitorUpsPower;
                                emptySite.AntivirusInstalled = monitorAntivirus;
                                emptySite.AnalyticsToCentral = analyticsToCentral;
                                emptySite.IsCentralVideoEncryptConfigSupported = true;
                                emptySite.IsCentralVideoEncrypted = isCentralVideoEncrypted;

                                sites.Add(new SiteInfo(GetCentralData(emptySite)));
                            }
                            return sites;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Save Site Values
        /// </summary>
        /// <param name="siteInfo"></param>
        public int SaveSiteInfo(SiteInfo siteInfo)
        {
            // The stored site is read before anything is overwritten so that its UniqueCentralName
            // can reach the central procedure as @origUniqueName alongside the new name. An empty
            // table still yields the blank site from SelectSiteInfo.
            SiteInfo oldSiteInfo = new SiteInfo();
            List<SiteInfo> currentSiteSettings = SelectSiteInfo();
            if (currentSiteSettings.Count > 0)
            {
                oldSiteInfo = currentSiteSettings[0];
            }

            int i = 0;

            try
            {
                // The delete and insert run as one batch that replaces every SiteInfo row with
                // this single row. i holds the value returned for this batch, and none of the
                // option writes below add to it.
                SqlCommand command = new SqlCommand("Delete From SiteInfo;Insert Into SiteInfo(SiteID,Logo,SiteName,SiteAddress,Transit,StretchImage)" +
                                                    "Values(@SiteID,@Logo,@SiteName,@SiteAddress,@Transit,@StretchImage)", m_connection);
                command.Parameters.Add(getSqlParameter("@SiteID", SqlDbType.SmallInt,2, siteInfo.SiteID));
                // SiteName, SiteAddress and Transit must not be null, since Trim is called on each
                // of them before any statement runs.
                command.Parameters.Add(getSqlParameter("@SiteName", SqlDbType.NVarChar, 25, siteInfo.SiteName.Trim()));
                command.Parameters.Add(getSqlParameter("@SiteAddress", SqlDbType.NVarChar, 50, siteInfo.SiteAddress.Trim()));
                command.Parameters.Add(getSqlParameter("@Transit", SqlDbType.NVarChar, 25, siteInfo.Transit.Trim()));
                command.Parameters.Add(getSqlParameter("@StretchImage", SqlDbType.Bit, 1, (siteInfo.StretchImage==true)?1:0));
                // A null logo is stored as an empty array with size 0, so a later SelectSiteInfo
                // reads back an empty array rather than NULL.
                command.Parameters.Add(getSqlParameter("@Logo", SqlDbType.Image, siteInfo.Logo == null ? 0 : siteInfo.Logo.Length, siteInfo.Logo == null ? new byte[0] : siteInfo.Logo));

                i = ExecuteNonQuery(command);
            }
            catch
            {
                throw;
            }

            // Each step has its own try and the steps share no transaction, so an exception stops
            // the save at that step while the writes before it stay in the database.
            try
            {
                // Each option uses the same upsert: a row with this category and name is updated
                // if it exists and inserted otherwise, so repeated saves update the same row.
                // Booleans are written as '1' or '0', the text GetBoolOption maps back.
                string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                 "          WHERE OptionCatagory='General' " +
                                 "          AND OptionName = 'MonitorUPS' ) " +
                                 "   UPDATE Options " +
                                 "   SET OptionValue=@MonUPS " +
                                 "   WHERE OptionCatagory='General' " +
                                 "   AND OptionName = 'MonitorUPS' ELSE " +
                                 "   INSERT INTO Options " +
                                 "   (OptionCatagory, OptionName, OptionValue)" +
                                 "  Values" +
                                 "  ('General', 'MonitorUPS', @MonUPS)";

                SqlCommand command = new SqlCommand();
                command.Connection = m_connection;
                command.CommandText = cmdText;
                command.Parameters.Add(getSqlParameter("@MonUPS", SqlDbType.NVarChar, 50, siteInfo.MonitorUPS == true ? "1" : "0"));

                ExecuteNonQuery(command);
            }

            catch (Exception ex)
            {
                throw new Exception("Error saving monitor ups setting for this HVR" +
                    Environment.NewLine +
                    Environment.NewLine +
                    ex.Message, ex);
            }

            try
            {
                string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                 "          WHERE OptionCatagory='General' " +
                                 "          AND OptionName = 'MonitorAntivirus' ) " +
                                 "   UPDATE Options " +
                                 "   SET OptionValue=@MonVirus " +
                                 "   WHERE OptionCatagory='General' " +
                                 "   AND OptionName = 'MonitorAntivirus' ELSE " +
                                 "   INSERT INTO Options " +
                                 "   (OptionCatagory, OptionName, OptionValue)" +
                                 "  Values" +
                                 "  ('General', 'MonitorAntivirus', @MonVirus)";

                SqlCommand command = new SqlCommand();
                command.Connection = m_connection;
                command.CommandText = cmdText;
                command.Parameters.Add(getSqlParameter("@MonVirus", SqlDbType.NVarChar, 50, siteInfo.AntivirusInstalled == true ? "1" : "0"));

                ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                throw new Exception("Error saving antivirus setting for this HVR" +
                    Environment.NewLine +
                    Environment.NewLine +
                    ex.Message, ex);
            }

            try
            {
                string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                 "          WHERE OptionCatagory='General' " +
                                 "          AND OptionName = 'AnalyticsToCentral' ) " +
                                 "   UPDATE Options " +
                                 "   SET OptionValue=@analyticsToCentral " +
                                 "   WHERE OptionCatagory='General' " +
                                 "   AND OptionName = 'AnalyticsToCentral' ELSE " +
                                 "   INSERT INTO Options " +
                                 "   (OptionCatagory, OptionName, OptionValue)" +
                                 "   Values" +
                                 "   ('General', 'AnalyticsToCentral', @analyticsToCentral)";

                SqlCommand command = new SqlCommand();
                command.Connection = m_connection;
                command.CommandText = cmdText;
                command.Parameters.Add(getSqlParameter("@analyticsToCentral", SqlDbType.NVarChar, 50, siteInfo.AnalyticsToCentral == true ? "1" : "0"));

                ExecuteNonQuery(command);
            }

            catch (Exception ex)
            {
                throw new Exception("Error saving sending analytics data to central option for this HVR" +
                    Environment.NewLine +
                    Environment.NewLine +
                    ex.Message, ex);
            }

            try
            {
                string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                 "          WHERE OptionCatagory='General' " +
                                 "          AND OptionName = 'IsCustomPortInUse' ) " +
                                 "   UPDATE Options " +
                                 "   SET OptionValue=@iscustomportused " +
                                 "   WHERE OptionCatagory='General' " +
                                 "   AND OptionName = 'IsCustomPortInUse' ELSE " +
                                 "   INSERT INTO Options " +
                                 "   (OptionCatagory, OptionName, OptionValue)" +
                                 "   Values" +
                                 "   ('General', 'IsCustomPortInUse', @iscustomportused)";

                SqlCommand command = new SqlCommand();
                command.Connection = m_connection;
                command.CommandText = cmdText;
                command.Parameters.Add(getSqlParameter("@iscustomportused", SqlDbType.NVarChar, 50, siteInfo.IsCustomPortInUse == true ? "1" : "0"));

                ExecuteNonQuery(command);
            }

            catch (Exception ex)
            {
                throw new Exception("Error saving IsCustomPortInUse", ex);
            }

            try
            {
                string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                 "          WHERE OptionCatagory='General' " +
                                 "          AND OptionName = 'HVRCustomPortNumber' ) " +
                                 "   UPDATE Options " +
                                 "   SET OptionValue=@custportnum " +
                                 "   WHERE OptionCatagory='General' " +
                                 "   AND OptionName = 'HVRCustomPortNumber' ELSE " +
                                 "   INSERT INTO Options " +
                                 "   (OptionCatagory, OptionName, OptionValue)" +
                                 "   Values" +
                                 "   ('General', 'HVRCustomPortNumber', @custportnum)";

                SqlCommand command = new SqlCommand();
                command.Connection = m_connection;
                command.CommandText = cmdText;
                // The port is saved as its decimal text, which SelectSiteInfo parses back with
                // Int64.TryParse.
                command.Parameters.Add(getSqlParameter("@custportnum", SqlDbType.NVarChar, 50, siteInfo.CustomPortNumber.ToString()));

                ExecuteNonQuery(command);
            }

            catch (Exception ex)
            {
                throw new Exception("Error saving HVRCustomPortNumber", ex);
            }

            try
            {
                // The central save runs after the port settings and before the POS alert option,
                // so a failure here leaves POSAlertsToCentral unchanged.
                SaveCentralSiteInfo(oldSiteInfo, siteInfo);
            }
            catch (Exception ex)
            {
                throw new Exception("Error saving central data for this HVR" +
                    Environment.NewLine +
                    Environment.NewLine +
                    ex.Message, ex);
            }

            try
            {
                string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                 "          WHERE OptionCatagory='General' " +
                                 "          AND OptionName = 'POSAlertsToCentral' ) " +
                                 "   UPDATE Options " +
                                 "   SET OptionValue=@posalertstocentral " +
                                 "   WHERE OptionCatagory='General' " +
                                 "   AND OptionName = 'POSAlertsToCentral' ELSE " +
                                 "   INSERT INTO Options " +
                                 "   (OptionCatagory, OptionName, OptionValue)" +
                                 "   Values" +
                                 "   ('General', 'POSAlertsToCentral', @posalertstocentral)";

                SqlCommand command = new SqlCommand();
                command.Connection = m_connection;
                command.CommandText = cmdText;
                command.Parameters.Add(getSqlParameter("@posalertstocentral", SqlDbType.NVarChar, 50, siteInfo.POSAlertstoCentral == true ? "1" : "0"));

                ExecuteNonQuery(command);
            }
            catch (Exception ex)
            {
                throw new Exception("Error saving POSAlertsToCentral", ex);
            }

            return i;
        }

        /// <summary>
        /// Save Site information to Central execute CICommDB spAddUpdateDVR
        /// Update Central settings on the site directly as well.
        /// </summary>
        /// <param name="newSiteInfo"></param>
        private void SaveCentralSiteInfo(SiteInfo origSiteInfo, SiteInfo newSiteInfo)
        {
            // Nothing is written unless the new site has a non-empty central address and unique
            // name and CICommDB is installed. Within that, the procedure call also needs
            // spAddUpdateDVR to be present, while the two option writes after it run whether or
            // not it is.
            if (newSiteInfo.CentralIPDNS != string.Empty && 
                newSiteInfo.UniqueCentralName != string.Empty &&
                CICommDBIsInstalled())
            {
                // databse is installed save site information if the database seems to be up to date.
                if (CICommDBSprocInstalled("spAddUpdateDVR"))
                {
                    try
                    {
                        string insertString = "spAddUpdateDVR";
                        // Runs on a separate connection to CICommDB. As in GetCentralData, inner
                        // errors are wrapped and then wrapped again by the outer catch with the
                        // connection message.
                        using (SqlConnection cn = new SqlConnection(CICommDBConnectionString))
                        {
                            cn.Open();
                            try
                            {
                                SqlCommand cmd = new SqlCommand(insertString, cn);
                                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                                // The original unique name comes from the site read before saving
                                // and everything else from the new values. Name and address are
                                // trimmed as they are in SaveSiteInfo.
                                cmd.Parameters.Add("@origUniqueName", SqlDbType.NVarChar, 200).Value = origSiteInfo.UniqueCentralName;
                                cmd.Parameters.Add("@newSiteName", SqlDbType.NVarChar, 25).Value = newSiteInfo.SiteName.Trim();
                                cmd.Parameters.Add("@newAddress", SqlDbType.NVarChar, 50).Value = newSiteInfo.SiteAddress.Trim();
                                cmd.Parameters.Add("@uniqueCentralName", SqlDbType.NVarChar, 200).Value = newSiteInfo.UniqueCentralName.Trim();
                                cmd.Parameters.Add("@managedByCentral", SqlDbType.Bit).Value = newSiteInfo.ManagedByCentral == true ? 1 : 0;
                                cmd.Parameters.Add("@centralIPDns", SqlDbType.NVarChar, 200).Value = newSiteInfo.CentralIPDNS;
                                cmd.Parameters.Add("@minutesCamera", SqlDbType.Int).Value = newSiteInfo.CameraUpdateMinutes;
                                // Continuous update and the update hour are sent as text, '1' or
                                // '0' and the hour's digits, which GetCentralData reads back with
                                // a text compare and Int32.TryParse.
                                cmd.Parameters.Add("@centralUpdate", SqlDbType.NVarChar, 2).Value = newSiteInfo.CentralUpdateContinuous == true ? "1" : "0";
                                cmd.Parameters.Add("@centralUpdateHour", SqlDbType.NVarChar, 3).Value = newSiteInfo.CentralUpdateHour.ToString();

                                // The four connection parameters are added only when
                                // CentralURLSaveData is true, the flag GetCentralData copies from
                                // its URL support check; otherwise the procedure is called without
                                // them.
                                if (newSiteInfo.CentralURLSaveData)
                                {
                                    cmd.Parameters.Add("@centralURL", SqlDbType.NVarChar, 200).Value = newSiteInfo.CentralURL;
                                    cmd.Parameters.Add("@connectMethod", SqlDbType.NVarChar, 200).Value = newSiteInfo.ConnectMethod;
                                    cmd.Parameters.Add("@portnum", SqlDbType.NVarChar, 200).Value = newSiteInfo.CentralPortNumber.ToString();
                                    cmd.Parameters.Add("@centralProxy", SqlDbType.NVarChar, 200).Value = newSiteInfo.CentralProxyServer;
                                }

                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Error executing " + insertString, ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Error opening connection to CICommDB database", ex);
                    }
                }

                // set the bool for the option to always encrypt the data
                try
                {
                    // The video encryption choice is written only on this path, so it is saved
                    // only when the address, unique name and CICommDB checks above all pass.
                    string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                    "          WHERE OptionCatagory='General' " +
                                    "          AND OptionName = 'EncryptVideoToCentral' ) " +
                                    "   UPDATE Options " +
                                    "   SET OptionValue=@isvideoencrypted " +
                                    "   WHERE OptionCatagory='General' " +
                                    "   AND OptionName = 'EncryptVideoToCentral' ELSE " +
                                    "   INSERT INTO Options " +
                                    "   (OptionCatagory, OptionName, OptionValue)" +
                                    "   Values" +
                                    "   ('General', 'EncryptVideoToCentral', @isvideoencrypted)";

                    SqlCommand command = new SqlCommand();
                    command.Connection = m_connection;
                    command.CommandText = cmdText;
                    command.Parameters.Add(getSqlParameter("@isvideoencrypted", SqlDbType.NVarChar, 50, newSiteInfo.IsCentralVideoEncrypted == true ? "1" : "0"));

                    ExecuteNonQuery(command);
                }

                catch (Exception ex)
                {
                    throw new Exception("Error saving IsCentralVideoEncrypted", ex);
                }

                // set the sql statement so it uses encrypted data
                // this bit is only an indicator that the rest of the data
                // is encrypted with the correct encryption and hashing algroithims
                // for upgardes this is how the systems are updated 
                try
                {
                    // Unlike the other options, this one is stored under the 'Central' category.
                    // Its value is the same on every save that reaches this point, whatever the
                    // site settings hold.
                    string cmdText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                    "          WHERE OptionCatagory='Central' " +
                                    "          AND OptionName = 'IsDataEncrypted' ) " +
                                    "   UPDATE Options " +
                                    "   SET OptionValue=@isencrypted " +
                                    "   WHERE OptionCatagory='Central' " +
                                    "   AND OptionName = 'IsDataEncrypted' ELSE " +
                                    "   INSERT INTO Options " +
                                    "   (OptionCatagory, OptionName, OptionValue)" +
                                    "   Values" +
                                    "   ('Central', 'IsDataEncrypted', @isencrypted)";

                    SqlCommand command = new SqlCommand();
                    command.Connection = m_connection;
                    command.CommandText = cmdText;
                    command.Parameters.Add(getSqlParameter("@isencrypted", SqlDbType.NVarChar, 50, "1")); // hard code this to be true for encryption 

                    ExecuteNonQuery(command);
                }

                catch (Exception ex)
                {
                    throw new Exception("Error saving Central, IsDataEncrypted", ex);
                }


            }
        }

        /// <summary>
        /// Clears Site Setting Image
        /// </summary>
        public int SiteInfoClearImage()
        {
            try
            {
                // The update has no WHERE clause, so it clears the logo and turns off stretching
                // on every SiteInfo row; SaveSiteInfo leaves that table with a single row.
                SqlCommand command = new SqlCommand("Update SiteInfo Set Logo=@Logo, StretchImage=@StretchImage", m_connection);
                command.Parameters.Add(getSqlParameter("@StretchImage", SqlDbType.Bit, 1, 0));
                // Stores an empty byte array rather than NULL, matching what SaveSiteInfo writes
                // for a missing logo.
                command.Parameters.Add(getSqlParameter("@Logo", SqlDbType.Image, 0, new byte[0]));

                return ExecuteNonQuery(command);
            }
            catch
            {
                throw;
            }
        }
        #endregion Site Setup

        #region Email Settings
        /// <summary>
        /// Return the Email Settins
        /// </summary>
        public List<EmailSettings> SelectEmailSettings()
        {
            try
            {
                // Each value comes from its own query on m_connection, and each call pairs
                // EnsureOpen with Close in turn. The result is always a one-element list, and
                // MaintenanceModeSupported is fixed to true.
                List<EmailSettings> settings = new List<EmailSettings>();
                EmailSettings temp = new EmailSettings();

                temp.EmailFrom = SelectEmailFrom();
                temp.EmailPort = SelectEmailPort();
                temp.EmailReply = SelectEmailReply();
                temp.EmailServer = SelectEmailServer();
                temp.EmailOnUPS = SelectEmailOnApc();
                temp.EmailOnIntel = SelectEmailOnIntel();
                temp.EmailOnReboot = SelectEmailOnReboot();
                temp.EmailOnSMART = SelectEmailOnSMART();
                temp.EmailOnSignalLoss = SelectEmailOnSignal();
                temp.UseSSL = SelectEmailSSL();
            
                temp.EmailAddressUPS = SelectEmailAddressAPC();
                temp.EmailAddressIntel = SelectEmailAddressIntel();
                temp.EmailAddressReboot = SelectEmailAddressReboot();
                temp.EmailAddressSMART = SelectEmailAddressSMART();
                temp.EmailAddressSignalLoss = SelectEmailAddressSignal();

                temp.EmailFrequency = SelectEmailFrequency();
                temp.SendFromAccount = SelectSendFromAccount();
                temp.SendFromPassword = SelectSendFromPassword();
                temp.UseCustomPort = SelectUseCustomPort();
                temp.MaintenanceModeSupported = true;
                temp.MaintenanceModeDate = SelectMaintenanceModeDate();

                settings.Add(new EmailSettings(temp));

                return settings;
            }
            catch
            {
                throw;
            }
        }

        internal DateTime SelectMaintenanceModeDate()
        {
            // A missing or unparseable value yields DateTime.MinValue. DateTime.TryParse uses the
            // current culture, so the stored text must be in a form that culture accepts.
            string strDateTime = GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='MaintenanceModeDate'");
            DateTime maintenanceModeDate = DateTime.MinValue;
            if (DateTime.TryParse(strDateTime, out maintenanceModeDate))
            {
                return maintenanceModeDate;
            }
            return DateTime.MinValue;
        }
        
        /// <summary>
        /// Email Port To Use
        /// </summary>
        internal bool SelectUseCustomPort()
        {
            // Uses the one-argument GetBoolOption, under which anything other than a trimmed '1',
            // including a missing row, reads as false.
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='UseCustomPort'");
        }
        /// <summary>
        /// Gets The Bool Value for EmailOnSignal
        /// </summary>
        internal bool SelectEmailOnSignal()
        {
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailOnSignal'");
        }

        /// <summary>
        /// Gets The Bool Value for EmailServerSSL
        /// </summary>
        internal bool SelectEmailSSL()
        {
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='EmailSSL'");
        }

        /// <summary>
        /// Gets The Bool Value for smart error
        /// </summary>
        internal bool SelectEmailOnSMART()
        {
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailOnSMART'");
        }
        /// <summary>
        /// Gets The Bool Value for Reboot Email
        /// </summary>
        internal bool SelectEmailOnReboot()
        {
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailOnReboot'");
        }

        /// <summary>
        /// Gets The Bool Value for UPS Email
        /// </summary>
        internal bool SelectEmailOnApc()
        {
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailOnApc'");
        }

        /// <summary>
        /// Gets The Bool Value for Intel Anti-Virus Email
        /// </summary>
        internal bool SelectEmailOnIntel()
        {
            return GetBoolOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailOnIntelAM'");
        }

        /// <summary>
        /// Gets the Email Address
        /// </summary>
        internal string SelectEmailAddressIntel()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailAddrIntel'");
        }

        /// <summary>
        /// Gets the Email Address
        /// </summary>
        internal string SelectEmailAddressAPC()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailAddrApc'");
        }

        /// <summary>
        /// Gets the Email Address
        /// </summary>
        internal string SelectEmailAddressReboot()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailAddrReboot'");
        }

        /// <summary>
        /// Gets the Email Address
        /// </summary>
        internal string SelectEmailAddressSMART()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailAddrSMART'");
        }

        /// <summary>
        /// Gets the Email Address
        /// </summary>
        internal string SelectEmailAddressSignal()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailAddrSignal'");
        }

        /// <summary>
        /// Gets the EmailFrequency in Minutes
        /// </summary>
        internal int SelectEmailFrequency()
        {
            // Missing, blank or non-integer text falls back to 5 minutes: '15' gives 15 and 'abc'
            // gives 5. Zero and negative numbers parse and are returned as they are.
            string strTemp = this.GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='AutoEmail' And OptionName='EmailFreqMinutes'");
            if (strTemp.Trim() != "")
            {
                Int32 i = 5;
                if (Int32.TryParse(strTemp, out i))
                {
                    return i;
                }
            }
            return 5;
        }

        /// <summary>
        /// Gets the Send From account name
        /// </summary>
        internal string SelectSendFromAccount()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='SendFromAccount'");
        }

        /// <summary>
        /// Gets the Send From account password
        /// </summary>
        internal string SelectSendFromPassword()
        {
            return GetStringOption("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='SendFromPassword'");
        }

        /// <summary>
        /// Database bool option
        /// </summary>
        /// <param name="commandText"></param>
        private bool GetBoolOption(string commandText, bool defaultReturnValue)
        {
            // Reads every row and keeps the last value. After trimming, '1' gives true and '0'
            // gives false, while no row, an empty value or any other text such as 'yes' returns
            // defaultReturnValue. This lets SelectSiteInfo keep its own default for options that
            // were never saved.
            string tempStr = "";
            using (SqlCommand command = new SqlCommand(commandText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;

                            while (reader.Read())
                            {
                                temp = reader.GetString(0) ?? string.Empty;
                            }
                            if (temp != string.Empty)
                            {
                                tempStr = temp.Trim();
                            }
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
            if (tempStr == "1")
            {
                return true;
            }
            else if (tempStr == "0")
            {
                return false;
            }
            
            return defaultReturnValue;
        }


        /// <summary>
        /// Has no default: only a trimmed '1' gives true, so a missing option or any other text
        /// reads as false.
        /// </summary>
        private bool GetBoolOption(string CommandText)
        {
            using (SqlCommand command = new SqlCommand(CommandText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;

                            while (reader.Read())
                            {
                                temp = reader.GetString(0) ?? string.Empty;
                            }
                            if (temp != string.Empty && temp.Trim() == "1")
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the last matching row's OptionValue untrimmed, or an empty string when no row
        /// matches.
        /// </summary>
        private String GetStringOption(string CommandText)
        {
            using (SqlCommand command = new SqlCommand(CommandText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;
                            while (reader.Read())
                            {
                                temp = reader.GetString(0) ?? string.Empty;
                            }
                            if(temp != string.Empty)
                            {return temp;}
                            
                            return string.Empty;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs a fixed query through the same steps as GetStringOption: the last matching row wins
        /// and no row gives an empty string.
        /// </summary>
        internal string SelectEmailFrom()
        {
            using (SqlCommand command = new SqlCommand("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='EmailFrom'", m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;

                            while (reader.Read())
                            {
                                temp= reader.GetString(0)??string.Empty;
                            }
                            return temp;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the port as untrimmed text. SaveEmailSettings writes it back through a parameter
        /// sized to four characters.
        /// </summary>
        internal string SelectEmailPort()
        {
            using (SqlCommand command = new SqlCommand("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='EmailPort'", m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;

                            while (reader.Read())
                            {
                                temp = reader.GetString(0) ?? string.Empty;
                            }
                            return temp;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        internal string SelectEmailReply()
        {
            using (SqlCommand command = new SqlCommand("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='EmailReply'", m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;

                            while (reader.Read())
                            {
                                temp = reader.GetString(0) ?? string.Empty;
                            }
                            return temp;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        internal string SelectEmailServer()
        {
            using (SqlCommand command = new SqlCommand("SELECT OptionValue FROM Options WHERE OPTIONCATAGORY='Email' And OptionName='EmailServer'", m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string temp = string.Empty;

                            while (reader.Read())
                            {
                                temp = reader.GetString(0) ?? string.Empty;
                            }
                            return temp;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Save email settings
        /// </summary>
        /// <param name="value"></param>
        public int SaveEmailSettings(EmailSettings value)
        {
            // The connection is opened first because BeginTransaction needs an open connection,
            // and every statement then runs on one command bound to that transaction. Either every
            // option row is written and committed, or any exception rolls back the lot.
            bool previouslyOpened = EnsureOpen();

            int i = 0;
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.Connection = m_connection;
                SqlTransaction transaction = m_connection.BeginTransaction();
                cmd.Transaction = transaction;

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'EmailServer' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailServer " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'EmailServer' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'EmailServer', @EmailServer)";
                cmd.Parameters.Add(getSqlParameter("@EmailServer", SqlDbType.NVarChar, 50, value.EmailServer));

                // i adds up what ExecuteNonQuery reports for each upsert.
                i = i + cmd.ExecuteNonQuery();

                // Each upsert names its own parameter, so the collection is cleared before the
                // next one is added, leaving exactly one parameter per statement.
                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'EmailPort' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailPort " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'EmailPort' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'EmailPort', @EmailPort)";

                // The port is sent as NVarChar with size 4, so a longer value is cut to its first
                // four characters.
                cmd.Parameters.Add(getSqlParameter("@EmailPort", SqlDbType.NVarChar, 4, value.EmailPort));

                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'EmailFrom' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailFrom " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'EmailFrom' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'EmailFrom', @EmailFrom)";

                cmd.Parameters.Add(getSqlParameter("@EmailFrom", SqlDbType.NVarChar, 50, value.EmailFrom));

                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailOnApc' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailOnAPC " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailOnApc' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailOnApc', @EmailOnAPC)";

                cmd.Parameters.Add(getSqlParameter("@EmailOnAPC", SqlDbType.NVarChar, 50, value.EmailOnUPS == true ? "1" : "0"));

                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailOnIntelAM' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailOnIntel " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailOnIntelAM' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailOnIntelAM', @EmailOnIntel)";

                cmd.Parameters.Add(getSqlParameter("@EmailOnIntel", SqlDbType.NVarChar, 50, value.EmailOnIntel == true ? "1" : "0"));

                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailOnReboot' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailOnReboot " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailOnReboot' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailOnReboot', @EmailOnReboot)";

                cmd.Parameters.Add(getSqlParameter("@EmailOnReboot", SqlDbType.NVarChar, 50, value.EmailOnReboot == true ? "1" : "0"));

                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailOnSMART' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailONSMART " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailOnSMART' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailOnSMART', @EmailONSMART)";

                cmd.Parameters.Add(getSqlParameter("@EmailONSMART", SqlDbType.NVarChar, 50, value.EmailOnSMART == true ? "1" : "0"));
                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'EmailSSL' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailSSL " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'EmailSSL' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'EmailSSL', @EmailSSL)";

                cmd.Parameters.Add(getSqlParameter("@EmailSSL", SqlDbType.NVarChar, 50, value.UseSSL== true ? "1" : "0"));

                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailOnSignal' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailOnSignal " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailOnSignal' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailOnSignal', @EmailOnSignal)";

                cmd.Parameters.Add(getSqlParameter("@EmailOnSignal", SqlDbType.NVarChar, 50, value.EmailOnSignalLoss == true ? "1" : "0"));

                i = i + cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'UseCustomPort' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@UseCustomPort " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'UseCustomPort' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'UseCustomPort', @UseCustomPort)";

                cmd.Parameters.Add(getSqlParameter("@UseCustomPort", SqlDbType.NVarChar, 50, value.UseCustomPort == true ? "1" : "0"));

                i = i + cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailAddrApc' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailAddrApc " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailAddrApc' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailAddrApc', @EmailAddrApc)";

                cmd.Parameters.Add(getSqlParameter("@EmailAddrApc", SqlDbType.NVarChar, 50, value.EmailAddressUPS));
                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailAddrIntel' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailAddrIntel " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailAddrIntel' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailAddrIntel', @EmailAddrIntel)";

                cmd.Parameters.Add(getSqlParameter("@EmailAddrIntel", SqlDbType.NVarChar, 50, value.EmailAddressIntel));


                i = i + cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailAddrReboot' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailAddrReboot " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailAddrReboot' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailAddrReboot', @EmailAddrReboot)";

                cmd.Parameters.Add(getSqlParameter("@EmailAddrReboot", SqlDbType.NVarChar, 50, value.EmailAddressReboot));
                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailAddrSMART' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailAddrSMART " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailAddrSMART' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailAddrSMART', @EmailAddrSMART)";

                cmd.Parameters.Add(getSqlParameter("@EmailAddrSMART", SqlDbType.NVarChar, 50, value.EmailAddressSMART));
                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailAddrSignal' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailAddrSignal " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailAddrSignal' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailAddrSignal', @EmailAddrSignal)";

                cmd.Parameters.Add(getSqlParameter("@EmailAddrSignal", SqlDbType.NVarChar, 50, value.EmailAddressSignalLoss));
                i = i + cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='AutoEmail' " +
                                  "          AND OptionName = 'EmailFreqMinutes' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailFrequency " +
                                  "   WHERE OptionCatagory='AutoEmail' " +
                                  "   AND OptionName = 'EmailFreqMinutes' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('AutoEmail', 'EmailFreqMinutes', @EmailFrequency)";

                cmd.Parameters.Add(getSqlParameter("@EmailFrequency", SqlDbType.NVarChar, 50, value.EmailFrequency.ToString()));
                i = i + cmd.ExecuteNonQuery();


                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'SendFromAccount' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailSendAccount " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'SendFromAccount' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'SendFromAccount', @EmailSendAccount)";

                cmd.Parameters.Add(getSqlParameter("@EmailSendAccount", SqlDbType.NVarChar, 50, value.SendFromAccount));
                i = i + cmd.ExecuteNonQuery();


                cmd.Parameters.Clear();

                cmd.CommandText = "IF EXISTS(SELECT OptionValue FROM Options " +
                                  "          WHERE OptionCatagory='Email' " +
                                  "          AND OptionName = 'SendFromPassword' ) " +
                                  "   UPDATE Options " +
                                  "   SET OptionValue=@EmailSendPassword " +
                                  "   WHERE OptionCatagory='Email' " +
                                  "   AND OptionName = 'SendFromPassword' ELSE " +
                                  "   INSERT INTO Options " +
                                  "   (OptionCatagory, OptionName, OptionValue)" +
                                  "  Values" +
                                  "  ('Email', 'SendFromPassword', @EmailSendPassword)";

                cmd.Parameters.Add(getSqlParameter("@EmailSendPassword", SqlDbType.NVarChar, 50, value.SendFromPassword));
                i = i + cmd.ExecuteNonQuery();

                // The commit is reached only after every statement has succeeded; any earlier
                // exception goes to the catch below.
                transaction.Commit();

                return i;
            }
            catch
            {
                try
                {
                    // If BeginTransaction itself failed, cmd.Transaction is still null and this
                    // call throws. The empty catch keeps that, or any other rollback failure, from
                    // replacing the original exception, which throw then rethrows.
                    cmd.Transaction.Rollback();
                }
                catch
                {
                }

                throw;
            }
            finally
            {
                if (!previouslyOpened)
                {
                    Close();
                }
            }
        }
        #endregion Email Settings

        #region Alarms and Triggers
        /// <summary>
        /// Imports Triggers from the server
        /// </summary>
        public List<Trigger> SelectTriggerSettings()
        {
            // Every column is read without a NULL check, so a NULL in any of them throws during
            // the read. ID and MaxAlarmTime must be int; the cameras, Frequency and MaxTime must
            // be smallint.
            using (SqlCommand command = new SqlCommand("Select ID,Camera1,Camera2,Camera3,Camera4,NormallyClosed,"+
                                                       "MaxAlarmTime, AlarmName,EmailStart,EmailEnd,Frequency,MaxTime,ToAddress " +
                                                       "From Triggers", m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<Trigger> settings = new List<Trigger>();
                            Trigger temp;

                            while (reader.Read())
                            {
                                temp = new Trigger();

                                temp.ID = reader.GetInt32(0);
                                temp.Camera1 = reader.GetInt16(1);
                                temp.Camera2 = reader.GetInt16(2);
                                temp.Camera3 = reader.GetInt16(3);
                                temp.Camera4 = reader.GetInt16(4);
                                temp.NormallyClosed = reader.GetBoolean(5);
                                temp.MaxAlarmTime = reader.GetInt32(6);
                                temp.AlarmName = reader.GetString(7);

                                temp.EmailStart = reader.GetDateTime(8);
                                temp.EmailEnd = reader.GetDateTime(9);
                                temp.Frequency = reader.GetInt16(10);
                                temp.MaxTime = reader.GetInt16(11);
                                temp.ToAddress = reader.GetString(12);

                                settings.Add(new Trigger(temp));
                            }
                            return settings;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Saves trigger settings
        /// </summary>
        /// <param name="list"></param>
        public int SaveTriggerSettings(List<Trigger> list)
        {
            // Upserts keyed on ID. Only the name, the four cameras, NormallyClosed and
            // MaxAlarmTime are written, so the email and frequency columns that
            // SelectTriggerSettings reads keep their values on update and are not set on insert.
            string cmdText = "IF EXISTS(Select ID From Triggers Where ID=@ID) " +
                        "  Update Triggers Set  " +
                        "  AlarmName=@AlarmName,Camera1=@Camera1,Camera2=@Camera2,Camera3=@Camera3,  " +
                        "  Camera4=@Camera4,NormallyClosed=@NormallyClosed,MaxAlarmTime=@MaxAlarmTime  " +
                        "  Where ID=@ID ELSE  " +
                        "  Insert Into Triggers " +
                        " (ID,AlarmName,Camera1,Camera2,Camera3,Camera4,NormallyClosed,MaxAlarmTime) " +
                        " Values " +
                        " (@ID,@AlarmName,@Camera1,@Camera2,@Camera3,@Camera4,@NormallyClosed,@MaxAlarmTime)";

            bool previouslyOpened = EnsureOpen();
            int i = 0;
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.Connection = m_connection;
                SqlTransaction transaction = m_connection.BeginTransaction();
                cmd.Transaction = transaction;

                cmd.CommandText = cmdText;
                // Parameters are created once with placeholder values, and only their Value is
                // replaced for each trigger, so one command serves the whole list.
                cmd.Parameters.Add(getSqlParameter("@ID", SqlDbType.Int, 8, 0));
                cmd.Parameters.Add(getSqlParameter("@AlarmName", SqlDbType.NVarChar, 25, string.Empty));
                cmd.Parameters.Add(getSqlParameter("@Camera1", SqlDbType.SmallInt, 4, 0));
                cmd.Parameters.Add(getSqlParameter("@Camera2", SqlDbType.SmallInt, 4, 0));
                cmd.Parameters.Add(getSqlParameter("@Camera3", SqlDbType.SmallInt, 4, 0));
                cmd.Parameters.Add(getSqlParameter("@Camera4", SqlDbType.SmallInt, 4, 0));
                cmd.Parameters.Add(getSqlParameter("@NormallyClosed", SqlDbType.Bit, 1, 0));
                cmd.Parameters.Add(getSqlParameter("@MaxAlarmTime", SqlDbType.Int, 8, 0));

                // All triggers share one transaction, so an exception on any item rolls back the
                // ones already written. An empty list commits nothing and returns 0.
                for (int intCnt = 0; intCnt < list.Count; intCnt++)
                {
                    cmd.Parameters["@ID"].Value = list[intCnt].ID;
                    cmd.Parameters["@AlarmName"].Value = list[intCnt].AlarmName;
                    cmd.Parameters["@Camera1"].Value = list[intCnt].Camera1;
                    cmd.Parameters["@Camera2"].Value = list[intCnt].Camera2;
                    cmd.Parameters["@Camera3"].Value = list[intCnt].Camera3;
                    cmd.Parameters["@Camera4"].Value = list[intCnt].Camera4;
                    cmd.Parameters["@NormallyClosed"].Value = list[intCnt].NormallyClosed == true ? 1 : 0;
                    cmd.Parameters["@MaxAlarmTime"].Value = list[intCnt].MaxAlarmTime;

                    i = i + cmd.ExecuteNonQuery();
                }

                transaction.Commit();

                return i;
            }
            catch
            {
                try
                {
                    cmd.Transaction.Rollback();
                }
                catch { }

                throw;
            }
            finally
            {
                if (!previouslyOpened)
                {
                    Close();
                }
            }
        }
        #endregion Alarms and Triggers

        #region PTZ
        /// <summary>
        /// Imports PTZ Camera Settings from the Database.
        /// </summary>
        /// <returns>A PTZCamera</returns>
        public List<PTZType> SelectPTZCameraSetting(bool bOnlyInUse)
        {
            string cmdText;
            // When bOnlyInUse is true, each PTZ type used by at least one camera with PTZ above 0
            // is returned once, because of DISTINCT, and in no set order. Otherwise every type is
            // returned, ordered by name.
            if (bOnlyInUse)
            {
                cmdText = "SELECT distinct \n" 
                        + "  c.[PTZID] \n" 
                        + ", c.[PtzName] \n"
                        + ", c.[ComPort] \n" 
                        + ", c.[BaudRate] \n" 
                        + ", c.[Parity] \n" 
                        + ", c.[DataBitValue] \n" 
                        + ", c.[StopBitValue] \n"
                        + "FROM [dbo].[Cameras], [dbo].[PTZTYPES] c \n"
                        + "WHERE Cameras.PTZ > 0 AND Cameras.PTZ = c.PTZID";
            }
            else
            {
                cmdText = "Select PTZID,PTZName,ComPort,BaudRate,Parity,DataBitValue,StopBitValue From PtzTypes Order By PTZName";
            }
            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<PTZType> dts = new List<PTZType>();
                            PTZType tempDT;

                            while (reader.Read())
                            {
                                tempDT = new PTZType();

                                tempDT.PtzID = reader.GetInt32(0);
                                // NULL columns map to empty text or 0. BaudRate and StopBitValue
                                // are read with GetDecimal, so those columns must be decimal
                                // types.
                                tempDT.PtzName = reader.IsDBNull(1) == false ? reader.GetString(1) : string.Empty;
                                tempDT.ComPort = reader.IsDBNull(2) == false ? reader.GetInt32(2) : 0;
                                tempDT.BaudRate = reader.IsDBNull(3) == false ? reader.GetDecimal(3) : 0;
                                tempDT.Parity = reader.IsDBNull(4) == false ? reader.GetString(4) : string.Empty;
                                tempDT.DataBitValue = reader.IsDBNull(5) == false ? reader.GetInt32(5) : 0;
                                tempDT.StopBitValue = reader.IsDBNull(6) == false ? reader.GetDecimal(6) : 0;

                                dts.Add(new PTZType(tempDT));
                            }
                            return dts;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Updates values with defined criteria
        /// </summary>
        /// <param name="obj"></param>
        public int UpdatePTZSettings(PTZType obj)
        {
            // Updates only the serial settings and leaves PtzName unchanged; an unknown PTZID
            // updates no row.
            SqlCommand command = new SqlCommand("Update PTZTypes \n"
                                                 + "SET ComPort=@ComPort,BaudRate=@BaudRate, \n"
                                                 + "Parity=@Parity,DataBitValue=@DataBitValue,StopBitValue=@StopBitValue \n"
                                                 + "Where PTZID=@PTZID", m_connection);

            command.Parameters.Add(getSqlParameter("@PTZID", SqlDbType.Int, 8, obj.PtzID));
            command.Parameters.Add(getSqlParameter("@ComPort", SqlDbType.Int, 8, obj.ComPort));
            command.Parameters.Add(getSqlParameter("@BaudRate", SqlDbType.Decimal, 18, obj.BaudRate));
            // Parity is sent as a one-character NVarChar, so only its first character is kept.
            command.Parameters.Add(getSqlParameter("@Parity", SqlDbType.NVarChar, 1, obj.Parity));
            command.Parameters.Add(getSqlParameter("@DataBitValue", SqlDbType.Int, 8, obj.DataBitValue));
            command.Parameters.Add(getSqlParameter("@StopBitValue", SqlDbType.Decimal, 18, obj.StopBitValue));

            return ExecuteNonQuery(command);
        }
        #endregion PTZ

        #region Viewer Setup

        /// <summary>
        /// Imports the Camera Models list from the Database.
        /// </summary>
        /// <returns>A recordset of Camera Models</returns>
        public List<CameraModels> SelectCameraModels()
        {
            // create the query
            string selectText = "SELECT \n"
                              + "  a.[VendorID] \n"
                              + ", a.[VendorDesc] \n"
                              + ", a.[IPUtility] \n"
                              + ", a.[Enabled] \n"
                              + ", a.[Analog] \n"
                              + ", a.[Certified] \n"
                              + ", b.[ModelID] \n"
                              + ", b.[ModelDesc] \n"
                              + ", b.[Enabled] \n"
                              + ", b.[Certified] \n"
                              + ", b.[DualStream] \n"
                              + "FROM [dbo].[CameraModelsHdr] a LEFT OUTER JOIN [dbo].[CameraModelsDtl] b \n"
                              + "ON a.[VendorID] = b.[VendorID] ORDER BY a.[VendorDesc], b.[ModelDesc]";

            using (SqlCommand command = new SqlCommand(selectText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            // Rows arrive one per vendor and model pair, with NULL model columns
                            // for a vendor that has no models because of the LEFT OUTER JOIN. The
                            // loop folds them into one CameraModels per vendor by watching
                            // VendorID change from the previous row. For example, (V1,M1),
                            // (V1,M2), (V2,no model) gives V1 with two models and V2 with none.
                            List<CameraModels> dts = new List<CameraModels>();
                            List<CameraModel> ct = new List<CameraModel>();
                            CameraModel tempCT;
                            Int32 iVendor = 0;
                            Int32 iVendorTemp = 0;
                            CameraModels tempDT = new CameraModels();

                            while (reader.Read())
                            {
                                iVendor = reader.GetInt32(0);
                                if (iVendor != iVendorTemp)
                                {
                                    // iVendorTemp is 0 only before the first row, so nothing is
                                    // flushed then. Later changes push the finished vendor, then
                                    // create a new model list and CameraModels so the next
                                    // vendor's models do not land in the finished one.
                                    if (iVendorTemp > 0)
                                    {
                                        tempDT.CameraModel = ct;
                                        dts.Add(new CameraModels(tempDT));
                                        ct = null;
                                        ct = new List<CameraModel>();
                                        tempDT = null;
                                        tempDT = new CameraModels();
                                    }

                                    tempDT.ID = iVendor;
                                    tempDT.Description = reader.GetString(1);
                                    tempDT.Utility = reader.IsDBNull(2)?string.Empty:reader.GetString(2);
                                    tempDT.Enabled = reader.GetBoolean(3);
                                    tempDT.Analog = reader.GetBoolean(4);
                                    tempDT.Certified = reader.GetBoolean(5);
                                }
                                iVendorTemp = reader.GetInt32(0);
                                if (!reader.IsDBNull(6))
                                {
                                    tempCT = new CameraModel();
                                    tempCT.ID = reader.GetInt32(6);
                                    tempCT.Description = reader.GetString(7);
                                    // A model of a disabled vendor is always marked disabled,
                                    // whatever its own Enabled column says.
                                    if (tempDT.Enabled == false)
                                    { tempCT.Enabled = false; }
                                    else
                                    { tempCT.Enabled = reader.GetBoolean(8); }

                                    tempCT.Certified = reader.GetBoolean(9);
                                    tempCT.DualStreamSupport = reader.GetBoolean(10);

                                    ct.Add(new CameraModel(tempCT));
                                }



                            }
                            // The last vendor is flushed after the loop. With no rows at all, this
                            // still appends one CameraModels holding default values and an empty
                            // model list.
                            tempDT.CameraModel = ct;
                            dts.Add(new CameraModels(tempDT));
                            return dts;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }
        #endregion Viewer Setup


        #region Serial Settings
        /// <summary>
        /// Imports SerialDataType from the Database.
        /// </summary>
        /// <returns>A SerialDataType</returns>
        public List<SerialDataType> SelectSerialDataSetting()
        {
            // Rows are ordered by ComPort. BaudRate, Parity, DataBitValue, StopBitValue and the
            // terminal number are read as strings, so those columns must be character types; NULLs
            // become empty strings or 0.
            string cmdText = "Select ComPort,Description,Enabled,Camera1,Camera2,Camera3,Camera4,BaudRate,Parity,DataBitValue,StopBitValue,terminalNumber,comPortUseType From SerialDataSettings Order By ComPort";

            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<SerialDataType> dts = new List<SerialDataType>();
                            SerialDataType tempDT;

                            while (reader.Read())
                            {
                                tempDT = new SerialDataType();

                                tempDT.ComPort = reader.GetInt32(0);
                                tempDT.Description = reader.IsDBNull(1) == false ? reader.GetString(1) : string.Empty;
                                tempDT.Enabled = reader.GetBoolean(2);
                                tempDT.Camera1 = reader.IsDBNull(3) == false ? reader.GetInt32(3) : 0;
                                tempDT.Camera2 = reader.IsDBNull(4) == false ? reader.GetInt32(4) : 0;
                                tempDT.Camera3 = reader.IsDBNull(5) == false ? reader.GetInt32(5) : 0;
                                tempDT.Camera4 = reader.IsDBNull(6) == false ? reader.GetInt32(6) : 0;
                                tempDT.BaudRate = reader.IsDBNull(7) == false ? reader.GetString(7) : string.Empty;
                                tempDT.Parity = reader.IsDBNull(8) == false ? reader.GetString(8) : string.Empty;
                                tempDT.DataBitValue = reader.IsDBNull(9) == false ? reader.GetString(9) : string.Empty;
                                tempDT.StopBitValue = reader.IsDBNull(10) == false ? reader.GetString(10) : string.Empty;
                                tempDT.TerminalNumber = reader.IsDBNull(11) == false ? reader.GetString(11) : string.Empty;
                                tempDT.ComPortUseType = reader.IsDBNull(12) == false ? reader.GetInt32(12) : 0;

                                dts.Add(new SerialDataType(tempDT));
                            }
                            return dts;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Imports SerialData from the Database.
        /// </summary>
        /// <returns>A SerialData</returns>
        public List<SerialData> SelectSerialData(DateTime fromDateTime, DateTime toDateTime, List<Int32> listComPort)
        {
            // BETWEEN includes both endpoints. Port numbers are written straight into the SQL
            // text, and since they are Int32 values only their number text is added. A null or
            // empty list leaves ports unfiltered, while [1, 3] adds ' AND ComPort IN (1,3)'.
            string cmdText = "Select ComPort,DateTime,SerialData From SerialData WHERE DateTime BETWEEN @fromDateTime AND @toDateTime";
            
            if (listComPort != null && listComPort.Count > 0)
            {
                cmdText += " AND ComPort IN (";

                foreach (Int32 port in listComPort)
                {
                    cmdText += port + ",";
                }

                cmdText = cmdText.TrimEnd(new char[] { ',' });
                cmdText += ")";
            }

            cmdText += " ORDER BY ComPort, DateTime" ;


            using (SqlCommand command = new SqlCommand(cmdText, m_connection))
            {
                // Both dates keep their time of day, so the range runs between the exact instants
                // passed.
                command.Parameters.Add(getSqlParameter("@fromDateTime", SqlDbType.DateTime, 8, fromDateTime));
                command.Parameters.Add(getSqlParameter("@toDateTime", SqlDbType.DateTime, 8, toDateTime));

                bool previouslyOpened = EnsureOpen();

                try
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<SerialData> dts = new List<SerialData>();
                            SerialData tempDT;

                            while (reader.Read())
                            {
                                tempDT = new SerialData();

                                tempDT.ComPort = reader.GetInt32(0);
                                tempDT.DateTime = reader.GetDateTime(1);
                                tempDT.Data = reader.IsDBNull(2) == false ? reader.GetString(2) : string.Empty;
                                
                                dts.Add(new SerialData(tempDT));
                            }
                            return dts;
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
                    if (!previouslyOpened)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Updates values with defined criteria
        /// </summary>
        /// <param name="obj"></param>
        public int UpdateSerialDataSettings(SerialDataType obj)
        {
            SqlCommand command = new SqlCommand("spSaveSerialDataSettings",m_connection);

            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@comPort", obj.ComPort);
            command.Parameters.AddWithValue("@description", obj.Description);
            command.Parameters.AddWithValue("@enabled", obj.Enabled);
            command.Parameters.AddWithValue("@camera1", obj.Camera1);
            command.Parameters.AddWithValue("@camera2", obj.Camera2);
            command.Parameters.AddWithValue("@camera3", obj.Camera3);
            command.Parameters.AddWithValue("@camera4", obj.Camera4);
            command.Parameters.AddWithValue("@baudRate", obj.BaudRate);
            command.Parameters.AddWithValue("@parity", obj.Parity);
            command.Parameters.AddWithValue("@dataBitValue", obj.DataBitValue);
            command.Parameters.AddWithValue("@stopBitValue", obj.StopBitValue);
            // Leading zeros are stripped from the terminal number, so '007' is sent as '7' and
            // '000' as an empty string. AddWithValue infers each SQL type from the .NET type of
            // the value.
            command.Parameters.AddWithValue("@terminalNumber", obj.TerminalNumber.TrimStart(new char[] { '0' }));
            command.Parameters.AddWithValue("@comPortUseType", obj.ComPortUseType);
            
            return ExecuteNonQuery(command);
        }


        /// <summary>
        /// Delete serial com port settings and all associated data that has been imported on to this HVR for this port.
        /// </summary>
        /// <param name="portsToDelete"></param>
        public int deleteDataSettings(List<Int32> portsToDelete)
        {
            // One command is reused for every port, with only the value of @comPort changed. The
            // return value is the count from the last call only, or 0 when the list is empty.
            Int32 retVal = 0;

            SqlCommand command = new SqlCommand("spDeleteSerialDataSettings", m_connection);

            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue("@comPort", 0);

            foreach (Int32 comPort in portsToDelete)
            {
                command.Parameters["@comPort"].Value = comPort;
                retVal = ExecuteNonQuery(command);
            }

            return retVal;
        }

        #endregion Serial Settings

        #region Data Modification
        /// <summary>
        /// Clears the data by truncating the File history table.
        /// </summary>
        public Int32 ClearData()
        {
            Int32 result = 0;

            // TRUNCATE removes every FileData row, including the archive delete dates read by
            // SelectArchiveSettings and the start dates read by SelectFileDataStartDate.
            string cmdText = "TRUNCATE TABLE FileData";
            using (SqlCommand cmd = new SqlCommand(cmdText, m_connection))
            {
                cmd.CommandType = CommandType.Text;
                result = this.ExecuteNonQuery(cmd);
                return result;
            }
        }
        #endregion Data Modification

    }
}
