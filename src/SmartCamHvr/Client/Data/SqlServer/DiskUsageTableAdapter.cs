/*
 * Reads and writes drive data in SQL Server as DiskUsage and related objects. It covers configured
 * data locations in DataLocations, recording date bounds and per-camera or per-hour totals from
 * FileData and vVideoFileData, and rows of SMARTDriveLog. Each reading method builds a SqlCommand
 * on the shared m_connection, calls EnsureOpen, reads rows into a list, and in finally closes the
 * reader and calls Close only when EnsureOpen returned false. SetSMARTDriveHistory takes the
 * configured drives from SelectAll and inserts one log row per drive on m_transaction, and
 * SelectSMARTDriveHistory and SelectSMARTDriveHistoryData read those rows back.
 * GetAvailableSystemDrives lists local drives without the database, and UpdateDrive adds or
 * removes one DataLocations entry.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using log4net;
using BelriMex.SmartCamHvr.Client.Data;
namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal sealed class DiskUsageTableAdapter : SqlTableAdapter
    {
        public DiskUsageTableAdapter()
        {
        }

        public DiskUsageTableAdapter(SqlConnection connection)
            : base(connection)
        {
        }

        public DiskUsageTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }

        /// <summary>
        /// Loads every DataLocations row as a DiskUsage, passing true as the third constructor
        /// argument; SetSMARTDriveHistory takes the values it logs from the objects this returns.
        /// </summary>
        public List<DiskUsage> SelectAll()
        {
            // Only DriveLetter and Enabled are read, in that order, matching the column positions
            // NewOption expects.
            using (SqlCommand selectCommand = new SqlCommand("SELECT DriveLetter,Enabled FROM DataLocations", m_connection))
            {
                return ExecuteReader(selectCommand, true);
            }
        }
        /// <summary>
        /// Same query and result shape as SelectAll, differing only in passing false as the third
        /// DiskUsage constructor argument.
        /// </summary>
        public List<DiskUsage> GetDriveList()
        {
            using (SqlCommand selectCommand = new SqlCommand("SELECT DriveLetter,Enabled FROM DataLocations", m_connection))
            {
                return ExecuteReader(selectCommand, false);
            }
        }
        public DateTime SelectEarliestRecordedDate()
        {
            // MIN over no matching rows gives NULL, which ISNULL replaces with the fixed 1/1/1900
            // date, so an empty result returns that date instead of failing in GetDateTime; only
            // rows whose ArchiveDeleteDate is NULL count.
            using (SqlCommand selectCommand = new SqlCommand("Select ISNULL(MIN(StartDate),'1/1/1900') From FileData where ArchiveDeleteDate is NULL", m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            // An aggregate without GROUP BY yields one row, so this DateTime.Now
                            // value is returned only if the reader yields no row at all.
                            DateTime dtDate = System.DateTime.Now;
                            if (reader.Read())
                            {
                                dtDate = reader.GetDateTime(0);
                            }
                            return dtDate;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // Close is skipped when EnsureOpen returned true, and otherwise runs even if
                    // the read throws.
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }
        }
        public DateTime SelectLatestRecordedDate()
        {
            // Unlike the earliest date, this maximum has no ArchiveDeleteDate filter, so archived
            // rows count too; an empty FileData table gives the 1/1/1900 fallback.
            using (SqlCommand selectCommand = new SqlCommand("Select ISNULL(Max(StartDate),'1/1/1900') From FileData", m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            DateTime dtDate = System.DateTime.Now;
                            if (reader.Read())
                            {
                                dtDate = reader.GetDateTime(0);
                            }
                            return dtDate;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Returns one frame total per camera assigned to UserID, in ascending camera id order but
        /// without the ids, so callers must line up positions with a camera list in the same order.
        /// The first SELECT sums framecount per camera from vVideoFileData within dtStart..dtEnd
        /// inclusive; the UNION adds a 0 row for each of the user's cameras with no FileData row in
        /// that range. With bEnableCamerasOnly true, {1} becomes "and c.enabled = 1" in both
        /// halves, so disabled cameras drop out of both.
        /// </summary>
        public List<int> SelectFPH(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {

            // Dates go into the SQL as quoted DateTime.ToString text in the current culture's
            // format, so SQL Server has to parse them in that form.
            string commandString =
                string.Format("select c.cameraid, coalesce(sum(f.framecount),0) from cameras c inner JOIN USERCAMERAS UC ON  c.CAMERAID=UC.CAMERAID inner join vVideoFileData f " +
                "on c.cameraid = f.cameraid where UC.USERID = {0} {1} and f.startdate >= '{2}' and f.startdate <='{3}' " +
                "group by c.cameraid union select c.cameraid, 0 from cameras c inner JOIN USERCAMERAS UC ON  c.CAMERAID=UC.CAMERAID " +
                "where c.cameraid not in (select cameraid from filedata where startdate >='{2}' and startdate <='{3}') " +
                " And UC.USERID = {0} {1} order by c.cameraid ",
                UserID, bEnableCamerasOnly ? "and c.enabled = 1" : string.Empty, dtStart.ToString(), dtEnd.ToString());

            using (SqlCommand selectCommand = new SqlCommand(commandString, m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            List<int> returnlist = new List<int>();
                            while (reader.Read())
                            {
                                // Column 0, the camera id, is passed over; only the sum is kept.
                                returnlist.Add(reader.GetInt32(1));
                            }
                            return returnlist;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Builds one bucket per clock hour from dtStart to dtEnd, each FrameCount starting at 0,
        /// then fills in sums for camera nCameraID; hours with no video stay 0. Both ends are first
        /// cut to the whole hour: dtStart 10:45 and dtEnd 13:10 give 13:00 - 10:00 = 3 hours and 4
        /// buckets whose DtHour values are 10:45, 11:45, 12:45 and 13:45, since each bucket is
        /// dtStart plus i hours.
        /// </summary>
        public List<FPHByCamera> SelectFPHByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {

            // If dtEnd lies one hour before dtStart the list is empty; two or more hours before,
            // the capacity turns negative and the List constructor throws
            // ArgumentOutOfRangeException.
            TimeSpan tsDiff = dtEnd.Date.AddHours(dtEnd.Hour).Subtract(dtStart.Date.AddHours(dtStart.Hour));
            // The hour buckets come from TimeSpan.TotalHours, the whole range in hours.
            // A range of 1 day 3 hours gives 27 hours, so 28 buckets. Ranges over 24 hours
            // therefore get one bucket per hour spanned.
            List<FPHByCamera> returnlist = new List<FPHByCamera>((int)tsDiff.TotalHours + 1);
            for (int i = 0; i <= (int)tsDiff.TotalHours; i++)
            {
                returnlist.Add(new FPHByCamera(dtStart.AddHours(i), 0));
            }

            // Rows are grouped by calendar date and hour of StartDate, so each bucket receives at
            // most one row; the range filter uses the exact dtStart and dtEnd rather than the
            // hour-cut values, so a partial first or last hour counts only frames inside the
            // range.
            string commandString =
                string.Format("SELECT DATEPART(hh, f.startdate),COALESCE(SUM(f.framecount),0),convert(nvarchar,f.StartDate,101) FROM Cameras c INNER JOIN vVideoFileData f " +
                "on c.CameraId = f.CameraId and f.StartDate >='{0}' and f.StartDate <='{1}' and c.CameraId = {2} GROUP BY " + 
                "DATEPART(hh, StartDate),convert(nvarchar,f.StartDate,101)",
                dtStart.ToString(), dtEnd.ToString(), nCameraID);

            using (SqlCommand selectCommand = new SqlCommand(commandString, m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                // The key is rebuilt from the mm/dd/yyyy date (style 101) plus the
                                // hour, and is matched to the DtHour bucket with the same date
                                // and hour, ignoring the bucket's minutes and seconds.
                                DateTime dtTemp = DateTime.Parse(reader.GetString(2) + " " + new TimeSpan(reader.GetInt32(0), 0, 0));
                                int n = returnlist.FindIndex(delegate(FPHByCamera s)
                                {
                                    if (s.DtHour.Date == dtTemp.Date && s.DtHour.Hour == dtTemp.Hour)
                                    {
                                        return true;
                                    }
                                    else
                                        return false;
                                });
                                // FindIndex returns -1 when no bucket matches the database hour,
                                // and such rows are skipped.
                                if (n >= 0)
                                    returnlist[n].FrameCount = reader.GetInt32(1);
                            }
                            return returnlist;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Same camera list, order and UNION shape as SelectFPH, but it sums videolength instead of
        /// framecount.
        /// </summary>
        public List<int> SelectFileSize(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {
            string commandString = 
                string.Format("select c.cameraid, coalesce(sum(f.videolength),0) from cameras c inner JOIN USERCAMERAS UC ON  c.CAMERAID=UC.CAMERAID inner join vVideoFileData f " +
                "on c.cameraid = f.cameraid where UC.USERID = {0} {1} and f.startdate >= '{2}' and f.startdate <='{3}' " +
                "group by c.cameraid union select c.cameraid, 0 from cameras c inner JOIN USERCAMERAS UC ON  c.CAMERAID=UC.CAMERAID " + 
                "where c.cameraid not in (select cameraid from filedata where startdate >='{2}' and startdate <='{3}') " +
                " And UC.USERID = {0} {1} order by c.cameraid ",
                UserID, bEnableCamerasOnly ? "and c.enabled = 1" : string.Empty, dtStart.ToString(), dtEnd.ToString());

            using (SqlCommand selectCommand = new SqlCommand(commandString, m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            List<int> returnlist = new List<int>();
                            while (reader.Read())
                            {
                                // The sum is read as a decimal, divided by 1024 and truncated by
                                // the int cast: 5,000,000 gives 4882.8125, stored as 4882.
                                returnlist.Add((int)(reader.GetDecimal(1) / 1024));
                            }
                            return returnlist;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }
        }
        /// <summary>
        /// Hour-bucket counterpart of SelectFileSize for one camera, built like SelectFPHByCamera
        /// with the same bucket rules; FPHByCamera is reused here, so FrameCount holds the scaled
        /// size rather than a frame count.
        /// </summary>
        public List<FPHByCamera> SelectFileSizeByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {

            TimeSpan tsDiff = dtEnd.Date.AddHours(dtEnd.Hour).Subtract(dtStart.Date.AddHours(dtStart.Hour));
            // As with the frame counts, the bucket count uses TimeSpan.TotalHours, so the whole
            // range counts.
            List<FPHByCamera> returnlist = new List<FPHByCamera>((int)tsDiff.TotalHours + 1);
            for (int i = 0; i <= (int)tsDiff.TotalHours; i++)
            {
                returnlist.Add(new FPHByCamera(dtStart.AddHours(i), 0));
            }

            // As in the frame query, one row comes back per date and hour, filtered on the exact
            // range bounds.
            string commandString =
                string.Format("SELECT DATEPART(hh, f.startdate),COALESCE(SUM(f.videolength),0),convert(nvarchar,f.StartDate,101) FROM Cameras c INNER JOIN vVideoFileData f on c.CameraId = f.CameraId and " +
                "f.StartDate >='{0}' and f.StartDate <='{1}' and c.CameraId = {2} GROUP BY DATEPART(hh, StartDate),convert(nvarchar,f.StartDate,101)",
                dtStart.ToString(), dtEnd.ToString(), nCameraID);

            using (SqlCommand selectCommand = new SqlCommand(commandString, m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                // The parsed date and hour must match a bucket's DtHour date and hour.
                                // Otherwise FindIndex returns -1 and the row is skipped.
                                DateTime dtTemp = DateTime.Parse(reader.GetString(2) + " " + new TimeSpan(reader.GetInt32(0), 0, 0));
                                int n = returnlist.FindIndex(
                                    delegate(FPHByCamera s)
                                    {
                                        if (s.DtHour.Date == dtTemp.Date && s.DtHour.Hour == dtTemp.Hour)
                                            return true;
                                        else
                                            return false;
                                    });
                                // The same truncating division by 1024 as in SelectFileSize
                                // applies, so any hourly sum below 1024 is stored as 0.
                                if (n >= 0)
                                    returnlist[n].FrameCount = (int)(reader.GetDecimal(1) / 1024);
                            }
                            return returnlist;

                        }// try
                        finally
                        {
                            reader.Close();
                        }// finally
                    } // using

                }// try
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }

        }
        /// <summary>
        /// Lists each distinct pair of drive letter and serial number logged in SMARTDriveLog,
        /// ordered by letter; a letter that has carried two serial numbers appears twice. These
        /// pairs match the letter and serial filter of SelectSMARTDriveHistoryData.
        /// </summary>
        public List<SMARTDriveHistory> SelectSMARTDriveHistory()
        {
            string commandString = "SELECT DISTINCT DriveLetter, SerialNumber From SMARTDriveLog ORDER BY DriveLetter";

            using (SqlCommand selectCommand = new SqlCommand(commandString, m_connection))
            {
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            List<SMARTDriveHistory> returnlist = new List<SMARTDriveHistory>();
                            while (reader.Read())
                            {
                                // Both columns are read with GetString, so a NULL letter or serial
                                // number throws.
                                returnlist.Add(new SMARTDriveHistory(reader.GetString(0), reader.GetString(1)));
                            }
                            return returnlist;

                        }// try
                        finally
                        {
                            reader.Close();
                        }// finally
                    } // using
                }// try
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }

        }
        /// <summary>
        /// Reads SMARTDriveLog rows, newest first and then by letter, into DiskUsage objects, with
        /// optional date bounds and an optional drive filter. The start bound applies when
        /// bUsedtStart is true and the end bound when bUsedtEnd is true; either, both or neither
        /// may be set.
        /// </summary>
        public List<DiskUsage> SelectSMARTDriveHistoryData(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, string sDriveLetter, string sSerialNumber)
        {
            string commandString = "SELECT DriveLetter,EventDateTime,SerialNumber,Temperature,Reallocated,PowerCycle,WriteError,EFD,LFD FROM SmartDriveLog";
            bool bFilterDrive = false;
            // The end bound has 23:59:59 added so a midnight dtEnd covers its whole day: 5 March
            // 00:00 becomes 5 March 23:59:59. The start bound is used exactly as given.
            if (bUsedtStart)
                if (bUsedtEnd)
                    commandString = commandString + " WHERE EventDateTime >= '" + dtStart.ToString() + "' AND EventDateTime <= '" + dtEnd.Add(new TimeSpan(23, 59, 59)).ToString() + "'";
                else
                    commandString = commandString + " WHERE EventDateTime >= '" + dtStart.ToString() + "'";
            else
                if (bUsedtEnd)
                    commandString = commandString + " WHERE EventDateTime <= '" + dtEnd.Add(new TimeSpan(23, 59, 59)).ToString() + "'";
            // Drive filtering applies only when sDriveLetter has non-blank text, and then both
            // letter and serial must match; a null sSerialNumber is bound as an empty string and
            // matches only rows with an empty serial. A null sDriveLetter throws
            // NullReferenceException at Trim.
            if (sDriveLetter.Trim().Length > 0)
            {
                // The base query holds no WHERE, so one is found only when a date bound was added,
                // which decides between AND and WHERE.
                if (commandString.Contains("WHERE"))
                    commandString = commandString + " AND";
                else
                    commandString = commandString + " WHERE";
                commandString = commandString + " DriveLetter = @DriveLetter AND SerialNumber = @SerialNumber";
                bFilterDrive = true;
            }
            commandString = commandString + " ORDER BY EventDateTime DESC, DriveLetter";
            using (SqlCommand selectCommand = new SqlCommand(commandString, m_connection))
            {
                if (bFilterDrive)
                {
                    selectCommand.Parameters.AddWithValue("@DriveLetter", sDriveLetter);
                    selectCommand.Parameters.AddWithValue("@SerialNumber", sSerialNumber ?? string.Empty);
                }
                bool isOpen = EnsureOpen();
                try
                {
                    using (SqlDataReader reader = selectCommand.ExecuteReader())
                    {
                        try
                        {
                            List<DiskUsage> returnlist = new List<DiskUsage>();
                            while (reader.Read())
                            {
                                DiskUsage smartdisk = new DiskUsage();
                                smartdisk.DriveLetter = reader.GetString(0);
                                smartdisk.TimeStamp = reader.GetDateTime(1);
                                smartdisk.SerialNumber = reader.GetString(2);
                                // Temperature is an int column but a string property, so it is
                                // converted here; SetSMARTDriveHistory parses it back with
                                // float.Parse.
                                smartdisk.Temperature = reader.GetInt32(3).ToString();
                                smartdisk.ReallocatedSectors = reader.GetInt32(4);
                                smartdisk.PowerCycle = reader.GetInt32(5);
                                smartdisk.WriteError = reader.GetInt32(6);
                                // EFD and LFD come back as text; an empty string or "0" leaves
                                // FailureDate_E or FailureDate_L untouched, and any other value
                                // must parse as a date or DateTime.Parse throws.
                                if (reader.GetString(7) != string.Empty && reader.GetString(7) != "0")
                                    smartdisk.FailureDate_E = DateTime.Parse(reader.GetString(7));
                                if (reader.GetString(8) != string.Empty && reader.GetString(8) != "0")
                                    smartdisk.FailureDate_L = DateTime.Parse(reader.GetString(8));
                                // Size and model are not part of the log row, so they are set to
                                // zero and empty.
                                smartdisk.TotalSpace = 0;
                                smartdisk.UsedSpace = 0;
                                smartdisk.ModelNumber = string.Empty;
                                returnlist.Add(new DiskUsage(smartdisk));
                            }
                            return returnlist;

                        }// try
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            reader.Close();
                        }// finally
                    } // using
                }// try
                finally
                {
                    if (!isOpen)
                    {
                        Close();
                    }
                }
            }

        }
        /// <summary>
        /// Appends one SMARTDriveLog row per configured drive, stamped with the current time.
        /// SelectAll runs first and handles the connection by itself; each insert then goes through
        /// ExecuteNonQuery with m_connection and m_transaction. An exception on one drive stops the
        /// loop before the later drives.
        /// </summary>
        public void SetSMARTDriveHistory()
        {
            List<DiskUsage> dulist = this.SelectAll();
            for (int i = 0; i < dulist.Count; i++)
            {
                SqlCommand insertCommand = new SqlCommand("INSERT INTO [dbo].[SMARTDriveLog] " +
                  "( DriveLetter, EventDateTime, SerialNumber, Temperature, Reallocated, PowerCycle, WriteError, EFD, LFD " +
                  ") " +
                  "VALUES " +
                  " ( @DriveLetter " +
                  ", @EventDateTime " +
                  ", @SerialNumber " +
                  ", @Temperature " +
                  ", @Reallocated " +
                  ", @PowerCycle " +
                  ", @WriteError " +
                  ", @EFD " +
                  ", @LFD " +
                  ")",
                    m_connection, m_transaction);
                // The SMARTDriveHistoryParameter factories supply the parameter objects and values
                // are then set by name, so each factory's parameter name must equal the
                // placeholder in the INSERT text, since indexing by a missing name throws.
                insertCommand.Parameters.AddRange(new SqlParameter[] {
                   SMARTDriveHistoryParameter.DriveLetter(),
                   SMARTDriveHistoryParameter.EventDateTime(),
                   SMARTDriveHistoryParameter.SerialNumber(),
                   SMARTDriveHistoryParameter.Temperature(),
                   SMARTDriveHistoryParameter.Reallocated(),
                   SMARTDriveHistoryParameter.PowerCycle(),
                   SMARTDriveHistoryParameter.WriteError(),
                   SMARTDriveHistoryParameter.EFD(),
                   SMARTDriveHistoryParameter.LFD()});
                insertCommand.Parameters["@DriveLetter"].Value = dulist[i].DriveLetter;
                // The event time is sent as DateTime.Now text in the current culture's format, not
                // as a DateTime value.
                insertCommand.Parameters["@EventDateTime"].Value = DateTime.Now.ToString();
                insertCommand.Parameters["@SerialNumber"].Value = dulist[i].SerialNumber;
                // Temperature is held as a string; float.Parse and the int cast truncate it, so
                // "37.8" is logged as 37, and text that does not parse throws.
                insertCommand.Parameters["@Temperature"].Value = (int)(float.Parse(dulist[i].Temperature));
                insertCommand.Parameters["@Reallocated"].Value = dulist[i].ReallocatedSectors;
                insertCommand.Parameters["@PowerCycle"].Value = dulist[i].PowerCycle;
                insertCommand.Parameters["@WriteError"].Value = dulist[i].WriteError;
                // Failure dates are stored as their ToString text, which
                // SelectSMARTDriveHistoryData later parses back unless it is empty or "0".
                insertCommand.Parameters["@EFD"].Value = dulist[i].FailureDate_E.ToString();
                insertCommand.Parameters["@LFD"].Value = dulist[i].FailureDate_L.ToString();
                this.ExecuteNonQuery(insertCommand);
            }
        }
        #region Private Methods
        /// <summary>
        /// Shared reader for SelectAll and GetDriveList: each row becomes a DiskUsage through
        /// NewOption, with the flag passed through unchanged.
        /// </summary>
        private List<DiskUsage> ExecuteReader(SqlCommand command, bool bLoadSMARTInfo)
        {
            bool isOpen = EnsureOpen();
            try
            {
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    try
                    {
                        List<DiskUsage> returnlist = new List<DiskUsage>();
                        while (reader.Read())
                        {
                            returnlist.Add(NewOption(reader, bLoadSMARTInfo));
                        }
                        return returnlist;
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            finally
            {
                if (!isOpen)
                {
                    Close();
                }
            }
        }

        /// <summary>
        /// Column 0 must be text and is trimmed of surrounding whitespace, column 1 must be a bit
        /// for GetBoolean; a NULL in either throws.
        /// </summary>
        private DiskUsage NewOption(SqlDataReader reader, bool bLoadSMARTInfo)
        {
            return new DiskUsage(reader.GetString(0).Trim(), reader.GetBoolean(1), bLoadSMARTInfo);
        }
        #endregion
        /// <summary>
        /// Lists every logical drive of the local machine, as Environment.GetLogicalDrives returns
        /// them, such as "C:\", without reading DataLocations. Each entry gets true where NewOption
        /// passes the Enabled column, and false as the third argument.
        /// </summary>
        public List<DiskUsage> GetAvailableSystemDrives()
        {
            string[] DLetters = Environment.GetLogicalDrives();
            List<DiskUsage> dlocusagelist = new List<DiskUsage>();

            for (int i = 0; i < DLetters.Length; i++)
            {
                dlocusagelist.Add(new DiskUsage(DLetters[i], true, false));
            }
            return dlocusagelist;
        }

        /// <summary>
        /// Adds or removes a DataLocations row for strDriveLetter and reports whether any row
        /// changed. Removal deletes every row with that letter, so removing an unknown letter
        /// returns false. A null letter is bound as an empty string.
        /// </summary>
        public bool UpdateDrive(string strDriveLetter, bool bRemove)
        {
            bool bRet = false;
            string strSQL;

            if (bRemove)
            {
                strSQL = "DELETE FROM DataLocations WHERE DriveLetter = @DriveLetter";
            }
            else
            {
                // Only the letter is a parameter; the fixed values are formatted into the text,
                // giving Values (@DriveLetter, 'SCR\', 98, 0) for Directory, MaxUsage and
                // Sequence.
                strSQL = string.Format("INSERT INTO DataLocations (DriveLetter, Directory, MaxUsage, Sequence) Values (@DriveLetter, '{0}', {1}, {2});", "SCR\\", (int)(98), 0);
            }

            SqlCommand cmd = new SqlCommand(strSQL, m_connection);
            cmd.Parameters.AddWithValue("@DriveLetter", strDriveLetter ?? string.Empty);

            bool isOpen = EnsureOpen();
            try
            {
                // ExecuteNonQuery returns the affected row count; anything above zero counts as
                // success.
                int iResult = cmd.ExecuteNonQuery();

                if (iResult > 0)
                    bRet = true;
            }
            finally
            {
                if (!isOpen)
                {
                    Close();
                }
            }
            return bRet;

        }
    }
}
