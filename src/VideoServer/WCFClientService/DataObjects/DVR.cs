/*
 * Describes one video server for the client: its ID, name, address, cameras, camera groups, time
 * zone and data-mining report templates. The default constructor starts CameraGroups empty and
 * TimeZoneId at the local machine's zone. The four-argument constructor chains to it, so those
 * defaults hold before its own values are set. CameraList and DataMiningTemplates stay null until
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    public class DVR
    {
        public DVR()
        {
            CameraGroups = new List<CameraGroup>();
            TimeZoneId = TimeZoneInfo.Local.Id;
        }

        public DVR(int id, string name, string address, List<Camera> cameraList) :this()
        {
            ServerID = id;
            Name = name;
            Address = address;
            CameraList = cameraList;
        }

        
        public List<Camera> CameraList { get; set; }

        public List<CameraGroup> CameraGroups { get; set; }
        public string Name { get; set; }

        public string Address { get; set; }

        public int ServerID { get; set; }

        public bool Delete { get; set; }

        public bool CredentialsFailed { get; set; }

        public bool IncludeInTree { get; set; }

        public int MdbConnectID { get; set; }

        public string TimeZoneId { get; set; }

        public int? CustomPortNumber { get; set; }

        public List<BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport> DataMiningTemplates { get; set; }

        /// <summary>
        /// Shows the server as its Name followed by its Address in parentheses.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Address);
        }
    }

    public class CameraGroup
    {
        public string Name { get; set; }

        public List<Camera> CameraList { get; set; }
    }

}
