/*
 * Reads and writes event-action records through SQL Server stored procedures, opening one
 * connection per public call. GetList builds the object graph in six passes over one connection.
 * It loads event actions, then attaches triggers and action sequences by matching EAID, then
 * attaches point-of-sale details and IP decoders by searching the triggers and sequences already
 * built, and finally adds schedules. Save updates or adds the event action, then reconciles its
 * child triggers and sequences against the stored rows before writing schedules. Failures are
 * rethrown wrapped in an Exception whose message names the step that failed.
 */
using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer {
    /// <summary>
    /// Every method creates its commands on a connection from SqlConnectionEx.Create(true) and
    /// never calls Open itself. SqlDataAdapter.Fill opens a closed connection on its own, but
    /// ExecuteNonQuery throws on a closed one, so the non-query calls depend on the connection
    /// returned by Create.
    /// </summary>
    public class EventActionDataAdapter : EventActionAdapter {
        /// <summary>
        /// Returns the POS event types from spPOSEventTypeGetAll. A row whose POSEventTypeID is not
        /// an int, for example DBNull, throws on the cast and is dropped by the empty catch, so the
        /// list can be shorter than the result set. Failures in the query itself are rethrown
        /// wrapped.
        /// </summary>
        public override List<POSEventType> GetPOSEventTypeList() {
            List<POSEventType> eventTypelist = new List<POSEventType>();
            try {
                // The using block disposes the connection both when the list is built and when an
                // exception leaves the block.
                using (SqlConnection conn = SqlConnectionEx.Create(true)) {
                    string sql = "spPOSEventTypeGetAll";
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    DataTable sqlResults = new DataTable();
                    SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                    sqlSelect.Fill(sqlResults);

                    foreach (DataRow row in sqlResults.Rows) {
                        try {
                            POSEventType POSevent = new POSEventType();
                            POSevent.EventTypeDescription = row["Description"].ToString();
                            POSevent.POSEventTypeID = (int)row["POSEventTypeID"];
                            eventTypelist.Add(POSevent);
                        } catch (Exception) {
                        }
                    }
                }

            } catch (Exception exc) {
                throw new Exception("Error getting POS Event Type List", exc);
            }
            return eventTypelist;
        }
        /// <summary>
        /// Deletes one event action by EAID through spEventActionDelete. When GuidIsOK reports
        /// false the method returns silently, with no database call and no exception.
        /// </summary>
        public override void Delete(EventAction delMe) {
            if (delMe.GuidIsOK()) {
                try {
                    using (SqlConnection conn = SqlConnectionEx.Create(true)) {
                        string sql = "spEventActionDelete";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        // Guid(string) throws FormatException on text that is not a GUID. Inside
                        // this try it surfaces wrapped as 'Error deleting EventAction data'.
                        cmd.Parameters.Add("@EAID", SqlDbType.UniqueIdentifier).Value = new Guid(delMe.EAID);
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.ExecuteNonQuery();
                    }
                } catch (Exception exc) {
                    throw new Exception("Error deleting EventAction data", exc);
                }
            }
        }

        /// <summary>
        /// Wraps the bare ID in a new EventAction so that the same GuidIsOK check and delete path
        /// apply.
        /// </summary>
        public override void Delete(String EAID) {
            EventAction delMe = new EventAction();
            delMe.EAID = EAID;

            Delete(delMe);
        }
        /// <summary>
        /// Gets all EventActions with their triggers, actions and schedules
        /// </summary>
        public override List<EventAction> GetList() {
            // All six passes share one connection and must run in this order, because later passes
            // look up objects built by earlier ones: POS details need the triggers already
            // attached, and IP decoders need the sequences already attached. A pass that fails as
            // a whole aborts the method, and its message is wrapped twice, once by the pass and
            // once as 'Error getting EventAction data'.
            List<EventAction> eaList = new List<EventAction>();
            try {
                using (SqlConnection conn = SqlConnectionEx.Create(true)) {
                    //Main Data
                    try {
                        string sql = "spEventActionGetAll";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataTable sqlResults = new DataTable();
                        SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                        sqlSelect.Fill(sqlResults);

                        // This pass has no per-row catch. A row with DBNull or a wrongly typed
                        // value in a cast column fails the whole pass, and so the whole GetList.
                        foreach (DataRow row in sqlResults.Rows) {
                            EventAction ea = new EventAction();
                            // EAIDs are uppercased so the later passes, which also uppercase the
                            // EAID they read, can match them with plain string equality.
                            ea.EAID = row["EAID"].ToString().ToUpper();
                            ea.IsEnabled = (bool)row["EventActionEnabled"];
                            ea.EAName = row["EAName"].ToString();
                            ea.EventSequenceTimeout = (int)row["EventSequenceTimeout"];
                            ea.RequiresSameAnalyticsObject = (bool)row["RequiresSameObject"];
                            // Event actions whose ID fails GuidIsOK are left out. Any trigger,
                            // sequence or schedule row that points at one of them later finds no
                            // parent and is dropped.
                            if (ea.GuidIsOK()) {
                                eaList.Add(ea);
                            }
                        }
                    } catch (Exception exc) {
                        throw new Exception("Error getting EventAction Main Data", exc);
                    }

                    //Event Triggers
                    try {
                        string sql = "spEventTriggerGetAll";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataTable sqlResults = new DataTable();
                        SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                        sqlSelect.Fill(sqlResults);

                        // Each row is handled in its own try, so a bad row is written to Trace and
                        // skipped while the remaining rows still load.
                        foreach (DataRow row in sqlResults.Rows) {
                            try {
                                EventTrigger trigger = new EventTrigger();
                                trigger.EventTriggerID = row["EventTriggerID"].ToString().ToUpper();
                                string eaid = row["EAID"].ToString().ToUpper();
                                // The (short) cast requires the column to come back as smallint.
                                // An int or DBNull value throws InvalidCastException and drops the
                                // row; the same holds for DebounceSeconds below.
                                trigger.SequenceOrder = (short)row["SequenceOrder"];
                                trigger.AllCameras = (bool)row["AllCameras"];
                                int parsedID = -1;
                                // DBNull.ToString() returns an empty string, so a NULL CameraID
                                // fails TryParse and CameraID keeps the value a new EventTrigger
                                // starts with. TriggerID below behaves the same way.
                                if (int.TryParse(row["CameraID"].ToString(), out parsedID)) {
                                    trigger.CameraID = parsedID;
                                }
                                parsedID = -1;
                                if (int.TryParse(row["TriggerID"].ToString(), out parsedID)) {
                                    trigger.TriggerID = parsedID;
                                }
                                // If the result set has no EventTriggerMotionGuid column, indexing
                                // throws ArgumentException. The GUID then falls back to an empty
                                // string and the row is still kept.
                                try {
                                    trigger.EventTriggerMotionGUID = row["EventTriggerMotionGuid"].ToString();
                                } catch (Exception) {
                                    trigger.EventTriggerMotionGUID = "";
                                }
                                trigger.DebounceSeconds = (short)row["DebounceSeconds"];
                                trigger.TypeEnumString = row["TypeEnum"].ToString();
                                trigger.IsEnabled = (bool)row["EventTriggerEnabled"];
                                if (trigger.GuidIsOK()) {
                                    // The parent lookup is a linear search of eaList for each row.
                                    // A trigger whose EAID matches no loaded event action is
                                    // discarded without any trace output.
                                    EventAction eaToUpdate = eaList.Find(eaSearchList => eaSearchList.EAID == eaid);
                                    if (eaToUpdate != null) {
                                        eaToUpdate.EventTriggerAdd(trigger);
                                    }
                                }
                            } catch (Exception exc) {
                                Trace.WriteLine(exc);
                            }
                        }
                    } catch (Exception exc) {
                        throw new Exception("Error getting EventTrigger data", exc);
                    }

                    //Point of Sale Event Triggers
                    try {
                        string sql = "spEventTriggerPOSGetAll";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataTable sqlResults = new DataTable();
                        SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                        sqlSelect.Fill(sqlResults);

                        foreach (DataRow row in sqlResults.Rows) {
                            try {
                                // This ID is passed as-is, neither trimmed nor uppercased, to
                                // GetEventTrigger, so any case handling in the match is left to
                                // that method.
                                string etGuid = row["EventTriggerID"].ToString();
                                EventTriggerPOS ePOS = new EventTriggerPOS();
                                ePOS.KeyName = row["KeyName"].ToString();
                                ePOS.KeyValue = row["KeyValue"].ToString();
                                POSEventType eType = new POSEventType();
                                eType.POSEventTypeID = (int)row["POSEventTypeID"];
                                eType.EventTypeDescription = row["POSEventTypeDescription"].ToString();
                                ePOS.PointOfSaleEventType = eType;
                                EventTrigger eToUpdate = null;
                                try {
                                    // Find returns the first event action that owns a trigger with
                                    // this ID. When none does, Find returns null, the chained
                                    // GetEventTrigger call throws NullReferenceException, and the
                                    // empty catch leaves eToUpdate null, so the row is skipped.
                                    eToUpdate = eaList.Find(findMe => findMe.GetEventTrigger(etGuid) != null).GetEventTrigger(etGuid);
                                } catch (Exception) {
                                }

                                if (eToUpdate != null) {
                                    // A trigger holds a single POS detail, so a later row for the
                                    // same trigger replaces an earlier one.
                                    eToUpdate.PointOfSaleTrigger = ePOS;
                                }

                            } catch (Exception) {
                                //ignore this --normal
                            }
                        }
                    } catch (Exception exc) {
                        throw new Exception("Error getting Point of Sale Event Triggers", exc);
                    }

                    //ActionSequences
                    try {
                        string sql = "spActionSequenceGetAll";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataTable sqlResults = new DataTable();
                        SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                        sqlSelect.Fill(sqlResults);

                        foreach (DataRow row in sqlResults.Rows) {
                            // As in the trigger pass, a failing row is traced and skipped while
                            // the other sequences still load.
                            try {
                                ActionSequence seq = new ActionSequence();
                                seq.ASID = row["ASID"].ToString().ToUpper();
                                string eaid = row["EAID"].ToString().ToUpper();
                                seq.SequenceOrder = (short)row["SequenceOrder"];
                                seq.IsEnabled = (bool)row["Enabled"];
                                seq.IsToast = (bool)row["Toast"];
                                seq.SendToCentral = (bool)row["SendToCentral"];
                                seq.LogToDatabaseAsEvent = (bool)row["LogAsEvent"];
                                int groupID = -1;
                                // This uses the same TryParse pattern as CameraID: a NULL
                                // CameraGroupID leaves the sequence's group unset by this pass.
                                if (int.TryParse(row["CameraGroupID"].ToString(), out groupID)) {
                                    seq.CameraGroupID = groupID;
                                }
                                // Guards against a missing AudioAlertFile column. Because the
                                // catch is empty, a failure leaves the property at its initial
                                // value rather than setting an empty string.
                                try {
                                    seq.AudioAlertFile = row["AudioAlertFile"].ToString();
                                } catch {
                                }
                                if (seq.GuidIsOK()) {
                                    EventAction eaToUpdate = eaList.Find(eaSearchList => eaSearchList.EAID == eaid);
                                    if (eaToUpdate != null) {
                                        eaToUpdate.ActionSequenceAdd(seq);
                                    }
                                }
                            } catch (Exception exc) {
                                Trace.WriteLine(exc);
                            }
                        }
                    } catch (Exception exc) {
                        throw new Exception("Error getting ActionSequence data", exc);
                    }
                    //IP Decoders
                    try {
                        string sql = "spActionSequenceIPDecoderGetAll";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataTable sqlResults = new DataTable();
                        SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                        sqlSelect.Fill(sqlResults);

                        foreach (DataRow row in sqlResults.Rows) {
                            // Unlike the trigger and sequence passes, a failing row here is
                            // swallowed with no trace output.
                            try {
                                ActionSequenceIPDecoder actionDecoder = new ActionSequenceIPDecoder();
                                // The ASID read here is trimmed as well as uppercased before the
                                // lookup, while the sequences' own ASIDs were only uppercased in
                                // the previous pass.
                                string asid = row["ASID"].ToString().Trim().ToUpper();
                                actionDecoder.DecoderGuid = row["DecoderGuid"].ToString().ToUpper();
                                actionDecoder.EnableStrobe = (bool)row["EnableStrobe"];
                                actionDecoder.EnablePictureInPicture = (bool)row["PictureInPicture"];
                                actionDecoder.ChangeChannel = (int)row["ChangeChannel"];
                                actionDecoder.TimeoutSeconds = (int)row["TimeoutSeconds"];

                                ActionSequence actionToUpdate = null;
                                try {
                                    // This is the same null-chaining lookup as the POS pass. An
                                    // ASID owned by no loaded sequence throws inside the inner
                                    // try, and the decoder row is ignored.
                                    actionToUpdate = eaList.Find(findMe => findMe.GetActionSequence(asid) != null).GetActionSequence(asid);
                                } catch (Exception) {
                                }

                                if (actionToUpdate != null) {
                                    // A sequence holds at most one decoder, so a later row for the
                                    // same ASID overwrites an earlier one.
                                    actionToUpdate.ActionIPDecoder = actionDecoder;
                                }
                            } catch (Exception) {
                            }
                        }
                    } catch (Exception exc) {
                        throw new Exception("Error getting Action Sequence IP Decoders", exc);
                    }
                    //Schedules done in EventMotionBlock
                    try {
                        string sql = "spMotionBlockEventScheduleEventActionGet";
                        SqlCommand cmd = new SqlCommand(sql, conn);
                        cmd.CommandType = CommandType.StoredProcedure;
                        DataTable sqlResults = new DataTable();
                        SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                        sqlSelect.Fill(sqlResults);

                        // This pass has no per-row catch. A row that throws, whether from a column
                        // read or from buildSchedule, aborts the schedule pass and GetList.
                        foreach (DataRow row in sqlResults.Rows) {
                            string eaid = row["EAID"].ToString().ToUpper();
                            string schedule = row["Schedule"].ToString();
                            string scheduleType = row["ScheduleEntryType"].ToString();
                            string specialDate = row["SpecialDate"].ToString();

                            // NULL columns reach buildSchedule as empty strings, since
                            // DBNull.ToString() returns an empty string. A null result from
                            // buildSchedule skips the row.
                            EventActionSchedule sched = EventActionScheduleDBHelper.buildSchedule(schedule, scheduleType, specialDate);
                            if (sched != null) {
                                // Schedules whose EAID matches no loaded event action are
                                // discarded.
                                EventAction eaToUpdate = eaList.Find(findMe => findMe.EAID == eaid);
                                if (eaToUpdate != null) {
                                    eaToUpdate.ScheduleSave(sched);
                                }
                            }
                        }
                    } catch (Exception exc) {
                        throw new Exception("Error getting EventAction Schedules", exc);
                    }
                }
            } catch (Exception exc) {
                throw new Exception("Error getting EventAction data", exc);
            }
            return eaList;
        }

        /// <summary>
        /// Writes an event action and its children on one connection without a transaction, so when
        /// a later step throws, the rows written by earlier steps stay stored. This method has no
        /// catch of its own, so errors arrive already wrapped by the helper that failed.
        /// </summary>
        public override EventAction Save(EventAction saveMe) {
            using (SqlConnection conn = SqlConnectionEx.Create(true)) {
                // isAdd records which branch ran. After an add, saveMe carries the new EAID, so
                // GuidIsOK alone can no longer tell the two cases apart.
                bool isAdd = false;

                if (saveMe.GuidIsOK()) {
                    UpdateEventAction(conn, saveMe);
                } else {
                    isAdd = true;
                    // The new EAID is the GUID returned by spEventActionAdd, stored in the
                    // lowercase form that Guid.ToString produces.
                    saveMe.EAID = AddEventAction(conn, saveMe).ToString();
                }

                Guid eaid = new Guid(saveMe.EAID);

                if (isAdd) {
                    // A new event action has no stored children, so every trigger and sequence is
                    // inserted directly and no stored rows need deleting.
                    AddEventTriggerList(conn, eaid, saveMe.EventTriggerList);
                    AddActionSequenceList(conn, eaid, saveMe.ActionSequenceList);
                } else {
                    // For an existing event action the child lists are reconciled. Stored rows
                    // missing from the lists are deleted, listed items whose IDs pass GuidIsOK are
                    // updated, and the rest are inserted.
                    UpdateEventTriggerList(conn, eaid, saveMe.EventTriggerList);
                    UpdateActionSequenceList(conn, eaid, saveMe.ActionSequenceList);
                }

                // This check runs after both paths. When GuidIsOK rejects the EAID, the method
                // throws instead of saving schedules.
                if (saveMe.GuidIsOK()) {
                    //save schedules
                    if (!EventActionScheduleDBHelper.SaveEventMotionBlockSchedules(conn, saveMe.Schedules, eaid)) {
                        // SaveEventMotionBlockSchedules signals failure with a false result rather
                        // than an exception. The triggers and sequences written before this point
                        // remain stored.
                        throw new Exception("Error saving schedules for EventAction");
                    }

                } else {
                    throw new Exception("Problem saving EventAction - add EventAction failed");
                }
            }
            // Returns the instance that was passed in, now carrying any IDs assigned to the event
            // action, its triggers and its sequences on the insert paths.
            return saveMe;
        }



        /// <summary>
        /// Writes only the scalar columns of an existing event action, since Save handles the
        /// children separately. Booleans are sent to bit parameters as 1 or 0. An EAID that is not
        /// a GUID throws FormatException, which is wrapped as 'Error updating EventAction'.
        /// </summary>
        private void UpdateEventAction(SqlConnection conn, EventAction ea) {
            string sql = "spEventActionUpdate";
            try {
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = new Guid(ea.EAID);
                cmd.Parameters.Add("@isenabled", SqlDbType.Bit).Value = ea.IsEnabled ? 1 : 0;
                cmd.Parameters.Add("@EAname", SqlDbType.NVarChar, 500).Value = ea.EAName;
                cmd.Parameters.Add("@eventSeqTimeout", SqlDbType.Int).Value = ea.EventSequenceTimeout;
                cmd.Parameters.Add("@reqSameObject", SqlDbType.Bit).Value = ea.RequiresSameAnalyticsObject ? 1 : 0;

                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error updating EventAction", exc);
            }
        }
        /// <summary>
        /// Inserts a new event action and returns the ID that the procedure selects back, with the
        /// last row winning if several come back. No rows or a blank ID throws, and a value that is
        /// not a GUID throws FormatException; both are wrapped as 'Error Adding EventAction'.
        /// </summary>
        private Guid AddEventAction(SqlConnection conn, EventAction ea) {
            try {
                String EAID = "";

                string sql = "spEventActionAdd";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@isenabled", SqlDbType.Bit).Value = ea.IsEnabled ? 1 : 0;
                cmd.Parameters.Add("@EAname", SqlDbType.NVarChar, 500).Value = ea.EAName;
                cmd.Parameters.Add("@eventSeqTimeout", SqlDbType.Int).Value = ea.EventSequenceTimeout;
                cmd.Parameters.Add("@reqSameObject", SqlDbType.Bit).Value = ea.RequiresSameAnalyticsObject ? 1 : 0;
                DataTable sqlResults = new DataTable();
                SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                sqlSelect.Fill(sqlResults);

                foreach (DataRow row in sqlResults.Rows) {
                    EAID = row["EAID"].ToString();
                }
                if (EAID.Trim() == "") {
                    throw new Exception("Error saving new EventAction");
                }

                return new Guid(EAID);

            } catch (Exception exc) {
                throw new Exception("Error Adding EventAction", exc);
            }
        }
        /// <summary>
        /// Inserts each trigger of a new event action and writes the returned ID back onto the
        /// trigger object. An empty returned ID leaves the trigger's old ID in place. The first
        /// failure stops the loop, so triggers before it are stored and those after it are not.
        /// </summary>
        private void AddEventTriggerList(SqlConnection conn, Guid eaid, List<EventTrigger> eventTriggers) {
            try {
                foreach (EventTrigger trigger in eventTriggers) {
                    string eTguid = AddEventTrigger(conn, eaid, trigger);
                    if (eTguid.Trim() != "") {
                        trigger.EventTriggerID = eTguid;
                    }
                }
            } catch (Exception exc) {
                throw new Exception("Error saving Event Triggers", exc);
            }
        }
        /// <summary>
        /// Inserts one trigger and returns the EventTriggerID from the last row selected, or an
        /// empty string when the procedure returns no rows. POS details are saved against the new
        /// ID only when an ID came back and the trigger has them.
        /// </summary>
        private string AddEventTrigger(SqlConnection conn, Guid eaid, EventTrigger triggerToSave) {
            try {
                String EventTriggerID = "";
                string sql = "spEventTriggerAdd";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = eaid;
                cmd.Parameters.Add("@seqOrder", SqlDbType.SmallInt).Value = triggerToSave.SequenceOrder;
                cmd.Parameters.Add("@allCameras", SqlDbType.Bit).Value = triggerToSave.AllCameras ? 1 : 0;

                // CameraID and TriggerID are sent only when positive; zero or a negative value
                // omits the parameter from the call. The motion GUID is sent only when
                // HasAEventMotionBlock reports true.
                if (triggerToSave.CameraID > 0) {
                    cmd.Parameters.Add("@camid", SqlDbType.Int).Value = triggerToSave.CameraID;
                }
                if (triggerToSave.TriggerID > 0) {
                    cmd.Parameters.Add("@triggerid", SqlDbType.Int).Value = triggerToSave.TriggerID;
                }
                if (triggerToSave.HasAEventMotionBlock()) {
                    // new Guid throws FormatException if EventTriggerMotionGUID is not a GUID, and
                    // this surfaces as 'Error saveing event trigger'.
                    cmd.Parameters.Add("@eventTriggerGuid", SqlDbType.UniqueIdentifier).Value = new Guid(triggerToSave.EventTriggerMotionGUID);
                }

                cmd.Parameters.Add("@debounce", SqlDbType.SmallInt).Value = triggerToSave.DebounceSeconds;
                cmd.Parameters.Add("@typeenum", SqlDbType.VarChar, 150).Value = triggerToSave.TypeEnumString;
                cmd.Parameters.Add("@isEnabled", SqlDbType.Bit).Value = triggerToSave.IsEnabled ? 1 : 0;
                DataTable sqlResults = new DataTable();
                SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                sqlSelect.Fill(sqlResults);

                // successAdd only records that at least one row came back. The blank check below
                // also covers a row whose ID column is NULL or empty.
                bool successAdd = false;
                foreach (DataRow row in sqlResults.Rows) {
                    EventTriggerID = row["EventTriggerID"].ToString();
                    successAdd = true;
                }

                if (successAdd && EventTriggerID.Trim() != "" && triggerToSave.HasPointOfSaleTrigger()) {
                    saveEventTriggerPOS(conn, new Guid(EventTriggerID), triggerToSave.PointOfSaleTrigger);
                }
                return EventTriggerID;
            } catch (Exception exc) {
                throw new Exception("Error saveing event trigger", exc);
            }
        }
        /// <summary>
        /// Saves the POS detail for a trigger through spEventTriggerPOSSave. A null detail, or one
        /// without an event type, is skipped silently, so any stored POS row stays as it was.
        /// </summary>
        private void saveEventTriggerPOS(SqlConnection conn, Guid eventTriggerID, EventTriggerPOS etPOS) {
            if (etPOS == null) {
                return;
            }
            if (etPOS.PointOfSaleEventType == null) {
                return;
            }
            try {
                string sql = "spEventTriggerPOSSave";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eventTriggerID", SqlDbType.UniqueIdentifier).Value = eventTriggerID;
                cmd.Parameters.Add("@poseventtypeid", SqlDbType.Int).Value = etPOS.PointOfSaleEventType.POSEventTypeID;
                cmd.Parameters.Add("@keyname", SqlDbType.NVarChar, 300).Value = etPOS.KeyName;
                cmd.Parameters.Add("@keyval", SqlDbType.NVarChar, 300).Value = etPOS.KeyValue;

                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error saving Point of Sale Event Trigger", exc);
            }
        }
        /// <summary>
        /// Removes the POS row for a trigger. UpdateEventTrigger calls it when the trigger no
        /// longer reports a POS detail.
        /// </summary>
        private void deleteEventTriggerPOS(SqlConnection conn, Guid eventTriggerID) {
            try {
                string sql = "spEventTriggerPOSDelete";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eventTriggerID", SqlDbType.UniqueIdentifier).Value = eventTriggerID;
                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error deleting Point of Sale Event Trigger", exc);
            }
        }
        /// <summary>
        /// Updates one stored trigger and keeps its POS row in step. The POS row is deleted before
        /// the update when HasPointOfSaleTrigger reports false, and saved after it when true. The
        /// Guid parse sits outside the try, so a malformed EventTriggerID surfaces as an unwrapped
        /// FormatException.
        /// </summary>
        private void UpdateEventTrigger(SqlConnection conn, EventTrigger triggerToSave, Guid eaid) {
            Guid eventTriggerID = new Guid(triggerToSave.EventTriggerID);

            if (!triggerToSave.HasPointOfSaleTrigger()) {
                deleteEventTriggerPOS(conn, eventTriggerID);
            }

            try {
                string sql = "spEventTriggerUpdate";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;

                cmd.Parameters.Add("@eventTriggerID", SqlDbType.UniqueIdentifier).Value = eventTriggerID;
                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = eaid;
                cmd.Parameters.Add("@seqOrder", SqlDbType.SmallInt).Value = triggerToSave.SequenceOrder;
                cmd.Parameters.Add("@allCameras", SqlDbType.Bit).Value = triggerToSave.AllCameras ? 1 : 0;

                if (triggerToSave.CameraID > 0) {
                    cmd.Parameters.Add("@camid", SqlDbType.Int).Value = triggerToSave.CameraID;
                }
                if (triggerToSave.TriggerID > 0) {
                    cmd.Parameters.Add("@triggerid", SqlDbType.Int).Value = triggerToSave.TriggerID;
                }
                if (triggerToSave.HasAEventMotionBlock()) {
                    cmd.Parameters.Add("@eventTriggerGuid", SqlDbType.UniqueIdentifier).Value = new Guid(triggerToSave.EventTriggerMotionGUID);
                }

                cmd.Parameters.Add("@debounce", SqlDbType.SmallInt).Value = triggerToSave.DebounceSeconds;
                cmd.Parameters.Add("@typeenum", SqlDbType.VarChar, 150).Value = triggerToSave.TypeEnumString;
                cmd.Parameters.Add("@isEnabled", SqlDbType.Bit).Value = triggerToSave.IsEnabled ? 1 : 0;
                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error updating Event Trigger", exc);
            }
            if (triggerToSave.HasPointOfSaleTrigger()) {
                saveEventTriggerPOS(conn, eventTriggerID, triggerToSave.PointOfSaleTrigger);
            }
        }
        /// <summary>
        /// Example: the stored IDs are {A, B}, and the list holds trigger A plus a new trigger N
        /// whose ID fails GuidIsOK. B is absent from the list and is deleted, A is updated in
        /// place, and N is inserted and given the returned ID. Deletions run first, so a failure
        /// partway through can leave the deletes done and the updates not.
        /// </summary>
        private void UpdateEventTriggerList(SqlConnection conn, Guid eaid, List<EventTrigger> eventTriggers) {
            //gets existing triggerIDs for event trigger
            List<string> existingTriggers = getEventTriggerIDs(conn, eaid);

            //deletes missing ones
            foreach (string eventtriggerID in existingTriggers) {
                // Both sides are trimmed and uppercased before comparing. A listed trigger with a
                // null EventTriggerID throws NullReferenceException here, and it propagates
                // unwrapped because this method has no catch.
                if (!eventTriggers.Exists(checkMe => checkMe.EventTriggerID.Trim().ToUpper() == eventtriggerID)) {
                    deleteEventTrigger(conn, new Guid(eventtriggerID));
                }
            }
            //fix and add..
            foreach (EventTrigger trigger in eventTriggers) {
                // GuidIsOK alone chooses between update and insert. A trigger whose ID passes
                // GuidIsOK but has no stored row is therefore sent to spEventTriggerUpdate and is
                // not inserted.
                if (trigger.GuidIsOK()) {
                    UpdateEventTrigger(conn, trigger, eaid);
                } else {
                    string eTguid = AddEventTrigger(conn, eaid, trigger);
                    if (eTguid != "") {
                        trigger.EventTriggerID = eTguid;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored trigger IDs for one event action, trimmed and uppercased to match the
        /// comparison in UpdateEventTriggerList.
        /// </summary>
        private List<string> getEventTriggerIDs(SqlConnection conn, Guid eaid) {
            List<string> eventTriggerIDs = new List<string>();

            try {
                string sql = "spEventTriggerGetForEA";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = eaid;
                DataTable sqlResults = new DataTable();
                SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                sqlSelect.Fill(sqlResults);

                foreach (DataRow row in sqlResults.Rows) {
                    eventTriggerIDs.Add(row["EventTriggerID"].ToString().Trim().ToUpper());
                }
            } catch (Exception exc) {
                throw new Exception("Error getting list of EventTriggerIDs for an EventAction", exc);
            }

            return eventTriggerIDs;
        }
        /// <summary>
        /// Gets list of ASIDs for an EventAction
        /// </summary>
        private List<string> getASIDList(SqlConnection conn, Guid eaid) {
            // IDs are trimmed and uppercased so that UpdateActionSequenceList can compare them
            // with the normalised ASIDs of the in-memory list.
            List<string> asidList = new List<string>();

            try {
                string sql = "spActionSequenceGetForEA";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = eaid;
                DataTable sqlResults = new DataTable();
                SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                sqlSelect.Fill(sqlResults);

                foreach (DataRow row in sqlResults.Rows) {
                    asidList.Add(row["ASID"].ToString().Trim().ToUpper());
                }
            } catch (Exception exc) {
                throw new Exception("Error getting list of ASIDs for an EventAction", exc);
            }

            return asidList;
        }

        /// <summary>
        /// Removes one stored trigger by ID. It is called only for stored triggers that are missing
        /// from the list being saved.
        /// </summary>
        private void deleteEventTrigger(SqlConnection conn, Guid eventTriggerID) {
            try {
                string sql = "spEventTriggerDelete";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eventTriggerID", SqlDbType.UniqueIdentifier).Value = eventTriggerID;
                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error deleting Event Trigger", exc);
            }
        }
        /// <summary>
        /// Removes one stored action sequence. UpdateActionSequenceList calls it for stored
        /// sequences that are missing from the list.
        /// </summary>
        private void deleteActionSequence(SqlConnection conn, Guid asid) {
            try {
                string sql = "spActionSequenceDelete";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@asid", SqlDbType.UniqueIdentifier).Value = asid;
                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error deleting Action", exc);
            }
        }
        /// <summary>
        /// Writes the columns of an existing sequence. CameraGroupID is sent only when
        /// HasCameraGroup reports true, and AudioAlertFile only when it is non-empty, so clearing
        /// either one on the object omits the parameter rather than sending NULL.
        /// </summary>
        private void UpdateActionSequence(SqlConnection conn, ActionSequence aSequence, Guid eaid) {
            try {
                //Update ActionSequence
                string sql = "spActionSequenceUpdate";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@asid", SqlDbType.UniqueIdentifier).Value = new Guid(aSequence.ASID);
                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = eaid;
                cmd.Parameters.Add("@isenabled", SqlDbType.Bit).Value = aSequence.IsEnabled ? 1 : 0;
                cmd.Parameters.Add("@hasToast", SqlDbType.Bit).Value = aSequence.IsToast ? 1 : 0;
                cmd.Parameters.Add("@sendToCentral", SqlDbType.Bit).Value = aSequence.SendToCentral ? 1 : 0;
                cmd.Parameters.Add("@seqOrder", SqlDbType.SmallInt).Value = aSequence.SequenceOrder;
                cmd.Parameters.Add("@logAsEvent", SqlDbType.Bit).Value = aSequence.LogToDatabaseAsEvent ? 1 : 0;
                if (aSequence.HasCameraGroup()) {
                    cmd.Parameters.Add("@cameraGroupID", SqlDbType.Int).Value = aSequence.CameraGroupID;
                }
                if (! string.IsNullOrEmpty(aSequence.AudioAlertFile)) {
                    cmd.Parameters.Add("@audioAlertFile", SqlDbType.NVarChar, 800).Value = aSequence.AudioAlertFile;
                }
                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error updating ActionSequence", exc);
            }

        }
        /// <summary>
        /// Inserts a new sequence and returns the ASID from the last row the procedure selects.
        /// When no rows come back, ASID stays empty and new Guid throws FormatException, reported
        /// as 'Error adding ActionSequence'.
        /// </summary>
        private Guid AddActionSequence(SqlConnection conn, Guid eaid, ActionSequence aSequence) {
            try {
                string ASID = "";

                //Add ActionSequence
                string sql = "spActionSequenceAdd";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@eaid", SqlDbType.UniqueIdentifier).Value = eaid;
                cmd.Parameters.Add("@seqOrder", SqlDbType.SmallInt).Value = aSequence.SequenceOrder;
                cmd.Parameters.Add("@isenabled", SqlDbType.Bit).Value = aSequence.IsEnabled ? 1 : 0;
                cmd.Parameters.Add("@hasToast", SqlDbType.Bit).Value = aSequence.IsToast ? 1 : 0;
                cmd.Parameters.Add("@sendToCentral", SqlDbType.Bit).Value = aSequence.SendToCentral ? 1 : 0;
                cmd.Parameters.Add("@logAsEvent", SqlDbType.Bit).Value = aSequence.LogToDatabaseAsEvent ? 1 : 0;
                if (aSequence.HasCameraGroup()) {
                    cmd.Parameters.Add("@cameraGroupID", SqlDbType.Int).Value = aSequence.CameraGroupID;
                }
                if (! string.IsNullOrEmpty(aSequence.AudioAlertFile)) {
                    cmd.Parameters.Add("@audioAlertFile", SqlDbType.NVarChar, 800).Value = aSequence.AudioAlertFile;
                }
                DataTable sqlResults = new DataTable();
                SqlDataAdapter sqlSelect = new SqlDataAdapter(cmd);
                sqlSelect.Fill(sqlResults);

                foreach (DataRow row in sqlResults.Rows) {
                    ASID = row["ASID"].ToString();
                }

                return new Guid(ASID);

            } catch (Exception exc) {
                throw new Exception("Error adding ActionSequence", exc);
            }
        }
        /// <summary>
        /// Inserts each sequence of a new event action and writes the uppercased ASID back to it. A
        /// sequence's IP decoder is saved only after that step, because the decoder row is keyed by
        /// the new ASID.
        /// </summary>
        private void AddActionSequenceList(SqlConnection conn, Guid eaid, List<ActionSequence> seqList) {
            try {
                foreach (ActionSequence seq in seqList) {
                    Guid asid = AddActionSequence(conn, eaid, seq);
                    String asidString = asid.ToString().ToUpper();
                    if (asidString != "") {
                        seq.ASID = asidString;

                        if (seq.ActionIPDecoder != null) {
                            saveActionSequenceIPDecoder(conn, new Guid(seq.ASID), seq.ActionIPDecoder);
                        }
                    }
                }
            } catch (Exception exc) {
                throw new Exception("Error saving Action Sequence List", exc);
            }
        }
        /// <summary>
        /// Works like the trigger reconcile and also keeps IP decoders in step. Example: the stored
        /// ASIDs are {S1, S2}, and the list holds S1 with its decoder removed and a new S3 with a
        /// decoder. S2 is deleted, S1 is updated and its stored decoder row deleted, and S3 is
        /// inserted with its decoder saved under the new ASID.
        /// </summary>
        private void UpdateActionSequenceList(SqlConnection conn, Guid eaid, List<ActionSequence> seqList) {
            //gets existing ASIDs for an Event Actions
            List<string> existingASIDs = getASIDList(conn, eaid);

            //delete missing ones
            foreach (string asid in existingASIDs) {
                // A listed sequence with a null ASID throws NullReferenceException here, outside
                // any catch in this method.
                if (!seqList.Exists(checkMe => checkMe.ASID.Trim().ToUpper() == asid)) {
                    deleteActionSequence(conn, new Guid(asid));
                }
            }
            //fix and add
            foreach (ActionSequence seq in seqList) {
                if (seq.GuidIsOK()) {
                    UpdateActionSequence(conn, seq, eaid);
                    if (seq.ActionIPDecoder == null) {
                        deleteActionSequenceIPDecoder(conn, new Guid(seq.ASID));
                    }
                } else {
                    Guid asid = AddActionSequence(conn, eaid, seq);
                    String asidString = asid.ToString().Trim().ToUpper();
                    if (asidString != "") {
                        seq.ASID = asidString;
                    }
                }
                // This runs after the insert branch has set seq.ASID, so a new sequence's decoder
                // is saved under its freshly assigned ID. An existing sequence's decoder is
                // re-saved on every Save.
                if (seq.ActionIPDecoder != null) {
                    saveActionSequenceIPDecoder(conn, new Guid(seq.ASID), seq.ActionIPDecoder);
                }
            }
        }
        /// <summary>
        /// Adds or updates IP Decoder extension action
        /// </summary>
        private void saveActionSequenceIPDecoder(SqlConnection conn, Guid asid, ActionSequenceIPDecoder seqIP) {
            // DecoderGuid must parse as a GUID. Otherwise FormatException is wrapped as 'Error
            // saving Action Sequence IP Decoder', and the rest of Save is abandoned.
            try {
                string sql = "spActionSequenceIPDecoderSave";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@asid", SqlDbType.UniqueIdentifier).Value = asid;
                cmd.Parameters.Add("@decoderguid", SqlDbType.UniqueIdentifier).Value = new Guid(seqIP.DecoderGuid);
                cmd.Parameters.Add("@enableStrobe", SqlDbType.Bit).Value = seqIP.EnableStrobe ? 1 : 0;
                cmd.Parameters.Add("@picInPic", SqlDbType.Bit).Value = seqIP.EnablePictureInPicture ? 1 : 0;
                cmd.Parameters.Add("@channel", SqlDbType.Int).Value = seqIP.ChangeChannel;
                cmd.Parameters.Add("@timeoutSec", SqlDbType.Int).Value = seqIP.TimeoutSeconds;

                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error saving Action Sequence IP Decoder", exc);
            }
        }
        /// <summary>
        /// Removes the decoder row for a sequence. It is called when an existing sequence no longer
        /// carries a decoder.
        /// </summary>
        private void deleteActionSequenceIPDecoder(SqlConnection conn, Guid asid) {
            try {
                string sql = "spActionSequenceIPDecoderDelete";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@asid", SqlDbType.UniqueIdentifier).Value = asid;
                cmd.ExecuteNonQuery();
            } catch (Exception exc) {
                throw new Exception("Error deleting Action Sequence IP Decoder", exc);
            }
        }
    }
}
