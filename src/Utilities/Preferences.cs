/*
 * Loads and saves camera, motion-mask, recording-schedule, storage-folder and option data through
 * DBConn, and turns the rows into IPCameraInfo objects and small value types. Most methods open
 * their own DBConn for a single call. Their failures take one of three routes: the static OnError
 * event is raised with a message and the exception; a message box is shown when nobody has
 * subscribed; or the failure is swallowed and a default is returned. Two caches are shared between
 * calls: the hourly recording schedule for each camera, read by CameraShouldRecord, and the video
 * folder array, read by GetAllVideoStorageFolders and GetVideoStorageFolder. Each cache is
 * reloaded on a time rule under a Monitor lock, and the Refresh methods force a reload by
 * resetting its timestamp to DateTime.MinValue.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace BelriMex.Utilities
{
    /// <summary>
    /// Carries the message text and the exception that caused it to OnError subscribers; both
    /// values are stored exactly as passed in.
    /// </summary>
    public class PrefsEventArgs : EventArgs
    {
        private string m_strText;
        private Exception m_exception;

        /// <summary>
        /// Does no validation, so either argument may be null; the error paths here always pass a
        /// built message and the caught exception.
        /// </summary>
        public PrefsEventArgs(string strText, Exception e)
        {
            m_strText = strText;
            m_exception = e;
        }

        public string Text
        {
            get
            {
                return m_strText;
            }
        }

        public Exception exception
        {
            get
            {
                return m_exception;
            }
        }
    }

    public static class Preferences
    {
        /// <summary>
        /// When this event has at least one subscriber, the error paths call it with a null sender
        /// and show no message box. With no subscribers, they show a modal MessageBox instead,
        /// which blocks the calling thread until the user dismisses it.
        /// </summary>
        public static event EventHandler<PrefsEventArgs> OnError;

        /// <summary>
        /// Used as the caption of every error message box shown here.
        /// </summary>
        private static string m_strAppName = "SmartCamXi NVR";

        /// <summary>
        /// A new value takes effect for all later message boxes, because the caption is read at the
        /// moment each box is shown.
        /// </summary>
        public static string AppName
        {
            get
            {
                return m_strAppName;
            }

            set
            {
                m_strAppName = value;
            }
        }

        /// <summary>
        /// Turns each row from db.getCameras into an IPCameraInfo through FillIPCameraInfo. A row
        /// that throws while being converted (a missing column, or a DBNull in a cast) is skipped
        /// silently, so the list can be shorter than the row count. A failure of the connection or
        /// the reader is reported through OnError or a message box, and whatever was collected
        /// before the failure is still returned. The result is never null.
        /// </summary>
        public static List<IPCameraInfo> GetCameraList(bool bEnabledCamerasOnly)
        {
            List<IPCameraInfo> listCameras = new List<IPCameraInfo>();
            try
            {
                using (DBConn db = new DBConn())
                {
                    using (IDataReader rdr = db.getCameras(bEnabledCamerasOnly))
                    {
                        while (rdr.Read())
                        {
                            try
                            {
                                // The enabled filter is applied again here on the client side, so
                                // a disabled row is dropped whenever bEnabledCamerasOnly is true.
                                // A DBNull in Enabled fails this cast, and the whole row is
                                // skipped.
                                bool bCameraEnabled = (bool)rdr["Enabled"];
                                if (!bEnabledCamerasOnly || bCameraEnabled)
                                {
                                    listCameras.Add(FillIPCameraInfo(rdr));
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error getting the camera list from the database.\n\n" + x.Message;
                // Reading the event into a local first means a subscriber removed between the null
                // check and the call cannot turn the call into a null invocation.
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }

            return listCameras;
        }

        /// <summary>
        /// Maps the reader's current row onto a new IPCameraInfo. Every column read without an
        /// IsDBNull check must be present and non-null, or the cast throws to the caller.
        /// GetCameraList skips such a row, while GetCamera lets the exception escape. The columns
        /// tested with IsDBNull at the end are optional, and the matching properties keep their
        /// IPCameraInfo defaults when the column is null. Any query feeding this method must select
        /// every column named here.
        /// </summary>
        private static IPCameraInfo FillIPCameraInfo(IDataReader rdr)
        {
            // The port is read as an int and then narrowed to ushort. Unless overflow checking is
            // turned on for the project, a stored 70000 would wrap to 4464 (70000 - 65536).
            IPCameraInfo cam = new IPCameraInfo(rdr["IPAddress"].ToString(),
                (ushort)(int)rdr["port"], (int)rdr["CameraID"],(int)rdr["ModelID"]);

            cam.Name = rdr["name"].ToString();
            cam.User = rdr["username"].ToString();
            cam.Password = rdr["Password"].ToString();
            cam.FrameSize = rdr["FrameSize"].ToString();
            // Only the fourth ParamInfo argument comes from the row; the first three are fixed at
            // 0 for these image settings.
            cam.Brightness = new IPCameraInfo.ParamInfo(0, 0, 0, (Int16)rdr["Brightness"]);
            cam.Contrast = new IPCameraInfo.ParamInfo(0, 0, 0, (Int16)rdr["Contrast"]);
            cam.ColorLevel = new IPCameraInfo.ParamInfo(0, 0, 0, (Int16)rdr["Saturation"]);
            cam.Hue = new IPCameraInfo.ParamInfo(0, 0, 0, (Int16)rdr["Hue"]);
            cam.Sharpness = new IPCameraInfo.ParamInfo(0, 0, 0, (Int16)rdr["Sharpness"]);
            cam.PTZ = (Int16)rdr["PTZ"];
            cam.PTZID = (Int16)rdr["PTZID"];
            cam.Enabled = (bool)rdr["Enabled"];
            // These Int16 columns are narrowed to ushort, so a stored -1 would become 65535 rather
            // than throwing, unless overflow checking is enabled.
            cam.PreSensorFrames = (ushort)((Int16)rdr["PreAlarm"]);
            cam.PostSensorFrames = (ushort)((Int16)rdr["PostAlarm"]);
            cam.PreMotionFrames = (ushort)((Int16)rdr["PreMotion"]);
            cam.PostMotionFrames = (ushort)((Int16)rdr["PostMotion"]);
            cam.BoardNumber = (ushort)((int)rdr["BoardID"]);
            cam.BoardChannel = (ushort)((int)rdr["ChannelID"]);
            cam.FrameRate = rdr["FrameRate"].ToString();
            // Quality is built with fixed arguments 0, 3, 0, unlike the image settings above; the
            // row supplies only the last one.
            cam.Quality = new IPCameraInfo.ParamInfo(0, 3, 0, (Int16)rdr["Quality"]);
            // The CameraMotion grid's Width and Height columns become MotionRectX and MotionRectY.
            cam.MotionRectX = (ushort)((int)rdr["Width"]);
            cam.MotionRectY = (ushort)((int)rdr["Height"]);
            cam.Sensitivity = (ushort)((Int16)rdr["GlobalSensitivity"]);
            cam.Threshold = (ushort)((Int16)rdr["GlobalThreshold"]);
            cam.StreamType = (int)rdr["StreamType"];
            // When Motion is DBNull, the byte[] cast throws InvalidCastException. The fallback is
            // 16 bytes with every bit set, which is 128 bits all switched on. GetMotionMask uses
            // the same fallback.
            try
            {
                cam.MotionMask = (byte[])rdr["Motion"];
            }
            catch (InvalidCastException)
            {
                cam.MotionMask = new byte[16];
                for (Int16 i = 0; i < 16; i++)
                {
                    cam.MotionMask[i] = (byte)255; // set all bits to 1
                }
            }
            cam.KeyFrameFrequency = (Int16)rdr["KeyFrameFrequency"];
            cam.Analog = (bool)rdr["Analog"];
            cam.Audio = (Int16)rdr["Audio"];
            cam.Analytics = (bool)rdr["Analytics"];

            // The second-stream columns are assigned only when non-null, so for a camera with null
            // values here the Dual properties keep their defaults.
            if (!Convert.IsDBNull(rdr["Enabled2ndStream"]))
                cam.DualEnabled = (bool)rdr["Enabled2ndStream"];
            if (!Convert.IsDBNull(rdr["FrameRate2"]))
                cam.DualFrameRate = rdr["FrameRate2"].ToString();
            if (!Convert.IsDBNull(rdr["Quality2"]))
                cam.DualQuality = new IPCameraInfo.ParamInfo(0, 3, 0, (Int16)rdr["Quality2"]);
            if (!Convert.IsDBNull(rdr["FrameSize2"]))
                cam.DualFrameSize = rdr["FrameSize2"].ToString();
            // GOV2 feeds DualKeyFrameFrequency, the counterpart of KeyFrameFrequency for the
            // second stream.
            if (!Convert.IsDBNull(rdr["GOV2"]))
                cam.DualKeyFrameFrequency = (short)rdr["GOV2"];
            if (!Convert.IsDBNull(rdr["StreamType2"]))
                cam.DualStreamType = (int)rdr["StreamType2"];
            if (!Convert.IsDBNull(rdr["CameraID2"]))
                cam.DualCameraID = (int)rdr["CameraID2"];

            if (!Convert.IsDBNull(rdr["CameraModel"]))
                cam.CameraModel = rdr["CameraModel"].ToString();
            if (!Convert.IsDBNull(rdr["Firmware"]))
                cam.Firmware = rdr["Firmware"].ToString();
            if (!Convert.IsDBNull(rdr["MACAddress"]))
                cam.MACAddress = rdr["MACAddress"].ToString();
            if (!Convert.IsDBNull(rdr["SerialNumber"]))
                cam.SerialNumber = rdr["SerialNumber"].ToString();

            return cam;
        }

        /// <summary>
        /// Holds one CameraMotion row as it passes from GetMotionMask to SetMotionMask.
        /// SetMotionMask declares abMotion as 16 bytes and abPerCellSettings as 128 bytes, the same
        /// sizes as the fallback arrays in GetMotionMask.
        /// </summary>
        public struct MotionMaskData
        {
            public int nWidth;
            public int nHeight;
            public byte[] abMotion;
            public bool bUsePerCellSettings;
            public byte[] abPerCellSettings;
            public short nGlobalSensitivity;
            public short nGlobalThreshold;
        }

        /// <summary>
        /// Returns true only when a row is found for the camera and every required column casts
        /// correctly. With no row, it returns false and mmd keeps the defaults set below. After an
        /// exception, the width and height are reset to 0 and abMotion to null. Fields already read
        /// before the failure keep their values, such as bUsePerCellSettings, the global values or
        /// abPerCellSettings. Errors here are swallowed and never reach OnError.
        /// </summary>
        public static bool GetMotionMask(int nCameraID, out MotionMaskData mmd)
        {
            bool bSuccess = false;
            // Filling mmd first gives the out parameter a defined value on every return path; the
            // global sensitivity and threshold stay 0 from the struct default.
            mmd = new MotionMaskData();
            mmd.nWidth = 0;
            mmd.nHeight = 0;
            mmd.abMotion = null;
            mmd.bUsePerCellSettings = false;
            mmd.abPerCellSettings = null;
            try
            {
                using (DBConn db = new DBConn())
                {
                    using (IDataReader rdr = db.getCameraMotion(nCameraID))
                    {
                        if (rdr.Read())
                        {
                            mmd.nWidth = (int)rdr["Width"];
                            mmd.nHeight = (int)rdr["Height"];
                            mmd.bUsePerCellSettings = (bool)rdr["UsePerCellSettings"];
                            mmd.nGlobalSensitivity = (Int16)rdr["GlobalSensitivity"];
                            mmd.nGlobalThreshold = (Int16)rdr["GlobalThreshold"];
                            try
                            {
                                // A DBNull PerCellSettings becomes 128 zero bytes.
                                mmd.abPerCellSettings = (byte[])rdr["PerCellSettings"];
                            }
                            catch (InvalidCastException)
                            {
                                mmd.abPerCellSettings = new byte[128];
                            }
                            try
                            {
                                // Same fallback as in FillIPCameraInfo: a DBNull Motion becomes 16
                                // bytes with every bit set.
                                mmd.abMotion = (byte[])rdr["Motion"];
                            }
                            catch (InvalidCastException)
                            {
                                mmd.abMotion = new byte[16];
                                for (Int16 i = 0; i < 16; i++)
                                {
                                    mmd.abMotion[i] = (byte)255; // set all bits to 1
                                }
                            }
                            bSuccess = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                mmd.nWidth = 0;
                mmd.nHeight = 0;
                mmd.abMotion = null;
            }

            return bSuccess;
        }

        /// <summary>
        /// Overwrites the CameraMotion row for the camera with every field of mmd. It returns true
        /// only if at least one row was updated. The statement is an UPDATE with no insert, so a
        /// camera without a CameraMotion row returns false and reports no error. Exceptions are
        /// reported through OnError or a message box, and the method then returns false.
        /// </summary>
        public static bool SetMotionMask(int nCameraID, MotionMaskData mmd)
        {
            bool bSuccess = false;
            try
            {
                using (DBConn db = new DBConn())
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = db.sqlConn;
                        cmd.CommandText = "UPDATE CameraMotion SET Width=@Width,"
                            + "Height=@Height,"
                            + "Motion=@Motion,"
                            + "UsePerCellSettings=@UsePerCellSettings, "
                            + "PerCellSettings=@PerCellSettings, "
                            + "GlobalSensitivity=@GlobalSensitivity,"
                            + "GlobalThreshold=@GlobalThreshold "
                            + "WHERE CameraID=@CameraID";
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.Add(db.getSqlParameter("@Width", SqlDbType.Int, 4, mmd.nWidth));
                        cmd.Parameters.Add(db.getSqlParameter("@Height", SqlDbType.Int, 4, mmd.nHeight));
                        // The declared sizes of 16 and 128 bytes match the fallback arrays that
                        // GetMotionMask builds.
                        cmd.Parameters.Add(db.getSqlParameter("@Motion", SqlDbType.VarBinary, 16, mmd.abMotion));
                        // The bool is sent to the Bit column as 1 or 0.
                        cmd.Parameters.Add(db.getSqlParameter("@UsePerCellSettings", SqlDbType.Bit, 1, mmd.bUsePerCellSettings?1:0));
                        cmd.Parameters.Add(db.getSqlParameter("@PerCellSettings", SqlDbType.VarBinary, 128, mmd.abPerCellSettings));
                        cmd.Parameters.Add(db.getSqlParameter("@GlobalSensitivity", SqlDbType.SmallInt, 2, mmd.nGlobalSensitivity));
                        cmd.Parameters.Add(db.getSqlParameter("@GlobalThreshold", SqlDbType.SmallInt, 2, mmd.nGlobalThreshold));
                        cmd.Parameters.Add(db.getSqlParameter("@CameraID", SqlDbType.Int, 4, nCameraID));
                        if (cmd.ExecuteNonQuery() > 0)
                        {
                            bSuccess = true;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error updating motion data in the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// The UTC time of the last complete schedule reload. DateTime.MinValue makes the next
        /// CameraShouldRecord call reload, because the elapsed time is then far over 15 minutes. It
        /// is set only after the loop over every camera finishes, so a failed reload is retried on
        /// the next call.
        /// </summary>
        static DateTime m_timeLastReadRecordingSchedule = DateTime.MinValue;

        /// <summary>
        /// Maps a camera ID to its hourly schedule and is also the object CameraShouldRecord locks
        /// while reloading. Entries are added or overwritten but never removed here.
        /// </summary>
        static private Dictionary<int, CameraSchedule> m_dictRecordingSchedule = new Dictionary<int, CameraSchedule>();

        /// <summary>
        /// The values are bit flags. Motion and Sensor can be combined, for example Motion | Sensor
        /// = 6, while OffAlways is 0 and OnAlways is 1.
        /// </summary>
        [Flags]
        enum CameraScheduleAction : byte
        {
            CameraSchedule_OffAlways = 0,
            CameraSchedule_OnAlways = 1,
            CameraSchedule_Motion = 2,
            CameraSchedule_Sensor = 4
        }

        /// <summary>
        /// Holds one camera's schedule. nAction has 24 entries, one per hour of the day, indexed by
        /// the local hour in CameraShouldRecord.
        /// </summary>
        private class CameraSchedule
        {
            public Int16 nMotionWidth;
            public Int16 nMotionHeight;
            public bool bUsePerCellSettings;
            public CameraScheduleAction[] nAction = new CameraScheduleAction[24];
            public byte[] anMotionMask = new byte[0];
        }

        /// <summary>
        /// Decides whether a camera should record right now. It first reloads the shared schedule
        /// dictionary when the time rule allows, then reads the entry for the current local hour
        /// and tests it against the motion and sensor triggers. The time argument only chooses
        /// which schedule rows are loaded; the hour is taken from DateTime.Now. An unknown camera,
        /// or a camera with no schedule row, gives false.
        /// </summary>
        public static bool CameraShouldRecord(int nCameraID, DateTime time, bool bMotion, bool bSensor)
        {
            bool bShouldRecord = false;

            // Reread the camera schedule if never read before or last read more than 15 minutes ago,
            // or after at least 2 minutes when the minute is a multiple of 5.

            TimeSpan ts = DateTime.UtcNow - m_timeLastReadRecordingSchedule;
            // Worked example: 3 minutes after the last reload at 10:25 UTC, 3 >= 2 and 25 % 5 ==
            // 0, so the schedule reloads. At 10:27 with 10 minutes elapsed, it does not. After 16
            // minutes it always reloads.
            if (ts.TotalMinutes > 15.0 || (ts.TotalMinutes >= 2.0 && DateTime.UtcNow.Minute % 5 == 0))
            {
                // The camera list is fetched before the lock is taken and holds only enabled
                // cameras. This call can raise its own OnError or message box.
                List<IPCameraInfo> listCameras = GetCameraList(true);
                // TryEnter with no timeout returns false at once if another thread is already
                // reloading. This call then skips the reload and uses the dictionary as it stands.
                if (Monitor.TryEnter(m_dictRecordingSchedule))
                {
                    try
                    {
                        using (DBConn db = new DBConn())
                        {
                            foreach (IPCameraInfo cam in listCameras)
                            {
                                CameraSchedule cs = null;
                                // Both schedule tables are queried again for every camera in the
                                // loop, with the regular schedule selected for the given time.
                                using (DataTable dtSchedule = db.getDataTable(db.SelectCameraSchedule(time)))
                                using (DataTable dtOtherSched = db.getDataTable(db.SelectCameraSchedOther()))
                                {
                                    // A row in the other-schedule table for this camera and the
                                    // local date of time takes precedence over the regular
                                    // schedule. The date is put into the filter through
                                    // string.Format, which uses the current culture's DateTime
                                    // text.
                                    DataRow[] rw = dtOtherSched.Select(string.Format("CameraID={0} and SchedDate='{1}'",
                                        cam.CameraID, time.ToLocalTime().Date));
                                    // With no dated override, the camera's regular schedule row is
                                    // used.
                                    if(rw.Length == 0)
                                        rw = dtSchedule.Select(string.Format("CameraID={0}", cam.CameraID));
                                    
                                    // An existing entry is reused and overwritten in place; a
                                    // missing one is created and added.
                                    if (!m_dictRecordingSchedule.TryGetValue(cam.CameraID, out cs))
                                    {
                                        cs = m_dictRecordingSchedule[cam.CameraID] = new CameraSchedule();
                                    }

                                    // With no schedule row at all, every hour is reset to
                                    // OffAlways (all 24 values are 0), so the camera never records
                                    // until a row appears.
                                    if (rw.Length == 0)
                                    {
                                        cs.nAction = new CameraScheduleAction[24];
                                        continue;
                                    }

                                    // Hour i is read from the character at index i * 4 of the
                                    // Schedule string; for example, hour 2 uses index 8. The
                                    // string therefore needs at least 93 characters (23 * 4 + 1).
                                    // A shorter one makes Substring throw, which ends the whole
                                    // reload in the outer catch with earlier cameras already
                                    // updated. The codes map as follows: 0 is off, 1 is on, 2 is
                                    // sensor, 3 is motion, 4 is motion or sensor, and anything
                                    // else is off.
                                    for (int i = 0; i < 24; i++)
                                    {
                                        switch (rw[0]["Schedule"].ToString().Substring(i * 4, 1))
                                        {
                                            case "0":
                                                cs.nAction[i] = CameraScheduleAction.CameraSchedule_OffAlways;
                                                break;

                                            case "1":
                                                cs.nAction[i] = CameraScheduleAction.CameraSchedule_OnAlways;
                                                break;

                                            case "2":
                                                cs.nAction[i] = CameraScheduleAction.CameraSchedule_Sensor;
                                                break;

                                            case "3":
                                                cs.nAction[i] = CameraScheduleAction.CameraSchedule_Motion;
                                                break;

                                            case "4":
                                                cs.nAction[i] = CameraScheduleAction.CameraSchedule_Motion | CameraScheduleAction.CameraSchedule_Sensor;
                                                break;

                                            default:
                                                cs.nAction[i] = CameraScheduleAction.CameraSchedule_OffAlways;
                                                break;
                                        }
                                    }
                                }
                            }

                           // Reached only when every camera was processed without an exception, so
                           // a partial reload leaves the old timestamp and the next call tries
                           // again.
                           m_timeLastReadRecordingSchedule = DateTime.UtcNow;
                        }
                    }
                    catch (Exception x)
                    {
                        string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                        EventHandler<PrefsEventArgs> oldOnError;
                        oldOnError = OnError;
                        if (oldOnError == null)
                        {
                            MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            oldOnError(null, new PrefsEventArgs(strMessage, x));
                        }
                    }
                    finally
                    {
                        // Releases the lock on both the success path and the error path.
                        Monitor.Exit(m_dictRecordingSchedule);
                    }
                }
            }

            // now consult the in-memory schedule

            CameraScheduleAction nAction;
            try
            {
                // A camera with no entry throws KeyNotFoundException here and is treated as
                // OffAlways.
                CameraScheduleAction[] aActions = m_dictRecordingSchedule[nCameraID].nAction;
                DateTime time24 = DateTime.Now;
                nAction = aActions[time24.Hour];
            }
            catch (Exception)
            {
                nAction = CameraScheduleAction.CameraSchedule_OffAlways;
            }

            // OnAlways records whatever the triggers are, and OffAlways never records. For the
            // flag values, a trigger counts only when its flag is set. With Motion | Sensor,
            // bMotion false and bSensor true, it returns true. With Sensor alone and only bMotion
            // true, it returns false.
            if (nAction == CameraScheduleAction.CameraSchedule_OnAlways)
            {
                bShouldRecord = true;
            }
            else if (nAction == CameraScheduleAction.CameraSchedule_OffAlways)
            {
                bShouldRecord = false;
            }
            else
            {
                if (bMotion && 0 != (nAction & CameraScheduleAction.CameraSchedule_Motion))
                {
                    bShouldRecord = true;
                }
                if (bSensor && 0 != (nAction & CameraScheduleAction.CameraSchedule_Sensor))
                {
                    bShouldRecord = true;
                }
            }

            return bShouldRecord;
        }

        /// <summary>
        /// Reloads nothing itself. It only makes the next CameraShouldRecord call reload, because
        /// resetting the timestamp meets the 15-minute rule.
        /// </summary>
        public static void RefreshCameraRecordingSchedule()
        {
            m_timeLastReadRecordingSchedule = DateTime.MinValue;
        }

        /// <summary>
        /// One storage directory. CurrentUsage is the used fraction of its drive, from 0 to 1, and
        /// MaxUsage is the allowed fraction, the database percentage divided by 100. CurrentUsage
        /// has a setter so cached entries can be refreshed in place.
        /// </summary>
        public class VideoStorageFolder
        {
            private string m_strFolder;
            private double m_nCurrentUsage;
            private double m_nMaxUsage;

            public VideoStorageFolder(string strFolder, double nCurrentUsage, double nMaxUsage)
            {
                m_strFolder = strFolder;
                m_nCurrentUsage = nCurrentUsage;
                m_nMaxUsage = nMaxUsage;
            }

            public string Folder
            {
                get
                {
                    return m_strFolder;
                }
            }

            public double CurrentUsage
            {
                get
                {
                    return m_nCurrentUsage;
                }
                set
                {
                    m_nCurrentUsage = value;
                }
            }

            public double MaxUsage
            {
                get
                {
                    return m_nMaxUsage;
                }
            }
        }

        /// <summary>
        /// Thrown by GetVideoStorageFolder when the folder cache is empty.
        /// </summary>
        public class NoVideoDrivesException : Exception
        {
            public NoVideoDrivesException()
                : base("No video drives were specified.")
            {
            }

            public NoVideoDrivesException(Exception e)
                : base("No video drives were specified.", e)
            {
            }
        }

        /// <summary>
        /// Mirrors one TimeVideoSettings row. CameraID together with SettingsIndex identifies the
        /// row in WriteTimeVideoSettings and DeleteTimeVideoSettings.
        /// </summary>
        public class TimeVideoSettings
        {
            public int CameraID;
            public short StartTime;
            public short EndTime;
            public short Brightness;
            public short Contrast;
            public short Saturation;
            public short Hue;
            public short Sharpness;
            public bool Enabled;
            public short SettingsIndex;

            public TimeVideoSettings(int CameraID, short StartTime, short EndTime, short Brightness, short Contrast, short Saturation, short Hue, short Sharpness, bool Enabled, short SettingsIndex)
            {
                this.CameraID = CameraID;
                this.StartTime = StartTime;
                this.EndTime = EndTime;
                this.Brightness = Brightness;
                this.Contrast = Contrast;
                this.Saturation = Saturation;
                this.Hue = Hue;
                this.Sharpness = Sharpness;
                this.Enabled = Enabled;
                this.SettingsIndex = SettingsIndex;
            }
        }

        /// <summary>
        /// The UTC time of the last complete folder reload. DateTime.MinValue forces a reload on
        /// the next GetAllVideoStorageFolders call.
        /// </summary>
        static DateTime m_timeLastReadDiskDriveInfo = DateTime.MinValue;

        /// <summary>
        /// The shared folder cache. It starts empty, is replaced by a new array when the folder set
        /// changes, and otherwise has its CurrentUsage values refreshed in place.
        /// </summary>
        static VideoStorageFolder[] m_aVideoFolders = new VideoStorageFolder[0];

        /// <summary>
        /// Serialises reloads of the folder cache.
        /// </summary>
        static object m_oSyncForGetAllVideoStorageFolders = new object();

        /// <summary>
        /// Returns the shared folder cache and reloads it first when the time rule allows and the
        /// lock can be taken. The result is the cached array itself, not a copy, so callers see
        /// later in-place CurrentUsage updates. Any change a caller makes to an element also
        /// changes the cache. Database errors are reported through OnError or a message box, and
        /// the previous cache is returned.
        /// </summary>
        public static void GetAllVideoStorageFolders(out VideoStorageFolder[] aFolders)
        {
            // Reread the list of video storage folders if last read more than 18 minutes ago,
            // or after at least 2 minutes when the minute is a multiple of 8.

            TimeSpan ts = DateTime.UtcNow - m_timeLastReadDiskDriveInfo;

            // While the cache is empty, callers wait as long as needed for the lock (-1), so they
            // see the first load. Once it is filled, a caller that cannot get the lock at once
            // returns the current cache without waiting.
            int millisecondsTimeout = 0; // wait for the lock until the first read has filled the list
            if (m_aVideoFolders.Length == 0)
            {
                millisecondsTimeout = -1;
            }

            if (Monitor.TryEnter(m_oSyncForGetAllVideoStorageFolders, millisecondsTimeout))
            {
                try
                {
                    // The elapsed time was measured before the lock was taken, so a thread that
                    // waited can still reload right after another thread did. Worked example: 20
                    // minutes elapsed always reloads; 5 minutes at minute 16 reloads (16 % 8 ==
                    // 0); 5 minutes at minute 10 does not.
                    if (ts.TotalMinutes > 18.0 || (ts.TotalMinutes >= 2.0 && DateTime.UtcNow.Minute % 8 == 0))
                    {
                        using (DBConn db = new DBConn())
                        {
                            DataTable dtFolders = db.getDataTable(db.SelectDataLocations());
                            bool bRereadOnly = false;
                            int nExistingLen = m_aVideoFolders.Length;
                            // Only the drive usage is refreshed when the row count, every MaxUsage
                            // and every directory match the cache in the same order. Entries
                            // dropped from an earlier build because DriveInfo failed make the
                            // counts differ, which forces a full rebuild.
                            if (nExistingLen == dtFolders.Rows.Count)
                            {
                                bRereadOnly = true;
                                for (int i = 0; i < dtFolders.Rows.Count; i++)
                                {
                                    // maxUsage is stored as a short percentage, so 85 becomes 0.85
                                    // for this comparison.
                                    if (m_aVideoFolders[i].MaxUsage != (((short)dtFolders.Rows[i]["maxUsage"]) / 100.0)
                                        || 0 != m_aVideoFolders[i].Folder.CompareTo((string)dtFolders.Rows[i]["Directory"]))
                                    {
                                        bRereadOnly = false;
                                        break;
                                    }
                                }
                            }

                            int nLen = dtFolders.Rows.Count;

                            if (bRereadOnly)
                            {
                                for (int i = 0; i < m_aVideoFolders.Length; i++)
                                {
                                    string strFolder = dtFolders.Rows[i]["Directory"].ToString();
                                    try
                                    {
                                        DriveInfo di = new DriveInfo(strFolder);
                                        // The used fraction is (total - free) / total; a 1000 GB
                                        // drive with 250 GB free gives 0.75. If DriveInfo fails,
                                        // for example because the drive is not ready, the entry
                                        // keeps its previous usage.
                                        m_aVideoFolders[i].CurrentUsage = (di.TotalSize - di.AvailableFreeSpace) / (double)di.TotalSize;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // Folders whose DriveInfo fails are left out, so the new array can
                                // be shorter than the row count and its indexes need not line up
                                // with the rows.
                                List<VideoStorageFolder> listFolders = new List<VideoStorageFolder>();
                                for (int i = 0; i < nLen; i++)
                                {
                                    string strFolder = (string)dtFolders.Rows[i]["Directory"];
                                    double nMaxUsage = (((short)dtFolders.Rows[i]["maxUsage"]) / 100.0);
                                    try
                                    {
                                        DriveInfo di = new DriveInfo(strFolder);
                                        listFolders.Add(new VideoStorageFolder(strFolder, (di.TotalSize - di.AvailableFreeSpace) / (double)di.TotalSize, nMaxUsage));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                // The new array is assigned only after it is fully built, so a
                                // caller still holding the old array keeps the old set unchanged.
                                m_aVideoFolders = new VideoStorageFolder[listFolders.Count];
                                for (int i = 0; i < m_aVideoFolders.Length; i++)
                                {
                                    m_aVideoFolders[i] = listFolders[i];
                                }
                            }
                        }

                        // Set only when the reload finished without an exception.
                        m_timeLastReadDiskDriveInfo = DateTime.UtcNow;
                    }
                }
                catch (Exception x)
                {
                    string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                    EventHandler<PrefsEventArgs> oldOnError;
                    oldOnError = OnError;
                    if (oldOnError == null)
                    {
                        MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        oldOnError(null, new PrefsEventArgs(strMessage, x));
                    }
                }
                finally
                {
                    Monitor.Exit(m_oSyncForGetAllVideoStorageFolders);
                }
            }

            // The shared array is returned even when the lock was not taken or the reload failed.
            aFolders = m_aVideoFolders;
        }

        /// <summary>
        /// Reads enabled locations directly each time without touching the cache or the drives, so
        /// every CurrentUsage is 0.0. It returns an empty array when there are no rows or when an
        /// error has been reported.
        /// </summary>
        public static void GetEnabledVideoStorageFolders(out VideoStorageFolder[] aFolders)
        {
            aFolders = new VideoStorageFolder[0];

            try
            {
                using (DBConn db = new DBConn())
                {
                    DataTable dtFolders = db.getDataTable(db.SelectEnabledDataLocations());
                    int nLen = dtFolders.Rows.Count;

                    if (nLen > 0)
                    {
                        List<VideoStorageFolder> listFolders = new List<VideoStorageFolder>();
                        for (int i = 0; i < nLen; i++)
                        {
                            string strFolder = (string)dtFolders.Rows[i]["Directory"];
                            double nMaxUsage = (((short)dtFolders.Rows[i]["maxUsage"]) / 100.0);
                            try
                            {
                                listFolders.Add(new VideoStorageFolder(strFolder, 0.0, nMaxUsage));
                            }
                            catch (Exception)
                            {
                            }
                        }

                        aFolders = new VideoStorageFolder[listFolders.Count];
                        for (int i = 0; i < aFolders.Length; i++)
                        {
                            aFolders[i] = listFolders[i];
                        }
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }
        }

        /// <summary>
        /// Same shape as GetEnabledVideoStorageFolders, but uses SelectDataLocations, the same
        /// query that fills the folder cache. CurrentUsage is 0.0 in each entry.
        /// </summary>
        public static void GetEnabledAndActiveVideoStorageFolders(out VideoStorageFolder[] aFolders)
        {
            aFolders = new VideoStorageFolder[0];

            try
            {
                using (DBConn db = new DBConn())
                {
                    DataTable dtFolders = db.getDataTable(db.SelectDataLocations());
                    int nLen = dtFolders.Rows.Count;

                    if (nLen > 0)
                    {
                        List<VideoStorageFolder> listFolders = new List<VideoStorageFolder>();
                        for (int i = 0; i < nLen; i++)
                        {
                            string strFolder = (string)dtFolders.Rows[i]["Directory"];
                            double nMaxUsage = (((short)dtFolders.Rows[i]["maxUsage"]) / 100.0);
                            try
                            {
                                listFolders.Add(new VideoStorageFolder(strFolder, 0.0, nMaxUsage));
                            }
                            catch (Exception)
                            {
                            }
                        }

                        aFolders = new VideoStorageFolder[listFolders.Count];
                        for (int i = 0; i < aFolders.Length; i++)
                        {
                            aFolders[i] = listFolders[i];
                        }
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }
        }

        /// <summary>
        /// Same shape again, reading SelectAllDataLocations. CurrentUsage is 0.0 and the result is
        /// empty on no rows or on error.
        /// </summary>
        public static void GetAllDrives(out VideoStorageFolder[] aFolders)
        {
            aFolders = new VideoStorageFolder[0];

            try
            {
                using (DBConn db = new DBConn())
                {
                    DataTable dtFolders = db.getDataTable(db.SelectAllDataLocations());
                    int nLen = dtFolders.Rows.Count;

                    if (nLen > 0)
                    {
                        List<VideoStorageFolder> listFolders = new List<VideoStorageFolder>();
                        for (int i = 0; i < nLen; i++)
                        {
                            string strFolder = (string)dtFolders.Rows[i]["Directory"];
                            double nMaxUsage = (((short)dtFolders.Rows[i]["maxUsage"]) / 100.0);
                            try
                            {
                                listFolders.Add(new VideoStorageFolder(strFolder, 0.0, nMaxUsage));
                            }
                            catch (Exception)
                            {
                            }
                        }

                        aFolders = new VideoStorageFolder[listFolders.Count];
                        for (int i = 0; i < aFolders.Length; i++)
                        {
                            aFolders[i] = listFolders[i];
                        }
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }
        }

        /// <summary>
        /// Runs the stored procedure with the drive letter and an active bit of 1 or 0. The inner
        /// catch swallows any failure of the command itself, so only failures when creating or
        /// disposing the DBConn reach OnError or a message box. The folder cache is not refreshed
        /// here.
        /// </summary>
        public static void ActivateDrive(char nDriveLetter, bool bActivate)
        {
            string procName = "spDataLocationSetActive";

            try
            {
                using (DBConn db = new DBConn())
                {
                    try
                    {
                        SqlCommand lCmdReplyDesignator = new SqlCommand(procName, db.sqlConn);
                        lCmdReplyDesignator.CommandType = CommandType.StoredProcedure;

                        lCmdReplyDesignator.Parameters.Add("@driveLetter", SqlDbType.NVarChar, 1).Value = nDriveLetter;
                        lCmdReplyDesignator.Parameters.Add("@active", SqlDbType.Bit).Value = bActivate ? 1 : 0;;
                      
                        lCmdReplyDesignator.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }
        }

        /// <summary>
        /// Sets Enabled for every location with this drive letter. A letter that matches nothing
        /// updates no rows and raises no error. As with ActivateDrive, command failures are
        /// swallowed and only connection failures are reported.
        /// </summary>
        public static void EnableDrive(char nDriveLetter, bool bEnable)
        {
            try
            {
                using (DBConn db = new DBConn())
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = db.sqlConn;
                        cmd.CommandText = "UPDATE DataLocations SET Enabled=@enabled WHERE DriveLetter=@driveLetter";
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.Add("@driveLetter", SqlDbType.NVarChar, 1).Value = nDriveLetter;
                        cmd.Parameters.Add("@enabled", SqlDbType.Bit).Value = bEnable ? 1 : 0;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch(Exception x)
            {
                string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }
        }
        /// <summary>
        /// Trims all four strings and writes them to the camera's CameraDetail row. A null argument
        /// throws inside the inner try, and that failure is swallowed, so nothing is written and
        /// nothing is reported.
        /// </summary>
        public static void UpdateCameraInfo(int nCameraID, string sCameraModel, string sFirmware, string sMACAddress, string sSerialNumber)
        {
            try
            {
                using (DBConn db = new DBConn())
                {
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = db.sqlConn;
                        cmd.CommandText = "UPDATE CameraDetail SET CameraModel=@CameraModel, Firmware=@Firmware, MACAddress=@MACAddress, SerialNumber=@SerialNumber WHERE CameraID=@CameraID";
                        cmd.CommandType = CommandType.Text;
                        sCameraModel = sCameraModel.Trim();
                        sFirmware = sFirmware.Trim();
                        sMACAddress = sMACAddress.Trim();
                        sSerialNumber = sSerialNumber.Trim();
                        cmd.Parameters.Add("@CameraID", SqlDbType.Int).Value = nCameraID;
                        cmd.Parameters.Add("@CameraModel", SqlDbType.VarChar).Value = sCameraModel;
                        cmd.Parameters.Add("@Firmware", SqlDbType.VarChar).Value = sFirmware;
                        cmd.Parameters.Add("@MACAddress", SqlDbType.VarChar).Value = sMACAddress;
                        cmd.Parameters.Add("@SerialNumber", SqlDbType.VarChar).Value = sSerialNumber;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception x)
            {
                string strMessage = "There was an error accessing the database.\n\n" + x.Message;
                EventHandler<PrefsEventArgs> oldOnError;
                oldOnError = OnError;
                if (oldOnError == null)
                {
                    MessageBox.Show(strMessage, m_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    oldOnError(null, new PrefsEventArgs(strMessage, x));
                }
            }
        }

        /// <summary>
        /// The next round-robin position for GetVideoStorageFolder; it is shared by all callers and
        /// wraps back to 0 when it passes the end of the array.
        /// </summary>
        static int m_driveIndex = 0;

        /// <summary>
        /// Picks the folder for the next recording. It returns true when the chosen folder's usage
        /// is below its MaxUsage and false when it is full; a folder is still returned when the
        /// result is false. It throws NoVideoDrivesException when the cache is empty. The
        /// AlternateDrive option chooses between rotating through the folders and taking the first
        /// one with space.
        /// </summary>
        public static bool GetVideoStorageFolder(out VideoStorageFolder folder)
        {
            bool bSpaceLeft = false; // default is buckets 'r full
            folder = null;

            VideoStorageFolder[] aFolders;
            GetAllVideoStorageFolders(out aFolders);
            if (aFolders.Length == 0)
            {
                throw new NoVideoDrivesException();
            }

            // Any option value other than an empty string or "error" turns on rotation. GetOption
            // returns "" when the option is absent and "error" when the database fails, so both
            // fall back to the first-with-space mode.
            string alternateDrive = GetOption("AlternateDrive");
            if ("error" != alternateDrive && "" != alternateDrive)
            {
                // With three folders, successive calls use indexes 0, 1, 2, 0 and so on. If the
                // cache shrank since the last call, an index past the end resets to 0.
                if (aFolders.Length >= 2)
                {
                    // alternate between the drives in turn

                    if (m_driveIndex >= aFolders.Length)
                    {
                        m_driveIndex = 0;
                    }
                    folder = aFolders[m_driveIndex];
                    ++m_driveIndex;
                }
                else
                {
                    folder = aFolders[0];
                }
                // In rotation mode the folder is chosen whether or not it has space; the result
                // only says whether it does.
                bSpaceLeft = (folder.CurrentUsage < folder.MaxUsage);
            }
            else
            {
                // take the first drive below its maximum usage, else the least used one
                int nFreestIndex = 0;
                // Starting at 1.0 means only a full folder with usage below 1.0 can replace index
                // 0 as the fallback. Example: usage/max of 0.95/0.90 and 0.92/0.90 gives no folder
                // with room, so index 1 (0.92) is returned with false. If every folder is at 1.0,
                // index 0 is returned.
                double nFreestUsage = 1.0;

                for (int i = 0; i < aFolders.Length; i++)
                {
                    // The first folder in array order with room wins, even if a later one has more
                    // free space.
                    if (aFolders[i].CurrentUsage < aFolders[i].MaxUsage)
                    {
                        folder = aFolders[i];
                        bSpaceLeft = true;
                        break;
                    }
                    else if (aFolders[i].CurrentUsage < nFreestUsage)
                    {
                        nFreestUsage = aFolders[i].CurrentUsage;
                        nFreestIndex = i;
                    }
                }

                if (!bSpaceLeft)
                {
                    // every drive is full: hand back the least used one
                    folder = aFolders[nFreestIndex];
                }
            }

            return bSpaceLeft;
        }

        /// <summary>
        /// Reloads nothing itself. It only makes the next GetAllVideoStorageFolders call reload,
        /// because resetting the timestamp meets the 18-minute rule.
        /// </summary>
        public static void RefreshVideoStorageFolders()
        {
            m_timeLastReadDiskDriveInfo = DateTime.MinValue;
        }

        /// <summary>
        /// Loads one camera with the joined query and FillIPCameraInfo. It returns null when no row
        /// matches, including a camera that lacks a matching CameraMotion, CameraDetail or model
        /// row because of the inner joins. It has no try/catch, so database and cast errors reach
        /// the caller, unlike in GetCameraList. The selected columns must cover everything
        /// FillIPCameraInfo reads.
        /// </summary>
        public static IPCameraInfo GetCamera(int nCameraID)
        {

            #region query string
            string lTSqlCamera =
@"Select c.CameraID,c.Name,c.IPAddress,c.Port,c.CameraType,c.UserName,c.Password,c.Sequence,c.Brightness,c.Contrast,c.Saturation,c.Hue,c.Sharpness,c.PTZ,c.PTZID,c.Enabled,c.PreAlarm,c.PostAlarm,c.PreMotion,c.PostMotion,c.FrameRate,c.Quality,c.FrameSize,c.BoardID,c.ChannelID,m.Width,m.Height,m.GlobalSensitivity,m.GlobalThreshold, m.Motion, c.KeyFrameFrequency, cd.ModelID, cd.StreamType, cmh.Analog, c.Audio, c.Analytics, cd.Enabled2ndStream, cd.FrameRate2, cd.Quality2, cd.FrameSize2, cd.GOV2, cd.StreamType2, cd.CameraID2, cd.CameraModel, cd.Firmware, cd.MACAddress, cd.SerialNumber From Cameras c with(Nolock)INNER JOIN CameraMotion m with(Nolock) ON c.CameraID = m.CameraID INNER JOIN CameraDetail cd ON c.[CameraID] = cd.[CameraID] 
INNER JOIN CameraModelsDtl cmd ON cd.[ModelID] = cmd.[ModelID] 
INNER JOIN CameraModelsHdr cmh ON cmd.[VendorID] = cmh.[VendorID] 
Where c.CameraID=@CameraID";
            #endregion

            IPCameraInfo cam = null;

            using (DBConn lDbConn = new DBConn())
            {

                using (SqlCommand lCmd = new SqlCommand(lTSqlCamera, lDbConn.sqlConn))
                {
                    lCmd.CommandType = CommandType.Text;

                    lCmd.Parameters.Add(lDbConn.getSqlParameter("@CameraID", SqlDbType.Int, 4, nCameraID));

                    IDataReader rdr = lDbConn.getDataReader(lCmd);

                    if (rdr.Read())
                    {
                        cam = FillIPCameraInfo(rdr);
                    }
                    else
                    {
                        cam = null;
                    }
                }
            }


            return cam;
        }

        /// <summary>
        /// Returns the highest ChannelID among enabled cameras on the given board whose ModelID is
        /// 1. When no camera matches, MAX returns NULL, ToString gives "", int.Parse throws, and
        /// the catch leaves 0. The result is therefore 0 for no cameras, for a real maximum of 0,
        /// and for any error.
        /// </summary>
        public static int GetMaxChannelIDForAnalogBoard(int nBoardNumber)
        {
            int nMax = 0;
            string queryString = "SELECT MAX(ChannelID) FROM Cameras,CameraDetail WHERE Cameras.CameraID = CameraDetail.CameraID AND Cameras.BoardID = @BoardID AND CameraDetail.ModelID = 1 AND Cameras.Enabled = 'True'";

            try
            {
                using (DBConn lDbConn = new DBConn())
                using (SqlCommand lCmd = new SqlCommand(queryString, lDbConn.sqlConn))
                {
                    lCmd.Parameters.Add(lDbConn.getSqlParameter("@BoardID", SqlDbType.Int, 4, nBoardNumber));

                    IDataReader rdr = lDbConn.getDataReader(lCmd);

                    if (rdr.Read())
                    {
                        nMax = int.Parse(rdr[0].ToString());
                    }
                }            
            }
            catch
            {
            }

            return nMax;
        }

        /// <summary>
        /// Returns the OptionValue of the first row matching the name, "" when there is none, and
        /// "error" after any exception, so callers must check for both values. A null name is
        /// looked up as "".
        /// </summary>
        public static string GetOption(string optionName)
        {
            string retVal = "";
            string queryString = "SELECT * FROM Options WHERE OptionName = @OptionName";

            try
            {
                using (DBConn lDbConn = new DBConn())
                using (SqlCommand lCmd = new SqlCommand(queryString, lDbConn.sqlConn))
                {
                    lCmd.Parameters.AddWithValue("@OptionName", optionName ?? "");

                    IDataReader rdr = lDbConn.getDataReader(lCmd);

                    if (rdr.Read())
                    {
                        retVal = rdr["OptionValue"].ToString();
                    }
                }  
            }
            catch
            {
                retVal = "error";
            }

            return retVal;
        }

        /// <summary>
        /// Tries an insert first and, after any failure of the insert, tries an update. The
        /// positional VALUES list needs the Options columns to be in the order category, name,
        /// value. The update changes only the value and leaves the category as it was. An update
        /// that matches no row, and every other error, is swallowed without a report.
        /// </summary>
        public static void AddUpdateOption(string OptionCategory, string OptionName, string OptionValue)
        {
            // attempt insert; update the value if the option already exists
            string sql = "Insert Into Options Values (@OptionCategory,@OptionName,@OptionValue)";

            try
            {
                using (DBConn lDbConn = new DBConn())
                using (SqlCommand lCmd = new SqlCommand(sql, lDbConn.sqlConn))
                {
                    lCmd.Parameters.AddWithValue("@OptionCategory", OptionCategory ?? "");
                    lCmd.Parameters.AddWithValue("@OptionName", OptionName ?? "");
                    lCmd.Parameters.AddWithValue("@OptionValue", OptionValue ?? "");
                    lCmd.ExecuteNonQuery();
                }
            }
            catch
            {
                sql = "Update Options Set OptionValue = @OptionValue Where OptionName = @OptionName";

                try
                {
                    using (DBConn lDbConn = new DBConn())
                    using (SqlCommand lCmd = new SqlCommand(sql, lDbConn.sqlConn))
                    {
                        lCmd.Parameters.AddWithValue("@OptionValue", OptionValue ?? "");
                        lCmd.Parameters.AddWithValue("@OptionName", OptionName ?? "");
                        lCmd.ExecuteNonQuery();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the defaults for a model from CameraDefaults, where the CameraModel column is
        /// compared with nModelID. It fills the outputs from the first row and returns true, or
        /// leaves them all 0 and returns false when there is no row. It has no try/catch, so
        /// database errors reach the caller.
        /// </summary>
        public static bool ReadDefaultVideoSettings(int nModelID, out int nBrightness, out int nContrast, out int nSaturation, out int nHue, out int nSharpness)
        {
            bool bReturn = false;

            nBrightness = 0;
            nContrast = 0;
            nSaturation = 0;
            nHue = 0;
            nSharpness = 0;
            using (DBConn lDbConn = new DBConn())
            {
                #region query
                string lTSqlCamera = "SELECT Brightness,Contrast,Saturation,Hue,Sharpness FROM CameraDefaults WHERE CameraModel=@ModelID";
                #endregion

                using (SqlCommand lCmd = new SqlCommand(lTSqlCamera, lDbConn.sqlConn))
                {
                    lCmd.Parameters.Add(lDbConn.getSqlParameter("@ModelID", SqlDbType.Int, 4, nModelID));

                    DataTable dt = lDbConn.getDataTable(lCmd);

                    if (dt.Rows.Count > 0)
                    {
                        bReturn = true;
                        nBrightness = (Int16)dt.Rows[0]["Brightness"];
                        nContrast = (Int16)dt.Rows[0]["Contrast"];
                        nSaturation = (Int16)dt.Rows[0]["Saturation"];
                        nHue = (Int16)dt.Rows[0]["Hue"];
                        nSharpness = (Int16)dt.Rows[0]["Sharpness"];
                    }

                    dt.Dispose();
                    dt = null;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Reads the hue and sharpness support flags from the vendor header joined through the
        /// model detail. It returns false with both flags false when the model is not found, and
        /// database or cast errors reach the caller.
        /// </summary>
        public static bool GetHueSharpnessSupport(int nModelID, out bool bHueSupport, out bool bSharpenessSupport)
        {
            bool bReturn = false;

            bHueSupport = false;
            bSharpenessSupport = false;
            using (DBConn lDbConn = new DBConn())
            {
                #region query
                string lTSqlCamera = "SELECT CameraModelsHdr.HueSupport, CameraModelsHdr.SharpnessSupport FROM CameraModelsDtl INNER JOIN CameraModelsHdr ON CameraModelsDtl.VendorID = CameraModelsHdr.VendorID WHERE CameraModelsDtl.ModelID=@ModelID";
                #endregion

                using (SqlCommand lCmd = new SqlCommand(lTSqlCamera, lDbConn.sqlConn))
                {
                    lCmd.Parameters.Add(lDbConn.getSqlParameter("@ModelID", SqlDbType.Int, 4, nModelID));

                    DataTable dt = lDbConn.getDataTable(lCmd);

                    if (dt.Rows.Count > 0)
                    {
                        bReturn = true;
                        bHueSupport = (bool)dt.Rows[0]["HueSupport"];
                        bSharpenessSupport = (bool)dt.Rows[0]["SharpnessSupport"];
                    }

                    dt.Dispose();
                    dt = null;
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Parses a size written as width x height, such as "640x480", which gives 640 by 480.
        /// Split always returns at least one element, so the length test always passes. For "640"
        /// the width is set to 640 before reading the missing second part throws, so the result is
        /// 640 by 240. A null or non-numeric text keeps the 360 by 240 default.
        /// </summary>
        public static Size GetCameraResolution(string size)
        {
            Size sz = new Size(360, 240);
                        
            try
            {
                string[] resSplitStr = size.Split('x');

                if (resSplitStr.Length > 0)
                {
                    sz.Width = int.Parse(resSplitStr[0]);
                    sz.Height = int.Parse(resSplitStr[1]);
                }
            }
            catch
            {
            }

            return sz;
        }

        /// <summary>
        /// Returns the Username of the first row flagged SystemAccount, or "" when there is none or
        /// on any error. Without ORDER BY, the row chosen when several match is not defined.
        /// </summary>
        public static string GetAdminUserName()
        {
            string retVal = "";
            string queryString = string.Format("SELECT Username FROM Users WHERE SystemAccount = 'True'");

            try
            {
                using (DBConn lDbConn = new DBConn())
                {
                    IDataReader rdr = lDbConn.getDataReader(queryString);

                    if (rdr.Read())
                    {
                        retVal = rdr["Username"].ToString();
                    }
                }
            }
            catch
            {
            }

            return retVal;
        }

        /// <summary>
        /// Returns the stored Password of the first SystemAccount row exactly as held in the table,
        /// or "" when there is none or on any error.
        /// </summary>
        public static string GetAdminPassword()
        {
            string retVal = "";
            string queryString = string.Format("SELECT Password FROM Users WHERE SystemAccount = 'True'");

            try
            {
                using (DBConn lDbConn = new DBConn())
                {
                    IDataReader rdr = lDbConn.getDataReader(queryString);

                    if (rdr.Read())
                    {
                        retVal = rdr["Password"].ToString();
                    }
                }
            }
            catch
            {
            }

            return retVal;
        }

        /// <summary>
        /// Returns the camera's rows ordered by SettingsIndex, or an empty array when there are
        /// none. SettingsIndex is read as a byte and widened to short. Database and cast errors
        /// reach the caller.
        /// </summary>
        public static TimeVideoSettings[] ReadTimeVideoSettings(int iCameraID)
        {
            TimeVideoSettings[] m_TimeVideoSettings = new TimeVideoSettings[0];
            using (DBConn lDbConn = new DBConn())
            {
                #region query
                string lTSqlCamera = "SELECT CameraID,StartTime,EndTime,Brightness,Contrast, Saturation,Hue,Sharpness,Enabled,SettingsIndex FROM Timevideosettings WHERE CameraID=@CameraID ORDER BY SettingsIndex";
                #endregion

                using (SqlCommand lCmd = new SqlCommand(lTSqlCamera, lDbConn.sqlConn))
                {
                    lCmd.Parameters.Add(lDbConn.getSqlParameter("@CameraID", SqlDbType.Int, 4, iCameraID));

                    DataTable dt = lDbConn.getDataTable(lCmd);

                    if (dt.Rows.Count > 0)
                    {
                        m_TimeVideoSettings = new TimeVideoSettings[dt.Rows.Count];

                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            m_TimeVideoSettings[i] = new TimeVideoSettings
                            (
                                (int)dt.Rows[i]["CameraID"],
                                (Int16)dt.Rows[i]["StartTime"],
                                (Int16)dt.Rows[i]["EndTime"],
                                (Int16)dt.Rows[i]["Brightness"],
                                (Int16)dt.Rows[i]["Contrast"],
                                (Int16)dt.Rows[i]["Saturation"],
                                (Int16)dt.Rows[i]["Hue"],
                                (Int16)dt.Rows[i]["Sharpness"],
                                (bool)dt.Rows[i]["Enabled"],
                                (byte)dt.Rows[i]["SettingsIndex"]
                               );
                        }
                    }

                    dt.Dispose();
                    dt = null;
                }
            }

            return m_TimeVideoSettings;
        }

        /// <summary>
        /// Updates the row for this CameraID and SettingsIndex if it exists and inserts it
        /// otherwise, in a single statement. It returns true whenever the statement runs without an
        /// exception, and false after any exception, which is swallowed.
        /// </summary>
        public static bool WriteTimeVideoSettings(TimeVideoSettings tvSettings)
        {
            try
            {
                using (DBConn lDbConn = new DBConn())
                {
                    string lTSqlC = "If Exists(SELECT CameraID FROM TimeVideoSettings WHERE CameraID=@CameraID AND SettingsIndex=@SettingsIndex)" +
                        "       UPDATE TimeVideoSettings" +
                        "       SET StartTime=@StartTime,EndTime=@EndTime,Brightness=@Brightness," +
                        "       Contrast=@Contrast,Saturation=@Saturation,Hue=@Hue,Sharpness=@Sharpness,Enabled=@Enabled," +
                        "       SettingsIndex=@SettingsIndex" +
                        "       WHERE CameraID=@CameraID AND SettingsIndex=@SettingsIndex" +
                        " ELSE" +
                        "       INSERT INTO TimeVideoSettings(" +
                        "       CameraID,StartTime,EndTime,Brightness,Contrast,Saturation,Hue,Sharpness," +
                        "       Enabled,SettingsIndex)" +
                        "       VALUES" +
                        "       (@CameraID,@StartTime,@EndTime,@Brightness,@Contrast,@Saturation,@Hue,@Sharpness," +
                        "       @Enabled,@SettingsIndex)";

                    using (SqlCommand lCmd = new SqlCommand())
                    {
                        lCmd.Connection = lDbConn.sqlConn;

                        lCmd.CommandType = CommandType.Text;//text type
                        lCmd.CommandText = lTSqlC;

                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@CameraID", SqlDbType.Int, 4, tvSettings.CameraID));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@StartTime", SqlDbType.SmallInt, 2, tvSettings.StartTime));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@EndTime", SqlDbType.SmallInt, 2, tvSettings.EndTime));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@Brightness", SqlDbType.SmallInt, 2, tvSettings.Brightness));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@Contrast", SqlDbType.SmallInt, 2, tvSettings.Contrast));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@Saturation", SqlDbType.SmallInt, 2, tvSettings.Saturation));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@Hue", SqlDbType.SmallInt, 2, tvSettings.Hue));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@Sharpness", SqlDbType.SmallInt, 2, tvSettings.Sharpness));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@Enabled", SqlDbType.Bit, 1, tvSettings.Enabled ? 1 : 0));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@SettingsIndex", SqlDbType.TinyInt, 1, tvSettings.SettingsIndex));

                        lCmd.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the row for this camera and index. It returns true whenever the statement runs,
        /// even if no row matched, and false after any exception.
        /// </summary>
        public static bool DeleteTimeVideoSettings(int CameraID,Int16 SettingsIndex)
        {
            try
            {
                using (DBConn lDbConn = new DBConn())
                {
                    string lTSqlC = "DELETE FROM TimeVideoSettings WHERE CameraID=@CameraID AND SettingsIndex=@SettingsIndex";

                    using (SqlCommand lCmd = new SqlCommand())
                    {
                        lCmd.Connection = lDbConn.sqlConn;

                        lCmd.CommandType = CommandType.Text;//text type
                        lCmd.CommandText = lTSqlC;

                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@CameraID", SqlDbType.Int, 4, CameraID));
                        lCmd.Parameters.Add(lDbConn.getSqlParameter("@SettingsIndex", SqlDbType.TinyInt, 1, SettingsIndex));

                        lCmd.ExecuteNonQuery();

                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
