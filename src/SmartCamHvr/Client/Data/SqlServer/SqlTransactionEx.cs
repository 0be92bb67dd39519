using System;
using System.Data.SqlClient;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    /// <summary>
    /// Spawned from <c>SqlTransaction</c> objects.  Extends
    /// the built-in behavior with several useful shortcuts.
    /// </summary>
    internal static class SqlTransactionEx
    {
        #region Instance Extensions

        /// <summary>
        /// Calls SqlTransaction.Rollback() and returns
        /// <b>true</b> as long as no <c>SqlException</c> objects
        /// are encountered during the rollback.
        /// </summary>
        public static bool TryRollback(this SqlTransaction transaction)
        {
            // Every exception is swallowed, not only SqlException, so this never throws and is
            // safe to call from a catch block before a rethrow.
            try
            {
                transaction.Rollback();
                return true;
            }
            catch
            {
                // False also covers a transaction that was already committed, rolled back or lost
                // its connection.
                return false;
            }
        }

        /// <summary>
        /// Calls SqlTransaction.Rollback(String) and returns
        /// <b>true</b> as long as no <c>SqlException</c> objects
        /// are encountered during the rollback.
        /// </summary>
        public static bool TryRollback(this SqlTransaction transaction, string transactionName)
        {
            try
            {
                transaction.Rollback(transactionName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
