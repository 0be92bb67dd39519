/*
 * Reads and writes user accounts, user groups, per-user camera assignments and per-user options in
 * SQL Server, using the connection, EnsureOpen, Close and ExecuteNonQuery inherited from
 * SqlTableAdapter. Each read method builds a SqlCommand on m_connection and calls EnsureOpen. It
 * then reads the first row or all rows, and in finally it calls Close only when EnsureOpen
 * returned false. Passwords go through Encryptor on the way in (VerifyUser, InsertUser,
 * UpdateUser) and on the way out (SelectUsers), so every write and compare uses the same key.
 * Options are stored as text in UserOptions, keyed by user and option name, and are parsed back
 * with bool.Parse or int.Parse. Playback speed for view 1 is kept on the UserCameras row instead.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
#endregion
namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
	/// <summary>
	/// Commands run on the inherited m_connection, except in the overloads that take an explicit
	/// connection and transaction.
	/// </summary>
	internal sealed class UserTableAdapter : SqlTableAdapter
	{
		# region Constructors
		public UserTableAdapter() { }

		public UserTableAdapter(SqlConnection connection) : base(connection) { }

		/// <summary>
		/// The static Delete builds an adapter with this constructor. It also hands the same
		/// connection and transaction straight to RemoveUserCamera.
		/// </summary>
		public UserTableAdapter(SqlConnection connection, SqlTransaction transaction)
			: base(connection, transaction) { }
		# endregion

		#region Authenticate Logon
         /// <summary>
         /// Returns the UserID of the row whose Username and encrypted Password both match, or 0
         /// when no row matches. A result of 0 therefore means a failed logon.
         /// </summary>
         public short VerifyUser(string UserName, string Password)
        {
            string query = "SELECT UserID, UserName, Password \n" +
                           "FROM Users \n" +
                           "WHERE Username=@Username And Password =@Password ";
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                // DBNull.Value replaces a null argument because ADO.NET treats a parameter whose
                // Value is null as not supplied. Size 0 lets SqlParameter take the length from the
                // value.
                command.Parameters.Add(getSqlParameter("@Username", System.Data.SqlDbType.NVarChar, 0, (object)UserName ?? DBNull.Value));
                // The plain password is encrypted with the same key InsertUser and UpdateUser use,
                // so the comparison is made against the stored encrypted form.
                command.Parameters.Add(getSqlParameter("@Password", System.Data.SqlDbType.NVarChar, 0, (object)Encryptor.EncryptIt(Password) ?? DBNull.Value));
                // EnsureOpen's result is kept so the finally below can decide whether to call
                // Close.
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            short id = 0;
                            // Only the first matching row is read; any further rows are ignored.
                            // UserID is read as Int32 and narrowed to short.
                            if (reader.Read())
                                id = (short)reader.GetInt32(0);
                            return id;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }
        #endregion

        #region Used to check if the user is an admin.
        /// <summary>
        /// True if the user is an Admin user
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>

        public bool IsAdminUser(short UserID)
        {
            // The short UserID is formatted directly into the SQL text. The join maps the user's
            // GroupID to that group's UserType.
            string query = String.Format("Select UserType From Usergroups INNER JOIN Users on Usergroups.GroupID=Users.GroupID Where UserID ={0}", UserID);


            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            bool isadmin = false;
                            // The compare ignores case, so "admin" or "ADMIN" also count. An
                            // unknown user or any other type gives false, and a NULL UserType
                            // makes GetString throw.
                            if (reader.Read())
                                isadmin = string.Compare(reader.GetString(0), "Admin", true) == 0 ? true : false;
                            return isadmin;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }

        }
        #endregion

        public bool IsViewer(short UserID)
        {
            // This is the same query as IsAdminUser but is tested against "Viewer". A user can
            // match neither check, but the two cannot both be true for the same first row.
            string query = String.Format("Select UserType From Usergroups INNER JOIN Users on Usergroups.GroupID=Users.GroupID Where UserID ={0}", UserID);


            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            bool isViewer = false;
                            if (reader.Read())
                                isViewer = string.Compare(reader.GetString(0), "Viewer", true) == 0 ? true : false;
                            return isViewer;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public bool IsSystemAccount(short UserID)
        {
            // Reads the SystemAccount flag straight from Users, with no group join.
            string query = String.Format("SELECT SystemAccount \n" +
                                             "FROM Users \n" +
                                             "WHERE UserID={0}", UserID);

            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            bool isSys = false;
                            if (reader.Read())
                                isSys = reader.GetBoolean(0);
                            return isSys;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }

        }


        #region Methods
        
        /// <summary>
        /// Delete a record of this type.
        /// </summary>
        /// <param name="cameraID"></param>
        /// <param name="iUserID"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static int Delete(int cameraID, short iUserID, SqlConnection connection,
        SqlTransaction transaction)
        {
            // The argument order is swapped: iUserID becomes RemoveUserCamera's userid and
            // cameraID becomes its cameraid. The delete runs on the caller's connection and
            // transaction, and the temporary adapter is disposed when the method returns.
            using (UserTableAdapter adapter = new UserTableAdapter(connection, transaction))
                return adapter.RemoveUserCamera(iUserID, cameraID, connection, transaction);
        }


       public List<UserGroups> SelectUserGroups()
        {

            // Returns one entry per UserGroups row, or an empty list when the table is empty.
            // GroupType is filled from the UserType column.
            string query = "Select GroupID,UserType From UserGroups ";
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<UserGroups> UserGroupss = new List<UserGroups>();
                            while (reader.Read())
                            {

                                UserGroups u=new UserGroups();

                                u.GroupID = reader.GetInt32(0);
                                u.GroupType = reader.GetString(1);

                                // The list receives new UserGroups(u), built from the filled
                                // instance, rather than u itself.
                                UserGroupss.Add(new UserGroups(u));
                            }
                            return UserGroupss;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public List<UserCameras> SelectUserCameras(int userid)
        {

            // Joins UserCameras to Cameras so each assignment carries the camera's number and
            // Name. The int userid is formatted into the SQL text.
            string query =String .Format( "select c.CameraID, c.CameraNumber, uc.UserID, c.Name from " +
                                           " usercameras uc inner join cameras c on uc.cameraid=c.cameraid" +
                                           " where userid ={0}",userid );
            
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<UserCameras> UserCamerass = new List<UserCameras>();
                            while (reader.Read())
                            {
                               
                                UserCameras u = new UserCameras();

                                u.CameraID = reader.GetInt32(0);
                                u.CameraNumber = reader.GetInt32(1);
                                u.UserID = reader.GetInt32(2);                 
                                // A NULL camera Name makes GetString throw. A user with no
                                // assignments yields an empty list.
                                u.CameraName = reader.GetString(3);

                                UserCamerass.Add(new UserCameras(u));
                            }
                            return UserCamerass;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public List<User> SelectUsers()
        {

            // The inner join drops any user whose GroupID has no UserGroups row. Usertype comes
            // from the group, not the user.
            string query = "Select u.GroupID, UserID, Username, Password, Usertype, u.SystemAccount From Users u Inner Join UserGroups ug " +
            "on u.groupid=ug.groupid";
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<User> Users = new List<User>();
                            while (reader.Read())
                            {
                                User u = new User();

                                u.GroupID = reader.GetInt32(0);
                                u.UserID = reader.GetInt32(1);
                                u.Username = reader.GetString(2);
                                // The stored password is decrypted with the same key EncryptIt
                                // used when InsertUser or UpdateUser wrote it.
                                u.Password = Encryptor.DecryptIt(reader.GetString(3));
                                u.UserType = reader.GetString(4);
                                // SystemAccount must be a non-NULL bit for GetBoolean.
                                u.SystemAccount = reader.GetBoolean(5);

                                Users.Add(new User(u));
                            }
                            return Users;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public List<UserCameras> SelectCameras()
        {

            // Lists every camera regardless of user. UserID on these UserCameras objects is never
            // set here.
            string query = "Select CameraID, CameraNumber, Name From Cameras";
            using (SqlCommand command = new SqlCommand(query, m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            List<UserCameras> userCameras = new List<UserCameras>();
                            while (reader.Read())
                            {
                                UserCameras u = new UserCameras();

                                u.CameraID = reader.GetInt32(0);
                                u.CameraNumber =reader.GetInt32(1);
                                u.CameraName =reader.GetString(2);

                                userCameras.Add(new UserCameras(u));

                            }
                            return userCameras;
                        }
                        finally { reader.Close(); }
                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        /// <summary>
        /// Add a camera to the users list of viewable cameras
        /// </summary>
        /// <param name="userid">userid of the user you want to add the camera to</param>
        /// <param name="cameraid"></param>
        /// <returns></returns>
        public int AddUserCamera(int userid, int cameraid)
        {
            // The IF NOT EXISTS guard means adding a pair that is already present inserts nothing.
            // Through this path UserCameras therefore holds at most one row per user and camera.
            SqlCommand command = new SqlCommand("IF NOT EXISTS(Select UserID From UserCameras Where UserID=@UserID AND CameraID=@CameraID)" +
                                                     "    Insert Into UserCameras(UserID,CameraID) \n" +
                                                     "   Values \n" +
                                                     "   (@UserID,@CameraID)",
                                                    m_connection);
            command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userid));
            command.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8, cameraid));
            // Neither EnsureOpen nor Close is called here; execution is left to the inherited
            // ExecuteNonQuery.
            return (ExecuteNonQuery(command));
        }
        public int AddUserCamera(int userid, int cameraid, SqlConnection connection, SqlTransaction transaction)
        {
            // Runs the same guarded insert, but on the caller's connection and transaction, so it
            // commits or rolls back with the caller's other work.
            SqlCommand command = new SqlCommand("IF NOT EXISTS(Select UserID From UserCameras Where UserID=@UserID AND CameraID=@CameraID)" +
                                         "    Insert Into UserCameras(UserID,CameraID) \n" +
                                         "   Values \n" +
                                         "   (@UserID,@CameraID)",
                                        connection, transaction);
            command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userid));
            command.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8, cameraid));
            return (ExecuteNonQuery(command));
        }
        


        /// <summary>
        /// Add a user to the database, returns the id of the new user
        /// </summary>
        /// <param name="user">User we are registering</param>
        /// <returns>Returns the User id if successfull, returns 0 if the register was not successfull</returns>
        public int InsertUser(User user)
        {

            // The insert writes UserID explicitly, so the ID has to be computed before the command
            // can run.
            SqlCommand InsertCommand = new SqlCommand("INSERT INTO Users " +
                                                      "(UserID, Username, Password, GroupID, SystemAccount) " +
                                                      "Values(@UserID, @Username, @Password, @GroupID, @SystemAccount);",
                                                      m_connection);

            // The new ID comes from a separate query and is written back into user.UserID before
            // the insert. It stays there even when the insert later affects no rows.
            user.UserID =GetNewUserID(user);

            InsertCommand.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, user.UserID));
            InsertCommand.Parameters.Add(getSqlParameter("@Username", System.Data.SqlDbType.NVarChar, 25, user.Username));
            // The password is stored encrypted, matching what VerifyUser compares against and what
            // SelectUsers decrypts.
            InsertCommand.Parameters.Add(getSqlParameter("@Password", System.Data.SqlDbType.NVarChar, 25, Encryptor.EncryptIt(user.Password)));
            InsertCommand.Parameters.Add(getSqlParameter("@GroupID", System.Data.SqlDbType.Int, 8, user.GroupID));
            // SystemAccount is passed as a bool here, while UpdateUser passes 1 or 0; both bind to
            // a Bit parameter.
            InsertCommand.Parameters.Add(getSqlParameter("@SystemAccount", System.Data.SqlDbType.Bit, 1, user.SystemAccount));


            int newuserid = user.UserID;
            // GetNewUserID already ran its own EnsureOpen and Close. This second EnsureOpen is
            // needed because InsertCommand.ExecuteNonQuery is called directly on the SqlCommand,
            // which requires an open connection.
            bool wasClosed = EnsureOpen();
            try
            {
                // A non-positive ID skips the insert and returns 0, the same result as an insert
                // that affects no rows.
                if (newuserid > 0)
                {

                    int rowsAffected = InsertCommand.ExecuteNonQuery();
                    if (rowsAffected > 0)

                        return newuserid;
                    else
                        return 0;

                }
                else
                    return 0;
            }
            finally { if (!wasClosed) Close(); }

        }

        /// <summary>
        /// Gets one above the highest user ID
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private int GetNewUserID(User user)
        {
            int userid = 0;

            bool wasClosed = EnsureOpen();
            try
            {

                using (SqlCommand command = new SqlCommand())
                {

                    command.Connection = m_connection;
                    command.CommandType = CommandType.Text;
                    // MAX(userid+1) gives one past the highest ID; for example, IDs 1, 2 and 5
                    // give 6. On an empty table MAX is NULL, and ISNULL turns it into 1.
                    command.CommandText = "SELECT ISNULL(MAX(userid+1), 1) \n" +
                                          "FROM users";

                    // The scalar comes back as an object and is parsed through its string form.
                    userid = Int32.Parse(command.ExecuteScalar().ToString());


                }

            }
            catch
            {
                // The catch only rethrows, so exceptions reach the caller unchanged after the
                // finally has run.
                throw;
            }
            finally { if (!wasClosed) Close(); }

            return userid;
        }

        /// <summary>
        /// Updates a user
        /// </summary>
        /// <param name="user">The User to update</param>
        /// <returns>Returns the User Id if successfull, 0 if there user was not updated</returns>
        public int UpdateUser(User user)
        {

            // Every column except UserID is overwritten, so the caller must supply the full user,
            // including the plain password, which is re-encrypted below.
            SqlCommand UpdateCommand = new SqlCommand("UPDATE Users SET Username=@Username, Password=@Password, GroupID=@GroupID, SystemAccount=@SystemAccount Where UserID=@UserID", m_connection);

            UpdateCommand.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, user.UserID));
            UpdateCommand.Parameters.Add(getSqlParameter("@Username", System.Data.SqlDbType.NVarChar, 25, user.Username));
            UpdateCommand.Parameters.Add(getSqlParameter("@Password", System.Data.SqlDbType.NVarChar, 25, Encryptor.EncryptIt(user.Password)));
            UpdateCommand.Parameters.Add(getSqlParameter("@GroupID", System.Data.SqlDbType.Int, 8, user.GroupID));
            // The bool is converted to 1 or 0 for the Bit parameter.
            UpdateCommand.Parameters.Add(getSqlParameter("@SystemAccount", System.Data.SqlDbType.Bit, 1, (user.SystemAccount ? 1 : 0)));


            // Returns the user's ID when at least one row changed, otherwise 0; an unknown UserID
            // therefore gives 0.
            if (ExecuteNonQuery(UpdateCommand) > 0)

                return user.UserID;
            else
                return 0;


        }
        /// <summary>
        /// Deletes the specified user
        /// </summary>
        /// <param name="user">User to delete</param>
        /// <returns>Returns the number of rows affected</returns>
        public int DeleteUser(User user)
        {

            // Both statements run as one batch sharing @UserID. The Users row is removed first,
            // then every camera assignment for that user. The result is whatever count the
            // inherited ExecuteNonQuery reports for the whole batch.
            SqlCommand DeleteCommand = new SqlCommand("DELETE From Users Where UserID=@UserID;" +
                                                      "DELETE From UserCameras Where UserID=@UserID;",
                                                      m_connection);

            
            DeleteCommand.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, user.UserID));


            return (ExecuteNonQuery(DeleteCommand));

        } 
        public int RemoveUserCamera(int userid, int cameraid)
        {

            // Removes only the one user-camera pair. A pair that does not exist affects no rows.
            SqlCommand DeleteCommand = new SqlCommand("Delete From UserCameras Where (UserID=@UserID And CameraID=@CameraID)",
                                                      m_connection);


            DeleteCommand.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userid));
            DeleteCommand.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8, cameraid));


            return (ExecuteNonQuery(DeleteCommand));

        }

        public int RemoveUserCamera(int userid, int cameraid, SqlConnection connection, SqlTransaction transaction)
        {

            // This is the overload the static Delete uses, so the delete joins the caller's
            // connection and transaction.
            SqlCommand DeleteCommand = new SqlCommand("Delete From UserCameras Where (UserID=@UserID And CameraID=@CameraID)",
                                                      connection, transaction);


            DeleteCommand.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userid));
            DeleteCommand.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8, cameraid));


            return (ExecuteNonQuery(DeleteCommand));

        }
        #endregion

        /// <summary>
        /// Gets the PlaybackReverse option of the user from the UserOptions table.
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public bool SelectPlaybackReverse(int UserID)
        {
            // Looks up the PlaybackReverse option written by SavePlaybackReverse.
            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, "PlaybackReverse"));
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            bool useServerTime = false;
                            if (reader.Read())
                            {
                                // bool.Parse accepts "True" or "False" in any case, the form
                                // bool.ToString writes, and throws FormatException on other text.
                                // A missing row or NULL value leaves the result false.
                                useServerTime =  !reader.IsDBNull(0)? bool.Parse(reader.GetString(0)):false ;
                            }
                            return useServerTime;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

         public bool SelectUseServerTime(int UserID)
        {
            // Same lookup under the option name UseServerTime; pairs with SaveUseServerTime.
            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, "UseServerTime")); 
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            bool useServerTime = false;
                            if (reader.Read())
                            {
                                // Same parsing rule: a missing row or NULL gives false, and text
                                // other than a boolean throws.
                                useServerTime =  !reader.IsDBNull(0)? bool.Parse(reader.GetString(0)):false ;
                            }
                            return useServerTime;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public string SelectPlaybackSpeed(int UserID, int CameraID, short WindowView)
        {
            // The option name is built from the view number, so WindowView 3 gives
            // "PlaybackView3". It is only used when WindowView is not 1.
            string optionName=String.Format("PlaybackView{0}", WindowView);
            using (SqlCommand command = new SqlCommand())
            {
                command.Connection = m_connection;
                bool wasClosed = EnsureOpen();
                // View 1 reads the speed stored per camera on the user's UserCameras row. Every
                // other view reads one per-user value from UserOptions, shared across all cameras.
                command.CommandText=WindowView==1?"Select PlaybackSpeed From UserCameras Where UserID=@UserID And CameraID=@CameraID " :
                   "Select OptionValue From UserOptions Where UserID=@UserID And OptionName=@OptionName";
                  
                // All three parameters are bound for both queries; each statement uses only the
                // ones it names.
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8,UserID));
                command.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8,CameraID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50,optionName));
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string view = string.Empty;
                            if (reader.Read())
                            {
                                // No row or a NULL value gives string.Empty, so an empty result
                                // means no speed is stored.
                                view =  !reader.IsDBNull(0)? reader.GetString(0):string.Empty ;
                            }
                            return view;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        /// <summary>
        /// Selects the name of the camera.
        /// </summary>
        /// <param name="CameraID"></param>
        /// <returns></returns>
        public string SelectCameraName(int CameraID)
        {
            using (SqlCommand command = new SqlCommand("Select Name from Cameras Where CameraID=@CameraID", m_connection))
            {
                bool wasClosed = EnsureOpen();
                try
                {
                    command.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8, CameraID));

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string name = string.Empty;
                            // reader[0].ToString() turns a NULL into an empty string. NULL, blank
                            // or whitespace-only names and an unknown CameraID therefore all
                            // return string.Empty, and other names come back trimmed.
                            if (reader.Read() &&
                                (reader[0].ToString().Trim().Length > 0))
                            {
                                name = reader[0].ToString().Trim();
                            }
                            return name;
                        }
                        catch
                        {
                            // The catch only rethrows; the finally still closes the reader.
                            throw;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!wasClosed) Close();
                }
            }
        }
        

        public bool IsDemoUser(int UserID)
        {
            bool demoUser = false;
            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, "IsDemoUser"));
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            if (reader.Read())
                            {
                                // The value must parse as an integer, and only 1 marks a demo
                                // user. "0", "2", NULL or a missing option give false, while
                                // non-numeric text throws FormatException.
                                int isDemoUser = !reader.IsDBNull(0) ? int.Parse(reader.GetString(0)) : 0;
                                if (isDemoUser == 1)
                                    demoUser = true;
                            }
                            return demoUser;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        /// <summary>
        /// Gets the user timeout option of the user
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public int UserTimeout(int UserID)
        {
            int timeout = 0;

            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, "UserTimeout"));
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            if (reader.Read())
                            {
                                // A missing option or NULL gives 0. The stored number is returned
                                // as is, with no unit conversion here.
                                timeout = !reader.IsDBNull(0) ? int.Parse(reader.GetString(0)) : 0;
                                
                            }
                            return timeout;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public string selectUserOptionString(int userID, string optionName)
        {
            // This is the generic string lookup, keyed by any option name, with the same NULL and
            // whitespace handling as SelectCameraName.
            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();

                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, optionName));

                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            string value = string.Empty;
                            if (reader.Read() &&
                                (reader[0].ToString().Trim().Length > 0))
                            {
                                value = reader[0].ToString().Trim();
                            }
                            return value;
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    if (!wasClosed) Close();
                }
            }
        }

        public int selectUserOptionInt(int userID, string optionName)
        {
            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, optionName)); 
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            int option = 0;
                            if (reader.Read())
                            {
                                // int.Parse throws on empty or non-numeric text; only a missing
                                // row or NULL falls back to 0.
                                option =  !reader.IsDBNull(0)? int.Parse(reader.GetString(0)):0 ;
                            }
                            return option;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public bool selectUserOptionBool(int userID, string optionName)
        {
            using (SqlCommand command = new SqlCommand("Select OptionValue From UserOptions Where UserID = @UserID And OptionName = @OptionName", m_connection))
            {
                bool wasClosed = EnsureOpen();
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, optionName));
                try
                {
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            bool option = false;
                            if (reader.Read())
                            {
                                // A missing row or NULL gives false; any stored text other than a
                                // boolean makes bool.Parse throw.
                                option =  !reader.IsDBNull(0)? bool.Parse(reader.GetString(0)):false ;
                            }
                            return option;
                        }
                        finally { reader.Close(); }

                    }
                }
                finally { if (!wasClosed) Close(); }
            }
        }

        public int SavePlaybackReverse(int UserID,bool PlaybackReverse)
        {
            // This is an upsert: it updates the value when the user already has this option and
            // inserts it otherwise, keeping one row per user and option name through this path.
            SqlCommand command = new SqlCommand("IF EXISTS(Select UserID From UserOptions Where UserID=@UserID And OptionName=@OptionName)" +
                "    Update UserOptions Set OptionValue=@OptionValue" +
                "    Where UserID=@UserID And OptionName=@OptionName "+
                "ELSE" +
                "    Insert Into UserOptions(UserID,OptionName,OptionValue)" +
                "    Values (@UserID,@OptionName,@OptionValue)", 
                m_connection);
            try
            {
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, "PlaybackReverse"));
                // bool.ToString writes "True" or "False", which SelectPlaybackReverse parses back.
                command.Parameters.Add(getSqlParameter("@OptionValue", System.Data.SqlDbType.NVarChar, 150, PlaybackReverse.ToString())); 

                return ExecuteNonQuery(command);
            }
            catch
            {
                // The catch only rethrows; the exception reaches the caller unchanged.
                throw;
            }
        }
        public int SaveUseServerTime(int UserID, bool UseServerTime)
        {
            SqlCommand command = new SqlCommand("IF EXISTS(Select UserID From UserOptions Where UserID=@UserID And OptionName=@OptionName)" +
                "    Update UserOptions Set OptionValue=@OptionValue" +
                "    Where UserID=@UserID And OptionName=@OptionName " +
                "ELSE" +
                "    Insert Into UserOptions(UserID,OptionName,OptionValue)" +
                "    Values (@UserID,@OptionName,@OptionValue)",
                m_connection);
            try
            {
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, "UseServerTime"));
                // Stored as "True" or "False" for SelectUseServerTime to parse back.
                command.Parameters.Add(getSqlParameter("@OptionValue", System.Data.SqlDbType.NVarChar, 150, UseServerTime.ToString())); 

                return ExecuteNonQuery(command);
            }
            catch
            {
                throw;
            }
        }

        public int saveUserOption(int userID, string optionName, string optionValue)
        {
            // This is the generic upsert for any option name. It pairs with the selectUserOption
            // readers, which trim or parse the stored text.
            SqlCommand command = new SqlCommand("IF EXISTS(Select UserID From UserOptions Where UserID=@UserID And OptionName=@OptionName)" +
                "    Update UserOptions Set OptionValue=@OptionValue" +
                "    Where UserID=@UserID And OptionName=@OptionName " +
                "ELSE" +
                "    Insert Into UserOptions(UserID,OptionName,OptionValue)" +
                "    Values (@UserID,@OptionName,@OptionValue)",
                m_connection);
            try
            {
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, userID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, optionName));
                command.Parameters.Add(getSqlParameter("@OptionValue", System.Data.SqlDbType.NVarChar, 150, optionValue)); 

                return ExecuteNonQuery(command);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Sets the playback speed of the view.
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="CameraID"></param>
        /// <param name="PlaybackSpeed"></param>
        /// <param name="WindowView"></param>
        /// <returns></returns>
        public int SavePlaybackSpeed(int UserID, int CameraID, string PlaybackSpeed, short WindowView)
        {
            string optionName = String.Format("PlaybackView{0}", WindowView);


            SqlCommand command = new SqlCommand();
            command.Connection = m_connection;
            // View 1 only updates an existing UserCameras row, so nothing is stored when the user
            // has no assignment for that camera. Other views upsert into UserOptions under
            // "PlaybackView" plus the view number, the same place SelectPlaybackSpeed reads from.
            command.CommandText = WindowView == 1 ? "Update UserCameras Set PlaybackSpeed=@PlaybackSpeed Where UserID=@UserID And CameraID=@CameraID" :
           ("IF Exists(Select UserID From UserOptions " +
          "          Where UserID=@UserID " +
          "          And OptionName=@OptionName)" +
          "   Update UserOptions" +
          "    Set OptionValue=@PlaybackSpeed" +
          "    Where UserID=@UserID" +
          "    And OptionName=@OptionName" +
              " Else" +
          "    Insert Into UserOptions" +
          "    (UserID,OptionName,OptionValue)" +
          "    Values" +
          "    (@UserID,@OptionName,@PlaybackSpeed)");

            command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
            command.Parameters.Add(getSqlParameter("@CameraID", System.Data.SqlDbType.Int, 8, CameraID));
            // The speed is bound as NVarChar with size 3. The CameraID and OptionName parameters
            // are bound for both statements even though each uses only one of them.
            command.Parameters.Add(getSqlParameter("@PlaybackSpeed", System.Data.SqlDbType.NVarChar, 3, PlaybackSpeed));
            command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, optionName)); 
            return ExecuteNonQuery(command);
        }

        public int UpdateOption(int UserID, string OptionName,string OptionValue)
        {
            // Runs the same upsert as saveUserOption.
            SqlCommand command = new SqlCommand("IF EXISTS(Select UserID From UserOptions Where UserID=@UserID And OptionName=@OptionName)" +
                "    Update UserOptions Set OptionValue=@OptionValue" +
                "    Where UserID=@UserID And OptionName=@OptionName " +
                "ELSE" +
                "    Insert Into UserOptions(UserID,OptionName,OptionValue)" +
                "    Values (@UserID,@OptionName,@OptionValue)",
                m_connection);
            try
            {
                command.Parameters.Add(getSqlParameter("@UserID", System.Data.SqlDbType.Int, 8, UserID));
                command.Parameters.Add(getSqlParameter("@OptionName", System.Data.SqlDbType.NVarChar, 50, OptionName));
                // OptionValue.ToString() is called first, so a null OptionValue throws
                // NullReferenceException before the command is built.
                command.Parameters.Add(getSqlParameter("@OptionValue", System.Data.SqlDbType.NVarChar, 150, OptionValue.ToString())); 

                return ExecuteNonQuery(command);
            }
            catch
            {
                throw;
            }
        }


        private SqlParameter getSqlParameter(string name, SqlDbType dataType, int size, object value)
        {
            // Size matters only for variable-length types such as NVarChar; the 8 and 1 passed for
            // Int and Bit have no effect. The value is set as given, so a caller that may pass
            // null has to supply DBNull.Value itself, as VerifyUser does.
            SqlParameter sqlParameter = new SqlParameter(name, dataType, size);
            sqlParameter.Value = value;
            return sqlParameter;
        }
    }
}
