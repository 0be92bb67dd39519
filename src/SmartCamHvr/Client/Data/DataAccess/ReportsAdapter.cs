using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;
using System.Data;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    /// <summary>
    /// Enables data access to the hvr database.
    /// </summary>
    public abstract class ReportsAdapter : DisposableObject
    {


        /// <summary>
        /// These overloads mirror those of ReportsTableAdapter: raw SQL text, the enter/exit count
        /// procedure with OLE-date bounds, and any stored procedure with parallel parameter arrays.
        /// </summary>
        public abstract List<object> SelectRecordset(string CommandText);
        public abstract List<object> SelectRecordset(double fromDate, double toDate, string eventType, string xmlCameraList);
        public abstract List<object> SelectRecordset(string store_proc_name, string[] parameter_list, System.Data.SqlDbType[] parameter_sql_data_types, int[] parameter_sizes, object[] parameter_values);

        #region Static Methods

        /// <summary>
        /// Creates the Reports adapter.
        /// </summary>
        public static ReportsAdapter Create()
        {
            // Create always returns a ReportsDataAdapter.
            return new ReportsDataAdapter();
        }
        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsAdapter"/> class.
        /// </summary>
        protected ReportsAdapter()
        {
        }
        #endregion


        public abstract bool IsStoredProcedureInstalled(string sProcName);
    }
}
