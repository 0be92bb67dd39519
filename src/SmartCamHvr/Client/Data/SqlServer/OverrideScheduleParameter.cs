using System;
using System.Data;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    // ***************************************
    //   Parameter
    // ***************************************

    internal static class OverrideScheduleParameter
    {
        //require @CameraID ( ParameterName : @CameraID, ParameterType : int, Size : 4 )
        public static SqlParameter CameraID()
        {
            // Uses the shared name "@CameraID", which the SQL text in OverrideScheduleTableAdapter
            // expects.
            return CameraID(DefaultName.CameraID);
        }

        public static SqlParameter CameraID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        //require @ScheduleDate ( ParameterName : @ScheduleDate, ParameterType : DateTime, Size : 8 )
        public static SqlParameter ScheduleDate()
        {
            return ScheduleDate(DefaultName.ScheduleDate);
        }

        /// <summary>
        /// Pass a custom name only if the SQL text uses that same name. Otherwise the command fails
        /// for a missing parameter.
        /// </summary>
        public static SqlParameter ScheduleDate(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.DateTime);
        }

        //require @Schedule ( ParameterName : @Schedule, ParameterType : varchar, Size : 96 )
        public static SqlParameter Schedule()
        {
            return Schedule(DefaultName.Schedule);
        }

        /// <summary>
        /// The size of 96 caps the schedule string. Longer values do not fit the declared size.
        /// </summary>
        public static SqlParameter Schedule(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 96);
        }

        /// <summary>
        /// The adapters look parameters up by these names after AddRange, so each one must match
        /// both the factory output and the SQL text.
        /// </summary>
        internal static class DefaultName
        {
            public const string CameraID = "@CameraID";
            public const string ScheduleDate = "@ScheduleDate";
            public const string Schedule = "@Schedule";
        }
    }
}
