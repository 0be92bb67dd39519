/*
 * POS lookups, terminal-to-camera links, transaction searches, configuration parameters, receipt
 * text, parser types and backup log entries each have one method here. Each method creates a
 * POSAdapter, makes one call with its arguments unchanged and disposes the adapter when leaving
 * the using block. Nothing survives between calls. No method checks results, so ints, lists and
 * strings come back exactly as the adapter returns them, including zero or empty values.
 */
#region Using directives
using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class POSManager : DisposableObject
    {
        #region Constructor(s)

        #endregion

        #region POSManager
        /// <summary>
        /// GetMajorDepartments through GetTransactionTypes take no arguments and each returns a
        /// List of the matching POS_ type.
        /// </summary>
        public List<POS_MajorDepartment> GetMajorDepartments()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetMajorDepartments();
            }
        }

        public List<POS_MinorDepartment> GetMinorDepartments()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetMinorDepartments();
            }
        }

        public List<POS_SalesType> GetSalesTypes()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetSalesTypes();
            }
        }

        public List<POS_TaxCode> GetTaxCodes()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTaxCodes();
            }
        }

        public List<POS_TenderType> GetTenderTypes()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTenderTypes();
            }
        }

        public List<POS_Cashier> GetCashiers()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetCashiers();
            }
        }
        
        public List<POS_TransactionType> GetTransactionTypes()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTransactionTypes();
            }
        }

        /// <summary>
        /// Both flags reach the adapter in order. For example, GetTerminals(true, false) passes
        /// bNonFuelTerminals true and bFuelTerminals false.
        /// </summary>
        public List<POS_Terminal> GetTerminals(bool bNonFuelTerminals, bool bFuelTerminals)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTerminals(bNonFuelTerminals, bFuelTerminals);
            }
        }

        /// <summary>
        /// Takes one terminal id and returns the adapter's List&lt;int&gt;.
        /// </summary>
        public List<int> GetTerminalCameras(int iTerminalID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTerminalCameras(iTerminalID);
            }
        }

        /// <summary>
        /// Looks up a terminal by its number string. SaveAndGetTerminalID below takes the same
        /// string but calls the adapter's SaveAndGetTerminalID instead.
        /// </summary>
        public int GetTerminalID(string terminalNumber)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTerminalID(terminalNumber);
            }
        }

        public int SaveAndGetTerminalID(string terminalNumber)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.SaveAndGetTerminalID(terminalNumber);
            }
        }

        /// <summary>
        /// TerminalCameraAdd and the two-argument TerminalCameraRemove take the terminal id first
        /// and the camera id second. Swapping them still compiles because both are int.
        /// </summary>
        public int TerminalCameraAdd(int iTerminalID, int iCameraID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.TerminalCameraAdd(iTerminalID, iCameraID);
            }
        }

        public int TerminalCameraRemove(int iTerminalID, int iCameraID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.TerminalCameraRemove(iTerminalID, iCameraID);
            }
        }

        /// <summary>
        /// Single-argument overload: only a camera id reaches the adapter, with no terminal id.
        /// </summary>
        public int TerminalCameraRemove(int iCameraID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.TerminalCameraRemove(iCameraID);
            }
        }

        /// <summary>
        /// Passes one terminal id to TerminalRemove and returns its int unchanged.
        /// </summary>
        public int TerminalRemove(int iTerminalID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.TerminalRemove(iTerminalID);
            }
        }


        public int CheckTransaction(int iTerminalID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.CheckTransaction(iTerminalID);
            }
        }

        /// <summary>
        /// GetTransactionCount, GetTransactions and GetPOSHeader all accept the same
        /// POS_TransactionSearch type. One search object can therefore feed a count call and a row
        /// call.
        /// </summary>
        public int GetTransactionCount(POS_TransactionSearch transaction)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTransactionCount(transaction);
            }
        }

        /// <summary>
        /// The overload is picked by argument type. An int receipt number or an int literal lands
        /// here, while a long or Int64 value selects the transaction id version below.
        /// </summary>
        public List<POS_Transaction_Raw> GetTransactionRawData(int receiptNumber)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTransactionRawData(receiptNumber);
            }
        }

        public List<POS_Transaction_Raw> GetTransactionRawData(Int64 transactionID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTransactionRawData(transactionID);
            }
        }

        public List<POS_Transaction> GetTransactions(POS_TransactionSearch transaction)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetTransactions(transaction);
            }
        }


        public List<POS_Header> GetPOSHeader(POS_TransactionSearch transaction)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetPOSHeader(transaction);
            }
        }


        public List<POS_DiscountType> GetDiscountTypes()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetDiscountTypes();
            }
        }


        //add-update config parms
        public List<POS_ConfigParms> GetConfigParms(List<POS_ConfigParms> configParmsList)
        {
            // Takes a list of POS_ConfigParms and returns a list of the same type from the
            // adapter.
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetConfigParms(configParmsList);
            }
        }

        /// <summary>
        /// Sends the whole list in one adapter call and returns a single int for it.
        /// </summary>
        public int AddUpdateConfigParms(List<POS_ConfigParms> configParmsList)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.AddUpdateConfigParms(configParmsList);
            }
        }

        /// <summary>
        /// Deletes by parentKey and subKey. It returns nothing, so no outcome reaches the caller.
        /// </summary>
        public void DeleteConfigParms(string parentKey, string subKey)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                 adapter.DeleteConfigParms(parentKey, subKey);
            }
        }

        /// <summary>
        /// Keyed by the Int64 transaction id, like the second GetTransactionRawData overload.
        /// </summary>
        public string GetReceiptText(Int64 transactionID)
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetReceiptText(transactionID);
            }
        }

        /// <summary>
        /// Named GetAllPOSParserTypes here, but it calls the adapter's GetPOSParserTypes.
        /// </summary>
        public List<POSParserType> GetAllPOSParserTypes()
        {
            using (POSAdapter adapter = POSAdapter.Create())
            {
                return adapter.GetPOSParserTypes();
            }
        }

		/// <summary>
		/// Takes no arguments and returns the adapter's POSDBBackupLog list.
		/// </summary>
		public List<POSDBBackupLog> GetPOSDBBackupLog()
		{
			using (POSAdapter adapter = POSAdapter.Create())
			{
				return adapter.GetPOSDBBackupLog();
			}
		}
        #endregion POSManager
    }
}
