/*
 * Data contract grouping the objects reported at one Filetime value into a single list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    [DataContract]
    public class VcaWcf
    {
        [DataMember]
        public long Filetime { get; set; }
        [DataMember]
        public List<VcaWcfObject> Objects { get; set; }
    }
}
