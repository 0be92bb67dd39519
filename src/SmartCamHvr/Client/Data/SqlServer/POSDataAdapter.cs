/*
 * Implements the point-of-sale contract for SQL Server. Each override creates a new
 * POSTableAdapter inside a using block, makes the matching call on it and returns that result
 * unchanged. No state carries over between calls, and the table adapter is disposed even if the
 * call throws. A separate connection from SqlConnectionEx.Create is held for the adapter's
 * lifetime and released in DisposeManaged. The queries themselves handle their connections inside
 * POSTableAdapter.
 */
namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    using System.Windows.Forms;
    using System.Collections.Generic;
    using BelriMex.SmartCamHvr.Client.Data.DataAccess;


    internal class POSDataAdapter : POSAdapter
    {
        /// <summary>
        /// This adapter owns the connection from construction until DisposeManaged, which disposes
        /// it and clears the field.
        /// </summary>
        private System.Data.SqlClient.SqlConnection m_connection;

        /// <summary>
        /// Opening or configuring the connection is left to SqlConnectionEx.Create; nothing here
        /// calls Open.
        /// </summary>
        public POSDataAdapter()
        {
            this.m_connection = SqlConnectionEx.Create();
        }

        /// <summary>
        /// Clearing the field after Dispose makes a repeated call skip the body instead of
        /// disposing twice.
        /// </summary>
        protected override void DisposeManaged()
        {
            if (this.m_connection != null)
            {
                this.m_connection.Dispose();
                this.m_connection = null;
            }
        }

        public override List<POS_MajorDepartment> GetMajorDepartments()
        {

            // The return expression is evaluated first and the table adapter is disposed
            // afterwards, so the list reaches the caller after the adapter has been released. The
            // same shape repeats in every method below.
            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetMajorDepartments();
            }
        }

        public override List<POS_MinorDepartment> GetMinorDepartments()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetMinorDepartments();
            }
        }

        public override List<POS_SalesType> GetSalesTypes()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetSalesTypes();
            }

        }

        public override List<POS_TaxCode> GetTaxCodes()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTaxCodes();
            }

        }

        public override List<POS_TenderType> GetTenderTypes()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTenderTypes();
            }

        }

        public override List<POS_Cashier> GetCashiers()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetCashiers();
            }

        }

        public override List<POS_TransactionType> GetTransactionTypes()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTransactionTypes();
            }

        }

        /// <summary>
        /// Both flags pass straight through. POSTableAdapter.GetTerminals decides which terminal
        /// kinds each flag selects and what happens when both are false.
        /// </summary>
        public override List<POS_Terminal> GetTerminals(bool bNonFuelTerminals, bool bFuelTerminals)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTerminals(bNonFuelTerminals, bFuelTerminals);
            }

        }

        /// <summary>
        /// Returns camera IDs as plain ints rather than camera objects.
        /// </summary>
        public override List<int> GetTerminalCameras(int iTerminalID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTerminalCameras(iTerminalID);
            }

        }

        public override int GetTerminalID(string terminalNumber)
        {
            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTerminalID(terminalNumber);
            }
        }

        /// <summary>
        /// Forwards to SaveAndGetTerminalID rather than GetTerminalID, so the two overrides differ
        /// only in which table-adapter method runs.
        /// </summary>
        public override int SaveAndGetTerminalID(string terminalNumber)
        {
            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.SaveAndGetTerminalID(terminalNumber);
            }

        }

        /// <summary>
        /// The int results of the add and remove calls come straight from POSTableAdapter, with no
        /// interpretation here.
        /// </summary>
        public override int TerminalCameraAdd(int iTerminalID, int iCameraID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.TerminalCameraAdd(iTerminalID, iCameraID);
            }

        }

        public override int TerminalCameraRemove(int iTerminalID, int iCameraID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.TerminalCameraRemove(iTerminalID, iCameraID);
            }

        }

        /// <summary>
        /// This camera-only overload forwards the single ID to the one-argument table-adapter
        /// method, not to the terminal-and-camera version above.
        /// </summary>
        public override int TerminalCameraRemove(int iCameraID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.TerminalCameraRemove(iCameraID);
            }

        }

        public override int TerminalRemove(int iTerminalID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.TerminalRemove(iTerminalID);
            }

        }

        public override int CheckTransaction(int iTerminalID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.CheckTransaction(iTerminalID);
            }

        }

        /// <summary>
        /// The same POS_TransactionSearch type drives the count, the transaction list and the
        /// header query, and each forwards it unchanged.
        /// </summary>
        public override int GetTransactionCount(POS_TransactionSearch transaction)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTransactionCount(transaction);
            }


        }

        public override List<POS_Transaction_Raw> GetTransactionRawData(int receiptNumber)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTransactionRawData(receiptNumber);
            }
        }

        /// <summary>
        /// The parameter type selects the overload. An int argument reaches the receipt-number
        /// version above and a long reaches this one; each forwards to the table-adapter overload
        /// of the same type.
        /// </summary>
        public override List<POS_Transaction_Raw> GetTransactionRawData(long transactionID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTransactionRawData(transactionID);
            }
        }

        public override List<POS_Transaction> GetTransactions(POS_TransactionSearch transaction)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetTransactions(transaction);
            }

        }


        public override List<POS_Header> GetPOSHeader(POS_TransactionSearch transaction)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetPOSHeader(transaction);
            }

        }

        public override List<POS_DiscountType> GetDiscountTypes()
       {

           using (POSTableAdapter adptr = new POSTableAdapter())
           {
               return adptr.GetDiscountTypes();
           }

       }

        /// <summary>
        /// The caller's list is passed through as given; POSTableAdapter builds the list that comes
        /// back.
        /// </summary>
        public override List<POS_ConfigParms> GetConfigParms(List<POS_ConfigParms> configParmsList)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetConfigParms(configParmsList);
            }

        }
        public override int AddUpdateConfigParms(List<POS_ConfigParms> configParmsList)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.AddUpdateConfigParms(configParmsList);
            }

        }

        /// <summary>
        /// Because this method is void, it reports no status to the caller.
        /// </summary>
        public override void DeleteConfigParms(string parentKey, string subKey)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                adptr.DeleteConfigParms(parentKey, subKey);
            }

        }

        public override string GetReceiptText(long transactionID)
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetReceiptText(transactionID);
            }

        }

       public override List<POSParserType> GetPOSParserTypes()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetPOSParserTypes();
            }

        }

        /// <summary>
        /// Like the others, this method opens and disposes its own table adapter on each call.
        /// </summary>
        public override List<POSDBBackupLog> GetPOSDBBackupLog()
        {

            using (POSTableAdapter adptr = new POSTableAdapter())
            {
                return adptr.GetPOSDBBackupLog();
            }

        }
    }
}
