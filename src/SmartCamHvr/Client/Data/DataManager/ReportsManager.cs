/*
 * Report queries go to a ReportsAdapter that each method creates and disposes. The adapter's rows
 * come back as a List<object>, so callers have to cast each item. The three SelectRecordset
 * overloads differ in what they forward: a command text; a date range with an event type and
 * camera list string; or a procedure name with arrays of parameter names, SqlDbType values, sizes
 * and values.
 */
#region Using directives
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using System.Data;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class ReportsManager : DisposableObject
    {
        #region ReportsManager
        public List<object> SelectRecordset(string CommandText)
        {
            using (ReportsAdapter adapter = ReportsAdapter.Create())
            {
                return adapter.SelectRecordset(CommandText);
            }
        }

        /// <summary>
        /// The dates arrive as doubles rather than DateTime, and the camera list arrives as one
        /// string.
        /// </summary>
        public List<object> SelectRecordset(double fromDate, double toDate, string eventType, string xmlCameraList)
        {
            using (ReportsAdapter adapter = ReportsAdapter.Create())
            {
                return adapter.SelectRecordset(fromDate, toDate, eventType, xmlCameraList);
            }
        }

        /// <summary>
        /// The five arguments are forwarded in order, without any length check on the four arrays.
        /// </summary>
        public List<object> SelectRecordset(string store_proc_name, string[] parameter_list, SqlDbType[] parameter_sql_data_types, int[] parameter_sizes, object[] parameter_values)
        {
            using (ReportsAdapter adapter = ReportsAdapter.Create())
            {
                return adapter.SelectRecordset(store_proc_name, parameter_list, parameter_sql_data_types, parameter_sizes, parameter_values);
            }
        }

        /// <summary>
        /// Returns the adapter's bool for the given procedure name.
        /// </summary>
        public bool IsStoredProcedureInstalled(string sProcName) 
        {
            using (ReportsAdapter adapter = ReportsAdapter.Create())
            {
                return adapter.IsStoredProcedureInstalled(sProcName);
            }
        }

        #endregion ReportsManager
    }
}
