using System;
using System.Collections.Generic;

using System.Collections;
using BelriMex.API.Interfaces.BusinessObjects;
using System.Xml.Serialization;
using System.Xml;

using BelriMex.Utility;

using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// This is an object that sits in a DVR event info and can store 0 or more cameras inside.
    /// </summary>
    [XmlRoot("DVREVENTINFOCAMERABASE")]
    public class DVREventInfoCameraBase : DVREventInfoBase
    {
        #region Private Data

        /// <summary>
        /// The list holds HVRCameraBase items only. EventCameras and the XML writer cast each
        /// element to that type.
        /// </summary>
        System.Collections.ArrayList _cameras = new System.Collections.ArrayList();

        #endregion

        #region DVREventInfoBase overrides
        [XmlElement("EVENTCAMERA")]
        public HVRCameraBase[] EventCameras
        {
            // A new array is returned on every read. Changing the array does not change the stored
            // list, but the camera objects inside are shared.
            get { HVRCameraBase[] retMe = new HVRCameraBase[_cameras.Count]; _cameras.CopyTo(retMe); return retMe; }
            set
            {
                // A null value leaves the current cameras unchanged instead of clearing them, so a
                // serializer passing null does not wipe the data.
                if (value == null) return;
                _cameras.Clear();
                foreach (HVRCameraBase s in value) _cameras.Add(s);
            }
        }

        [XmlIgnore]
        public override bool HasCameras
        {
            get { if (_cameras != null && _cameras.Count > 0) return true; return false; }
        }
        #endregion

        #region Public methods (Add, Clear, etc)

        /// <summary>
        /// Clear the list of cameras I have
        /// </summary>
        public void EventCamerasClear()
        {
            _cameras.Clear();
        }

        /// <summary>
        /// Add a CameraBase object to me.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public int AddCamera(HVRCameraBase c)
        {
            // Returns the index where the camera was placed in the list.
            return _cameras.Add(c);
        }

        /// <summary>
        /// Add a CameraBase object to me.
        /// </summary>
        public int AddCamera(string camName, int camIdOnHVR, int CameraNumber)
        {
            HVRCameraBase c = new HVRCameraBase(camName, camIdOnHVR, CameraNumber);
            // CameraNumber is assigned again after construction so this property always holds the
            // number passed in here.
            c.CameraNumber = CameraNumber;
            return AddCamera(c);
        }

        #endregion

        #region BelriMexXMLBase overrides
        /// <summary>
        /// The idItem tag for processing
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "DVREventInfoCameraBase"; }
        }

        /// <summary>
        /// String of all my data elements
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string retMe = base.XMLStringInternal;
                // With no cameras, an empty element is written so that readers still find the tag.
                if (_cameras.Count > 0)
                    foreach (HVRCameraBase s in EventCameras)
                        retMe += "<EventCamera>" + s.XMLStringInternal + "</EventCamera>";
                else retMe += "<EventCamera />";

                return retMe;
            }
        }
        #endregion
        
        #region Constructors

        /// <summary>
        /// The type tag is set after the base constructor runs, so it overrides anything the base
        /// assigned.
        /// </summary>
        public DVREventInfoCameraBase() : base()
        {
            EventInfoType = EventInfoTypeEnum.DVREventInfoCameraBase;
        }

        public DVREventInfoCameraBase(string dvrname, System.Collections.Generic.List<string> dvrIP, string username, string password)
            : base(dvrname, dvrIP, username, password)
        {
            EventInfoType = EventInfoTypeEnum.DVREventInfoCameraBase;
        }

        #endregion
    }
}
