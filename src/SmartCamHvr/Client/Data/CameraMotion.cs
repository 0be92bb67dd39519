/*
 * Holds one camera's motion-detection settings as a serializable value object: frame size, a
 * motion bitmask, optional per-cell settings, and a global sensitivity and threshold. The copy
 * constructor clones both arrays. The full constructor clones the motion array but keeps the
 * caller's cell-settings array, so later writes to that array show up in this object.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data {
    [Serializable]
    public class CameraMotion {
        private Int32 m_cameraID;
        private Int16 m_width;
        private Int16 m_height;
        /// <summary>
        /// 16 bytes give 16 × 8 = 128 one-bit flags.
        /// </summary>
        private byte[] m_motion = new Byte[16]; // 16 bytes of motion (each bit represents motion or no motion)
        private bool m_useCellSettings;
        /// <summary>
        /// At 2 bits per cell, 128 bytes hold 128 × 4 = 512 cells.
        /// </summary>
        private byte[] m_cellSettings = new byte[128]; // Cell settings must be 128 bytes long (2 bits per cell (4 cells per byte))
        private Int16 m_globalSensitivity;
        private Int16 m_globalThreshold;

        public CameraMotion() {
        }

        /// <summary>
        /// Cloning both arrays keeps the copy independent of the source. A null obj throws
        /// NullReferenceException.
        /// </summary>
        public CameraMotion(CameraMotion obj) {
            this.m_cameraID = obj.m_cameraID;
            this.m_width = obj.m_width;
            this.m_height = obj.m_height;
            this.m_motion = (byte[])obj.m_motion.Clone();
            this.m_useCellSettings = obj.m_useCellSettings;
            this.m_cellSettings = (byte[])(obj.m_cellSettings.Clone());
            this.m_globalSensitivity = obj.m_globalSensitivity;
            this.m_globalThreshold = obj.m_globalThreshold;
        }

        /// <summary>
        /// A null motion array throws on Clone. cellSettings is stored by reference, not copied.
        /// </summary>
        public CameraMotion(Int32 cameraID, Int16 width, Int16 height, byte[] motion, bool useCellSettings, byte[] cellSettings, Int16 globalSensitivity, Int16 globalThreshold) {
            this.m_cameraID = cameraID;
            this.m_height = height;
            this.m_width = width;
            this.m_motion = (byte[])motion.Clone();
            this.m_useCellSettings = useCellSettings;
            this.m_cellSettings = cellSettings;
            this.m_globalSensitivity = globalSensitivity;
            this.m_globalThreshold = globalThreshold;
        }

        public Int32 CameraID {
            get { return this.m_cameraID; }
            set { this.m_cameraID = value; }
        }

        public Int16 Width {
            get { return this.m_width; }
            set { this.m_width = value; }
        }

        public Int16 Height {
            get { return this.m_height; }
            set { this.m_height = value; }
        }

        public byte[] Motion {
            get { return this.m_motion; }
            set { this.m_motion = value; }
        }

        public bool UseCellSettings {
            get { return this.m_useCellSettings; }
            set { this.m_useCellSettings = value; }
        }

        /// <summary>
        /// There is no setter, but the getter returns the stored array, so writing its elements
        /// changes this object.
        /// </summary>
        public byte[] CellSettings {
            get { return (this.m_cellSettings); }
        }

        public Int16 GlobalSensitivity {
            get { return this.m_globalSensitivity; }
            set { this.m_globalSensitivity = value; }
        }

        public Int16 GlobalThreshold {
            get { return this.m_globalThreshold; }
            set { this.m_globalThreshold = value; }
        }
    }
}
