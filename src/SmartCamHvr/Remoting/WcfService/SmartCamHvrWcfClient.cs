/*
 * Hands out client objects for each HVR service area, such as users, recorder, POS, cameras,
 * options, settings and events, and decides how each area is reached. The static Get*Manager
 * factories take a host address and ask useWcfService whether that host needs WCF. If it does,
 * they open a net.tcp channel to the shared SmartCamHvrService endpoint that WcfString builds; if
 * not, they create a .NET Remoting proxy at a fixed Remote*Manager URI on port 6330. Port
 * decisions are cached per address in two static Hashtables, and CustomPort can override them for
 * the whole process. Instances of the class implement the manager interfaces by forwarding calls
 * to lazily created remoting proxies on the loopback address.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.BusinessObjects;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.SmartCamHvr.Client.Data.DataManager;
using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;
using BelriMex.Utilities;
using BelriMex.Utility;

namespace SmartCamHvr.Remoting.WcfService
{
    public class SmartCamHvrWcfClient :IUserManager, IRecorderManager, IPOSManager, IEventActionManager, IDiskUsageManager, ICameraManager, ISystemLicenseManager, IMonitorRequestInterface, IRecordingScheduleManager, IOptionManager, IIPDecoderManager, IReportsManager, IPTZManager, IVideoPlaybackManager, IHVRSnapshotManager, ICameraMotionManager, ISettingsManager, IEventsManager
    {
        /// <summary>
        /// Process-wide port override shared by every caller. While null, useWcfService and
        /// WcfString look up ports per address. Once it holds a value, that value applies to every
        /// address: a positive value makes useWcfService choose WCF and become the port in the
        /// net.tcp string. Zero makes useWcfService fall back to remoting.
        /// </summary>
        public static uint? CustomPort = null;
        /// <summary>
        /// Used only by IsUsingCustomPort in this class. GetServicePort and GetLocalCustomPort
        /// report their failures through System.Diagnostics.Trace instead.
        /// </summary>
        private static readonly ILog log = Log.GetLogger(typeof(SmartCamHvrWcfClient));
        /// <summary>
        /// Maps an address string to the int port that GetServicePort settled on. Entries are only
        /// ever added or overwritten, never removed. The first answer for an address therefore
        /// stays for the life of the process, even if the DVR settings change later.
        /// </summary>
        private static Hashtable portMapping = new Hashtable();
        /// <summary>
        /// Maps an address string to the boolean custom-port decision made by IsUsingCustomPort.
        /// Like portMapping, entries are never removed, so the first decision for an address is
        /// reused by every later useWcfService call.
        /// </summary>
        private static Hashtable connectionMapping = new Hashtable();

        /// <summary>
        /// Expects a complete endpoint string such as WcfString produces, not a bare host name. The
        /// generic argument is the only thing telling WcfServiceHelper which contract the channel
        /// exposes. Inside this body the parameter name hides the static WcfString method.
        /// </summary>
        public static IUserManager OpenUserManager(string WcfString)
        {
            return WcfServiceHelper<IUserManager>.GetWcfChannel(WcfString);
        }
 
        /// <summary>
        /// Stays null until LocalUM is first read. From then on it holds one proxy for the lifetime
        /// of this instance, and nothing in the class resets it.
        /// </summary>
        private IUserManager localum;
        private IUserManager LocalUM
        {  get
                {
                    // The null test is the only guard. A proxy whose calls start failing is kept
                    // and reused by every later member of this instance.
                    if (localum == null)
                    {
                        string uri = string.Format("{0}://{1}:{2}/RemoteUserManager",
                        ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                        localum = (IUserManager)Activator.GetObject(typeof(IUserManager), uri);
                    }
                    return localum;
                }
        }

        /// <summary>
        /// Passes the credentials to the local user manager unchanged and returns its short result
        /// as is. This wrapper does no checks of its own, so empty or null values reach the
        /// service.
        /// </summary>
        public short VerifyUser(string UserName, string Password)
        {
            return LocalUM.VerifyUser(UserName, Password);
        }
        /// <summary>
        /// The role and capability checks from here down to IsViewerSupported each cost one remote
        /// round trip per call. Nothing is cached on this side, so callers that test roles
        /// repeatedly pay for every test.
        /// </summary>
        public bool IsAdminUser(short UserID)
        {
            return LocalUM.IsAdminUser(UserID);
        }
        public bool IsSystemAccount(short UserID)
        {
            return LocalUM.IsSystemAccount(UserID);
        }
        public bool IsViewer(short UserID)
        {
            return LocalUM.IsViewer(UserID);
        }
        public bool IsViewerSupported()
        {
            return LocalUM.IsViewerSupported();
        }
        /// <summary>
        /// Returns the user list exactly as the local service hands it back. This class neither
        /// filters nor orders it.
        /// </summary>
        public System.Collections.Generic.List<User> SelectUsers()
        {
            return LocalUM.SelectUsers();
        }
        public System.Collections.Generic.List<UserGroups> SelectUserGroups()
        {
            return LocalUM.SelectUserGroups();
        }
        /// <summary>
        /// Takes an int user ID, although VerifyUser yields a short. A short widens implicitly, so
        /// a value from VerifyUser can be passed in directly.
        /// </summary>
        public System.Collections.Generic.List<UserCameras> SelectUserCameras(int userid)
        {
            return LocalUM.SelectUserCameras(userid);
        }
        public System.Collections.Generic.List<UserCameras> SelectCameras()
        {
            return LocalUM.SelectCameras();
        }
        /// <summary>
        /// AddUserCamera and RemoveUserCamera take the same (userid, cameraid) pair. The int result
        /// of each is the service's own status, passed through unchanged.
        /// </summary>
        public int AddUserCamera(int userid, int cameraid)
        {
            return LocalUM.AddUserCamera( userid,  cameraid);
        }
        /// <summary>
        /// Insert, update and delete all send the whole User object and return the service's int
        /// result without interpreting it.
        /// </summary>
        public int InsertUser(User user)
        {
            return LocalUM.InsertUser( user);
        }
        public int UpdateUser(User user)
        {
            return LocalUM.UpdateUser( user);
        }
        public int DeleteUser(User user)
        {
            return LocalUM.DeleteUser( user);
        }
        public int RemoveUserCamera(int userid, int cameraid)
        {
            return LocalUM.RemoveUserCamera( userid, cameraid);
        }
        /// <summary>
        /// The per-user playback preferences come in Select/Save pairs, here and further down. Each
        /// read and each write is a separate remote call, and no value is kept in this instance
        /// between them.
        /// </summary>
        public bool SelectPlaybackReverse(int UserID)
        {
            return LocalUM.SelectPlaybackReverse(UserID);
        }
        public bool SelectUseServerTime(int UserID)
        {
            return LocalUM.SelectUseServerTime(UserID);
        }
        /// <summary>
        /// The speed is stored per user, camera and window view, so SavePlaybackSpeed must be given
        /// the same three values for a later read to find what it wrote.
        /// </summary>
        public string SelectPlaybackSpeed(int UserID, int CameraID, short WindowView)
        {
            return LocalUM.SelectPlaybackSpeed(UserID, CameraID, WindowView);
        }
        public string SelectCameraName(int CameraID)
        {
            return LocalUM.SelectCameraName(CameraID);
        }
        /// <summary>
        /// Demo-user and timeout lookups are forwarded per call; the int timeout is returned
        /// without any unit conversion here.
        /// </summary>
        public bool IsDemoUser(int UserID)
        {
            return LocalUM.IsDemoUser(UserID);
        }
        public int UserTimeout(int UserID)
        {
            return LocalUM.UserTimeout(UserID);
        }
        /// <summary>
        /// The five TouchPoint settings read here (touches, seconds, show-zeros, report type,
        /// grouping) match the five Save methods further down one for one. Each setting travels in
        /// its own call.
        /// </summary>
        public int SelectTouchPointTouches(int UserID)
        {
            return LocalUM.SelectTouchPointTouches(UserID);
        }
        public int SelectTouchPointSeconds(int UserID)
        {
            return LocalUM.SelectTouchPointSeconds(UserID);
        }
        public bool SelectTouchPointShowZeros(int UserID)
        {
            return LocalUM.SelectTouchPointShowZeros(UserID);
        }
        public string SelectTouchPointReportType(int UserID)
        {
            return LocalUM.SelectTouchPointReportType(UserID);
        }
        public int SelectTouchPointGrouping(int UserID)
        {
            return LocalUM.SelectTouchPointGrouping(UserID);
        }
        /// <summary>
        /// Each Save method returns the service's int result unchanged. This class never checks the
        /// value, so callers decide what a failure looks like.
        /// </summary>
        public int SavePlaybackReverse(int UserID, bool PlaybackReverse)
        {
            return LocalUM.SavePlaybackReverse(UserID, PlaybackReverse);
        }
        public int SaveUseServerTime(int UserID, bool UseServerTime)
        {
            return LocalUM.SaveUseServerTime(UserID, UseServerTime);
        }
        public int SavePlaybackSpeed(int UserID, int CameraID, string PlaybackSpeed, short WindowView)
        {
            return LocalUM.SavePlaybackSpeed(UserID, CameraID, PlaybackSpeed, WindowView);
        }
        /// <summary>
        /// Sends a free-form option name and value for one user. No name is checked on this side
        /// before the call.
        /// </summary>
        public int UpdateOption(int UserID, string OptionName, string OptionValue)
        {
            return LocalUM.UpdateOption(UserID, OptionName, OptionValue);
        }
        public int SaveTouchPointTouches(int UserID, int touches)
        {
            return LocalUM.SaveTouchPointTouches(UserID, touches);
        }
        public int SaveTouchPointSeconds(int UserID, int seconds)
        {
            return LocalUM.SaveTouchPointSeconds(UserID, seconds);
        }
        public int SaveTouchPointShowZeros(int UserID, bool showZeros)
        {
            return LocalUM.SaveTouchPointShowZeros(UserID, showZeros);
        }
        public int SaveTouchPointReportType(int UserID, string reportType)
        {
            return LocalUM.SaveTouchPointReportType(UserID, reportType);
        }
        public int SaveTouchPointGrouping(int UserID, int grouping)
        {
            return LocalUM.SaveTouchPointGrouping(UserID, grouping);
        }
        /// <summary>
        /// The two Active Directory capability checks are separate calls. Nothing stops a caller
        /// from using the authentication members below without asking them first.
        /// </summary>
        public bool IsADSupported()
        {
            return LocalUM.IsADSupported();
        }
        public bool IsServerOnAD()
        {
            return LocalUM.IsServerOnAD();
        }
        /// <summary>
        /// Both out strings are filled by the remote call. If the proxy throws, the exception
        /// propagates and the caller must not use the out variables.
        /// </summary>
        public bool IsAuthenticate(string Username, string Password, out string Path, out string FilterAltr)
        {
            return LocalUM.IsAuthenticate(Username, Password, out Path, out FilterAltr);
        }
        /// <summary>
        /// Group lookups are forwarded with their string arguments untouched, including any case or
        /// spacing the caller supplied.
        /// </summary>
        public bool Groupnameexists(string GroupName)
        {
            return LocalUM.Groupnameexists(GroupName);
        }
        public string Getgroups(string Gpath, string Gfilteraltr)
        {
            return LocalUM.Getgroups(Gpath, Gfilteraltr);
        }
        /// <summary>
        /// Same pattern as OpenUserManager: the argument must be a full net.tcp endpoint string,
        /// and the recorder contract comes from the generic argument.
        /// </summary>
        public static IRecorderManager OpenRecorderManager(string WcfString)
        {
            return WcfServiceHelper<IRecorderManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Holds the loopback recorder proxy once LocalRM has been read. It is never reset.
        /// </summary>
        private IRecorderManager localrm;
        /// <summary>
        /// Same loopback URI scheme as LocalUM, with the RemoteRecorderManager object name on port
        /// 6330.
        /// </summary>
        private IRecorderManager LocalRM
        {
            get
            {
                if (localrm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteRecorderManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localrm = (IRecorderManager)Activator.GetObject(typeof(IRecorderManager), uri);
                }
                return localrm;
            }
        }
        /// <summary>
        /// The active and inactive camera lists come from two independent calls, so a camera that
        /// changes state between them can appear in both lists or in neither.
        /// </summary>
        public System.Collections.Generic.List<int> GetActiveCameras()
        {
            return LocalRM.GetActiveCameras();
        }
        public System.Collections.Generic.List<int> GetInactiveCameras()
        {
            return LocalRM.GetInactiveCameras();
        }
        /// <summary>
        /// Forwards the watchdog request and returns the service's boolean without acting on it.
        /// </summary>
        public bool EndWatchdog()
        {
            return LocalRM.EndWatchdog();
        }
        /// <summary>
        /// Connect and disconnect send the whole Camera object and return the recorder's int
        /// status.
        /// </summary>
        public int ConnectCamera(Camera nCamera)
        {
            return LocalRM.ConnectCamera(nCamera);
        }
        public int DisconnectCamera(Camera nCamera)
        {
            return LocalRM.DisconnectCamera(nCamera);
        }
        /// <summary>
        /// Five out values are written by the remote recorder in this order: brightness, contrast,
        /// saturation, hue, sharpness.
        /// </summary>
        public void GetDefaultVideoSettings(int nCameraModel, out int nBrightness, out int nContrast, out int nSaturation, out int nHue, out int nSharpness)
        {
            LocalRM.GetDefaultVideoSettings(nCameraModel, out nBrightness, out nContrast, out nSaturation, out nHue, out nSharpness);
        }
        /// <summary>
        /// Serves callers that need only three values. It still makes the five-value remote call,
        /// and hue and sharpness land in throwaway locals. The zero initialisers are overwritten by
        /// the call, so they never reach the caller.
        /// </summary>
        public void GetDefaultVideoSettings(int nCameraModel, out int nBrightness, out int nContrast, out int nSaturation)
        {
            var nHue = 0;
            var nSharpness = 0;
            LocalRM.GetDefaultVideoSettings(nCameraModel, out nBrightness, out nContrast, out nSaturation, out nHue, out nSharpness);
        }
        /// <summary>
        /// Every range getter has the same shape: the int return carries the recorder's status, and
        /// the min and max come back through the out parameters.
        /// </summary>
        public int GetBrightnessRange(Camera nCamera, out int nMin, out int nMax)
        {
            return LocalRM.GetBrightnessRange(nCamera, out nMin, out nMax);
        }
        public int GetContrastRange(Camera nCamera, out int nMin, out int nMax)
        {
            return LocalRM.GetContrastRange(nCamera, out nMin, out nMax);
        }
        public int GetSaturationRange(Camera nCamera, out int nMin, out int nMax)
        {
            return LocalRM.GetSaturationRange(nCamera,out nMin, out nMax);
        }
        public int GetHueRange(Camera nCamera, out int nMin, out int nMax)
        {
            return LocalRM.GetHueRange(nCamera, out nMin, out nMax);
        }
        public int GetSharpnessRange(Camera nCamera, out int nMin, out int nMax)
        {
            return LocalRM.GetSharpnessRange(nCamera, out nMin, out nMax);
        }
        /// <summary>
        /// Frame rates and frame sizes come back as string arrays through out parameters; the int
        /// return is the status.
        /// </summary>
        public int GetFrameRates(Camera nCamera, out string[] astr)
        {
            return LocalRM.GetFrameRates(nCamera, out astr);
        }
        public int GetFrameSizes(Camera nCamera, out string[] astr)
        {
            return LocalRM.GetFrameSizes(nCamera, out astr);
        }
        /// <summary>
        /// Despite the parameter name, this array holds ints, not strings.
        /// </summary>
        public int GetStreamType(Camera nCamera, out int[] astr)
        {
            return LocalRM.GetStreamType(nCamera, out astr);
        }
        /// <summary>
        /// Width and height of the motion grid are returned through out values alongside the status
        /// code.
        /// </summary>
        public int GetMotionSize(Camera nCamera, out int nWidth, out int nHeight)
        {
            return LocalRM.GetMotionSize(nCamera, out nWidth, out nHeight);
        }
        public int GetQualityRange(Camera nCamera, out int nMin, out int nMax)
        {
            return LocalRM.GetQualityRange(nCamera, out nMin, out nMax);
        }
        /// <summary>
        /// The Update methods come in two forms. Some take a camera ID and act on that camera; the
        /// All variants take no arguments. Each returns the recorder's int result unchanged.
        /// </summary>
        public int UpdateMotionSettings(int nCameraID)
        {
            return LocalRM.UpdateMotionSettings(nCameraID);
        }
        public int UpdateAllMotionSettings()
        {
            return LocalRM.UpdateAllMotionSettings();
        }
        public int UpdateRecorderSettings(int nCameraID)
        {
            return LocalRM.UpdateRecorderSettings(nCameraID);
        }
        public int UpdateVideoSettings(int nCameraID)
        {
            return LocalRM.UpdateVideoSettings(nCameraID);
        }
        public int UpdateAllRecorderSettings()
        {
            return LocalRM.UpdateAllRecorderSettings();
        }
        public int UpdateAllAnalogRecorderSettings()
        {
            return LocalRM.UpdateAllAnalogRecorderSettings();
        }
        public int UpdateAllTriggerSettings()
        {
            return LocalRM.UpdateAllTriggerSettings();
        }
        /// <summary>
        /// The trigger status structure is filled by the remote call; the int return is the status.
        /// </summary>
        public int GetSensorTriggerStatus(out CC_TRIGGERSTATUS ccTriggerStatus)
        {
            return LocalRM.GetSensorTriggerStatus(out ccTriggerStatus);
        }
        public string  GetDeviceInfo(Camera nCamera)
        {
            return LocalRM.GetDeviceInfo(nCamera);
        }
        public string GetDeviceFrameRate(Camera nCamera)
        {
            return LocalRM.GetDeviceFrameRate(nCamera);
        }
        /// <summary>
        /// Returns the version as a uint exactly as reported, with no parsing or comparison here.
        /// </summary>
        public uint GetCameraControlVersion()
        {
            return LocalRM.GetCameraControlVersion();
        }
        /// <summary>
        /// The three RecordCamera overloads are told apart by argument count. With two ints only
        /// the camera number and trigger are sent; three ints add a recording length in seconds;
        /// four ints add separate pre-alarm and post-alarm seconds.
        /// </summary>
        public int RecordCamera(int CameraNumber, int triggerNumber)
        {
            return LocalRM.RecordCamera(CameraNumber, triggerNumber);
        }
        public int RecordCamera(int CameraNumber, int SecondsToRecord, int triggerNumber)
        {
            return LocalRM.RecordCamera(CameraNumber, SecondsToRecord, triggerNumber);
        }
        public int RecordCamera(int CameraNumber, int PreAlarmSeconds, int PostAlarmSeconds, int triggerNumber)
        {
            return LocalRM.RecordCamera(CameraNumber, PreAlarmSeconds, PostAlarmSeconds, triggerNumber);
        }
        /// <summary>
        /// A void call. A failure can only reach the caller as an exception from the proxy.
        /// </summary>
        public void FlushIndexFile(int nCameraID)
        {
            LocalRM.FlushIndexFile(nCameraID);
        }
        public int SetExtVideoOut(int nCameraID, int nPort)
        {
            return LocalRM.SetExtVideoOut(nCameraID,nPort);
        }
        /// <summary>
        /// This four-int PTZ command goes to the recorder. The byte-array overload further down
        /// goes to the PTZ manager instead, and C# picks between them by the argument types.
        /// </summary>
        public int SendPTZCommand(int nCameraID, int nMoveType, int nStart, int nIPSendData)
        {
            return LocalRM.SendPTZCommand(nCameraID, nMoveType, nStart, nIPSendData);
        }
        /// <summary>
        /// The PTZ mode comes back through the out parameter; the int return is the status.
        /// </summary>
        public  int GetPTZMode(int nCameraID, out int nPTZMode)
        {
            return LocalRM.GetPTZMode(nCameraID, out nPTZMode);
        }
        /// <summary>
        /// RebootCamera does not consult this check itself. Callers that want to avoid unsupported
        /// reboots have to ask first.
        /// </summary>
        public bool IsRebootCameraSupported()
        {
            return LocalRM.IsRebootCameraSupported();
        }
        public int RebootCamera(int nCameraID)
        {
            return LocalRM.RebootCamera(nCameraID);
        }
        /// <summary>
        /// Same pattern as the other Open methods, here for the POS contract.
        /// </summary>
        public static IPOSManager OpenPOSManager(string WcfString)
        {
            return WcfServiceHelper<IPOSManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Loopback POS proxy, created on first use by LocalPM.
        /// </summary>
        private IPOSManager localpm;
        /// <summary>
        /// Same loopback URI scheme, using the RemotePOSManager object name.
        /// </summary>
        private IPOSManager LocalPM
        {
            get
            {
                if (localpm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemotePOSManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localpm = (IPOSManager)Activator.GetObject(typeof(IPOSManager), uri);
                }
                return localpm;
            }
        }

        /// <summary>
        /// This and the other POS lookup and transaction members that throw NotSupportedException
        /// never touch LocalPM. Calling them neither creates the proxy nor contacts the service.
        /// </summary>
        System.Collections.Generic.List<POS_MajorDepartment> IPOSManager.GetMajorDepartments()
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_MinorDepartment> IPOSManager.GetMinorDepartments()
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_SalesType> IPOSManager.GetSalesTypes()
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_TaxCode> IPOSManager.GetTaxCodes()
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_TenderType> IPOSManager.GetTenderTypes()
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_Cashier> IPOSManager.GetCashiers()
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_TransactionType> IPOSManager.GetTransactionTypes()
        {
            throw new NotSupportedException();
        }
 

        /// <summary>
        /// The two flags are passed through untouched, so a caller can set both, one or neither.
        /// </summary>
        System.Collections.Generic.List<POS_Terminal> IPOSManager.GetTerminals(bool bNonFuelTerminals, bool bFuelTerminals)
        {
            return LocalPM.GetTerminals(bNonFuelTerminals, bFuelTerminals);
        }
 

        System.Collections.Generic.List<POSParserType> IPOSManager.GetAllPOSParserTypes()
        {
            return LocalPM.GetAllPOSParserTypes();
        }
 

        System.Collections.Generic.List<POSDBBackupLog> IPOSManager.GetPOSDBBackupLog()
        {
            return LocalPM.GetPOSDBBackupLog();
        }
 

        /// <summary>
        /// Returns the camera IDs linked to one terminal, as the service reports them.
        /// </summary>
        System.Collections.Generic.List<int> IPOSManager.GetTerminalCameras(int iTerminalID)
        {
            return LocalPM.GetTerminalCameras(iTerminalID);
        }
 

        /// <summary>
        /// GetTerminalID only looks a terminal up. SaveAndGetTerminalID, next, is the variant to
        /// use when the terminal number may not exist yet.
        /// </summary>
        int IPOSManager.GetTerminalID(string terminalNumber)
        {
            return LocalPM.GetTerminalID(terminalNumber);
        }
 

        int IPOSManager.SaveAndGetTerminalID(string terminalNumber)
        {
            return LocalPM.SaveAndGetTerminalID(terminalNumber);
        }
 

        /// <summary>
        /// Adding needs both IDs. Of the two removal overloads, one takes a terminal and camera
        /// pair, the other only a camera ID, and they are told apart by argument count.
        /// </summary>
        int IPOSManager.TerminalCameraAdd(int iTerminalID, int iCameraID)
        {
            return LocalPM.TerminalCameraAdd(iTerminalID, iCameraID);
        }
 

        int IPOSManager.TerminalCameraRemove(int iTerminalID, int iCameraID)
        {
            return LocalPM.TerminalCameraRemove(iTerminalID, iCameraID);
        }
 

        int IPOSManager.TerminalCameraRemove(int iCameraID)
        {
            return LocalPM.TerminalCameraRemove(iCameraID);
        }
 

        int IPOSManager.GetTransactionCount(POS_TransactionSearch transaction)
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_Transaction> IPOSManager.GetTransactions(POS_TransactionSearch transaction)
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_Transaction_Raw> IPOSManager.GetTransactionRawData(int receiptNumber)
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_Transaction_Raw> IPOSManager.GetTransactionRawData(long transactionID)
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_Header> IPOSManager.GetPOSHeader(POS_TransactionSearch transaction)
        {
            throw new NotSupportedException();
        }
 

        System.Collections.Generic.List<POS_DiscountType> IPOSManager.GetDiscountTypes()
        {
            throw new NotSupportedException();
        }
 

        /// <summary>
        /// The list is sent whole and a list comes back; this class does not match the two lists
        /// up.
        /// </summary>
        System.Collections.Generic.List<POS_ConfigParms> IPOSManager.GetConfigParms(System.Collections.Generic.List<POS_ConfigParms> configParmsList)
        {
            return LocalPM.GetConfigParms(configParmsList);
        }
 

        /// <summary>
        /// One call carries the whole list, and the int result is returned unchanged.
        /// </summary>
        int IPOSManager.AddUpdateConfigParms(System.Collections.Generic.List<POS_ConfigParms> configParmsList)
        {
            return LocalPM.AddUpdateConfigParms(configParmsList);
        }
 

        /// <summary>
        /// A void call. A missing key can only be reported as an exception from the service.
        /// </summary>
        void IPOSManager.DeleteConfigParms(string parentKey, string subKey)
        {
            LocalPM.DeleteConfigParms(parentKey, subKey);
        }
 

        string IPOSManager.GetReceiptText(long transactionID)
        {
            throw new NotSupportedException();
        }
 

        /// <summary>
        /// TerminalRemove does not check this flag itself, so callers should test it first.
        /// </summary>
        bool IPOSManager.IsTerminalRemoveSupported()
        {
            return LocalPM.IsTerminalRemoveSupported();
        }
 

        int IPOSManager.TerminalRemove(int iTerminalID)
        {
            return LocalPM.TerminalRemove(iTerminalID);
        }
 

        /// <summary>
        /// Returns the service's int result for one terminal without interpreting it.
        /// </summary>
        int IPOSManager.CheckTransaction(int iTerminalID)
        {
            return LocalPM.CheckTransaction(iTerminalID);
        }

        /// <summary>
        /// Opens a WCF channel for event actions from a full endpoint string.
        /// </summary>
        public static IEventActionManager OpenEventActionManager(string WcfString)
        {
            return WcfServiceHelper<IEventActionManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Event-action proxy cache, filled by LocalEAM on first read.
        /// </summary>
        private IEventActionManager localeam;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteEventActionManager object name.
        /// </summary>
        private IEventActionManager LocalEAM
        {
            get
            {
                if (localeam == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteEventActionManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localeam = (IEventActionManager)Activator.GetObject(typeof(IEventActionManager), uri);
                }
                return localeam;
            }
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.POSEventType> IEventActionManager.GetPOSEventTypeList()
        {
          return LocalEAM.GetPOSEventTypeList();
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.EventAction> IEventActionManager.GetList()
        {
          return LocalEAM.GetList();
        }
        /// <summary>
        /// The two Delete overloads take either the EventAction object or its ID as a string. C#
        /// picks between them by the argument type.
        /// </summary>
        void IEventActionManager.Delete(BelriMex.SmartCamHvr.Client.Data.EventAction deleteMe)
        {
          LocalEAM.Delete(deleteMe);
        }
        void IEventActionManager.Delete(String EAID)
        {
          LocalEAM.Delete(EAID);
        }
        /// <summary>
        /// Returns the EventAction the service sends back, which may differ from the one passed in,
        /// so callers should continue with the returned object.
        /// </summary>
        BelriMex.SmartCamHvr.Client.Data.EventAction IEventActionManager.Save(BelriMex.SmartCamHvr.Client.Data.EventAction saveMe)
        {
          return LocalEAM.Save(saveMe);
        }
        /// <summary>
        /// Only reports whether the service supports event actions; no other member here checks it.
        /// </summary>
        bool  IEventActionManager.EventActionSupported()
        {
          return LocalEAM.EventActionSupported();
        }
        /// <summary>
        /// Opens a WCF channel for disk usage from a full endpoint string.
        /// </summary>
        public static IDiskUsageManager OpenDiskUsageManager(string WcfString)
        {
            return WcfServiceHelper<IDiskUsageManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Disk-usage proxy cache, filled by LocalDUM on first read.
        /// </summary>
        private IDiskUsageManager localdum;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteDiskUsageManager object name.
        /// </summary>
        private IDiskUsageManager LocalDUM
        {
            get
            {
                if (localdum == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteDiskUsageManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localdum = (IDiskUsageManager)Activator.GetObject(typeof(IDiskUsageManager), uri);

                }
                return localdum;
            }
        }
        /// <summary>
        /// GetList and GetDriveList are separate remote calls returning the same element type.
        /// </summary>
        System.Collections.Generic.List<DiskUsage> IDiskUsageManager.GetList()
        {
            return LocalDUM.GetList();
        }
        System.Collections.Generic.List<DiskUsage> IDiskUsageManager.GetDriveList()
        {
            return LocalDUM.GetDriveList();
        }
        /// <summary>
        /// The earliest and latest recorded dates are fetched separately, so recording activity
        /// between the two calls can move either bound.
        /// </summary>
        DateTime IDiskUsageManager.GetEarliestRecordedDate()
        {
            return LocalDUM.GetEarliestRecordedDate();
        }
        DateTime IDiskUsageManager.GetLatestRecordedDate()
        {
            return LocalDUM.GetLatestRecordedDate();
        }
        /// <summary>
        /// All four arguments, including the enabled-cameras flag, go to the service unchanged. The
        /// result is a list of ints.
        /// </summary>
        System.Collections.Generic.List<int> IDiskUsageManager.GetFPH(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {
         return LocalDUM.GetFPH(UserID,dtStart,dtEnd,bEnableCamerasOnly);
        }
        /// <summary>
        /// The per-camera form takes a single camera ID instead of a user.
        /// </summary>
        System.Collections.Generic.List<FPHByCamera> IDiskUsageManager.GetFPHByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {
         return LocalDUM.GetFPHByCamera(dtStart,dtEnd,nCameraID);
        }
        /// <summary>
        /// The file-size queries mirror the FPH queries argument for argument.
        /// </summary>
        System.Collections.Generic.List<int> IDiskUsageManager.GetFileSize(short UserID, DateTime dtStart, DateTime dtEnd, bool bEnableCamerasOnly)
        {
            return LocalDUM.GetFileSize(UserID, dtStart, dtEnd, bEnableCamerasOnly);
        }
        System.Collections.Generic.List<FPHByCamera> IDiskUsageManager.GetFileSizeByCamera(DateTime dtStart, DateTime dtEnd, int nCameraID)
        {
            return LocalDUM.GetFileSizeByCamera(dtStart, dtEnd, nCameraID);
        }
        /// <summary>
        /// SMART drive history is listed, queried and written through three separate calls.
        /// </summary>
        System.Collections.Generic.List<SMARTDriveHistory> IDiskUsageManager.GetSMARTDriveHistory()
        {
            return LocalDUM.GetSMARTDriveHistory();
        }
        /// <summary>
        /// Each date is passed together with its own boolean flag, and the drive letter and serial
        /// number follow as strings. Nothing is trimmed or checked here.
        /// </summary>
        System.Collections.Generic.List<DiskUsage> IDiskUsageManager.GetSMARTDriveHistoryData(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, string sDriveLetter, string sSerialNumber)
        {
            return LocalDUM.GetSMARTDriveHistoryData(dtStart,bUsedtStart,dtEnd,bUsedtEnd,sDriveLetter,sSerialNumber);
        }
        /// <summary>
        /// A void call that takes no arguments. It returns no status, so a failure can only arrive
        /// as an exception.
        /// </summary>
        void IDiskUsageManager.SetSMARTDriveHistory()
        {
            LocalDUM.SetSMARTDriveHistory();
        }

        /// <summary>
        /// The drive list and the update both go straight to the disk-usage service.
        /// </summary>
        System.Collections.Generic.List<DiskUsage> IDiskUsageManager.GetAvailableSystemDrives()
        {
            return LocalDUM.GetAvailableSystemDrives();
        }
        /// <summary>
        /// The second argument is forwarded untouched to the service, and its bool result comes
        /// back as is.
        /// </summary>
        bool IDiskUsageManager.UpdateDrive(string strDriveLetter, bool bRemove)
        {
            return LocalDUM.UpdateDrive(strDriveLetter,bRemove);
        }
        /// <summary>
        /// Opens a WCF channel for the camera contract from a full endpoint string.
        /// </summary>
        public static ICameraManager OpenCameraManager(string WcfString)
        {
            return WcfServiceHelper<ICameraManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Camera proxy cache, filled by LocalCM on first read.
        /// </summary>
        private ICameraManager localcm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteCameraManager object name.
        /// </summary>
        private ICameraManager LocalCM
        {
            get
            {
                if (localcm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteCameraManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localcm = (ICameraManager)Activator.GetObject(typeof(ICameraManager), uri);
                }
                return localcm;
            }
        }
        /// <summary>
        /// Returns the short value produced by the service for the new zone type.
        /// </summary>
        short ICameraManager.AddAnalyticsZoneType(string ZoneTypeDescription)
        {
          return LocalCM.AddAnalyticsZoneType(ZoneTypeDescription);
        }
        /// <summary>
        /// The Supported and Installed checks in this section are one remote call each and are
        /// never cached here.
        /// </summary>
        bool  ICameraManager.AnalyticsIPCamerasSupported()
        {
          return LocalCM.AnalyticsIPCamerasSupported();
        }
        bool ICameraManager.AnalyticsZoneTypeSupported()
        {
          return LocalCM.AnalyticsZoneTypeSupported();
        }
        bool ICameraManager.AssignZoneTypeToAnalyticsZone(AnalyticsCameraZone zoneToSave)
        {
          return LocalCM.AssignZoneTypeToAnalyticsZone(zoneToSave);
        }

        /// <summary>
        /// The description is forwarded as given; the service's bool result is the only success
        /// signal.
        /// </summary>
        bool ICameraManager.BackUpCameras(string Description)
        {
          return LocalCM.BackUpCameras(Description);
        }

        /// <summary>
        /// The nullable roll and pan are forwarded as they are, so a null value reaches the service
        /// unchanged.
        /// </summary>
        void ICameraManager.CalibrateCamera(int cameraId, double height, double tiltAngle, double fieldOfView, double? roll, double? pan)
        {
          LocalCM.CalibrateCamera(cameraId, height, tiltAngle, fieldOfView, roll, pan);
        }
        bool  ICameraManager.CameraGroupsInstalled()
        {
          return LocalCM.CameraGroupsInstalled();
        }
        bool  ICameraManager.CameraGroupsPresetInstalled()
        {
          return LocalCM.CameraGroupsPresetInstalled();
        }
        bool  ICameraManager.ChangeH264ToMPEG4forANALOGCameras()
        {
          return LocalCM.ChangeH264ToMPEG4forANALOGCameras();
        }
        /// <summary>
        /// Three Delete overloads, separated by parameter types: PTZ presets with a camera ID
        /// (void), a camera ID with a user ID, or a Camera object with a user ID (both returning an
        /// int).
        /// </summary>
        void  ICameraManager.Delete(int cameraID, BelriMex.SmartCamHvr.Client.Data.CameraPTZPresets value)
        {
          LocalCM.Delete(cameraID, value);
        }
        int  ICameraManager.Delete(int cameraID, short iUserID)
        {
          return LocalCM.Delete(cameraID, iUserID);
        }
        int  ICameraManager.Delete(Camera value, short iUserID)
        {
          return LocalCM.Delete(value, iUserID);
        }
        bool  ICameraManager.DeleteAnalyticsZoneType(AnalyticsZoneType aZoneType)
        {
          return LocalCM.DeleteAnalyticsZoneType(aZoneType);
        }
        /// <summary>
        /// Removes a camera group by ID. Being void, it has no status return to check.
        /// </summary>
        void  ICameraManager.DeleteCameraGroup(int CameraGroupID)
        {
          LocalCM.DeleteCameraGroup(CameraGroupID);
        }
        /// <summary>
        /// Deleting and restoring backed-up cameras are keyed by the backup DateTime, so callers
        /// have to pass the same value that SelectRestoreCameraDescriptions reports.
        /// </summary>
        bool  ICameraManager.DeleteRestoredCameras(DateTime date)
        {
          return LocalCM.DeleteRestoredCameras(date);
        }
        /// <summary>
        /// The analytics and audio toggles send the whole Camera object. Only EnableAudio carries
        /// an extra record flag.
        /// </summary>
        void  ICameraManager.DisableAnalytics(Camera cam)
        {
          LocalCM.DisableAnalytics(cam);
        }
        void  ICameraManager.DisableAudio(Camera cam)
        {
          LocalCM.DisableAudio(cam);
        }
        void  ICameraManager.EnableAnalytics(Camera cam)
        {
          LocalCM.EnableAnalytics(cam);
        }
        void  ICameraManager.EnableAudio(Camera cam, bool record)
        {
          LocalCM.EnableAudio(cam, record);
        }
        bool  ICameraManager.EventMotionBlockSupported()
        {
          return LocalCM.EventMotionBlockSupported();
        }
        CameraGroups  ICameraManager.GetCameraGroups()
        {
          return LocalCM.GetCameraGroups();
        }
        System.Collections.Generic.List<BelriMex.IPCameraStream.CgiZoneData> ICameraManager.GetClassifications(int cameraId)
        {
          return LocalCM.GetClassifications(cameraId);
        }
        /// <summary>
        /// Both GetItem overloads look a camera up by ID; the two-argument form also passes a
        /// CameraDetails value.
        /// </summary>
        Camera  ICameraManager.GetItem(int cameraID, CameraDetails options)
        {
          return LocalCM.GetItem(cameraID, options);
        }
        Camera  ICameraManager.GetItem(int cameraID)
        {
          return LocalCM.GetItem(cameraID);
        }
        /// <summary>
        /// GetList filters by user ID, with or without CameraDetails. GetList1 takes only the
        /// options and no user.
        /// </summary>
        System.Collections.Generic.List<Camera> ICameraManager.GetList(short UserID, CameraDetails options)
        {
          return LocalCM.GetList(UserID, options);
        }
        System.Collections.Generic.List<Camera> ICameraManager.GetList(short UserID)
        {
          return LocalCM.GetList(UserID);
        }
        System.Collections.Generic.List<Camera> ICameraManager.GetList1(CameraDetails options)
        {
          return LocalCM.GetList1(options);
        }
        /// <summary>
        /// Takes a board number and returns the service's maximum channel number without any
        /// change.
        /// </summary>
        int  ICameraManager.GetMaxChannelNumber(int nBoardNumber)
        {
          return LocalCM.GetMaxChannelNumber(nBoardNumber);
        }
        int  ICameraManager.GetNextCameraNumberAvailable()
        {
          return LocalCM.GetNextCameraNumberAvailable();
        }
        System.Collections.Generic.List<BelriMex.IPCameraStream.CgiZoneData> ICameraManager.GetZoneData(int cameraId)
        {
          return LocalCM.GetZoneData(cameraId);
        }
        /// <summary>
        /// ReadCameraGroup and ReadParamGroup have identical shapes and forward the group name as
        /// given.
        /// </summary>
        System.Collections.Generic.List<string> ICameraManager.ReadCameraGroup(int cameraId, string group)
        {
          return LocalCM.ReadCameraGroup(cameraId, group);
        }
        System.Collections.Generic.List<string> ICameraManager.ReadParamGroup(int cameraId, string group)
        {
          return LocalCM.ReadParamGroup(cameraId, group);
        }
        void  ICameraManager.ResetEvents(int cameraId)
        {
          LocalCM.ResetEvents(cameraId);
        }
        /// <summary>
        /// RestoreCamera acts on one camera ID; RestoreCameras acts on a whole backup identified by
        /// its date.
        /// </summary>
        void  ICameraManager.RestoreCamera(int cameraId)
        {
          LocalCM.RestoreCamera(cameraId);
        }
        bool  ICameraManager.RestoreCameras(DateTime date)
        {
          return LocalCM.RestoreCameras(date);
        }
        /// <summary>
        /// The four Save overloads are chosen by the second argument's type: presets, video
        /// settings, a Camera with a user ID, or a camera number. Callers should continue with the
        /// returned object, not the one they passed in.
        /// </summary>
        BelriMex.SmartCamHvr.Client.Data.CameraPTZPresets ICameraManager.Save(int cameraID, BelriMex.SmartCamHvr.Client.Data.CameraPTZPresets value)
        {
          return LocalCM.Save(cameraID, value);
        }
        BelriMex.SmartCamHvr.Client.Data.VideoSettings ICameraManager.Save(int cameraID, BelriMex.SmartCamHvr.Client.Data.VideoSettings value)
        {
          return LocalCM.Save(cameraID, value);
        }
        Camera  ICameraManager.Save(Camera value, short iUserID)
        {
          return LocalCM.Save(value, iUserID);
        }
        int  ICameraManager.Save(int cameraID, int cameraNumber)
        {
          return LocalCM.Save(cameraID, cameraNumber);
        }
        bool  ICameraManager.SaveAnalyticsZoneType(AnalyticsZoneType aZoneType)
        {
          return LocalCM.SaveAnalyticsZoneType(aZoneType);
        }
        int  ICameraManager.SaveCameraGroup(CameraGroup cg)
        {
          return LocalCM.SaveCameraGroup(cg);
        }
        /// <summary>
        /// Lists the available backups whose dates feed RestoreCameras and DeleteRestoredCameras.
        /// </summary>
        System.Collections.Generic.List<RestoreCameras> ICameraManager.SelectRestoreCameraDescriptions()
        {
          return LocalCM.SelectRestoreCameraDescriptions();
        }
        bool  ICameraManager.ServerSupportsPTZDelete()
        {
          return LocalCM.ServerSupportsPTZDelete();
        }
        /// <summary>
        /// The metadata and scene-change toggles pass a camera ID and an on/off flag; neither
        /// returns a status.
        /// </summary>
        void  ICameraManager.ToggleMetadata(int cameraId, bool turnOn)
        {
          LocalCM.ToggleMetadata(cameraId, turnOn);
        }
        void  ICameraManager.ToggleSceneChangeDetection(int cameraId, bool turnOn)
        {
          LocalCM.ToggleSceneChangeDetection(cameraId, turnOn);
        }
  
        bool  ICameraManager.TouchPointDataSupported()
        {
          return LocalCM.TouchPointDataSupported();
        }
        /// <summary>
        /// The field list, object type and parent are forwarded together; the string the service
        /// returns comes back unchanged.
        /// </summary>
        string ICameraManager.UpdateAnalyticsObject(int cameraId, string id, bool isRemove, System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> fields, BelriMex.IPCameraStream.ObjectType objectType, string parent)
        {
          return LocalCM.UpdateAnalyticsObject(cameraId, id, isRemove, fields, objectType, parent);
        }
        string ICameraManager.UpdateAnalyticsSetting(int cameraId, string setting, string value, string extraData)
        {
          return LocalCM.UpdateAnalyticsSetting(cameraId, setting, value, extraData);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.AnalyticsCameraZone> ICameraManager.getAnalyticsCameraZoneData()
        {
          return LocalCM.getAnalyticsCameraZoneData();
        }
        /// <summary>
        /// The two people-counting zone overloads are told apart by the presence of the bool
        /// argument.
        /// </summary>
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.AnalyticsCameraZone> ICameraManager.getAnalyticsPeopleCountingCameraZoneData(bool onlyReturnTouchPointZones)
        {
          return LocalCM.getAnalyticsPeopleCountingCameraZoneData(onlyReturnTouchPointZones);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.AnalyticsCameraZone> ICameraManager.getAnalyticsPeopleCountingCameraZoneData()
        {
          return LocalCM.getAnalyticsPeopleCountingCameraZoneData();
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.AnalyticsZoneType> ICameraManager.getAnalyticsZoneTypes()
        {
          return LocalCM.getAnalyticsZoneTypes();
        }
        /// <summary>
        /// Maps a camera number to an ID through the camera service. The video playback section
        /// offers a separate conversion through another service.
        /// </summary>
        int  ICameraManager.getCameraID(int cameraNumber)
        {
          return LocalCM.getCameraID(cameraNumber);
        }
        /// <summary>
        /// The three people-counting overloads narrow the query by arity: zone name with camera ID,
        /// zone type alone, or neither. Each returns a DataTable produced by the service.
        /// </summary>
        System.Data.DataTable ICameraManager.getPeopleCountingData(DateTime startTime, DateTime endTime, int intervalMinutes, string zonename, int cameraid)
        {
          return LocalCM.getPeopleCountingData(startTime, endTime, intervalMinutes, zonename, cameraid);
        }
        System.Data.DataTable ICameraManager.getPeopleCountingData(DateTime startTime, DateTime endTime, int intervalMinutes, string zoneType)
        {
          return LocalCM.getPeopleCountingData(startTime, endTime, intervalMinutes, zoneType);
        }
        System.Data.DataTable ICameraManager.getPeopleCountingData(DateTime startTime, DateTime endTime, int intervalMinutes)
        {
          return LocalCM.getPeopleCountingData(startTime, endTime, intervalMinutes);
        }
        /// <summary>
        /// The summary overloads follow the same pattern, with or without a zone type.
        /// </summary>
        System.Data.DataTable ICameraManager.getPeopleCountingDataSummary(DateTime startTime, DateTime endTime, int intervalMinutes, string zoneType)
        {
          return LocalCM.getPeopleCountingDataSummary(startTime, endTime, intervalMinutes, zoneType);
        }
        System.Data.DataTable ICameraManager.getPeopleCountingDataSummary(DateTime startTime, DateTime endTime, int intervalMinutes)
        {
          return LocalCM.getPeopleCountingDataSummary(startTime, endTime, intervalMinutes);
        }
        System.Data.DataTable ICameraManager.getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents, string zonename, int cameraid, bool includeRowsWithZeroEvents)
        {
          return LocalCM.getTouchPointData(startDate, endDate, intervalSeconds, checkSeconds, checkNumEvents, zonename, cameraid);
        }
        /// <summary>
        /// Forwards all seven arguments to the matching seven-argument remote overload.
        /// </summary>
        System.Data.DataTable ICameraManager.getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents, string zonename, int cameraid)
        {
          return LocalCM.getTouchPointData(startDate, endDate, intervalSeconds, checkSeconds, checkNumEvents, zonename, cameraid);
        }
        /// <summary>
        /// The two camera-independent TouchPoint overloads differ only by the trailing bool.
        /// </summary>
        System.Data.DataTable ICameraManager.getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents, bool includeRowsWithZeroEvents)
        {
          return LocalCM.getTouchPointData(startDate, endDate, intervalSeconds, checkSeconds, checkNumEvents, includeRowsWithZeroEvents);
        }
        System.Data.DataTable ICameraManager.getTouchPointData(DateTime startDate, DateTime endDate, int intervalSeconds, int checkSeconds, int checkNumEvents)
        {
          return LocalCM.getTouchPointData(startDate, endDate, intervalSeconds, checkSeconds, checkNumEvents);
        }
        /// <summary>
        /// The event queries mirror the data queries without an interval argument, with or without
        /// a zone and camera filter.
        /// </summary>
        System.Data.DataTable ICameraManager.getTouchPointEvents(DateTime startDate, DateTime endDate, int checkSeconds, int checkNumEvents, string zonename, int cameraid)
        {
          return LocalCM.getTouchPointEvents(startDate, endDate, checkSeconds, checkNumEvents, zonename, cameraid);
        }
        System.Data.DataTable ICameraManager.getTouchPointEvents(DateTime startDate, DateTime endDate, int checkSeconds, int checkNumEvents)
        {
          return LocalCM.getTouchPointEvents(startDate, endDate, checkSeconds, checkNumEvents);
        }

        /// <summary>
        /// Capability checks for camera-number saving, rotation and ping are separate calls and are
        /// never cached here.
        /// </summary>
        bool ICameraManager.IsSupportSaveCameraNumber()
        {
            return LocalCM.IsSupportSaveCameraNumber();
        }
        
        bool ICameraManager.IsRotateTypeSupported()
        {
            return LocalCM.IsRotateTypeSupported();
        }
        bool ICameraManager.IsPingCameraSupported()
        {
            return LocalCM.IsPingCameraSupported();
        }
        /// <summary>
        /// The address string is forwarded as given, and the int the service returns comes back
        /// without interpretation.
        /// </summary>
        int ICameraManager.PingCamera(string IPAddress)
        {
            return LocalCM.PingCamera(IPAddress);
        }

        /// <summary>
        /// Opens a WCF channel for licensing from a full endpoint string.
        /// </summary>
        public static ISystemLicenseManager OpenSystemLicenseManager(string WcfString)
        {
            return WcfServiceHelper<ISystemLicenseManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// License proxy cache, filled by LocalSLM on first read.
        /// </summary>
        private ISystemLicenseManager localslm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteSystemLicenseManager object name.
        /// </summary>
        private ISystemLicenseManager LocalSLM
        {
            get
            {
                if (localslm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteSystemLicenseManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localslm = (ISystemLicenseManager)Activator.GetObject(typeof(ISystemLicenseManager), uri);
                }
                return localslm;
            }
        }
        /// <summary>
        /// Save, Delete and GetLicenseCount all take a free-form info string alongside the license
        /// key and pass it through untouched.
        /// </summary>
        int ISystemLicenseManager.Save(string LicenseType, string LicenseValue, string info)
        {
          return LocalSLM.Save(LicenseType, LicenseValue, info);
        }

        int ISystemLicenseManager.Delete(string LicenseType, string info)
        {
          return LocalSLM.Delete(LicenseType, info);
        }

        int ISystemLicenseManager.GetLicenseCount(string LicenseDescription, string info)
        {
          return LocalSLM.GetLicenseCount(LicenseDescription, info);
        }
        /// <summary>
        /// The other license members here do not check this flag before calling the service.
        /// </summary>
        bool  ISystemLicenseManager.IsLicenseManagerSupported()
        {
          return LocalSLM.IsLicenseManagerSupported();
        }

        /// <summary>
        /// Opens a WCF channel for the monitor contract from a full endpoint string.
        /// </summary>
        public static IMonitorRequestInterface OpenMonitorRequestManager(string WcfString)
        {
            return WcfServiceHelper<IMonitorRequestInterface>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Monitor proxy cache, filled by LocalMRM on first read.
        /// </summary>
        private IMonitorRequestInterface localmrm;
        /// <summary>
        /// Unlike every other local proxy, this one targets port 6329 and the object name
        /// MonitorRequest.rem. Its URI is built by string concatenation rather than string.Format.
        /// </summary>
        private IMonitorRequestInterface LocalMRM
        {
            get
            {
                if (localmrm == null)
                {
                    localmrm = (IMonitorRequestInterface)Activator.GetObject(typeof(IMonitorRequestInterface), ConnectManagerUtility.TcpIdentifier + "://" + "127.0.0.1" + ":6329/MonitorRequest.rem");
                }
                return localmrm;
            }
        }
        /// <summary>
        /// Goes to the monitor process on port 6329, not to the port 6330 services used elsewhere
        /// in this class.
        /// </summary>
        public System.Collections.Generic.List<string> Request_Get_Monitored_Apps()
        {
            return LocalMRM.Request_Get_Monitored_Apps();
        }
        /// <summary>
        /// Path, executable name and arguments travel as three separate strings. The bool result is
        /// the only success signal.
        /// </summary>
        public bool Request_Add_Executable(string executable_path, string executable_name, string arguments)
        {
            return LocalMRM.Request_Add_Executable(executable_path, executable_name, arguments);
        }
        public bool Request_Remove_Executable(string executable_name)
        {
            return LocalMRM.Request_Remove_Executable(executable_name);
        }
        /// <summary>
        /// The Reboot methods return nothing, so the caller learns of a failure only through an
        /// exception from the proxy.
        /// </summary>
        public void Reboot_HVR(string username, string password)
        {
            LocalMRM.Reboot_HVR(username, password);
        }
        public void Reboot_PVM(string username, string password)
        {
             LocalMRM.Reboot_PVM(username, password);
        }
        public void Reboot_Recorder(string username, string password)
        {
            LocalMRM.Reboot_Recorder(username,password);
        }
          public void Reboot_App(string username, string password, string app_binary)
        {
           LocalMRM.Reboot_App(username, password, app_binary);
        }
        /// <summary>
        /// Passes the caller's token to the monitor unchanged. Being void, it has no reply value to
        /// inspect.
        /// </summary>
        public void BelriMexMonitorPing(string myToken)
        {
           LocalMRM.BelriMexMonitorPing(myToken);
        }
        /// <summary>
        /// Opens a WCF channel for recording schedules from a full endpoint string.
        /// </summary>
        public static IRecordingScheduleManager OpenRecordingScheduleManager(string WcfString)
        {
            return WcfServiceHelper<IRecordingScheduleManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Schedule proxy cache, filled by LocalRSM on first read.
        /// </summary>
        private IRecordingScheduleManager localrsm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteRecordingScheduleManager object name.
        /// </summary>
        private IRecordingScheduleManager LocalRSM
        {
            get
            {
                if (localrsm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteRecordingScheduleManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localrsm = (IRecordingScheduleManager)Activator.GetObject(typeof(IRecordingScheduleManager), uri);
                }
                return localrsm;
            }
        }
        /// <summary>
        /// GetItem comes with and without a date; the dateless form leaves the choice to the
        /// service.
        /// </summary>
        RecordingSchedule IRecordingScheduleManager.GetItem()
        {
          return LocalRSM.GetItem();
        }
        RecordingSchedule  IRecordingScheduleManager.GetItem(DateTime date)
        {
          return LocalRSM.GetItem(date);
        }
        string IRecordingScheduleManager.GetCameraSchedule(DateTime date, int cameraID)
        {
          return LocalRSM.GetCameraSchedule(date, cameraID);
        }
        /// <summary>
        /// Callers should keep the returned schedule rather than the one they sent.
        /// </summary>
        RecordingSchedule  IRecordingScheduleManager.Save(RecordingSchedule value)
        {
          return LocalRSM.Save(value);
        }
        /// <summary>
        /// The three Delete overloads select by schedule object, date or camera ID. C# tells them
        /// apart by parameter type.
        /// </summary>
        int IRecordingScheduleManager.Delete(RecordingSchedule value)
        {
          return LocalRSM.Delete(value);
        }
        int  IRecordingScheduleManager.Delete(DateTime date)
        {
          return LocalRSM.Delete(date);
        }
        int  IRecordingScheduleManager.Delete(int cameraID)
        {
          return LocalRSM.Delete(cameraID);
        }
        /// <summary>
        /// Opens a WCF channel for options from a full endpoint string.
        /// </summary>
        public static IOptionManager OpenOptionManager(string WcfString)
        {
            return WcfServiceHelper<IOptionManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Option proxy cache, filled by LocalOM on first read.
        /// </summary>
        private IOptionManager localom;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteOptionManager object name.
        /// </summary>
        private IOptionManager LocalOM
        {
            get
            {
                if (localom == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteOptionManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localom = (IOptionManager)Activator.GetObject(typeof(IOptionManager), uri);
                }
                return localom;
            }
        }
        string IOptionManager.GetVersionInfo()
        {
          return LocalOM.GetVersionInfo();
        }
        string IOptionManager.GetOSVersionInfo()
        {
          return LocalOM.GetOSVersionInfo();
        }
        /// <summary>
        /// The list overloads return every option or only those named. The name list is passed
        /// through without removing duplicates.
        /// </summary>
        System.Collections.Generic.List<Option> IOptionManager.GetList()
        {
          return LocalOM.GetList();
        }
        System.Collections.Generic.List<Option> IOptionManager.GetList(System.Collections.Generic.IList<string> optionNames)
        {
          return LocalOM.GetList(optionNames);
        }
        Option IOptionManager.GetItem(string optionName)
        {
          return LocalOM.GetItem(optionName);
        }
        /// <summary>
        /// Returns the raw string value. No parsing or default is applied on this side.
        /// </summary>
        string IOptionManager.GetOptionValue(string optionName)
        {
          return LocalOM.GetOptionValue(optionName);
        }
        Option IOptionManager.Save(Option value)
        {
          return LocalOM.Save(value);
        }
        /// <summary>
        /// Deleting by name or by Option object are separate overloads with int results.
        /// </summary>
        int IOptionManager.Delete(string optionName)
        {
          return LocalOM.Delete(optionName);
        }
        int IOptionManager.Delete(Option value)
        {
          return LocalOM.Delete(value);
        }
        string IOptionManager.GetCPUID()
        {
          return LocalOM.GetCPUID();
        }
        bool  IOptionManager.IsRebootOnIPSignalLossSupported()
        {
          return LocalOM.IsRebootOnIPSignalLossSupported();
        }
        bool  IOptionManager.IsRebootOnAnalogSignalLossSupported()
        {
          return LocalOM.IsRebootOnAnalogSignalLossSupported();
        }
        string IOptionManager.GetUniqueID()
        {
          return LocalOM.GetUniqueID();
        }
        string IOptionManager.GetCPUName()
        {
          return LocalOM.GetCPUName();
        }
        /// <summary>
        /// The nullable double is returned as is, so callers have to handle null.
        /// </summary>
        double? IOptionManager.GetSystemMemory()
        {
          return LocalOM.GetSystemMemory();
        }
        int  IOptionManager.GetMaxAnalogH264Channel()
        {
          return LocalOM.GetMaxAnalogH264Channel();
        }
        /// <summary>
        /// The two AddCentralLogEntry overloads differ only in which set of enum types they take,
        /// so the caller's enum types choose the remote overload.
        /// </summary>
        bool  IOptionManager.AddCentralLogEntry(CentralLogCategoryEnum nCategory, CentralLogTypeEnum nType, HVRLogEntryEnum nLogType, string strDescription, bool bEmail, string source)
        {
          return LocalOM.AddCentralLogEntry(nCategory, nType, nLogType, strDescription, bEmail, source);
        }
        bool IOptionManager.AddCentralLogEntry(CentralLogCategoryEnum2 nCategory, CentralLogTypeEnum2 nType, HVRLogEntryEnum2 nLogType, string strDescription, bool bEmail, string source)
        {
            return LocalOM.AddCentralLogEntry(nCategory, nType, nLogType, strDescription, bEmail, source);
        }
        /// <summary>
        /// The image-fetching overloads all return a byte array and fill the frame timestamp, total
        /// frame count and original size through out parameters. This one fixes only the width; the
        /// next one adds a height.
        /// </summary>
        byte[] IOptionManager.FirstImageInTimeframe(int nCameraID, int nWidth, int nQuality, DateTime dtStart, DateTime dtEnd, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
        {
          return LocalOM.FirstImageInTimeframe(nCameraID, nWidth, nQuality, dtStart, dtEnd, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
        }
        byte[] IOptionManager.FirstImageInTimeframe(int nCameraID, int nWidth, int nHeight, int nQuality, DateTime dtStart, DateTime dtEnd, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
        {
          return LocalOM.FirstImageInTimeframe(nCameraID, nWidth, nHeight, nQuality, dtStart, dtEnd, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
        }
        /// <summary>
        /// NextImage walks forward from dtStart. PrevImage, below, also takes the time being
        /// requested. Width-only and width-plus-height forms exist for both.
        /// </summary>
        byte[] IOptionManager.NextImage(int nCameraID, int nWidth, int nQuality, DateTime dtStart, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
        {
          return LocalOM.NextImage(nCameraID, nWidth, nQuality, dtStart, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
        }
        byte[] IOptionManager.NextImage(int nCameraID, int nWidth, int nHeight, int nQuality, DateTime dtStart, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
        {
          return LocalOM.NextImage(nCameraID, nWidth, nHeight, nQuality, dtStart, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
        }
        byte[] IOptionManager.PrevImage(int nCameraID, int nWidth, int nQuality, DateTime dtStart, DateTime dtRequest, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
        {
          return LocalOM.PrevImage(nCameraID, nWidth, nQuality, dtStart, dtRequest, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
        }
        byte[] IOptionManager.PrevImage(int nCameraID, int nWidth, int nHeight, int nQuality, DateTime dtStart, DateTime dtRequest, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
        {
          return LocalOM.PrevImage(nCameraID, nWidth, nHeight, nQuality, dtStart, dtRequest, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
        }
        /// <summary>
        /// Both the min and max dates come back through out parameters; the bool result tells
        /// whether the service found them.
        /// </summary>
        bool  IOptionManager.GetVideoFileDateMinMax(DateTime dtStart, DateTime dtEnd, int nCameraID, out DateTime dtMinDate, out DateTime dtMaxDate)
        {
          return LocalOM.GetVideoFileDateMinMax(dtStart, dtEnd, nCameraID, out dtMinDate, out dtMaxDate);
        }
        bool  IOptionManager.GetVideoFileDateName(DateTime dtStart, DateTime dtEnd, int nCameraID, out string strFileName, out DateTime dtFileDateTime, out int nFrameCount)
        {
          return LocalOM.GetVideoFileDateName(dtStart, dtEnd, nCameraID, out strFileName, out dtFileDateTime, out nFrameCount);
        }
        /// <summary>
        /// Returns the audio for the time span as raw bytes, with no decoding here.
        /// </summary>
        byte[] IOptionManager.GetAudio(int nCameraID, DateTime dtStart, DateTime dtEnd)
        {
          return LocalOM.GetAudio(nCameraID, dtStart, dtEnd);
        }
        byte[] IOptionManager.GetFrameImage(int nCameraID)
        {
          return LocalOM.GetFrameImage(nCameraID);
        }
        /// <summary>
        /// Reads one frame from a named file. The file's frame count comes back through the out
        /// parameter, so callers can page through it.
        /// </summary>
        byte[] IOptionManager.GetFrameImage(string FileName, int FrameNumber, out int TotalFrames)
        {
          return LocalOM.GetFrameImage(FileName, FrameNumber, out TotalFrames);
        }

         /// <summary>
         /// The bRemote overloads repeat the image calls with an extra bool. Its position after the
         /// quality value keeps these overloads distinct from the height variants, because a bool
         /// cannot bind to an int.
         /// </summary>
         byte[] IOptionManager.FirstImageInTimeframe(int nCameraID, int nWidth, int nQuality, bool bRemote, DateTime dtStart, DateTime dtEnd, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
         {
             return LocalOM.FirstImageInTimeframe(nCameraID, nWidth, nQuality, bRemote, dtStart, dtEnd, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
         }

         byte[] IOptionManager.FirstImageInTimeframe(int nCameraID, int nWidth, int nHeight, int nQuality, bool bRemote, DateTime dtStart, DateTime dtEnd, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
         {
             return LocalOM.FirstImageInTimeframe(nCameraID, nWidth, nHeight, nQuality, bRemote, dtStart, dtEnd, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
         }

         byte[] IOptionManager.NextImage(int nCameraID, int nWidth, int nQuality, bool bRemote, DateTime dtStart, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
         {
             return LocalOM.NextImage(nCameraID, nWidth, nQuality, bRemote, dtStart, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
         }

         byte[] IOptionManager.NextImage(int nCameraID, int nWidth, int nHeight, int nQuality, bool bRemote, DateTime dtStart, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
         {
             return LocalOM.NextImage(nCameraID, nWidth, nHeight, nQuality, bRemote, dtStart, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
         }
         byte[] IOptionManager.PrevImage(int nCameraID, int nWidth, int nQuality, bool bRemote, DateTime dtStart, DateTime dtRequest, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
         {
             return LocalOM.PrevImage(nCameraID, nWidth, nQuality, bRemote, dtStart, dtRequest, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
         }

         byte[] IOptionManager.PrevImage(int nCameraID, int nWidth, int nHeight, int nQuality, bool bRemote, DateTime dtStart, DateTime dtRequest, out DateTime dtFileDateTime, out int TotalFrames, out int nOrigWidth, out int nOrigHeight)
         {
             return LocalOM.PrevImage(nCameraID, nWidth, nHeight, nQuality, bRemote, dtStart, dtRequest, out dtFileDateTime, out TotalFrames, out nOrigWidth, out nOrigHeight);
         }

          /// <summary>
          /// The two NextImageDateTime overloads differ only by the optional end date; the found
          /// timestamp comes back through the out parameter.
          /// </summary>
          bool IOptionManager.NextImageDateTime(int nCameraID, DateTime dtStart, DateTime dtEnd, int ImageCountToReturn, out DateTime dtImageDateTime)
         {
           return LocalOM.NextImageDateTime(nCameraID, dtStart, dtEnd, ImageCountToReturn, out dtImageDateTime);
         }
          bool IOptionManager.NextImageDateTime(int nCameraID, DateTime dtStart, int ImageCountToReturn, out DateTime dtImageDateTime)
         {
             return LocalOM.NextImageDateTime(nCameraID, dtStart, ImageCountToReturn, out dtImageDateTime);
         }
         /// <summary>
         /// Returns one DateTime per page through the out array, for the given number of images per
         /// page.
         /// </summary>
         bool IOptionManager.GetPagesDateTime(int nCameraID, DateTime dtStart, DateTime dtEnd, int NumberImagesPerPage, out DateTime[] PageDateTimes)
         {
             return LocalOM.GetPagesDateTime(nCameraID, dtStart, dtEnd, NumberImagesPerPage, out PageDateTimes);
         }
         bool IOptionManager.IsGetLogFileNameSupported()
         {
             return LocalOM.IsGetLogFileNameSupported();
         }
         /// <summary>
         /// The jagged array is passed on exactly as the service builds it.
         /// </summary>
         string[][] IOptionManager.GetLogFileName()
         {
             return LocalOM.GetLogFileName();
         }
         /// <summary>
         /// The file name goes unchanged to the service, and the log file comes back as raw bytes.
         /// </summary>
         byte[] IOptionManager.GetLogFile(string FileName)
         {
             return LocalOM.GetLogFile(FileName);
         }
         bool IOptionManager.IsEthernetMonitoringSupported()
         {
             return LocalOM.IsEthernetMonitoringSupported();
         }
         /// <summary>
         /// The filter string is forwarded untouched; matching happens on the service side.
         /// </summary>
         string[] IOptionManager.GetFirmwareFileNames(string sFilter)
         {
             return LocalOM.GetFirmwareFileNames(sFilter);
         }

        /// <summary>
        /// Opens a WCF channel for IP decoders from a full endpoint string.
        /// </summary>
        public static IIPDecoderManager OpenIPDecoderManager(string WcfString)
        {
            return WcfServiceHelper<IIPDecoderManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// IP decoder proxy cache, filled by LocalIDM on first read.
        /// </summary>
        private IIPDecoderManager localidm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteIPDecoderManager object name.
        /// </summary>
        private IIPDecoderManager LocalIDM
        {
            get
            {
                if (localidm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteIPDecoderManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localidm = (IIPDecoderManager)Activator.GetObject(typeof(IIPDecoderManager), uri);
                }
                return localidm;
            }

        }
        System.Collections.Generic.List<IPDecoder> IIPDecoderManager.GetList()
        {
            return LocalIDM.GetList();
        }
        /// <summary>
        /// Callers should keep the returned decoder rather than the one they passed in.
        /// </summary>
        IPDecoder IIPDecoderManager.Save(IPDecoder value)
        {
            return LocalIDM.Save(value);
        }
        System.Collections.Generic.List<VideoType> IIPDecoderManager.GetVideoTypes()
        {
            return LocalIDM.GetVideoTypes();
        }
        void IIPDecoderManager.DeleteIPDecoder(IPDecoder value)
        {
            LocalIDM.DeleteIPDecoder(value);
        }
        /// <summary>
        /// Opens a WCF channel for reports from a full endpoint string.
        /// </summary>
        public static IReportsManager OpenReportsManager(string WcfString)
        {
            return WcfServiceHelper<IReportsManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Reports proxy cache, filled by LocalREP on first read.
        /// </summary>
        private IReportsManager localrep;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteReportsManager object name.
        /// </summary>
        private IReportsManager LocalREP
        {
            get
            {
                if (localrep == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteReportsManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localrep = (IReportsManager)Activator.GetObject(typeof(IReportsManager), uri);
                }
                return localrep;
            }
        }
        /// <summary>
        /// The command text is forwarded exactly as given; nothing is escaped or checked on this
        /// side.
        /// </summary>
        public System.Collections.Generic.List<object> SelectRecordset(string CommandText)
        {
            return LocalREP.SelectRecordset(CommandText);
        }
        /// <summary>
        /// The dates travel as doubles, and the camera list as an XML string, without conversion
        /// here.
        /// </summary>
        public System.Collections.Generic.List<object> SelectRecordset(double fromDate, double toDate, string eventType, string xmlCameraList)
        {
            return LocalREP.SelectRecordset(fromDate,toDate,eventType,xmlCameraList);
        }
        /// <summary>
        /// The four parallel arrays are passed through without checking that their lengths agree.
        /// </summary>
        public System.Collections.Generic.List<object> SelectRecordset(string store_proc_name, string[] parameter_list, System.Data.SqlDbType[] parameter_sql_data_types, int[] parameter_sizes, object[] parameter_values)
        {
            return LocalREP.SelectRecordset(store_proc_name, parameter_list, parameter_sql_data_types, parameter_sizes, parameter_values);
        }
        public bool IsStoredProcedureInstalled(string sProcName)
        {
            return LocalREP.IsStoredProcedureInstalled(sProcName);
        }
        /// <summary>
        /// Opens a WCF channel for PTZ control from a full endpoint string.
        /// </summary>
        public static IPTZManager OpenPtzManager(string WcfString)
        {
            return WcfServiceHelper<IPTZManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// PTZ proxy cache, filled by LocalPTZ on first read.
        /// </summary>
        private IPTZManager localptz;
        /// <summary>
        /// Same loopback URI scheme, using the RemotePTZManager object name.
        /// </summary>
        private IPTZManager LocalPTZ
        {
            get
            {
                if (localptz == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemotePTZManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localptz = (IPTZManager)Activator.GetObject(typeof(IPTZManager), uri);
                }
                return localptz;
            }
        }
        /// <summary>
        /// Raw command bytes go to the PTZ manager. This differs from the four-int recorder
        /// overload, and the argument types decide which one runs.
        /// </summary>
        public bool SendPTZCommand(int nCameraID, byte[] data)
        {
            return LocalPTZ.SendPTZCommand(nCameraID,data);
        }
        /// <summary>
        /// Opens a WCF channel for video playback from a full endpoint string.
        /// </summary>
        public static IVideoPlaybackManager OpenVideoPlaybackManager(string WcfString)
        {
            return WcfServiceHelper<IVideoPlaybackManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Playback proxy cache, filled by LocalVPM on first read.
        /// </summary>
        private IVideoPlaybackManager localvpm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteVideoPlaybackManager object name.
        /// </summary>
        private IVideoPlaybackManager LocalVPM
        {
            get
            {
                if (localvpm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteVideoPlaybackManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localvpm = (IVideoPlaybackManager)Activator.GetObject(typeof(IVideoPlaybackManager), uri);
                }
                return localvpm;
            }
        }
        /// <summary>
        /// The two Select overloads differ in shape. This one takes a range, a camera list and two
        /// flags; the other takes a backup time and a camera list.
        /// </summary>
        public System.Collections.Generic.List<VideoPlayback> Select(System.DateTime fromDateTime, System.DateTime toDateTime, System.Collections.Generic.List<int> listCameraID, bool ArchivedOnly, bool SingleCamera)
        {
          return LocalVPM.Select(fromDateTime, toDateTime,listCameraID,ArchivedOnly,SingleCamera);
        }
        public System.Collections.Generic.List<BookmarkHeader> SelectBookmarkHeaders()
        {
          return LocalVPM.SelectBookmarkHeaders();
        }
        public System.Collections.Generic.List<BookmarkDetail> SelectBookmarkDetails()
        {
          return LocalVPM.SelectBookmarkDetails();
        }
        public System.Collections.Generic.List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID)
        {
          return LocalVPM.SelectVideoPlaybackDefaultCameras(UserID);
        }
        public System.Collections.Generic.List<BelriMex.Utilities.VideoFile> Select(System.DateTime BackUpDateTime, System.Collections.Generic.List<int> listCameraID)
        {
          return LocalVPM.Select(BackUpDateTime, listCameraID);
        }
        public int UpdateArchiveDeleteDate(System.Collections.Generic.List<int> listFileID)
        {
          return LocalVPM.UpdateArchiveDeleteDate(listFileID);
        }
        /// <summary>
        /// Sends the user's whole default-camera list in one call.
        /// </summary>
        public int SaveVideoPlaybackDefaultCameras(int UserID, System.Collections.Generic.List<VideoPlaybackDefaultCameras> obj)
        {
          return LocalVPM.SaveVideoPlaybackDefaultCameras(UserID,obj);
        }
        public int DeleteBookmarks(int BookmarkID)
        {
          return LocalVPM.DeleteBookmarks(BookmarkID);
        }

        /// <summary>
        /// Start and end are each sent as a separate date value and time value, along with
        /// grouping, archive flag, cameras and layout, all unchanged.
        /// </summary>
        public int SaveBookmarks(System.DateTime StartDate, System.DateTime StartTime, System.DateTime EndDate, System.DateTime EndTime, string Description, short Grouping, bool bArchive, System.Collections.Generic.List<int> listCameraID, short ViewLayout)
        {
          return LocalVPM.SaveBookmarks(StartDate, StartTime, EndDate, EndTime, Description, Grouping, bArchive, listCameraID, ViewLayout);
        }

        /// <summary>
        /// These two conversions are inverse lookups made by the playback service; each is a
        /// separate round trip.
        /// </summary>
        public int ConvertCameraNumberToCameraID(int iCameraNumber)
        {
          return LocalVPM.ConvertCameraNumberToCameraID(iCameraNumber);
        }

        public int ConvertCameraIDToCameraNumber(int iCameraID)
        {
          return LocalVPM.ConvertCameraIDToCameraNumber(iCameraID);
        }
        /// <summary>
        /// Returns the port to use for a host, starting from desiredPort. A cached port wins.
        /// Otherwise, when not running on an HVR, it looks the address up in the DVR list and takes
        /// that entry's custom port if one is set. Any lookup error is traced and leaves
        /// desiredPort in place. For example, with desiredPort 6330 and a DVR entry whose
        /// CustomPortNumber is 7000, the result is 7000 and stays cached for that address.
        /// </summary>
        public static int GetServicePort(string ipAddress, int desiredPort)
        {
            var port = desiredPort;
            // The cache is keyed by address only. A later call for the same address with a
            // different desiredPort still gets the first cached port.
            if (portMapping[ipAddress] != null)
            {
                port = (int) portMapping[ipAddress];
            }
            else if (!IsRunningOnHvr)
            {
                try
                {
                    // Any exception from reading the DVR data, including a null list reaching
                    // FirstOrDefault, lands in the catch below.
                    var hvrList = ConnectManagerUtility.GetDVRData();

                    // The match is an exact string comparison. A host given by name will not match
                    // an entry stored by IP, and then desiredPort is used.
                    var hvr = hvrList.FirstOrDefault(m => m.DVRIPAddress == ipAddress);
                    // An entry without a custom port leaves desiredPort unchanged.
                    if (hvr != null && hvr.CustomPortNumber.HasValue)
                    {
                        port = hvr.CustomPortNumber.Value;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only written to the trace, and the method carries on with
                    // desiredPort.
                    System.Diagnostics.Trace.WriteLine("Error getting remote service port: " + ex.Message);
                }
            }

            // The result is cached even after a failed lookup, so that address keeps desiredPort
            // until the process restarts.
            portMapping[ipAddress] = port;
            return port;
        }

        /// <summary>
        /// Reads the first site-info row and returns its custom port only when custom ports are
        /// both supported and in use; otherwise it returns desiredPort. Nothing is cached, so every
        /// call queries the settings again.
        /// </summary>
        public static int GetLocalCustomPort(int desiredPort)
        {
            try
            {
                SettingsManager sManager = new SettingsManager();
                var list = sManager.SelectSiteInfo();
                // An empty list makes the indexer throw, and the catch then turns that into
                // desiredPort.
                SiteInfo siteInfo = list[0];

                if (siteInfo.IsCustomPortSupported && siteInfo.IsCustomPortInUse)
                {
                    // Any exception raised by this cast is also handled by the catch, which again
                    // yields desiredPort.
                    return (int) siteInfo.CustomPortNumber;
                }
            }
            catch (Exception ex)
            {
                // Errors go to the trace only, and execution falls through to the default.
                System.Diagnostics.Trace.WriteLine("Error getting local service port: " + ex.Message);
            }

            return desiredPort;
        }

        /// <summary>
        /// Decides, once per address, whether that host serves on a non-default port. Local
        /// addresses are answered from this machine's site info; remote ones by comparing
        /// GetServicePort with desiredPort. The answer is cached in connectionMapping, and on the
        /// remote path portMapping is filled too.
        /// </summary>
        public static bool IsUsingCustomPort(string ipAddress, int desiredPort)
        {
            // A cached false is still non-null and is returned here as well, so neither outcome is
            // ever recomputed.
            if (connectionMapping[ipAddress] != null)
            {
                return (bool) connectionMapping[ipAddress];
            }

            bool isUsingCustomPort = false;
            // For this machine the answer comes from the local settings database rather than from
            // the DVR list.
            if (NetworkHelper.IsLocalAddress(ipAddress))
            {
                try
                {
                    List<SiteInfo> list = null;
                    try
                    {
                        // The manager is disposed right after the query, even if it throws.
                        using (SettingsManager sManager = new SettingsManager())
                        {
                            list = sManager.SelectSiteInfo();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed query is only logged. The list stays null, and the result below
                        // stays false.
                        log.Error("Error trying to query DB to see if we are using a custom port number - getting site info", ex);
                    }
                    if (list != null && list.Count > 0)
                    {
                        // Only IsCustomPortInUse of the first row is read. IsCustomPortSupported
                        // is not consulted on this path.
                        isUsingCustomPort = list[0].IsCustomPortInUse;
                    }
                }
                catch (Exception ex)
                {
                    // Any other error is logged and treated as not using a custom port.
                    log.Error("Error getting local service port: ", ex);
                    isUsingCustomPort = false;
                }
            }
            else
            {
                // For example, with desiredPort 6330: a DVR entry with port 7000 gives true, and
                // no entry or a custom port of 6330 gives false.
                int port = GetServicePort(ipAddress, desiredPort);
                if (port != desiredPort)
                {
                    isUsingCustomPort = true;
                }
            }

            // The decision is stored whether it came from the database, the DVR list or an error
            // path.
            connectionMapping[ipAddress] = isUsingCustomPort;
            return isUsingCustomPort;
        }

        /// <summary>
        /// True only when no debugger is attached and the recorder executable sits in the same
        /// directory as this assembly. It is evaluated anew on every read, but GetServicePort only
        /// reads it on a cache miss.
        /// </summary>
        private static bool IsRunningOnHvr
        {
            get
            {
                // CodeBase is a file URI. After GetDirectoryName turns its slashes into
                // backslashes, the scheme survives as a file:\ prefix, which the next lines remove
                // so File.Exists receives a plain path.
                var executable = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                executable = System.IO.Path.Combine(executable, "SmartCamXi_NVR_Recorder.exe");
                if (executable.Contains("file:\\"))
                {
                    executable = executable.Replace("file:\\", "");
                }

                // With a debugger attached this is always false, so a debug session on the HVR
                // still goes through the DVR-list lookup in GetServicePort.
                if (!System.Diagnostics.Debugger.IsAttached && File.Exists(executable))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Chooses WCF over remoting for an address. RemoteConnection.IsLocalHost does not depend
        /// on the address, so while it is true every host uses remoting. Otherwise an unset
        /// CustomPort defers to IsUsingCustomPort with the default 6330, and a set CustomPort means
        /// WCF exactly when it is greater than zero.
        /// </summary>
        private static bool useWcfService(string address)
        {
            if (RemoteConnection.IsLocalHost)
            {
                return false;
            }
            else
            {
                if (!CustomPort.HasValue)
                {
                    return IsUsingCustomPort(address,6330);
                }
                else
                {
                    // With CustomPort set to 0 this is false and remoting is used, so WcfString
                    // never has to build a port-0 endpoint on that path.
                    return ((CustomPort != null) && (CustomPort > 0));
                }
            }
        }

        private static string WcfString(string address)
        {
            uint uPort;
            if (CustomPort != null)
            {
                uPort = (uint)CustomPort;
            }
            else
            {
                // Goes through the same per-address cache as IsUsingCustomPort, so both agree on
                // the port they report for a given address.
                var port = GetServicePort(address, 6330);
                uPort = (uint) port;
            }
            string outstr = string.Format("net.tcp://{0}:{1}/SmartCamHvrService",
                            address, uPort);
            return outstr;

        }
        /// <summary>
        /// Every Get*Manager factory below follows the same pattern: WCF through the matching Open
        /// method when useWcfService allows it, otherwise a remoting proxy at the given address.
        /// Nothing is cached, so each call produces a new channel or proxy.
        /// </summary>
        public static IEventActionManager GetEventActionManager(string address)
        {
            if (useWcfService(address))
            {
                IEventActionManager IEAM = OpenEventActionManager(WcfString(address));
                return IEAM;
            }
            else
            {
                // The remoting path always uses port 6330, even for hosts whose WCF port is
                // custom.
                string uri = string.Format("{0}://{1}:{2}/RemoteEventActionManager",
                   ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IEventActionManager)Activator.GetObject(typeof(IEventActionManager), uri);
            }
        }
        /// <summary>
        /// Same choice as the other factories, here for the POS contract. Either way it returns a
        /// channel or proxy to the given host, not an instance of this class.
        /// </summary>
        public static IPOSManager GetPosManager(string address)
        {
            if  (useWcfService(address))
            {
                IPOSManager POSManager = OpenPOSManager(WcfString(address));
                return POSManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemotePOSManager",
                ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IPOSManager)Activator.GetObject(typeof(IPOSManager), uri);
            }

        }
       
        /// <summary>
        /// Recorder factory. The address is used as given in both the WCF string and the remoting
        /// URI.
        /// </summary>
        public static IRecorderManager GetRecorderManager(string address)
        {
            if (useWcfService(address))
            {
                IRecorderManager RecorderManager = OpenRecorderManager(WcfString(address));
                return RecorderManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteRecorderManager",
                ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IRecorderManager)Activator.GetObject(typeof(IRecorderManager), uri);
            }
        }
        /// <summary>
        /// IP decoder factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IIPDecoderManager GetIPDecoderManager(string address)
        {
            if (useWcfService(address))
            {
                IIPDecoderManager IPDM = OpenIPDecoderManager(WcfString(address));
                return IPDM;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteIPDecoderManager",
                   ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IIPDecoderManager)Activator.GetObject(typeof(IIPDecoderManager), uri);
            }
        }
        /// <summary>
        /// User manager factory. Authentication and role checks made through the result go to the
        /// given host, not the loopback.
        /// </summary>
        public static IUserManager GetUserManager(string address)
        {
            if (useWcfService(address))
            {
                IUserManager UserManager = OpenUserManager(WcfString(address));
                return UserManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteUserManager",
               ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IUserManager)Activator.GetObject(typeof(IUserManager), uri);
            }
        }
        /// <summary>
        /// Camera manager factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static ICameraManager GetCameraManager(string address)
        {
            if (useWcfService(address))
            {
                ICameraManager CameraManager = OpenCameraManager(WcfString(address));
                return CameraManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteCameraManager",
                ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (ICameraManager)Activator.GetObject(typeof(ICameraManager), uri);
            }
        }
        /// <summary>
        /// Uses OpenCameraMotionManager, which is defined further down next to the camera motion
        /// forwarders.
        /// </summary>
        public static ICameraMotionManager GetCameraMotionManager(string address)
        {
            if (useWcfService(address))
            {
                ICameraMotionManager CameraMotionManager = OpenCameraMotionManager(WcfString(address));
                return CameraMotionManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteCameraMotionManager",
                ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (ICameraMotionManager)Activator.GetObject(typeof(ICameraMotionManager), uri);
            }
        }
        /// <summary>
        /// Option manager factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IOptionManager GetOptionManager(string address)
        {
            if (useWcfService(address))
            {
                IOptionManager OptionManager = OpenOptionManager(WcfString(address));
                return OptionManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteOptionManager",
                ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IOptionManager)Activator.GetObject(typeof(IOptionManager), uri);
            }
        }

        /// <summary>
        /// License manager factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static ISystemLicenseManager GetSystemLicenseManager(string address)
        {
            if (useWcfService(address))
            {
                ISystemLicenseManager SystemLicenseManager = OpenSystemLicenseManager(WcfString(address));
                return SystemLicenseManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteSystemLicenseManager",
                ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (ISystemLicenseManager)Activator.GetObject(typeof(ISystemLicenseManager), uri);
            }
        }
        /// <summary>
        /// Recording schedule factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IRecordingScheduleManager GetRecordingScheduleManager(string address)
        {
            if (useWcfService(address))
            {
                IRecordingScheduleManager recordingScheduleManager = OpenRecordingScheduleManager(WcfString(address));
                return recordingScheduleManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteRecordingScheduleManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IRecordingScheduleManager)Activator.GetObject(typeof(IRecordingScheduleManager), uri);
            }
        }

        /// <summary>
        /// Disk usage factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IDiskUsageManager GetDiskUsageManager(string address)
        {
            if (useWcfService(address))
            {
                IDiskUsageManager diskUsageManager = OpenDiskUsageManager(WcfString(address));
                return diskUsageManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteDiskUsageManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IDiskUsageManager)Activator.GetObject(typeof(IDiskUsageManager), uri);
            }
        }

        /// <summary>
        /// The local variable reuses the SettingsManager class name but refers only to the returned
        /// interface within this block.
        /// </summary>
        public static ISettingsManager GetSettingsManager(string address)
        {
            if (useWcfService(address))
            {
                ISettingsManager SettingsManager = OpenSettingsManager(WcfString(address));
                return SettingsManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteSettingsManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (ISettingsManager)Activator.GetObject(typeof(ISettingsManager), uri);
            }
        }
        
        /// <summary>
        /// Reports factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IReportsManager GetReportsManager(string address)
        {
            if (useWcfService(address))
            {
                IReportsManager ReportsManager = OpenReportsManager(WcfString(address));
                return ReportsManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteReportsManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IReportsManager)Activator.GetObject(typeof(IReportsManager), uri);
            }
        }
        
        /// <summary>
        /// Events factory; OpenEventsManager is defined at the end of the class.
        /// </summary>
        public static IEventsManager GetEventsManager(string address)
        {
            if (useWcfService(address))
            {
                IEventsManager EventsManager = OpenEventsManager(WcfString(address));
                return EventsManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteEventsManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IEventsManager)Activator.GetObject(typeof(IEventsManager), uri);
            }
        }
        
        /// <summary>
        /// Video playback factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IVideoPlaybackManager GetVideoPlaybackManager(string address)
        {
            if (useWcfService(address))
            {
                IVideoPlaybackManager videoPlaybackManager = OpenVideoPlaybackManager(WcfString(address));
                return videoPlaybackManager;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteVideoPlaybackManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IVideoPlaybackManager)Activator.GetObject(typeof(IVideoPlaybackManager), uri);
            }
        }
        /// <summary>
        /// PTZ factory, with the same WCF-or-remoting choice.
        /// </summary>
        public static IPTZManager GetPTZManager(string address)
        {
             if (useWcfService(address))
            {
                IPTZManager PTZManager = OpenPtzManager(WcfString(address));
                return PTZManager;
            }
            else
             {
                 string uri = string.Format("{0}://{1}:{2}/RemotePTZManager",
                     ConnectManagerUtility.TcpIdentifier, address, 6330);
                 return (IPTZManager)Activator.GetObject(typeof(IPTZManager), uri);
             }
        }

        /// <summary>
        /// The WCF path uses the shared SmartCamHvrService endpoint, while the remoting path
        /// targets the monitor's own port 6329 and MonitorRequest.rem name.
        /// </summary>
        public static IMonitorRequestInterface GetHVRMonitorInterface(string address)
        {
            if (useWcfService(address))
            {
                IMonitorRequestInterface IMRI = OpenMonitorRequestManager(WcfString(address));
                return IMRI;
            }
            else
            {
                return (IMonitorRequestInterface)Activator.GetObject(typeof(IMonitorRequestInterface), ConnectManagerUtility.TcpIdentifier +"://"+ address + ":6329/MonitorRequest.rem");
            }
        }

        /// <summary>
        /// Snapshot factory, with the same WCF-or-remoting choice; OpenHvrSnapshotManager follows
        /// directly below.
        /// </summary>
        public static IHVRSnapshotManager GetHVRSnapshotmanager(string address)
        {
            if (useWcfService(address))
            {
                IHVRSnapshotManager IHVRSnapMgr = OpenHvrSnapshotManager(WcfString(address));
                return IHVRSnapMgr;
            }
            else
            {
                string uri = string.Format("{0}://{1}:{2}/RemoteHVRSnapshotManager",
                    ConnectManagerUtility.TcpIdentifier, address, 6330);
                return (IHVRSnapshotManager)Activator.GetObject(typeof(IHVRSnapshotManager), uri);
            }
        }
        /// <summary>
        /// Opens a WCF channel for HVR snapshots from a full endpoint string.
        /// </summary>
        public static IHVRSnapshotManager OpenHvrSnapshotManager(string WcfString)
        {
            return WcfServiceHelper<IHVRSnapshotManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Snapshot proxy cache, filled by LocalHSM on first read.
        /// </summary>
        private IHVRSnapshotManager localhsm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteHVRSnapshotManager object name.
        /// </summary>
        private IHVRSnapshotManager LocalHSM
        {
            get
            {
                if (localhsm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteHVRSnapshotManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localhsm = (IHVRSnapshotManager)Activator.GetObject(typeof(IHVRSnapshotManager), uri);
                }
                return localhsm;
            }
        }
        /// <summary>
        /// Returns the snapshot object that the service builds for the given user.
        /// </summary>
        HVRConfigSnapshot IHVRSnapshotManager.GetHVRSnapshot(short UserID)
        {
          return LocalHSM.GetHVRSnapshot(UserID);
        }
        bool  IHVRSnapshotManager.SaveLogEntryForHVRSnapshot(string logEntryMessage)
        {
          return LocalHSM.SaveLogEntryForHVRSnapshot(logEntryMessage);
        }
        /// <summary>
        /// A void call carrying the user, comment and creator name. A failure can only surface as
        /// an exception.
        /// </summary>
        void  IHVRSnapshotManager.CreateLocalHVRSnapshots(short UserID, string SnapshotComment, string CreatedBy)
        {
          LocalHSM.CreateLocalHVRSnapshots(UserID, SnapshotComment, CreatedBy);
        }

        /// <summary>
        /// Opens a WCF channel for camera motion from a full endpoint string.
        /// </summary>
        public static ICameraMotionManager OpenCameraMotionManager(string WcfString)
        {
            return WcfServiceHelper<ICameraMotionManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Camera motion proxy cache, filled by LocalCMM on first read.
        /// </summary>
        private ICameraMotionManager localcmm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteCameraMotionManager object name.
        /// </summary>
        private ICameraMotionManager LocalCMM
        {
            get
            {
                if (localcmm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteCameraMotionManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localcmm = (ICameraMotionManager)Activator.GetObject(typeof(ICameraMotionManager), uri);
                }
                return localcmm;
            }
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.CameraMotion> ICameraMotionManager.GetList()
        {
          return LocalCMM.GetList();

        }
        /// <summary>
        /// The ID list is forwarded as given, so duplicates or unknown IDs are left to the service.
        /// </summary>
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.CameraMotion> ICameraMotionManager.GetList(System.Collections.Generic.IList<int> cameraIds)
        {
          return LocalCMM.GetList(cameraIds);

        }
        BelriMex.SmartCamHvr.Client.Data.CameraMotion ICameraMotionManager.GetItem(int cameraID)
        {
          return LocalCMM.GetItem(cameraID);

        }
        BelriMex.SmartCamHvr.Client.Data.CameraMotion ICameraMotionManager.Save(BelriMex.SmartCamHvr.Client.Data.CameraMotion value)
        {
          return LocalCMM.Save(value);

        }
        /// <summary>
        /// The two Delete overloads take either the motion object or a camera ID; both return the
        /// service's int.
        /// </summary>
        int ICameraMotionManager.Delete(BelriMex.SmartCamHvr.Client.Data.CameraMotion value)
        {
          return LocalCMM.Delete(value);

        }
        int ICameraMotionManager.Delete(int cameraId)
        {
          return LocalCMM.Delete(cameraId);

        }

        /// <summary>
        /// Opens a WCF channel for settings from a full endpoint string.
        /// </summary>
        public static ISettingsManager OpenSettingsManager(string WcfString)
        {
            return WcfServiceHelper<ISettingsManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Settings proxy cache, filled by LocalSM on first read.
        /// </summary>
        private ISettingsManager localsm;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteSettingsManager object name.
        /// </summary>
        private ISettingsManager LocalSM
        {
            get
            {
                if (localsm == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteSettingsManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localsm = (ISettingsManager)Activator.GetObject(typeof(ISettingsManager), uri);
                }
                return localsm;
            }
        }
        /// <summary>
        /// The three SelectCentralLogs overloads add severity flags and then a category. Arity
        /// decides which remote overload runs.
        /// </summary>
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.CentralLogHVR> ISettingsManager.SelectCentralLogs()
        {
          return LocalSM.SelectCentralLogs();
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.CentralLogHVR> ISettingsManager.SelectCentralLogs(bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
          return LocalSM.SelectCentralLogs(IncludeInformational, IncludeWarning, IncludeCritical);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.CentralLogHVR> ISettingsManager.SelectCentralLogs(int Category, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
          return LocalSM.SelectCentralLogs(Category, IncludeInformational, IncludeWarning, IncludeCritical);
        }
        /// <summary>
        /// Each date comes with its own boolean flag; the second overload adds the three severity
        /// flags.
        /// </summary>
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.SystemLog> ISettingsManager.SelectSystemLogs(System.DateTime dtStart, bool bUsedtStart, System.DateTime dtEnd, bool bUsedtEnd, short iCategory)
        {
          return LocalSM.SelectSystemLogs(dtStart, bUsedtStart, dtEnd, bUsedtEnd, iCategory);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.SystemLog> ISettingsManager.SelectSystemLogs(System.DateTime dtStart, bool bUsedtStart, System.DateTime dtEnd, bool bUsedtEnd, short iCategory, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
          return LocalSM.SelectSystemLogs(dtStart, bUsedtStart, dtEnd, bUsedtEnd, iCategory, IncludeInformational, IncludeWarning, IncludeCritical);
        }
        /// <summary>
        /// The parameterless DeleteSystemLog and the ranged one are separate overloads with int
        /// results.
        /// </summary>
        int ISettingsManager.DeleteSystemLog()
        {
          return LocalSM.DeleteSystemLog();
        }
        int ISettingsManager.DeleteSystemLog(System.DateTime dtStart, System.DateTime dtEnd)
        {
          return LocalSM.DeleteSystemLog(dtStart, dtEnd);
        }
        System.DateTime ISettingsManager.GetSystemLogDate(bool bMaxDate)
        {
          return LocalSM.GetSystemLogDate(bMaxDate);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.ArchiveSettings> ISettingsManager.SelectArchiveSettings()
        {
          return LocalSM.SelectArchiveSettings();
        }
        System.DateTime ISettingsManager.SelectFileDataStartDate(int FileID)
        {
          return LocalSM.SelectFileDataStartDate(FileID);
        }
        /// <summary>
        /// The three UpdateArchiveSettings overloads add a file-ID string and then a date; the
        /// string is forwarded unparsed.
        /// </summary>
        int ISettingsManager.UpdateArchiveSettings()
        {
          return LocalSM.UpdateArchiveSettings();
        }
        int ISettingsManager.UpdateArchiveSettings(string FileIDs)
        {
          return LocalSM.UpdateArchiveSettings(FileIDs);
        }
        int ISettingsManager.UpdateArchiveSettings(string FileIDs, System.DateTime date)
        {
          return LocalSM.UpdateArchiveSettings(FileIDs, date);
        }
        /// <summary>
        /// Also read directly from the database by IsUsingCustomPort and GetLocalCustomPort, which
        /// bypass this proxy.
        /// </summary>
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.SiteInfo> ISettingsManager.SelectSiteInfo()
        {
          return LocalSM.SelectSiteInfo();
        }
        int ISettingsManager.SaveSiteInfo(BelriMex.SmartCamHvr.Client.Data.SiteInfo siteInfo)
        {
          return LocalSM.SaveSiteInfo(siteInfo);
        }
        int ISettingsManager.SiteInfoClearImage()
        {
          return LocalSM.SiteInfoClearImage();
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.EmailSettings> ISettingsManager.SelectEmailSettings()
        {
          return LocalSM.SelectEmailSettings();
        }
        int ISettingsManager.SaveEmailSettings(BelriMex.SmartCamHvr.Client.Data.EmailSettings value)
        {
          return LocalSM.SaveEmailSettings(value);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.Trigger> ISettingsManager.SelectTriggerSettings()
        {
          return LocalSM.SelectTriggerSettings();
        }
        /// <summary>
        /// The whole trigger list is sent in one call.
        /// </summary>
        int ISettingsManager.SaveTriggerSettings(System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.Trigger> list)
        {
          return LocalSM.SaveTriggerSettings(list);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.PTZType> ISettingsManager.SelectPTZCameraSetting(bool bOnlyInUse)
        {
          return LocalSM.SelectPTZCameraSetting(bOnlyInUse);
        }
        int ISettingsManager.UpdatePTZSettings(BelriMex.SmartCamHvr.Client.Data.PTZType obj)
        {
          return LocalSM.UpdatePTZSettings(obj);
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.CameraModels> ISettingsManager.SelectCameraModels()
        {
          return LocalSM.SelectCameraModels();
        }
        /// <summary>
        /// Returns the COM port names exactly as the service lists them.
        /// </summary>
        string [] ISettingsManager.getComPortsList()
        {
          return LocalSM.getComPortsList();
        }
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.SerialDataType> ISettingsManager.SelectSerialDataSetting()
        {
          return LocalSM.SelectSerialDataSetting();
        }
        /// <summary>
        /// Serial data is selected by time range and a list of port numbers, passed through
        /// unchanged.
        /// </summary>
        System.Collections.Generic.List<BelriMex.SmartCamHvr.Client.Data.SerialData> ISettingsManager.SelectSerialData(System.DateTime fromDateTime, System.DateTime toDateTime, System.Collections.Generic.List<int> listComPort)
        {
          return LocalSM.SelectSerialData(fromDateTime, toDateTime, listComPort);
        }
        int ISettingsManager.UpdateSerialDataSettings(BelriMex.SmartCamHvr.Client.Data.SerialDataType obj)
        {
          return LocalSM.UpdateSerialDataSettings(obj);
        }
        int ISettingsManager.deleteDataSettings(System.Collections.Generic.List<int> portsToDelete)
        {
          return LocalSM.deleteDataSettings(portsToDelete);
        }


        /// <summary>
        /// Returns the server's own clock reading, which can differ from the local clock.
        /// </summary>
        DateTime ISettingsManager.GetServerDateTime()
        {
          return LocalSM.GetServerDateTime();
        }
        System.TimeZoneInfo ISettingsManager.GetServerTimeZone()
        {
          return LocalSM.GetServerTimeZone();
        }
        string ISettingsManager.GetServerTimeZoneInfoID()
        {
          return LocalSM.GetServerTimeZoneInfoID();
        }
        System.Collections.Generic.List<System.TimeZoneInfo> ISettingsManager.GetServerTimeZoneList()
        {
          return LocalSM.GetServerTimeZoneList();
        }
        bool  ISettingsManager.IsRemoteSettingSupported()
        {
          return LocalSM.IsRemoteSettingSupported();
        }
        /// <summary>
        /// The out error code is written by the remote call and is meaningful only if the call
        /// returns normally.
        /// </summary>
        bool  ISettingsManager.SetRemoteServerTimeZone(string setZoneId, out int XError)
        {
          return LocalSM.SetRemoteServerTimeZone(setZoneId, out XError);
        }
        bool  ISettingsManager.SetRemoteTime(DateTime setTime)
        {
          return LocalSM.SetRemoteTime(setTime);
        }

        // Time Sync
        bool ISettingsManager.ConfigureTimeService(string syncMethod, string timeServer, int syncEveryHour)
        {
          // The method, server and hourly interval are forwarded as given.
          return LocalSM.ConfigureTimeService(syncMethod, timeServer, syncEveryHour);
        }
        void ISettingsManager.disableWindowsTimeService()
        {
          LocalSM.disableWindowsTimeService();
        }

        // Network Traffic Controller
        int ISettingsManager.GetLimit()
        {
          return LocalSM.GetLimit();
        }
        /// <summary>
        /// The limit is in bytes per second and is sent without range checks.
        /// </summary>
        void ISettingsManager.SetLimit(int limitBytesPerSecond)
        {
          LocalSM.SetLimit(limitBytesPerSecond);
        }
        bool ISettingsManager.IsNetworkTrafficSettingsSupported()
        {
          return LocalSM.IsNetworkTrafficSettingsSupported();
        }
        /// <summary>
        /// The dictionary is returned exactly as the service builds it.
        /// </summary>
        System.Collections.Generic.Dictionary<string, string> ISettingsManager.GetNetwokCards()
        {
          return LocalSM.GetNetwokCards();
        }
        void ISettingsManager.SetNetworkTrafficSettings(string NetworkCard, bool Enable)
        {
          LocalSM.SetNetworkTrafficSettings(NetworkCard, Enable);
        }



        /// <summary>
        /// Opens a WCF channel for events from a full endpoint string.
        /// </summary>
        public static IEventsManager OpenEventsManager(string WcfString)
        {
            return WcfServiceHelper<IEventsManager>.GetWcfChannel(WcfString);
        }
        /// <summary>
        /// Events proxy cache, filled by LocalEM on first read.
        /// </summary>
        private IEventsManager localem;
        /// <summary>
        /// Same loopback URI scheme, using the RemoteEventsManager object name.
        /// </summary>
        private IEventsManager LocalEM
        {
            get
            {
                if (localem == null)
                {
                    string uri = string.Format("{0}://{1}:{2}/RemoteEventsManager",
                    ConnectManagerUtility.TcpIdentifier, "127.0.0.1", 6330);
                    localem = (IEventsManager)Activator.GetObject(typeof(IEventsManager), uri);
                }
                return localem;
            }
        }
        /// <summary>
        /// Event times travel as strings in every member here, so no date formatting or parsing
        /// happens on this side.
        /// </summary>
        Event IEventsManager.Select(string EventTime)
        {
          return LocalEM.Select(EventTime);
        }
        System.Collections.Generic.List<Event> IEventsManager.SelectAll(System.Collections.Generic.IList<string> EventTimes)
        {
          return LocalEM.SelectAll(EventTimes);
        }
        /// <summary>
        /// All four SelectRange overloads take only strings, so C# chooses between them purely by
        /// argument count: range only, then description, then type ID, then analytics description.
        /// </summary>
        System.Collections.Generic.List<Event> IEventsManager.SelectRange(string EventTimeFrom, string EventTimeTo)
        {
          return LocalEM.SelectRange(EventTimeFrom, EventTimeTo);
        }
        System.Collections.Generic.List<Event> IEventsManager.SelectRange(string EventDescription, string EventTimeFrom, string EventTimeTo)
        {
          return LocalEM.SelectRange(EventDescription, EventTimeFrom, EventTimeTo);
        }
        System.Collections.Generic.List<Event> IEventsManager.SelectRange(string EventTypeID, string EventDescription, string EventTimeFrom, string EventTimeTo)
        {
          return LocalEM.SelectRange(EventTypeID, EventDescription, EventTimeFrom, EventTimeTo);
        }
        System.Collections.Generic.List<Event> IEventsManager.SelectRange(string EventTypeID, string EventDescription, string AnalyticsEventDescription, string EventTimeFrom, string EventTimeTo)
        {
          return LocalEM.SelectRange(EventTypeID, EventDescription, AnalyticsEventDescription, EventTimeFrom, EventTimeTo);
        }
        string[] IEventsManager.GetEventRecordingRange(Event value)
        {
          return LocalEM.GetEventRecordingRange(value);
        }
        int IEventsManager.Insert(Event value)
        {
          return LocalEM.Insert(value);
        }
        /// <summary>
        /// The second Insert overload adds the bIgnoreTrigger flag; both return the service's int.
        /// </summary>
        int IEventsManager.Insert(Event value, bool bIgnoreTrigger)
        {
          return LocalEM.Insert(value, bIgnoreTrigger);
        }
        /// <summary>
        /// Deletes by the same string range format that SelectRange takes.
        /// </summary>
        int IEventsManager.DeleteRange(string EventTimeFrom, string EventTimeTo)
        {
          return LocalEM.DeleteRange(EventTimeFrom, EventTimeTo);
        }
        System.Collections.Generic.List<object> IEventsManager.GetEventTypes()
        {
          return LocalEM.GetEventTypes();
        }
        System.Collections.Generic.List<string> IEventsManager.SelectEventDescriptions()
        {
          return LocalEM.SelectEventDescriptions();
        }
        /// <summary>
        /// The description and analytics-type queries each come with and without an EventTypeID
        /// filter.
        /// </summary>
        System.Collections.Generic.List<string> IEventsManager.SelectEventDescriptions(string EventTypeID)
        {
          return LocalEM.SelectEventDescriptions(EventTypeID);
        }
        System.Collections.Generic.List<Event> IEventsManager.SelectRangeByTypeID(string EventTypeID, string EventTimeFrom, string EventTimeTo)
        {
          return LocalEM.SelectRangeByTypeID(EventTypeID, EventTimeFrom, EventTimeTo);
        }
        System.Collections.Generic.List<string> IEventsManager.SelectAnalyticsEventDescriptions()
        {
          return LocalEM.SelectAnalyticsEventDescriptions();
        }
        System.Collections.Generic.List<string> IEventsManager.SelectAnalyticsEventDescriptions(string EventTypeID)
        {
          return LocalEM.SelectAnalyticsEventDescriptions(EventTypeID);
        }
        System.Collections.Generic.List<AnalyticsEventType> IEventsManager.GetAnalyticsEventTypes()
        {
          return LocalEM.GetAnalyticsEventTypes();
        }
        System.Collections.Generic.List<AnalyticsEventType> IEventsManager.GetAnalyticsEventTypes(string EventTypeID)
        {
          return LocalEM.GetAnalyticsEventTypes(EventTypeID);
        }
    }
}
