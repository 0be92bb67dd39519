/*
 * WCF contract to read, save and delete RecordingSchedule objects, optionally for a date, and to
 * read one camera's schedule for a date as a string. The overloads use RSM-prefixed names:
 * RSMGetItem1 takes no date and RSMGetItem2 one date, and RSMDelete1 to RSMDelete3 delete by
 * schedule object, by date or by camera ID.
 */
using System;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;


namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  [System.ServiceModel.ServiceContract]
  public interface IRecordingScheduleManager
  {
    [System.ServiceModel.OperationContract(Name = "RSMGetItem1")]
    BelriMex.SmartCamHvr.Client.Data.RecordingSchedule GetItem();

    [System.ServiceModel.OperationContract(Name = "RSMGetItem2")]
    BelriMex.SmartCamHvr.Client.Data.RecordingSchedule GetItem(DateTime date);

    [System.ServiceModel.OperationContract]
    string GetCameraSchedule(System.DateTime date, int cameraID);

    [System.ServiceModel.OperationContract(Name = "RSMSave")]
    BelriMex.SmartCamHvr.Client.Data.RecordingSchedule Save(BelriMex.SmartCamHvr.Client.Data.RecordingSchedule value);

    [System.ServiceModel.OperationContract(Name = "RSMDelete1")]
    int Delete(BelriMex.SmartCamHvr.Client.Data.RecordingSchedule value);

    [System.ServiceModel.OperationContract(Name = "RSMDelete2")]
    int Delete(System.DateTime date);

    [System.ServiceModel.OperationContract(Name = "RSMDelete3")]
    int Delete(int cameraID);


  }
}
