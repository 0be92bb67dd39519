using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BelriMex.Utilities;

namespace DaldeLix.Tests
{
    /// <summary>
    /// Writes MJPEG recordings as a recorder does: a .m4v of JPEG frames, its .ctf index written
    /// with the project's TriggerFileWriter, and .mm documents that list them.
    /// </summary>
    static class Recordings
    {
        public const int FramesPerSecond = 10;

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "daldelix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The colour of frame n: red counts the frame, green and blue tell the camera.
        /// </summary>
        public static Color FrameColor(int camera, int frame)
        {
            return Color.FromArgb((frame * 12) % 256, (camera * 80) % 256, 200);
        }

        /// <summary>
        /// Writes path (.m4v) and its .ctf with frames JPEG frames, 1/FramesPerSecond apart;
        /// noisy frames are 160x120 and larger than two 4 KB pages.
        /// </summary>
        public static void Write(string path, int camera, DateTime startUtc, int frames, bool noisy = false)
        {
            using (FileStream video = File.Create(path))
            using (TriggerFileWriter index = new TriggerFileWriter(Path.ChangeExtension(path, ".ctf"), 10, 10))
            {
                for (int frame = 0; frame < frames; frame++)
                {
                    byte[] jpeg = Jpeg(FrameColor(camera, frame), noisy);
                    index.WriteEmptyTriggerData((uint)eSampleType.CC_SAMPLETYPE_MJPEG,
                        startUtc.AddMilliseconds(frame * 1000 / FramesPerSecond), (uint)jpeg.Length, (uint)video.Position, (uint)frame);
                    video.Write(jpeg, 0, jpeg.Length);
                }
            }
        }

        public static byte[] Jpeg(Color color, bool noisy = false)
        {
            using (Bitmap bitmap = noisy ? new Bitmap(160, 120, PixelFormat.Format24bppRgb) : new Bitmap(64, 48))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(color);
                }
                if (noisy)
                {
                    BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                    byte[] noise = new byte[data.Stride * data.Height];
                    new Random(color.ToArgb()).NextBytes(noise);
                    Marshal.Copy(noise, 0, data.Scan0, noise.Length);
                    bitmap.UnlockBits(data);
                }
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes one recording for each camera and minute under folder/name and the document
        /// folder/name.mm that lists them, as recorders write one file per camera per minute.
        /// </summary>
        public static string Document(string folder, string name, string notes, int[] cameras, int minutes, int frames)
        {
            DateTime start = new DateTime(2026, 3, 15, 13, 45, 0, DateTimeKind.Utc);
            Directory.CreateDirectory(Path.Combine(folder, name));
            List<VideoFile> list = new List<VideoFile>();
            foreach (int camera in cameras)
            {
                for (int minute = 0; minute < minutes; minute++)
                {
                    string file = string.Format("cam{0}_{1}.m4v", camera, minute);
                    Write(Path.Combine(folder, name, file), camera, start.AddMinutes(minute), frames);
                    VideoFile entry = new VideoFile();
                    entry.CameraID = camera;
                    entry.CameraName = "Camera " + camera;
                    entry.CameraSampleType = eSampleType.CC_SAMPLETYPE_MJPEG;
                    entry.CameraResolution = new Size(64, 48);
                    entry.FileName = file;
                    entry.Frames = frames;
                    entry.StartAt = start.AddMinutes(minute);
                    list.Add(entry);
                }
            }
            MovieMakerFile document = new MovieMakerFile();
            document.Name = name;
            document.Time = start;
            document.Notes = notes;
            document.VideoList = list;
            string path = Path.Combine(folder, name + ".mm");
            document.Serialize(path);
            return path;
        }
    }
}
