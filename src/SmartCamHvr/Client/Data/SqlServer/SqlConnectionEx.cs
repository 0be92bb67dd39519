using System.Data;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Contains extensions for SqlConnection objects
    /// </summary>
    internal static class SqlConnectionEx
    {
        #region Instance Extensions

        /// <summary>
        /// Determines whether the connection to the database is open by
        /// testing the SqlConnection's State property.
        /// </summary>
        /// <param name="connection">Connection to check</param>
        public static bool IsOpen(this SqlConnection connection)
        {
            // State is tested as flags, so any state that includes Open counts as open.
            return (connection.State & ConnectionState.Open) == ConnectionState.Open;
        }

        /// <summary>
        /// Determines if the connection to the database is open by checking the State
        /// property.  If the conection is open no action is taken, otherwise the
        /// connection to the database is opened.
        /// </summary>
        /// <param name="connection">Connection to check</param>
        public static bool EnsureOpen(this SqlConnection connection)
        {
            // Returns true only when the connection was already open, so callers close it only
            // when this call opened it.
            if(IsOpen(connection))
                return true;

            connection.Open();

            return false;
        }
        #endregion

        #region Static Extensions

        /// <summary>
        /// Creates and returns a SqlConnection object for the local SQL Server Express database with correct logon information
        /// </summary>
        public static SqlConnection Create()
        {
            // Uses the local SQL Express instance with Windows integrated security, so no
            // credentials appear in the connection string.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = "(local)\\sqlexpress";
            builder.InitialCatalog = "scdvr";
            // Opening fails after 10 seconds instead of the default 15.
            builder.ConnectTimeout = 10;
            builder.ApplicationName = "SmartCamHvr.Client.DataAccess";
            // Assigning DataSource again has no effect, since it is the same value.
            builder.DataSource = "(local)\\sqlexpress";
            builder.IntegratedSecurity = true;

            return new SqlConnection(builder.ConnectionString);
        }

        /// <summary>
        /// Creates, opens and returns a SqlConnection object for the local SQL Server Express database with correct logon information
        /// </summary>
        public static SqlConnection Create(bool open)
        {
            SqlConnection connection = Create();

            // Open throws when the server can't be reached, and the new connection is then not
            // returned to the caller.
            connection.Open();

            return connection;
        }

        /// <summary>
        /// Creates and returns a SqlConnection object for the named database on the local SQL Server Express instance with correct logon information
        /// </summary>
        public static SqlConnection Create(string DBName)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = "(local)\\sqlexpress";
            builder.InitialCatalog = DBName;
            builder.ConnectTimeout = 10;
            builder.ApplicationName = "SmartCamHvr.Client.DataAccess";
            builder.DataSource = "(local)\\sqlexpress";
            builder.IntegratedSecurity = true;

            return new SqlConnection(builder.ConnectionString);
        }

        #endregion
    }
}
