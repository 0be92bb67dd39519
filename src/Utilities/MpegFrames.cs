/*
 * Per-frame record of window, frame type, timestamp, sensor and motion data, frame size and
 * offset, and next and last I-frame, smart-search and sensor-frame positions.
 */
using System;

namespace BelriMex.Utilities
{
    public struct MpegFrames
    {		
    	public UInt32 nWindow;
    	public UInt32 nFrameType;
    	public DateTime dtFrame;
    	public byte nSensorData;
    	public byte nMotionDataWidth;
    	public byte nMotionDataHeight;
    	/// <summary>
    	/// A reference field, so copies of the struct share one array.
    	/// </summary>
    	public byte[] anMotionData;
    	public UInt32 nVideoFrameSize;
    	public UInt32 nVideoFrameOffset;
    	public UInt32 nlastIFrame;
    	public UInt32 nNextIFrame;
    	public bool bSmartSearch;
    	public UInt32 nNextSmartFrame;
    	public UInt32 nLastSmartFrame;
    	public bool bSensor;
    	public UInt32 nNextSensorFrame;
    	public UInt32 nLastSensorFrame;
    };
}
