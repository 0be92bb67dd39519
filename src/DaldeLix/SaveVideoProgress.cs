/*
 * Progress dialog that starts a VideoExport as soon as it is constructed and follows its events.
 * The export reports progress through OnNextFile and completion through OnDone. It polls this form
 * through OnCancelRequest and OnPauseRequest for the current cancel code and pause flag, so
 * cancelling only sets fields that the export reads. The progress and completion handlers
 * re-invoke themselves onto the UI thread when raised from another thread. EndExport closes every
 * path: it closes at once on a discard, otherwise it copies the ExtPlayer folder's files next to
 * the export and shows a result message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using BelriMex.Utilities;
using System.Threading;

namespace DaldeLix
{
    public class SaveVideoProgress : System.Windows.Forms.Form 
    {
        /// <summary>
        /// Export engine owned by this dialog; created and started in the constructor.
        /// </summary>
        private VideoExport saveVideo;
        // 0 - no cancel requested
        // 1 - cancel and discard
        // 2 - cancel and keep what was exported so far
        private int m_cancelRequires;
        /// <summary>
        /// Set true by CancelExport so the export pauses while the keep-or-discard question is
        /// open.
        /// </summary>
        private bool m_pause;

        #region Progress Bar Methods
        /// <summary>
        /// Folder of the export target; EndExport copies the player files into it.
        /// </summary>
        private string m_Path = "";
        public SaveVideoProgress(string SaveVideoFileName, List<VideoFile> SaveFiles)
        {
            this.InitializeComponent();
            // start saving the video
            this.saveVideo = new VideoExport(SaveFiles);
            // Handlers are attached before StartExport so that no event from the export is missed.
            this.saveVideo.OnNextFile += new VideoExport.NextFile(saveVideo_OnNextFile);
            this.saveVideo.OnDone += new VideoExport.Done(saveVideo_OnDone);
            this.saveVideo.OnCancelRequest += new VideoExport.CancelRequest(saveVideo_OnCancelRequest);
            this.saveVideo.OnPauseRequest += new VideoExport.PauseRequest(saveVideo_OnPauseRequest);
            // Keeps only the folder part of the target, so D:\out\clip.avi gives D:\out.
            m_Path = Path.GetDirectoryName(SaveVideoFileName);
            this.saveVideo.StartExport(SaveVideoFileName);
        }

        void saveVideo_OnPauseRequest(ref bool pause)
        {
            // Answers the export's pause poll through the ref argument.
            pause = m_pause;
        }

        void saveVideo_OnCancelRequest(ref int cancel)
        {
            // Answers the export's cancel poll with the current code: 0, 1 or 2.
            cancel = m_cancelRequires;
        }

        void saveVideo_OnDone()
        {
            // Raised by the export when it stops; Invoke blocks the export's thread until
            // EndExport has run on the UI thread.
            if (this.SaveVideoProgressBar.InvokeRequired)
            {
                this.Invoke(new DoneDelegate(saveVideo_OnDone));
                return;
            }
            this.EndExport();
        }

        void saveVideo_OnNextFile(int total, int current)
        {
            if (this.SaveVideoProgressBar.InvokeRequired)
            {
                this.Invoke(new NextFileDelegate(saveVideo_OnNextFile), new object[] { total, current });
                return;
            }
            // Setting the range before Value keeps Value inside the new range. Convert.ToInt32
            // rounds half to even, so 1 of 8 files gives 12.5 and shows 12 %. A total of 0 gives
            // NaN, and Convert then throws.
            this.SaveVideoProgressBar.Minimum = 0;
            this.SaveVideoProgressBar.Maximum = total;
            this.SaveVideoProgressBar.Value = current;
            double percentComplete = ((double)current / (double)total) * 100;
            this.labelProgress.Text = Convert.ToInt32(percentComplete).ToString() + " % Completed";
        }

        /// <summary>
        /// Cancel code 1 closes with no copy and no message. Codes 0 and 2 copy the top-level files
        /// of ExtPlayer next to the export, skipping subfolders, and report success, or the
        /// disk-write warning when the export failed. Any IOException, including a file that
        /// already exists, silently stops the remaining copies.
        /// </summary>
        private void EndExport()
        {
            this.SaveVideoProgressBar.Value = 0;
            this.buttonCancel.Enabled = false;
            if (m_cancelRequires == 1)
            {
                this.Close();
                return;
            }
            // copy the external player files to the exported location
            try
            {
                string[] VLCPlayerFiles = Directory.GetFileSystemEntries(Application.StartupPath + "\\ExtPlayer");
                foreach (string VLCPlayerFile in VLCPlayerFiles)
                {
                    if (!Directory.Exists(VLCPlayerFile))
                        File.Copy(VLCPlayerFile, m_Path + "\\" + Path.GetFileName(VLCPlayerFile));
                }
            }
            catch (IOException) { }
            // Success comes from the export's own failure flag, so a kept partial export (code 2)
            // still reports success unless the export failed.
            this.OnDone(!this.saveVideo.IsFailed());
        }

        /// <summary>
        /// Runs on the UI thread. It pauses the export and asks whether to keep the partial output,
        /// storing 2 for yes and 1 for no. It then sleeps in 100 ms steps until the export reports
        /// done, and finishes with EndExport.
        /// </summary>
        private void CancelExport()
        {
            this.buttonCancel.Enabled = false;
            this.m_pause = true;
            // allow the user to keep the content if already written
            if (DialogResult.Yes == MessageBox.Show("Would you like to save the video that has been exported so far?", "Media Player", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                m_cancelRequires = 2;
            }
            else
            {
                m_cancelRequires = 1;
            }
            // wait for the video export to shut down if it hasn't already
            if (this.saveVideo != null)
            {
                while (!this.saveVideo.IsDone())
                {
                    // sleep for 100 ms so that we don't hog the CPU
                    Thread.Sleep(100);
                }
            }
            this.EndExport();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.CancelExport();
        }

        private delegate void OnDoneDelegate(bool bRet);
        /// <summary>
        /// Marshals to the UI thread, then shows the success or failure box and closes the form.
        /// </summary>
        private void OnDone(bool bRet)
        {
            if (this.SaveVideoProgressBar.InvokeRequired)
            {
                this.Invoke(new OnDoneDelegate(OnDone), new object[] { bRet });
                return;
            }
            if (bRet)
            {
                MessageBox.Show("The video has been exported successfully",  "Media Player", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Error writing to disk", "Media Player", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Label labelProgress;
        public System.Windows.Forms.ProgressBar SaveVideoProgressBar;
        private delegate void DoneDelegate();
        private delegate void NextFileDelegate(int total, int current);

        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelProgress = new System.Windows.Forms.Label();
            this.SaveVideoProgressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(203, 43);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelProgress
            // 
            this.labelProgress.Location = new System.Drawing.Point(7, 40);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(138, 15);
            this.labelProgress.TabIndex = 4;
            this.labelProgress.Text = "1% Completed";
            // 
            // SaveVideoProgressBar
            // 
            this.SaveVideoProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveVideoProgressBar.Location = new System.Drawing.Point(7, 12);
            this.SaveVideoProgressBar.Name = "SaveVideoProgressBar";
            this.SaveVideoProgressBar.Size = new System.Drawing.Size(275, 23);
            this.SaveVideoProgressBar.TabIndex = 3;
            // 
            // SaveVideoProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 78);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.SaveVideoProgressBar);
            this.Name = "SaveVideoProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Saving Video...";
            this.ResumeLayout(false);
        }

        #endregion
        #endregion
    }

}
