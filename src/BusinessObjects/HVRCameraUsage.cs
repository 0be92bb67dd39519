using System;
using System.Collections;

using System.Xml;
using System.Xml.Serialization;

using BelriMex.Utility;

using BelriMex.API.Interfaces.BusinessObjects;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// A version 1 or 2 camera usage report.
    /// </summary>
    [XmlRoot("HVRCAMERAUSAGE")]
    [KnownType(typeof(HVRCameraUsage2))]
    public class HVRCameraUsage : HVRBase
    {
        #region Private Data

        /// <summary>
        /// Every constructor creates this list, and the Cameras members expect it to be non-null.
        /// </summary>
        private ArrayList _listCameras;

        #endregion

        #region Private Data XML Properties

        /// <summary>
        ///  <CAMERA>CameraUsageDetails.XMLString</CAMERA> (for 0 or more instances)
        /// </summary>
        [XmlElement("CAMERA")]
        public CameraUsageDetails[] Cameras
        {
            get{CameraUsageDetails[] retMe = new CameraUsageDetails[_listCameras.Count]; _listCameras.CopyTo(retMe); return retMe;}
            // A null value keeps the current cameras. Otherwise the list is replaced with the
            // given items, which are not copied.
            set{if(value==null)return;_listCameras.Clear();foreach(CameraUsageDetails s in value)_listCameras.Add(s);}
        } 
        #endregion

        #region Public Properties 

        /// <summary>
        /// Add a new camera to the list
        /// </summary>
        /// <param name="cam"></param>
        public int AddCamera(CameraUsageDetails cam)
        {
            // The camera is copied on add, so later changes by the caller do not affect this
            // report. Returns the index of the new entry.
            return _listCameras.Add(new CameraUsageDetails(cam));
        }

        /// <summary>
        /// Returns the camerausagedetails for that camera Id and that start of hour
        /// </summary>
        /// <returns></returns>
        public CameraUsageDetails GetCameraHour(int CameraIdOnHVR, DateTime StartOfHour)
        {
            // Matching needs an exact DateTime equality. StartOfHour must equal the stored hour
            // start exactly, or the search returns null.
            foreach (CameraUsageDetails C in _listCameras)
                if (C.CameraIDOnHVR == CameraIdOnHVR && C.HourStartUTC == StartOfHour)
                    return C;
            return null;
        }
        #endregion

        #region BelriMexXMLBase overrides properties

        /// <summary>
        /// The HVRCameraUsageNode class item TAG for our stream. This
        /// is really NOT the class name (for getting .Net), but the definition
        /// of the class item for XML.
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRCameraUsage"; }
        }

        /// <summary>
        /// String for all data elements
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string retMe = base.XMLStringInternal;
                // With no cameras, a self-closing Camera element is written so readers still find
                // the tag.
                if (_listCameras.Count > 0)
                    foreach (CameraUsageDetails u in _listCameras)
                        retMe += "<Camera>" + u.XMLStringInternal + "</Camera>";
                else retMe += "<Camera />";
                return retMe;
            }
        }
        #endregion

        #region BelriMexXMLBase Overrides

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRCameraUsage; }
        } 

        #endregion

        #region Constructors

        /// <summary>
        /// Default ctor. Must use these methods to set HVRGUID and SerialNumber.
        /// </summary>
        public HVRCameraUsage()
            : base()
        {
            _listCameras = new ArrayList();
        }

        /// <summary>
        /// Create an object by specifying HVRGuid and Serial number.
        /// </summary>
        public HVRCameraUsage(string hvrguid, string serialnum)
            : base(hvrguid, serialnum)
        {
            _listCameras = new ArrayList();
        }

        /// <summary>
        /// Copying ctor.
        /// </summary>
        /// <param name="hvr"></param>
        public HVRCameraUsage(HVRCameraUsage hvr) : base(hvr.HVRGuid, hvr.SerialNumber)
        {
            // The camera entries are deep-copied. Only the GUID and serial number come from the
            // source's base data.
            _listCameras = new ArrayList();
            foreach (CameraUsageDetails c in hvr.Cameras)
                _listCameras.Add(new CameraUsageDetails(c));
        }
        #endregion
    }
}
