/*
 * Declares the user data-access contract: credential checks, role tests, user and group lists,
 * user-to-camera assignments, and per-user playback and TouchPoint options. Create returns a new
 * UserDataAdapter. In that implementation most members forward to the same-named UserTableAdapter
 * method. The five TouchPoint reads and five saves instead go through generic option calls keyed
 * by a fixed option name, so each Select and Save pair shares one stored key.
 */
namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    using System.Collections.Generic;
    using BelriMex.SmartCamHvr.Client.Data.SqlServer;

    public abstract class UserAdapter : DisposableObject
    {
        protected UserAdapter()
        {
        }

        public static UserAdapter Create()
        {
            return new UserDataAdapter();
        }

        /// <summary>
        /// Returns a short user ID, the same type the role checks below take, while the later
        /// per-user options take int.
        /// </summary>
        public abstract short VerifyUser(string UserName, string Password);
        public abstract bool IsAdminUser(short UserID);
        public abstract bool IsViewer(short UserID);

        public abstract bool IsSystemAccount(short UserID);

        public abstract List<User> SelectUsers();
        public abstract List<UserGroups> SelectUserGroups();
        public abstract List<UserCameras> SelectUserCameras(int userid);
        public abstract List<UserCameras> SelectCameras();
        public abstract int AddUserCamera(int userid, int cameraid);
        public abstract int InsertUser(User user);
        public abstract int UpdateUser(User user);
        public abstract int DeleteUser(User user);
        public abstract int RemoveUserCamera(int userid, int cameraid);
        public abstract bool SelectPlaybackReverse(int UserID);
        public abstract bool SelectUseServerTime(int UserID);
        /// <summary>
        /// Playback speed is read per user, camera and window view, and SavePlaybackSpeed takes the
        /// same three keys.
        /// </summary>
        public abstract string SelectPlaybackSpeed(int UserID,int CameraID, short WindowView);
        public abstract string SelectCameraName(int CameraID);
        public abstract bool IsDemoUser(int UserID);
        public abstract int UserTimeout(int UserID);
        public abstract int SelectTouchPointTouches(int UserID);
        public abstract int SelectTouchPointSeconds(int UserID);
        public abstract bool SelectTouchPointShowZeros(int UserID);
        public abstract string SelectTouchPointReportType(int UserID);
        public abstract int SelectTouchPointGrouping(int UserID);




        public abstract int SavePlaybackReverse(int UserID, bool PlaybackReverse);
        public abstract int SaveUseServerTime(int UserID, bool UseServerTime);
        public abstract int SavePlaybackSpeed(int UserID,int CameraID,string PlaybackSpeed, short WindowView);
        /// <summary>
        /// Here the caller supplies the option name and value as strings, unlike the TouchPoint
        /// saves, whose option names are fixed in the implementation.
        /// </summary>
        public abstract int UpdateOption(int UserID, string OptionName, string OptionValue);
        public abstract int SaveTouchPointTouches(int UserID, int touches);
        public abstract int SaveTouchPointSeconds(int UserID, int seconds);
        public abstract int SaveTouchPointShowZeros(int UserID, bool showZeros);
        public abstract int SaveTouchPointReportType(int UserID, string reportType);
        public abstract int SaveTouchPointGrouping(int UserID, int grouping);

    }
}
