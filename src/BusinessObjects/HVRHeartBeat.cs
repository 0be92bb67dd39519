/*
 * Heartbeat for the DVR recorder: each constructor runs the heartbeat base first, then sets the
 * type to BelriMexDVR, so that assignment wins.
 */
using System.Xml.Serialization;

using BelriMex.Utility;

using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HEARTBEAT")]
    [DataContract]
    public class HVRHeartBeat : HeartbeatBase 
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public HVRHeartBeat() : base()
        {
            HeartBeatType = HeartBeatTypeEnum.BelriMexDVR;
        }

        public HVRHeartBeat(HeartBeatMessage msg) : base(msg)
        {
            HeartBeatType = HeartBeatTypeEnum.BelriMexDVR;
        }
    }
}
