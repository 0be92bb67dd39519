/*
 * Reads and writes camera records in SQL Server, where each camera is one row in Cameras plus one
 * in CameraDetail, and PTZ presets live in PtzPresets. Most statements run on the connection and
 * optional transaction held by the SqlTableAdapter base. The column probes and the MAX lookups
 * each open their own connection through SqlConnectionEx instead. Insert, Update, BackUpCameras
 * and RestoreCameras ask those probes whether the CameraNumber and RotateType columns exist and
 * shape their column lists to match. Backup, restore and backup deletion run multi-statement
 * batches inside a transaction they start themselves, and they tie the rows of every table in one
 * backup together with a shared DateAdded timestamp.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Table adapter for Cameras and CameraDetail, with helpers for PTZ presets and camera groups
    /// and whole-table backup and restore through the Restore* tables. Instance members use the
    /// base class's m_connection and m_transaction, while the static members build a temporary
    /// instance for a single call.
    /// </summary>
    class CameraTableAdapter : SqlTableAdapter
    {
        #region "Additional Methods"

        /// <summary>
        /// check CameraNumber availability
        /// </summary>
        /// <returns>bool</returns>
        public bool IsCameraNumberAvailable()
        {
            // Probes the SQL Server catalog for a CameraNumber column on the Cameras table and
            // returns true when the query yields a row. Insert, Update, BackUpCameras and
            // RestoreCameras call it repeatedly, and each call is a separate round trip to the
            // server.
            bool exists = false;
            // Syscolumns has one row per column and object_id('Cameras') resolves the table's id,
            // so the result has a row exactly when the column exists. The selected constant itself
            // is never read.
            string sql = "SELECT 1 FROM Syscolumns WHERE name='CameraNumber' and id=object_id('Cameras')";
            // Uses its own connection from SqlConnectionEx rather than m_connection, so the probe
            // runs outside any transaction this adapter holds.
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                using (SqlCommand cmd = new SqlCommand(sql, connection))
                {
                    try
                    {
                        SqlDataReader rdr = cmd.ExecuteReader();

                        try
                        {
                            // Any row at all sets the flag, and an empty result leaves it false.
                            while (rdr.Read())
                            {
                                exists = true;
                            }
                            return exists;
                        }
                        catch (Exception dr_ex)
                        {
                            // Rethrows any read error; the finally still closes the reader, and
                            // the outer finally closes the connection.
                            throw dr_ex;
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                    finally
                    {
                        // Closes the connection explicitly, before the enclosing using block
                        // disposes it.
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// check RotateType availability
        /// </summary>
        /// <returns>bool</returns>
        public bool IsRotateTypeAvailable()
        {
            // Runs the same catalog probe as IsCameraNumberAvailable, but for the RotateType
            // column, on its own SqlConnectionEx connection.
            bool exists = false;
            string sql = "SELECT 1 FROM Syscolumns WHERE name='RotateType' and id=object_id('Cameras')";
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                using (SqlCommand cmd = new SqlCommand(sql, connection))
                {
                    try
                    {
                        SqlDataReader rdr = cmd.ExecuteReader();

                        try
                        {
                            // As in the CameraNumber probe, one returned row is enough for true.
                            while (rdr.Read())
                            {
                                exists = true;
                            }
                            return exists;
                        }
                        catch (Exception dr_ex)
                        {
                            throw dr_ex;
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// get the next camera number available
        /// </summary>
        /// <returns></returns>
        public int GetNextCameraNumberAvailable()
        {
            // Starts at 1, which is the answer when no row can be read as an integer, including
            // when Cameras is empty.
            int i = 1;
            // MAX over an empty table still returns one row, holding NULL, rather than no row at
            // all.
            string sqlStatement = "SELECT MAX(CAMERANUMBER) FROM CAMERAS";
            // Uses a separate connection, so the result does not see uncommitted inserts made
            // through this adapter's transaction.
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                using (SqlCommand cmd = new SqlCommand(sqlStatement, connection))
                {
                    try
                    {
                        SqlDataReader rdr = cmd.ExecuteReader();

                        try
                        {
                            while (rdr.Read())
                            {
                                // GetInt32 throws on that NULL, and the empty catch keeps the 1.
                                // Otherwise the result is one past the highest stored number: a
                                // maximum of 7 yields 8. Gaps below the maximum are never reused.
                                try { i = rdr.GetInt32(0) + 1; }
                                catch { }
                            }
                            // Exactly one row comes back from MAX, so the loop body runs once.
                            return i;
                        }
                        catch (Exception dr_ex)
                        {
                            throw dr_ex;
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// get the maximum channel number based on the board number
        /// </summary>
        /// <returns></returns>
        public int GetMaxChannelNumber( int nBoardNumber )
        {
            // Returns 0 when the board has no cameras, because MAX then yields NULL and the read
            // below falls into its empty catch.
            int i = 0;
            string sqlStatement = "SELECT MAX(ChannelID) FROM CAMERAS WHERE BoardID = @BoardNumber";
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                using (SqlCommand cmd = new SqlCommand(sqlStatement, connection))
                {
                    // The board number is bound as a parameter, and AddWithValue infers an int SQL
                    // type from it.
                    cmd.Parameters.AddWithValue("@BoardNumber", nBoardNumber);
                    try
                    {
                        SqlDataReader rdr = cmd.ExecuteReader();

                        try
                        {
                            while (rdr.Read())
                            {
                                // Unlike GetNextCameraNumberAvailable, returns the maximum itself
                                // without adding one: channels 0, 2 and 5 on the board give 5.
                                try { i = rdr.GetInt32(0); }
                                catch { }
                            }
                            return i;
                        }
                        catch (Exception dr_ex)
                        {
                            throw dr_ex;
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Overload without a transaction. Every static pair below follows this pattern, passing
        /// null to the transaction-taking overload.
        /// </summary>
        public static int Save(Camera value, SqlConnection connection)
        {
            return Save(value, connection, null);
        }

        public static int Save(Camera value, SqlConnection connection, SqlTransaction transaction)
        {
            // Binds a throwaway adapter to the caller's connection and transaction and disposes it
            // when the call returns, so callers need not keep an instance.
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Save(value);
            }
        }

        public static int Insert(Camera value, SqlConnection connection)
        {
            return Insert(value, connection, null);
        }

        /// <summary>
        /// Inserts a whole camera through a short-lived adapter; the work is done by the instance
        /// Insert(Camera).
        /// </summary>
        public static int Insert(Camera value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Insert(value);
            }
        }

        /// <summary>
        /// Adds one PTZ preset row for the given camera through a short-lived adapter.
        /// </summary>
        public static int Insert(int cameraID, CameraPTZPresets ptzPreset, SqlConnection connection)
        {
            return Insert(cameraID, ptzPreset, connection, null);
        }

        public static int Insert(int cameraID, CameraPTZPresets ptzPreset, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Insert(cameraID, ptzPreset);
            }
        }

        public static int Update(Camera value, SqlConnection connection)
        {
            return Update(value, connection, null);
        }

        /// <summary>
        /// Runs the instance Update(Camera), which rewrites only the settings groups the camera
        /// carries.
        /// </summary>
        public static int Update(Camera value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Update(value);
            }
        }

        /// <summary>
        /// Writes only the five video adjustment columns of one camera.
        /// </summary>
        public static int Update(int cameraID, VideoSettings videoSettings, SqlConnection connection)
        {
            return Update(cameraID, videoSettings, connection, null);
        }

        public static int Update(int cameraID, VideoSettings videoSettings, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Update(cameraID, videoSettings);
            }
        }

        public static int Delete(Camera value, SqlConnection connection)
        {
            return Delete(value, connection, null);
        }

        /// <summary>
        /// Deletes by the camera's ID; the rest of the Camera object is not consulted.
        /// </summary>
        public static int Delete(Camera value, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Delete(value);
            }
        }

        /// <summary>
        /// Deletes by ID alone, for callers without a Camera object.
        /// </summary>
        public static int Delete(int cameraID, SqlConnection connection)
        {
            return Delete(cameraID, connection, null);
        }

        public static int Delete(int cameraID, SqlConnection connection, SqlTransaction transaction)
        {
            using (var adapter = new CameraTableAdapter(connection, transaction))
            {
                return adapter.Delete(cameraID);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Passes no connection and relies on the base class's parameterless constructor.
        /// </summary>
        public CameraTableAdapter()
        {

        }

        /// <summary>
        /// Binds to a connection without a transaction.
        /// </summary>
        public CameraTableAdapter(SqlConnection connection)
            : base(connection)
        {

        }

        /// <summary>
        /// Binds to a caller's connection and transaction. Commands from the instance methods
        /// enlist in that transaction, except in the methods that start their own.
        /// </summary>
        public CameraTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {

        }

        #endregion

        #region Data Members

        /// <summary>
        /// Hands Insert(Camera) and Update(Camera) to the base class's generic Save as the two
        /// operations it may invoke for this camera.
        /// </summary>
        public int Save(Camera value)
        {
            return Save<Camera>(value, Insert, Update);
        }

        public int Insert(Camera value)
        {
            // Parameter names differ from column names in places: @CameraName fills Name and @Ptz
            // fills PTZ. The column list and the VALUES list are matched by position, so both must
            // keep the same order.
            string sqlStatement
                = "INSERT INTO [dbo].[Cameras] \n"
                + "( CameraID, Name \n"
                + ", IPAddress, Port \n"
                + ", CameraType \n"
                + ", UserName, Password \n"
                + ", Sequence \n"
                + ", Brightness, Contrast \n"
                + ", Saturation, Hue, Sharpness \n"
                + ", PTZ, PTZID, Enabled \n"
                + ", PreAlarm, PostAlarm \n"
                + ", PreMotion, PostMotion \n"
                + ", FrameRate, Quality, FrameSize \n"
                + ", BoardID, ChannelID \n"
                + ", KeyFrameFrequency \n"
                + (this.IsCameraNumberAvailable() == true ? ", CameraNumber \n" : "")
                + ", Audio \n"
                + ", Analytics \n"
                + (this.IsRotateTypeAvailable() == true ? ", RotateType \n" : "")
                + ") \n"
                + " VALUES \n"
                + "( @CameraID \n"
                + ", @CameraName \n"
                + ", @IPAddress \n"
                + ", @Port \n"
                + ", @CameraType \n"
                + ", @UserName \n"
                + ", @Password \n"
                + ", @Sequence \n"
                + ", @Brightness \n"
                + ", @Contrast \n"
                + ", @Saturation \n"
                + ", @Hue \n"
                + ", @Sharpness \n"
                + ", @Ptz \n"
                + ", @PtzID \n"
                + ", @Enabled \n"
                + ", @PreAlarm \n"
                + ", @PostAlarm \n"
                + ", @PreMotion \n"
                + ", @PostMotion \n"
                + ", @FrameRate \n"
                + ", @Quality \n"
                + ", @FrameSize \n"
                + ", @BoardID \n"
                + ", @ChannelID \n"
                + ", @KeyFrameFrequency \n"
                + (this.IsCameraNumberAvailable() == true ? ", @CameraNumber \n" : "")
                + ", @Audio \n"
                + ", @Analytics \n"
                + (this.IsRotateTypeAvailable() == true ? ", @RotateType \n" : "")
                + ") ; "
                + "INSERT INTO [dbo].[CameraDetail] (CameraID,ModelID,StreamType,Enabled2ndStream,FrameRate2,Quality2,FrameSize2,GOV2,StreamType2, CameraID2, CameraModel, Firmware, MACAddress, SerialNumber) VALUES(@CameraID,@ModelID,@StreamType,@Enabled2ndStream,@FrameRate2,@Quality2,@FrameSize2,@GOV2,@StreamType2,@CameraID2,@CameraModel,@Firmware,@MACAddress,@SerialNumber)";
            // Runs on the adapter's own connection and transaction, unlike the probes, which open
            // their own.
            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                // The same two probe results go to CameraParameter.GetAll, which must supply
                // @CameraNumber and @RotateType whenever the SQL text names them. A lookup by name
                // for a parameter the collection lacks throws IndexOutOfRangeException.
                cmd.Parameters.AddRange(CameraParameter.GetAll(this.IsCameraNumberAvailable(), this.IsRotateTypeAvailable()));

                var prms = cmd.Parameters;
                prms["@CameraID"].Value = value.ID;
                prms["@CameraName"].Value = value.Name;
                prms["@CameraType"].Value = value.Type;
                prms["@Sequence"].Value = value.Sequence;

                // A camera without settings gets default objects stored back onto value, so the
                // caller's Camera is changed and later reads see these defaults.
                if (!value.HasCameraSettings)
                {
                    // create default camera settings
                    value.CameraSettings = new CameraSettings();
                }
                prms["@Ptz"].Value = value.CameraSettings.Ptz;
                prms["@PtzID"].Value = value.CameraSettings.PtzID;
                prms["@Enabled"].Value = value.CameraSettings.Enabled;
                prms["@PreAlarm"].Value = value.CameraSettings.PreAlarm;
                prms["@PostAlarm"].Value = value.CameraSettings.PostAlarm;
                prms["@PreMotion"].Value = value.CameraSettings.PreMotion;
                prms["@PostMotion"].Value = value.CameraSettings.PostMotion;
                // Null strings are replaced by empty strings because a parameter whose Value is
                // null counts as not supplied, and the command would fail.
                prms["@FrameRate"].Value = value.CameraSettings.FrameRate ?? string.Empty;
                prms["@Quality"].Value = value.CameraSettings.Quality;
                prms["@FrameSize"].Value = value.CameraSettings.FrameSize ?? string.Empty;
                prms["@BoardID"].Value = value.CameraSettings.BoardID;
                prms["@ChannelID"].Value = value.CameraSettings.ChannelID;
                prms["@KeyFrameFrequency"].Value = value.CameraSettings.KeyFrameFrequency;
              

                if (!value.HasIPCameraSettings)
                {
                    // create default ip camera settings
                    value.IPCameraSettings = new IPCameraSettings();
                }
                // IP fields are filled the same way: missing settings become defaults, and null
                // strings become empty.
                prms["@IPAddress"].Value = value.IPCameraSettings.IPAddress ?? string.Empty;
                prms["@Port"].Value = value.IPCameraSettings.Port;
                prms["@UserName"].Value = value.IPCameraSettings.UserName ?? string.Empty;
                prms["@Password"].Value = value.IPCameraSettings.Password ?? string.Empty;

                // Video settings are defaulted too, so Cameras always gets all five adjustment
                // values.
                if (!value.HasVideoSettings)
                {
                    // create default video settings
                    value.VideoSettings = new VideoSettings();
                }
                prms["@Brightness"].Value = value.VideoSettings.Brightness;
                prms["@Contrast"].Value = value.VideoSettings.Contrast;
                prms["@Saturation"].Value = value.VideoSettings.Saturation;
                prms["@Hue"].Value = value.VideoSettings.Hue;
                prms["@Sharpness"].Value = value.VideoSettings.Sharpness;

                // SecondStreamSettings receives no default, unlike the other settings objects, so
                // it must be non-null here.
                prms["@StreamType"].Value = value.StreamType;
                prms["@ModelID"].Value = value.ModelID;
                prms["@Enabled2ndStream"].Value = value.SecondStreamSettings.Enabled;
                prms["@FrameRate2"].Value = value.SecondStreamSettings.FrameRate;
                prms["@Quality2"].Value = value.SecondStreamSettings.Quality;
                prms["@FrameSize2"].Value = value.SecondStreamSettings.FrameSize;
                prms["@GOV2"].Value = value.SecondStreamSettings.KeyFrameFrequency;
                prms["@StreamType2"].Value = value.SecondStreamSettings.StreamType;
                prms["@CameraID2"].Value = value.SecondStreamSettings.CameraID;
                prms["@CameraModel"].Value = value.CameraModel;
                prms["@Firmware"].Value = value.Firmware;
                prms["@MACAddress"].Value = value.MACAddress;
                prms["@SerialNumber"].Value = value.SerialNumber;

                // Re-checks the column so the parameter is assigned only when GetAll was asked to
                // include it.
                if (this.IsCameraNumberAvailable() == true)
                {
                    prms["@CameraNumber"].Value = value.CameraNumber;
                }

                // Audio and Analytics come from CameraSettings, which is guaranteed non-null by
                // the defaulting above.
                prms["@Audio"].Value = value.CameraSettings.Audio;
                prms["@Analytics"].Value = value.CameraSettings.Analytics;

                if (this.IsRotateTypeAvailable() == true)
                {
                    // RotateType is likewise assigned only when its column exists, matching the
                    // SQL text built earlier.
                    prms["@RotateType"].Value = value.CameraSettings.RotateType;
                }

                return ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Removes one preset from PtzPresets, where the camera ID is stored in the Number column
        /// and the preset ID in Preset. It returns nothing and ignores the count from
        /// ExecuteNonQuery.
        /// </summary>
        public void Delete(int cameraID, CameraPTZPresets ptzPreset)
        {
            string sqlStatement
                = "DELETE [dbo].[PtzPresets] \n"
                + "WHERE Number = @CameraID \n"
                + "AND Preset = @PresetID \n"
                ;

            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                cmd.Parameters.AddRange(new SqlParameter[] { 
                    CameraParameter.CameraID()
                    , CameraParameter.PresetID()
                    });

                cmd.Parameters["@CameraID"].Value = cameraID;
                // Only the preset ID is taken from ptzPreset; its name is not needed to match the
                // row.
                cmd.Parameters["@PresetID"].Value = ptzPreset.PtzPresetID;

                this.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Detaches a preset from camera groups by setting PTZPresetNumber to NULL on the matching
        /// CameraGroupCameras rows. The camera itself stays in every group.
        /// </summary>
        public void DeletePresetFromCameraGroup(int cameraID, CameraPTZPresets ptzPreset)
        {
            string sqlStatement
                = "UPDATE [dbo].[CameraGroupCameras] \n"
                + "SET PTZPresetNumber = NULL \n"
                + "WHERE CameraID = @CameraID \n"
                + "AND PTZPresetNumber = @PresetID \n"
                ;

            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                cmd.Parameters.AddRange(new SqlParameter[] { 
                    CameraParameter.CameraID()
                    , CameraParameter.PresetID()
                    });

                cmd.Parameters["@CameraID"].Value = cameraID;
                cmd.Parameters["@PresetID"].Value = ptzPreset.PtzPresetID;

                this.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Adds one PtzPresets row, keyed by camera ID (column Number) and preset ID (column
        /// Preset), with the preset name as Title.
        /// </summary>
        public int Insert(int cameraID, CameraPTZPresets ptzPreset)
        {
            string sqlStatement
                = "INSERT INTO [dbo].[PtzPresets] \n"
                + "( Number, Preset, Title ) \n"
                + " VALUES \n"
                + "( @CameraID \n"
                + ", @PresetID \n"
                + ", @PresetName \n"
                + ")"
                ;

            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                cmd.Parameters.AddRange(new SqlParameter[] { 
                    CameraParameter.CameraID()
                    , CameraParameter.PresetID()
                    , CameraParameter.PresetName()
                    });

                cmd.Parameters["@CameraID"].Value = cameraID;
                cmd.Parameters["@PresetID"].Value = ptzPreset.PtzPresetID;
                // A duplicate camera and preset pair is passed straight to the server, and any key
                // constraint on the table decides the outcome.
                cmd.Parameters["@PresetName"].Value = ptzPreset.PtzPresetName;

                return this.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Shorthand for any SET item except the first.
        /// </summary>
        public string UpdateColumnString(string columnName, string parameterName)
        {
            return UpdateColumnString(columnName, parameterName, false);
        }

        public string UpdateColumnString(string columnName, string parameterName, bool firstParameter)
        {
            // the first column assignment of the set clause needs no leading ",":
            //   " ", if this is the FIRST parameter
            //   ",", otherwise
            return string.Format("{0} {1} = {2} ",
                                 firstParameter == true ? " " : ",",
                                 columnName,
                                 parameterName);
        }

        /// <summary>
        /// Updates an existing camera with a batch: a dynamically built UPDATE of Cameras followed
        /// by an UPDATE of CameraDetail. Unlike Insert, it does not default missing settings
        /// objects. Their columns are left out of the SET clause and keep their stored values.
        /// </summary>
        public int Update(Camera value)
        {
            // The command gets its text, connection and transaction only at the end, once all
            // parameters have been collected.
            var cmd = new SqlCommand();

            // Name, CameraType and Sequence are always written, so Name is the only item flagged
            // first and every later item carries a leading comma.
            cmd.Parameters.Add(CameraParameter.CameraName()).Value = value.Name ?? string.Empty;
            cmd.Parameters.Add(CameraParameter.CameraType()).Value = value.Type;
            cmd.Parameters.Add(CameraParameter.Sequence()).Value = value.Sequence;
            System.Text.StringBuilder sbUpdate = new System.Text.StringBuilder("UPDATE [dbo].[Cameras] SET \n");

            sbUpdate.AppendLine(UpdateColumnString("Name", "@CameraName", true));
            sbUpdate.AppendLine(UpdateColumnString("CameraType", "@CameraType"));
            sbUpdate.AppendLine(UpdateColumnString("Sequence", "@Sequence"));

            // The whole camera-settings group, including Audio, Analytics and the optional
            // columns, is written only when the camera has CameraSettings.
            if (value.HasCameraSettings)
            {
                sbUpdate.AppendLine(UpdateColumnString("Ptz", "@Ptz"));
                cmd.Parameters.Add(CameraParameter.Ptz()).Value = value.CameraSettings.Ptz;
                sbUpdate.AppendLine(UpdateColumnString("PtzID", "@PtzID"));
                cmd.Parameters.Add(CameraParameter.PtzID()).Value = value.CameraSettings.PtzID;
                sbUpdate.AppendLine(UpdateColumnString("Enabled", "@Enabled"));
                cmd.Parameters.Add(CameraParameter.Enabled()).Value = value.CameraSettings.Enabled;
                sbUpdate.AppendLine(UpdateColumnString("PreAlarm", "@PreAlarm"));
                cmd.Parameters.Add(CameraParameter.PreAlarm()).Value = value.CameraSettings.PreAlarm;
                sbUpdate.AppendLine(UpdateColumnString("PostAlarm", "@PostAlarm"));
                cmd.Parameters.Add(CameraParameter.PostAlarm()).Value = value.CameraSettings.PostAlarm;
                sbUpdate.AppendLine(UpdateColumnString("PreMotion", "@PreMotion"));
                cmd.Parameters.Add(CameraParameter.PreMotion()).Value = value.CameraSettings.PreMotion;
                sbUpdate.AppendLine(UpdateColumnString("PostMotion", "@PostMotion"));
                cmd.Parameters.Add(CameraParameter.PostMotion()).Value = value.CameraSettings.PostMotion;
                sbUpdate.AppendLine(UpdateColumnString("FrameRate", "@FrameRate"));
                cmd.Parameters.Add(CameraParameter.FrameRate()).Value = value.CameraSettings.FrameRate ?? string.Empty;
                sbUpdate.AppendLine(UpdateColumnString("Quality", "@Quality"));
                cmd.Parameters.Add(CameraParameter.Quality()).Value = value.CameraSettings.Quality;
                sbUpdate.AppendLine(UpdateColumnString("FrameSize", "@FrameSize"));
                cmd.Parameters.Add(CameraParameter.FrameSize()).Value = value.CameraSettings.FrameSize ?? string.Empty;
                sbUpdate.AppendLine(UpdateColumnString("BoardID", "@BoardID"));
                cmd.Parameters.Add(CameraParameter.BoardID()).Value = value.CameraSettings.BoardID;
                sbUpdate.AppendLine(UpdateColumnString("ChannelID", "@ChannelID"));
                cmd.Parameters.Add(CameraParameter.ChannelID()).Value = value.CameraSettings.ChannelID;
                sbUpdate.AppendLine(UpdateColumnString("KeyFrameFrequency", "@KeyFrameFrequency"));
                cmd.Parameters.Add(CameraParameter.KeyFrameFrequency()).Value = value.CameraSettings.KeyFrameFrequency;
              

                // CameraNumber is written only inside the camera-settings block, so it is skipped
                // when HasCameraSettings is false even if the column exists.
                if (this.IsCameraNumberAvailable() == true)
                {
                    sbUpdate.AppendLine(UpdateColumnString("CameraNumber", "@CameraNumber"));
                    cmd.Parameters.Add(CameraParameter.CameraNumber()).Value = value.CameraNumber;
                }

                sbUpdate.AppendLine(UpdateColumnString("Audio", "@Audio"));
                cmd.Parameters.Add(CameraParameter.Audio()).Value = value.CameraSettings.Audio;
                sbUpdate.AppendLine(UpdateColumnString("Analytics", "@Analytics"));
                cmd.Parameters.Add(CameraParameter.Analytics()).Value = value.CameraSettings.Analytics;

                if (this.IsRotateTypeAvailable() == true)
                {
                    sbUpdate.AppendLine(UpdateColumnString("RotateType", "@RotateType"));
                    cmd.Parameters.Add(CameraParameter.RotateType()).Value = value.CameraSettings.RotateType;
                }

            }

            // IP connection fields are written only when the camera carries IP settings, with null
            // strings sent as empty.
            if (value.HasIPCameraSettings)
            {
                sbUpdate.AppendLine(UpdateColumnString("IPAddress", "@IPAddress"));
                cmd.Parameters.Add(CameraParameter.IPAddress()).Value = value.IPCameraSettings.IPAddress ?? string.Empty;
                sbUpdate.AppendLine(UpdateColumnString("Port", "@Port"));
                cmd.Parameters.Add(CameraParameter.Port()).Value = value.IPCameraSettings.Port;
                sbUpdate.AppendLine(UpdateColumnString("UserName", "@UserName"));
                cmd.Parameters.Add(CameraParameter.UserName()).Value = value.IPCameraSettings.UserName ?? string.Empty;
                sbUpdate.AppendLine(UpdateColumnString("Password", "@Password"));
                cmd.Parameters.Add(CameraParameter.Password()).Value = value.IPCameraSettings.Password ?? string.Empty;

            }

            // Video adjustments are written only when VideoSettings is present; otherwise the
            // stored values remain.
            if (value.HasVideoSettings)
            {
                sbUpdate.AppendLine(UpdateColumnString("Brightness", "@Brightness"));
                cmd.Parameters.Add(CameraParameter.Brightness()).Value = value.VideoSettings.Brightness;
                sbUpdate.AppendLine(UpdateColumnString("Contrast", "@Contrast"));
                cmd.Parameters.Add(CameraParameter.Contrast()).Value = value.VideoSettings.Contrast;
                sbUpdate.AppendLine(UpdateColumnString("Saturation", "@Saturation"));
                cmd.Parameters.Add(CameraParameter.Saturation()).Value = value.VideoSettings.Saturation;
                sbUpdate.AppendLine(UpdateColumnString("Hue", "@Hue"));
                cmd.Parameters.Add(CameraParameter.Hue()).Value = value.VideoSettings.Hue;
                sbUpdate.AppendLine(UpdateColumnString("Sharpness", "@Sharpness"));
                cmd.Parameters.Add(CameraParameter.Sharpness()).Value = value.VideoSettings.Sharpness;
            }

            // The Cameras update is filtered by @CameraID, which is added last; SqlClient matches
            // parameters by name, so their order in the collection does not matter.
            sbUpdate.AppendLine("WHERE CameraID = @CameraID");
            cmd.Parameters.Add(CameraParameter.CameraID()).Value = value.ID;


            // The second statement updates CameraDetail. StreamType, Quality, GOV2, StreamType2
            // and CameraID2 are written into the text directly, and Enabled2ndStream is rendered
            // as 1 or 0, so true becomes ", Enabled2ndStream = 1".
            sbUpdate.AppendLine(";UPDATE [dbo].[CameraDetail] SET StreamType = " + value.StreamType);
            sbUpdate.AppendLine(", Enabled2ndStream = " + (value.SecondStreamSettings.Enabled ? 1 : 0));
            sbUpdate.AppendLine(", FrameRate2 = @FrameRate2");
            // String-valued CameraDetail fields go through AddWithValue parameters, with each null
            // replaced by an empty string.
            cmd.Parameters.AddWithValue("@FrameRate2", (object)value.SecondStreamSettings.FrameRate ?? string.Empty);
            sbUpdate.AppendLine(", Quality2 = " + value.SecondStreamSettings.Quality);
            sbUpdate.AppendLine(", FrameSize2 = @FrameSize2");
            cmd.Parameters.AddWithValue("@FrameSize2", (object)value.SecondStreamSettings.FrameSize ?? string.Empty);
            sbUpdate.AppendLine(", GOV2 = " + value.SecondStreamSettings.KeyFrameFrequency);
            sbUpdate.AppendLine(", StreamType2 = " + value.SecondStreamSettings.StreamType);
            sbUpdate.AppendLine(", CameraID2 = " + value.SecondStreamSettings.CameraID);
            sbUpdate.AppendLine(", CameraModel = @CameraModel");
            cmd.Parameters.AddWithValue("@CameraModel", (object)value.CameraModel ?? string.Empty);
            sbUpdate.AppendLine(", Firmware = @Firmware");
            cmd.Parameters.AddWithValue("@Firmware", (object)value.Firmware ?? string.Empty);
            sbUpdate.AppendLine(", MACAddress = @MACAddress");
            cmd.Parameters.AddWithValue("@MACAddress", (object)value.MACAddress ?? string.Empty);
            sbUpdate.AppendLine(", SerialNumber = @SerialNumber");
            cmd.Parameters.AddWithValue("@SerialNumber", (object)value.SerialNumber ?? string.Empty);
            // This WHERE uses the camera ID as literal text rather than @CameraID, but it targets
            // the same camera.
            sbUpdate.AppendLine(" WHERE CameraID = " + value.ID);


            // Text, connection and transaction are attached last, so the command joins
            // m_transaction when the adapter was built with one.
            cmd.CommandText = sbUpdate.ToString();
            cmd.Connection = this.m_connection;
            cmd.Transaction = this.m_transaction;

            return ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Touches only the five video columns of one Cameras row; CameraDetail and the other
        /// settings are left as they are.
        /// </summary>
        public int Update(int cameraID, VideoSettings videoSettings)
        {
            string sqlStatement
                = "UPDATE [dbo].[Cameras] SET \n"
                + "  [Brightness] = @Brightness \n"
                + ", [Contrast] = @Contrast \n"
                + ", [Saturation] = @Saturation \n"
                + ", [Hue] = @Hue \n"
                + ", [Sharpness] = @Sharpness \n"
                + "WHERE [CameraID] = @CameraID"
                ;

            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                cmd.Parameters.AddRange(new SqlParameter[] {
                      CameraParameter.Brightness()
                    , CameraParameter.Contrast()
                    , CameraParameter.Saturation()
                    , CameraParameter.Hue()
                    , CameraParameter.Sharpness()
                    , CameraParameter.CameraID()
                    });

                cmd.Parameters["@Brightness"].Value = videoSettings.Brightness;
                cmd.Parameters["@Contrast"].Value = videoSettings.Contrast;
                cmd.Parameters["@Saturation"].Value = videoSettings.Saturation;
                cmd.Parameters["@Hue"].Value = videoSettings.Hue;
                cmd.Parameters["@Sharpness"].Value = videoSettings.Sharpness;
                // The camera ID is bound last but is used only in the WHERE clause; an ID matching
                // no row updates nothing.
                cmd.Parameters["@CameraID"].Value = cameraID;

                return this.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Sets CameraNumber for one camera without consulting IsCameraNumberAvailable, so the
        /// database must have that column.
        /// </summary>
        public int Update(int cameraID, int cameraNumber)
        {
            string sqlStatement
                = "UPDATE [dbo].[Cameras] SET \n"
                + "  [CameraNumber] = @CameraNumber \n"
                + "WHERE [CameraID] = @CameraID"
                ;

            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                cmd.Parameters.AddRange(new SqlParameter[] {
                      CameraParameter.CameraNumber()
                    ,CameraParameter.CameraID()
                    });

                cmd.Parameters["@CameraNumber"].Value = cameraNumber;
                cmd.Parameters["@CameraID"].Value = cameraID;

                return this.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Uses only the camera's ID; the other fields of value play no part.
        /// </summary>
        public int Delete(Camera value)
        {
            return this.Delete(value.ID);
        }

        public int Delete(int cameraID)
        {
            string sqlStatement 
                = "DELETE FROM [dbo].[Cameras] \n"
                + "WHERE CameraID = @CameraID; \n"
                + "DELETE FROM [dbo].[CameraDetail] \n"
                + "WHERE CameraID = @CameraID"
                ;

            using (var cmd = new SqlCommand(sqlStatement, this.m_connection, this.m_transaction))
            {
                // One parameter serves both DELETE statements in the batch.
                cmd.Parameters.Add(CameraParameter.CameraID());

                cmd.Parameters["@CameraID"].Value = cameraID;

                return this.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Rewrites CameraDetail.StreamType from one fixed code to another for rows with ModelID 1,
        /// in a transaction it starts itself on m_connection rather than using m_transaction. There
        /// is no catch, so a failure propagates and the transaction is disposed uncommitted. The
        /// method therefore returns true or throws.
        /// </summary>
        public bool ChangeH264ToMPEG4forANALOGCameras()
        {
            bool success = false;
            // Decides the finally below: Close is called only when EnsureOpen returned false.
            bool connectionAlreadyOpen = EnsureOpen();
            using (var cmd = new SqlCommand())
            {
                using (SqlTransaction tran = this.m_connection.BeginTransaction())
                {
                    try
                    {
                        cmd.CommandText =
                            @"UPDATE [dbo].[CameraDetail]SET StreamType=4352WHERE (StreamType = 12288) AND (ModelID = 1)"
                            ;
                        cmd.Connection = this.m_connection;
                        cmd.Transaction = tran;
                        cmd.CommandType = CommandType.Text;

                        cmd.ExecuteNonQuery();

                        // success is set only after a commit.
                        tran.Commit();
                        success = true;
                    }
                    finally
                    {
                        if (!connectionAlreadyOpen)
                        {
                            this.Close();
                        }
                    }
                }
            }
            return success;
        }




        public bool BackUpCameras(string Description)
        {


            string sqlStatement;
            // Chooses among three column sets: both optional columns, CameraNumber only, or
            // neither. A database with RotateType but no CameraNumber falls to the last branch and
            // backs up neither column.
            if (IsCameraNumberAvailable() && IsRotateTypeAvailable())
            {
                sqlStatement = "INSERT INTO RestoreCameras   (DateAdded,RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                "Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm, " +
                "PreMotion,PostMotion,FrameRate,Quality, " +
                "FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber,RotateType) SELECT @DateAdded,@RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                "Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm, " +
                "PreMotion,PostMotion,FrameRate,Quality, " +
                "FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber,RotateType FROM Cameras;";
            }
            else if (IsCameraNumberAvailable())
            {
                sqlStatement = "INSERT INTO RestoreCameras   (DateAdded,RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                "Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm, " +
                "PreMotion,PostMotion,FrameRate,Quality, " +
                "FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber) SELECT @DateAdded,@RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                "Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm, " +
                "PreMotion,PostMotion,FrameRate,Quality, " +
                "FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber FROM Cameras;";
            }
            else
            {
                sqlStatement = "INSERT INTO RestoreCameras   (DateAdded,RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                "Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm, " +
                "PreMotion,PostMotion,FrameRate,Quality, " +
                "FrameSize,BoardID,ChannelID,KeyFrameFrequency) SELECT @DateAdded,@RestoreDescription,CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness, " +
                "Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm, " +
                "PreMotion,PostMotion,FrameRate,Quality, " +
                "FrameSize,BoardID,ChannelID,KeyFrameFrequency FROM Cameras;";
            }


            // Only CameraID, ModelID and StreamType are copied from CameraDetail, so second-stream
            // and hardware fields are not part of a backup.
            sqlStatement = sqlStatement + "INSERT INTO RestoreCameraDetail (DateAdded,CameraID,ModelID,StreamType) SELECT @DateAdded,CameraID,ModelID,StreamType FROM CameraDetail;";
            // CameraMotion, CameraSched and SchedOther are copied in full with the same timestamp,
            // so RestoreCameras and DeleteRestoredCameras can select the whole set by DateAdded
            // alone.
            sqlStatement = sqlStatement + "INSERT INTO RestoreCameraMotion   (DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold)" +
            "SELECT @DateAdded,CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold FROM CameraMotion;";
            sqlStatement = sqlStatement + "INSERT INTO RestoreCameraSched   (DateAdded,CameraID,DateTypeName,Schedule)" +
            "SELECT @DateAdded,CameraID,DateTypeName,Schedule FROM CameraSched;";
            sqlStatement = sqlStatement + "INSERT INTO RestoreSchedOther (DateAdded,CameraID,SchedDate,Schedule) SELECT @DateAdded,CameraID,SchedDate,Schedule FROM SchedOther;";

            bool success = false;
            // As in the other transactional methods, the adapter is closed afterwards only if
            // EnsureOpen returned false.
            bool connectionAlreadyOpen = EnsureOpen();
            using (var cmd = new SqlCommand())
            {
                using (SqlTransaction tran = this.m_connection.BeginTransaction())
                {
                    try
                    {
                        cmd.CommandText = sqlStatement;
                        cmd.Connection = this.m_connection;
                        cmd.Transaction = tran;
                        cmd.CommandType = CommandType.Text;
                        // UtcNow, bound as DateTime, becomes the backup's key;
                        // SelectRestoreCameraDescriptions reads it back for a later restore or
                        // delete.
                        cmd.Parameters.Add(this.getSqlParameter("@DateAdded", SqlDbType.DateTime, 8, DateTime.UtcNow));
                        // The parameter size of 30 limits the description, so a longer string is
                        // cut to 30 characters when sent.
                        cmd.Parameters.Add(this.getSqlParameter("@RestoreDescription", SqlDbType.NVarChar, 30, Description));
                        cmd.ExecuteNonQuery();
                        tran.Commit();
                        success = true;
                    }
                    catch
                    {
                        // Rolls back on failure and ignores any rollback error, so the bare throw
                        // below rethrows the original exception rather than a rollback fault.
                        try
                        {
                            tran.Rollback();
                        }
                        catch
                        {
                            // ignore rollback error 
                        }
                        throw;
                    }
                    finally
                    {
                        if (!connectionAlreadyOpen)
                        {
                            this.Close();
                        }
                    }
                }
            }


            // Reached only after a commit, so the result is always true; failures surface as
            // exceptions instead.
            return success;




        }




        /// <summary>
        /// Replaces the contents of Cameras, CameraDetail, CameraMotion, CameraSched and SchedOther
        /// with the backup whose DateAdded equals date, all in one transaction. Each table is
        /// emptied before its rows are copied back, so a date that matches no backup leaves all
        /// five tables empty after the commit.
        /// </summary>
        public bool RestoreCameras(DateTime date)
        {




            string sqlStatement;
            // Mirrors the column choice in BackUpCameras by probing the live Cameras table;
            // RestoreCameras must carry every column named in the chosen branch.
            if (IsCameraNumberAvailable() && IsRotateTypeAvailable())
            {
                sqlStatement = @"DELETE FROM Cameras;
INSERT INTO Cameras  (CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness,
Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm,
PreMotion,PostMotion,FrameRate,Quality,
FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber,RotateType)
 SELECT CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness,
Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm,
PreMotion,PostMotion,FrameRate,Quality,
FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber,RotateType
 FROM RestoreCameras WHERE DateAdded=@DateAdded;
";
            }
            else if (IsCameraNumberAvailable())
            {
                sqlStatement = @"DELETE FROM Cameras;
INSERT INTO Cameras   (CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness,
Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm,
PreMotion,PostMotion,FrameRate,Quality,
FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber)
SELECT CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness,
Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm,
PreMotion,PostMotion,FrameRate,Quality,
FrameSize,BoardID,ChannelID,KeyFrameFrequency,CameraNumber
FROM RestoreCameras WHERE DateAdded=@DateAdded;";
            }
            else
            {
                sqlStatement = @"DELETE FROM Cameras;
INSERT INTO Cameras  (CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness,
Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm,
PreMotion,PostMotion,FrameRate,Quality,
FrameSize,BoardID,ChannelID,KeyFrameFrequency)
SELECT CameraID,Name,IPAddress,Port,CameraType,UserName,Password,Sequence,Brightness,
Contrast,Saturation,Hue,Sharpness,PTZ,PTZID,Enabled,PreAlarm,PostAlarm,
PreMotion,PostMotion,FrameRate,Quality,
FrameSize,BoardID,ChannelID,KeyFrameFrequency
FROM RestoreCameras WHERE DateAdded=@DateAdded;";
            }


            // CameraDetail is refilled with only the three backed-up columns, and its other
            // columns are not supplied by this INSERT.
            sqlStatement = sqlStatement + @"DELETE FROM CameraDetail; INSERT INTO CameraDetail (CameraID,ModelID,StreamType)
 SELECT CameraID,ModelID,StreamType FROM RestoreCameraDetail WHERE DateAdded=@DateAdded;";

            sqlStatement = sqlStatement + @"DELETE FROM CameraMotion; INSERT INTO CameraMotion  (CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold)
 SELECT CameraID,DateType,Width,Height,Motion,UsePerCellSettings,PerCellSettings,GlobalSensitivity,GlobalThreshold
  FROM RestoreCameraMotion WHERE DateAdded=@DateAdded;";
            // Schedules and special-date schedules are wiped and reloaded the same way, with a
            // delete followed by a filtered copy.
            sqlStatement = sqlStatement + "DELETE FROM CameraSched; INSERT INTO CameraSched (CameraID,DateTypeName,Schedule) SELECT CameraID,DateTypeName,Schedule FROM RestoreCameraSched WHERE DateAdded=@DateAdded;";
            sqlStatement = sqlStatement + "DELETE FROM SchedOther; INSERT INTO SchedOther (CameraID,SchedDate,Schedule) SELECT CameraID,SchedDate,Schedule FROM RestoreSchedOther WHERE DateAdded=@DateAdded;";


            bool success = false;
            bool connectionAlreadyOpen = EnsureOpen();
            using (var cmd = new SqlCommand())
            {
                using (SqlTransaction tran = this.m_connection.BeginTransaction())
                {
                    try
                    {
                        cmd.CommandText = sqlStatement;
                        cmd.Connection = this.m_connection;
                        cmd.Transaction = tran;
                        cmd.CommandType = CommandType.Text;

                        // date must equal the stored DateAdded exactly, so it should be a value
                        // read back from SelectRestoreCameraDescriptions.
                        cmd.Parameters.Add(this.getSqlParameter("@DateAdded", SqlDbType.DateTime, 8, date));

                        cmd.ExecuteNonQuery();
                        tran.Commit();
                        success = true;
                    }
                    catch
                    {
                        // Any failure partway, for example after Cameras was emptied, is rolled
                        // back, so the live tables return to their previous state.
                        try
                        { tran.Rollback(); }
                        catch
                        { /* ignore rollback error */ }
                        throw;
                    }
                    finally
                    {
                        if (!connectionAlreadyOpen)
                        {
                            this.Close();
                        }
                    }
                }
            }
            return success;

        }

        /// <summary>
        /// Lists the available backups, newest first. DISTINCT over DateAdded and
        /// RestoreDescription collapses each backup's many camera rows into one entry. A backup
        /// taken while there were no cameras wrote nothing to RestoreCameras and therefore does not
        /// appear.
        /// </summary>
        public List<RestoreCameras> SelectRestoreCameraDescriptions()
        {
            // Runs on m_connection with no transaction assigned to the command.
            using (var cmd = new SqlCommand("SELECT DISTINCT DateAdded, RestoreDescription FROM RestoreCameras ORDER BY DateAdded DESC", this.m_connection))
            {
                // EnsureOpen is called after the command is created but before ExecuteReader,
                // which needs an open connection.
                bool connectionAlreadyOpen = this.EnsureOpen();
                try
                {
                    using (var rdr = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<RestoreCameras> result = new List<RestoreCameras>();
                            while (rdr.Read())
                            {
                                RestoreCameras values = new RestoreCameras();
                                values.DateAdded = rdr.GetDateTime(0);
                                // GetString throws if the stored description is NULL.
                                values.RestoreDescription = rdr.GetString(1);

                                // The list receives a new RestoreCameras built from values, not
                                // the values object itself.
                                result.Add(new RestoreCameras(values));

                            }
                            return result;
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            rdr.Close();
                        }
                    }
                }
                finally
                {
                    // Closes only a connection this method opened, whether the read succeeded or
                    // threw.
                    if (!connectionAlreadyOpen)
                    {
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Removes one backup set from all five Restore* tables by its DateAdded, in a single
        /// transaction, leaving the live tables untouched. A date with no matching rows still
        /// commits and returns true.
        /// </summary>
        public bool DeleteRestoredCameras(DateTime date)
        {
            bool success = false;
            bool connectionAlreadyOpen = EnsureOpen();
            using (var cmd = new SqlCommand())
            {
                using (SqlTransaction tran = this.m_connection.BeginTransaction())
                {
                    try
                    {
                        cmd.CommandText

= "Delete From RestoreCameras Where DateAdded =@DateAdded;Delete From RestoreCameraDetail Where DateAdded =@DateAdded;" +

"Delete From RestoreCameraMotion Where DateAdded =@DateAdded;Delete From RestoreCameraSched Where DateAdded =@DateAdded;" +

"Delete From RestoreSchedOther Where DateAdded =@DateAdded;";
                        cmd.Connection = this.m_connection;
                        cmd.Transaction = tran;
                        cmd.CommandType = CommandType.Text;

                        // The same exact-match timestamp key used by RestoreCameras selects the
                        // rows to remove.
                        cmd.Parameters.Add(this.getSqlParameter("@DateAdded", SqlDbType.DateTime, 8, date));

                        cmd.ExecuteNonQuery();
                        tran.Commit();
                        success = true;
                    }
                    catch
                    {
                        try
                        { tran.Rollback(); }
                        catch
                        { /* ignore rollback error */ }
                        throw;
                    }
                    finally
                    {
                        if (!connectionAlreadyOpen)
                        {
                            this.Close();
                        }
                    }
                }
            }

            return success;

        }


        /// <summary>
        /// Builds a typed, sized parameter with its value already set; it serves the backup,
        /// restore and delete timestamps and the backup description.
        /// </summary>
        private SqlParameter getSqlParameter(string name, SqlDbType dataType, int size, object value)
        {
            return new SqlParameter(name, dataType, size) { Value = value };
        }
        #endregion
    }
}
