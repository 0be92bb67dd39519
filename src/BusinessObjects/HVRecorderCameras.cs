/*
 * Bundles one HVR's recorder data with the state of its cameras, held in an untyped ArrayList, for
 * XML exchange and change logging. The HVR property and the constructors build a new HVRecorder
 * from whatever is passed or stored, rather than handing over the held reference. Cameras exposes
 * the list as a fresh array. GetLogEntriesForChangedData compares this instance with another by
 * recorder equality and by CameraIDOnHVR, collecting CentralLog rows into an EventInfo.
 * XMLStringInternal writes the Update flag, the recorder data and one HVRCamera element per
 * camera.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot(ElementName = "HVRECORDERCAMERAS")]
    public class HVRecorderCameras : BelriMexXMLBase
    {
        /// <summary>
        /// Must hold only HVRCameraState items, because the Cameras getter copies it into a typed
        /// array.
        /// </summary>
        private ArrayList listCameras;
        private bool _isUpdate = false;

        [XmlElement("UPDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int UpdateOnlyINT
        {
            get { if (_isUpdate) return 1; return 0; }
            set { if (value == 0) _isUpdate = false; else _isUpdate = true; }
        }

        [XmlElement("DVRDATA")]
        public HVRecorder HVR
        {
            get { return new HVRecorder(_hvr); }
            set { HVRecorder hv = value; _hvr = new HVRecorder(hv); }
        }
        [XmlElement("HVRCAMERA")]
        public HVRCameraState[] Cameras
        {
            get
            {
                // Each read builds a new array, so writing into the returned array does not change
                // the list.
                HVRCameraState[] hvr = new HVRCameraState[listCameras.Count];
                listCameras.CopyTo(hvr);
                return hvr;
            }
            set
            {
                // A null array is ignored and the current cameras stay; an empty array clears
                // them.
                if (value == null)
                    return;
                listCameras.Clear();
                HVRCameraState[] listCam = value;
                foreach (HVRCameraState c in listCam)
                {
                    listCameras.Add(c);
                }
            }
        }

        [XmlIgnore]
        public bool UpdateOnly
        {
            get { return _isUpdate; }
            set { _isUpdate = value; }
        }
        /// <summary>
        /// Initialized at declaration so that the parameterless constructor, which XmlSerializer
        /// needs, also has a recorder.
        /// </summary>
        private HVRecorder _hvr = new HVRecorder();

        public HVRecorderCameras()
        {
            listCameras = new ArrayList();
        }
        public HVRecorderCameras(HVRecorder hv)
        {
            listCameras = new ArrayList();
            _hvr = new HVRecorder(hv);
        }
        public HVRecorderCameras(HVRecorder hv, int heartbeatsec)
        {
            listCameras = new ArrayList();
            _hvr = new HVRecorder(hv);
            // The heartbeat is set on the newly built recorder, not on hv.
            _hvr.HeartbeatSeconds = heartbeatsec;
        }
        public int AddCamera(HVRCameraState c)
        {
            // Returns the index at which the camera was added, as ArrayList.Add does.
            return listCameras.Add(c);
        }
        public int AddCamera(
            string camName,
            int camIdOnHVR,
            bool hasLiveVideo, // event has_livevideo="true"
            bool cameraDeleted,
            int cameraNumber
            )
        {
            return AddCamera(
                new HVRCameraState(
                    camName,
                    camIdOnHVR,
                    hasLiveVideo,
                    cameraDeleted,
                    cameraNumber
                    )
                );
        }
        /// <summary>
        /// This function will compare this class data to the data passed in as compareMe, creating eventlog information based on the differences, and return eventinfo.
        /// </summary>
        public EventInfo GetLogEntriesForChangedData(HVRecorderCameras compareMe)
        {
            EventInfo ei = new EventInfo();

            // Recorder rows are added only when IsEqual reports a difference. Each read of HVR
            // builds a new recorder from the stored one.
            if (!(this.HVR.IsEqual(compareMe.HVR)))
                ei.AddEventInfoRowsFromEventInfo(this.HVR.GetLogEntriesForChangedData(compareMe.HVR));

            HVRCameraState[] compareCameras = compareMe.Cameras;

            // Cameras are matched by CameraIDOnHVR alone. One here whose ID is missing from
            // compareMe is logged as deleted, and a matched but unequal one adds its own change
            // rows. For example, IDs 1 and 2 here against 2 and 3 in compareMe log 1 as deleted
            // and 3 as added, and camera 2 is compared field by field.
            foreach (HVRCameraState myCamState in this.listCameras)
            {
                bool bFoundCamera = false;
                foreach (HVRCameraState oCamState in compareCameras)
                {
                    if (myCamState.CameraIDOnHVR == oCamState.CameraIDOnHVR)
                    {
                        bFoundCamera = true;
                        if (myCamState.IsEqual(oCamState))
                            break;
                        ei.AddEventInfoRowsFromEventInfo(myCamState.GetLogEntriesForChangedData(oCamState));
                        break;
                    }
                }

                if (!bFoundCamera)
                {
                    ei.AddEventInfoRow(getCentralLogInstance("Camera " + myCamState.CameraName + " has been deleted"));
                }
            }

            // This second pass only looks for IDs present in compareMe but not here and logs them
            // as added; matched cameras were already compared above.
            foreach (HVRCameraState oCamState in compareCameras)
            {
                bool bFoundCamera = false;
                foreach (HVRCameraState myCamState in this.listCameras)
                {
                    if (oCamState.CameraIDOnHVR == myCamState.CameraIDOnHVR)
                    {
                        bFoundCamera = true;
                        break;
                    }
                }

                if (!bFoundCamera)
                {
                    ei.AddEventInfoRow(getCentralLogInstance("Camera " + oCamState.CameraName + " has been added"));
                }
            }

            return ei;
        }


        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRecorderCameras"; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string x = "<DVRData>" + _hvr.XMLStringInternal + "</DVRData>";
                // An empty list still emits one self-closing HVRCamera element.
                if (listCameras.Count == 0)
                    x += "<HVRCamera />";
                else
                    foreach (HVRCameraState c in listCameras)
                        x = x + "<HVRCamera>" + c.XMLStringInternal + "</HVRCamera>";

                // Update is built last but prepended, so the output order is Update, DVRData, then
                // the cameras.
                x = UpdateOnlyINTXML + x;
                return x;
            }
        }
        private CentralLog getCentralLogInstance(string changeDesc)
        {
            // Every generated entry is an informational Systeminfo row attributed to SYSTEM and
            // stamped with the UTC time of the call.
            CentralLog cl = new CentralLog(
                API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.Systeminfo,
                API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Informational,
                changeDesc,
                "SYSTEM",
                System.DateTime.UtcNow, API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog
                );

            return cl;
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRecorderCameras; }
        }
        private string UpdateOnlyINTXML
        {
            get { return "<Update>" + UpdateOnlyINT.ToString() + "</Update>"; }
        }
    }
}
