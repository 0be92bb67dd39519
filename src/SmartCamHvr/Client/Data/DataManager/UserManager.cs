/*
 * Wraps user-related reads and writes for the client: every method creates a UserAdapter, passes
 * its arguments unchanged to the adapter method of the same name and disposes the adapter when the
 * call returns, even on an exception. No field or cache is kept, so each call stands alone, and a
 * sequence such as InsertUser followed by AddUserCamera runs on two separate adapters with nothing
 * here tying them together. Results, including the short from VerifyUser and the int from each
 * save method, are returned exactly as the adapter gives them.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    /// <summary>
    /// Holds no fields, so disposing it has nothing of this class to release; each adapter is
    /// already disposed inside its own method.
    /// </summary>
    public sealed class UserManager : DisposableObject
    {       
        #region User Methods
        /// <summary>
        /// The short result is returned untouched, so what a match or a failure looks like is set
        /// by UserAdapter.VerifyUser; the password is passed to the adapter exactly as given.
        /// </summary>
        public short VerifyUser(string UserName, string Password)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.VerifyUser(UserName, Password);
            }
        }

        /// <summary>
        /// The role checks take an Int16 id, while the per-user option methods below take int, so
        /// an int id must fit in Int16 before it is passed here.
        /// </summary>
        public bool IsAdminUser(Int16 UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.IsAdminUser(UserID);
            }
        }

        public bool IsViewer(Int16 UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.IsViewer(UserID);
            }
        }

        public bool IsSystemAccount(Int16 UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.IsSystemAccount(UserID);
            }
        }

        public List<User> SelectUsers()
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectUsers();
            }
        }

        public List<UserGroups> SelectUserGroups()
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectUserGroups();
            }
        }

        /// <summary>
        /// SelectUserCameras is filtered by userid, while SelectCameras takes no id; both return
        /// UserCameras lists built by the adapter.
        /// </summary>
        public List<UserCameras> SelectUserCameras(int userid)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectUserCameras(userid);
            }
        }

        public List<UserCameras> SelectCameras()
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectCameras();
            }
        }

        /// <summary>
        /// Adding and removing a camera link are separate calls on separate adapters; the int
        /// result comes from the adapter and is not checked here.
        /// </summary>
        public int AddUserCamera(int userid, int cameraid)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.AddUserCamera(userid, cameraid);
            }
        }

        public int InsertUser(User user)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.InsertUser(user);
            }
        }

        public int UpdateUser(User user)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.UpdateUser(user);
            }
        }

        /// <summary>
        /// Takes the whole User object rather than an id, so which fields identify the row is
        /// decided by the adapter.
        /// </summary>
        public int DeleteUser(User user)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.DeleteUser(user);
            }
        }

        public int RemoveUserCamera(int userid, int cameraid)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.RemoveUserCamera(userid, cameraid);
            }
        }

        public bool SelectPlaybackReverse(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectPlaybackReverse(UserID);
            }
        }

        public bool SelectUseServerTime(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectUseServerTime(UserID);
            }
        }

        /// <summary>
        /// The speed is looked up by user, camera and WindowView together, the same three values
        /// SavePlaybackSpeed stores it under, and it comes back as a string that is not parsed
        /// here.
        /// </summary>
        public string SelectPlaybackSpeed(int UserID, int CameraID, Int16 WindowView)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectPlaybackSpeed(UserID, CameraID, WindowView);
            }
        }

        public string SelectCameraName(int CameraID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectCameraName(CameraID);
            }
        }

        public bool IsDemoUser(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.IsDemoUser(UserID);
            }
        }

        public int UserTimeout(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.UserTimeout(UserID);
            }
        }

        /// <summary>
        /// Each of the five TouchPoint getters opens its own adapter, so reading all five settings
        /// means five adapter lifetimes; each has a Save method below taking the matching type.
        /// </summary>
        public int SelectTouchPointTouches(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectTouchPointTouches(UserID);
            }
        }
        public int SelectTouchPointSeconds(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectTouchPointSeconds(UserID);
            }
        }
        public bool SelectTouchPointShowZeros(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectTouchPointShowZeros(UserID);
            }
        }
        public string SelectTouchPointReportType(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectTouchPointReportType(UserID);
            }
        }
        public int SelectTouchPointGrouping(int UserID)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SelectTouchPointGrouping(UserID);
            }
        }


        /// <summary>
        /// Each Save method forwards one value for one user; the int it returns comes from the
        /// adapter and is not checked here.
        /// </summary>
        public int SavePlaybackReverse(int UserID, bool PlaybackReverse)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SavePlaybackReverse(UserID, PlaybackReverse);
            }
        }

        public int SaveUseServerTime(int UserID, bool UseServerTime)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SaveUseServerTime(UserID, UseServerTime);
            }
        }

        public int SavePlaybackSpeed(int UserID, int CameraID, string PlaybackSpeed, Int16 WindowView)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SavePlaybackSpeed(UserID, CameraID, PlaybackSpeed, WindowView);
            }
        }

        /// <summary>
        /// OptionName and OptionValue are both strings passed through as given, so any option the
        /// adapter accepts can be set without a dedicated method here.
        /// </summary>
        public int UpdateOption(int UserID, string OptionName, string OptionValue)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.UpdateOption(UserID, OptionName, OptionValue);
            }
        }
        
        /// <summary>
        /// Touches and seconds are saved as int, ShowZeros as bool, report type as string and
        /// grouping as int, matching the types the getters above return.
        /// </summary>
        public int SaveTouchPointTouches(int UserID, int touches)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SaveTouchPointTouches(UserID, touches);
            }
        }
        public int SaveTouchPointSeconds(int UserID, int seconds)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SaveTouchPointSeconds(UserID, seconds);
            }
        }
        public int SaveTouchPointShowZeros(int UserID, bool showZeros)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SaveTouchPointShowZeros(UserID, showZeros);
            }
        }
        public int SaveTouchPointReportType(int UserID, string reportType)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SaveTouchPointReportType(UserID, reportType);
            }
        }
        public int SaveTouchPointGrouping(int UserID, int grouping)
        {
            using (UserAdapter adapter = UserAdapter.Create())
            {
                return adapter.SaveTouchPointGrouping(UserID, grouping);
            }
        }
        #endregion User Methods
    }
}
