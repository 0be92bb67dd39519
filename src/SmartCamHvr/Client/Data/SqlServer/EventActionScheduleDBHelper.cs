/*
 * Turns stored schedule fields into EventActionSchedule objects and writes a list of them back
 * through two stored procedures on a connection the caller supplies. buildSchedule checks that the
 * entry-type text is a number naming an EventActionScheduleType member and, for special-date
 * entries, that the date text parses; it returns null whenever a check fails.
 * SaveEventMotionBlockSchedules first calls spEventActionScheduleDeleteAll for the GUID, then
 * calls spEventActionScheduleSave once per list entry under the same GUID. Neither method opens or
 * closes the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using BelriMex.Utility;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal static class EventActionScheduleDBHelper
    {
        /// <summary>
        /// Example: type text "x", or a number with no enum member, yields null, while a defined
        /// non-special-date type yields a schedule whatever SpecialDate holds.
        /// </summary>
        public static EventActionSchedule buildSchedule(string scheduleString, string ScheduleEntryType, string SpecialDate)
        {
            int scheduleTypeNum = 0;
            if (int.TryParse(ScheduleEntryType, out scheduleTypeNum))
            {
                // Enum.IsDefined keeps NumToEnum from receiving a number that has no named member.
                if (Enum.IsDefined(typeof(EventActionScheduleType), scheduleTypeNum))
                {
                    EventActionScheduleType entryType = EnumUtils.NumToEnum<EventActionScheduleType>(scheduleTypeNum);
                    EventActionSchedule schedule = new EventActionSchedule();
                    schedule.ScheduleType = entryType;
                    schedule.Schedule = scheduleString;
                    bool entryOK = true;
                    DateTime sDate = DateTime.MinValue;
                    // Only special-date entries read the date text; other types leave SpecialDate
                    // unset.
                    if (entryType == EventActionScheduleType.SpecialDate)
                    {
                        try
                        {
                            // A special-date entry whose text does not parse returns null rather
                            // than a schedule carrying DateTime.MinValue.
                            if (DateTime.TryParse(SpecialDate, out sDate))
                            {
                                schedule.SpecialDate = sDate;
                            }
                            else
                            {
                                entryOK = false;
                            }
                        }
                        catch (Exception)
                        {
                            entryOK = false;
                        }
                    }
                    if (entryOK)
                    {
                        return schedule;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false at the first failing call. No transaction wraps the calls, so a failure
        /// after the delete leaves the deletion and any saves from this run in place.
        /// </summary>
        public static bool SaveEventMotionBlockSchedules(SqlConnection conn, List<EventActionSchedule> scheduleList, Guid ScheduleGUID)
        {
            string sql = "";
            try
            {
                sql = "spEventActionScheduleDeleteAll";
                SqlCommand cmd = new SqlCommand(sql, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@ScheduleGUID", SqlDbType.UniqueIdentifier).Value = ScheduleGUID;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Trace.Write("Error executing " + sql + ":" + ex.Message);
                return false;
            }
            sql = "spEventActionScheduleSave";
            foreach (EventActionSchedule s in scheduleList)
            {
                try
                {
                    // The enum is cast to short to fit the SmallInt parameter.
                    short entryType = (short)s.ScheduleType;
                    
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@ScheduleGUID", SqlDbType.UniqueIdentifier).Value = ScheduleGUID;
                    cmd.Parameters.Add("@entryType", SqlDbType.SmallInt).Value = entryType;
                    cmd.Parameters.Add("@schedule", SqlDbType.NVarChar, 96).Value = s.Schedule;
                    // Other entry types send no @specialDate parameter at all.
                    if (s.ScheduleType == EventActionScheduleType.SpecialDate)
                    {
                        cmd.Parameters.Add("@specialDate", SqlDbType.DateTime).Value = s.SpecialDate;
                    }
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Trace.Write("Error executing " + sql + ":" + ex.Message);
                    return false;
                }
            }
            // An empty list runs only the delete and still returns true.
            return true;
        }
    }
}
