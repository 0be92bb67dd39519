/*
 * WCF service contract for user accounts and per-user settings: login checks, role tests, user and
 * camera assignment, playback and touch-point preferences, and directory group lookups. A client
 * proxy calls these operations over a channel, and each method marked OperationContract becomes
 * one remote operation. Per-user calls take the user's ID as an argument on every call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using BelriMex.SmartCamHvr.Client.Data;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    [ServiceContract]
    public interface IUserManager
    {
        /// <summary>
        /// Returns a short, the same type that IsAdminUser, IsSystemAccount and IsViewer take, so
        /// its result can be passed to those checks without conversion; most other operations take
        /// an int user ID instead.
        /// </summary>
        [OperationContract]
        short VerifyUser(string UserName, string Password);
        [OperationContract]
        bool IsAdminUser(Int16 UserID);
        [OperationContract]
        bool IsSystemAccount(Int16 UserID);
        [OperationContract]
        bool IsViewer(Int16 UserID);
        [OperationContract]
        bool IsViewerSupported();

        [OperationContract]
        List<User> SelectUsers();
        [OperationContract]
        List<UserGroups> SelectUserGroups();
        [OperationContract]
        List<UserCameras> SelectUserCameras(int userid);

        [OperationContract]
        List<UserCameras> SelectCameras();
        [OperationContract]
        int AddUserCamera(int userid, int cameraid);

        [OperationContract]
        int InsertUser(User user);
        [OperationContract]
        int UpdateUser(User user);
        [OperationContract]
        int DeleteUser(User user);
        [OperationContract]
        int RemoveUserCamera(int userid, int cameraid);

        [OperationContract]
        bool SelectPlaybackReverse(int UserID);
        [OperationContract]
        bool SelectUseServerTime(int UserID);
        /// <summary>
        /// Playback speed is keyed by user, camera and window view together, and it travels as a
        /// string both here and in SavePlaybackSpeed.
        /// </summary>
        [OperationContract]
        string SelectPlaybackSpeed(int UserID, int CameraID, Int16 WindowView);

        [OperationContract]
        string SelectCameraName(int CameraID);
        [OperationContract]
        bool IsDemoUser(int UserID);
        [OperationContract]
        int UserTimeout(int UserID);
        [OperationContract]
        int SelectTouchPointTouches(int UserID);
        [OperationContract]
        int SelectTouchPointSeconds(int UserID);
        [OperationContract]
        bool SelectTouchPointShowZeros(int UserID);
        [OperationContract]
        string SelectTouchPointReportType(int UserID);
        [OperationContract]
        int SelectTouchPointGrouping(int UserID);

        [OperationContract]
        int SavePlaybackReverse(int UserID, bool PlaybackReverse);
        [OperationContract]
        int SaveUseServerTime(int UserID, bool UseServerTime);
        [OperationContract]
        int SavePlaybackSpeed(int UserID, int CameraID, string PlaybackSpeed, Int16 WindowView);
        /// <summary>
        /// Takes an option by name and value, both as strings, next to the dedicated Save
        /// operations for single settings.
        /// </summary>
        [OperationContract]
        int UpdateOption(int UserID, string OptionName, string OptionValue);
        [OperationContract]
        int SaveTouchPointTouches(int UserID, int touches);
        [OperationContract]
        int SaveTouchPointSeconds(int UserID, int seconds);
        [OperationContract]
        int SaveTouchPointShowZeros(int UserID, bool showZeros);
        [OperationContract]
        int SaveTouchPointReportType(int UserID, string reportType);
        [OperationContract]
        int SaveTouchPointGrouping(int UserID, int grouping);

        [OperationContract]
        bool IsADSupported();
        [OperationContract]
        bool IsServerOnAD();
        /// <summary>
        /// Path and FilterAltr are out parameters, so WCF sends their values back to the client in
        /// the reply along with the bool result.
        /// </summary>
        [OperationContract]
        bool IsAuthenticate(string Username, string Password, out string Path, out string FilterAltr);
        [OperationContract]
        bool Groupnameexists(string GroupName);
        [OperationContract]
        string Getgroups(string Gpath, string Gfilteraltr);


    }
}
