/*
 * Scans a folder for .ctf trigger files on a background thread and writes a scan.mm list of video
 * entries. It writes either one list for the folder itself or one per immediate subfolder. The
 * Load handler starts Scan, which loads an optional camera snapshot into an ID-to-camera map,
 * sizes the progress bar, collects .ctf paths through the recursive FindFiles, and turns each
 * readable first frame into a VideoFile entry. Every UI change crosses back to the form's thread
 * through Invoke or BeginInvoke, including UpdateText. DialogResult starts as Cancel and becomes
 * OK only when Scan reaches the end of its try block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using BelriMex.Utilities;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.Utility;

namespace DaldeLix
{
    /// <summary>
    /// A modeless dialog box that shows the progress of a 
    /// given directory's structure being scanned for CTF files
    /// and writing what it finds to a .mm file compatible with
    /// the Movie Maker Player.
    /// </summary>
    public class DirectoryScanProgressDialog : Form
    {
        /// <summary>
        /// Root folder to scan; set once by the constructor and read by the background scan.
        /// </summary>
        private DirectoryInfo directory;
        /// <summary>
        /// Optional snapshot XML with camera names; stays null when no snapshot path is given, so
        /// Scan falls back to generated names.
        /// </summary>
        private FileInfo snapshotFile;
        /// <summary>
        /// Thread running Scan; created in the Load handler and aborted by the Cancel button.
        /// </summary>
        private Thread scanThread;

        /// <summary>
        /// Creates a new dialog.
        /// </summary>
        /// <param name="directoryPath">The directory to scan.</param>
        /// <exception cref="ArgumentException">If the <paramref name="directoryPath"/> is null or empty</exception>
        public DirectoryScanProgressDialog(String directoryPath, String snapshotPath)
        {
            InitializeComponent();
            // Preset to Cancel so that any close other than a completed scan reports Cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            // Only null and empty are rejected here. A path that does not exist is accepted; the
            // error surfaces when Scan lists its subfolders and is shown in a message box.
            if (String.IsNullOrEmpty(directoryPath))
            {
                throw new ArgumentException("You must specify a directory to scan");
            }

            this.directory = new DirectoryInfo(directoryPath);
            
            // A null or empty snapshot path leaves snapshotFile null, so no camera names are
            // loaded.
            if (!String.IsNullOrEmpty(snapshotPath))
            {
                snapshotFile = new FileInfo(snapshotPath);
            }
        }

        /// <summary>
        /// Start the scan.
        /// </summary>
        /// <remarks>
        /// We're assuming that if there are subdirectories, we should assume that the 
        /// directory contains the media for a SCdvr recorder, whereas if the directory
        /// given has no subdirectories, then it should be assumed to be the media for
        /// a single recorder.
        /// </remarks>
        private void DirectoryScanProgressDialog_Load(object sender, EventArgs e)
        {
            this.Text = String.Format("Scanning {0} for video...", directory.FullName);
            // Start the scan on a background thread.
            this.scanThread = new Thread(Scan);
            // Background, so a running scan does not keep the process alive once the foreground
            // threads end.
            scanThread.IsBackground = true;
            scanThread.Start();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Stop the checking process if it is still going.
            this.scanThread.Abort();
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }



        /// <summary>
        /// Somewhat generalized scan. Looks for CTF and generates a Timeline
        /// for each of the video files it finds.
        /// </summary>
        /// <remarks>As with the RDdVR version, we're looking for media in the
        /// root directory of the provided folder, and if there's any CTFs to be found
        /// in each subdirectory.
        /// </remarks>
        private void Scan()
        {
            try
            {
                TriggerFileReader reader = null;
                TriggerFileReader.TriggerFileRecord record = null;
                VideoFile vf = null;
                LinkedList<String> ctfFiles = null;
                HVRConfigSnapshot snapshot = null;
                // Camera ID to camera from the snapshot. Add throws on a duplicate ID, which lands
                // in the outer catch and ends the scan with a message.
                Dictionary<int, Camera> cameras = new Dictionary<int, Camera>();

                if (snapshotFile != null)
                {
                    UpdateText("Reading snapshot");
                    snapshot = XMLHelper.DeserializeFiletoObject<HVRConfigSnapshot>(snapshotFile.FullName);
                    foreach (Camera camera in snapshot.Cameras)
                    {
                        cameras.Add(camera.ID, camera);
                    }
                }

                // Progress bar setup runs on the UI thread. With no subfolders the maximum starts
                // at 1 and is reset later to the .ctf count. Otherwise there is one step per
                // subfolder: 4 subfolders give Minimum 1, Maximum 4, Value 1.
                this.Invoke(new Action(() =>
                {
                    progressBar.Style = ProgressBarStyle.Blocks;
                    progressBar.Minimum = 1;
                    if (directory.GetDirectories().Length == 0)
                    {
                        progressBar.Maximum = 1;
                    }
                    else
                    {
                        progressBar.Maximum = directory.GetDirectories().Length;
                    }
                    progressBar.Value = 1;
                    progressBar.Step = 1;
                }));
                if (directory.GetDirectories().Length == 0)
                {
                    // If the selected folder doesn't have any other folders
                    // below it, we assume it is the directory of a single RDdVR.
                    // Generate a single Timeline from it.
                    ctfFiles = new LinkedList<string>();
                    // FindFiles still recurses, but with no subfolders present it only finds the
                    // folder's own .ctf files.
                    FindFiles(directory, "*.ctf", ctf => ctfFiles.AddLast(ctf));
                    // No .ctf files means no scan.mm is written. If files exist but none can be
                    // opened or read, an empty list is still written.
                    if (ctfFiles.Count > 0)
                    {
                        // One step per .ctf file while Value stays at 1. With 3 files the steps
                        // take the value to 2, then 3, and the last step stays clamped at 3.
                        this.Invoke(new Action(() => progressBar.Maximum = ctfFiles.Count));
                        List<VideoFile> timeline = new List<VideoFile>(ctfFiles.Count);
                        FileInfo ctfFile = null;

                        foreach (String filePath in ctfFiles)
                        {
                            UpdateText("Reading .ctf files");
                            // BeginInvoke only queues the step, so the scan goes on without
                            // waiting for the UI.
                            this.BeginInvoke(new Action(() => progressBar.PerformStep()));

                            ctfFile = new FileInfo(filePath);

                            // A .ctf file that the reader cannot open is skipped and gets no
                            // entry.
                            try
                            {
                                reader = new TriggerFileReader(ctfFile.FullName, null);
                            }
                            catch (Exception)
                            {
                                continue;
                            }

                            // Only files whose first record reads are listed; the time of frame 0
                            // becomes the entry's start.
                            if (reader.ReadFrame(0, out record))
                            {
                                vf = new VideoFile();
                                // The camera ID is the second underscore-separated part of the
                                // name, read as hex: cam_1A_0001.ctf gives 26. A name with no
                                // underscore leaves CameraID unset. A part that is not plain hex
                                // throws, which ends the whole scan through the outer catch.
                                if (ctfFile.Name.Contains('_'))
                                {
                                    vf.CameraID = int.Parse(ctfFile.Name.Split('_')[1], System.Globalization.NumberStyles.AllowHexSpecifier);
                                }
                                // IDs missing from the snapshot, or every ID when there is no
                                // snapshot, get a generated name such as "camera 26".
                                if (cameras.ContainsKey(vf.CameraID))
                                {
                                    vf.CameraName = cameras[vf.CameraID].Name;
                                }
                                else
                                {
                                    vf.CameraName = "camera " + vf.CameraID;
                                }

                                // Stores the path relative to the scanned folder with the
                                // extension swapped to m4v: C:\v\cam_1A_0.ctf under C:\v gives
                                // cam_1A_0.m4v. Replace is case sensitive and removes the prefix
                                // wherever it occurs.
                                vf.FileName = Path.ChangeExtension(ctfFile.FullName.Replace(this.directory.FullName + Path.DirectorySeparatorChar, ""), "m4v");
                                vf.Frames = (int)reader.Frames;
                                vf.StartAt = record.FrameTime;
                                timeline.Add(vf);
                            }
                        }

                        {
                            string timelineFilePath = Path.Combine(directory.FullName, "scan.mm");
                            UpdateText("Writing " + timelineFilePath);
                            MovieMakerFile mmf = new MovieMakerFile();
                            mmf.Notes = "Generated by DaldeLix";
                            // Time stamps when the list was generated, in local time.
                            mmf.Time = System.DateTime.Now;
                            mmf.VideoList = timeline;
                            mmf.Serialize(timelineFilePath);
                        }
                    }
                }
                else
                {
                    // We're doing a recursive scan, so for each subfolder in the
                    // given folder we assume it to contain ctf/m4vs for an RDdVR
                    // recording at that timerange.
                    foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                    {
                        UpdateText("Reading .ctf files");
                        // One step per subfolder, taken before it is searched, whether or not it
                        // holds any .ctf files.
                        this.BeginInvoke(new Action(() => progressBar.PerformStep()));

                        ctfFiles = new LinkedList<string>();
                        // Recurses through the subfolder, so .ctf files at any depth below it all
                        // go into that subfolder's single list.
                        FindFiles(subDirectory, "*.ctf",
                            ctf => ctfFiles.AddLast(ctf));

                        if (ctfFiles.Count > 0)
                        {
                            List<VideoFile> timeline = new List<VideoFile>(ctfFiles.Count);
                            FileInfo ctfFile = null;

                            foreach (string filePath in ctfFiles)
                            {
                                ctfFile = new FileInfo(filePath);

                                try
                                {
                                    reader = new TriggerFileReader(ctfFile.FullName, null);
                                }
                                catch (Exception)
                                {
                                    continue;
                                }

                                if (reader.ReadFrame(0, out record))
                                {
                                    vf = new VideoFile();
                                    if (ctfFile.Name.Contains('_'))
                                    {
                                        vf.CameraID = int.Parse(ctfFile.Name.Split('_')[1], System.Globalization.NumberStyles.AllowHexSpecifier);
                                    }
                                    if (cameras.ContainsKey(vf.CameraID))
                                    {
                                        vf.CameraName = cameras[vf.CameraID].Name;
                                    }
                                    else
                                    {
                                        vf.CameraName = "camera " + vf.CameraID;
                                    }
                                    // Paths are relative to the subfolder, since its scan.mm is
                                    // written inside it: sub\deep\cam_1A_0.ctf under sub gives
                                    // deep\cam_1A_0.m4v.
                                    vf.FileName = Path.ChangeExtension(ctfFile.FullName.Replace(subDirectory.FullName + Path.DirectorySeparatorChar, ""), "m4v");
                                    vf.Frames = (int)reader.Frames;
                                    vf.StartAt = record.FrameTime;
                                    timeline.Add(vf);
                                }
                            }

                            {
                                // In this mode each subfolder gets its own scan.mm and the root
                                // folder gets none.
                                string timelineFilePath = Path.Combine(subDirectory.FullName, "scan.mm");
                                UpdateText("Writing " + timelineFilePath);
                                MovieMakerFile mmf = new MovieMakerFile();
                                mmf.Notes = "Generated by DaldeLix";
                                mmf.Time = System.DateTime.Now;
                                mmf.VideoList = timeline;
                                mmf.Serialize(timelineFilePath);
                            }
                        }
                    }
                }

                // Reached only after every folder has been handled; set from the scan thread.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception e)
            {
                // Any other error shows its message and leaves the result at Cancel. scan.mm files
                // already written stay on disk.
                MessageBox.Show(e.Message);
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Depth-first walk that passes the full path of each file matching glob to fileAction,
        /// handling a folder's files before its subfolders. A failure inside a subfolder, such as
        /// denied access, drops that subfolder's whole tree but not its siblings. A failure in the
        /// starting folder propagates to the caller.
        /// </summary>
        private void FindFiles(DirectoryInfo folder, String glob, Action<String> fileAction)
        {
            UpdateText(String.Format("Looking for {0} files in {1}",
                glob, folder.FullName));
            foreach (FileInfo file in folder.GetFiles(glob))
            {
                fileAction.Invoke(file.FullName);
            }
            foreach (DirectoryInfo sub in folder.GetDirectories())
            {
                try
                {
                    FindFiles(sub, glob, fileAction);
                }
                catch { } // silently discard non-accessible folders.
            }
        }

        private void UpdateText(String message)
        {
            // Invoke blocks the scan thread until the UI thread has applied the text.
            this.labelProgress.Invoke(new Action(() => labelProgress.Text = message));
        }

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.ProgressBar progressBar;
        public System.Windows.Forms.Label labelProgress;

        /// <summary>
        /// The bar starts in Marquee style until Scan switches it to Blocks. ControlBox is off, so
        /// Cancel is the only close control on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(13, 13);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(259, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 0;
            // 
            // labelProgress
            // 
            this.labelProgress.Location = new System.Drawing.Point(12, 39);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(260, 13);
            this.labelProgress.TabIndex = 1;
            this.labelProgress.Text = "Progress text";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(105, 56);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // DirectoryScanProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 88);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBar);
            this.Cursor = System.Windows.Forms.Cursors.AppStarting;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DirectoryScanProgressDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Directory Scan Progress";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DirectoryScanProgressDialog_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
