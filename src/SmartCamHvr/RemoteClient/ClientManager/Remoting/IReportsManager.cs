/*
 * WCF contract that returns query results as lists of object, plus a check for whether a named
 * stored procedure exists.
 */
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

using System.Data;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting 
{
  [System.ServiceModel.ServiceContract]
  public interface IReportsManager
  {
 


    [System.ServiceModel.OperationContract(Name = "SelectRecordset1")]
    List<object> SelectRecordset(string CommandText);
    [System.ServiceModel.OperationContract(Name = "SelectRecordset2")]
    List<object> SelectRecordset(double fromDate, double toDate, string eventType, string xmlCameraList);
    /// <summary>
    /// Procedure parameters arrive as four separate arrays, so pairing each name with its
    /// SqlDbType, size and value rests on matching positions, which the signature does not enforce.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "SelectRecordset3")]
    List<object> SelectRecordset(string store_proc_name, string[] parameter_list, SqlDbType[] parameter_sql_data_types, int[] parameter_sizes, object[] parameter_values);


    [System.ServiceModel.OperationContract]
    bool IsStoredProcedureInstalled(string sProcName);

  }
}
