/*
 * Plays recorded camera video in a form, either from a server search by camera number and time
 * range or from files the user opens, where a .mm document is XML deserialized into a list of
 * VideoFile entries. The file-name constructor starts .mm playback at once. The camera/time
 * constructor only sets lookForVideo, and the player control's Load handler then runs the search
 * once the control exists. Both paths build VideoFile lists with frame offsets, pass them to the
 * PlaybackWrapper, set the scrub range to total frames minus one and call Play. Menu handlers
 * replay the cached document through StartMovieMakerPlayback whenever the camera, multi-window or
 * 360 options change, relying on the shared mmFile, m_document, listCameraNumbers and
 * selectedCameraID fields. Painted frames can become Bitmaps for OnNewFrame subscribers, either by
 * loading the bytes as an image or through a native decompression client held in m_VDWClientID.
 */
using BelriMex.Utilities;
using BelriMex.SmartCamHvr.RemoteClient;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Data;
using System.Runtime.InteropServices;
using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;
using SmartCamHvr.Remoting.WcfService;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;

using System.Windows.Forms;
using System.Xml.Serialization;
using BelriMex.Utility;

using BelriMex.UI;
using BelriMex.SmartCamHvr.Client.Data;

namespace DaldeLix
{
    /// <summary>
    /// Summary description for frmVideoRenderer.
    /// </summary>
    /// 
    public class frmPlayer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pack = 1 lays the fields out with no padding, giving 2 + 4 + 2 + 2 + 4 = 14 bytes.
        /// GetFrameImage relies on that size when it copies the header bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BITMAPFILEHEADER
        {
            public short bfType;
            public int bfSize;
            public short bfReserved1;
            public short bfReserved2;
            public int bfOffBits;
        };

        // Bitmap Info Header (Windows Version 3.1x)
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BITMAPINFOHEADER
        {
            /// <summary>
            /// Nine 4-byte ints and two 2-byte shorts make this header 40 bytes, which
            /// GetFrameImage adds to the file header size.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)] public int biSize; // = Marshal.SizeOf(DIB.bih)
            [MarshalAs(UnmanagedType.I4)] public int biWidth;
            [MarshalAs(UnmanagedType.I4)] public int biHeight;
            [MarshalAs(UnmanagedType.I2)] public short biPlanes;
            [MarshalAs(UnmanagedType.I2)] public short biBitCount;
            [MarshalAs(UnmanagedType.I4)] public int biCompression;
            [MarshalAs(UnmanagedType.I4)] public int biSizeImage;
            [MarshalAs(UnmanagedType.I4)] public int biXPelsPerMeter;
            [MarshalAs(UnmanagedType.I4)] public int biYPelsPerMeter;
            [MarshalAs(UnmanagedType.I4)] public int biClrUsed;
            [MarshalAs(UnmanagedType.I4)] public int biClrImportant;
        };

        /// <summary>
        /// Without a StructLayout attribute a C# struct is still laid out sequentially, so this is
        /// four consecutive bytes.
        /// </summary>
        public struct RGBQUAD
        {
            public byte rgbBlue;
            public byte rgbGreen;
            public byte rgbRed;
            public byte rgbReserved;
        };

        [StructLayout(LayoutKind.Sequential)]
        private class BITMAPINFO
        {
            public int biSize;
            public int biWidth;
            public int biHeight;
            public short biPlanes;
            public short biBitCount;
            public int biCompression;
            public int biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public int biClrUsed;
            public int biClrImportant;
            public int colors;
        }

        /// <summary>
        /// Signature for OnNewFrame. The bitmap passed may be null when a frame could not be
        /// decoded.
        /// </summary>
        public delegate void NewFrame(Bitmap frame);
        /// <summary>
        /// Raised from m_player_OnFramePainted, and only when something is subscribed, so frames
        /// are decoded only when there are subscribers.
        /// </summary>
        public event NewFrame OnNewFrame;

        /// <summary>
        /// Packed layout read from native memory by GetFrameImage. Its marshalled size is 14 + 40 +
        /// 4 plus the pointer size, which is 62 bytes in a 32-bit process and 66 in a 64-bit one.
        /// UpdateFrame adds that size to its buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct DIB
        {
            public BITMAPFILEHEADER bfh;
            public BITMAPINFOHEADER bih;
            public RGBQUAD rgbquad;
            public IntPtr bytes;
        };

        private enum MediaStatus
        {
            None = 0,
            Stopped = 1,
            Paused = 2,
            Running = 3
        };

        /// <summary>
        /// Values for biCompression. GetFrameImage writes 0, the same value as BI_RGB.
        /// </summary>
        public const long BI_RGB = 0L;
        public const long BI_RLE8 = 1L;
        public const long BI_RLE4 = 2L;
        public const long BI_BITFIELDS = 3L;
        public const long BI_JPEG = 4L;
        public const long BI_PNG = 5L;
        public const int BMP_MAGIC_COOKIE = 0x4D42;

        public static int PALETTE_SIZE = 1024;

        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsOpenVideoFile;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private PlaybackWrapper m_player;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem enable360ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableMultiwindowPlaybackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanADirectoryToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem showCameraToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allCamerasToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preserveAspectRatioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verifySignaturesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SavevideotoolStripMenuItem2;

        /// <summary>
        /// Builds the menus and the docked player control. The Save As Image, Image Viewer and most
        /// Options items start disabled and are switched on by enableMenuItems or by playback. Save
        /// Video stays hidden unless the camera/time constructor shows it. The player fills the
        /// area below the 24-pixel menu strip, and its Load event drives the deferred search.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPlayer));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsOpenVideoFile = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanADirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SavevideotoolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.enable360ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableMultiwindowPlaybackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showCameraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allCamerasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preserveAspectRatioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verifySignaturesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.m_player = new PlaybackWrapper();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsOpenVideoFile,
            this.toolStripMenuItem1,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(622, 24);
            this.menuStrip1.TabIndex = 109;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tsOpenVideoFile
            // 
            this.tsOpenVideoFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.scanADirectoryToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.SavevideotoolStripMenuItem2,
            this.imageViewerToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.tsOpenVideoFile.Name = "tsOpenVideoFile";
            this.tsOpenVideoFile.Size = new System.Drawing.Size(37, 20);
            this.tsOpenVideoFile.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // scanADirectoryToolStripMenuItem
            // 
            this.scanADirectoryToolStripMenuItem.Name = "scanADirectoryToolStripMenuItem";
            this.scanADirectoryToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.scanADirectoryToolStripMenuItem.Text = "Scan a directory...";
            this.scanADirectoryToolStripMenuItem.Click += new System.EventHandler(this.scanADirectoryToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.saveToolStripMenuItem.Text = "Save As Image";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // SavevideotoolStripMenuItem2
            // 
            this.SavevideotoolStripMenuItem2.Name = "SavevideotoolStripMenuItem2";
            this.SavevideotoolStripMenuItem2.Size = new System.Drawing.Size(167, 22);
            this.SavevideotoolStripMenuItem2.Text = "Save Video";
            this.SavevideotoolStripMenuItem2.Visible = false;
            this.SavevideotoolStripMenuItem2.Click += new System.EventHandler(this.SavevideotoolStripMenuItem2_Click);
            // 
            // imageViewerToolStripMenuItem
            // 
            this.imageViewerToolStripMenuItem.Enabled = false;
            this.imageViewerToolStripMenuItem.Name = "imageViewerToolStripMenuItem";
            this.imageViewerToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.imageViewerToolStripMenuItem.Text = "Image Viewer";
            this.imageViewerToolStripMenuItem.Click += new System.EventHandler(this.imageViewerToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enable360ToolStripMenuItem,
            this.enableMultiwindowPlaybackToolStripMenuItem,
            this.showToolStripMenuItem,
            this.showCameraToolStripMenuItem,
            this.preserveAspectRatioToolStripMenuItem,
            this.verifySignaturesMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(61, 20);
            this.toolStripMenuItem1.Text = "Options";
            // 
            // enable360ToolStripMenuItem
            // 
            this.enable360ToolStripMenuItem.CheckOnClick = true;
            this.enable360ToolStripMenuItem.Enabled = false;
            this.enable360ToolStripMenuItem.Name = "enable360ToolStripMenuItem";
            this.enable360ToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.enable360ToolStripMenuItem.Text = "Enable 360º Control";
            this.enable360ToolStripMenuItem.Click += new System.EventHandler(this.enable360ToolStripMenuItem_Click);
            // 
            // enableMultiwindowPlaybackToolStripMenuItem
            // 
            this.enableMultiwindowPlaybackToolStripMenuItem.CheckOnClick = true;
            this.enableMultiwindowPlaybackToolStripMenuItem.Enabled = false;
            this.enableMultiwindowPlaybackToolStripMenuItem.Name = "enableMultiwindowPlaybackToolStripMenuItem";
            this.enableMultiwindowPlaybackToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.enableMultiwindowPlaybackToolStripMenuItem.Text = "Enable Multiwindow Playback";
            this.enableMultiwindowPlaybackToolStripMenuItem.Click += new System.EventHandler(this.enableMultiwindowPlaybackToolStripMenuItem_Click);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Enabled = false;
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.showToolStripMenuItem.Text = "Show Notes";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // showCameraToolStripMenuItem
            // 
            this.showCameraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allCamerasToolStripMenuItem});
            this.showCameraToolStripMenuItem.Enabled = false;
            this.showCameraToolStripMenuItem.Name = "showCameraToolStripMenuItem";
            this.showCameraToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.showCameraToolStripMenuItem.Text = "Show camera";
            // 
            // allCamerasToolStripMenuItem
            // 
            this.allCamerasToolStripMenuItem.Name = "allCamerasToolStripMenuItem";
            this.allCamerasToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.allCamerasToolStripMenuItem.Text = "All Cameras";
            // 
            // preserveAspectRatioToolStripMenuItem
            // 
            this.preserveAspectRatioToolStripMenuItem.CheckOnClick = true;
            this.preserveAspectRatioToolStripMenuItem.Enabled = false;
            this.preserveAspectRatioToolStripMenuItem.Name = "preserveAspectRatioToolStripMenuItem";
            this.preserveAspectRatioToolStripMenuItem.Size = new System.Drawing.Size(232, 22);
            this.preserveAspectRatioToolStripMenuItem.Text = "Preserve Aspect Ratio";
            this.preserveAspectRatioToolStripMenuItem.Click += new System.EventHandler(this.preserveAspectRatioToolStripMenuItem_Click);
            // 
            // verifySignaturesMenuItem
            // 
            this.verifySignaturesMenuItem.CheckOnClick = true;
            this.verifySignaturesMenuItem.Name = "verifySignaturesMenuItem";
            this.verifySignaturesMenuItem.Size = new System.Drawing.Size(232, 22);
            this.verifySignaturesMenuItem.Text = "Verify Digital Signatures";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Select the directory which contains the video files";
            this.folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.folderBrowserDialog1.ShowNewFolderButton = false;
            // 
            // m_player
            // 
            this.m_player.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_player.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_player.IsDateTimeShown = true;
            this.m_player.IsForwardPlayIgnoredOneShot = false;
            this.m_player.IsPlayingTriggerVideoOnly = false;
            this.m_player.IsTriggerPlayProcessed = false;
            this.m_player.KeepAspectRatio = false;
            this.m_player.Location = new System.Drawing.Point(0, 24);
            this.m_player.Name = "m_player";
            this.m_player.playIFrameOnly = false;
            this.m_player.Size = new System.Drawing.Size(622, 463);
            this.m_player.SmartSearchFileCreated = false;
            this.m_player.SmartSearchFileReader = null;
            this.m_player.SmartSearchState = false;
            this.m_player.TabIndex = 110;
            this.m_player.totalFrames = 0;
            this.m_player.TriggerSearchFileReader = null;
            this.m_player.Load += new System.EventHandler(this.m_player_Load);
            // 
            // frmPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(622, 487);
            this.Controls.Add(this.m_player);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmPlayer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BelriMex Media Player";
            this.Move += new System.EventHandler(this.frmPlayer_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPlayer_FormClosing);
            this.Resize += new System.EventHandler(this.frmPlayer_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// Bounds saved before entering full screen. A width of 0 means nothing has been saved yet,
        /// and ViewFullScreen then skips the restore.
        /// </summary>
        private Point m_Normal_Location = new Point(0, 0);
        private Size m_Normal_Size = new Size(0, 0);
        /// <summary>
        /// Handle of the native decompression client. It is zero until UpdateFrame creates it from
        /// the first frame that is not of type 0x1200.
        /// </summary>
        private IntPtr m_VDWClientID = IntPtr.Zero;

        /// <summary>
        /// Filled only by the search path through AddVideoFile. SaveVideo and the Save Video menu
        /// read it.
        /// </summary>
        private List<VideoFile> m_listFiles = new List<VideoFile>();
        /// <summary>
        /// Scratch DIB that GetFrameImage overwrites from native memory. UpdateFrame uses only its
        /// marshalled size.
        /// </summary>
        private DIB m_pvData = new DIB();

        /// <summary>
        /// Protected dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose. The base call runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Initialization

        /// <summary>
        /// Opens the form for a local file. Show is called before the player events are wired so
        /// the player controls are visible at once, and any exception from Show is ignored.
        /// </summary>
        public frmPlayer(string fileName)
        {
            InitializeComponent();

            try
            {
                // make form visible to allow users to see pause button
                Show();
            }
            catch (Exception) { }

            // Both handlers are attached before any playback starts, so the first painted frame
            // and a full-size request are already routed.
            m_player.eventFullSize += new PlaybackWrapper.FullSizeChanged(player_eventFullSize);
            m_player.OnFramePainted += new PlaybackWrapper.FramePainted(m_player_OnFramePainted);
            // The scrub bar stays disabled until a file list has actually been opened.
            m_player.EnableBarControls(false);

            // The == comparison is ordinal and case-sensitive, so a name ending in ".MM" is not
            // treated as a document. For any other file the form opens empty with its controls
            // disabled.
            if (fileName != null && Path.GetExtension(fileName) == ".mm")
            {
                StartMovieMakerPlayback(fileName, false);
                // Stored so that a later StartVideoPlayback call reopens the same document.
                strDestFileName = fileName;
                enableMenuItems(true);
                refreshPlayer();
            }
        }

        /// <summary>
        /// Opens the form for a server search. Nothing is played here. The parameters are stored
        /// and lookForVideo makes m_player_Load run searchNplayVideo once the player control has
        /// loaded.
        /// </summary>
        public frmPlayer( int cameraNumber, DateTime videoStartTime, DateTime videoEndTime, DateTime scrollToPosition )
        {
            InitializeComponent();

            // A remote server needs a login before the player can reach its video. A local host
            // skips it.
            if (!BelriMex.Utilities.RemoteConnection.IsLocalHost)
            {
                m_player.Login(BelriMex.Utilities.RemoteConnection.ServerAddress);
            }

            m_player.eventFullSize += new PlaybackWrapper.FullSizeChanged( player_eventFullSize );
            m_player.OnFramePainted += new PlaybackWrapper.FramePainted( m_player_OnFramePainted );
            m_player.EnableBarControls( false );

            // The search path fills m_listFiles rather than a .mm document, so multi-window
            // playback, which reloads m_document, is kept off.
            enableMultiwindowPlaybackToolStripMenuItem.Enabled = false;

            _cameraNumber = cameraNumber;
            _videoStartTime = videoStartTime;
            _videoEndTime = videoEndTime;
            _scrollToPosition = scrollToPosition;

            // workaround for intermittent "Unable to add window (STATUS_ACCESS_VIOLATION exception)" errors.
            lookForVideo = true;
            // Save Video works from m_listFiles, which only the search path fills, so the item is
            // shown only for this constructor.
            SavevideotoolStripMenuItem2.Visible = true;
        }

        /// <summary>
        /// Calls all three player refresh methods in turn after playback starts.
        /// </summary>
        private void refreshPlayer()
        {
            m_player.Refresh();
            m_player.RefreshVideoWindow();
            m_player.RefreshVideoWindowEx();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Search parameters kept from the camera/time constructor until m_player_Load runs the
        /// search.
        /// </summary>
        private int _cameraNumber;
        private DateTime _videoStartTime;
        private DateTime _videoEndTime;
        private DateTime _scrollToPosition;
        /// <summary>
        /// Set only by the camera/time constructor and cleared after the single search in
        /// m_player_Load.
        /// </summary>
        private bool lookForVideo = false;

        /// <summary>
        /// Returns a manager for the current server address on each call. searchNplayVideo drops
        /// its reference after one Select.
        /// </summary>
        public static BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting.IVideoPlaybackManager GetVideoPlaybackManager()
        {
           return SmartCamHvrWcfClient.GetVideoPlaybackManager(BelriMex.Utilities.RemoteConnection.ServerAddress);
        }

        /// <summary>
        /// Using the specifed parameters, retrieve the appropriate video files and play them.
        /// </summary>
        private void searchNplayVideo()
        {
            // The wait cursor is reset at the end of the method, also after the catch, because
            // that catch does not rethrow.
            Cursor = Cursors.WaitCursor;

            try
            {
                // connect to the database.
                List<VideoPlayback> videoSearchResults = null;

                // create a dummy camera list, we don't use camera ID's in the repository searches anymore
                // maintaining the same interface keeps the search methods consistent.
                List<int> cameraList = new List<int>(1);
                // The camera number is converted to an ID first. If that conversion throws, the
                // raw number goes into the list instead and the search still runs.
                IVideoPlaybackManager repositoryManager = GetVideoPlaybackManager();

                try
                {
                    // dynamically convert the camera number to a GUID for database calls
                    cameraList.Add( repositoryManager.ConvertCameraNumberToCameraID( _cameraNumber ) );
                }
                catch
                {
                    // if the repository is not up then this will fail and the code below
                    // will attempt to reconnect.
                    cameraList.Add( _cameraNumber );
                }

                // retrieve records that fit the seach criteria
                videoSearchResults = repositoryManager.Select( _videoStartTime.ToUniversalTime(), _videoEndTime.ToUniversalTime(), cameraList, false, true );
                // Times are converted to UTC before Select. The manager reference is then released
                // because no further calls follow.
                repositoryManager = null;

                // Closing from here happens inside the player's Load event, so the user sees the
                // message and then the form goes away.
                if ( videoSearchResults.Count == 0 )
                {
                    MessageBox.Show( "No recorded video found for the specified search criteria.", Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    this.Close();
                }
                else
                {
                    // calculate file offsets
                    int offset = 0;
                    // offset ends as the sum of all frame counts. For example, files with 100, 250
                    // and 50 frames give 400, and the scroll maximum becomes 399.
                    int numFrames = 0;

                    // Each record's decimal VideoLength is converted to a double and passed on as
                    // the file length.
                    foreach ( VideoPlayback v in videoSearchResults )
                    {
                        // compute the video length in milliseconds
                        double length = Decimal.ToDouble( v.VideoLength );

                        // add the file to the list of files to play
                        numFrames = v.FrameCount;
                        offset += numFrames;

                        // The return value is not checked. A file whose VideoFile constructor
                        // throws is simply left out of m_listFiles.
                        AddVideoFile( v.FileID, v.CameraID, v.CameraSampleType, Preferences.GetCameraResolution( v.CameraResolution ), v.FileName, v.StartDate, length, numFrames, v.CameraName, v.CameraVendorDesc, v.IsGrandEye );
                    }

                    // Play starts only if at least one file was added. Otherwise the form reports
                    // it and closes.
                    if ( m_listFiles.Count > 0 )
                    {
                        // The player's total frame count and the scrub bar range both come from
                        // the summed frame counts.
                        m_player.totalFrames = offset;

                        // set the scrub bar scroll range
                        m_player.SetScrollMax( offset - 1 );
                        m_player.SetScrollStep( 1 );

                        // enable control buttons for the player
                        m_player.EnableBarControls( true );

                        // start a new video file cache and attach the list of playable video files to the player
                        m_player.OpenVideoFiles( m_listFiles );

                        // DateTime.MinValue means no start position was given, so playback starts
                        // at the beginning.
                        if ( _scrollToPosition > DateTime.MinValue )
                        {
                            // scroll to the video record position passed in through the constructor
                            m_player.Scroll2Position( _scrollToPosition );
                        }

                        // begin play back
                        m_player.Play();
                        // Refresh and enable the menus only after Play, once the video window has
                        // content.
                        this.refreshPlayer();
                        enableMenuItems( true );
                    }
                    else
                    {
                        // no video files to play, close the dialog
                        MessageBox.Show( "No video file found for the specified search criteria.", Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                        this.Close();
                    }
                }
            }
            catch ( Exception e )
            {
                // Any failure in the search, including a failed Select, is shown to the user and
                // the form closes.
                MessageBox.Show( "Error occurred:\n " + e.Message, Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error );
                this.Close();
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Add video file to queue to play
        /// </summary>
        private bool AddVideoFile( decimal iFileID, int iCameraID, eSampleType iCameraSampleType, Size iCameraResolution, string strFileName, DateTime dtStart, double nLength, int nFrames, string strCameraName, string strCameraVendorDesc, bool isGrandEye )
        {
            // Each new file's offset is the previous file's offset plus its frame count. For
            // 100-frame then 250-frame files the offsets are 0, 100, then 350 for a third file.
            // Returns false and leaves the list unchanged if the VideoFile constructor throws.
            bool isSuccess = false;
            VideoFile oFile = null;
            int iOffset = 0;

            if ( m_listFiles.Count > 0 )
            {
                iOffset = ( m_listFiles[m_listFiles.Count - 1].Offset ) + ( m_listFiles[m_listFiles.Count - 1].Frames );
            }

            try
            {
                // The 0 argument sits in the position where StartMovieMakerPlayback passes
                // SmartSearchFileOffset.
                oFile = new VideoFile( iFileID, iCameraID, iCameraSampleType, iCameraResolution, strFileName, iOffset, dtStart, nLength, nFrames, strCameraName, 0, strCameraVendorDesc, isGrandEye );
                isSuccess = true;
            }
            catch
            {
            }

            if ( isSuccess )
            {
                m_listFiles.Add( oFile );
            }

            return ( isSuccess );
        }

        /// <summary>
        /// Decoding runs only when OnNewFrame has subscribers. The frame type is traced for every
        /// painted frame either way.
        /// </summary>
        private void m_player_OnFramePainted( byte[] pFrame, MpegFrames mpeg_frame )
        {
            if ( OnNewFrame != null )
            {
                Bitmap frame = this.UpdateFrame( pFrame, mpeg_frame );
                OnNewFrame( frame );
            }
            System.Diagnostics.Trace.WriteLine( "Frame Type: " + mpeg_frame.nFrameType );
        }

        /// <summary>
        /// Turns a painted frame into a Bitmap in one of two ways. Frames of type 0x1200 are loaded
        /// directly as an image from the byte array. Other types go through the native
        /// decompression client. The first such frame creates the client, and later frames are
        /// copied to unmanaged memory, decoded and fetched back as bitmap bytes. Inner failures are
        /// logged and give null, while outer failures are logged and rethrown.
        /// </summary>
        private Bitmap UpdateFrame( byte[] pFrame, MpegFrames mpeg_frame )
        {
            int nOffset = 0;
            IntPtr gch = IntPtr.Zero;
            int iFrameType;

            Bitmap iImage = null;
            System.IO.MemoryStream ms = null;

            try
            {
                iFrameType = (int)(mpeg_frame.nFrameType);

                // The unmanaged buffer is allocated before the branch, for both frame types, and
                // freed in the finally block whatever happens.
                gch = Marshal.AllocHGlobal( (int)(mpeg_frame.nVideoFrameSize) );

                if ( mpeg_frame.nFrameType == 0x1200 )
                {
                    // A zero-length frame of this type yields null without trying to decode it.
                    if ( mpeg_frame.nVideoFrameSize > 0 )
                    {
                        try
                        {
                            ms = new System.IO.MemoryStream( pFrame );
                            using ( Image img = Image.FromStream( ms ) )
                            {
                                // The copy gives a Bitmap that no longer depends on the
                                // MemoryStream disposed below.
                                iImage = new Bitmap( img );
                            }
                        }
                        catch( Exception excep )
                        {
                            CLogFile.Log( excep );
                        }
                        finally
                        {
                            if ( ms != null )
                            {
                                ms.Flush();
                                ms.Dispose();
                            }
                        }
                    }
                }
                else
                {
                    bool bRetVal = false;
                    // The first frame that is not of type 0x1200 creates the client instead of
                    // being decoded. bRetVal stays false, so no bitmap is returned for that frame.
                    if ( m_VDWClientID == IntPtr.Zero )
                    {
                        nOffset = (int)mpeg_frame.nVideoFrameOffset;

                        // The frame data for initialization is read starting at the frame's own
                        // nVideoFrameOffset within pFrame.
                        m_VDWClientID = Utilities.VideoDecompressionWrapperLib_InitDrawing( 999, pFrame, nOffset, 0, 0, iFrameType, true );
                    }
                    else
                    {
                        // The native update takes a pointer, so the frame bytes are copied into
                        // the unmanaged buffer first.
                        Marshal.Copy( pFrame, 0, gch, (int)mpeg_frame.nVideoFrameSize );
                        bRetVal = Utilities.VideoDecompressionWrapperLib_UpdateFrame( m_VDWClientID, gch, (int)mpeg_frame.nVideoFrameSize, iFrameType, true );
                    }
                    try
                    {
                        if ( bRetVal )
                        {
                            // The starting values are replaced by the out parameters from the
                            // client.
                            int nWidth = 352, nHeight = 240;

                            Utilities.VideoDecompressionWrapperLib_GetWidthHeight( m_VDWClientID, out nWidth, out nHeight );

                            // height x width x 3 ( bpp ) + DIB structure + 1
                            uint bitmaplength = (uint)(nWidth * nHeight * 3 + Marshal.SizeOf( m_pvData ) + 1);
                            byte[] iBytes = new byte[bitmaplength];

                            uint written_length = 0;
                            // Only the number of bytes the client reports as written goes into the
                            // stream.
                            written_length = Utilities.VideoDecompressionWrapperLib_GetBitmap( m_VDWClientID, iBytes, bitmaplength, nWidth, nHeight );

                            ms = new System.IO.MemoryStream();
                            ms.Write( iBytes, 0, (int)written_length);

                            ms.Flush();
                            // The position is moved back to the start so the Bitmap constructor
                            // reads from the first byte just written.
                            ms.Position = 0;

                            // The decoded image is copied, so the bitmap outlives the stream.
                            using ( Bitmap decoded = new Bitmap( ms ) )
                            {
                                iImage = new Bitmap( decoded );
                            }
                            ms.Close();
                            ms.Dispose();
                        }
                    }
                    catch( Exception eee )
                    {
                        // A decode failure is logged and leaves iImage null, so subscribers
                        // receive null for this frame.
                        CLogFile.Log( eee );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Outer failures, such as a failed allocation, are logged and passed on to
                // m_player_OnFramePainted, so OnNewFrame is not raised for that frame.
                CLogFile.Log( ex );
                throw ex;
            }
            finally
            {
                if ( gch != IntPtr.Zero )
                {
                    Marshal.FreeHGlobal( gch );
                }
            }

            // Both branches build a bitmap of its own, independent of the frame's stream.
            return iImage;
        }

        /// <summary>
        /// Reads a DIB at a native pointer and rewrites its info header as 24-bit uncompressed. It
        /// writes the header back to the same memory, then copies the two headers plus the pixel
        /// bytes that follow them and loads them as an image. The file header is used exactly as
        /// the native side wrote it. Throws on a zero pointer and on a zero image size.
        /// </summary>
        public Bitmap GetFrameImage( IntPtr ptrstruct )
        {
            if ( ptrstruct == IntPtr.Zero )
            {
                throw new Exception( "Invalid frame " );
            }
            m_pvData = (DIB)Marshal.PtrToStructure( ptrstruct, m_pvData.GetType() );
            // we need to format compatible bitmap format
            m_pvData.bih.biBitCount = 24;
            // Math.Abs keeps the size positive when the height is negative. A 320x-240 frame gives
            // 230400 bytes, and the copy below is 14 + 40 + 230400 = 230454 bytes.
            m_pvData.bih.biSizeImage = Math.Abs( m_pvData.bih.biWidth * m_pvData.bih.biHeight * 3 );
            m_pvData.bih.biPlanes = 1;
            m_pvData.bih.biBitCount = 24;
            m_pvData.bih.biCompression = 0;
            m_pvData.bih.biXPelsPerMeter = 0;
            m_pvData.bih.biYPelsPerMeter = 0;
            m_pvData.bih.biClrUsed = 0;
            m_pvData.bih.biClrImportant = 0;

            // A zero width or height gives a size of 0 and stops here before any copy.
            if ( m_pvData.bih.biSizeImage < 1 )
            {
                throw new Exception( "Exception in GetBitmap" );
            }
            // The modified header is written back so the bytes copied from ptrstruct carry the
            // 24-bit settings.
            Marshal.StructureToPtr( m_pvData, ptrstruct, true );
            byte[] b =
                new byte[
                    Marshal.SizeOf( m_pvData.bfh ) + Marshal.SizeOf( m_pvData.bih ) +
                    m_pvData.bih.biSizeImage ];
            Marshal.Copy( ptrstruct, b, 0, b.Length );

            BinaryWriter bw = new BinaryWriter( new MemoryStream() );
            bw.Write( b );
            bw.Flush();
            bw.BaseStream.Position = 0;

            // The image is copied before the stream is closed, as a bitmap needs its stream.
            Bitmap bmp;
            // The copy lets the stream be closed while the returned Bitmap stays usable.
            using ( Image img = Image.FromStream( bw.BaseStream ) )
            {
                bmp = new Bitmap( img );
            }
            bw.Close();

            return bmp;
        }

        /// <summary>
        /// Returns the same instance when the source is null or already the requested size, so
        /// callers cannot assume they got a new bitmap to dispose. Otherwise the whole source is
        /// stretched onto a new 24bpp canvas, for example 704x480 to 352x240. Aspect ratio is not
        /// preserved.
        /// </summary>
        public static Bitmap ResizeImage( Bitmap srcBitmap, int width, int height )
        {
            if ( srcBitmap == null || ( width == srcBitmap.Width && height == srcBitmap.Height ) )
            {
                return srcBitmap;
            }

            Bitmap newBitmap = new Bitmap( width, height, PixelFormat.Format24bppRgb );
            Graphics graphics = Graphics.FromImage( newBitmap );

            graphics.DrawImage( srcBitmap, new RectangleF( 0, 0, width, height ),
                new RectangleF( 0, 0, srcBitmap.Width, srcBitmap.Height ),
                GraphicsUnit.Pixel );
            graphics.Dispose();

            return (newBitmap);
        }

        /// <summary>
        /// Marshals the object into a temporary unmanaged block of Marshal.SizeOf bytes and copies
        /// them out. A BITMAPFILEHEADER gives 14 bytes. The block is freed before returning.
        /// </summary>
        private byte[] StructureToByteArray( object obj )
        {
            int nLen = Marshal.SizeOf( obj );
            byte[] bytArr = new byte[nLen];
            IntPtr ptrObj = Marshal.AllocHGlobal( nLen );
            Marshal.StructureToPtr( obj, ptrObj, true );
            Marshal.Copy( ptrObj, bytArr, 0, nLen );
            Marshal.FreeHGlobal( ptrObj );
            return bytArr;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// The player is shut down first. The native decompression client is destroyed only when
        /// IsLabOn is set. All exceptions are swallowed, so they cannot stop the form from closing.
        /// </summary>
        private void frmPlayer_FormClosing( object sender, FormClosingEventArgs e )
        {
            try
            {
                m_player.Shutdown();

                if ( this.IsLabOn )
                {
                    if ( m_VDWClientID != IntPtr.Zero )
                    {
                        try
                        {
                            Utilities.VideoDecompressionWrapperLib_Destroy( m_VDWClientID );
                        }
                        catch ( Exception excep )
                        {
                            CLogFile.Log( excep );
                        }
                    }

                    // The handle is cleared so it is not used again after being destroyed.
                    m_VDWClientID = IntPtr.Zero;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Will be called at every time when user change window size
        /// </summary>
        private void player_eventFullSize()
        {
            // Every full-size request from the player toggles between full screen and the saved
            // bounds.
            ViewFullScreen();
        }

        /// <summary>
        /// True while the form covers the primary screen. It is toggled only in ViewFullScreen.
        /// </summary>
        private bool m_bFullScreen;

        /// <summary>
        /// Entering full screen saves the current bounds and places the form at 0,0 with the
        /// primary screen's size, for example 1920x1080. Leaving restores the saved bounds only if
        /// a width was stored. The player is refreshed either way.
        /// </summary>
        private void ViewFullScreen()
        {
            if ( m_bFullScreen )
            {
                m_bFullScreen = false;
                if ( m_Normal_Size.Width != 0 )
                {
                    Location = m_Normal_Location;
                    Size = m_Normal_Size;
                }
            }
            else
            {
                m_Normal_Location = this.Location;
                m_Normal_Size = this.Size;
                m_bFullScreen = true;

                this.Location = new Point( 0, 0 );
                this.Size = new Size( Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height );
            }

            m_player.Refresh();
            m_player.RefreshVideoWindow();
        }

        /// <summary>
        /// Move playing window
        /// </summary>
        private void frmPlayer_Move( object sender, System.EventArgs e )
        {
            // The video window is redrawn whenever the form moves, as it is for a resize below.
            m_player.Refresh();
            m_player.RefreshVideoWindow();
        }

        /// <summary>
        /// On size changed, redraw playing area
        /// </summary>
        private void frmPlayer_Resize( object sender, System.EventArgs e )
        {
            m_player.Refresh();
            m_player.RefreshVideoWindow();
        }

        #endregion

        #region Child control events

        /// <summary>
        /// File name to save captured image
        /// </summary>
        string strDestFileName;
        /// <summary>
        /// Image for editor
        /// </summary>
        System.Drawing.Bitmap m_bmpForViewer;
        /// <summary>
        /// Turned on by the multi-window menu item and forced off when a single non-.mm file is
        /// played.
        /// </summary>
        bool m_multiwindow = false;
        bool m_360 = false;
        /// <summary>
        /// Notes of the loaded document, shown by the Show Notes item.
        /// </summary>
        string m_notes;
        /// <summary>
        /// Path of the document cached in mmFile. The option handlers pass it back to
        /// StartMovieMakerPlayback.
        /// </summary>
        string m_document;

        /// <summary>
        /// Start video playback from a direct show video file
        /// </summary>
        /// <param name="CameraStreamType">Index of camera stream type</param>
        private void StartVideoPlayback( int CameraStreamType )
        {
            if ( strDestFileName.Length == 0 )
            {
                return;
            }

            // StartMovieMakerPlayback sets the notes again only when it loads a document different
            // from the cached one.
            m_notes = null;
            showToolStripMenuItem.Enabled = false;

            if ( Path.GetExtension( this.strDestFileName ) == ".mm" )
            {
                showCameraToolStripMenuItem.Enabled = true;
                StartMovieMakerPlayback( strDestFileName, enable360ToolStripMenuItem.Enabled && enable360ToolStripMenuItem.Checked );
            }
            else
            {
                // A single file is always played in one window. Multi-window and 360 need a .mm
                // document.
                m_player.SetLayout( 1 );
                m_multiwindow = false;
                enableMultiwindowPlaybackToolStripMenuItem.Checked = false;
                enableMultiwindowPlaybackToolStripMenuItem.Enabled = false;
                showCameraToolStripMenuItem.Enabled = false;
                enable360ToolStripMenuItem.Enabled = false;

                VideoFile oFile = new VideoFile();
                oFile.FileName = this.strDestFileName;
                oFile.CameraResolution = new Size( 640, 480 );
                oFile.CameraSampleType = (eSampleType)CameraStreamType;

                // The previous playback is shut down before the new file is opened.
                m_player.Shutdown();

                if ( !m_player.OpenVideoFiles( oFile ) )
                {
                    MessageBox.Show( "Error opening video file", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                }
                // Update Scroll bar

                m_player.SetScrollMax( m_player.totalFrames - 1 );
                m_player.SetScrollStep( 1 );
                m_player.EnableBarControls( true );
                m_player.Play();
            }
        }

        /// <summary>
        /// Returns null for an empty name. The XmlSerializer is given VideoFile as an extra known
        /// type for the video list. Exceptions from opening or deserializing reach the caller.
        /// </summary>
        private MovieMakerFile OpenMovieMakerDocument( string fileName )
        {
            // Check to see a file was retrieved.
            if ( fileName == string.Empty )
            {
                return null;
            }

            // Create a file stream
            FileStream myFileStream = System.IO.File.Open( fileName, FileMode.Open, FileAccess.Read );

            if ( myFileStream == null )
            {
                MessageBox.Show( "Can't open the file!", "Error" );
                return null;
            }

            // Create the serializer
            XmlSerializer mySerializer = new XmlSerializer( typeof( MovieMakerFile ), new System.Type[] { typeof( VideoFile ) } );

            // Deserialize the file and close the stream
            MovieMakerFile file = (MovieMakerFile)mySerializer.Deserialize( myFileStream );
            myFileStream.Close();

            return file;
        }

        /// <summary>
        /// Cached document. It is reused while m_document still matches the requested path.
        /// </summary>
        MovieMakerFile mmFile;

        /// <summary>
        /// Loads the document if it is not cached and rebuilds the camera menu. It then builds the
        /// play list, which can be filtered by the selected camera and is limited to files inside
        /// the document folder and, optionally, to signed files. Next it chooses the window layout
        /// and opens the list with the player. The 360 flag is stamped on every file it plays.
        /// </summary>
        private void StartMovieMakerPlayback( string fileName, bool isGrandEye )
        {
            // The document is read and the camera menu rebuilt only when nothing is cached or a
            // different path is given. Option changes on the same document skip this block.
            if (mmFile == null || m_document != fileName)
            {
                mmFile = OpenMovieMakerDocument( fileName );

                // When loading fails, the player keeps playing whatever it had.
                if ( mmFile == null )
                {
                    return;
                }

                m_document = fileName;

                m_notes = mmFile.Notes;

                if ( m_notes != null && m_notes.Length > 0 )
                {
                    showToolStripMenuItem.Enabled = true;
                }

                // Rebuilt from scratch. Tag -1 marks "All Cameras", and each camera item carries
                // its CameraID as an int for showCameraEventHandler.
                showCameraToolStripMenuItem.DropDownItems.Clear();
                ToolStripMenuItem cameraItem = (ToolStripMenuItem)showCameraToolStripMenuItem.DropDownItems.Add( "All Cameras", null, new EventHandler( showCameraEventHandler ) );
                cameraItem.Checked = false;
                cameraItem.Tag = -1;
                selectedCameraID = -1;
                listCameraNumbers.Clear();

                int n = 1;

                // One item is added per distinct CameraID, in order of first appearance in
                // VideoList. listCameraNumbers keeps that same order for the multi-window slots.
                foreach ( VideoFile vf in mmFile.VideoList )
                {
                    if ( !listCameraNumbers.Contains( vf.CameraID ) )
                    {
                        listCameraNumbers.Add( vf.CameraID );
                        cameraItem = (ToolStripMenuItem)showCameraToolStripMenuItem.DropDownItems.Add( vf.CameraName, null, new EventHandler( showCameraEventHandler ) );
                        cameraItem.Tag = vf.CameraID;

                        // The first camera starts selected, so a newly loaded document plays that
                        // camera alone in single-window mode rather than all cameras.
                        if ( n == 1 )
                        {
                            cameraItem.Checked = true;
                            selectedCameraID = vf.CameraID;
                        }

                        n++;
                    }
                }
            }

            List<VideoFile> list2play = new List<VideoFile>();
            List<VideoFile> limitedList = null;

            // The old playback is stopped before the new list is built, so a later early return
            // leaves nothing playing.
            m_player.Shutdown();
            m_player.RefreshVideoWindowEx();

            int totalFrames = 0;
            bool allSigned = true;

            // Files must match the selected camera, unless all cameras or multi-window is in
            // effect. Files with 0 or 1 frames are skipped.
            foreach ( VideoFile vobject in mmFile.VideoList.Where( v => ( v.CameraID == selectedCameraID || selectedCameraID == -1 || m_multiwindow ) && v.Frames > 1 ) )
            {
                // A copy is made so that rewriting FileName and Offset does not change the cached
                // mmFile.
                VideoFile newFile = new VideoFile( vobject.FileID, vobject.CameraID, vobject.CameraSampleType, vobject.CameraResolution, vobject.FileName, vobject.Offset, vobject.StartAt, vobject.Length, vobject.Frames, vobject.CameraName, vobject.SmartSearchFileOffset, vobject.CameraVendorDesc, isGrandEye );
                string documentFolder = Path.GetDirectoryName( fileName );
                // Stored names are relative to a folder named after the document inside the
                // document's own folder. For example, folder F, name N and file x.m4v give
                // F\N\x.m4v.
                newFile.FileName = string.Format( "{0}\\{1}\\{2}", documentFolder, mmFile.Name, vobject.FileName );

                // A name that resolves outside the document folder, for example through ".."
                // segments, is skipped and its frames are not counted.
                if ( !IsPathInsideFolder( newFile.FileName, documentFolder ) )
                {
                    continue;
                }

                totalFrames += vobject.Frames;

                if ( verifySignaturesMenuItem.Checked )
                {
                    // Once one file fails, && short-circuits and VerifyFile is not called for the
                    // remaining files.
                    allSigned = allSigned && CryptoHelper.VerifyFile( newFile.FileName );
                }

                // Each file's offset is the total frames of the earlier files of the same camera
                // in the list. Camera 5 files of 100 and 200 frames get offsets 0 and 100, while a
                // camera 7 file gets 0.
                int offset = 0;

                for ( int i = 0 ; i < list2play.Count ; i++ )
                {
                    if ( list2play[i].CameraID == newFile.CameraID )
                    {
                        offset += list2play[i].Frames;
                    }
                }
                newFile.Offset = offset;
                list2play.Add( newFile );
            }

            // Asks only when verification is on and some file failed. Answering No returns with
            // the player already shut down.
            if ( verifySignaturesMenuItem.Checked && !allSigned && MessageBox.Show( "One or more video files do not contain valid cryptographic signatures.  Play anyway?", "BelriMex Media Player", MessageBoxButtons.YesNo ) == DialogResult.No )
            {
                return;
            }

            if ( m_multiwindow )
            {
                // Counts every distinct camera in the document, not only those left after
                // filtering.
                int numCameras = listCameraNumbers.Count;

                // Layout by camera count: 1 gives 1, 2 to 4 give 2, 5 to 9 give 3, and 10 to 16
                // give 4.
                if ( numCameras == 1 )
                {
                    m_player.SetLayout( 1 );
                }
                else if ( numCameras > 1 && numCameras < 5 )
                {
                    m_player.SetLayout( 2 );
                }
                else if ( numCameras > 4 && numCameras < 10 )
                {
                    m_player.SetLayout( 3 );
                }
                else if ( numCameras > 9 && numCameras < 17 )
                {
                    m_player.SetLayout( 4 );
                }
                else
                {
                    // With more than 16 cameras, only the first 16 in listCameraNumbers get
                    // windows, and limitedList collects just their files.
                    MessageBox.Show( this, "There are more then 16 cameras in the file. You can only view the first 16 in multi-window, use single window playback for the rest.", "DaldeLix", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    m_player.SetLayout( 4 );
                    numCameras = 16;
                    limitedList = new List<VideoFile>();
                }

                // Each window gets a camera. The name comes from the first list entry of that
                // camera, or stays "Dummy" when all its files were filtered out.
                for ( int i = 0 ; i < numCameras ; i++ )
                {
                    string cameraName = "Dummy";

                    for ( int j = 0 ; j < list2play.Count ; j++ )
                    {
                        if ( list2play[j].CameraID == listCameraNumbers[i] )
                        {
                            cameraName = list2play[j].CameraName;

                            if ( limitedList != null )
                            {
                                // Adds all files of this camera once, because the loop breaks
                                // right after.
                                limitedList.AddRange( list2play.FindAll( item => item.CameraID == list2play[j].CameraID ) );
                            }
                            break;
                        }
                    }

                    m_player.SetWindowCamera( (short)i, listCameraNumbers[i], cameraName );
                }

                if ( limitedList != null )
                {
                    list2play = limitedList;
                    // The scroll range is recomputed from the limited list only.
                    totalFrames = list2play.Sum( item => item.Frames );
                }
            }
            else
            {
                m_player.SetLayout( 1 );
            }

            // Multi-window is only offered when the document has more than one camera.
            enableMultiwindowPlaybackToolStripMenuItem.Enabled = listCameraNumbers.Count > 1;
            showCameraToolStripMenuItem.Enabled = listCameraNumbers.Count > 1 && !enableMultiwindowPlaybackToolStripMenuItem.Checked;

            bool bOpened;

            if ( m_multiwindow )
            {
                // Pass the list to the player
                list2play.Sort( new Comparison<VideoFile>( CompareByTime ) );
                bOpened = m_player.OpenVideoFiles( list2play );
            }
            else
            {
                // Single-window groups files by camera and then by start time. OrderBy is stable,
                // so ties keep their list order.
                list2play = list2play.OrderBy( cam => cam.CameraID ).ThenBy( cam => cam.StartAt ).ToList();
                bOpened = m_player.OpenVideoFilesEx( list2play );
            }

            // On failure, the scroll range and controls are left as they were.
            if ( !bOpened )
            {
                MessageBox.Show( "Error opening video file", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                return;
            }
            // With no files left, totalFrames is 0 and the maximum becomes -1.
            m_player.SetScrollMax( totalFrames - 1 );
            m_player.SetScrollStep( 1 );
            m_player.EnableBarControls( true );
            m_player.Play();
        }

        /// <summary>
        /// Resolves both paths with GetFullPath and compares them case-insensitively. A single
        /// separator is appended to the folder, so folder "docs" does not accept "docs2\x". A null
        /// or empty folder means the current directory. Any exception from path resolution gives
        /// false.
        /// </summary>
        private static bool IsPathInsideFolder( string path, string folder )
        {
            try
            {
                string fullFolder = Path.GetFullPath( string.IsNullOrEmpty( folder ) ? "." : folder )
                    .TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath( path );
                return fullPath.StartsWith( fullFolder, StringComparison.OrdinalIgnoreCase );
            }
            catch ( Exception )
            {
                return false;
            }
        }

        List<int> listCameraNumbers = new List<int>();
        /// <summary>
        /// -1 means all cameras. Otherwise it is the CameraID from the checked camera menu item.
        /// </summary>
        int selectedCameraID = -1;

        /// <summary>
        /// Reads the camera from the item's Tag and moves the check mark to that item. It then
        /// replays the same document, which is cached, so the menu is not rebuilt.
        /// </summary>
        private void showCameraEventHandler( Object o, EventArgs a )
        {
            ToolStripMenuItem cameraItem = (ToolStripMenuItem)o;
            selectedCameraID = (int)cameraItem.Tag;

            foreach ( ToolStripMenuItem cItem in showCameraToolStripMenuItem.DropDownItems )
            {
                cItem.Checked = false;
            }
            cameraItem.Checked = true;

            StartMovieMakerPlayback( m_document, enable360ToolStripMenuItem.Enabled && enable360ToolStripMenuItem.Checked );
        } //showCameraEventHandler

        /// <summary>
        /// Orders by StartAt: 1 if later, -1 if earlier, 0 if equal.
        /// </summary>
        private static int CompareByTime( VideoFile v1, VideoFile v2 )
        {
            if ( v1.StartAt > v2.StartAt )
            {
                return 1;
            }
            else if ( v1.StartAt < v2.StartAt )
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Pauses first so the frame number read from GetFrame matches the frame written by
        /// SaveJpeg.
        /// </summary>
        private bool SaveCurrentFrame( string strFileName, int nWidth, int nHeight )
        {
            // get current frame
            m_player.Pause();
            Cursor = Cursors.WaitCursor;
            bool isSaved = m_player.SaveJpeg( strFileName, (int)m_player.GetFrame() );
            Cursor = Cursors.Default;

            return (isSaved);
        }

        #endregion

        /// <summary>
        /// Pauses, asks for a target and deletes any existing file, ignoring errors. Playback
        /// resumes only after a successful save, so a failure leaves the video paused. The outer
        /// catch only restores the cursor.
        /// </summary>
        private void saveToolStripMenuItem_Click( object sender, EventArgs e )
        {
            try
            {

                m_player.Pause(); // pause video play
                saveFileDialog1.DefaultExt = "jpg";
                saveFileDialog1.AddExtension = true;
                saveFileDialog1.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
                // FilterIndex is 1-based, so 2 preselects the JPEG entry.
                saveFileDialog1.FilterIndex = 2;
                if ( saveFileDialog1.ShowDialog() != DialogResult.OK ) return;

                try
                {
                    File.Delete( saveFileDialog1.FileName );
                }
                catch
                {
                }

                if ( this.SaveCurrentFrame( saveFileDialog1.FileName, 0, 0 ) )
                {
                    System.Windows.Forms.MessageBox.Show( "Image saved successfully.", null, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information );
                    m_player.Play();
                }
                else
                {
                    MessageBox.Show( "Error saving image.", null, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation );
                }
            }
            catch
            {
                Cursor = Cursors.Default;
            }
        }

        private void openToolStripMenuItem_Click( object sender, System.EventArgs e )
        {
            m_player.Pause(); // pause video play
            // Login(null) is called before choosing a local file. FilterIndex 3 preselects the
            // combined .mm/.m4v filter.
            m_player.Login(null);
            openFileDialog1.FileName = "";
            openFileDialog1.DefaultExt = "mm";
            openFileDialog1.Filter = "BelriMex Video File (*.mm)|*.mm|BelriMex Video File (*.m4v)|*.m4v*|BelriMex Video File(*.mm;*.m4v)|*.mm;*.m4v";
            openFileDialog1.FilterIndex = 3;

            if ( openFileDialog1.ShowDialog() != DialogResult.OK )
            {
                return;
            }
            this.strDestFileName = openFileDialog1.FileName;

            enableMenuItems( true );
            StartVideoPlayback( (int)eSampleType.CC_SAMPLETYPE_MPEG4 );
        }

        /// <summary>
        /// Toggles the Image Viewer, Save As Image, 360 and Preserve Aspect Ratio items together.
        /// </summary>
        private void enableMenuItems( bool enable )
        {
            imageViewerToolStripMenuItem.Enabled = enable;
            saveToolStripMenuItem.Enabled = enable;
            enable360ToolStripMenuItem.Enabled = enable;
            preserveAspectRatioToolStripMenuItem.Enabled = enable;
        }

        /// <summary>
        /// Image Viewer
        /// </summary>
        private void imageViewerToolStripMenuItem_Click( object sender, System.EventArgs e )
        {
            m_player.Pause(); // pause video play

            if ( m_bmpForViewer != null )
            {
                m_bmpForViewer.Dispose();
                m_bmpForViewer = null;
            }
            try
            {
                // The viewer's image goes through a fixed file in the temp folder, which is
                // overwritten on each use.
                string imageFile = Path.Combine( Path.GetTempPath(), "ImageEditor.jpg" );
                if ( File.Exists( imageFile ) )
                {
                    File.Delete( imageFile );
                }

                this.SaveCurrentFrame( imageFile, 0, 0 );
                m_bmpForViewer = new Bitmap( imageFile );
            }
            catch
            {
                Cursor = Cursors.Default;
            }

            if ( m_bmpForViewer != null )
            {
                frmImageEditor dlgImageEditor = new frmImageEditor( m_bmpForViewer );
                dlgImageEditor.ShowDialog();
                dlgImageEditor.Dispose();
            }
        }

        /// <summary>
        /// The item can only be clicked while enabled, so only Checked is passed here.
        /// </summary>
        private void enable360ToolStripMenuItem_Click( object sender, EventArgs e )
        {
            StartMovieMakerPlayback( m_document, enable360ToolStripMenuItem.Checked );
        }

        private void exitToolStripMenuItem_Click( object sender, EventArgs e )
        {
            m_player.Shutdown();
            Close();
        }

        private void enableMultiwindowPlaybackToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // Menu states are updated before replaying, and camera selection is disabled while
            // multi-window is on.
            m_multiwindow = enableMultiwindowPlaybackToolStripMenuItem.Checked;
            showCameraToolStripMenuItem.Enabled = !m_multiwindow;

            StartMovieMakerPlayback( m_document, enable360ToolStripMenuItem.Enabled && enable360ToolStripMenuItem.Checked );
        }

        private void aboutToolStripMenuItem_Click( object sender, EventArgs e )
        {
            MessageBox.Show( "BelriMex Media Player. Version: " + Application.ProductVersion, "About", MessageBoxButtons.OK, MessageBoxIcon.Information );
        }

        /// <summary>
        /// The notes window is opened modeless, and a new one is opened on each click.
        /// </summary>
        private void showToolStripMenuItem_Click( object sender, EventArgs e )
        {
            if ( m_notes != null )
            {
                formNotes notes = new formNotes();
                notes.Notes = m_notes;
                notes.Show();
            }
        }

        /// <summary>
        /// Runs the search at most once, and only after the camera/time constructor set the flag.
        /// 360 stays off because this path sets no m_document for the 360 handler to reload.
        /// </summary>
        private void m_player_Load( object sender, EventArgs e )
        {
            // workaround for intermittent "Unable to add window (STATUS_ACCESS_VIOLATION exception)" errors.
            if ( lookForVideo )
            {
                searchNplayVideo();
                enable360ToolStripMenuItem.Enabled = false;
                lookForVideo = false;
            }
        }

        /// <summary>
        /// Pauses and logs out of any server, then asks for a folder. The snapshot file is
        /// optional: cancelling it leaves snapshotFilename null, but the scan still runs.
        /// strDestFileName takes the dialog's file name, which is empty after a cancel.
        /// </summary>
        private void scanADirectoryToolStripMenuItem_Click( object sender, EventArgs e )
        {
            m_player.Pause();
            m_player.Login(null);
            if ( folderBrowserDialog1.ShowDialog() != DialogResult.OK )
            {
                return;
            }

            openFileDialog1.InitialDirectory = folderBrowserDialog1.SelectedPath;
            openFileDialog1.FileName = "";
            openFileDialog1.DefaultExt = "snap";
            openFileDialog1.Filter = "BelriMex Snapshot File (*.snap)|*.snap";
            openFileDialog1.FilterIndex = 1;

            string snapshotFilename = null;

            if ( openFileDialog1.ShowDialog() == DialogResult.OK )
            {
                snapshotFilename = openFileDialog1.FileName;
            }

            this.strDestFileName = openFileDialog1.FileName;

            if ( new DirectoryScanProgressDialog( folderBrowserDialog1.SelectedPath, snapshotFilename ).ShowDialog() == DialogResult.OK )
            {
                MessageBox.Show( "Scan successful" );
            }
        }

        /// <summary>
        /// The new aspect setting takes effect on the next redraw, which is forced right away.
        /// </summary>
        private void preserveAspectRatioToolStripMenuItem_Click( object sender, EventArgs e )
        {
            m_player.KeepAspectRatio = preserveAspectRatioToolStripMenuItem.Checked;
            m_player.RefreshVideoWindow();
            m_player.Refresh();
        }

        /// <summary>
        /// Saving is possible only with search results in m_listFiles. Playback resumes after a
        /// successful save or when there is nothing to save, and stays paused after an error.
        /// </summary>
        private void SavevideotoolStripMenuItem2_Click( object sender, EventArgs e )
        {
            try
            {
                m_player.Pause(); // pause video play

                if ( m_listFiles.Count > 0 )
                {
                    saveFileDialog1.DefaultExt = "mm";
                    saveFileDialog1.AddExtension = true;
                    saveFileDialog1.Filter = "BelriMex Video File (*.mm)|*.mm";
                    saveFileDialog1.FilterIndex = 0;

                    if ( saveFileDialog1.ShowDialog() != DialogResult.OK )
                    {
                        return;
                    }

                    if ( this.SaveVideo( saveFileDialog1.FileName ) )
                    {
                        m_player.Play();
                    }
                    else
                    {
                        MessageBox.Show( "Error saving the video.", null, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    }
                }
                else
                {
                    MessageBox.Show( "There is no video to save", Preferences.AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                    m_player.Play();
                }

            }
            catch
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// videoSize sums each file's Length truncated to long. freeSpace is the drive's free bytes
        /// divided by 1024, for example 10485760 for 10 GiB free. The drive is found by matching
        /// its name to the root of the target path.
        /// </summary>
        private bool SaveVideo( string SaveFileName )
        {
            long videoSize = 0;
            long freeSpace = 0;
            m_listFiles.ForEach( Vf => videoSize += (long)Vf.Length );
            string selectedDrive = Directory.GetDirectoryRoot( SaveFileName );
            freeSpace = DriveInfo.GetDrives()
                            .Where( drv => drv.Name == selectedDrive )
                            .FirstOrDefault()
                            .TotalFreeSpace / 1024;
            if ( freeSpace < videoSize )
            {
                MessageBox.Show( "There is not enough empty space on media. Please insert new media", "Media Player", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return false;
            }

            // The copy happens in the progress dialog. True is returned once it closes, whatever
            // the dialog's result.
            SaveVideoProgress objSaveVideo = new SaveVideoProgress( SaveFileName, m_listFiles );
            objSaveVideo.ShowDialog();

            return true;
        }

        /// <summary>
        /// Defaults to false. It decides whether FormClosing destroys the native decompression
        /// client.
        /// </summary>
        public bool IsLabOn
        {
            get;
            set;
        }
    }
}
