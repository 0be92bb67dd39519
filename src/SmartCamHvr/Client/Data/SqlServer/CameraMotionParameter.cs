/*
 * Builds the typed SqlParameter objects for the CameraMotion table's columns, fixing each one's
 * SqlDbType and, for the two binary columns, its size. Each column has a parameterless overload
 * that uses the standard name and a named overload that makes distinct copies, such as @CameraID0
 * and @CameraID1 for an IN list. Every call returns a new parameter with no value set, which
 * matters because an ADO.NET SqlParameter can belong to only one parameter collection at a time.
 * Callers set Value themselves and find parameters again through the DefaultName constants.
 */
using System.Data.SqlClient;
using System.Data;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal static class CameraMotionParameter
    {
        public static SqlParameter[] GetAll()
        {
            // Nine parameters in table column order, DateType included, none with a value.
            return new SqlParameter[] 
            { 
                CameraID(), DateType(), Width(), Height(), Motion(), UsePerCellSettings(), PerCellSettings(), GlobalSensitivity(), GlobalThreshold(), 
            };
        }

        /// <summary>
        /// The default names are written out here and again in DefaultName, and the two must stay
        /// equal, since adapters add a parameter through these methods and then index the
        /// collection by the DefaultName constant.
        /// </summary>
        public static SqlParameter CameraID() { return CameraID("@CameraID"); }
        public static SqlParameter CameraID(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter DateType() { return DateType("@DateType"); }
        public static SqlParameter DateType(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Bit);
        }

        public static SqlParameter Width() { return Width("@Width"); }
        public static SqlParameter Width(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter Height() { return Height("@Height"); }
        public static SqlParameter Height(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Int);
        }

        public static SqlParameter Motion() { return Motion("@Motion"); }
        public static SqlParameter Motion(string parameterName)
        {
            // Declared as VarBinary with a size of 16 bytes; PerCellSettings below uses 128.
            return new SqlParameter(parameterName, SqlDbType.VarBinary, 16);
        }

        public static SqlParameter UsePerCellSettings() { return UsePerCellSettings("@UsePerCellSettings"); }
        public static SqlParameter UsePerCellSettings(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.Bit);
        }

        public static SqlParameter PerCellSettings() { return PerCellSettings("@PerCellSettings"); }
        public static SqlParameter PerCellSettings(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarBinary, 128);
        }

        public static SqlParameter GlobalSensitivity() { return GlobalSensitivity("@GlobalSensitivity"); }
        public static SqlParameter GlobalSensitivity(string parameterName)
        {
            // SmallInt, matching the Int16 values the table adapter reads back for the two global
            // settings.
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        public static SqlParameter GlobalThreshold() { return GlobalThreshold("@GlobalThreshold"); }
        public static SqlParameter GlobalThreshold(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.SmallInt);
        }

        internal static class DefaultName
        {
            public const string CameraID = "@CameraID";
            public const string DateType = "@DateType";
            public const string Width = "@Width";
            public const string Height = "@Height";
            public const string Motion = "@Motion";
            public const string UsePerCellSettings = "@UsePerCellSettings";
            public const string PerCellSettings = "@PerCellSettings";
            public const string GlobalSensitivity = "@GlobalSensitivity";
            public const string GlobalThreshold = "@GlobalThreshold";
        }

    }
}
