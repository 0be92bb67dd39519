/*
 * WCF contract to create local HVR configuration snapshots with a comment and creator, fetch a
 * snapshot by user id, and log a snapshot entry.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.SmartCamHvr.Client.Data;
    using System.ServiceModel;

    [ServiceContract]
    public interface IHVRSnapshotManager
    {
        [OperationContract]
        void CreateLocalHVRSnapshots(short UserID, string SnapshotComment, string CreatedBy);
        [OperationContract]
        HVRConfigSnapshot GetHVRSnapshot(short UserID);
        [OperationContract]
        bool SaveLogEntryForHVRSnapshot(string logEntryMessage);
    }
}
