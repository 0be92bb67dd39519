using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;
using BelriMex.SmartCamHvr.Client.Response.Scaffold;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  [System.ServiceModel.ServiceContract]
  public interface IPTZManager
  {
    

    [System.ServiceModel.OperationContract]
    bool SendPTZCommand(int nCameraID, byte[] data);





  }
}
