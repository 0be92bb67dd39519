namespace BelriMex.UI
{
    partial class PlaybackControls
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaybackControls));
            this._transportBar = new System.Windows.Forms.ToolStrip();
            this.m_labelVideoDateTime = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._btnReverseFile = new System.Windows.Forms.ToolStripButton();
            this._btnReverseFrame = new System.Windows.Forms.ToolStripButton();
            this._btnReversePlay = new System.Windows.Forms.ToolStripButton();
            this._btnPause = new System.Windows.Forms.ToolStripButton();
            this._btnStop = new System.Windows.Forms.ToolStripButton();
            this._btnForwardFrame = new System.Windows.Forms.ToolStripButton();
            this._btnForwardPlay = new System.Windows.Forms.ToolStripButton();
            this._btnFowardFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_btnFullScreen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.m_btnSaveSpeed = new System.Windows.Forms.ToolStripButton();
            this.m_WatermarkOverlay = new System.Windows.Forms.ToolStripButton();
            this.tslblFrameNumber = new System.Windows.Forms.ToolStripLabel();
            this.m_sbVideo = new System.Windows.Forms.HScrollBar();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsDisplayCameraName = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDisplayDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsDialogColor = new System.Windows.Forms.ToolStripMenuItem();
            this.pnltransport = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.PictureBox();
            this.btnFowardFile = new System.Windows.Forms.PictureBox();
            this.btnForwardPlay = new System.Windows.Forms.PictureBox();
            this.btnForwardFrame = new System.Windows.Forms.PictureBox();
            this.btnStop = new System.Windows.Forms.PictureBox();
            this.btnPause = new System.Windows.Forms.PictureBox();
            this.btnReversePlay = new System.Windows.Forms.PictureBox();
            this.btnReverseFrame = new System.Windows.Forms.PictureBox();
            this.btnReverseFile = new System.Windows.Forms.PictureBox();
            this.pnlWatermarkOverlay = new System.Windows.Forms.Panel();
            this.btnWatermarkOverlay = new System.Windows.Forms.Button();
            this._transportBar.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.pnltransport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFowardFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnForwardPlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnForwardFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReversePlay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseFrame)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseFile)).BeginInit();
            this.pnlWatermarkOverlay.SuspendLayout();
            this.SuspendLayout();
            // 
            // _transportBar
            // 
            this._transportBar.AutoSize = false;
            this._transportBar.Dock = System.Windows.Forms.DockStyle.None;
            this._transportBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._transportBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this._transportBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_labelVideoDateTime,
            this.toolStripSeparator4,
            this._btnReverseFile,
            this._btnReverseFrame,
            this._btnReversePlay,
            this._btnPause,
            this._btnStop,
            this._btnForwardFrame,
            this._btnForwardPlay,
            this._btnFowardFile,
            this.toolStripSeparator5,
            this.m_btnFullScreen,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.m_btnSaveSpeed,
            this.m_WatermarkOverlay,
            this.tslblFrameNumber});
            this._transportBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this._transportBar.Location = new System.Drawing.Point(0, 21);
            this._transportBar.Name = "_transportBar";
            this._transportBar.Padding = new System.Windows.Forms.Padding(0);
            this._transportBar.Size = new System.Drawing.Size(639, 37);
            this._transportBar.TabIndex = 94;
            this._transportBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._transportBar_ItemClicked);
            // 
            // m_labelVideoDateTime
            // 
            this.m_labelVideoDateTime.AutoSize = false;
            this.m_labelVideoDateTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelVideoDateTime.Name = "m_labelVideoDateTime";
            this.m_labelVideoDateTime.Size = new System.Drawing.Size(128, 34);
            this.m_labelVideoDateTime.Tag = "DateTime";
            this.m_labelVideoDateTime.Text = "01/01/1900 12:00:00 AM";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
            // 
            // _btnReverseFile
            // 
            this._btnReverseFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnReverseFile.Image = SCPlayerControl.Properties.Resources.ReverseFile;
            this._btnReverseFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnReverseFile.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnReverseFile.Name = "_btnReverseFile";
            this._btnReverseFile.Size = new System.Drawing.Size(36, 34);
            this._btnReverseFile.Tag = "ReverseFile";
            this._btnReverseFile.Text = "Beginning of File";
            // 
            // _btnReverseFrame
            // 
            this._btnReverseFrame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnReverseFrame.Image = SCPlayerControl.Properties.Resources.ReverseFrame;
            this._btnReverseFrame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnReverseFrame.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnReverseFrame.Name = "_btnReverseFrame";
            this._btnReverseFrame.Size = new System.Drawing.Size(36, 34);
            this._btnReverseFrame.Tag = "ReverseFrame";
            this._btnReverseFrame.Text = "Frame Reverse";
            // 
            // _btnReversePlay
            // 
            this._btnReversePlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnReversePlay.Image = ((System.Drawing.Image)(resources.GetObject("_btnReversePlay.Image")));
            this._btnReversePlay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnReversePlay.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnReversePlay.Name = "_btnReversePlay";
            this._btnReversePlay.Size = new System.Drawing.Size(36, 34);
            this._btnReversePlay.Tag = "ReversePlay";
            this._btnReversePlay.Text = "ReversePlay";
            // 
            // _btnPause
            // 
            this._btnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnPause.Image = SCPlayerControl.Properties.Resources.Pause;
            this._btnPause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnPause.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnPause.Name = "_btnPause";
            this._btnPause.Size = new System.Drawing.Size(36, 34);
            this._btnPause.Tag = "Pause";
            this._btnPause.Text = "Pause";
            // 
            // _btnStop
            // 
            this._btnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnStop.Image = SCPlayerControl.Properties.Resources.Stop;
            this._btnStop.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnStop.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnStop.Name = "_btnStop";
            this._btnStop.Size = new System.Drawing.Size(36, 34);
            this._btnStop.Tag = "Stop";
            this._btnStop.Text = "Stop";
            // 
            // _btnForwardFrame
            // 
            this._btnForwardFrame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnForwardFrame.Image = SCPlayerControl.Properties.Resources.ForwardFrame;
            this._btnForwardFrame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnForwardFrame.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnForwardFrame.Name = "_btnForwardFrame";
            this._btnForwardFrame.Size = new System.Drawing.Size(36, 34);
            this._btnForwardFrame.Tag = "ForwardFrame";
            this._btnForwardFrame.Text = "Frame Forward";
            // 
            // _btnForwardPlay
            // 
            this._btnForwardPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlay;
            this._btnForwardPlay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnForwardPlay.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnForwardPlay.Name = "_btnForwardPlay";
            this._btnForwardPlay.Size = new System.Drawing.Size(36, 34);
            this._btnForwardPlay.Tag = "ForwardPlay";
            this._btnForwardPlay.Text = "Play";
            // 
            // _btnFowardFile
            // 
            this._btnFowardFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._btnFowardFile.Image = SCPlayerControl.Properties.Resources.ForwardFile;
            this._btnFowardFile.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this._btnFowardFile.ImageTransparentColor = System.Drawing.Color.Transparent;
            this._btnFowardFile.Name = "_btnFowardFile";
            this._btnFowardFile.Size = new System.Drawing.Size(36, 34);
            this._btnFowardFile.Tag = "ForwardFile";
            this._btnFowardFile.Text = "End of File";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 37);
            // 
            // m_btnFullScreen
            // 
            this.m_btnFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("m_btnFullScreen.Image")));
            this.m_btnFullScreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnFullScreen.Name = "m_btnFullScreen";
            this.m_btnFullScreen.Size = new System.Drawing.Size(36, 34);
            this.m_btnFullScreen.Tag = "FullScreen";
            this.m_btnFullScreen.Text = "Full Screen";
            this.m_btnFullScreen.ToolTipText = "View Full Screen";
            this.m_btnFullScreen.Click += new System.EventHandler(this.m_btnFullScreen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(46, 34);
            this.toolStripLabel1.Text = "Speed:";
            // 
            // m_btnSaveSpeed
            // 
            this.m_btnSaveSpeed.AutoSize = false;
            this.m_btnSaveSpeed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_btnSaveSpeed.Image = SCPlayerControl.Properties.Resources.save;
            this.m_btnSaveSpeed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_btnSaveSpeed.Name = "m_btnSaveSpeed";
            this.m_btnSaveSpeed.Size = new System.Drawing.Size(30, 25);
            this.m_btnSaveSpeed.Tag = "SaveSpeed";
            this.m_btnSaveSpeed.Text = "toolStripButton1";
            this.m_btnSaveSpeed.ToolTipText = "Save Speed";
            this.m_btnSaveSpeed.Visible = false;
            // 
            // m_WatermarkOverlay
            // 
            this.m_WatermarkOverlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_WatermarkOverlay.Image = SCPlayerControl.Properties.Resources.setup;
            this.m_WatermarkOverlay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_WatermarkOverlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_WatermarkOverlay.Name = "m_WatermarkOverlay";
            this.m_WatermarkOverlay.Size = new System.Drawing.Size(23, 34);
            this.m_WatermarkOverlay.ToolTipText = "Display Overlays on Video";
            this.m_WatermarkOverlay.Click += new System.EventHandler(this.m_WatermarkOverlay_Click);
            // 
            // tslblFrameNumber
            // 
            this.tslblFrameNumber.Name = "tslblFrameNumber";
            this.tslblFrameNumber.Size = new System.Drawing.Size(16, 17);
            this.tslblFrameNumber.Text = "#";
            this.tslblFrameNumber.Visible = false;
            // 
            // m_sbVideo
            // 
            this.m_sbVideo.Location = new System.Drawing.Point(0, 0);
            this.m_sbVideo.Name = "m_sbVideo";
            this.m_sbVideo.Size = new System.Drawing.Size(639, 21);
            this.m_sbVideo.TabIndex = 93;
            this.m_sbVideo.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Video_Scroll);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsDisplayCameraName,
            this.tsDisplayDateTime,
            this.toolStripSeparator2,
            this.tsDialogColor});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(231, 76);
            // 
            // tsDisplayCameraName
            // 
            this.tsDisplayCameraName.CheckOnClick = true;
            this.tsDisplayCameraName.Name = "tsDisplayCameraName";
            this.tsDisplayCameraName.Size = new System.Drawing.Size(230, 22);
            this.tsDisplayCameraName.Text = "Display Camera Name";
            this.tsDisplayCameraName.Click += new System.EventHandler(this.tsDisplayCameraName_Click);
            // 
            // tsDisplayDateTime
            // 
            this.tsDisplayDateTime.CheckOnClick = true;
            this.tsDisplayDateTime.Name = "tsDisplayDateTime";
            this.tsDisplayDateTime.Size = new System.Drawing.Size(230, 22);
            this.tsDisplayDateTime.Text = "Display Date/Time";
            this.tsDisplayDateTime.Click += new System.EventHandler(this.tsDisplayDateTime_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(227, 6);
            // 
            // tsDialogColor
            // 
            this.tsDialogColor.BackColor = System.Drawing.Color.DarkGray;
            this.tsDialogColor.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tsDialogColor.Name = "tsDialogColor";
            this.tsDialogColor.Size = new System.Drawing.Size(230, 22);
            this.tsDialogColor.Text = "Click here to set font color";
            this.tsDialogColor.Click += new System.EventHandler(this.tsDialogColor_Click);
            // 
            // pnltransport
            // 
            this.pnltransport.BackColor = System.Drawing.Color.LightCyan;
            this.pnltransport.Controls.Add(this.btnExport);
            this.pnltransport.Controls.Add(this.btnFowardFile);
            this.pnltransport.Controls.Add(this.btnForwardPlay);
            this.pnltransport.Controls.Add(this.btnForwardFrame);
            this.pnltransport.Controls.Add(this.btnStop);
            this.pnltransport.Controls.Add(this.btnPause);
            this.pnltransport.Controls.Add(this.btnReversePlay);
            this.pnltransport.Controls.Add(this.btnReverseFrame);
            this.pnltransport.Controls.Add(this.btnReverseFile);
            this.pnltransport.Location = new System.Drawing.Point(132, 22);
            this.pnltransport.Name = "pnltransport";
            this.pnltransport.Size = new System.Drawing.Size(334, 33);
            this.pnltransport.TabIndex = 97;
            this.pnltransport.Visible = false;
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.LightCyan;
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.Location = new System.Drawing.Point(297, 1);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(32, 32);
            this.btnExport.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnExport.TabIndex = 113;
            this.btnExport.TabStop = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnFowardFile
            // 
            this.btnFowardFile.BackColor = System.Drawing.Color.LightCyan;
            this.btnFowardFile.Image = SCPlayerControl.Properties.Resources.ForwardFile;
            this.btnFowardFile.Location = new System.Drawing.Point(257, 1);
            this.btnFowardFile.Name = "btnFowardFile";
            this.btnFowardFile.Size = new System.Drawing.Size(32, 32);
            this.btnFowardFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnFowardFile.TabIndex = 112;
            this.btnFowardFile.TabStop = false;
            this.btnFowardFile.Click += new System.EventHandler(this.btnFowardFile_Click);
            // 
            // btnForwardPlay
            // 
            this.btnForwardPlay.BackColor = System.Drawing.Color.LightCyan;
            this.btnForwardPlay.Image = SCPlayerControl.Properties.Resources.ForwardPlay;
            this.btnForwardPlay.Location = new System.Drawing.Point(220, 1);
            this.btnForwardPlay.Name = "btnForwardPlay";
            this.btnForwardPlay.Size = new System.Drawing.Size(32, 32);
            this.btnForwardPlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnForwardPlay.TabIndex = 111;
            this.btnForwardPlay.TabStop = false;
            this.btnForwardPlay.Click += new System.EventHandler(this.btnForwardPlay_Click);
            // 
            // btnForwardFrame
            // 
            this.btnForwardFrame.BackColor = System.Drawing.Color.LightCyan;
            this.btnForwardFrame.Image = SCPlayerControl.Properties.Resources.ForwardFrame;
            this.btnForwardFrame.Location = new System.Drawing.Point(184, 0);
            this.btnForwardFrame.Name = "btnForwardFrame";
            this.btnForwardFrame.Size = new System.Drawing.Size(32, 32);
            this.btnForwardFrame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnForwardFrame.TabIndex = 110;
            this.btnForwardFrame.TabStop = false;
            this.btnForwardFrame.Visible = false;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.LightCyan;
            this.btnStop.Image = SCPlayerControl.Properties.Resources.Stop;
            this.btnStop.Location = new System.Drawing.Point(149, 0);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(32, 32);
            this.btnStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnStop.TabIndex = 109;
            this.btnStop.TabStop = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnPause
            // 
            this.btnPause.BackColor = System.Drawing.Color.LightCyan;
            this.btnPause.Image = SCPlayerControl.Properties.Resources.Pause;
            this.btnPause.Location = new System.Drawing.Point(112, 0);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(32, 32);
            this.btnPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnPause.TabIndex = 108;
            this.btnPause.TabStop = false;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnReversePlay
            // 
            this.btnReversePlay.BackColor = System.Drawing.Color.LightCyan;
            this.btnReversePlay.Image = SCPlayerControl.Properties.Resources.ReversePlay;
            this.btnReversePlay.Location = new System.Drawing.Point(75, 0);
            this.btnReversePlay.Name = "btnReversePlay";
            this.btnReversePlay.Size = new System.Drawing.Size(32, 32);
            this.btnReversePlay.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnReversePlay.TabIndex = 107;
            this.btnReversePlay.TabStop = false;
            this.btnReversePlay.Click += new System.EventHandler(this.btnReversePlay_Click);
            // 
            // btnReverseFrame
            // 
            this.btnReverseFrame.BackColor = System.Drawing.Color.LightCyan;
            this.btnReverseFrame.Image = SCPlayerControl.Properties.Resources.ReverseFrame;
            this.btnReverseFrame.Location = new System.Drawing.Point(40, 0);
            this.btnReverseFrame.Name = "btnReverseFrame";
            this.btnReverseFrame.Size = new System.Drawing.Size(32, 32);
            this.btnReverseFrame.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnReverseFrame.TabIndex = 106;
            this.btnReverseFrame.TabStop = false;
            this.btnReverseFrame.Click += new System.EventHandler(this.btnReverseFrame_Click);
            // 
            // btnReverseFile
            // 
            this.btnReverseFile.BackColor = System.Drawing.Color.LightCyan;
            this.btnReverseFile.Image = SCPlayerControl.Properties.Resources.ReverseFile;
            this.btnReverseFile.Location = new System.Drawing.Point(3, 0);
            this.btnReverseFile.Name = "btnReverseFile";
            this.btnReverseFile.Size = new System.Drawing.Size(32, 32);
            this.btnReverseFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnReverseFile.TabIndex = 105;
            this.btnReverseFile.TabStop = false;
            this.btnReverseFile.Click += new System.EventHandler(this.btnReverseFile_Click);
            // 
            // pnlWatermarkOverlay
            // 
            this.pnlWatermarkOverlay.BackColor = System.Drawing.Color.LightCyan;
            this.pnlWatermarkOverlay.Controls.Add(this.btnWatermarkOverlay);
            this.pnlWatermarkOverlay.Location = new System.Drawing.Point(594, 21);
            this.pnlWatermarkOverlay.Name = "pnlWatermarkOverlay";
            this.pnlWatermarkOverlay.Size = new System.Drawing.Size(23, 37);
            this.pnlWatermarkOverlay.TabIndex = 98;
            this.pnlWatermarkOverlay.Visible = false;
            // 
            // btnWatermarkOverlay
            // 
            this.btnWatermarkOverlay.BackColor = System.Drawing.Color.LightCyan;
            this.btnWatermarkOverlay.Image = SCPlayerControl.Properties.Resources.setup;
            this.btnWatermarkOverlay.Location = new System.Drawing.Point(-11, -1);
            this.btnWatermarkOverlay.Name = "btnWatermarkOverlay";
            this.btnWatermarkOverlay.Size = new System.Drawing.Size(44, 37);
            this.btnWatermarkOverlay.TabIndex = 98;
            this.btnWatermarkOverlay.UseVisualStyleBackColor = false;
            this.btnWatermarkOverlay.Click += new System.EventHandler(this.btnWatermarkOverlay_Click);
            // 
            // PlaybackControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.pnlWatermarkOverlay);
            this.Controls.Add(this.pnltransport);
            this.Controls.Add(this.m_sbVideo);
            this.Controls.Add(this._transportBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PlaybackControls";
            this.Size = new System.Drawing.Size(639, 61);
            this.Load += new System.EventHandler(this.OnLoad);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ctrlPlaybackControls_Layout);
            this._transportBar.ResumeLayout(false);
            this._transportBar.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.pnltransport.ResumeLayout(false);
            this.pnltransport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnFowardFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnForwardPlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnForwardFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReversePlay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseFrame)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnReverseFile)).EndInit();
            this.pnlWatermarkOverlay.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton _btnReverseFile;
        private System.Windows.Forms.ToolStripButton _btnReverseFrame;
        private System.Windows.Forms.ToolStripButton _btnPause;
        private System.Windows.Forms.ToolStripButton _btnStop;
        private System.Windows.Forms.ToolStripButton _btnForwardFrame;
        private System.Windows.Forms.ToolStripButton _btnForwardPlay;
        private System.Windows.Forms.ToolStripButton _btnFowardFile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        public System.Windows.Forms.ToolStrip _transportBar;
        public System.Windows.Forms.HScrollBar m_sbVideo;
        public System.Windows.Forms.ToolStripLabel m_labelVideoDateTime;
        public System.Windows.Forms.ToolStripButton m_btnFullScreen;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripButton m_WatermarkOverlay;
        private System.Windows.Forms.ToolStripButton _btnReversePlay;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsDisplayCameraName;
        private System.Windows.Forms.ToolStripMenuItem tsDisplayDateTime;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsDialogColor;
        public System.Windows.Forms.ToolStripLabel tslblFrameNumber;
        private System.Windows.Forms.Panel pnltransport;
        private System.Windows.Forms.Panel pnlWatermarkOverlay;
        private System.Windows.Forms.Button btnWatermarkOverlay;
        private System.Windows.Forms.PictureBox btnReverseFile;
        private System.Windows.Forms.PictureBox btnReversePlay;
        private System.Windows.Forms.PictureBox btnReverseFrame;
        private System.Windows.Forms.PictureBox btnExport;
        private System.Windows.Forms.PictureBox btnFowardFile;
        private System.Windows.Forms.PictureBox btnForwardPlay;
        private System.Windows.Forms.PictureBox btnForwardFrame;
        private System.Windows.Forms.PictureBox btnStop;
        private System.Windows.Forms.PictureBox btnPause;
        public System.Windows.Forms.ToolStripButton m_btnSaveSpeed;
    }
}
