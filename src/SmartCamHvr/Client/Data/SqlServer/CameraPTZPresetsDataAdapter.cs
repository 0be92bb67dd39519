/*
 * Opens a SQL Server connection when it is created and closes it on disposal, while SelectAll
 * hands each query to a new CameraPTZPresetsTableAdapter.
 */
using System.Data.SqlClient;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class CameraPTZPresetsDataAdapter : BelriMex.SmartCamHvr.Client.Data.DataAccess.CameraPTZPresetsAdapter
    {
        private SqlConnection m_connection;

        public CameraPTZPresetsDataAdapter()
        {
            m_connection = SqlConnectionEx.Create();
        }

        protected override void DisposeManaged()
        {
            // Setting the field to null after disposing makes a repeated DisposeManaged call do
            // nothing.
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        public override List<CameraPTZPresets> SelectAll(short nCameraID)
        {
            // A new table adapter is created for every call and disposed when it returns.
            using (CameraPTZPresetsTableAdapter adapter = new CameraPTZPresetsTableAdapter())
            {
                return adapter.SelectAll(nCameraID);
            }
        }
    }
}
