/*
 * Builds AVI files from a sequence of bitmaps and optional raw audio. MakeBasicOptions supplies a
 * fixed compression setup. AviWrapper takes those options and a frame rate, creates its AviManager
 * lazily on the first AddFrame or AddAudio call, and creates the video stream from the first frame
 * it gets. Dispose closes the manager only if one was created.
 */
using System;
using System.Drawing;
using System.IO;
using BelriMex.Utility;

namespace AviFile
{
    public class CIAvi
    {
        /// <summary>
        /// Fills every field explicitly; the zero lengths and null pointers mean no codec-specific
        /// format or parameter block is passed.
        /// </summary>
        public static Avi.AVICOMPRESSOPTIONS MakeBasicOptions()
        {
            var optionsInUse = new Avi.AVICOMPRESSOPTIONS();
            optionsInUse.fccType = (uint)Avi.mmioStringToFOURCC("vids", 0);
            optionsInUse.fccHandler = (uint)Avi.mmioStringToFOURCC("ffds", 0);
            optionsInUse.dwQuality = 3000;
            optionsInUse.dwKeyFrameEvery = 10;
            optionsInUse.dwFlags = 4;
            optionsInUse.dwBytesPerSecond = 0;
            optionsInUse.dwInterleaveEvery = 0;
            optionsInUse.cbFormat = 0;
            optionsInUse.lpFormat = IntPtr.Zero;
            optionsInUse.cbParms = 0;
            optionsInUse.lpParms = IntPtr.Zero;
            return optionsInUse;
        }
    }

    public class AviWrapper : IDisposable
    {
        private readonly string outputFile;
        private readonly Avi.AVICOMPRESSOPTIONS options;
        private readonly int fps;
        private AviManager avi;
        private VideoStream aviStream;

        public AviWrapper(string outputFile, Avi.AVICOMPRESSOPTIONS options, int fps)
        {
            this.outputFile = outputFile;
            this.options = options;
            this.fps = fps;
        }

        public void Dispose()
        {
            if (avi != null)
            {
                avi.Close();
            }
        }

        /// <summary>
        /// Creates the manager once, then a video stream only when given a bitmap, which sets the
        /// stream's format; called with null it only opens the file.
        /// </summary>
        private void Init(Bitmap prototype)
        {
            if (avi == null)
            {
                avi = new AviManager(outputFile, false);
            }

            if (prototype != null)
            {
                aviStream = avi.AddVideoStream(options, fps, prototype);
            }
        }

        public bool IsSeeded
        {
            get
            {
                return avi != null;
            }
        }

        public bool StreamIsReady
        {
            get
            {
                return aviStream != null;
            }
        }

        public void AddFrame(Bitmap image)
        {
            // The frame that triggers stream creation goes to AddVideoStream as the prototype, and
            // this call returns without calling aviStream.AddFrame. After AddAudio has seeded the
            // file, the next frame still lands here because no stream exists yet.
            if (!IsSeeded || !StreamIsReady)
            {
                Init(image);
                return;
            }

            aviStream.AddFrame(image);
        }

        public void AddAudio(byte[] rawAudio)
        {
            if (!IsSeeded)
            {
                Init(null);
            }

            var audio = AudioHelper.AttachWavHeader(rawAudio);
            var tempAudio = Path.GetTempFileName();
            // Renames the empty temp file so its path ends in .wav, then fills it with the
            // headered audio.
            File.Move(tempAudio, tempAudio.Replace(".tmp", ".wav"));
            tempAudio = tempAudio.Replace(".tmp", ".wav");
            File.WriteAllBytes(tempAudio, audio);
            avi.AddAudioStream(tempAudio, 0);
        }
    }
}
