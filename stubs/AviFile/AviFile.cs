// Stand-in for the AviFile library used by src/AviFile/CIAvi.cs. That library wraps Windows' AVI
// library (avifil32.dll), which does not exist here, and no package registry serves it. The
// FOURCC packing is computed for real; anything that would write an AVI file throws
// NotSupportedException, so AviManager cannot be created. Only what CIAvi.cs uses is declared.
using System;
using System.Drawing;

namespace AviFile
{
    public static class Avi
    {
        private const int MMIO_TOUPPER = 0x0010;

        public struct AVICOMPRESSOPTIONS
        {
            public uint fccType;
            public uint fccHandler;
            public uint dwKeyFrameEvery;
            public uint dwQuality;
            public uint dwBytesPerSecond;
            public uint dwFlags;
            public IntPtr lpFormat;
            public uint cbFormat;
            public IntPtr lpParms;
            public uint cbParms;
            public uint dwInterleaveEvery;
        }

        /// <summary>
        /// Packs the first four characters of code into a FOURCC, first character in the low
        /// byte. A shorter code is padded with blanks. MMIO_TOUPPER upper-cases it first.
        /// </summary>
        public static int mmioStringToFOURCC(string code, int flags)
        {
            if (code == null)
            {
                throw new ArgumentNullException("code");
            }

            if ((flags & MMIO_TOUPPER) != 0)
            {
                code = code.ToUpperInvariant();
            }

            code = code.PadRight(4);
            int fourcc = 0;
            for (int i = 0; i < 4; i++)
            {
                fourcc |= (byte)code[i] << (8 * i);
            }

            return fourcc;
        }
    }

    public class AviManager
    {
        public AviManager(string fileName, bool open)
        {
            throw NotAvailable();
        }

        public VideoStream AddVideoStream(Avi.AVICOMPRESSOPTIONS options, int frameRate, Bitmap firstFrame)
        {
            throw NotAvailable();
        }

        public void AddAudioStream(string waveFileName, int startAtFrameIndex)
        {
            throw NotAvailable();
        }

        public void Close()
        {
            throw NotAvailable();
        }

        internal static NotSupportedException NotAvailable()
        {
            return new NotSupportedException("Windows AVI library (avifil32) not available");
        }
    }

    /// <summary>
    /// Only AviManager.AddVideoStream would hand one out, and it cannot here.
    /// </summary>
    public class VideoStream
    {
        private VideoStream()
        {
        }

        public void AddFrame(Bitmap frame)
        {
            throw AviManager.NotAvailable();
        }
    }
}
