/*
 * Holds one camera's identity, vendor and model details and its optional groups of settings as a
 * serializable data object. The constructors chain from the four-value form up to the full form,
 * each adding fields. Every settings object handed to a constructor is copied through that type's
 * own copy constructor, so the camera never shares it with the caller, while the property setters
 * store the given reference as is. Absent settings groups stay null and are reported through the
 * Has... properties, except the second stream settings, which the getter creates on first read.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class Camera
    {
        #region Internal Members
        private int m_ID;
        private string m_name;
        private short m_type;
        private int m_sequence;
        private int m_VendorID;
        private string m_VendorDesc;
        private int m_ModelID;
        private string m_ModelDesc;
        /// <summary>
        /// Starts false, and no constructor but the copy constructor sets it, so a new camera
        /// reports no dual stream support until the property is assigned.
        /// </summary>
        private bool m_DualStreamSupport = false;
        private bool m_Analog;
        private int m_StreamType;
        private bool m_IsGrandEye;
        /// <summary>
        /// The settings groups from here on stay null until supplied; the Has... properties below
        /// test for exactly that.
        /// </summary>
        private CameraSettings m_cameraSettings;
        private IPCameraSettings m_ipCameraSettings;
        private VideoSettings m_videoSettings;
        private CameraMotion m_motionSettings;
        private DefaultCameraSchedules m_defaultSchedule;
        private MotionBlockEventConfigList m_eventMotionBlocks;
        /// <summary>
        /// Only the copy constructor assigns it, so it stays 0 until set through CameraNumber.
        /// </summary>
        private int m_CameraNumber = 0;
        private CameraSecondStreamSettings m_SecondStreamSettings;

        /// <summary>
        /// These four start as empty strings rather than null, unlike m_name, m_VendorDesc and
        /// m_ModelDesc, so on a freshly built camera they can be read without a null check.
        /// </summary>
        private string m_sCameraModel = "";
        private string m_sFirmware = "";
        private string m_sMACAddress = "";
        private string m_sSerialNumber = "";

        #endregion

        #region Initialization

        /// <summary>
        /// Leaves every settings group null and every number zero; fields are filled later through
        /// the properties.
        /// </summary>
        public Camera()
        {

        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        public Camera(Camera obj)
        {
            // Expects a non-null source, since reading its members otherwise throws
            // NullReferenceException. Plain values and string references are copied directly,
            // while each settings group below gets a fresh instance from its own copy constructor.
            m_ID = obj.m_ID;
            m_name = obj.m_name;
            m_type = obj.m_type;
            m_sequence = obj.m_sequence;
            m_VendorID = obj.VendorID;
            m_VendorDesc = obj.m_VendorDesc;
            m_ModelID = obj.m_ModelID;
            m_ModelDesc = obj.m_ModelDesc;
            m_Analog = obj.m_Analog;
            m_StreamType = obj.m_StreamType;
            m_IsGrandEye = obj.m_IsGrandEye;
            m_CameraNumber = obj.m_CameraNumber;
            m_DualStreamSupport = obj.DualStreamSupport;

            if (obj.m_cameraSettings != null)
            {
                m_cameraSettings = new CameraSettings(obj.m_cameraSettings);
            }

            if (obj.m_ipCameraSettings != null)
            {
                m_ipCameraSettings = new IPCameraSettings(obj.m_ipCameraSettings);
            }

            if (obj.m_videoSettings != null)
            {
                m_videoSettings = new VideoSettings(obj.m_videoSettings);
            }

            if (obj.m_motionSettings != null)
            {
                m_motionSettings = new CameraMotion(obj.m_motionSettings);
            }

            if (obj.m_defaultSchedule != null)
            {
                m_defaultSchedule = new DefaultCameraSchedules(obj.m_defaultSchedule);
            }

            // The list is copied through its copy constructor, so the two cameras never share it.
            if (obj.EventMotionBlockConfig != null &&
                obj.EventMotionBlockConfig != null)
            {
                this.EventMotionBlockConfig = new MotionBlockEventConfigList(obj.EventMotionBlockConfig);
            }


            // Reading SecondStreamSettings through the property creates an empty instance on the
            // source when it had none, so this test always passes and the copy always ends up with
            // its own CameraSecondStreamSettings.
            if(obj.SecondStreamSettings != null)
            {
                m_SecondStreamSettings = new CameraSecondStreamSettings(obj.SecondStreamSettings);
            }


            m_sCameraModel = obj.m_sCameraModel;
            m_sFirmware = obj.m_sFirmware;
            m_sMACAddress = obj.m_sMACAddress;
            m_sSerialNumber = obj.m_sSerialNumber;

        }

        /// <summary>
        /// Base of the constructor chain: sets only ID, name, type and sequence, leaving all
        /// settings groups null.
        /// </summary>
        public Camera(int ID, string name, short type, int sequence)
        {
            m_ID = ID;
            m_name = name;
            m_type = type;
            m_sequence = sequence;
        }

        /// <summary>
        /// Chains to the four-value constructor, then copies each non-null settings group so later
        /// changes by the caller do not reach this camera; a null argument leaves that group null
        /// and its Has... property false.
        /// </summary>
        public Camera(int ID, string name, short type, int sequence, CameraSettings cameraSettings,
                        IPCameraSettings ipCameraSettings, VideoSettings videoSettings)
            : this(ID, name, type, sequence)
        {
            m_sequence = sequence;

            if (cameraSettings != null)
            {
                m_cameraSettings = new CameraSettings(cameraSettings);
            }

            if (ipCameraSettings != null)
            {
                m_ipCameraSettings = new IPCameraSettings(ipCameraSettings);
            }

            if (videoSettings != null)
            {
                m_videoSettings = new VideoSettings(videoSettings);
            }
        }

        // Constructor using db tables
        public Camera(int ID, string name, short type, int sequence, CameraSettings cameraSettings,
                        IPCameraSettings ipCameraSettings, VideoSettings videoSettings, CameraMotion motionSettings,
                        DefaultCameraSchedules defaultSchedule)
            : this(ID, name, type, sequence, cameraSettings, ipCameraSettings, videoSettings)
        {

            // Camera, IP and video settings were already copied by the chained constructor; this
            // adds motion settings and the default schedule on the same copy-if-non-null rule.
            if (motionSettings != null)
            {
                m_motionSettings = new CameraMotion(motionSettings);
            }


            if (defaultSchedule != null)
            {
                m_defaultSchedule = new DefaultCameraSchedules(defaultSchedule);
            }
        }


        //Constructor using data view.
        public Camera(int ID, string name, short type, int sequence, int vendorId, string vendorDesc, int modelId, string modelDesc, bool analog, int streamType, bool isGrandEye, CameraSettings cameraSettings,
                        IPCameraSettings ipCameraSettings, VideoSettings videoSettings, CameraMotion motionSettings,
                        DefaultCameraSchedules defaultSchedule)
            : this(ID, name, type, sequence, cameraSettings, ipCameraSettings, videoSettings, motionSettings, defaultSchedule)
        {
            // Runs after the whole chain has finished, so vendor, model, analog, stream type and
            // GrandEye values are set last, on top of the settings groups the chained constructors
            // copied.
            m_VendorID=vendorId;
            m_VendorDesc=vendorDesc;
            m_ModelID=modelId;
            m_ModelDesc=modelDesc;
            m_Analog=analog;
            m_StreamType=streamType;
            m_IsGrandEye=isGrandEye;
        }
        #endregion

        #region Properties
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public short Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public int Sequence
        {
            get { return m_sequence; }
            set { m_sequence = value; }
        }

        public int VendorID
        {
            get { return m_VendorID; }
            set { m_VendorID = value; }
        }

        public string VendorDesc
        {
            get { return m_VendorDesc; }
            set { m_VendorDesc = value; }
        }

        public int ModelID
        {
            get { return m_ModelID; }
            set { m_ModelID = value; }
        }

        public string ModelDesc
        {
            get { return m_ModelDesc; }
            set { m_ModelDesc = value; }
        }

        public bool DualStreamSupport
        {
            get { return this.m_DualStreamSupport; }
            set { this.m_DualStreamSupport = value; }
        }

        public bool Analog
        {
            get { return m_Analog; }
            set { this.m_Analog = value; }
        }

        public int StreamType
        {
            get { return this.m_StreamType; }
            set { this.m_StreamType = value; }
        }

        public bool IsGrandEye
        {
            get { return m_IsGrandEye; }
            set { m_IsGrandEye = value; }
        }

        /// <summary>
        /// Unlike the constructors, this setter stores the caller's reference, so later edits
        /// through either reference change the same object; the other settings-group setters behave
        /// the same way.
        /// </summary>
        public CameraSettings CameraSettings
        {
            get { return m_cameraSettings; }
            set { m_cameraSettings = value; }
        }

        public IPCameraSettings IPCameraSettings
        {
            get { return m_ipCameraSettings; }
            set { m_ipCameraSettings = value; }
        }

        public VideoSettings VideoSettings
        {
            get { return m_videoSettings; }
            set { m_videoSettings = value; }
        }

        public CameraMotion CameraMotion
        {
            get { return m_motionSettings; }
            set { m_motionSettings = value; }
        }

        public DefaultCameraSchedules DefaultSchedule
        {
            get { return m_defaultSchedule; }
            set { m_defaultSchedule = value; }
        }


        public MotionBlockEventConfigList EventMotionBlockConfig
        {
            get { return m_eventMotionBlocks; }
            set { m_eventMotionBlocks = value; }
        }

        /// <summary>
        /// True only when the list exists and its HasMotionBlockEventConfigurations call returns
        /// true; a list that exists but returns false there still gives false.
        /// </summary>
        public bool HasEventMotionBlockConfig
        {
            get
            {
                if ((m_eventMotionBlocks != null) &&
                    (m_eventMotionBlocks.HasMotionBlockEventConfigurations()))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// These Has... properties only test the field for null; they do not look at the contents.
        /// </summary>
        public bool HasCameraSettings
        {
            get
            {
                return (m_cameraSettings != null);
            }
        }

        public bool HasIPCameraSettings
        {
            get
            {
                return (m_ipCameraSettings != null);
            }
        }

        public bool HasVideoSettings
        {
            get
            {
                return (m_videoSettings != null);
            }
        }

        public bool HasMotionSettings
        {
            get
            {
                return (m_motionSettings != null);
            }
        }

        public bool HasDefaultSchedule
        {
            get
            {
                return (m_defaultSchedule != null);
            }
        }

        public int CameraNumber
        {
            get { return m_CameraNumber; }
            set { m_CameraNumber = value; }
        }

        /// <summary>
        /// Never returns null: a read with nothing stored creates and keeps an empty
        /// CameraSecondStreamSettings, which is why there is no Has... test for it; assigning null
        /// just makes the next read create a new one.
        /// </summary>
        public CameraSecondStreamSettings SecondStreamSettings
        {
            get
            {
                if (m_SecondStreamSettings == null)
                {
                    m_SecondStreamSettings = new CameraSecondStreamSettings();
                }
                
                return m_SecondStreamSettings;
            }
            set { m_SecondStreamSettings = value; }
        }

        public string CameraModel
        {
            get { return m_sCameraModel; }
            set { m_sCameraModel = value; }
        }

        public string Firmware
        {
            get { return m_sFirmware; }
            set { m_sFirmware = value; }
        }

        public string MACAddress
        {
            get { return m_sMACAddress; }
            set { m_sMACAddress = value; }
        }

        public string SerialNumber
        {
            get { return m_sSerialNumber; }
            set { m_sSerialNumber = value; }
        }
        
        #endregion
    }
}
