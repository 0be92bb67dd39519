/*
 * Entry point that opens the player window in one of two modes. With fewer than two arguments it
 * opens the player on the optional single argument as a file path. With more, the arguments are
 * read as flag/value pairs naming a server, camera, date, time range and optional credentials. All
 * validation errors are gathered into one exception, which the outer catch shows in an error box.
 * After that, credentials fall back to the app settings and the user is verified through the
 * server's user manager. Only a verified user gets the player, opened on the requested camera and
 * range. PingConnection supplies the reachability check.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using BelriMex.Utilities;
using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

namespace DaldeLix
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Every exception below, including the gathered validation errors, ends the program
            // with an error box.
            try
            {
                string FilePath = null;
                // Exactly one argument is a file path; with no arguments the player gets null.
                if (args.Length == 1)
                {
                    FilePath = args[0];
                }
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Two or more arguments select the remote mode, for example -s host -c 3 -d
                // MMDDYYYY -b 08:15 -e 09:00.
                if (args.Length < 2)
                {
                    Application.Run(new frmPlayer(FilePath));
                }
                else
                {
                    int cameraNumber = -1;
                    string serverAddress = string.Empty;
                    string cameraValue = string.Empty;
                    string dateValue = string.Empty;
                    string startTimeValue = string.Empty;
                    string endTimeValue = string.Empty;
                    string userName = string.Empty;
                    string password = string.Empty;
                    bool bFoundServerAddress = false;
                    bool bFoundCameraNumber = false;
                    bool bFoundDate = false;
                    bool bFoundStartTime = false;
                    bool bFoundEndTime = false;
                    // Arguments are read in pairs. An unknown flag is skipped together with its
                    // value, and a repeated flag keeps its last value. A flag in last position
                    // with no value throws IndexOutOfRangeException, which the outer catch
                    // reports.
                    for (int index = 0; index < args.Length; index += 2)
                    {
                        switch (args[index])
                        {
                            case "-s":
                                serverAddress = args[index + 1];
                                bFoundServerAddress = true;
                                break;
                            case "-c":
                                cameraValue = args[index + 1];
                                bFoundCameraNumber = true;
                                break;
                            case "-d":
                                dateValue = args[index + 1];
                                bFoundDate = true;
                                break;
                            case "-b":
                                startTimeValue = args[index + 1];
                                bFoundStartTime = true;
                                break;
                            case "-e":
                                endTimeValue = args[index + 1];
                                bFoundEndTime = true;
                                break;
                            case "-u":
                                userName = args[index + 1];
                                break;
                            case "-p":
                                password = args[index + 1];
                                break;
                        }
                    }

                    // Errors accumulate so that one message lists every missing or invalid value.
                    string errorMessage = string.Empty;
                    if (!bFoundServerAddress)
                    {
                        errorMessage += "Server Address not found in command line parameters.\r\n";
                    }
                    if (!bFoundCameraNumber)
                    {
                        errorMessage += "Camera Number not found in command line parameters.\r\n";
                    }
                    if (!bFoundDate)
                    {
                        errorMessage += "Date not found in command line parameters.\r\n";
                    }
                    if (!bFoundStartTime)
                    {
                        errorMessage += "Video Start Time not found in command line parameters.\r\n";
                    }
                    if (!bFoundEndTime)
                    {
                        errorMessage += "Video End Time not found in command line parameters.\r\n";
                    }
                    // The address is stored globally before the ping, even when it is missing. An
                    // empty address makes StartPing return false and adds a connection error.
                    RemoteConnection.ServerAddress = serverAddress;
                    RemoteConnection.IsLocalHost = RemoteConnection.GetIsLocalHost(serverAddress);
                    if (!PingConnection.StartPing(RemoteConnection.ServerAddress))
                    {
                        errorMessage += string.Format("Unable to connect to the server: {0}\r\n", RemoteConnection.ServerAddress);
                    }

                    DateTime videoDate;
                    // A failed date leaves videoDate at DateTime.MinValue, so the time checks
                    // below still run against that day.
                    if (!isValidDate(dateValue, out videoDate))
                    {
                        errorMessage += string.Format("Invalid Date value: {0}\r\n", dateValue);
                    }
                    DateTime videoStartTime;
                    if (!isValidTime(startTimeValue, videoDate, true, out videoStartTime))
                    {
                        errorMessage += string.Format("Invalid Start Time value: {0}\r\n", startTimeValue);
                    }
                    // Keeps the exact start, with seconds, for the player, while videoStartTime is
                    // rounded down to its minute: 08:15:42 stays 08:15:42 here and becomes
                    // 08:15:00.
                    DateTime belriMexVideoStartTime = videoStartTime;
                    videoStartTime = videoStartTime.AddSeconds(-videoStartTime.Second);
                    DateTime videoEndTime;
                    if (!isValidTime(endTimeValue, videoDate, false, out videoEndTime))
                    {
                        errorMessage += string.Format("Invalid End Time value: {0}\r\n", endTimeValue);
                    }
                    // The end moves to second 59 of its minute, so 09:00:10 becomes 09:00:59.
                    // After a failed end parse this adds 59 seconds to MinValue, which stays in
                    // range.
                    videoEndTime = videoEndTime.AddSeconds(59 - videoEndTime.Second);
                    try
                    {
                        // int.Parse fails on an empty or non-numeric value, and the failure is
                        // reported with the other errors.
                        cameraNumber = int.Parse(cameraValue);
                    }
                    catch
                    {
                        errorMessage += string.Format("Invalid Camera Number. Camera Number must be numeric: {0}\r\n", cameraValue);
                    }

                    // Any error stops here, before the credentials or the user manager are used.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        throw new Exception(errorMessage);
                    }

                    // fall back to the settings file when the username or password was not specified in the command line parameters
                    if (string.IsNullOrEmpty(userName))
                    {
                        userName = ConfigurationSettings.AppSettings["Username"];
                    }
                    if (string.IsNullOrEmpty(password))
                    {
                        password = ConfigurationSettings.AppSettings["Password"];
                    }
                    // only set the properties if both a username and a password are available
                    if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(password))
                    {
                        RemoteConnection.Username = userName;
                        RemoteConnection.Password = password;
                    }

                    // A failed check has already shown its own message box, so the program returns
                    // without opening the player.
                    if (!isValidUser())
                    {
                        return;
                    }

                    // The player gets the minute-aligned range plus the exact start time.
                    Application.Run(new frmPlayer(cameraNumber, videoStartTime, videoEndTime, belriMexVideoStartTime));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds a time on videoDate's day from H:M or H:M:S text and returns false instead of
        /// throwing on any parse or range failure. Missing seconds default to 0 for a start and 59
        /// for an end, so 08:15 gives 08:15:00 as a start and 08:15:59 as an end. Parts after the
        /// third are ignored, and null or empty text returns false.
        /// </summary>
        private static bool isValidTime(string time, DateTime videoDate, bool isStartTime, out DateTime searchTime)
        {
            bool bRet = true;
            searchTime = DateTime.MinValue;
            try
            {
                string[] timeSplit = time.Split(':');
                int seconds = (isStartTime ? 0 : 59);
                if (timeSplit.Length > 2)
                {
                    seconds = int.Parse(timeSplit[2]);
                }
                searchTime = new DateTime(videoDate.Year, videoDate.Month, videoDate.Day, int.Parse(timeSplit[0]), int.Parse(timeSplit[1]), seconds);
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Reads fixed positions as MMDDYYYY: characters 0-1 are the month, 2-3 the day and 4-7 the
        /// year, and anything after is ignored. Text that is too short, or an impossible value such
        /// as month 13, returns false with videoDate left at MinValue.
        /// </summary>
        private static bool isValidDate(string date, out DateTime videoDate)
        {
            bool bRet = true;
            videoDate = DateTime.MinValue;
            try
            {
                videoDate = new DateTime(int.Parse(date.Substring(4, 4)), int.Parse(date.Substring(0, 2)), int.Parse(date.Substring(2, 2)));
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Stores the credentials without checking them; verification happens only in isValidUser.
        /// </summary>
        public static void SetCredentials(string username, string password)
        {
            RemoteConnection.Username = username;
            RemoteConnection.Password = password;
        }

        /// <summary>
        /// Returns a DateTime object representing a year/month/day and a time, based
        /// on the supplied 24-hour time string "HH:MM".
        /// </summary>
        public static DateTime ParseMilitaryTime(string time, int year, int month, int day)
        {
            string colon = ":";
            // Hours are everything before the first colon and minutes are the two characters after
            // it, so 7:05 and 07:05pm both give 07:05. Text without a colon makes Substring throw.
            // Values of 24 or more hours, or 60 or more minutes, throw
            // ArgumentOutOfRangeException, and negative values fail in the DateTime constructor.
            int colonIndex = time.IndexOf(colon);
            string hours = time.Substring(0, colonIndex);
            int hour = int.Parse(hours);
            if (hour >= 24)
            {
                throw new ArgumentOutOfRangeException("Invalid hour");
            }

            string minutes = time.Substring(colonIndex + 1, 2);
            int minute = int.Parse(minutes);
            if (minute >= 60)
            {
                throw new ArgumentOutOfRangeException("Invalid minute");
            }

            return new DateTime(year, month, day, hour, minute, 0);
        }

        #region private Methods
        /// <summary>
        /// Verifies the stored credentials through the server's user manager. A positive user ID
        /// counts as success and also loads the admin and system-account flags into
        /// RemoteConnection. An ID of zero or less shows an invalid-login box, and any exception
        /// shows a connection box. Returns true only on success.
        /// </summary>
        private static bool isValidUser()
        {
            bool bIsValid = false;
            try
            {
                IUserManager userManager = GetUserManager();

                RemoteConnection.UserID = userManager.VerifyUser(RemoteConnection.Username,
                    RemoteConnection.Password);
                if (RemoteConnection.UserID > 0)
                {
                    RemoteConnection.IsAdminUser = userManager.IsAdminUser(RemoteConnection.UserID);
                    RemoteConnection.IsSystemAccount = userManager.IsSystemAccount(RemoteConnection.UserID);
                    bIsValid = true;
                }
                else
                {
                    MessageBox.Show("Invalid user name or password, please try again.",
                        Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                userManager = null;
            }
            catch
            {
                MessageBox.Show("Unable to connect to remote machine. Please verify the server address, username, and password.",
                    Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return bIsValid;
        }
        #endregion

        /// <summary>
        /// Opens a user-manager client for RemoteConnection.ServerAddress, so that address must be
        /// set first.
        /// </summary>
        public static IUserManager GetUserManager()
        {
            return SmartCamHvr.Remoting.WcfService.SmartCamHvrWcfClient.GetUserManager(RemoteConnection.ServerAddress);
        }
    }

    /// <summary>
    /// Single ICMP echo check that Main uses to test whether the server answers before any login.
    /// </summary>
    public class PingConnection
    {
        public static bool StartPing(string sServer)
        {
            try
            {
                // Sends one 32-byte echo that must not be fragmented and waits up to 1000 ms. Only
                // a Success reply returns true; any exception, such as one from an empty or
                // unresolvable host name, returns false.
                Ping pingSender = new Ping();

                PingOptions options = new PingOptions();
                options.DontFragment = true;

                byte[] buffer = new byte[32];
                int timeout = 1000;

                PingReply reply = pingSender.Send(sServer, timeout, buffer, options);
                if (reply.Status == IPStatus.Success)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
