/*
 * Builds typed SqlParameter objects for the camera schedule commands: an int camera id, a varchar
 * schedule name of size 20 and a varchar schedule string of size 96. Each parameterless factory
 * forwards to its named overload with the matching DefaultName constant, and every call returns a
 * new parameter, so no two commands share one.
 */
using System.Data;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    // ***************************************
    //   Parameter
    // ***************************************

    internal static class DefaultScheduleParameter
    {
        //require @CameraID ( ParameterName : @CameraID, ParameterType : int, Size : 4 )
        public static SqlParameter CameraID()
        {
            return CameraID(DefaultName.CameraID);
        }

        /// <summary>
        /// A caller-chosen name lets the same int parameter bind to another placeholder; the value
        /// is left unset for the caller to assign.
        /// </summary>
        public static SqlParameter CameraID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        //require @ScheduleName ( ParameterName : @ScheduleName, ParameterType : varchar, Size : 20 )
        public static SqlParameter ScheduleName()
        {
            return ScheduleName(DefaultName.ScheduleName);
        }

        public static SqlParameter ScheduleName(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 20);
        }

        //require @Schedule ( ParameterName : @Schedule, ParameterType : varchar, Size : 96 )
        public static SqlParameter Schedule()
        {
            return Schedule(DefaultName.Schedule);
        }

        public static SqlParameter Schedule(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 96);
        }

        /// <summary>
        /// The adapters also use these names as keys into command.Parameters, so they must match
        /// the placeholders written in the SQL text.
        /// </summary>
        internal static class DefaultName
        {
            public const string CameraID = "@CameraID";
            public const string ScheduleName = "@ScheduleName";
            public const string Schedule = "@Schedule";
        }
    }
}
