/*
 * Holds one camera's timed image-adjustment settings: a start and end time, brightness, contrast,
 * saturation, hue and sharpness values, an enabled flag and an index.
 */
using System.ServiceModel;

namespace BelriMex.Utilities
{
        public class TimeVideoSettings
        {
            public int CameraID;
            public short StartTime;
            public short EndTime;
            public short Brightness;
            public short Contrast;
            public short Saturation;
            public short Hue;
            public short Sharpness;
            public bool Enabled;
            public short SettingsIndex;

            /// <summary>
            /// Copies each argument into the public field of the same name, without checking ranges
            /// or that StartTime comes before EndTime.
            /// </summary>
            public TimeVideoSettings(int CameraID, short StartTime, short EndTime, short Brightness, short Contrast, short Saturation, short Hue, short Sharpness, bool Enabled, short SettingsIndex)
            {
                this.CameraID = CameraID;
                this.StartTime = StartTime;
                this.EndTime = EndTime;
                this.Brightness = Brightness;
                this.Contrast = Contrast;
                this.Saturation = Saturation;
                this.Hue = Hue;
                this.Sharpness = Sharpness;
                this.Enabled = Enabled;
                this.SettingsIndex = SettingsIndex;
            }
        }
}
