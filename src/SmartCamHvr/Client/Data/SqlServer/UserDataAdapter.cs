/*
 * Implements the user contract for SQL Server by creating a new UserTableAdapter inside a using
 * block for every call, so each method stands alone and the table adapter is disposed even when
 * the call throws. Most overrides forward to the same-named table-adapter method and return its
 * result unchanged. The TouchPoint options go through the generic selectUserOptionInt,
 * selectUserOptionBool, selectUserOptionString and saveUserOption calls instead. Their option
 * names are fixed strings written here, and every saved value is the text from ToString. A
 * connection from SqlConnectionEx.Create is kept for the adapter's lifetime and released in
 * DisposeManaged.
 */
using System.Data.SqlClient;
using System.Collections.Generic;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using System.Windows.Forms;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class UserDataAdapter : UserAdapter
    {
        /// <summary>
        /// Created in the constructor and disposed in DisposeManaged; the per-call table adapters
        /// are separate objects.
        /// </summary>
        private SqlConnection m_connection;

        public UserDataAdapter()
        {
            m_connection = SqlConnectionEx.Create();
        }

        /// <summary>
        /// Setting the field to null after Dispose makes a second call do nothing.
        /// </summary>
        protected override void DisposeManaged()
        {
            if( m_connection != null )
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        /// <summary>
        /// The short returned by the table adapter is passed back untouched, and the table adapter
        /// decides what value marks a failed login.
        /// </summary>
        public override short VerifyUser(string UserName, string Password)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.VerifyUser(UserName, Password);
            }
        }

        /// <summary>
        /// The role checks take the short ID that VerifyUser returns, while the option methods
        /// further down take int. A short widens implicitly to int, so the same ID works for both.
        /// </summary>
        public override bool IsAdminUser(short UserID)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.IsAdminUser(UserID);
            }
        }

        public override bool IsViewer(short UserID)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.IsViewer(UserID);
            }
        }

        public override bool IsSystemAccount(short UserID)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.IsSystemAccount(UserID);
            }
        }

        public override List<User> SelectUsers()
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectUsers();
            }
        }

        public override List<UserGroups> SelectUserGroups()
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectUserGroups();
            }
        }

        public override List<UserCameras> SelectUserCameras(int userid)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectUserCameras(userid);
            }
        }

        /// <summary>
        /// Returns the same UserCameras type as SelectUserCameras but takes no user, leaving any
        /// filtering to UserTableAdapter.SelectCameras.
        /// </summary>
        public override List<UserCameras> SelectCameras()
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectCameras();
            }
        }

        public override int AddUserCamera(int userid, int cameraid)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.AddUserCamera(userid, cameraid);
            }
        }

        
        /// <summary>
        /// Insert, update and delete all take a whole User object and return the table adapter's
        /// int result unchanged.
        /// </summary>
        public override int InsertUser(User user)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.InsertUser(user);
            }
        }

        public override int UpdateUser(User user)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.UpdateUser(user);
            }
        }

        public override int DeleteUser(User user)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.DeleteUser(user);
            }
        }



        public override int RemoveUserCamera(int userid, int cameraid)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.RemoveUserCamera(userid, cameraid);
            }
        }

        public override bool SelectPlaybackReverse(int UserID)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectPlaybackReverse(UserID);
            }
        }

        public override bool SelectUseServerTime(int UserID)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectUseServerTime(UserID);
            }
        }

        /// <summary>
        /// The speed is looked up per user, camera and window view and returned as a string;
        /// SavePlaybackSpeed takes the same three keys.
        /// </summary>
        public override string SelectPlaybackSpeed(int UserID, int CameraID, short WindowView)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectPlaybackSpeed(UserID, CameraID, WindowView);
            }
        }

        public override string SelectCameraName(int CameraID)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SelectCameraName(CameraID);
            }
        }
        public override bool IsDemoUser(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.IsDemoUser(UserID);
            }
        }

        public override  int UserTimeout(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.UserTimeout(UserID);
            }
        }


        /// <summary>
        /// The option name here must match the one in SaveTouchPointTouches exactly, because the
        /// key string is the only link between the saved value and this read.
        /// </summary>
        public override int SelectTouchPointTouches(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.selectUserOptionInt(UserID, "TouchPointTouches");
            }
        }

        public override int SelectTouchPointSeconds(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.selectUserOptionInt(UserID, "TouchPointSeconds");
            }
        }

        /// <summary>
        /// Read through the bool variant of the option lookup; the matching save stores
        /// showZeros.ToString(), which is "True" or "False".
        /// </summary>
        public override bool SelectTouchPointShowZeros(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.selectUserOptionBool(UserID, "TouchPointShowZeros");
            }
        }

        /// <summary>
        /// This is the only TouchPoint option read back as a string, with no conversion here.
        /// </summary>
        public override string SelectTouchPointReportType(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.selectUserOptionString(UserID, "TouchPointReportType");
            }
        }

        public override int SelectTouchPointGrouping(int UserID)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.selectUserOptionInt(UserID, "TouchPointGrouping");
            }
        }

        public override int SavePlaybackReverse(int UserID, bool PlaybackReverse)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SavePlaybackReverse(UserID, PlaybackReverse);
            }
        }

        public override int SaveUseServerTime(int UserID, bool UseServerTime)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SaveUseServerTime(UserID, UseServerTime);
            }
        }

        public override int SavePlaybackSpeed(int UserID,int CameraID, string PlaybackSpeed, short WindowView)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.SavePlaybackSpeed(UserID, CameraID, PlaybackSpeed, WindowView);
            }
        }

        /// <summary>
        /// Unlike the TouchPoint saves, the option name and value come from the caller and go to
        /// UpdateOption rather than saveUserOption.
        /// </summary>
        public override int UpdateOption(int UserID, string OptionName, string OptionValue)
        {
            using( UserTableAdapter adptr = new UserTableAdapter() )
            {
                return adptr.UpdateOption(UserID, OptionName, OptionValue);
            }
        }

        /// <summary>
        /// Example: SaveTouchPointTouches(7, 12) stores the text "12" under "TouchPointTouches" for
        /// user 7, and SelectTouchPointTouches later reads it through selectUserOptionInt.
        /// </summary>
        public override int SaveTouchPointTouches(int UserID, int touches)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.saveUserOption(UserID, "TouchPointTouches", touches.ToString());
            }
        }

        public override int SaveTouchPointSeconds(int UserID, int seconds)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.saveUserOption(UserID, "TouchPointSeconds", seconds.ToString()); 
            }
        }

        public override int SaveTouchPointShowZeros(int UserID, bool showZeros)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.saveUserOption(UserID, "TouchPointShowZeros", showZeros.ToString());
                
            }
        }

        public override int SaveTouchPointReportType(int UserID, string reportType)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                // ToString on a string returns the same text, but a null reportType throws
                // NullReferenceException here before saveUserOption runs.
                return adptr.saveUserOption(UserID, "TouchPointReportType", reportType.ToString()); 
                
            }
        }

        /// <summary>
        /// The grouping number is saved as its decimal text, like the touches and seconds values.
        /// </summary>
        public override int SaveTouchPointGrouping(int UserID, int grouping)
        {
            using (UserTableAdapter adptr = new UserTableAdapter())
            {
                return adptr.saveUserOption(UserID, "TouchPointGrouping", grouping.ToString());
            }

        }




    }
}
