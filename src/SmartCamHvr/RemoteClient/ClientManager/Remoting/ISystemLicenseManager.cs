/*
 * WCF contract to save and delete license entries keyed by type and info strings, count licenses
 * by description, and ask whether license management is supported; Save and Delete travel as
 * SLMSave and SLMDelete.
 */
using System;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  [System.ServiceModel.ServiceContract]
  public interface ISystemLicenseManager
  {

    
    [System.ServiceModel.OperationContract(Name = "SLMSave")]
    int Save(String LicenseType, String LicenseValue, String info);

    [System.ServiceModel.OperationContract(Name = "SLMDelete")]
    int Delete(String LicenseType, String info);

    [System.ServiceModel.OperationContract]
    bool IsLicenseManagerSupported();

    [System.ServiceModel.OperationContract]
    int GetLicenseCount(string LicenseDescription, string info);

  }
}
