/*
 * WCF contract for camera and recorder control. It lists active and inactive camera IDs, connects
 * and disconnects cameras, and reads device capabilities and ranges. It also pushes updated
 * motion, recorder, video and trigger settings, starts recordings and sends PTZ commands. Most
 * operations return an int alongside out values, and the contract gives that int no fixed meaning,
 * so its interpretation comes from the service.
 */
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting 
{
  [System.ServiceModel.ServiceContract]
  public interface IRecorderManager
  {

    [System.ServiceModel.OperationContract]
    List<int> GetActiveCameras();

    [System.ServiceModel.OperationContract]
    List<int> GetInactiveCameras();

    [System.ServiceModel.OperationContract]
    bool EndWatchdog();

    [System.ServiceModel.OperationContract]
    int ConnectCamera(BelriMex.SmartCamHvr.Client.Data.Camera nCamera);

    [System.ServiceModel.OperationContract]
    int DisconnectCamera(BelriMex.SmartCamHvr.Client.Data.Camera nCamera);

    /// <summary>
    /// Both Names are set explicitly: the five-value overload is GetDefaultVideoSettings2, and the
    /// three-value one keeps the plain GetDefaultVideoSettings, so the two never clash.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "GetDefaultVideoSettings2")]
    void GetDefaultVideoSettings(int nCameraModel, out int nBrightness, out int nContrast, out int nSaturation, out int nHue, out int nSharpness);

    [System.ServiceModel.OperationContract(Name = "GetDefaultVideoSettings")]
    void GetDefaultVideoSettings(int nCameraModel, out int nBrightness, out int nContrast, out int nSaturation);


    /// <summary>
    /// Each range query fills nMin and nMax for the given Camera and returns an int. The whole
    /// Camera object is serialized into the request rather than sent by ID.
    /// </summary>
    [System.ServiceModel.OperationContract]
    int GetBrightnessRange(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nMin, out int nMax);

    [System.ServiceModel.OperationContract]
    int GetContrastRange(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nMin, out int nMax);

    [System.ServiceModel.OperationContract]
    int GetSaturationRange(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nMin, out int nMax);

    [System.ServiceModel.OperationContract]
    int GetHueRange(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nMin, out int nMax);

    [System.ServiceModel.OperationContract]
    int GetSharpnessRange(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nMin, out int nMax);

    /// <summary>
    /// GetFrameRates and GetFrameSizes return their choices as string arrays, while GetStreamType
    /// returns an int array through its out parameter.
    /// </summary>
    [System.ServiceModel.OperationContract]
    int GetFrameRates(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out string[] astr);

    [System.ServiceModel.OperationContract]
    int GetFrameSizes(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out string[] astr);

    [System.ServiceModel.OperationContract]
    int GetStreamType(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int[] astr);

    [System.ServiceModel.OperationContract]
    int GetMotionSize(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nWidth, out int nHeight);

    [System.ServiceModel.OperationContract]
    int GetQualityRange(BelriMex.SmartCamHvr.Client.Data.Camera nCamera, out int nMin, out int nMax);

    /// <summary>
    /// The per-camera update operations take a camera ID, while the UpdateAll operations take no
    /// arguments and return an int.
    /// </summary>
    [System.ServiceModel.OperationContract]
    int UpdateMotionSettings(int nCameraID);

    [System.ServiceModel.OperationContract]
    int UpdateAllMotionSettings();

    [System.ServiceModel.OperationContract]
    int UpdateRecorderSettings(int nCameraID);

    [System.ServiceModel.OperationContract]
    int UpdateVideoSettings(int nCameraID);

    [System.ServiceModel.OperationContract]
    int UpdateAllRecorderSettings();

    [System.ServiceModel.OperationContract]
    int UpdateAllAnalogRecorderSettings();

    [System.ServiceModel.OperationContract]
    int UpdateAllTriggerSettings();

    [System.ServiceModel.OperationContract]
    int GetSensorTriggerStatus(out BelriMex.Utilities.CC_TRIGGERSTATUS ccTriggerStatus);

    [System.ServiceModel.OperationContract]
    string GetDeviceInfo(BelriMex.SmartCamHvr.Client.Data.Camera nCamera);

    [System.ServiceModel.OperationContract]
    string GetDeviceFrameRate(BelriMex.SmartCamHvr.Client.Data.Camera nCamera);

    [System.ServiceModel.OperationContract]
    uint GetCameraControlVersion();

    /// <summary>
    /// The RecordCamera overloads are numbered by argument count. RecordCamera1 takes camera and
    /// trigger, RecordCamera2 adds SecondsToRecord, and RecordCamera3 replaces that with
    /// PreAlarmSeconds and PostAlarmSeconds; triggerNumber is always the last argument.
    /// </summary>
    [System.ServiceModel.OperationContract(Name = "RecordCamera1")]
    int RecordCamera(int CameraNumber, int triggerNumber);

    [System.ServiceModel.OperationContract(Name = "RecordCamera2")]
    int RecordCamera(int CameraNumber, int SecondsToRecord, int triggerNumber);

    [System.ServiceModel.OperationContract(Name = "RecordCamera3")]
    int RecordCamera(int CameraNumber, int PreAlarmSeconds, int PostAlarmSeconds, int triggerNumber);
    
    [System.ServiceModel.OperationContract]
    void FlushIndexFile(int nCameraID);
    
    [System.ServiceModel.OperationContract]
    int SetExtVideoOut(int nCameraID, int nPort);
    
    /// <summary>
    /// This SendPTZCommand passes the move as four ints, unlike IPTZManager.SendPTZCommand, which
    /// sends a byte array.
    /// </summary>
    [System.ServiceModel.OperationContract]
    int SendPTZCommand(int nCameraID, int nMoveType, int nStart, int nIPSendData);
    
    [System.ServiceModel.OperationContract]
    int GetPTZMode(int nCameraID, out int nPTZMode);
    
    [System.ServiceModel.OperationContract]
    bool IsRebootCameraSupported();
    
    [System.ServiceModel.OperationContract]
    int RebootCamera(int nCameraID);


  }

}
