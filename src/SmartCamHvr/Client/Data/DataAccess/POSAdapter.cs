/*
 * Declares the point-of-sale data-access contract for lookup lists, terminals and their camera
 * links, transaction search and raw data, and configuration parameters. Create returns a new
 * POSDataAdapter, which implements every member by forwarding to POSTableAdapter. The abstract
 * signatures here therefore fix what each query takes and returns.
 */
namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    using System.Collections.Generic;
    using BelriMex.SmartCamHvr.Client.Data.SqlServer;
    public abstract class POSAdapter : DisposableObject
    {
        protected POSAdapter()
        {
        }

        public static POSAdapter Create()
        {
            return new POSDataAdapter();
        }

        public abstract List<POS_MajorDepartment> GetMajorDepartments();
        public abstract List<POS_MinorDepartment> GetMinorDepartments();
        public abstract List<POS_SalesType> GetSalesTypes();
        public abstract List<POS_TaxCode> GetTaxCodes();
        public abstract List<POS_TenderType> GetTenderTypes();
        public abstract List<POS_Cashier> GetCashiers();
        public abstract List<POS_TransactionType> GetTransactionTypes();
        public abstract List<POS_Terminal> GetTerminals(bool bNonFuelTerminals, bool bFuelTerminals);
        public abstract List<int> GetTerminalCameras(int iTerminalID);
        public abstract int GetTerminalID(string terminalNumber);
        public abstract int SaveAndGetTerminalID(string terminalNumber);
        public abstract int TerminalCameraAdd(int iTerminalID, int iCameraID);
        public abstract int TerminalCameraRemove(int iTerminalID, int iCameraID);
        /// <summary>
        /// This overload takes only a camera ID, unlike the two-argument form that also names the
        /// terminal.
        /// </summary>
        public abstract int TerminalCameraRemove(int iCameraID);
        public abstract int TerminalRemove(int iTerminalID);
        public abstract int CheckTransaction(int iTerminalID);
        public abstract int GetTransactionCount(POS_TransactionSearch transaction);
        public abstract List<POS_Transaction_Raw> GetTransactionRawData(int receiptNumber);
        /// <summary>
        /// The overload is chosen by int versus long. An int argument binds to the receipt-number
        /// version, so a transaction ID must be passed as a long to reach this one.
        /// </summary>
        public abstract List<POS_Transaction_Raw> GetTransactionRawData(long transactionID);
        public abstract List<POS_Transaction> GetTransactions(POS_TransactionSearch transaction);
        public abstract List<POS_Header> GetPOSHeader(POS_TransactionSearch transaction);
        public abstract List<POS_DiscountType> GetDiscountTypes();
        /// <summary>
        /// Both this read and AddUpdateConfigParms take a list of POS_ConfigParms, while
        /// DeleteConfigParms identifies an entry by a parent key and a sub key.
        /// </summary>
        public abstract List<POS_ConfigParms> GetConfigParms(List<POS_ConfigParms> configParmsList);
        public abstract int AddUpdateConfigParms(List<POS_ConfigParms> configParmsList);
        public abstract void DeleteConfigParms(string parentKey, string subKey);
        public abstract string GetReceiptText(long transactionID);
        public abstract List<POSParserType> GetPOSParserTypes();
        public abstract List<POSDBBackupLog> GetPOSDBBackupLog();
    }
}
