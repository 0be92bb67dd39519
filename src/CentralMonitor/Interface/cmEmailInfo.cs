/*
 * Holds the mail server, sender and recipient settings for an outgoing email, together with
 * optional site details that are turned into an HTML fragment for the message body. The default
 * constructor sets blank sender and server fields, no SSL and port 25. The second constructor
 * takes the server, sender and recipient values directly. IsValid checks only that the fields
 * needed to address and route a message are non-blank.
 */
using System;

namespace BelriMex.CentralMonitor.Interface
{
    internal class cmEmailInfo
    {
        public cmEmailInfo()
        {
            FromAddress = "";
            FromAddressPassword = "";
            UseSSL = false;
            EmailServer = "";
            PortNumber = 25;
            UseCustomPort = false;
            FromAddressDisplayname = "";
        }
        public cmEmailInfo(string fromAddr, string fromPassword, bool usessl, string emailserver, int portnum, string toAddr, bool usecustomport)
        {
            FromAddress = fromAddr;
            FromAddressPassword = fromPassword;
            UseSSL = usessl;
            EmailServer = emailserver;
            PortNumber = portnum;
            ToAddress = toAddr;
            UseCustomPort = usecustomport;
        }

        public int SiteID
        {
            get { return _siteID; }
            set { _siteID = value; }
        }
        public string SiteName
        {
            get { return _siteName; }
            // Trimming here means that a name made only of spaces is stored as "" and is then left
            // out of SiteInformationForEmail.
            set { _siteName = value.Trim(); }
        }

        public string SiteAddress
        {
            get { return _siteAddress; }
            set { _siteAddress = value.Trim(); }
        }

        /// <summary>
        /// Adds up to three labelled lines, skipping an ID of 0 and an empty name or address, and
        /// puts "&lt;br/&gt;" only between lines that are present. Example: ID 0, name "North",
        /// address "1 Main" gives "Site Name: North&lt;br/&gt;Site Address: 1 Main".
        /// </summary>
        public string SiteInformationForEmail
        {
            get
            {
                string strInfo = "";
                if (SiteID != 0)
                {
                    strInfo = "Site ID: " + SiteID.ToString();
                }
                if (SiteName != "")
                {
                    if (strInfo != "")
                    {
                        strInfo += "<br/>";
                    }
                    strInfo += "Site Name: " + SiteName;
                }
                if (SiteAddress != "")
                {
                    if (strInfo != "")
                    {
                        strInfo += "<br/>";
                    }
                    strInfo += "Site Address: " + SiteAddress;
                }
                return strInfo;
            }
        }

        /// <summary>
        /// Only the server, recipient and sender addresses are checked. Password, SSL and port
        /// values never make a settings object invalid.
        /// </summary>
        public bool IsValid()
        {
            if (EmailServer.Trim() == "")
            {
                return false;
            }
            if (ToAddress.Trim() == "")
            {
                return false;
            }
            if (FromAddress.Trim() == "")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// These defaults let the getters return 0 and "" before any setter runs, which is what
        /// SiteInformationForEmail tests against.
        /// </summary>
        private int _siteID = 0;
        private string _siteName = "";
        private string _siteAddress = "";

        public string FromAddress;
        public string FromAddressDisplayname;
        public string FromAddressPassword;
        public bool UseSSL;
        public string EmailServer;
        public int PortNumber;
        public string ToAddress;
        public bool UseCustomPort;
    }
}
