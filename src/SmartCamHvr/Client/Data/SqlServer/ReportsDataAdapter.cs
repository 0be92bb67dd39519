/*
 * Implements report queries for SQL Server by passing each call to a new ReportsTableAdapter
 * inside a using block, so the table adapter is disposed after every call. The three
 * SelectRecordset overloads cover a command text, a date-range query with an event type and a
 * camera list, and a named stored procedure with parameters. IsStoredProcedureInstalled checks for
 * a procedure by name and returns the table adapter's answer.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class ReportsDataAdapter : ReportsAdapter
    {
        #region Private Members

        /// <summary>
        /// Created at construction, disposed in DisposeManaged, and not passed to the table
        /// adapters.
        /// </summary>
        private SqlConnection m_connection;
        #endregion

        #region Constructor
        public ReportsDataAdapter()
            : base()
        {
            m_connection = SqlConnectionEx.Create();
        }
        #endregion

        #region Interface Implmentation

        protected override void DisposeManaged()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        public override System.Collections.Generic.List<object> SelectRecordset(
            string CommandText
        )
        {
            using (ReportsTableAdapter reportsTableAdapter = new ReportsTableAdapter())
            {
                // CommandText is passed on unchanged, and rows come back as a list of object.
                return reportsTableAdapter.SelectRecordset(CommandText);
            }
        }
        public override System.Collections.Generic.List<object> SelectRecordset(
            double fromDate,
            double toDate,
            string eventType,
            string xmlCameraList
        )
        {
            using (ReportsTableAdapter reportsTableAdapter = new ReportsTableAdapter())
            {
                // fromDate and toDate are doubles here and are forwarded without conversion; the
                // camera list arrives as a single string.
                return reportsTableAdapter.SelectRecordset(fromDate, toDate, eventType, xmlCameraList);
            }
        }

        public override bool IsStoredProcedureInstalled(string sProcName) 
        {
            using (ReportsTableAdapter reportsTableAdapter = new ReportsTableAdapter())
            {
                return reportsTableAdapter.IsStoredProcedureInstalled(sProcName);
            }         
        }

        public override System.Collections.Generic.List<object> SelectRecordset(
            string store_proc_name,
            string[] parameter_list,
            SqlDbType[] parameter_sql_data_types,
            int[] parameter_sizes,
            object[] parameter_values            
        ) 
        {
            using (ReportsTableAdapter reportsTableAdapter = new ReportsTableAdapter())
            {
                // The four parameter arrays are handed over as given; this class does not check
                // their lengths.
                return reportsTableAdapter.SelectRecordset(store_proc_name, 
                      parameter_list, parameter_sql_data_types, parameter_sizes, parameter_values);
            }
        }

        #endregion

    }
}
