/*
 * Treats a raw UInt32 sample type as an eSampleType and reports whether it is a key frame: MPEG-4
 * or AVC I-frames, or MJPEG.
 */
using System;
using System.Windows.Forms;

namespace BelriMex.UI
{
    public static class ExtensionMethods
    {
        public static bool IsIFrame(this UInt32 frameType)
        {
            switch ((BelriMex.Utilities.eSampleType)frameType)
            {
                case BelriMex.Utilities.eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME:
                case BelriMex.Utilities.eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME:
                // MJPEG counts as a key frame because each MJPEG frame is a standalone JPEG image.
                case BelriMex.Utilities.eSampleType.CC_SAMPLETYPE_MJPEG:
                    return true;
                // The enum cast does no range check, so undefined numeric values land here and
                // return false.
                default:
                    return false;
            }
        }
    }
}
