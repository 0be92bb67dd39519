/*
 * Carries one frame over a data contract: video bytes with a separate FrameSize, a long FileTime
 * value, configuration and motion byte arrays, an integer format type and the ID of the camera it
 * came from.
 */
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    [DataContract]
    public class RawFrame
    {
        [DataMember]
        public byte[] VideoData { get; set; }

        [DataMember]
        public int FrameSize { get; set; }

        [DataMember]
        public long FileTime { get; set; }

        [DataMember]
        public byte[] ConfigData { get; set; }

        [DataMember]
        public int VideoFormatType { get; set; }

        [DataMember]
        public int CameraID { get; set; }

        [DataMember]
        public byte[] MotionData { get; set; }
    }
}
