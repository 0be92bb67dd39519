/*
 * Builds SqlParameter objects for the option name, value and category columns. Each is a VarChar
 * of fixed size with no value set, so callers must assign Value before running a command. The
 * parameterless overloads pass the default names to the named overloads.
 */
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Data.Common;
using BelriMex.Utilities;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    #region OptionCheckbox

    internal static class OptionParameter
    {
        /// <summary>
        /// These names match the literals passed by the parameterless overloads below; changing one
        /// does not change the other.
        /// </summary>
        internal static class DefaultName
        {
            public const string OptionName = "@OptionName";
            public const string OptionValue = "@OptionValue";
            public const string OptionCategory = "@OptionCategory";
        }

        public static SqlParameter OptionName()
        {
            return OptionName("@OptionName");
        }
        public static SqlParameter OptionName(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 50);
        }

        public static SqlParameter OptionValue()
        {
            return OptionValue("@OptionValue");
        }
        public static SqlParameter OptionValue(string parameterName)
        {
            // Option values allow 150 characters, three times the 50 allowed for names and
            // categories.
            return new SqlParameter(parameterName, SqlDbType.VarChar, 150);
        }

        public static SqlParameter OptionCategory()
        {
            return OptionCategory("@OptionCategory");
        }
        public static SqlParameter OptionCategory(string parameterName)
        {
            return new SqlParameter(parameterName, SqlDbType.VarChar, 50);
        }
    }

    #endregion //OptionCheckbox
}
