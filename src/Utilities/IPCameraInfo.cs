using System;

namespace BelriMex.Utilities
{
    /// <summary>
    /// One IP camera's settings as the recorder's database holds them (Preferences.GetCameraList).
    /// </summary>
    public class IPCameraInfo
    {
        /// <summary>
        /// A picture or quality setting: its range, its default and its current value.
        /// </summary>
        public class ParamInfo
        {
            public ParamInfo(int nMin, int nMax, int nDefault, int nValue)
            {
                Min = nMin;
                Max = nMax;
                Default = nDefault;
                Value = nValue;
            }

            public int Min { get; set; }
            public int Max { get; set; }
            public int Default { get; set; }
            public int Value { get; set; }
        }

        public IPCameraInfo(string sIPAddress, ushort nPort, int nCameraID, int nModelID)
        {
            IPAddress = sIPAddress;
            Port = nPort;
            CameraID = nCameraID;
            ModelID = nModelID;
        }

        public string IPAddress { get; private set; }
        public ushort Port { get; private set; }
        public int CameraID { get; private set; }
        public int ModelID { get; private set; }

        public string Name { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string FrameSize { get; set; }
        public ParamInfo Brightness { get; set; }
        public ParamInfo Contrast { get; set; }
        public ParamInfo ColorLevel { get; set; }
        public ParamInfo Hue { get; set; }
        public ParamInfo Sharpness { get; set; }
        public short PTZ { get; set; }
        public short PTZID { get; set; }
        public bool Enabled { get; set; }
        public ushort PreSensorFrames { get; set; }
        public ushort PostSensorFrames { get; set; }
        public ushort PreMotionFrames { get; set; }
        public ushort PostMotionFrames { get; set; }
        public ushort BoardNumber { get; set; }
        public ushort BoardChannel { get; set; }
        public string FrameRate { get; set; }
        public ParamInfo Quality { get; set; }
        public ushort MotionRectX { get; set; }
        public ushort MotionRectY { get; set; }
        public ushort Sensitivity { get; set; }
        public ushort Threshold { get; set; }
        public int StreamType { get; set; }
        public byte[] MotionMask { get; set; }
        public short KeyFrameFrequency { get; set; }
        public bool Analog { get; set; }
        public short Audio { get; set; }
        public bool Analytics { get; set; }
        public bool DualEnabled { get; set; }
        public string DualFrameRate { get; set; }
        public ParamInfo DualQuality { get; set; }
        public string DualFrameSize { get; set; }
        public short DualKeyFrameFrequency { get; set; }
        public int DualStreamType { get; set; }
        public int DualCameraID { get; set; }
        public string CameraModel { get; set; }
        public string Firmware { get; set; }
        public string MACAddress { get; set; }
        public string SerialNumber { get; set; }
    }
}
