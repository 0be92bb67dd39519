/*
 * WCF contract for reading, saving and deleting camera motion settings, by object, by camera id,
 * for all cameras or for a list of ids.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.SmartCamHvr.Client.Data;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract]
    public interface ICameraMotionManager
    {
        /// <summary>
        /// Overloads need distinct wire names, hence the CMM-prefixed Name values; renaming one
        /// breaks existing clients.
        /// </summary>
        [OperationContract(Name="CMMDelete1")]
        int Delete(CameraMotion value);
        [OperationContract(Name="CMMDelete2")]
        int Delete(int cameraID);
        [OperationContract(Name="CMMGetItem")]
        CameraMotion GetItem(int cameraID);
        [OperationContract(Name="CMMGetListDefault")]
        List<CameraMotion> GetList();
        [OperationContract(Name="CMMGetList")]
        List<CameraMotion> GetList(IList<int> cameraIds);
        [OperationContract(Name="CMMSave")]
        CameraMotion Save(CameraMotion value);
    }
}
