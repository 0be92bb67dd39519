/*
 * Event signatures for frame delivery and painting: live frames as a byte array or as a raw
 * pointer with length, size and bit depth, WCF config, frame and raw-message data, and panel
 * rendering onto a Graphics within a rectangle.
 */
using System;
using System.Drawing;

namespace BelriMex.Utility
{
    public delegate void LiveFrameChangedEventHandler(object sender, byte[] image, Int64 frameTime, byte[] motion);
    public delegate void LiveFrameChangedEventHandler2(object sender, IntPtr ptr, int bufferLength, Size size, int bitsPerPixel, Int64 frameTime, byte[] motion);
    public delegate void WcfConfigDataEventHandler(object sender, byte[] configData, int cameraStreamType);
    public delegate void WcfFrameUpdateEventHandler(object sender, byte[] image, int frameType, byte[] motion);
    public delegate void WcfRawDataEventHandler(object sender, byte[] message);
    public delegate void DPanelRendered(Graphics g, Rectangle rect);
}
