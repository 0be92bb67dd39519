using System;
using System.Data;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Builds typed SqlParameter objects for the SMART drive history columns, so every query names
    /// and sizes these parameters the same way.
    /// </summary>
    internal static class SMARTDriveHistoryParameter
    {
        /// <summary>
        /// An enumeration of all the SMARTDriveHistoryParameter member's default name values.
        /// </summary>
        internal static class DefaultName
        {
            /// <summary>
            /// These names must match the placeholders in the SQL text that uses the parameters
            /// built here.
            /// </summary>
            public const string DriveLetter = "@DriveLetter";
            public const string EventDateTime = "@EventDateTime";
            public const string SerialNumber = "@SerialNumber";
            public const string Temperature = "@Temperature";
            public const string Reallocated = "@Reallocated";
            public const string PowerCycle = "@PowerCycle";
            public const string WriteError = "@WriteError";
            public const string EFD = "@EFD";
            public const string LFD = "@LFD";
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's DriveLetter
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter DriveLetter()
        {
            // Each no-argument overload calls its named overload with the default name, so type
            // and size live in one place.
            return DriveLetter(DefaultName.DriveLetter);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's DriveLetter
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter DriveLetter(string parameterName)
        {
            // The size is 1 character, so a drive letter is sent without a colon, and a longer
            // value is cut to its first character.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 1);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's EventDateTime
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter EventDateTime()
        {
            return EventDateTime(DefaultName.EventDateTime);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's EventDateTime
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter EventDateTime(string parameterName)
        {
            // DateTime is fixed at 8 bytes, and a value earlier than SQL Server's datetime minimum
            // of 1753 fails when the command runs.
            return new SqlParameter(parameterName, SqlDbType.DateTime, 8);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's SerialNumber
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter SerialNumber()
        {
            return SerialNumber(DefaultName.SerialNumber);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's SerialNumber
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter SerialNumber(string parameterName)
        {
            // Serial numbers longer than 50 characters are cut to 50 when sent.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 50);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's Temperature
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter Temperature()
        {
            return Temperature(DefaultName.Temperature);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's Temperature
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter Temperature(string parameterName)
        {
            // Temperature, reallocated count, power cycles and write errors are all plain 32-bit
            // integers with no size.
            return new SqlParameter(parameterName, SqlDbType.Int);
        }
        
        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's Reallocated
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter Reallocated()
        {
            return Reallocated(DefaultName.Reallocated);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's Reallocated
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter Reallocated(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's PowerCycle
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter PowerCycle()
        {
            return PowerCycle(DefaultName.PowerCycle);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's PowerCycle
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter PowerCycle(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's WriteError
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter WriteError()
        {
            return WriteError(DefaultName.WriteError);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's WriteError
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter WriteError(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's EFD
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter EFD()
        {
            return EFD(DefaultName.EFD);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's EFD
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter EFD(string parameterName)
        {
            // EFD and LFD are strings of up to 25 characters, not dates, so callers must format
            // them before assigning.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's LFD
        /// field using the default parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter LFD()
        {
            return LFD(DefaultName.LFD);
        }

        /// <summary>
        /// Creates an instance of SqlParameter
        /// for a SMARTDriveHistory's LFD
        /// field using the provided parameter
        /// name.
        /// </summary>
        /// <returns></returns>
        public static SqlParameter LFD(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 25);
        }
    }
}
