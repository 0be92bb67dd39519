/*
 * WCF contract for POS lookup lists (departments, sales, tax, tender, cashier, transaction and
 * discount types), terminals and their cameras, transaction search and raw data, and configuration
 * parameters. The overloaded TerminalCameraRemove and GetTransactionRawData carry explicit Names,
 * so each appears only once on the wire.
 */
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  /// <summary>
  /// this defines the database operations for the POS module.
  /// </summary>
  [System.ServiceModel.ServiceContract]
  public interface IPOSManager
  {
    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_MajorDepartment> GetMajorDepartments();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_MinorDepartment> GetMinorDepartments();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_SalesType> GetSalesTypes();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_TaxCode> GetTaxCodes();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_TenderType> GetTenderTypes();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_Cashier> GetCashiers();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_TransactionType> GetTransactionTypes();

    /// <summary>
    /// The two independent flags select non-fuel and fuel terminals; the signature accepts every
    /// combination, including both false.
    /// </summary>
    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_Terminal> GetTerminals(bool bNonFuelTerminals, bool bFuelTerminals);

    [System.ServiceModel.OperationContract]
    List<int> GetTerminalCameras(int iTerminalID);

    [System.ServiceModel.OperationContract]
    int GetTerminalID(string terminalNumber);

    [System.ServiceModel.OperationContract]
    int SaveAndGetTerminalID(string terminalNumber);

    [System.ServiceModel.OperationContract]
    int TerminalCameraAdd(int iTerminalID, int iCameraID);

    /// <summary>
    /// The overload taking terminal and camera is exposed as TerminalCameraRemoveByTerminal and the
    /// camera-only one as TerminalCameraRemovel; clients must use those exact strings.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "TerminalCameraRemoveByTerminal")]
    int TerminalCameraRemove(int iTerminalID, int iCameraID);

    [System.ServiceModel.OperationContract(Name = "TerminalCameraRemovel")]
    int TerminalCameraRemove(int iCameraID);

    /// <summary>
    /// GetTransactionCount, GetTransactions and GetPOSHeader all take a POS_TransactionSearch, so
    /// one search object can drive a count and then fetch the matching rows or headers.
    /// </summary>
    [System.ServiceModel.OperationContract]
    int GetTransactionCount(BelriMex.SmartCamHvr.Client.Data.POS_TransactionSearch transaction);

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_Transaction> GetTransactions(BelriMex.SmartCamHvr.Client.Data.POS_TransactionSearch transaction);

    /// <summary>
    /// C# picks between these overloads by argument type. GetTransactionRawData(42) binds to the
    /// int form and goes out as GetTransactionRawDataByReceipt, while GetTransactionRawData(42L)
    /// binds to the long form and goes out as GetTransactionRawDataByTranID.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "GetTransactionRawDataByReceipt")]
    List<BelriMex.SmartCamHvr.Client.Data.POS_Transaction_Raw> GetTransactionRawData(int receiptNumber);
    [System.ServiceModel.OperationContract(Name = "GetTransactionRawDataByTranID")]
    List<BelriMex.SmartCamHvr.Client.Data.POS_Transaction_Raw> GetTransactionRawData(long transactionID);

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_Header> GetPOSHeader(BelriMex.SmartCamHvr.Client.Data.POS_TransactionSearch transaction);

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_DiscountType> GetDiscountTypes();

    /// <summary>
    /// GetConfigParms uses a list of POS_ConfigParms as its query and returns the same type.
    /// AddUpdateConfigParms takes a list and returns an int, while DeleteConfigParms addresses one
    /// entry by parentKey and subKey.
    /// </summary>
    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POS_ConfigParms> GetConfigParms(List<BelriMex.SmartCamHvr.Client.Data.POS_ConfigParms> configParmsList);

    [System.ServiceModel.OperationContract]
    int AddUpdateConfigParms(List<BelriMex.SmartCamHvr.Client.Data.POS_ConfigParms> configParmsList);

    [System.ServiceModel.OperationContract]
    void DeleteConfigParms(string parentKey, string subKey);

    [System.ServiceModel.OperationContract]
    string GetReceiptText(long transactionID);


    [System.ServiceModel.OperationContract]
    bool IsTerminalRemoveSupported();

    [System.ServiceModel.OperationContract]
    int TerminalRemove(int iTerminalID);

    [System.ServiceModel.OperationContract]
    int CheckTransaction(int iTerminalID);

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POSParserType> GetAllPOSParserTypes();

    [System.ServiceModel.OperationContract]
    List<BelriMex.SmartCamHvr.Client.Data.POSDBBackupLog> GetPOSDBBackupLog();

  }


}
