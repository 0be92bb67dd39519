using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BelriMex.UI;
using BelriMex.Utilities;
using Xunit;

namespace DaldeLix.Tests
{
    /// <summary>
    /// The stand-in recorder server (stubs/HvrServer) as a mono child process, serving a temp
    /// folder with three one-minute recordings of cameras 0x0A and 0x0B (camera numbers 1 and 2)
    /// and a users file.
    /// </summary>
    public sealed class HvrServerFixture : IDisposable
    {
        public static readonly DateTime Start = new DateTime(2026, 3, 15, 13, 45, 58, DateTimeKind.Utc);
        public const int Frames = 20;
        public readonly string Folder = Recordings.NewFolder();
        readonly Process server;

        public HvrServerFixture()
        {
            string recordings = Path.Combine(Folder, "recordings");
            Directory.CreateDirectory(recordings);
            foreach (int camera in new[] { 0x0A, 0x0B })
            {
                // 13:45:58 to 13:45:59.9, 13:46:00 to 13:46:01.9 and 13:47:00 to 13:47:01.9
                Recordings.Write(Recording(camera, 1), camera, Start, Frames, true);
                Recordings.Write(Recording(camera, 2), camera, Start.AddSeconds(2), Frames, true);
                Recordings.Write(Recording(camera, 3), camera, Start.AddSeconds(62), Frames, true);
            }
            string users = Path.Combine(Folder, "users.txt");
            File.WriteAllText(users, "viewer:secret\nadmin:adminpw:admin\n");

            string exe = Path.Combine(Path.GetDirectoryName(typeof(HvrServerFixture).Assembly.Location), "HvrServer.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" \"{2}\"", exe, recordings, users));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            server = Process.Start(start);
            string line;
            while ((line = server.StandardOutput.ReadLine()) != "Ready")
            {
                if (line == null)
                {
                    Directory.Delete(Folder, true);
                    throw new InvalidOperationException("The stand-in server did not start (ports 6330/6323 in use?)");
                }
            }
        }

        public string Recording(int camera, int number)
        {
            return Path.Combine(Folder, "recordings", string.Format("rec_{0:X2}_{1:D4}.m4v", camera, number));
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            server.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    public class ServerTests : IClassFixture<HvrServerFixture>
    {
        readonly HvrServerFixture server;

        public ServerTests(HvrServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// The server-mode arguments for camera 2 from 13:45:59 to 13:46 (local time, as typed).
        /// </summary>
        static string[] Args(string address, string password)
        {
            DateTime start = HvrServerFixture.Start.ToLocalTime();
            return new[] { "-s", address, "-c", "2", "-d", start.ToString("MMddyyyy"), "-b", start.AddSeconds(1).ToString("H:m:s"),
                "-e", start.AddMinutes(1).ToString("H:m"), "-u", "admin", "-p", password };
        }

        /// <summary>
        /// Runs the program's Main. Every 100 ms the texts of its message boxes are collected and
        /// the boxes closed, and its player window is handed to onPlayer until that returns true,
        /// when the window is closed and Main returns. Gives the message box texts.
        /// </summary>
        static List<string> RunMain(string[] args, Func<frmPlayer, bool> onPlayer)
        {
            List<string> boxes = new List<string>();
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(60);
            // Two timers, as a timer does not tick again while its Tick runs, and onPlayer may run
            // a modal dialog that ends in a message box.
            using (Timer boxTimer = new Timer())
            using (Timer playerTimer = new Timer())
            {
                boxTimer.Interval = playerTimer.Interval = 100;
                boxTimer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToList())
                    {
                        boxes.Add(Ui.Field<string>(box, "msgbox_text"));
                        box.Close();
                    }
                };
                playerTimer.Tick += delegate
                {
                    foreach (frmPlayer player in Application.OpenForms.OfType<frmPlayer>().ToList())
                    {
                        try
                        {
                            if (onPlayer(player) || DateTime.Now > deadline)
                            {
                                player.Close();
                            }
                        }
                        catch (Exception e)
                        {
                            failure = e;
                            player.Close();
                        }
                    }
                };
                boxTimer.Start();
                playerTimer.Start();
                typeof(frmPlayer).Assembly.GetType("DaldeLix.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
            }
            if (failure != null)
            {
                throw new Exception("Failed in the player window", failure);
            }
            return boxes;
        }

        [Fact]
        public void MissingFlagsAreListedInOneBox()
        {
            bool opened = false;
            List<string> boxes = RunMain(new[] { "-s", "127.0.0.1", "-u", "admin" }, player => opened = true);
            Assert.False(opened);
            string box = Assert.Single(boxes);
            foreach (string flag in new[] { "Camera Number", "Date", "Video Start Time", "Video End Time" })
            {
                Assert.Contains(flag + " not found in command line parameters.\r\n", box);
            }
            Assert.DoesNotContain("Server Address", box);
        }

        [Fact]
        public void LoginIsRefusedForAWrongPasswordAndAcceptedForTheRightOne()
        {
            bool opened = false;
            Assert.Equal(new[] { "Invalid user name or password, please try again." }, RunMain(Args("127.0.0.1", "wrong"), player => opened = true));
            Assert.False(opened);

            Assert.Empty(RunMain(Args("127.0.0.1", "adminpw"), player => opened = true));
            Assert.True(opened);
            Assert.Equal(2, RemoteConnection.UserID);
            Assert.True(RemoteConnection.IsAdminUser);
        }

        /// <summary>
        /// 127.0.0.1 reads the recordings directly, another loopback address through port 6323;
        /// either plays camera 2 from 13:45:59 into the next minute's file.
        /// </summary>
        [Fact]
        public void ServerModePlaysTheCameraFromTheStartTime()
        {
            List<byte[]> cameraFrames = Enumerable.Range(0, HvrServerFixture.Frames).Select(n => Recordings.Jpeg(Recordings.FrameColor(0x0B, n), true)).ToList();
            foreach (string address in new[] { "127.0.0.1", "127.0.0.2" })
            {
                List<string> files = null;
                DateTime first = DateTime.MinValue;
                DateTime now = DateTime.MinValue;
                IFileReaderInterface reader = null;
                byte[] painted = null;
                List<string> boxes = RunMain(Args(address, "adminpw"), player =>
                {
                    PlaybackWrapper wrapper = Ui.Field<PlaybackWrapper>(player, "m_player");
                    if (files == null)
                    {
                        files = Ui.Field<List<VideoFile>>(player, "m_listFiles").Select(file => file.FileName).ToList();
                        first = wrapper.GetCurrentTime();
                        wrapper.OnVideoFilePainted += (frame, file) => painted = frame;
                    }
                    reader = wrapper.GetCurrentVideoFile().reader;
                    now = wrapper.GetCurrentTime();
                    return now >= HvrServerFixture.Start.AddSeconds(2.5) && painted != null;
                });

                Assert.Empty(boxes);
                Assert.Equal(new[] { server.Recording(0x0B, 1), server.Recording(0x0B, 2) }, files);
                Assert.InRange(first, HvrServerFixture.Start.AddSeconds(1), HvrServerFixture.Start.AddSeconds(1.9));
                Assert.True(now >= HvrServerFixture.Start.AddSeconds(2.5), "still at " + now.ToString("HH:mm:ss.f"));
                Assert.IsType(address == "127.0.0.1" ? typeof(FileReader) : typeof(FileReaderRemoting), reader);
                Assert.Contains(cameraFrames, frame => frame.SequenceEqual(painted));
            }
        }

        /// <summary>
        /// Save Video through port 6323 writes both files whole into the package, which then plays,
        /// and the player goes on playing after the export. An export whose folder cannot be made,
        /// as a file has its name, ends when Cancel is pressed.
        /// </summary>
        [Fact]
        public void SaveVideoExportsAPackageThatPlays()
        {
            string export = Path.Combine(server.Folder, "export", "clip.mm");
            string taken = Path.Combine(server.Folder, "export", "taken.mm");
            Directory.CreateDirectory(Path.GetDirectoryName(export));
            File.WriteAllText(Path.ChangeExtension(taken, null), "");
            bool saved = false;
            int paintedAfter = -1;
            List<string> boxes = RunMain(Args("127.0.0.2", "adminpw"), player =>
            {
                PlaybackWrapper wrapper = Ui.Field<PlaybackWrapper>(player, "m_player");
                if (paintedAfter >= 0 || wrapper.GetMediaStatus() != PlayerControl.MediaStatus.Running)
                {
                    return paintedAfter > 3;
                }
                // File > Save Video without its file dialog: pause, save, play on
                wrapper.Pause();
                saved = (bool)Ui.Call(player, "SaveVideo", export);
                Ui.Answer("Cancel");
                Ui.Call(player, "SaveVideo", taken);
                paintedAfter = 0;
                wrapper.OnVideoFilePainted += (frame, file) => paintedAfter++;
                wrapper.Play();
                return false;
            });

            Assert.True(saved);
            Assert.True(paintedAfter > 3, "the player goes on playing after the export");
            Assert.Equal(new[] { "The video has been exported successfully", "Would you like to save the video that has been exported so far?" }, boxes);
            string[] exported = Directory.GetFiles(Path.Combine(server.Folder, "export", "clip"), "*.m4v").OrderBy(name => name).ToArray();
            Assert.Equal(2, exported.Length);
            Assert.Equal(File.ReadAllBytes(server.Recording(0x0B, 1)), File.ReadAllBytes(exported[0]));
            Assert.Equal(File.ReadAllBytes(server.Recording(0x0B, 2)), File.ReadAllBytes(exported[1]));

            using (frmPlayer player = new frmPlayer(export))
            {
                Application.DoEvents();
                PlaybackWrapper wrapper = Ui.Field<PlaybackWrapper>(player, "m_player");
                Assert.Equal(2 * HvrServerFixture.Frames - 1, wrapper.m_controls.m_sbVideo.Maximum);
                Assert.Equal(PlayerControl.MediaStatus.Running, wrapper.GetMediaStatus());
                Assert.InRange(wrapper.GetCurrentTime(), HvrServerFixture.Start, HvrServerFixture.Start.AddSeconds(1));
            }
        }
    }
}
