using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Reads PTZ presets for one camera through the connection and transaction held by the base
    /// adapter.
    /// </summary>
    internal sealed class CameraPTZPresetsTableAdapter : SqlTableAdapter
    {
        #region Constructors

        public CameraPTZPresetsTableAdapter()
            : base()
        {
        }

        /// <param name="connection">
        /// An open, active, transactionless connection to SQL server.
        /// </param>
        public CameraPTZPresetsTableAdapter(SqlConnection connection) : base(connection)
        {
        }

        /// <param name="connection">
        /// An open, active connection to SQL server.
        /// </param>
        /// <param name="transaction">
        /// An existing SQL Transaction encapsulating the <paramref name="connection"/> session.
        /// </param>
        public CameraPTZPresetsTableAdapter(SqlConnection connection, SqlTransaction transaction)
            : base(connection, transaction)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// This function selects all camera PTZ presets for a specified camera ID.
        /// </summary>
        /// <param name="nCameraID">Camera ID</param>
        /// <returns></returns>
        public List<CameraPTZPresets> SelectAll(short nCameraID)
        {
            // The camera ID is matched against the Number column, so a camera with no rows yields
            // an empty list, not null.
            string query = "SELECT Preset, Title FROM [dbo].[PtzPresets] \nWHERE Number = @Number";

            using (SqlCommand cmd = new SqlCommand(query, m_connection, m_transaction))
            {
                // Bound as SmallInt to match the short camera ID, and the value stays out of the
                // query text.
                cmd.Parameters.Add("@Number", SqlDbType.SmallInt).Value = nCameraID;

                // EnsureOpen returns true when the connection was already open, so only a
                // connection opened here is closed again below.
                bool isOpenedConnection = this.EnsureOpen();
                try
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            List<CameraPTZPresets> data = new List<CameraPTZPresets>();
                            while (reader.Read())
                            {
                                // Preset is read as a 16-bit integer and Title as a string, so a
                                // NULL Title throws here.
                                data.Add(new CameraPTZPresets(reader.GetInt16(0), reader.GetString(1)));
                            }

                            return data;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // A connection the caller opened stays open, so an outer transaction on it
                    // keeps working.
                    if (!isOpenedConnection)
                        this.Close();
                }
            }
        }

        #endregion
    }
}
