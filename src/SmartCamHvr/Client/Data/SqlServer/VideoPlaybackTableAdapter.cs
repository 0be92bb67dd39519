/*
 * Reads and writes video clip, bookmark and per-user default camera data in SQL Server through
 * m_connection from the SqlTableAdapter base. Most methods call EnsureOpen, run one command, map
 * each row into a new record object, and in finally call Close only when the flag from EnsureOpen
 * is false. Queries that take a camera list add one numbered parameter per ID to an IN clause.
 * Saving bookmarks inserts a header, reads its identity value, and then inserts one detail row per
 * camera, all inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.Common;
using BelriMex.Utilities;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    #region Video_PlaybackTable

    internal sealed class VideoPlaybackTableAdapter : SqlTableAdapter
    {
        #region "Default Constructor.."
        public VideoPlaybackTableAdapter() { }

        public VideoPlaybackTableAdapter(SqlConnection connection)
            : base(connection)
        {
        }

        public VideoPlaybackTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }
        #endregion
        /// <summary>
        /// Returns clips whose StartDate lies between the two bounds, optionally limited to clips
        /// not yet past ArchiveDeleteDate and to the given cameras. SingleCamera changes only the
        /// sort order: by camera then time, or by time then camera.
        /// </summary>
        public List<VideoPlayback> Select(DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID, bool ArchivedOnly, bool SingleCamera)
        {
            // The view is joined through camera, detail, model and vendor tables with LEFT OUTER
            // JOINs, so a clip still appears when it has no camera metadata. The reader below
            // reads null joined columns as zero or empty values.
            string strSQL = "SELECT fd.FileID,fd.FileName,fd.StartDate,fd.FrameCount,fd.CameraID,fd.ArchiveDeleteDate,fd.VideoLength, c.CameraType, c.FrameSize, c.Name, cd.StreamType, cmh.VendorDesc FROM vVideoFileData fd LEFT OUTER JOIN Cameras c With(NoLock) on fd.cameraid=c.cameraid LEFT OUTER JOIN CameraDetail cd With(NoLock) on fd.cameraid=cd.cameraid LEFT OUTER JOIN CameraModelsDtl cmd With(NoLock) on cd.modelid=cmd.modelid LEFT OUTER JOIN CameraModelsHdr cmh With(NoLock) on cmd.VendorID=cmh.VendorID WHERE StartDate BETWEEN @FromDate AND @ToDate";
            if (ArchivedOnly)
            {
                // ArchivedOnly keeps rows whose ArchiveDeleteDate is at or after the current UTC
                // time, which is bound as @ArchiveDate further down.
                strSQL = strSQL + " AND ArchiveDeleteDate >= @ArchiveDate";
            }
            if (listCameraID != null && listCameraID.Count > 0)
            {
                strSQL += " AND fd.CameraID IN (";
                // Adds one placeholder per camera; for example, IDs 3 and 7 give " AND fd.CameraID
                // IN (@CameraID0,@CameraID1)". TrimEnd removes the comma after the last
                // placeholder. A null or empty list adds no camera filter, so all cameras match.
                for (int i = 0; i < listCameraID.Count; i++)
                    strSQL += "@CameraID" + i + ",";
                strSQL = strSQL.TrimEnd(',');
                strSQL += ")";
            }
            if (SingleCamera)
            {
                // c.Enabled DESC only breaks ties between rows that have the same camera and start
                // time.
                strSQL += " ORDER BY fd.CameraID, fd.StartDate, c.Enabled DESC";
            }
            else
            {
                strSQL += " ORDER BY fd.StartDate, fd.cameraid";
            }
            using (SqlCommand cmd = new SqlCommand(strSQL, m_connection))
            {
                // BETWEEN includes both ends, so a clip that starts exactly at toDateTime is
                // returned.
                cmd.Parameters.Add(getSqlParameter("@FromDate", SqlDbType.DateTime, 8, fromDateTime));
                cmd.Parameters.Add(getSqlParameter("@ToDate", SqlDbType.DateTime, 8, toDateTime));
                if (ArchivedOnly)
                {
                    cmd.Parameters.Add(getSqlParameter("@ArchiveDate", SqlDbType.DateTime, 8, DateTime.UtcNow));
                }
                // One parameter is added per list entry, matching the placeholders built above; an
                // empty list adds none.
                if (listCameraID != null)
                {
                    for (int i = 0; i < listCameraID.Count; i++)
                        cmd.Parameters.Add(getSqlParameter("@CameraID" + i, SqlDbType.Int, 4, listCameraID[i]));
                }
                // The flag from EnsureOpen decides in the outer finally whether Close runs; the
                // reader is closed before that happens.
                bool bClose = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<VideoPlayback> collection = new List<VideoPlayback>();
                            while (reader.Read())
                            {
                                VideoPlayback record = new VideoPlayback();
                                // Columns are read by position, so these ordinals must stay in
                                // step with the SELECT list: 0 FileID, 5 ArchiveDeleteDate, 6
                                // VideoLength, 7 CameraType, 8 FrameSize, 9 Name, 10 StreamType,
                                // 11 VendorDesc. FileID, StartDate, CameraID and VideoLength are
                                // read without a null check.
                                record.FileID = reader.GetDecimal(0);
                                record.FileName = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                                record.StartDate = reader.GetDateTime(2);
                                record.FrameCount = reader.IsDBNull(3) ? (Int16)0 : reader.GetInt16(3);
                                record.CameraID = reader.GetInt32(4);
                                // StreamType is cast directly to eSampleType; a null from the
                                // outer joins becomes the enum value 0.
                                record.CameraSampleType = reader.IsDBNull(10) ? (eSampleType)0 : (eSampleType)reader.GetInt32(10);
                                record.CameraName = reader.IsDBNull(9) ? string.Empty : reader.GetString(9);
                                record.CameraResolution = reader.IsDBNull(8) ? string.Empty : reader.GetString(8);
                                // A null ArchiveDeleteDate becomes the date parsed from
                                // "01/01/1900", which reads the same in either day-month order.
                                record.ArchiveDeleteDate = reader.IsDBNull(5) ? DateTime.Parse("01/01/1900") : reader.GetDateTime(5);
                                record.VideoLength = reader.GetDecimal(6);
                                record.CameraVendorDesc = reader.IsDBNull(11) ? string.Empty : reader.GetString(11);
                                // When the joins find no camera, cameraType is 0, so only the
                                // vendor text can set IsGrandEye. A null vendor has already become
                                // an empty string, so ToLower does not fail.
                                int cameraType = reader.IsDBNull(7) ? 0 : reader.GetInt32(7);

                                // determine if this is a GE camera
                                if (record.CameraVendorDesc.ToLower() == "sentry360" || cameraType == 99)
                                {
                                    record.IsGrandEye = true;
                                }
                                else
                                {
                                    record.IsGrandEye = false;
                                }

                                // Adds a new VideoPlayback built from record rather than record
                                // itself.
                                collection.Add(new VideoPlayback(record));
                            }
                            return collection;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }

                }
                finally
                {
                    if (!bClose) Close();
                }

            }
        }

        /// <summary>
        /// Returns every bookmark header, with no filter or ordering. No column is null-checked, so
        /// a null in any column makes the Get call throw.
        /// </summary>
        public List<BookmarkHeader> SelectBookmarkHeaders()
        {
            using (SqlCommand cmd = new SqlCommand("Select BMID, StartDate, EndDate, CreateDate,Description,Grouping,ArchiveSearch,ViewLayout From BookmarkHdr", m_connection))
            {
                bool bClose = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<BookmarkHeader> collection = new List<BookmarkHeader>();
                            while (reader.Read())
                            {
                                BookmarkHeader record = new BookmarkHeader();

                                // BMID is read as Int16, which matches the SmallInt that
                                // SaveBookmarks binds for @BMID.
                                record.ID = reader.GetInt16(0);
                                record.StartDate = reader.GetDateTime(1);
                                record.EndDate = reader.GetDateTime(2);
                                record.CreateDate = reader.GetDateTime(3);
                                record.Description = reader.GetString(4);
                                record.Grouping = reader.GetInt16(5);
                                record.ArchiveSearch = reader.GetBoolean(6);
                                record.ViewLayout = reader.GetInt16(7);
                                collection.Add(new BookmarkHeader(record));
                            }
                            return collection;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }

                }
                finally
                {
                    if (!bClose) Close();
                }

            }
        }

        /// <summary>
        /// Returns every bookmark-camera row. The outer join keeps rows whose camera has no match
        /// in Cameras, giving them an empty CameraName.
        /// </summary>
        public List<BookmarkDetail> SelectBookmarkDetails()
        {
            using (SqlCommand cmd = new SqlCommand("SELECT BMID, b.CameraID, c.Name as CameraName FROM  BookmarkDtl b LEFT OUTER JOIN Cameras c ON b.CameraID = c.CameraID", m_connection))
            {
                bool bClose = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<BookmarkDetail> collection = new List<BookmarkDetail>();
                            while (reader.Read())
                            {
                                BookmarkDetail record = new BookmarkDetail();
                                record.ID = reader.GetInt16(0);
                                // GetByte expects a tinyint column, which matches the TinyInt that
                                // SaveBookmarks binds for @CameraID.
                                record.CameraID = reader.GetByte(1);
                                record.CameraName = reader.IsDBNull(2) ? string.Empty : reader.GetString(2);
                                collection.Add(new BookmarkDetail(record));
                            }
                            return collection;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }

                }
                finally
                {
                    if (!bClose) Close();
                }

            }
        }

        /// <summary>
        /// Reads the user's comma-separated camera list stored under the option name
        /// VideoPlaybackDefaultCameras and returns one entry per ID; for example, "4,9" gives
        /// entries with CameraID 4 and 9. Only the first matching row is read, and no row gives an
        /// empty list.
        /// </summary>
        public List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID)
        {
            using (SqlCommand cmd = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName=@OptionName", m_connection))
            {
                bool bClose = this.EnsureOpen();
                try
                {
                    cmd.Parameters.Add(getSqlParameter("@UserID", SqlDbType.Int, 8, UserID));
                    cmd.Parameters.Add(getSqlParameter("@OptionName", SqlDbType.NVarChar, 50, "VideoPlaybackDefaultCameras"));
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<VideoPlaybackDefaultCameras> collection = new List<VideoPlaybackDefaultCameras>();
                            if (reader.Read())
                            {
                                VideoPlaybackDefaultCameras record = new VideoPlaybackDefaultCameras();
                                // An empty stored value splits into one empty string, which
                                // int.Parse rejects with a FormatException.
                                string[] splitString = reader.GetString(0).Split(',');
                                for (int i = 0; i < splitString.Length; i++)
                                {
                                    // The same record object is reused for every ID; each list
                                    // entry is built from it through the constructor after
                                    // CameraID is set.
                                    record.CameraID = int.Parse(splitString[i]);
                                    collection.Add(new VideoPlaybackDefaultCameras(record));
                                }
                            }
                            return collection;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!bClose) Close();
                }
            }
        }

        /// <summary>
        /// Returns clips that start within the 24 hours from BackUpDateTime, inclusive at both
        /// ends, for the given cameras. Rows are sorted only when a camera list is given: by camera
        /// then time for one camera, and by time then camera for several.
        /// </summary>
        public List<VideoFile> Select(DateTime BackUpDateTime, List<int> listCameraID)
        {
            string strSQL = "SELECT fd.FileID,fd.FileName,fd.StartDate,fd.FrameCount,fd.CameraID,fd.VideoLength, c.CameraType, c.FrameSize, c.Name, cd.StreamType FROM vVideoFileData fd LEFT OUTER JOIN Cameras c With(NoLock) on fd.cameraid=c.cameraid LEFT OUTER JOIN CameraDetail cd With(NoLock) on fd.cameraid=cd.cameraid LEFT OUTER JOIN CameraModelsDtl cmd With(NoLock) on cd.modelid=cmd.modelid WHERE StartDate BETWEEN @FromDate AND @ToDate";
            // For example, a start at midnight gives an end at the next midnight, and a clip
            // starting exactly then is included.
            DateTime to = BackUpDateTime.AddHours(24);
            if (listCameraID != null && listCameraID.Count > 0)
            {
                strSQL += " AND fd.CameraID IN (";
                for (int i = 0; i < listCameraID.Count; i++)
                    strSQL += "@CameraID" + i + ",";
                strSQL = strSQL.TrimEnd(',');
                strSQL += ")";
                if (listCameraID.Count == 1)
                {
                    strSQL += " ORDER BY fd.CameraID, fd.StartDate, c.Enabled DESC";
                }
                else
                {
                    strSQL += " ORDER BY fd.StartDate, fd.cameraid";
                }
            }
            using (SqlCommand cmd = new SqlCommand(strSQL, m_connection))
            {
                cmd.Parameters.Add(getSqlParameter("@FromDate", SqlDbType.DateTime, 8, BackUpDateTime));
                cmd.Parameters.Add(getSqlParameter("@ToDate", SqlDbType.DateTime, 8, to));
                if (listCameraID != null)
                {
                    for (int i = 0; i < listCameraID.Count; i++)
                        cmd.Parameters.Add(getSqlParameter("@CameraID" + i, SqlDbType.Int, 4, listCameraID[i]));
                }
                bool bClose = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<VideoFile> collection = new List<VideoFile>();
                            while (reader.Read())
                            {
                                VideoFile record = new VideoFile();
                                record.FileName = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                                record.StartAt = reader.GetDateTime(2);
                                record.Frames = reader.IsDBNull(3) ? 0 : reader.GetInt16(3);
                                record.CameraID = reader.GetInt32(4);
                                record.CameraSampleType = reader.IsDBNull(9) ? (eSampleType)0 : (eSampleType)reader.GetInt32(9);
                                record.CameraName = reader.IsDBNull(8) ? string.Empty : reader.GetString(8);
                                // FrameSize text goes through Utilities.GetCameraResolution; a
                                // null becomes an empty string first.
                                record.CameraResolution = Utilities.Utilities.GetCameraResolution(reader.IsDBNull(7) ? string.Empty : reader.GetString(7));
                                // VideoLength is column 5 here because this SELECT has no
                                // ArchiveDeleteDate column, so from that point every ordinal is
                                // one lower than in the other Select.
                                record.Length = (double)reader.GetDecimal(5);

                                int cameraType = reader.IsDBNull(6) ? 0 : reader.GetInt32(6);

                                // Unlike the other Select, this adds the record itself rather than
                                // an object built from it.
                                collection.Add(record);
                            }
                            return collection;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }

                }
                finally
                {
                    if (!bClose) Close();
                }

            }
        }
        /// <summary>
        /// Sets ArchiveDeleteDate to six months after the local date for each file ID. It runs one
        /// UPDATE per ID on the same command and sums the affected row counts, so an empty list
        /// returns 0. The date is passed as a short date string, so no time of day is kept.
        /// </summary>
        public int UpdateArchiveDeleteDate(List<int> listFileID)
        {
            SqlCommand cmd = new SqlCommand("UPDATE FileData SET ArchiveDeleteDate=@ArchiveDeleteDate WHERE FileID=@FileID", m_connection);
            bool bClose = this.EnsureOpen();

            try
            {
                int lResult = 0;
                // @FileID starts at 0 and is overwritten before each execution.
                cmd.Parameters.Add(getSqlParameter("@FileID", SqlDbType.Decimal, 10, 0));
                cmd.Parameters.Add(getSqlParameter("@ArchiveDeleteDate", SqlDbType.DateTime, 8, System.DateTime.Now.AddMonths(6).ToShortDateString()));
                for (int i = 0; i < listFileID.Count; i++)
                {
                    cmd.Parameters["@FileID"].Value = listFileID[i];
                    lResult += cmd.ExecuteNonQuery();
                }
                return lResult;
            }
            catch
            {
                throw;
            }
            finally
            {
                if (!bClose) Close();
            }
        }

        public int SaveBookmarks(DateTime StartDate, DateTime StartTime, DateTime EndDate, DateTime EndTime, string Description, Int16 Grouping, bool bArchive, List<int> listCameraID, Int16 ViewLayout)
        {
            bool bClose = this.EnsureOpen();
            int retval = 0;
            SqlCommand cmd = new SqlCommand();
            try
            {
                cmd.Connection = m_connection;
                SqlTransaction sqlTran = m_connection.BeginTransaction();
                cmd.Transaction = sqlTran;
                // Both inserts share this command, so the header parameters stay attached while
                // the detail inserts run.
                cmd.CommandText = "Insert Into BookmarkHdr (StartDate,EndDate,Description,Grouping,ArchiveSearch,ViewLayout)Values(@StartDate,@EndDate,@Description,@Grouping,@ArchiveSearch,@ViewLayout);Select @@Identity";
                // The date part and the time of day are combined into a DateTime value and passed
                // to SQL Server as a typed parameter.
                cmd.Parameters.Add(getSqlParameter("@StartDate", SqlDbType.DateTime, 8, StartDate.Date + StartTime.TimeOfDay));
                cmd.Parameters.Add(getSqlParameter("@EndDate", SqlDbType.DateTime, 8, EndDate.Date + EndTime.TimeOfDay));
                cmd.Parameters.Add(getSqlParameter("@Description", SqlDbType.VarChar, 30, Description));
                cmd.Parameters.Add(getSqlParameter("@Grouping", SqlDbType.SmallInt, 2, Grouping));
                // bArchive is sent as 1 or 0 for the Bit column.
                cmd.Parameters.Add(getSqlParameter("@ArchiveSearch", SqlDbType.Bit, 1, bArchive == true ? 1 : 0));
                cmd.Parameters.Add(getSqlParameter("@ViewLayout", SqlDbType.SmallInt, 2, ViewLayout));

                object ID = cmd.ExecuteScalar();
                cmd.CommandText = "Insert Into BookmarkDtl (BMID,CameraID) Values(@BMID,@CameraID)";
                // ID is the object returned by ExecuteScalar, bound as SmallInt; @@Identity is the
                // last identity value created in the session.
                cmd.Parameters.Add(getSqlParameter("@BMID", SqlDbType.SmallInt, 2, ID));
                // Each camera ID is placed in this TinyInt parameter in turn, so IDs must fit in
                // the range 0 to 255.
                cmd.Parameters.Add(getSqlParameter("@CameraID", SqlDbType.TinyInt, 1, 0));

                for (int i = 0; i < listCameraID.Count; i++)
                {
                    cmd.Parameters["@CameraID"].Value = listCameraID[i];
                    retval += cmd.ExecuteNonQuery();
                }
                sqlTran.Commit();
                return retval;
            }
            catch
            {
                try
                {
                    cmd.Transaction.Rollback();
                }
                catch
                {
                }
                throw;
            }
            finally
            {
                if (!bClose) Close();
            }
        }
        /// <summary>
        /// Joins the camera IDs into one comma-separated string (IDs 2 and 5 give "2,5") and stores
        /// it under the option name VideoPlaybackDefaultCameras. The IF EXISTS batch updates the
        /// user's row if one exists, otherwise it inserts one. An empty list stores an empty
        /// string. Returns the affected row count from ExecuteNonQuery.
        /// </summary>
        public int SaveVideoPlaybackDefaultCameras(int UserID, List<VideoPlaybackDefaultCameras> obj)
        {
            SqlCommand cmd = new SqlCommand("IF Exists(Select UserID From UserOptions           Where UserID=@UserID           And OptionName=@OptionName)    Update UserOptions Set OptionValue=@OptionValue    Where UserID=@UserID And OptionName=@OptionName ELSE    Insert Into UserOptions    (UserID, OptionName,OptionValue)   Values    (@UserID, @OptionName,@OptionValue)", m_connection);
            bool bClose = this.EnsureOpen();
            try
            {
                string Data = string.Empty;
                for (int i = 0; i < obj.Count; i++)
                {
                    Data += obj[i].CameraID + ",";
                }
                Data = Data.TrimEnd(',');
                cmd.Parameters.Add(getSqlParameter("@UserID", SqlDbType.Int, 8, UserID));
                cmd.Parameters.Add(getSqlParameter("@OptionName", SqlDbType.NVarChar, 50, "VideoPlaybackDefaultCameras"));
                cmd.Parameters.Add(getSqlParameter("@OptionValue", SqlDbType.NVarChar, 150, Data));
                return cmd.ExecuteNonQuery();
            }
            catch
            {
                throw;
            }
            finally
            {
                if (!bClose) Close();
            }

        }
        /// <summary>
        /// Deletes the header and then the detail rows for one bookmark in a single batch through
        /// the base ExecuteNonQuery; this method opens no transaction of its own.
        /// </summary>
        public int DeleteBookmarks(int BookmarkID)
        {
            SqlCommand cmd = new SqlCommand("Delete from BookmarkHdr Where BMID=@BookmarkID;Delete from BookmarkDtl Where BMID=@BookmarkID;", m_connection);
            cmd.Parameters.Add(getSqlParameter("@BookmarkID", SqlDbType.Int, 4, BookmarkID));
            return this.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Every parameter in this class is built here: it is created with the given name, type and
        /// size, and the value is assigned as passed.
        /// </summary>
        private SqlParameter getSqlParameter(string name, SqlDbType dataType, int size, object value)
        {
            SqlParameter param = new SqlParameter(name, dataType, size);
            param.Value = value;
            return param;

        }

        /// <summary>
        /// Looks up the CameraID for a camera number. If several rows match, the last one read
        /// wins; if none match, it returns 0.
        /// </summary>
        public int ConvertCameraNumberToCameraID(int iCameraNumber)
        {
            int iCameraID = 0;
            string strSQL = "SELECT CameraID From Cameras Where CameraNumber = @CameraNumber";
            using (SqlCommand cmd = new SqlCommand(strSQL, m_connection))
            {
                cmd.Parameters.Add(getSqlParameter("@CameraNumber", SqlDbType.Int, 4, iCameraNumber));
                bool bClose = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                iCameraID = reader.GetInt32(0);
                            }
                            return iCameraID;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }

                }
                finally
                {
                    if (!bClose) Close();
                }

            }

        }

        /// <summary>
        /// The reverse lookup of ConvertCameraNumberToCameraID, with the same rules: the last
        /// matching row wins, and it returns 0 when no row matches.
        /// </summary>
        public int ConvertCameraIDToCameraNumber(int iCameraID)
        {
            int iCameraNumber = 0;
            string strSQL = "SELECT CameraNumber From Cameras Where CameraID = @CameraID";
            using (SqlCommand cmd = new SqlCommand(strSQL, m_connection))
            {
                cmd.Parameters.Add(getSqlParameter("@CameraID", SqlDbType.Int, 4, iCameraID));
                bool bClose = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                iCameraNumber = reader.GetInt32(0);
                            }
                            return iCameraNumber;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }

                }
                finally
                {
                    if (!bClose) Close();
                }

            }

        }
    }
    #endregion //Video_PlaybackTable
}
