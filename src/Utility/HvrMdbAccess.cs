using System;
using System.Data.OleDb;
using System.Security.Cryptography;

namespace BelriMex.Utility
{
    public class HvrMdbAccess
    {
        public string DVRName = "";
        public string DVRIPAddress = "";
        public string UserName = "";
        public string Password = "";
        public int DVRNumber;
        public bool AutoConnectMultiSite;
        public int ConnectionID;
        public int? CustomPortNumber = null;

        public HvrMdbAccess()
        {
        }

        public HvrMdbAccess(string name, string ip, int dvrnumber, bool autoconnect, string username, string password, int connectionid, bool useCustomPort, int customPortNumber)
        {
            DVRName = name.Trim();
            DVRIPAddress = ip.Trim();
            DVRNumber = dvrnumber;
            AutoConnectMultiSite = autoconnect;
            UserName = username.Trim();
            Password = password; //Do not trim password.  Some HVRs can have a space at the end.
            ConnectionID = connectionid;
            if (useCustomPort)
                CustomPortNumber = customPortNumber;
        }

        public HvrMdbAccess(HvrMdbAccess CopyFrom)
        {
            DVRName = CopyFrom.DVRName;
            DVRIPAddress = CopyFrom.DVRIPAddress;
            DVRNumber = CopyFrom.DVRNumber;
            AutoConnectMultiSite = CopyFrom.AutoConnectMultiSite;
            UserName = CopyFrom.UserName;
            Password = CopyFrom.Password;
            ConnectionID = CopyFrom.ConnectionID;
            CustomPortNumber = CopyFrom.CustomPortNumber;
        }
    }
}
