/*
 * WCF contract with one operation that sends a raw byte array as a PTZ command to a camera
 * identified by ID.
 */
using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  [System.ServiceModel.ServiceContract]
  public interface IPTZManager
  {
    

    [System.ServiceModel.OperationContract]
    bool SendPTZCommand(int nCameraID, byte[] data);





  }
}
