/*
 * Carries the MpegFrames fields from frame type through video frame offset, without window or
 * neighbouring-frame positions.
 */
using System;

namespace BelriMex.Utilities
{
    public struct TriggerInfo
    {
        public UInt32 nFrameType;
        public DateTime dtFrame;
        public byte nSensorData;
        public byte nMotionDataWidth;
        public byte nMotionDataHeight;
        public byte[] anMotionData;
        public UInt32 nVideoFrameSize;
        public UInt32 nVideoFrameOffset;
    }
}
