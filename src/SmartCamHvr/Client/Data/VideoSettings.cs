/*
 * Stores picture adjustments as five Int16 values: brightness, contrast, saturation, hue and
 * sharpness. Every shorter constructor chains to the five-argument one, passing zero for the
 * values left out. The copy constructor copies all five. CameraVideoSettings adds a camera ID and
 * hands the picture values to the same base constructors.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data {
    [Serializable]
    public class VideoSettings {
        private Int16 m_brightness;
        private Int16 m_contrast;
        private Int16 m_saturation;
        private Int16 m_hue;
        private Int16 m_sharpness;

        public VideoSettings() { }

        /// <summary>
        /// A null obj throws NullReferenceException.
        /// </summary>
        public VideoSettings(VideoSettings obj) {
            this.m_brightness = obj.m_brightness;
            this.m_contrast = obj.m_contrast;
            this.m_saturation = obj.m_saturation;
            this.m_hue = obj.m_hue;
            this.m_sharpness = obj.m_sharpness;
        }

        /// <summary>
        /// Saturation, hue and sharpness become 0.
        /// </summary>
        public VideoSettings(Int16 brightness, Int16 contrast)
            : this(brightness, contrast, 0, 0, 0) {
        }

        /// <summary>
        /// Hue and sharpness become 0.
        /// </summary>
        public VideoSettings(Int16 brightness, Int16 contrast, Int16 saturation)
            : this(brightness, contrast, saturation, 0, 0) {
        }

        public VideoSettings(Int16 brightness, Int16 contrast, Int16 saturation, Int16 hue, Int16 sharpness) {
            this.m_brightness = brightness;
            this.m_contrast = contrast;
            this.m_saturation = saturation;
            this.m_hue = hue;
            this.m_sharpness = sharpness;
        }

        public Int16 Brightness {
            get { return this.m_brightness; }
            set { this.m_brightness = value; }
        }

        public Int16 Contrast {
            get { return this.m_contrast; }
            set { this.m_contrast = value; }
        }

        public Int16 Saturation {
            get { return this.m_saturation; }
            set { this.m_saturation = value; }
        }

        public Int16 Hue {
            get { return this.m_hue; }
            set { this.m_hue = value; }
        }

        public Int16 Sharpness {
            get { return this.m_sharpness; }
            set { this.m_sharpness = value; }
        }
    }

    public class CameraVideoSettings : VideoSettings {
        private Int32 m_cameraID;

        public CameraVideoSettings() { }
        /// <summary>
        /// The cast selects the base copy constructor, which copies the five picture values; only
        /// the camera ID is copied here.
        /// </summary>
        public CameraVideoSettings(CameraVideoSettings obj)
            : base((VideoSettings)obj) {
            this.m_cameraID = obj.m_cameraID;
        }

        /// <summary>
        /// Uses the same zero defaults as VideoSettings for saturation, hue and sharpness.
        /// </summary>
        public CameraVideoSettings(Int32 cameraID, Int16 brightness, Int16 contrast)
            : base(brightness, contrast, 0, 0, 0) {
            this.m_cameraID = cameraID;
        }

        public CameraVideoSettings(Int32 cameraID, Int16 brightness, Int16 contrast, Int16 saturation)
            : base(brightness, contrast, saturation, 0, 0) {
            this.m_cameraID = cameraID;
        }

        public CameraVideoSettings(Int32 cameraID, Int16 brightness, Int16 contrast, Int16 saturation, Int16 hue, Int16 sharpness)
            : base(brightness, contrast, saturation, hue, sharpness) {
            this.m_cameraID = cameraID;
        }

        public Int32 CameraID {
            get { return this.m_cameraID; }
            set { this.m_cameraID = value; }
        }
    }
}
