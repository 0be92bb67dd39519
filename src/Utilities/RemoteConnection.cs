/*
 * Holds the current remote connection's state in static fields shared by the whole program. It
 * also offers checks on a server address: whether it is this machine, whether it answers a ping,
 * and whether it parses as an IP address. IsUsingCustomPort reads ServerAddress and IsLocalHost,
 * so those must be set first. It looks the server up in the DVR data once, caches the answer, and
 * may replace RemotePort with that server's custom port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;

namespace BelriMex.Utilities
{
    public static class RemoteConnection
    {
      
        public static bool GetIsLocalHost(string serverAddress)
        {
            if (serverAddress == "127.0.0.1")
                return true;

            bool isLocalHost = false;
            

            List<string> ipList = GetIPAddressList();
            if (ipList != null && ipList.Count > 0)
            {
                foreach (string ip in ipList)
                {
                    if (ip.Equals(serverAddress, StringComparison.CurrentCultureIgnoreCase))
                    {
                        isLocalHost = true;
                        break;
                    }
                }
            }

            return isLocalHost;
        }

       
        
        /// <summary>
        /// Gets all the IP addresses for the local machine
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllIPAddresses()
        {
            return GetIPAddressList();
        }

        /// <summary>
        /// Gets the IP address list for this machine
        /// </summary>
        /// <returns></returns>
        private static List<string> GetIPAddressList()
        {
            List<string> list = new List<string>();

            try
            {
                // Resolves this machine's own name. Any failure returns null rather than an empty
                // or partial list, so callers check for both.
                string name = Dns.GetHostName();
                System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostByName(name);
                System.Net.IPAddress[] addr = ipEntry.AddressList;

                for (int i = 0; i < addr.Length; i++)
                {
                    list.Add(addr[i].ToString());
                }
            }
            catch
            {
                list = null;
                return list;
            }

            return list;
        }



        /// <summary>
        /// Sends one echo with a 32-byte buffer, fragmentation disallowed and a 1000 ms timeout.
        /// Any status other than Success, or any exception such as an unresolvable name, gives
        /// false.
        /// </summary>
        public static bool StartPing(string serverAddress)
        {
            try
            {
                Ping p = new Ping();
                PingOptions options = new PingOptions();
                options.DontFragment = true;

                byte[] buffer = new byte[32];
                int timeout = 1000;

                PingReply reply = p.Send(serverAddress, timeout, buffer, options);

                bool returnVal = false;
                if (reply.Status == IPStatus.Success)
                {
                    returnVal = true;
                }

                return returnVal;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only IP literals pass, so a host name returns false even if it resolves.
        /// </summary>
        public static bool ValidRemoteServerAddress(string serverAddress)
        {
            IPAddress ipAddress;
            if (IPAddress.TryParse(serverAddress, out ipAddress))
                return true;

            return false;
        }               
        

        #region Connection info 

        /// <summary>
        /// Null until set. IsUsingCustomPort compares it with the stored DVR addresses.
        /// </summary>
        public static string ServerAddress = null;
        public static string ServerName;
        public static Int16 UserID;
        public static bool IsAdminUser;
        public static bool IsWindowsAdminUser;
        public static CultureInfo Culture { get; set; }

        public static string Username;
        public static string Password;
       
        public static bool IsLocalHost;
        
        /// <summary>
        /// used for allowing the remote video access and bypassing any check/validation
        /// </summary>
        public static bool IsSystemAccount;
        public static bool IsDemoUser;
        public static int UserTimeout;

        // used to sword user,password for webservice aceess
        public static bool NeedToSwitchUser;

        public static bool IsViewer;
    
        #endregion


        #region Remote Service Accessors

        /// <summary>
        /// Default port for the remote service. IsUsingCustomPort replaces it when the server has a
        /// custom port.
        /// </summary>
        public static int RemotePort = 6322;

        public static bool IsUsingCustomPort
        {
            // A local host answers false before the cache is read or written, so no value is ever
            // stored for that case.
            get
            {
                // by default the remoteconnectoin class and hvrremoteservice use port 6322 unless otherwise
                // specificed, which is then the CustomPortNumber of the dvrinfo table
                if (RemoteConnection.IsLocalHost == true)
                    return false;

                // After the first non-local evaluation, the cached answer is returned.
                // isUsingCustomerPort is assigned only in this getter, so a later change of
                // ServerAddress does not trigger a new lookup or port change.
                if (isUsingCustomerPort.HasValue)
                    return isUsingCustomerPort.Value;

                try
                {
                    // get custom port number from hvr dvrinfo table to see if this remote hvr has a custom port set
                    List<BelriMex.Utility.HvrMdbAccess> hvrList = BelriMex.Utility.ConnectManagerUtility.GetDVRData();
                    // The match is an exact string comparison of the stored DVR address with
                    // ServerAddress. No match, or a match without a custom port, leaves RemotePort
                    // at its current value.
                    BelriMex.Utility.HvrMdbAccess dvr = hvrList.FirstOrDefault(m => m.DVRIPAddress == RemoteConnection.ServerAddress);
                    if (dvr != null && dvr.CustomPortNumber.HasValue)
                    {
                        isUsingCustomerPort = true;
                        RemotePort = dvr.CustomPortNumber.Value;
                    }
                    else
                        isUsingCustomerPort = false;
                }
                catch (Exception err)
                {
                    // A failed lookup is cached as false, so it is not retried.
                    System.Diagnostics.Trace.WriteLine("Error getting remote service port: " + err.Message);
                    isUsingCustomerPort = false;
                }

                return isUsingCustomerPort.Value;

            }
        }

        static bool? isUsingCustomerPort = null;
        
        #endregion
       

      
    }
}
