/*
 * Defines the camera data contracts. Camera holds identity, vendor and model, network, PTZ and
 * audio settings, its PTZ presets and follow cameras, a default preset given both as an ID and as
 * fisheye coordinates, and an optional static image. FollowCamera links another camera by ID with
 * its own default preset ID and coordinates, reusing Camera's nested FisheyeCoords. PtzPreset is
 * an ID and name pair held in Camera's preset list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BelriMex.VideoServer.WCFClientService.DataObjects
{
    #region Cameras

    [DataContract]
    public class Camera
    {
        #region Constructors
        public Camera()
        {
            
        }

        /// <summary>
        /// This constructor sets DefaultPresetID to -1, while the parameterless one leaves it at 0.
        /// Under both constructors the lists stay null, so callers must create PtzPresets and
        /// SecondaryCameras before adding to them.
        /// </summary>
        public Camera(int id, string name )
        {
            ID = id;
            Name = name;
            DefaultPresetID = -1;
        }

        #endregion

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public int VendorID { get; set; }

        [DataMember]
        public int ModelID { get; set; }

        [DataMember]
        public String IPAddress { get; set; }

        [DataMember]
        public int UserDefinedNumber { get; set; }

        [DataMember]
        public int PtzID { get; set; }

        [DataMember]
        public int PtzModel { get; set; }

        [DataMember]
        public bool IsAnalytics { get; set; }

        [DataMember]
        public int Audio { get; set; }

        [DataMember]
        public List<PtzPreset> PtzPresets { get; set; }

        [DataMember]
        public List<FollowCamera> SecondaryCameras { get; set; }

        [DataMember]
        public int DefaultPresetID { get; set; }

        [DataMember]
        public FisheyeCoords DefaultPresetCoords { get; set; }

        [DataMember]
        public Byte[] StaticImage { get; set; }

        [DataMember]
        public Boolean IsGrandEye { get; set; }


        /// <summary>
        /// Carries three integer fields, x, y and z, used by both Camera and FollowCamera for a
        /// default preset position.
        /// </summary>
        public struct FisheyeCoords
        {
            public int x;
            public int y;
            public int z;
        }
    }

    [DataContract]
    public class FollowCamera
    {
        #region Constructors
        public FollowCamera()
        { }

        public FollowCamera(int cameraId, int defaultPresetId, Camera.FisheyeCoords defaultPresetCoords)
        {
            CameraID = cameraId;
            DefaultPresetID = defaultPresetId;
            DefaultPresetCoords = defaultPresetCoords;
        }
        #endregion

        [DataMember]
        public int CameraID { get; set; }

        [DataMember]
        public int DefaultPresetID { get; set; }

        [DataMember]
        public Camera.FisheyeCoords DefaultPresetCoords { get; set; }
    }

    [DataContract]
    public class PtzPreset
    {
        [DataMember]
        public int ID { get; set; }
        [DataMember]
        public String Name { get; set; }
    }

    #endregion
}
