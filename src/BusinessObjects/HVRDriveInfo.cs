/*
 * Keeps the list of drive records reported for one recorder, on top of the data held by HVRBase.
 * Drives live in an ArrayList: the Drives array property copies them out for XmlSerializer and
 * replaces the list when set, while AddDrive and the copy constructor store fresh HVRDriveData
 * copies. XMLStringInternal wraps each drive's own fragment in a Drive element after the base
 * fragment.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRDRIVEINFO")]
    public class HVRDriveInfo : HVRBase
    {
        ArrayList _listDrives;
        public HVRDriveInfo()
        {
            _listDrives = new ArrayList();
        }

        /// <summary>
        /// Passes the GUID first and the serial number second to the base constructor.
        /// </summary>
        public HVRDriveInfo(string serialNumber, string hvrGuid)
            : base(hvrGuid, serialNumber) 
        {
            _listDrives = new ArrayList();
        }

        /// <summary>
        /// Each drive is rebuilt through its copy constructor, so the two lists share no drive
        /// objects.
        /// </summary>
        public HVRDriveInfo(HVRDriveInfo h)
            : base(h)
        {
            _listDrives = new ArrayList();

            foreach (HVRDriveData drive in h.Drives)
            {
                _listDrives.Add(new HVRDriveData(drive));
            }
        }

        [XmlElement("DRIVE")]
        public HVRDriveData[] Drives
        {
            // Returns a new array on each call; changing its slots leaves the stored list as it
            // is.
            get 
            {
                HVRDriveData[] arDrives = new HVRDriveData[_listDrives.Count];
                _listDrives.CopyTo(arDrives);

                return arDrives;            
            }
            set
            {
                // A null array leaves the current drives untouched, while an empty array clears
                // them. The given instances are stored as they are, not copied.
                if (value == null) return;

                _listDrives.Clear();

                HVRDriveData[] drives = (HVRDriveData[])value;

                foreach (HVRDriveData hvrdata in drives)
                {
                    _listDrives.Add(hvrdata);
                }
            }
        }

        /// <summary>
        /// Stores a copy of c and returns the index ArrayList.Add gave it, e.g. 0 for the first
        /// drive.
        /// </summary>
        public int AddDrive(HVRDriveData c)
        {
            return _listDrives.Add(new HVRDriveData(c));
        }

        public int AddDrive(string driveLetter, decimal archiveFrameDb, decimal archiveKDb, decimal totalcapacity, decimal totalFramesDb, decimal usedKDb, decimal usedKreal)
        {
            return _listDrives.Add(new HVRDriveData(driveLetter, 
                archiveFrameDb, archiveKDb, totalcapacity, totalFramesDb, usedKDb, usedKreal));
        }


        #region Implement XMLStringbase interface

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string xmlOut = base.XMLStringInternal;

                if (_listDrives.Count > 0)
                {
                    foreach (HVRDriveData drive in _listDrives)
                    {
                        xmlOut += "<Drive>" + drive.XMLStringInternal + "</Drive>";
                    }
                }
                else
                {
                    // An empty list still writes a self-closing Drive element rather than nothing.
                    xmlOut += "<Drive />";
                }

                return xmlOut;
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "HVRDriveInfo"; }
        }

        [XmlIgnore()]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRDriveInfo; }
        }

        #endregion
    }
}
