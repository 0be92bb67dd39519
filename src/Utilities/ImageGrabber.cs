/*
 * Declares interop types for video samples and Windows bitmaps: an enum that builds sample types
 * from bit fields, a packed bitmap info header, a palette entry, and a DIB struct that combines a
 * file header, an info header, one palette entry and a pointer to pixel data.
 */
using System;
using System.Drawing.Imaging;
using BITMAPFILEHEADER = DaldeLix.frmPlayer.BITMAPFILEHEADER;

namespace BelriMex.Utilities
{
    /// <summary>
    /// Values combine bit fields: 0x1000 marks video and 0x2000 alone marks audio, a codec bit of
    /// 0x0100, 0x0200, 0x0400 or 0x2000 is added to video, and for MPEG4 and MPEG4AVC the low digit
    /// runs from 1 for config through 5 for fragment.
    /// </summary>
    [System.Serializable]
    public enum eSampleType
    {
        CC_SAMPLETYPE_UNKNOWN = 0x0000,
        CC_SAMPLETYPE_VIDEO = 0x1000,
        CC_SAMPLETYPE_MPEG4 = (CC_SAMPLETYPE_VIDEO | 0x0100),
        CC_SAMPLETYPE_MPEG4_CONFIG = (CC_SAMPLETYPE_MPEG4 | 0x0001),
        CC_SAMPLETYPE_MPEG4_IFRAME = (CC_SAMPLETYPE_MPEG4 | 0x0002),
        CC_SAMPLETYPE_MPEG4_PFRAME = (CC_SAMPLETYPE_MPEG4 | 0x0003),
        CC_SAMPLETYPE_MPEG4_BFRAME = (CC_SAMPLETYPE_MPEG4 | 0x0004),
        CC_SAMPLETYPE_MPEG4_FRAGMENT = (CC_SAMPLETYPE_MPEG4 | 0x0005),
        CC_SAMPLETYPE_MJPEG = (CC_SAMPLETYPE_VIDEO | 0x0200),
        CC_SAMPLETYPE_UNCOMPRESSEDVIDEO = (CC_SAMPLETYPE_VIDEO | 0x0400),
        CC_SAMPLETYPE_UNCOMPRESSEDVIDEO_YUY2 = (CC_SAMPLETYPE_UNCOMPRESSEDVIDEO | 0x0001),
        CC_SAMPLETYPE_AUDIO = 0x2000,
        /// <summary>
        /// 0x1000 | 0x2000 gives 0x3000, so AVC values share the 0x2000 bit with
        /// CC_SAMPLETYPE_AUDIO; the AVC I-frame below is 0x3002.
        /// </summary>
        CC_SAMPLETYPE_MPEG4AVC = (CC_SAMPLETYPE_VIDEO | 0x2000),
        CC_SAMPLETYPE_MPEG4AVC_CONFIG = (CC_SAMPLETYPE_MPEG4AVC | 0x0001),
        CC_SAMPLETYPE_MPEG4AVC_IFRAME = (CC_SAMPLETYPE_MPEG4AVC | 0x0002),
        CC_SAMPLETYPE_MPEG4AVC_PFRAME = (CC_SAMPLETYPE_MPEG4AVC | 0x0003),
        CC_SAMPLETYPE_MPEG4AVC_BFRAME = (CC_SAMPLETYPE_MPEG4AVC | 0x0004),
        CC_SAMPLETYPE_MPEG4AVC_FRAGMENT = (CC_SAMPLETYPE_MPEG4AVC | 0x0005)
    };

    // Align items on 1 byte boundaries
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct BITMAPINFOHEADER
    {
        /// <summary>
        /// Nine 4-byte and two 2-byte fields with no padding give 40 bytes, the size of the Windows
        /// BITMAPINFOHEADER.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biSize;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biWidth;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biHeight;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
        public short biPlanes;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I2)]
        public short biBitCount;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biCompression;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biSizeImage;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biXPelsPerMeter;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biYPelsPerMeter;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biClrUsed;
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int biClrImportant;
    };

    /// <summary>
    /// Four bytes in blue, green, red, reserved order, the byte order of a Windows palette entry.
    /// </summary>
    public struct RGBQUAD
    {
        public byte rgbBlue;
        public byte rgbGreen;
        public byte rgbRed;
        public byte rgbReserved;
    };

    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct DIB
    {
        public BITMAPFILEHEADER bfh;
        public BITMAPINFOHEADER bih;
        public RGBQUAD rgbquad;
        /// <summary>
        /// Pixel data is held by pointer, not inline, so the struct's size follows process bitness
        /// and the pixel memory lives outside the struct.
        /// </summary>
        public IntPtr bytes;
    };
}
