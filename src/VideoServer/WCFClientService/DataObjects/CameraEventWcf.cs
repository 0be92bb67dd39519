/*
 * Data contract for one camera event: the camera ID, the StartRecord and EndRecord times, when the
 * event happened, and free-text type and description strings.
 */
using System;
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    [DataContract]
    public class CameraEventWcf
    {
        [DataMember]
        public int CameraID { get; set; }
        
        [DataMember]
        public DateTime StartRecord { get; set; }
        
        [DataMember]
        public DateTime EndRecord { get; set; }
        
        [DataMember]
        public DateTime EventTime { get; set; }
        
        [DataMember]
        public String EventType { get; set; }

        [DataMember]
        public String EventDescription { get; set; }
    }
}
