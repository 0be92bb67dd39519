/*
 * Data contract describing one DVR file: its name, first frame number and frame count, start and
 * end dates, a per-frame downloaded flag array, and a list pairing long time values with frame
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    [DataContract]
    public class DvrFileInfo
    {
        [DataMember]
        public String Filename { get; set; }

        [DataMember]
        public int FirstFrame { get; set; }

        [DataMember]
        public int TotalFrames { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        [DataMember]
        public Boolean[] DownloadedFrames { get; set; }

        [DataMember]
        public List<KeyValuePair<long,int>> FileTimesToFrameNumbers { get; set; }
    }
}
