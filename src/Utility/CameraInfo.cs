/*
 * Data contract carrying a camera's name and numeric ID, both serialized as data members.
 */
using System.Runtime.Serialization;

namespace BelriMex.Utility
{
    [DataContract]
    public class CameraInfo
    {
        private string m_CameraName;
        private int m_CameraID;
        [DataMember]
        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }
        [DataMember]
        public int CameraID
        {
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }
    }

}
