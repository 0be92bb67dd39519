/*
 * Builds typed SqlParameter objects with no value for event columns: camera, record start and end,
 * event time, event type and description. Each column has two factories, one taking a parameter
 * name and one forwarding the matching DefaultName constant, so callers get the same type and size
 * either way and set Value themselves.
 */
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal static class EventParameter
    {
        #region Construction
        public static SqlParameter CameraID()
        {
            return CameraID(DefaultName.CameraID);
        }

        /// <summary>
        /// The camera id and the three time parameters are all VarChar with size 50, so they are
        /// bound as text rather than as numbers or dates.
        /// </summary>
        public static SqlParameter CameraID(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 50);
        }
        public static SqlParameter StartRecord()
        {
            return StartRecord(DefaultName.StartRecord);
        }

        public static SqlParameter StartRecord(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 50);
        }
        public static SqlParameter EndRecord()
        {
            return EndRecord(DefaultName.EndRecord);
        }

        public static SqlParameter EndRecord(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 50);
        }
        public static SqlParameter EventTime()
        {
            return EventTime(DefaultName.EventTime);
        }

        public static SqlParameter EventTime(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 50);
        }
        public static SqlParameter EventTypeID()
        {
            return EventTypeID(DefaultName.EventTypeID);
        }

        /// <summary>
        /// The only non-text parameter: SqlDbType.Int, with no size given.
        /// </summary>
        public static SqlParameter EventTypeID(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.Int);
        }
        public static SqlParameter EventDescription()
        {
            return EventDescription(DefaultName.EventDescription);
        }

        public static SqlParameter EventDescription(string parameterName)
        {
            // Descriptions get a VarChar size of 2000.
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 2000);
        }

        #endregion

        /// <summary>
        /// Default names include the leading @, so they match placeholders in command text
        /// directly.
        /// </summary>
        internal static class DefaultName
        {
            public const string CameraID = "@CameraID";
            public const string StartRecord = "@StartRecord";
            public const string EndRecord = "@EndRecord";
            public const string EventTime = "@EventTime";
            public const string EventTypeID = "@EventTypeID";
            public const string EventDescription = "@EventDescription";
        }
    }
}
