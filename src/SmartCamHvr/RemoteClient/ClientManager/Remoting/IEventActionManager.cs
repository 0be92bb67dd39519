/*
 * WCF contract to list, save and delete event actions, list POS event types and report whether
 * event actions are supported.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.SmartCamHvr.Client.Data;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract]
    public interface IEventActionManager
    {
        /// <summary>
        /// Delete takes either the whole EventAction or its EAID string, published as EAMDelete1
        /// and EAMDelete2.
        /// </summary>
        [OperationContract(Name="EAMDelete1")]
        void Delete(EventAction deleteMe);
        [OperationContract(Name="EAMDelete2")]
        void Delete(string EAID);
        [OperationContract(Name="EAMGetList")]
        List<EventAction> GetList();
        [OperationContract]
        List<POSEventType> GetPOSEventTypeList();
        [OperationContract(Name="EAMSave")]
        EventAction Save(EventAction saveMe);
        [OperationContract]
        bool EventActionSupported();
    }
}
