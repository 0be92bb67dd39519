/*
 * Data contract for one entry in VcaWcf.Objects: its ID, an X/Y position with width and height,
 * and a trail kept as an XML string.
 */
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    [DataContract]
    public class VcaWcfObject
    {
        [DataMember]
        public long ObjectId { get; set; }
        [DataMember]
        public int XCoord { get; set; }
        [DataMember]
        public int YCoord { get; set; }
        [DataMember]
        public int Height { get; set; }
        [DataMember]
        public int Width { get; set; }
        [DataMember]
        public string TrailXml { get; set; }
    }
}
