/*
 * Data contract holding a site's logo bytes and its text identity fields, with an Error property
 * that lets a failure be returned in the same object as the site fields.
 */
using System;
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    [DataContract]
    public class SiteInfoWcf
    {
        [DataMember]
        public Byte[] Logo { get; set; }

        [DataMember]
        public String SerialNumber { get; set; }

        [DataMember]
        public String SiteName { get; set; }

        [DataMember]
        public String SiteAddress { get; set; }

        [DataMember]
        public String StoreNumber { get; set; }

        [DataMember]
        public Exception Error { get; set; }
    }
}
