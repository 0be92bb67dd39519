/*
 * Loads, saves and deletes cameras in a SQL Server database and turns query rows into Camera
 * objects. The read paths (SelectAll, Select, GetList1) build one wide SELECT that left-joins the
 * motion, default schedule, camera detail and model/vendor tables. CameraNumber and RotateType are
 * appended only when a Syscolumns probe shows those columns exist, and the command then goes to
 * ExecuteReader or ExecuteReaderSingleRow. Those map each row through NewCamera and, on request,
 * attach event motion block configuration afterwards on a fresh connection. Save does
 * update-or-insert inside one transaction, Delete clears the camera's rows from the related tables
 * in a transaction, and the smaller operations hand off to CameraTableAdapter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// SQL Server implementation of CameraAdapter. Each method opens its own connection through
    /// SqlConnectionEx.Create(true) and closes it before returning. That connection is handed to
    /// SqlCommand and BeginTransaction without a call to Open, so these calls rely on Create(true)
    /// returning it already open.
    /// </summary>
    public class CameraDataAdapter : CameraAdapter
    {
        /// <summary>
        /// ORed onto a newly allocated camera ID to form the second-stream camera ID. For example,
        /// ID 5 gives 0xFF0000 | 5 = 0xFF0005 (16711685).
        /// </summary>
        private const Int32 SECOND_STREAM_ID = 0xFF0000;

        public CameraDataAdapter()
        {
        }

        /// <summary>
        /// Reports whether the Cameras table has an Analytics column by looking it up in
        /// Syscolumns, so callers can tell whether the schema includes it. Returns false when the
        /// lookup yields no rows.
        /// </summary>
        public override bool AnalyticsIPCamerasSupported()
        {
            bool bIsSupported = false;
            // object_id('Cameras') resolves the table name to its id, and the name filter picks
            // out the one column, so the query yields a single row when the column exists and none
            // when it does not.
            string sQuery = "SELECT 1 FROM Syscolumns WHERE name='Analytics' and id=object_id('Cameras')";
            using (SqlCommand command = new SqlCommand(sQuery))
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    command.Connection = connection;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            // Any row at all is enough to mean the column exists; the loop only
                            // drains the reader.
                            while (reader.Read())
                            {
                                bIsSupported = true;
                            }
                            // The value is returned from inside the try, so the finally blocks
                            // still close the reader and the connection before control leaves the
                            // method.
                            return bIsSupported;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Same Syscolumns probe as AnalyticsIPCamerasSupported, for the RotateType column. The
        /// query builders call it to decide whether to add c.[RotateType] to the SELECT list.
        /// NewCamera calls it again to decide whether to read that column, so both calls must agree
        /// for the row layout to match.
        /// </summary>
        public override bool IsRotateTypeSupported()
        {
            bool bIsSupported = false;
            string sQuery = "SELECT 1 FROM Syscolumns WHERE name='RotateType' and id=object_id('Cameras')";
            using (SqlCommand command = new SqlCommand(sQuery))
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    command.Connection = connection;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                bIsSupported = true;
                            }
                            return bIsSupported;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Flag test on CameraDetails: true only when every bit of testFor is also set in inValue.
        /// For example, testFor Settings against Settings|Motion gives true, and against Motion
        /// alone gives false.
        /// </summary>
        private bool OptionEnabled(CameraDetails testFor, CameraDetails inValue)
        {
            return ((testFor & inValue) == testFor);
        }

        /// <summary>
        /// Fills event motion block configuration for a whole list in one call on a separate
        /// connection. This runs after the reader that built the list has closed, so it does not
        /// share that connection.
        /// </summary>
        private List<Camera> GetEventMotionBlockConfiguration(List<Camera> allCameras)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                EventMotionBlockDataAdapter eventMotionBlockDataAdapter = new EventMotionBlockDataAdapter();
                allCameras = eventMotionBlockDataAdapter.GetEventConfigForAllCameras(connection, allCameras);
            }

            return allCameras;
        }

        /// <summary>
        /// Single-camera counterpart of GetEventMotionBlockConfiguration, used by
        /// ExecuteReaderSingleRow. It returns whatever Camera the block adapter hands back.
        /// </summary>
        private Camera GetEventMotionBlockConfigurationForCamera(Camera cam)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                EventMotionBlockDataAdapter eventMotionBlockDataAdapter = new EventMotionBlockDataAdapter();
                cam = eventMotionBlockDataAdapter.GetEventConfigForCamera(connection, cam);
            }
            return cam;
        }

        /// <summary>
        /// Builds one Camera from the reader's current row. It mixes lookup by column name with
        /// reads by position, so the SELECT list in the query builders has to keep these column
        /// groups together and in the same order. The options flags decide which groups (settings,
        /// motion, schedule) are read. PTZ presets, model/vendor data, second-stream settings and
        /// hardware details are read for every row.
        /// </summary>
        private Camera NewCamera(SqlDataReader reader, CameraDetails options) 
        {
            // camera
            int iO = 0;
            // Ordinals 0 to 3 are read by position, so CameraID, Name, CameraType and Sequence
            // must stay the first four columns of every SELECT that feeds this method. CameraType
            // is read as Int32 and narrowed to Int16.
            Camera camera = new Camera(
                reader.GetInt32(iO++), // [CameraID]
                reader.GetString(iO++), // [Name]
                (Int16)reader.GetInt32(iO++), // [CameraType]
                reader.GetInt32(iO++)); // [Sequence]

            // Runs the Syscolumns probe again for every row mapped. The column is read by name
            // because it sits at the end of the SELECT list only when the schema has it.
            if (IsCameraNumberAvailable())
            {
                iO = reader.GetOrdinal("CameraNumber");
                camera.CameraNumber = (reader.GetInt32(iO++));
            }
            // if user asked for settings
            if (OptionEnabled(CameraDetails.Settings, options))
            {
                // Audio is found by name, and Analytics is read at the very next ordinal. This
                // works only while Analytics directly follows Audio in the SELECT list.
                iO = reader.GetOrdinal("Audio");
                Int16 audio = (Int16)reader.GetInt16(iO); iO++;
                bool bAnalytics = reader.GetBoolean(iO);

                // From Ptz onward, thirteen columns are read in sequence (Ptz through
                // KeyFrameFrequency), matching their order in the query. The RotateType probe
                // picks which CameraSettings constructor is used.
                iO = reader.GetOrdinal("Ptz");
                if (!IsRotateTypeSupported())
                    camera.CameraSettings = new CameraSettings(
                        (Int16)reader.GetInt16(iO++), // [Ptz]
                        (Int16)reader.GetInt16(iO++), // [PtzID]
                        (bool)reader.GetBoolean(iO++), // [Enabled]
                        (Int16)reader.GetInt16(iO++), // [PreAlarm]
                        (Int16)reader.GetInt16(iO++), // [PostAlarm]
                        (Int16)reader.GetInt16(iO++), // [PreMotion]
                        (Int16)reader.GetInt16(iO++), // [PostMotion]
                        (string)reader.GetString(iO++), // [FrameRate]
                        (Int16)reader.GetInt16(iO++), // [Quality]
                        (string)reader.GetString(iO++), // [FrameSize]
                        (Int32)reader.GetInt32(iO++), // [BoardID]
                        (Int32)reader.GetInt32(iO++), // [ChannelID]
                        (Int16)reader.GetInt16(iO++), // [KeyFrameFrequency]
                        audio,
                        bAnalytics);
                else
                {
                    // RotateType is found by name rather than by position, since it is appended
                    // after SerialNumber only when the column exists.
                    int iRO = reader.GetOrdinal("RotateType");
                    camera.CameraSettings = new CameraSettings(
                        (Int16)reader.GetInt16(iO++), // [Ptz]
                        (Int16)reader.GetInt16(iO++), // [PtzID]
                        (bool)reader.GetBoolean(iO++), // [Enabled]
                        (Int16)reader.GetInt16(iO++), // [PreAlarm]
                        (Int16)reader.GetInt16(iO++), // [PostAlarm]
                        (Int16)reader.GetInt16(iO++), // [PreMotion]
                        (Int16)reader.GetInt16(iO++), // [PostMotion]
                        (string)reader.GetString(iO++), // [FrameRate]
                        (Int16)reader.GetInt16(iO++), // [Quality]
                        (string)reader.GetString(iO++), // [FrameSize]
                        (Int32)reader.GetInt32(iO++), // [BoardID]
                        (Int32)reader.GetInt32(iO++), // [ChannelID]
                        (Int16)reader.GetInt16(iO++), // [KeyFrameFrequency]
                        audio,
                        bAnalytics,
                        (Int32)reader.GetInt32(iRO++)); // [Rotate Type]
                }
                
                // Video
                iO = reader.GetOrdinal("Brightness");         
                // Five consecutive columns starting at Brightness, in query order, through
                // Sharpness.
                camera.VideoSettings = new VideoSettings(
                    (Int16)reader.GetInt16(iO++), // [Brightness]
                    (Int16)reader.GetInt16(iO++), // [Contrast]
                    (Int16)reader.GetInt16(iO++), // [Saturation]
                    (Int16)reader.GetInt16(iO++), // [Hue]
                    (Int16)reader.GetInt16(iO++)); // [Sharpness]

                // IP Settings
                iO = reader.GetOrdinal("IPAddress");
                // Four consecutive columns starting at IPAddress. Port is read as Int32 and cast
                // to UInt32, so a negative stored value would wrap around to a large unsigned
                // number.
                camera.IPCameraSettings = new IPCameraSettings(
                    (String)reader.GetString(iO++), // [IPAddress]
                    (UInt32)reader.GetInt32(iO++), // [Port]
                    (String)reader.GetString(iO++), // [UserName]
                    (String)reader.GetString(iO++)); // [Password]
            }

            // if user asked for Motion
            if (OptionEnabled(CameraDetails.Motion, options))
            {
                // A null Width is taken to mean there is no CameraMotion row from the left join.
                // In that case CameraMotion is left as the constructor set it, and the seven
                // motion columns are skipped.
                iO = reader.GetOrdinal("Width");
                if (!reader.IsDBNull(iO))
                {
                    // Width and Height are read as Int32 and narrowed to Int16. Motion and
                    // PerCellSettings come back as byte arrays from SqlBinary.
                    camera.CameraMotion = new CameraMotion(
                        camera.ID, // [CameraID]
                        (Int16)reader.GetInt32(iO++), // [Width]
                        (Int16)reader.GetInt32(iO++), // [Height]
                        reader.GetSqlBinary(iO++).Value, // [Motion]
                        reader.GetBoolean(iO++), // [UsePerCellSettings]
                        reader.GetSqlBinary(iO++).Value, // [PerCellSettings]
                        reader.GetInt16(iO++), // [GlobalSensitivity]
                        reader.GetInt16(iO++)); // [Global Threshold]
                }
            }

            // if user asked for Schedule
            if (OptionEnabled(CameraDetails.Schedule, options))
            {
                // Only WeekdaySchedule is checked for null. When it has a value, WeekendSchedule
                // at the next ordinal is read too.
                iO = reader.GetOrdinal("WeekdaySchedule");
                if (!reader.IsDBNull(iO))
                {
                    camera.DefaultSchedule = new DefaultCameraSchedules(
                        reader.GetString(iO++), // [WeekdaySchedule]
                        reader.GetString(iO++)); // [WeekendSchedule]
                }
            }

            // PTZ presets are loaded with a separate query for every row, whatever options were
            // asked for. The camera ID is taken from column 0 and narrowed to Int16 for SelectAll.
            CameraPTZPresetsTableAdapter cameraPtzTableAdapter = new CameraPTZPresetsTableAdapter();
            camera.CameraSettings.PTZPresets = cameraPtzTableAdapter.SelectAll(
                (Int16)reader.GetInt32(0));
            // ModelID is found by name, and the columns after it are read by position in the
            // order of the SELECT list. A camera without a CameraDetail, model or vendor row gets
            // zero, empty or false values from the null joined columns.
            iO = reader.GetOrdinal("ModelID");
            camera.ModelID = reader.IsDBNull(iO) ? 0 : reader.GetInt32(iO);
            camera.StreamType = reader.IsDBNull(iO + 1) ? 0 : reader.GetInt32(iO + 1);
            camera.ModelDesc = reader.IsDBNull(iO + 2) ? string.Empty : reader.GetString(iO + 2);
            camera.DualStreamSupport = !reader.IsDBNull(iO + 3) && reader.GetBoolean(iO + 3);
            camera.VendorID = reader.IsDBNull(iO + 4) ? 0 : reader.GetInt32(iO + 4);
            camera.VendorDesc = reader.IsDBNull(iO + 5) ? string.Empty : reader.GetString(iO + 5);
            camera.Analog = !reader.IsDBNull(iO + 6) && reader.GetBoolean(iO + 6);
            iO += 7;
            // IsGrandEye is set from a case-insensitive match on the vendor description (lowered
            // before comparing) or from camera type 99. VendorDesc is never null here because the
            // null case above falls back to string.Empty.
            if (camera.VendorDesc.ToLower() == "sentry360" || camera.Type == 99)
            {
                camera.IsGrandEye = true;
            }
            else
                camera.IsGrandEye = false;
            // A fresh settings object is created for every camera, so any second-stream column
            // that is null keeps that object's default value.
            camera.SecondStreamSettings = new CameraSecondStreamSettings();
            // iO moves forward past every column, whether it holds a value or is null.
            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.Enabled = reader.GetBoolean(iO);
            }
            iO++;
            
            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.FrameRate = reader.GetString(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.Quality = reader.GetInt16(iO);
            }
            iO++;

            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.FrameSize = reader.GetString(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.KeyFrameFrequency = reader.GetInt16(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.StreamType = reader.GetInt32(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.SecondStreamSettings.CameraID = reader.GetInt32(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.CameraModel = reader.GetString(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.Firmware = reader.GetString(iO);
            }
            iO++;
            if (!reader.IsDBNull(iO))
            {
                camera.MACAddress = reader.GetString(iO);
            }
            iO++;
            // SerialNumber is the last column read by position. CameraNumber and RotateType come
            // after it in the SELECT list and are read by name, so they do not shift these
            // ordinals.
            if (!reader.IsDBNull(iO))
            {
                camera.SerialNumber = reader.GetString(iO++);
            }


            return camera;
        }

        /// <summary>
        /// Runs a command expected to return at most one camera. It returns null when there is no
        /// row, and in that case the event-block step is skipped. The reader and connection are
        /// closed before event configuration is fetched on a new connection.
        /// </summary>
        private Camera ExecuteReaderSingleRow(SqlCommand command, CameraDetails options)
        {
            Camera camera = null;
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    command.Connection = connection;
                    // CommandBehavior.SingleRow tells the provider only one row is wanted; any
                    // further rows are not read.
                    using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SingleRow))
                    {
                        try
                        {
                            // When no row matches, the method returns null from inside the try, so
                            // the finally blocks still close the reader and connection.
                            if (reader.HasRows && reader.Read())
                            {
                                camera = NewCamera(reader, options);
                            }
                            else
                                return null;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }

            if (OptionEnabled(CameraDetails.MotionEventBlocks, options))
            {
                camera = GetEventMotionBlockConfigurationForCamera(camera);
            }

            return camera;
        }

        /// <summary>
        /// Maps every row of the command's result into a Camera in reader order and returns the
        /// list. An empty result gives an empty list, which is still passed to the event-block
        /// loader when MotionEventBlocks is requested. Any exception from mapping propagates after
        /// the reader and connection are closed.
        /// </summary>
        public List<Camera> ExecuteReader(SqlCommand command, CameraDetails options)
        {
            List<Camera> cameraCollection = new List<Camera>();
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    command.Connection = connection;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            // loop through all the rows retrieved from the database
                            while (reader.Read())
                            {
                                // NewCamera issues its own extra queries for each row (schema
                                // probes and PTZ presets) while this reader is still open.
                                cameraCollection.Add(NewCamera(reader, options));
                            }
                        }
                        finally
                        {
                            // close the datareader
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // close the connection
                    connection.Close();
                }
            }
            // Event blocks are attached only after the main reader and connection are closed, in a
            // single batch call for all cameras.
            if (OptionEnabled(CameraDetails.MotionEventBlocks, options))
            {
                return GetEventMotionBlockConfiguration(cameraCollection);
            }
            else   
            return cameraCollection;
        }


        /// <summary>
        /// Syscolumns probe for the CameraNumber column. It decides whether the query builders add
        /// c.[CameraNumber] and whether NewCamera reads it. It is public, so callers can check the
        /// schema too.
        /// </summary>
        public bool IsCameraNumberAvailable()
        {
            bool bIsAvailable = false;
            string sQuery = "SELECT 1 FROM Syscolumns WHERE name='CameraNumber' and id=object_id('Cameras')";
            using (SqlCommand command = new SqlCommand(sQuery))
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    command.Connection = connection;
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                bIsAvailable = true;
                            }
                            return bIsAvailable;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns cameras, limited to those linked to the user in USERCAMERAS when UserID is
        /// positive. With UserID 0 or negative, all cameras are returned with no ORDER BY clause,
        /// so row order is up to the server.
        /// </summary>
        public override List<Camera> SelectAll(short UserID, CameraDetails options)
        {
            // string.Format places the optional CameraNumber and RotateType columns at {0} and
            // {1}, after SerialNumber and before FROM. The query contains no other braces, which
            // keeps it valid as a format string.
            string query = string.Format(@"SELECT 
  c.[CameraID] 
, c.[Name] 
, c.[CameraType] 
, c.[Sequence] 
, c.[Ptz] 
, c.[PtzID] 
, c.[Enabled] 
, c.[PreAlarm] 
, c.[PostAlarm] 
, c.[PreMotion] 
, c.[PostMotion] 
, c.[FrameRate] 
, c.[Quality] 
, c.[FrameSize] 
, c.[BoardID] 
, c.[ChannelID] 
, c.[KeyFrameFrequency] 
, c.[IPAddress] 
, c.[Port] 
, c.[UserName] 
, c.[Password] 
, c.[Brightness] 
, c.[Contrast] 
, c.[Saturation] 
, c.[Hue] 
, c.[Sharpness] 
, c.[Audio] 
, c.[Analytics] 
, m.[Width] 
, m.[Height] 
, m.[Motion] 
, m.[UsePerCellSettings] 
, m.[PerCellSettings] 
, m.[GlobalSensitivity] 
, m.[GlobalThreshold] 
, s1.[Schedule] AS WeekdaySchedule 
, s2.[Schedule] AS WeekendSchedule 
, cd.[ModelID] 
, cd.[StreamType] 
, cmd.[ModelDesc] 
, cmd.[DualStream] 
, cmh.[VendorID] 
, cmh.[VendorDesc] 
, cmh.[Analog] 
, cd.[Enabled2ndStream] 
, cd.[FrameRate2] 
, cd.[Quality2] 
, cd.[FrameSize2] 
, cd.[GOV2] 
, cd.[StreamType2] 
, cd.[CameraID2] 
, cd.[CameraModel] 
, cd.[Firmware] 
, cd.[MACAddress] 
, cd.[SerialNumber] 
{0}{1}FROM [dbo].[Cameras] c 
LEFT JOIN [dbo].[CameraMotion] m ON c.[CameraID] = m.[CameraID] 
LEFT JOIN [dbo].[CameraSched] s1 ON c.[CameraID] = s1.[CameraID] AND s1.[DateTypeName] = 'WEEKDAY DEFAULT' 
LEFT JOIN [dbo].[CameraSched] s2 ON c.[CameraID] = s2.[CameraID] AND s2.[DateTypeName] = 'WEEKEND DEFAULT' 
LEFT JOIN [dbo].[CameraDetail] cd ON c.[CameraID] = cd.[CameraID] 
LEFT JOIN [dbo].[CameraModelsDtl] cmd ON cd.[ModelID] = cmd.[ModelID] 
LEFT JOIN [dbo].[CameraModelsHdr] cmh ON cmd.[VendorID] = cmh.[VendorID] 
"
, IsCameraNumberAvailable() ? ", c.[CameraNumber] \n" : ""
, IsRotateTypeSupported() ? ", c.[RotateType] \n" : "");
            // The INNER JOIN is added after the LEFT JOINs, so only cameras with a USERCAMERAS row
            // for this user remain. ORDER BY is added only on this path.
            if (UserID > 0)
            {
                query += "INNER JOIN USERCAMERAS UC ON  C.CAMERAID=UC.CAMERAID WHERE UC.USERID =" + UserID.ToString();
                query += " ORDER BY C.CameraID";
            }
            // The command has no connection yet; ExecuteReader attaches one, and the using
            // disposes the command once the list is built.
            using (SqlCommand command = new SqlCommand(query))
            {
                return ExecuteReader(command, options);
            }
        }

        /// <summary>
        /// Looks up one camera by ID with the same column layout as SelectAll, and returns null
        /// when no camera matches.
        /// </summary>
        public override Camera Select(int cameraID, CameraDetails options)
        {
            // The query is built by concatenation rather than string.Format, but the optional
            // columns land in the same place, between SerialNumber and FROM, so NewCamera reads it
            // the same way.
            string query = @"SELECT 
  c.[CameraID] 
, c.[Name] 
, c.[CameraType] 
, c.[Sequence] 
, c.[Ptz] 
, c.[PtzID] 
, c.[Enabled] 
, c.[PreAlarm] 
, c.[PostAlarm] 
, c.[PreMotion] 
, c.[PostMotion] 
, c.[FrameRate] 
, c.[Quality] 
, c.[FrameSize] 
, c.[BoardID] 
, c.[ChannelID] 
, c.[KeyFrameFrequency] 
, c.[IPAddress] 
, c.[Port] 
, c.[UserName] 
, c.[Password] 
, c.[Brightness] 
, c.[Contrast] 
, c.[Saturation] 
, c.[Hue] 
, c.[Sharpness] 
, c.[Audio] 
, c.[Analytics] 
, m.[Width] 
, m.[Height] 
, m.[Motion] 
, m.[UsePerCellSettings] 
, m.[PerCellSettings] 
, m.[GlobalSensitivity] 
, m.[GlobalThreshold] 
, s1.[Schedule] AS WeekdaySchedule 
, s2.[Schedule] AS WeekendSchedule 
, cd.[ModelID] 
, cd.[StreamType] 
, cmd.[ModelDesc] 
, cmd.[DualStream] 
, cmh.[VendorID] 
, cmh.[VendorDesc] 
, cmh.[Analog] 
, cd.[Enabled2ndStream] 
, cd.[FrameRate2] 
, cd.[Quality2] 
, cd.[FrameSize2] 
, cd.[GOV2] 
, cd.[StreamType2] 
, cd.[CameraID2] 
, cd.[CameraModel] 
, cd.[Firmware] 
, cd.[MACAddress] 
, cd.[SerialNumber] 
" + (IsCameraNumberAvailable() ? ", c.[CameraNumber] \n" : "")
        + (IsRotateTypeSupported() ? ", c.[RotateType] \n" : "") + @"FROM [dbo].[Cameras] c 
LEFT JOIN [dbo].[CameraMotion] m ON c.[CameraID] = m.[CameraID] 
LEFT JOIN [dbo].[CameraSched] s1 ON c.[CameraID] = s1.[CameraID] AND s1.[DateTypeName] = 'WEEKDAY DEFAULT' 
LEFT JOIN [dbo].[CameraSched] s2 ON c.[CameraID] = s2.[CameraID] AND s2.[DateTypeName] = 'WEEKEND DEFAULT' 
LEFT JOIN [dbo].[CameraDetail] cd ON c.[CameraID] = cd.[CameraID] 
LEFT JOIN [dbo].[CameraModelsDtl] cmd ON cd.[ModelID] = cmd.[ModelID] 
LEFT JOIN [dbo].[CameraModelsHdr] cmh ON cmd.[VendorID] = cmh.[VendorID] 
WHERE c.CameraID = @CameraID";
            using (SqlCommand command = new SqlCommand(query))
            {
                // The ID is passed as the @CameraID parameter created by
                // CameraParameter.CameraID(), which is used in the WHERE clause.
                command.Parameters.Add(CameraParameter.CameraID()).Value = cameraID;
                return ExecuteReaderSingleRow(command, options);
            }
        }

        /// <summary>
        /// Same query as SelectAll with no user filter, but always ordered by CameraID.
        /// </summary>
        public override List<Camera> GetList1(CameraDetails options)
        {
            // The ORDER BY is appended after string.Format has filled in the optional columns, so
            // it follows the last LEFT JOIN.
            string query = string.Format(@"SELECT 
  c.[CameraID] 
, c.[Name] 
, c.[CameraType] 
, c.[Sequence] 
, c.[Ptz] 
, c.[PtzID] 
, c.[Enabled] 
, c.[PreAlarm] 
, c.[PostAlarm] 
, c.[PreMotion] 
, c.[PostMotion] 
, c.[FrameRate] 
, c.[Quality] 
, c.[FrameSize] 
, c.[BoardID] 
, c.[ChannelID] 
, c.[KeyFrameFrequency] 
, c.[IPAddress] 
, c.[Port] 
, c.[UserName] 
, c.[Password] 
, c.[Brightness] 
, c.[Contrast] 
, c.[Saturation] 
, c.[Hue] 
, c.[Sharpness] 
, c.[Audio] 
, c.[Analytics] 
, m.[Width] 
, m.[Height] 
, m.[Motion] 
, m.[UsePerCellSettings] 
, m.[PerCellSettings] 
, m.[GlobalSensitivity] 
, m.[GlobalThreshold] 
, s1.[Schedule] AS WeekdaySchedule 
, s2.[Schedule] AS WeekendSchedule 
, cd.[ModelID] 
, cd.[StreamType] 
, cmd.[ModelDesc] 
, cmd.[DualStream] 
, cmh.[VendorID] 
, cmh.[VendorDesc] 
, cmh.[Analog] 
, cd.[Enabled2ndStream] 
, cd.[FrameRate2] 
, cd.[Quality2] 
, cd.[FrameSize2] 
, cd.[GOV2] 
, cd.[StreamType2] 
, cd.[CameraID2] 
, cd.[CameraModel] 
, cd.[Firmware] 
, cd.[MACAddress] 
, cd.[SerialNumber] 
{0}{1}FROM [dbo].[Cameras] c 
LEFT JOIN [dbo].[CameraMotion] m ON c.[CameraID] = m.[CameraID] 
LEFT JOIN [dbo].[CameraSched] s1 ON c.[CameraID] = s1.[CameraID] AND s1.[DateTypeName] = 'WEEKDAY DEFAULT' 
LEFT JOIN [dbo].[CameraSched] s2 ON c.[CameraID] = s2.[CameraID] AND s2.[DateTypeName] = 'WEEKEND DEFAULT' 
LEFT JOIN [dbo].[CameraDetail] cd ON c.[CameraID] = cd.[CameraID] 
LEFT JOIN [dbo].[CameraModelsDtl] cmd ON cd.[ModelID] = cmd.[ModelID] 
LEFT JOIN [dbo].[CameraModelsHdr] cmh ON cmd.[VendorID] = cmh.[VendorID] 
"
, IsCameraNumberAvailable() ? ", c.[CameraNumber] \n" : ""
, IsRotateTypeSupported() ? ", c.[RotateType] \n" : "")
            + " ORDER BY C.CameraID";  
            using (SqlCommand command = new SqlCommand(query))
            {
                return ExecuteReader(command, options);
            }
        }

        /// <summary>
        /// Maps a camera number to its CameraID and returns 0 when no camera has that number.
        /// </summary>
        public override int getCameraID(int cameraNumber)
        {
            int cameraID = 0;
            // cameraNumber is an int, concatenated into the SQL text as a number.
            string sSQL = "SELECT CameraID FROM [dbo].[Cameras] WHERE cameraNUmber=" + cameraNumber;
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    using (SqlCommand command = new SqlCommand(sSQL, connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        // loop through all the rows retrieved from the database
                        while (reader.Read())
                        {
                            // If several rows match, each overwrites the last, so the CameraID of
                            // the final row read is returned.
                            cameraID = reader.GetInt32(0);
                        }
                    }
                }
                finally
                {
                    // close the connection
                    connection.Close();
                }
            }

            return cameraID;
        }

        /// <summary>
        /// Saves a whole camera in one transaction. A positive ID is first tried as an update; if
        /// the update affects nothing, or the ID is not positive, the camera is inserted. The
        /// transaction is committed only when the chosen step returns a non-zero count and rolled
        /// back otherwise, and any exception rolls back and is rethrown. Event motion block data is
        /// then saved on the same connection after the transaction has ended, so it is written even
        /// when the camera changes were rolled back. The return value is the count from Update or
        /// Insert.
        /// </summary>
        public override int Save(Camera value, 
            short iUserID)
        {
            int result = 0;
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                try
                {
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            #region Save Parent and Child Tables
                            // update
                            if (value.ID > 0)
                                result = Update(value, connection, transaction);
                            // insert
                            if (result == 0)
                            {
                                // A positive ID whose update found no row is inserted under that
                                // same ID, and its second-stream CameraID is not recalculated.
                                if (value.ID <= 0)
                                {
                                    value.ID = GetNewCameraID(
                                        connection,
                                        transaction);
                                    // The second-stream ID is derived from the new ID, for example
                                    // ID 12 gives 0xFF000C.
                                    value.SecondStreamSettings.CameraID = value.ID | SECOND_STREAM_ID;
                                }
                                result = Insert(value, iUserID, connection, transaction);
                            }
                        
                            #endregion

                            // A zero result means no camera row was written, so the other table
                            // changes made in this transaction are undone too.
                            if (result == 0)
                                SqlTransactionEx.TryRollback(transaction);
                            else
                                transaction.Commit();
                        }
                        catch
                        {
                            SqlTransactionEx.TryRollback(transaction);
                            throw;
                        }
                    }
                    // This runs outside the transaction, so a failure here leaves the committed
                    // camera changes in place and the exception propagates to the caller.
                    try
                    {
                        EventMotionBlockDataAdapter eventMotionDataAdapter = new EventMotionBlockDataAdapter();
                        eventMotionDataAdapter.SaveEventMotionBlockData(connection, value);
                    }
                    catch (Exception exc)
                    {
                        throw exc;
                    }
                }
                finally
                {
                    connection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a camera and its default child rows within the caller's transaction. Missing
        /// settings objects are replaced with defaults before the camera row is written, so the
        /// insert always has values to use. It returns 0 without touching the child tables when the
        /// camera row is not inserted.
        /// </summary>
        private int Insert(Camera value, short iUserID, 
            SqlConnection connection, SqlTransaction transaction)
        {

            // The Has... flags are checked, and empty default objects are put in place of missing
            // parts, so the Camera passed in is modified as well.
            if (!value.HasCameraSettings)
                value.CameraSettings = new CameraSettings();

            if (!value.HasIPCameraSettings)
                value.IPCameraSettings = new IPCameraSettings();

            if (!value.HasVideoSettings)
                value.VideoSettings = new VideoSettings();

            // insert camera
            int record = CameraTableAdapter.Insert(
                value,
                connection,
                transaction);
            // Zero rows inserted stops here, and Save then rolls back.
            if (record == 0)
                return record;

            // insert motion
            if (!value.HasMotionSettings)
            {
                // Default motion grid: 16 bytes all set to 0xFF, a 10 by 10 size, sensitivity 70,
                // threshold 2, and per-cell settings off.
                byte[] blankDetectionArray = new byte[16];
                for (Int16 n = 0; n < 16; n++)
                {
                    blankDetectionArray[n] = 0xFF;
                }
                //uses default value
                value.CameraMotion = new CameraMotion();
                value.CameraMotion.CameraID = value.ID;
                value.CameraMotion.Motion = blankDetectionArray;
                value.CameraMotion.Height = 10;
                value.CameraMotion.Width = 10;
                value.CameraMotion.GlobalSensitivity = 70;
                value.CameraMotion.GlobalThreshold = 2;
                value.CameraMotion.UseCellSettings = false;
            }
                // Motion is saved in every case, either the caller's settings or the defaults just
                // built.
                CameraMotionTableAdapter.Save(
                    value.CameraMotion,
                    connection,
                    transaction);

            // insert schedule
            if (!value.HasDefaultSchedule)
                value.DefaultSchedule = new DefaultCameraSchedules();

            // Both default schedule rows are created from the camera ID alone, inside the same
            // transaction.
            using (DefaultScheduleTableAdapter adp =
                new DefaultScheduleTableAdapter(connection, transaction))
            {
                adp.Save(DefaultSchedule.CreateWeekdaySchedule(value.ID));
                adp.Save(DefaultSchedule.CreateWeekendSchedule(value.ID));
            }

            //add camera to Admin
            try
            {
                // The new camera is linked to every user that SelectUsers returns. Any exception
                // here is swallowed, so a failed link does not change the returned count or cause
                // a rollback in Save.
                using (UserTableAdapter adp = new UserTableAdapter())
                {
                    List<User> userList = adp.SelectUsers();
                    for (int i = 0; i < userList.Count; i++)
                        adp.AddUserCamera((int)userList[i].UserID, value.ID, connection, transaction);
                }
            }
            catch
            {
            }
            return record;
        }

        /// <summary>
        /// Allocates the next camera ID as the highest existing ID plus one, or 1 when Cameras is
        /// empty. For example, with IDs 1, 2 and 7 it returns 8. The query runs on the caller's
        /// transaction.
        /// </summary>
        private int GetNewCameraID(SqlConnection connection, SqlTransaction transaction)
        {
            int newID = 0;
            try
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    command.Transaction = transaction;
                    command.CommandText = 
@"SELECT ISNULL(MAX(CameraID+1), 1) 
FROM Cameras";
                    // ExecuteScalar's value is parsed through its string form into an int.
                    newID = int.Parse(command.ExecuteScalar().ToString());
                }
            }
            catch
            {
                throw;
            }
            return newID;
        }

        /// <summary>
        /// Updates a camera and whichever child parts it carries within the caller's transaction.
        /// It returns the camera-row update count, and 0 tells Save to fall back to an insert.
        /// </summary>
        private int Update(Camera value, 
            SqlConnection connection, SqlTransaction transaction)
        {
            // update camera
            int record = CameraTableAdapter.Update(
                value, 
                connection,
                transaction);
            // No camera row updated means the child tables are left untouched.
            if (record == 0)
                return record;

            // update motion
            if (value.HasMotionSettings)
                CameraMotionTableAdapter.Save(value.CameraMotion, connection, transaction);

            // update schedule
            if (value.HasDefaultSchedule)
            {
                // Unlike Insert, the update writes the caller's Weekday and Weekend schedule
                // values into both default schedule rows.
                using (DefaultScheduleTableAdapter adp = new DefaultScheduleTableAdapter(
                    connection, transaction))
                {
                    adp.Save(DefaultSchedule.CreateWeekdaySchedule(
                        value.ID, value.DefaultSchedule.Weekday));
                    adp.Save(DefaultSchedule.CreateWeekendSchedule(
                        value.ID, value.DefaultSchedule.Weekend));
                }
            }

            // A disabled camera is removed from POS terminals. POSTableAdapter is not given the
            // connection or transaction used here.
            if (!value.CameraSettings.Enabled)
            {
                using (POSTableAdapter adp = new POSTableAdapter())
                {
                    adp.TerminalCameraRemove(value.ID);
                }
            }
            return record;
        }

        /// <summary>
        /// Writes only the video settings for an existing camera and returns CameraTableAdapter's
        /// result.
        /// </summary>
        public override int Save(int cameraID, VideoSettings value)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.Update(cameraID, value);
            }
        }

        /// <summary>
        /// Replaces the camera's PTZ presets by deleting them and then inserting the given ones. It
        /// returns the count from the insert.
        /// </summary>
        public override int Save(int cameraID, CameraPTZPresets value)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                // Delete runs first, so the insert does not add the presets alongside the ones
                // already stored.
                adp.Delete(cameraID, value);
                return adp.Insert(cameraID, value);
            }
        }

        /// <summary>
        /// Sets the camera number of an existing camera.
        /// </summary>
        public override int Save(int cameraID, int cameraNumber)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.Update(cameraID, cameraNumber);
            }
        }

        /// <summary>
        /// Deletes a camera and its related rows, and returns the sum of the affected-row counts
        /// from each step. Event configuration is deleted first, on the connection but outside the
        /// transaction, so that deletion stays even if the later steps roll back.
        /// </summary>
        public override int Delete(int cameraID, short iUserID)
        {
            using (SqlConnection connection = SqlConnectionEx.Create(true))
            {
                EventMotionBlockDataAdapter eventDataAdp = new EventMotionBlockDataAdapter();
                eventDataAdp.DeleteEventsConfigForCamera(connection, cameraID);

                try
                {
                    using (SqlTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            // Counts from every table step, including terminal and per-user link
                            // removals, are added together, so the result is not the number of
                            // cameras deleted.
                            int record = 0;
                            record += DefaultScheduleTableAdapter.Delete(
                                cameraID, connection, transaction);
                            record += OverrideScheduleTableAdapter.Delete(
                                cameraID, connection, transaction);
                            record += CameraMotionTableAdapter.Delete(
                                cameraID, connection, transaction);
                            record += CameraTableAdapter.Delete(
                                cameraID, connection, transaction);
                            // remove cameras from defined Terminals
                            using (POSTableAdapter adp = new POSTableAdapter())
                            {
                                // POSTableAdapter is not given this connection or transaction.
                                record += adp.TerminalCameraRemove(cameraID);
                            }

                            //Remove cameras for users
                            using (UserTableAdapter adp = new UserTableAdapter())
                            {
                                // User links are removed for each user returned by SelectUsers,
                                // one delete call per user.
                                List<User> userList = adp.SelectUsers();
                                for (int i = 0; i < userList.Count; i++)
                                   record += UserTableAdapter.Delete(cameraID, (short)userList[i].UserID, connection, transaction);
                            }

                            // try commiting
                            transaction.Commit();
                            // The total count is returned only after a successful commit. Any
                            // exception rolls back every step that used the transaction and is
                            // rethrown.
                            return record;
                        }
                        catch
                        {
                            // if it fails, rollback all the changes
                            // so that the current data
                            // does not get modified at all
                            SqlTransactionEx.TryRollback(transaction);
                            throw;
                        }
                    }
                }
                finally
                {
                    // close the connection
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Removes one PTZ preset from the camera, then removes the same preset from camera groups.
        /// </summary>
        public override void Delete(int cameraID, CameraPTZPresets value)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                adp.Delete(cameraID, value);

                // The second call uses the same camera ID and preset as the first.
                adp.DeletePresetFromCameraGroup(cameraID, value);
            }
        }



        /// <summary>
        /// Hands off to CameraTableAdapter and returns its boolean result, disposing the adapter
        /// afterwards.
        /// </summary>
        public override bool ChangeH264ToMPEG4forANALOGCameras()
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.ChangeH264ToMPEG4forANALOGCameras();
            }
        }


        /// <summary>
        /// Hands off the camera backup, labelled with Description, to CameraTableAdapter and
        /// returns its result.
        /// </summary>
        public override bool BackUpCameras(string Description)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.BackUpCameras(Description);
            }
        }

        /// <summary>
        /// Restores cameras from the backup identified by the given date via CameraTableAdapter.
        /// </summary>
        public override bool RestoreCameras(DateTime date)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.RestoreCameras(date);
            }
        }


        /// <summary>
        /// Returns the list of stored camera backups from CameraTableAdapter.
        /// </summary>
        public override List<RestoreCameras> SelectRestoreCameraDescriptions()
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.SelectRestoreCameraDescriptions();
            }
        }

        /// <summary>
        /// Deletes the camera backup identified by the given date via CameraTableAdapter.
        /// </summary>
        public override bool DeleteRestoredCameras(DateTime date)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.DeleteRestoredCameras(date);
            }
        }

        /// <summary>
        /// Asks CameraTableAdapter for the next free camera number.
        /// </summary>
        public override int GetNextCameraNumberAvailable()
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.GetNextCameraNumberAvailable();
            }
        }

        /// <summary>
        /// Asks CameraTableAdapter for the highest channel number on the given board.
        /// </summary>
        public override int GetMaxChannelNumber(int nBoardNumber)
        {
            using (CameraTableAdapter adp =
                new CameraTableAdapter())
            {
                return adp.GetMaxChannelNumber(nBoardNumber);
            }
        }
    }
}
