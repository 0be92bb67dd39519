/*
 * Builds SqlParameter objects for configuration rows: a key pair, a value and a visibility flag.
 * Each parameterless method passes the matching default name from DefaultName to its named
 * overload, so callers can use the standard names or supply their own.
 */
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    static class POSConfigParameter
    {
        public static SqlParameter ParentKey()
        {
            return ParentKey(DefaultName.ParentKey);
        }

        public static SqlParameter ParentKey(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 50);
        }

        public static SqlParameter SubKey()
        {
            return SubKey(DefaultName.SubKey);
        }

        public static SqlParameter SubKey(string parameterName)
        {
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 50);
        }

        public static SqlParameter Value()
        {
            return Value(DefaultName.Value);
        }

        public static SqlParameter Value(string parameterName)
        {
            // Values get a VarChar size of 200, four times the 50 allowed for either key.
            return new SqlParameter(parameterName, System.Data.SqlDbType.VarChar, 200);
        }

        public static SqlParameter Visible()
        {
            return Visible(DefaultName.Visible);
        }

        public static SqlParameter Visible(string parameterName)
        {
            // Bit takes no size, unlike the VarChar parameters above.
            return new SqlParameter(parameterName, System.Data.SqlDbType.Bit);
        }

        /// <summary>
        /// The default names keep their leading @ so they can be passed straight to the
        /// SqlParameter constructor.
        /// </summary>
        internal static class DefaultName
        {
            public const string ParentKey = "@ParentKey";
            public const string SubKey = "@SubKey";
            public const string Value = "@Value";
            public const string Visible = "@Visible";
        }
    }
}
