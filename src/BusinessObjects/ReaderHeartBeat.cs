/*
 * Marks a heartbeat as coming from a reader: both constructors set HeartBeatType to Reader, the
 * second after passing the message to the base constructor.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HEARTBEAT")]
    [DataContract]
    public class ReaderHeartBeat : HeartbeatBase
    {
        public ReaderHeartBeat()
        {
            this.HeartBeatType = HeartBeatTypeEnum.Reader;
        }

        public ReaderHeartBeat(HeartBeatMessage msg)
            : base(msg)
        {
            this.HeartBeatType = HeartBeatTypeEnum.Reader;
        }
    }
}
