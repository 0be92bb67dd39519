/*
 * Data contract describing one logical drive: name, drive type, available free space, ready flag
 * and root directory, each serialized through a property backed by a private field.
 */
using System.Runtime.Serialization;

namespace BelriMex.Utility
{
    [DataContract]
    public class LogicalDriveInfo
    {
        #region Data numbers

        private string m_Name;
        /// <summary>
        /// The drive type is held as text, so any value passes through serialization unchanged.
        /// </summary>
        private string m_DriveType;
        private long m_AvailableFreeSpace;
        private bool m_IsReady;
        private string m_RootDirectory;
        #endregion

        [DataMember]
        public string Name 
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        [DataMember]
        public string DriveType 
        {
            get { return m_DriveType; }
            set { m_DriveType = value; }
        }

        [DataMember]
        public long AvailableFreeSpace
        {
            get { return m_AvailableFreeSpace; }
            set { m_AvailableFreeSpace = value; }
        }

        [DataMember]
        public bool IsReady
        {
            get { return m_IsReady; }
            set { m_IsReady = value; }
        }

        [DataMember]
        public string RootDirectory
        {
            get { return m_RootDirectory; }
            set { m_RootDirectory = value; }
        }
    }
}
