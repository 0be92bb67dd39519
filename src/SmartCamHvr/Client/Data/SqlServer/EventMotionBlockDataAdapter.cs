/*
 * Loads and saves per-camera motion-block event configurations in SQL Server through stored
 * procedures, using a connection that the caller supplies. Loading runs three passes in a fixed
 * order: event configs first, then their schedules, then their cell details. The later passes
 * attach each row to a config they find by its trigger GUID in the list that the first pass built.
 * Saving first deletes database events that the camera no longer holds, then inserts or updates
 * each config and rewrites its schedules and cells. Load errors are written to Trace and the bad
 * row or pass is skipped, while save failures are raised as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Holds no fields; every method works only through the connection and the objects passed in,
    /// so one instance can serve any number of calls.
    /// </summary>
    class EventMotionBlockDataAdapter
    {

        /// <summary>
        /// Replaces the camera's EventMotionBlockConfig with a new empty list and fills it from
        /// three procedures keyed by cam.ID, then returns the same Camera instance it was given.
        /// Each pass has its own try, so a failed pass keeps whatever earlier passes loaded and the
        /// next pass still runs. If the first pass fails, the list stays empty and the later passes
        /// find no configs to attach to.
        /// </summary>
        public Camera GetEventConfigForCamera(SqlConnection conn, Camera cam)
        {
            // Holds the name of the procedure being run so that each catch can name the call that
            // failed in its trace message.
            string step = "";
            //get the camera config class to stuff the data into
            cam.EventMotionBlockConfig = new MotionBlockEventConfigList();
            // This local refers to the list just placed on the camera, so adding to it fills
            // cam.EventMotionBlockConfig directly.
            MotionBlockEventConfigList maskedConfigList = cam.EventMotionBlockConfig;

            //go grab all the events for a camera
            try
            {
                step = "spMotionBlockEventGetCamera";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = cam.ID;
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                // Fill loads every result row into the DataTable first, so the loop below works
                // from memory and not from an open reader.
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    // Each row has its own try, so one malformed row is traced and skipped and the
                    // loop moves on to the next row.
                    try
                    {
                        string name = row["Name"].ToString();
                        string desc = row["Description"].ToString();
                        string eventGuid = row["EventTriggerMotionGuid"].ToString();
                        // An empty RealarmSeconds, which is what a DBNull column gives through
                        // ToString, becomes "5". Any other non-numeric text makes int.Parse throw
                        // and drops the whole row. For example, "" gives 5, while "abc" throws a
                        // FormatException and the row is skipped.
                        string secs = (row["RealarmSeconds"].ToString() == "") ? "5" : row["RealarmSeconds"].ToString();
                        MotionBlockEventConfiguration mbec = new MotionBlockEventConfiguration();
                        mbec = new MotionBlockEventConfiguration();
                        mbec.EventName = name;
                        mbec.Description = desc;
                        mbec.EventTriggerMotionGuid = eventGuid;
                        mbec.RealarmSeconds = int.Parse(secs);
                        // Enabled is true only when the trimmed text is exactly "1"; any other
                        // text, including an empty value, gives false.
                        mbec.Enabled = (row["Enabled"].ToString().Trim() == "1" ? true : false);
                        try
                        {
                            int minVal = 0;
                            int maxVal = 100;
                            mbec.MinMotionBlocks = minVal;
                            mbec.MaxMotionBlocks = maxVal;

                            // The column reads sit inside this inner try. If the result set lacks
                            // MinMotionBlocks or MaxMotionBlocks, the read throws into the empty
                            // catch, and the row is still added with the 0 and 100 already
                            // assigned above.
                            string minString = row["MinMotionBlocks"].ToString();
                            string maxString = row["MaxMotionBlocks"].ToString();
                            // When either column fails to parse, TryParse has already set the out
                            // value to 0, and the assignments below then overwrite the defaults set
                            // above. A failed MaxMotionBlocks parse is reset to 100 first.
                            if (!int.TryParse(minString, out minVal))
                            {
                                mbec.MinMotionBlocks = 0;
                            }
                            if (!int.TryParse(maxString, out maxVal))
                            {
                                maxVal = 100;
                            }
                            // Example: Min "3" and Max "" give minVal 3, with maxVal reset to 100,
                            // so the config holds 3..100. Min "x" with Max "40" gives 0..40.
                            mbec.MinMotionBlocks = minVal;
                            mbec.MaxMotionBlocks = maxVal;
                        }
                        catch
                        {
                        }
                        // A row gets here only after its name, GUID string, realarm seconds and
                        // enabled flag were read, so every stored config has a parsed
                        // RealarmSeconds.
                        maskedConfigList.AddMotionBlockEventConfig(mbec);
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            //go grab the schedules for each individual event config

            try
            {
                // Second pass: the ScheduleGuid column is the key used to look up a config in the
                // list from the first pass. Rows whose GUID matches no config are dropped without
                // a trace message.
                step = "spMotionBlockEventScheduleCam";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = cam.ID;
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        string eventGuidString = row["ScheduleGuid"].ToString();
                        // The Guid constructor throws on empty or malformed text, and the row
                        // catch then traces and skips the row.
                        Guid eventGuid = new Guid(eventGuidString);
                        string sched = row["Schedule"].ToString();
                        string entryType = row["ScheduleEntryType"].ToString();
                        string specialDate = row["SpecialDate"].ToString();
                        // The raw column strings go to the helper unparsed. A null result skips
                        // the row without a trace message.
                        EventActionSchedule eaSched = EventActionScheduleDBHelper.buildSchedule(sched, entryType, specialDate);
                        if (eaSched != null)
                        {
                            MotionBlockEventConfiguration mbec = maskedConfigList.GetMotionBlockEventConfig(eventGuid);
                            if (mbec != null)
                            {
                                mbec.ScheduleSave(eaSched);
                            }
                        }
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            //go grab all the motion block details for each event/camera
            try
            {
                // Third pass: each detail row names one cell of an event's motion grid and is
                // attached to that event's config by its trigger GUID.
                step = "spMotionBlockDetailsGetCamera";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = cam.ID;
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        int cellID = 0;
                        int row16 = 0;
                        int col16 = 0;
                        // checkVals records whether all three numeric columns parsed. If any of
                        // them is not an integer, the block is left out, but no message is traced.
                        bool checkVals = true;
                        if (!int.TryParse(row["MotionCellID"].ToString(), out cellID))
                        {
                            checkVals = false;
                        }
                        if (!int.TryParse(row["MotionRow"].ToString(), out row16))
                        {
                            checkVals = false;
                        }
                        if (!int.TryParse(row["MotionCol"].ToString(), out col16))
                        {
                            checkVals = false;
                        }
                        string eventGuidString = row["EventTriggerMotionGuid"].ToString();
                        // The GUID is parsed before checkVals is tested, so a malformed GUID
                        // throws into the row catch even when the three numbers were valid.
                        Guid eventGuid = new Guid(eventGuidString);
                        if (checkVals)
                        {
                            MotionBlockEventConfiguration mbec = maskedConfigList.GetMotionBlockEventConfig(eventGuid);
                            if (mbec != null)
                            {
                                EventMotionBlock emb = new EventMotionBlock();
                                emb.CellID = cellID;
                                emb.MotionCol = col16;
                                emb.MotionRow = row16;
                                // Each valid row adds one block to its config. A block whose event
                                // failed to load in the first pass finds no config and is lost.
                                mbec.AddMotionBlock(emb);
                            }
                        }
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            // Returns the same instance that was passed in, now holding the loaded list.
            return cam;

        }

        /// <summary>
        /// Bulk form: runs the "All" procedures with no parameters and hands each row to the camera
        /// in cams whose ID matches its CameraID column. Unlike the single-camera method, it never
        /// clears existing lists: a camera that already has a list gets rows appended to it, and a
        /// camera with no rows keeps whatever it had. Rows whose CameraID is not an integer, or
        /// matches no camera in cams, are ignored.
        /// </summary>
        public List<Camera> GetEventConfigForAllCameras(SqlConnection conn, List<Camera> cams)
        {
            string step = "";
            //go grab all the events for cameras
            try
            {
                step = "spMotionBlockEventGetAll";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        int camid = 0;
                        if (int.TryParse(row["CameraID"].ToString(), out camid))
                        {
                            // List.Find scans cams linearly for every row, so the cost grows with
                            // rows times cameras; if IDs repeat, the first match wins.
                            Camera cam = cams.Find((Camera c) => { return c.ID == camid; });
                            if (cam != null)
                            {
                                // A list is created only for cameras that have at least one event
                                // row, which the later passes rely on through
                                // HasEventMotionBlockConfig.
                                if (!cam.HasEventMotionBlockConfig)
                                {
                                    cam.EventMotionBlockConfig = new MotionBlockEventConfigList();
                                }
                                MotionBlockEventConfigList mbecList = cam.EventMotionBlockConfig;
                                string guidString = row["EventTriggerMotionGuid"].ToString();
                                string name = row["Name"].ToString();
                                string desc = row["Description"].ToString();
                                string secs = (row["RealarmSeconds"].ToString() == "") ? "5" : row["RealarmSeconds"].ToString();
                                bool enabled = (row["Enabled"].ToString().Trim() == "1" ? true : false);
                                // Parsing here makes a row with an empty or malformed
                                // EventTriggerMotionGuid throw into the row catch before any
                                // config is built. The string form is what gets stored on the
                                // config.
                                Guid testGuid = new Guid(guidString);
                                MotionBlockEventConfiguration mbec = new MotionBlockEventConfiguration();
                                mbec.EventName = name;
                                mbec.Enabled = enabled;
                                mbec.EventTriggerMotionGuid = guidString;
                                mbec.Description = desc;
                                mbec.RealarmSeconds = int.Parse(secs);
                                try
                                {
                                    int minVal = 0;
                                    int maxVal = 100;
                                    mbec.MinMotionBlocks = minVal;
                                    mbec.MaxMotionBlocks = maxVal;

                                    string minString = row["MinMotionBlocks"].ToString();
                                    string maxString = row["MaxMotionBlocks"].ToString();
                                    // The same applies here: a failed parse leaves minVal at 0,
                                    // and a failed maxVal parse is reset to 100 before the
                                    // assignments below replace the 0/100 defaults.
                                    if (!int.TryParse(minString, out minVal))
                                    {
                                        mbec.MinMotionBlocks = 0;
                                    }
                                    if (!int.TryParse(maxString, out maxVal))
                                    {
                                        maxVal = 100;
                                    }
                                    mbec.MinMotionBlocks = minVal;
                                    mbec.MaxMotionBlocks = maxVal;
                                }
                                catch
                                {
                                }
                                mbecList.AddMotionBlockEventConfig(mbec);
                            }
                        }
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            try
            {
                // Unlike the single-camera pass, schedule rows are parsed inline and not through
                // EventActionScheduleDBHelper.buildSchedule, and they are matched by CameraID and
                // then EventTriggerMotionGuid.
                step = "spMotionBlockEventScheduleAll";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        int camid = 0;
                        if (int.TryParse(row["CameraID"].ToString(), out camid))
                        {
                            Camera cam = cams.Find((Camera c) => { return c.ID == camid; });
                            if (cam != null)
                            {
                                // A camera without a list received no event rows in the first
                                // pass, so its schedule rows have no config to attach to and are
                                // skipped.
                                if (cam.HasEventMotionBlockConfig)
                                {
                                    MotionBlockEventConfiguration mbec = cam.EventMotionBlockConfig.GetMotionBlockEventConfig(new Guid(row["EventTriggerMotionGuid"].ToString()));
                                    if (mbec != null)
                                    {
                                        string sched = row["Schedule"].ToString();
                                        int schedType = 0;
                                        if (int.TryParse(row["ScheduleEntryType"].ToString(), out schedType))
                                        {
                                            // Enum.IsDefined rejects integers that are not
                                            // declared in EventActionScheduleType, so an unknown
                                            // entry type skips the row without a trace message.
                                            if (Enum.IsDefined(typeof(EventActionScheduleType), schedType))
                                            {
                                                EventActionScheduleType entryType = BelriMex.Utility.EnumUtils.NumToEnum<EventActionScheduleType>(schedType);
                                                EventActionSchedule eaSched = new EventActionSchedule();
                                                eaSched.ScheduleType = entryType;
                                                eaSched.Schedule = sched;

                                                bool dateOk = true;
                                                DateTime specialDate = DateTime.MinValue;
                                                // Only SpecialDate entries read the SpecialDate
                                                // column; every other type leaves
                                                // eaSched.SpecialDate as the new object has it.
                                                if (entryType == EventActionScheduleType.SpecialDate)
                                                {
                                                    //parse date here
                                                    if (DateTime.TryParse(row["SpecialDate"].ToString(), out specialDate))
                                                    {
                                                        eaSched.SpecialDate = specialDate;
                                                    }
                                                    else
                                                    {
                                                        // An unparsable date drops the whole entry instead
                                                        // of saving it with DateTime.MinValue.
                                                        // DateTime.TryParse uses the current culture, so the
                                                        // accepted date formats depend on the machine's
                                                        // settings.
                                                        dateOk = false;
                                                    }
                                                }

                                                if (dateOk)
                                                {
                                                    mbec.ScheduleSave(eaSched);
                                                }

                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            //go grab all the motion block details for each event/camera
            try
            {
                // Rows pass the same camera and config filters as the schedule pass before any
                // cell values are parsed.
                step = "spMotionBlockDetailsGetAll";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        int camid = 0;
                        if (int.TryParse(row["CameraID"].ToString(), out camid))
                        {
                            Camera cam = cams.Find((Camera c) => { return c.ID == camid; });
                            if (cam != null)
                            {
                                if (cam.HasEventMotionBlockConfig)
                                {
                                    MotionBlockEventConfiguration mbec = cam.EventMotionBlockConfig.GetMotionBlockEventConfig(new Guid(row["EventTriggerMotionGuid"].ToString()));
                                    if (mbec != null)
                                    {
                                        int cellID = 0;
                                        int row16 = 0;
                                        int col16 = 0;
                                        bool checkVals = true;
                                        if (!int.TryParse(row["MotionCellID"].ToString(), out cellID))
                                        {
                                            checkVals = false;
                                        }
                                        if (!int.TryParse(row["MotionRow"].ToString(), out row16))
                                        {
                                            checkVals = false;
                                        }
                                        if (!int.TryParse(row["MotionCol"].ToString(), out col16))
                                        {
                                            checkVals = false;
                                        }
                                        // Because the config was resolved first, here only rows
                                        // for known events reach the numeric checks. A malformed
                                        // GUID still throws into the row catch.
                                        if (checkVals)
                                        {
                                            EventMotionBlock emb = new EventMotionBlock();
                                            emb.CellID = cellID;
                                            emb.MotionCol = col16;
                                            emb.MotionRow = row16;
                                            mbec.AddMotionBlock(emb);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            // Returns the same list it was given, with the cameras in it updated in place.
            return cams;
        }

        /// <summary>
        /// Removes every event config stored for one camera. Failures are only traced, so the
        /// method returns normally whether or not the delete happened.
        /// </summary>
        public void DeleteEventsConfigForCamera(SqlConnection conn, int cameraID)
        {
            string step = "spMotionBlockEventDeleteCamera";
            try
            {
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = cameraID;
                cmd.CommandType = CommandType.StoredProcedure;
                // ExecuteNonQuery needs the connection already open, because unlike
                // SqlDataAdapter.Fill it does not open the connection itself.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Removes one event config by its trigger GUID alone; despite the name, it takes no camera
        /// ID.
        /// </summary>
        public void DeleteEventConfigForCamera(SqlConnection conn, Guid EventTriggerMotionGuid)
        {
            string step = "spMotionBlockEventDelete";
            try
            {
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.Parameters.Add("@EventTriggerMotionGuid", SqlDbType.UniqueIdentifier).Value = EventTriggerMotionGuid;
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }
        }

        /// <summary>
        /// Saves a camera's event configs in two phases. First it deletes database events that the
        /// camera no longer holds, then it saves each config in turn. An error in the delete phase
        /// is traced and rethrown before anything is saved. In the save phase, the first config
        /// that fails stops the loop, and the configs saved before it remain saved.
        /// </summary>
        public void SaveEventMotionBlockData(SqlConnection conn, Camera cam)
        {
            try
            {
                if (cam.HasEventMotionBlockConfig)
                {
                    // camGuids collects the GUIDs of configs that already have one. A config with
                    // a blank or malformed GUID, such as a new unsaved one, is left out and so
                    // does not keep any database row from being deleted.
                    List<Guid> camGuids = new List<Guid>();
                    foreach (MotionBlockEventConfiguration ebConfig in cam.EventMotionBlockConfig.EventMotionBlockConfigForCamera)
                    {
                        try
                        {
                            string guidString = ebConfig.EventTriggerMotionGuid.ToUpper();
                            if (guidString.Trim() != "")
                            {
                                Guid eventGuid = new Guid(ebConfig.EventTriggerMotionGuid.ToUpper());
                                camGuids.Add(eventGuid);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // With at least one known GUID, only the database events missing from camGuids
                    // are removed. With none, every event of the camera is deleted, because every
                    // remaining config will be inserted fresh.
                    if (camGuids.Count > 0)
                    {
                        DeleteEventMotionBlockGuids(conn, cam.ID, camGuids);
                    }
                    else
                    {
                        DeleteEventsConfigForCamera(conn, cam.ID);
                    }
                }
                else
                {
                    // A camera with no config list has all of its stored events deleted.
                    DeleteEventsConfigForCamera(conn, cam.ID);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error trying to delete event motion blocks from DB, " + ex.Message);
                throw ex;
            }


            // Saving runs after the delete step, so events inserted here get new GUIDs that the
            // delete step never compared against camGuids.
            if (cam.HasEventMotionBlockConfig)
            {
                foreach (MotionBlockEventConfiguration ebConfig in cam.EventMotionBlockConfig.EventMotionBlockConfigForCamera)
                {
                    try
                    {
                        SaveEventMotionBlockData(conn, ebConfig, cam.ID);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Saves one config. It updates the config when its GUID is usable, and otherwise inserts
        /// it and writes the returned GUID back onto ebConfig. It then replaces the config's
        /// schedules and cell blocks under that GUID. Every failure ends in an exception.
        /// </summary>
        public void SaveEventMotionBlockData(SqlConnection conn, MotionBlockEventConfiguration ebConfig, int CamID)
        {
            bool mbError = false;

            try
            {
                // GuidIsOK decides between updating the existing row and inserting a new one.
                if (ebConfig.GuidIsOK())
                {
                    //update case
                    mbError = !UpdateMotionBlockEvent(conn, ebConfig, CamID);
                }
                else
                {
                    //add case
                    Guid newGuid = AddMotionBlockEvent(conn, ebConfig, CamID);
                    // With the new GUID written back, a later save of this same config object
                    // takes the update path instead of inserting a duplicate.
                    ebConfig.EventTriggerMotionGuid = newGuid.ToString();
                }
            }
            catch (Exception ex)
            {
                // This catches the "Save Failed" exception from AddMotionBlockEvent and any other
                // error on either path, and turns it into mbError, so the generic exception below
                // is thrown.
                mbError = true;
                System.Diagnostics.Trace.Write("Error saving Event Motion Block, " + ex.Message);
            }

            if (!mbError)
            {
                // The GUID string is either the one read at load time or the one just assigned
                // after the insert.
                Guid eventGuid = new Guid(ebConfig.EventTriggerMotionGuid);

                // handle updating schedules, will pass in empty list
                // in the case of a guid not being found in the config list
                if (!EventActionScheduleDBHelper.SaveEventMotionBlockSchedules(conn, ebConfig.Schedules, eventGuid))
                {
                    // The config row is already written at this point, so a failure here leaves
                    // the event stored while its schedules were not saved as given.
                    throw (new Exception("Error saving schedules for event motion block configuration"));
                }

                // handle cell detail updates
                if (!SaveEventMotionBlockDetails(conn, ebConfig.EventMotionBlocks, eventGuid))
                {
                    throw (new Exception("Error saving motion block data for event motion block configuration"));
                }
            }
            else
            {
                throw (new Exception("Error saving Event Motion Block data"));
            }

        }

        /// <summary>
        /// Reads the camera's event GUIDs from the database and deletes each one that is not in
        /// eventConfigsInCamera. Example: the database holds A, B and C and the camera holds A and
        /// C, so only B is deleted. If the read fails, guidsFromDB stays empty and nothing is
        /// deleted.
        /// </summary>
        private void DeleteEventMotionBlockGuids(SqlConnection conn, int CamID, List<Guid> eventConfigsInCamera)
        {
            List<Guid> guidsFromDB = new List<Guid>();
            string step = "";
            try
            {
                step = "spMotionBlockEventGetCamera";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = CamID;
                cmd.CommandType = CommandType.StoredProcedure;
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        // Guid equality compares values, so the upper-casing here does not affect
                        // the match against the camera's list.
                        string guidString = row["EventTriggerMotionGuid"].ToString().ToUpper();
                        Guid eventGuid = new Guid(guidString);
                        guidsFromDB.Add(eventGuid);
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            if (guidsFromDB.Count > 0)
            {
                foreach (Guid testGuid in guidsFromDB)
                {
                    // Exists scans the camera's list for each database GUID, which costs database
                    // rows times camera configs.
                    if (!eventConfigsInCamera.Exists((Guid camEventGuid) => { return testGuid == camEventGuid; }))
                    {
                        DeleteEventConfigForCamera(conn, testGuid);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces all cell rows for one event: it deletes them, then inserts each block in the
        /// list. It returns false on the first failure. If an insert fails partway through, the
        /// blocks already inserted stay and the rest are missing. An empty list leaves the event
        /// with no cells.
        /// </summary>
        private bool SaveEventMotionBlockDetails(SqlConnection conn, List<EventMotionBlock> eventBlockData, Guid EventGuid)
        {
            //delete the current details, and then add them back in
            string step = "";
            try
            {
                step = "spMotionBlockDetailDelete";
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@EventTriggerMotionGuid", SqlDbType.UniqueIdentifier).Value = EventGuid;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
                return false;
            }
            try
            {
                step = "spMotionBlockDetailAdd";
                foreach (EventMotionBlock emb in eventBlockData)
                {
                    SqlCommand cmd = new SqlCommand(step, conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@EventTriggerMotionGuid", SqlDbType.UniqueIdentifier).Value = EventGuid;
                    // Cell ID, row and column are sent as SmallInt, so each value must fit in the
                    // Int16 range -32768..32767.
                    cmd.Parameters.Add("@motionCellID", SqlDbType.SmallInt).Value = emb.CellID;
                    cmd.Parameters.Add("@motionRow", SqlDbType.SmallInt).Value = emb.MotionRow;
                    cmd.Parameters.Add("@motionCol", SqlDbType.SmallInt).Value = emb.MotionCol;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Inserts a new config and returns the GUID that the procedure gives back as a result row,
        /// because ExecuteNonQuery would not return it. If several rows come back, the last row's
        /// GUID wins. Every failure, whether a procedure error, no rows, or a blank or malformed
        /// GUID, ends as the same "Save Failed" exception.
        /// </summary>
        private Guid AddMotionBlockEvent(SqlConnection conn, MotionBlockEventConfiguration ebConfig, int camID)
        {
            string guidString = "";
            string step = "spMotionBlockEventAdd";
            try
            {
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // A null EventName or Description makes Trim throw into the outer catch.
                // guidString then stays empty, and the call ends in "Save Failed".
                cmd.Parameters.Add("@name", SqlDbType.NVarChar, 500).Value = ebConfig.EventName.Trim();
                cmd.Parameters.Add("@desc", SqlDbType.NVarChar, 1000).Value = ebConfig.Description.Trim();
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = camID;
                // The boolean is sent as the integer 1 or 0 for the Bit parameter.
                cmd.Parameters.Add("@enabled", SqlDbType.Bit).Value = (ebConfig.Enabled) ? 1 : 0;
                cmd.Parameters.Add("@realarmSeconds", SqlDbType.Int).Value = ebConfig.RealarmSeconds;
                try
                {
                    cmd.Parameters.Add("@MinMotionBlocks", SqlDbType.Int).Value = ebConfig.MinMotionBlocks;
                    cmd.Parameters.Add("@MaxMotionBlocks", SqlDbType.Int).Value = ebConfig.MaxMotionBlocks;
                }
                catch
                {
                }
                //ExecuteNonQuery() will not return freshly created guid
                DataTable dt = new DataTable();
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(dt);

                foreach (DataRow row in dt.Rows)
                {
                    try
                    {
                        guidString = row["EventTriggerMotionGuid"].ToString();
                    }
                    catch (Exception rowex)
                    {
                        System.Diagnostics.Trace.Write("Error reading result row from " + step + ":" + rowex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }

            try
            {
                // guidString is still empty when execution failed or returned no rows, so both
                // cases end in the same "Save Failed" exception.
                if (guidString.Trim() == "")
                {
                    throw new Exception("Save Failed");
                }
                Guid newGuid = new Guid(guidString);
                return newGuid;
            }
            catch (Exception)
            {
                throw new Exception("Save Failed");
            }
        }

        /// <summary>
        /// Updates the stored config by its GUID, with the same fields as the insert. It returns
        /// true whenever ExecuteNonQuery completes without an exception, whatever the number of
        /// rows affected, so a GUID missing from the database still yields true.
        /// </summary>
        private bool UpdateMotionBlockEvent(SqlConnection conn, MotionBlockEventConfiguration ebConfig, int camID)
        {
            bool retVal = false;
            string step = "spMotionBlockEventUpdate";
            try
            {
                SqlCommand cmd = new SqlCommand(step, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                // A malformed GUID string throws here, and the catch below traces it and returns
                // false.
                cmd.Parameters.Add("@EventTriggerMotionGuid", SqlDbType.UniqueIdentifier).Value = new Guid(ebConfig.EventTriggerMotionGuid);
                cmd.Parameters.Add("@name", SqlDbType.NVarChar, 500).Value = ebConfig.EventName.Trim();
                cmd.Parameters.Add("@desc", SqlDbType.NVarChar, 1000).Value = ebConfig.Description.Trim();
                cmd.Parameters.Add("@camID", SqlDbType.Int).Value = camID;
                cmd.Parameters.Add("@enabled", SqlDbType.Bit).Value = (ebConfig.Enabled) ? 1 : 0;
                cmd.Parameters.Add("@realarmSeconds", SqlDbType.Int).Value = ebConfig.RealarmSeconds;
                try
                {
                    cmd.Parameters.Add("@MinMotionBlocks", SqlDbType.Int).Value = ebConfig.MinMotionBlocks;
                    cmd.Parameters.Add("@MaxMotionBlocks", SqlDbType.Int).Value = ebConfig.MaxMotionBlocks;
                }
                catch
                {
                }
                cmd.ExecuteNonQuery();
                retVal = true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.Write("Error executing " + step + ":" + ex.Message);
            }
            return retVal;
        }
    }
}
