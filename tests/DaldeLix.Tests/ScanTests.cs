using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.Utilities;
using Xunit;

namespace DaldeLix.Tests
{
    /// <summary>
    /// File > Scan a directory..., from the point where frmPlayer has the folder and the optional
    /// snapshot and runs DirectoryScanProgressDialog.
    /// </summary>
    public class ScanTests : IDisposable
    {
        static readonly DateTime Start = new DateTime(2026, 3, 15, 13, 45, 0, DateTimeKind.Utc);
        readonly string folder = Recordings.NewFolder();

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ScanWritesATimelineNamingTheCamerasWithAndWithoutASnapshot()
        {
            Recordings.Write(Path.Combine(folder, "rec_0A_0001.m4v"), 1, Start, 5);
            Recordings.Write(Path.Combine(folder, "rec_0B_0001.m4v"), 2, Start, 5);
            Assert.Equal(new[] { "camera 10 rec_0A_0001.m4v 5", "camera 11 rec_0B_0001.m4v 5" }, Scan(folder, null));

            Camera camera = new Camera();
            camera.ID = 10;
            camera.Name = "Front door";
            HVRConfigSnapshot snapshot = new HVRConfigSnapshot();
            snapshot.Cameras = new[] { camera };
            string snap = Path.Combine(folder, "site.snap");
            using (StreamWriter writer = new StreamWriter(snap))
            {
                new XmlSerializer(typeof(HVRConfigSnapshot)).Serialize(writer, snapshot);
            }
            Assert.Equal(new[] { "Front door rec_0A_0001.m4v 5", "camera 11 rec_0B_0001.m4v 5" }, Scan(folder, snap));
        }

        [Fact]
        public void ABadSnapshotShowsTheErrorAndEndsTheDialog()
        {
            Recordings.Write(Path.Combine(folder, "rec_0A_0001.m4v"), 1, Start, 5);
            string snap = Path.Combine(folder, "bad.snap");
            File.WriteAllText(snap, "<MovieMakerFile />");
            bool errorShown = false;
            int ticks = 0;
            using (DirectoryScanProgressDialog dialog = new DirectoryScanProgressDialog(folder, snap))
            using (Timer timer = new Timer())
            {
                // Answers the scan thread's message box; a dialog still open 5 s later ends as Abort.
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form != dialog).ToList())
                    {
                        errorShown = true;
                        box.BeginInvoke(new Action(box.Close));
                    }
                    if (++ticks == 50)
                    {
                        dialog.DialogResult = DialogResult.Abort;
                    }
                };
                timer.Start();
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
            }
            Assert.True(errorShown);
            Assert.False(File.Exists(Path.Combine(folder, "scan.mm")));
        }

        /// <summary>
        /// Runs the scan as frmPlayer does and lists scan.mm's entries by camera ID as
        /// "name file frames".
        /// </summary>
        static string[] Scan(string folder, string snapshot)
        {
            using (DirectoryScanProgressDialog dialog = new DirectoryScanProgressDialog(folder, snapshot))
            {
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }
            using (FileStream stream = File.OpenRead(Path.Combine(folder, "scan.mm")))
            {
                MovieMakerFile document = (MovieMakerFile)new XmlSerializer(typeof(MovieMakerFile), new[] { typeof(VideoFile) }).Deserialize(stream);
                return document.VideoList.OrderBy(file => file.CameraID).Select(file => file.CameraName + " " + file.FileName + " " + file.Frames).ToArray();
            }
        }
    }
}
