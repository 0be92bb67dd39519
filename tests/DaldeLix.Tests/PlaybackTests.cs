using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelriMex.UI;
using BelriMex.Utilities;
using Xunit;

namespace DaldeLix.Tests
{
    /// <summary>
    /// Local playback of MJPEG recordings through frmPlayer, as a user drives it.
    /// </summary>
    public class PlaybackTests : IDisposable
    {
        readonly string m_folder = Recordings.NewFolder();
        readonly List<byte[]> m_painted = new List<byte[]>();
        frmPlayer m_form;
        PlaybackWrapper m_player;
        PlaybackControls m_controls;

        public void Dispose()
        {
            if (m_form != null)
            {
                m_player.Shutdown();
                m_form.Dispose();
            }
            Directory.Delete(m_folder, true);
        }

        void Watch(frmPlayer form)
        {
            m_form = form;
            m_player = Ui.Field<PlaybackWrapper>(form, "m_player");
            m_controls = m_player.m_controls;
            m_player.OnVideoFilePainted += (frame, file) => { lock (m_painted) m_painted.Add(frame); };
        }

        int Painted
        {
            get { lock (m_painted) return m_painted.Count; }
        }

        byte[] LastPainted
        {
            get { lock (m_painted) return m_painted[m_painted.Count - 1]; }
        }

        /// <summary>
        /// The frame of the single recording that was painted last.
        /// </summary>
        int Shown()
        {
            byte[] painted = LastPainted;
            return Enumerable.Range(0, 40).First(n => Recordings.Jpeg(Recordings.FrameColor(1, n)).SequenceEqual(painted));
        }

        /// <summary>
        /// File > Open on a single recording: what the menu handler runs once the dialog answers.
        /// </summary>
        void OpenSingleRecording()
        {
            string file = Path.Combine(m_folder, "rec_01_0001.m4v");
            Recordings.Write(file, 1, new DateTime(2026, 3, 15, 13, 45, 0, DateTimeKind.Utc), 40);
            Watch(new frmPlayer(null));
            Ui.SetField(m_form, "strDestFileName", file);
            Ui.Call(m_form, "enableMenuItems", true);
            Ui.Call(m_form, "StartVideoPlayback", (int)eSampleType.CC_SAMPLETYPE_MPEG4);
        }

        void Press(string field)
        {
            Ui.Click(Ui.Field<ToolStripItem>(m_controls, field));
        }

        [Fact]
        public void DocumentGivenOnTheCommandLinePlaysAtOnce()
        {
            string document = Recordings.Document(m_folder, "doc", null, new[] { 1 }, 2, 20);
            Watch(new frmPlayer(document));

            Assert.True(Ui.WaitFor(() => m_controls.m_sbVideo.Value >= 25, 10000), "the scrub bar follows the frames into the second file");
            Assert.True(m_controls._transportBar.Enabled);
            string expected = new DateTime(2026, 3, 15, 13, 46, 0, DateTimeKind.Utc).ToLocalTime().ToShortDateString();
            Assert.StartsWith(expected, m_controls.m_labelVideoDateTime.Text);
        }

        [Fact]
        public void FileOpenPlaysASingleRecording()
        {
            OpenSingleRecording();

            Assert.True(Ui.WaitFor(() => Painted > 5));
            Assert.Equal(39, m_controls.m_sbVideo.Maximum);
            Assert.True(Ui.Field<ToolStripMenuItem>(m_form, "saveToolStripMenuItem").Enabled);

            ToolStripMenuItem enable360 = Ui.Field<ToolStripMenuItem>(m_form, "enable360ToolStripMenuItem");
            Assert.False(enable360.Enabled, "360 needs a .mm document");
            Ui.Click(enable360);
            int before = Painted;
            Assert.True(Ui.WaitFor(() => Painted > before + 3), "the recording goes on playing");
        }

        [Fact]
        public void PlaybackBarButtonsMoveThroughTheRecording()
        {
            OpenSingleRecording();
            Assert.True(Ui.WaitFor(() => Painted > 2));

            Press("_btnPause");
            Assert.Equal(PlayerControl.MediaStatus.Paused, m_player.GetMediaStatus());
            Ui.WaitFor(() => false, 300);
            int shown = Shown();
            Press("_btnForwardFrame");
            Ui.WaitFor(() => false, 200);
            Assert.Equal(shown + 1, Shown());
            Press("_btnPause");
            Assert.Equal(PlayerControl.MediaStatus.Running, m_player.GetMediaStatus());
            int playing = Painted;
            Assert.True(Ui.WaitFor(() => Painted > playing + 2));
            Press("_btnPause");
            Ui.WaitFor(() => false, 300);
            shown = Shown();
            Press("_btnReverseFrame");
            Ui.WaitFor(() => false, 200);
            Assert.Equal(shown - 1, Shown());

            Press("_btnStop");
            Assert.Equal(PlayerControl.MediaStatus.Stopped, m_player.GetMediaStatus());

            Press("_btnReverseFile");
            Ui.WaitFor(() => false, 200);
            Assert.Equal(0, m_controls.m_sbVideo.Value);
            Press("_btnForwardFrame");
            Press("_btnForwardFrame");
            Ui.WaitFor(() => false, 200);
            Assert.Equal(2, m_controls.m_sbVideo.Value);
            Press("_btnReverseFrame");
            Ui.WaitFor(() => false, 200);
            Assert.Equal(1, m_controls.m_sbVideo.Value);

            Press("_btnFowardFile");
            Ui.WaitFor(() => false, 200);
            Assert.Equal(39, m_controls.m_sbVideo.Value);

            int before = Painted;
            Press("_btnReversePlay");
            Assert.True(Ui.WaitFor(() => m_controls.m_sbVideo.Value < 35), "reverse play runs back");
            Assert.True(Painted > before);
        }

        [Fact]
        public void SpeedScrubBarAndFullScreen()
        {
            OpenSingleRecording();
            Assert.True(Ui.WaitFor(() => Painted > 2));

            Ui.Field<ToolStripComboBox>(m_controls, "m_ComboSpeed").SelectedIndex = 5;
            Assert.Equal(32, Ui.Field<int>(m_player.m_videoPlayer, "m_speed"));

            Press("_btnPause");
            m_controls.m_sbVideo.Value = 30;
            Ui.Call(m_controls, "Video_Scroll", m_controls.m_sbVideo, new ScrollEventArgs(ScrollEventType.ThumbPosition, 30));
            string frame30 = new DateTime(2026, 3, 15, 13, 45, 3, DateTimeKind.Utc).ToLocalTime().ToLongTimeString();
            Assert.True(Ui.WaitFor(() => m_controls.m_labelVideoDateTime.Text.EndsWith(frame30)), "the scrub bar seeks to frame 30, 3 s in");

            Size normal = m_form.Size;
            Press("m_btnFullScreen");
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, m_form.Size);
            Press("m_btnFullScreen");
            Assert.Equal(normal, m_form.Size);
        }

        [Fact]
        public void OverlayMenuKeepsPaintingASingleRecordingWithoutCameraName()
        {
            OpenSingleRecording();
            Assert.True(Ui.WaitFor(() => Painted > 2));

            Ui.Click(Ui.Field<ToolStripMenuItem>(m_controls, "tsDisplayCameraName"));
            Ui.Click(Ui.Field<ToolStripMenuItem>(m_controls, "tsDisplayDateTime"));
            Assert.True(Ui.Field<bool>(m_player.m_videoPlayer, "m_DisplayCameraName"));
            Assert.True(Ui.Field<bool>(m_player.m_videoPlayer, "m_DisplayDateTime"));

            int before = Painted;
            Assert.True(Ui.WaitFor(() => Painted > before + 3), "frames are still painted with the camera name on");
        }

        [Fact]
        public void SaveAsImageWritesTheFrameOnScreen()
        {
            OpenSingleRecording();
            Assert.True(Ui.WaitFor(() => Painted > 5));
            Press("_btnPause");
            Ui.WaitFor(() => false, 300);

            string image = Path.Combine(m_folder, "frame.jpg");
            Assert.True((bool)Ui.Call(m_form, "SaveCurrentFrame", image, 0, 0));
            Assert.Equal(LastPainted, File.ReadAllBytes(image));
        }

        [Fact]
        public void ImageViewerShowsTheFrameOnScreen()
        {
            OpenSingleRecording();
            Assert.True(Ui.WaitFor(() => Painted > 5));

            Size shown = Size.Empty;
            Timer close = new Timer { Interval = 100 };
            close.Tick += (sender, e) =>
            {
                Form viewer = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is frmImageEditor);
                if (viewer != null)
                {
                    close.Stop();
                    shown = Ui.Field<PictureBox>(viewer, "m_pictureBoxImage").Image.Size;
                    viewer.Close();
                }
            };
            close.Start();
            Ui.Click(Ui.Field<ToolStripMenuItem>(m_form, "imageViewerToolStripMenuItem"));
            close.Dispose();

            Assert.Equal(new Size(64, 48), shown);
        }
    }
}
