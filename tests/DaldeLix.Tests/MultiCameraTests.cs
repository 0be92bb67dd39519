using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelriMex.UI;
using Xunit;

namespace DaldeLix.Tests
{
    /// <summary>
    /// The Options menu on a document of two cameras, one file per camera per minute.
    /// </summary>
    public class MultiCameraTests : IDisposable
    {
        readonly string m_folder = Recordings.NewFolder();
        readonly List<int> m_paintedCameras = new List<int>();
        frmPlayer m_form;
        PlaybackWrapper m_player;

        public void Dispose()
        {
            if (m_form != null)
            {
                m_player.Shutdown();
                m_form.Dispose();
            }
            Directory.Delete(m_folder, true);
        }

        void Open(string notes, int[] cameras = null)
        {
            m_form = new frmPlayer(Recordings.Document(m_folder, "two", notes, cameras ?? new[] { 3, 7 }, 2, 30));
            m_player = Ui.Field<PlaybackWrapper>(m_form, "m_player");
            m_player.OnVideoFilePainted += (frame, file) => { lock (m_paintedCameras) m_paintedCameras.Add(file.CameraID); };
        }

        ToolStripMenuItem Menu(string name)
        {
            return Ui.Field<ToolStripMenuItem>(m_form, name);
        }

        /// <summary>
        /// Forgets what was painted so far, then waits until frames were painted again.
        /// </summary>
        int[] CamerasPaintedNext()
        {
            lock (m_paintedCameras) m_paintedCameras.Clear();
            Assert.True(Ui.WaitFor(() => { lock (m_paintedCameras) return m_paintedCameras.Count > 12; }));
            lock (m_paintedCameras) return m_paintedCameras.Distinct().OrderBy(id => id).ToArray();
        }

        PlayerControl.VideoWindow Cell(int index)
        {
            return Ui.Field<PlayerControl.VideoWindow[]>(m_player.m_videoPlayer, "m_videoWindow")[index];
        }

        [Fact]
        public void MultiwindowPlaysBothCamerasSideBySide()
        {
            Open(null);
            Assert.True(Menu("enableMultiwindowPlaybackToolStripMenuItem").Enabled);

            Ui.Click(Menu("enableMultiwindowPlaybackToolStripMenuItem"));

            Assert.Equal(2, Ui.Field<short>(m_player.m_videoPlayer, "m_nTilesAcross"));
            Assert.Equal(new[] { 3, 7 }, new[] { Cell(0).m_cameraID, Cell(1).m_cameraID });
            Assert.Equal(new[] { 3, 7 }, CamerasPaintedNext());
            Assert.NotEqual(Cell(0).m_rc.Left, Cell(1).m_rc.Left);
        }

        [Fact]
        public void ShowCameraPlaysOnlyThePickedCamera()
        {
            Open(null, new[] { 7, 3 });
            ToolStripItemCollection cameras = Menu("showCameraToolStripMenuItem").DropDownItems;
            Assert.Equal(new[] { "All Cameras", "Camera 7", "Camera 3" }, cameras.Cast<ToolStripItem>().Select(item => item.Text).ToArray());

            Ui.Click(cameras[1]);
            Assert.Equal(new[] { 7 }, CamerasPaintedNext());

            Ui.Click(cameras[0]);
            Assert.Equal(new[] { 3 }, CamerasPaintedNext());
            Assert.Equal(120, m_player.m_controls.m_sbVideo.Maximum + 1);
        }

        [Fact]
        public void ShowNotesOpensTheDocumentNotes()
        {
            Open("Door left open at 13:45");
            Assert.True(Menu("showToolStripMenuItem").Enabled);

            Ui.Click(Menu("showToolStripMenuItem"));
            formNotes notes = Application.OpenForms.OfType<formNotes>().Single();
            Assert.Equal("Door left open at 13:45", Ui.Field<RichTextBox>(notes, "m_richTextBoxNotes").Text);
            notes.Close();
        }

        [Fact]
        public void ShowNotesStaysOffWithoutNotes()
        {
            Open(null);
            Assert.False(Menu("showToolStripMenuItem").Enabled);
        }

        [Fact]
        public void PreserveAspectRatioReachesEveryCell()
        {
            Open(null);
            Ui.Click(Menu("enableMultiwindowPlaybackToolStripMenuItem"));
            CamerasPaintedNext();

            Ui.Click(Menu("preserveAspectRatioToolStripMenuItem"));

            Assert.True(m_player.KeepAspectRatio);
            Assert.True(Cell(0).m_videoInit && Cell(1).m_videoInit);
            Assert.Equal(new[] { 3, 7 }, CamerasPaintedNext());
        }

        [Fact]
        public void UnsignedFilesAskBeforePlaying()
        {
            Open(null);
            Ui.Click(Menu("verifySignaturesMenuItem"));
            bool asked = false;

            using (Ui.Answer("No", form => asked = true))
            {
                Ui.Click(Menu("showCameraToolStripMenuItem").DropDownItems[0]);
            }
            Assert.True(asked, "the Play anyway? prompt is shown");
            lock (m_paintedCameras) m_paintedCameras.Clear();
            Ui.WaitFor(() => false, 500);
            Assert.Empty(m_paintedCameras);

            using (Ui.Answer("Yes"))
            {
                Ui.Click(Menu("showCameraToolStripMenuItem").DropDownItems[0]);
            }
            Assert.Equal(new[] { 3 }, CamerasPaintedNext());
        }

        [Fact]
        public void Enable360SendsFramesThroughTheDewarpingRenderer()
        {
            Open(null);
            Assert.True(Menu("enable360ToolStripMenuItem").Enabled);

            Ui.Click(Menu("enable360ToolStripMenuItem"));

            CamerasPaintedNext();
            Assert.True(m_player.GetCurrentVideoFile().IsGrandEye);
            Assert.NotNull(Cell(0).m_GEObject);
        }
    }
}
