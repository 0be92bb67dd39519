/*
 * A Windows Forms control that stacks a video player above a transport bar of playback controls
 * and connects the two. The constructor subscribes to the player's frame, time, status, paint and
 * frame-state events and to the controls' scroll, button, speed and overlay events. Player events
 * update the scroll bar, the date/time label and the highlighted button, and control events become
 * calls on the player. Most public members pass straight through to the player, so callers set up
 * and drive playback through this wrapper. A button press goes to outside subscribers first, and
 * flags they set can make the wrapper skip its own player command.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using BelriMex.Utilities;

using System.Diagnostics;

using log4net;

namespace BelriMex.UI
{
	/// <summary>
	/// Summary description for PlaybackWrapper.
	/// </summary>
	public class PlaybackWrapper : System.Windows.Forms.UserControl
	{
        // -- CTOR/DTOR ----------------------------------------------------------------
        public PlaybackWrapper()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // to update UI when media changes on player
            m_videoPlayer.OnFrameChanged += new PlayerControl.FrameChanged(videoPlayer_OnFrameChange);
            // The time handler checks InvokeRequired, so this event can be raised on a thread
            // other than the one that owns the date/time label.
            m_videoPlayer.OnTimeChanged += new PlayerControl.TimeChanged(videoPlayer_OnTimeChanged);
            // Status changes set the highlighted transport button and are then raised again to
            // this control's own subscribers through eventStatusChanged.
            m_videoPlayer.OnStatusChanged += new PlayerControl.StatusChanged(videoPlayer_OnStatusChanged);
            // The two paint events are relayed unchanged through OnFramePainted and
            // OnVideoFilePainted, so outside code gets each painted frame buffer without
            // subscribing to the inner player.
            m_videoPlayer.OnFramePainted += new PlayerControl.FramePainted(m_videoPlayer_OnFramePainted);
            m_videoPlayer.OnVideoFilePainted += new PlayerControl.FrameVideoFile(m_videoPlayer_OnVideoFilePainted);
            // Frame-state updates only copy the cached flag into the controls.
            m_videoPlayer.OnUpdateFrameState += new FrameState(m_videoPlayer_OnUpdateFrameState);

            // Each drag position is handed to the player's Scroll2PositionAsync.
            m_controls.eventScrollChanged += new PlaybackControls.ScrollChanged(controls_eventScrollChanged);
            // Presses go through controls_eventButtonPressed, which lets outside subscribers act
            // first and may then skip the built-in player command.
            m_controls.eventButtonPressed += new PlaybackControls.ButtonPressed(controls_eventButtonPressed);
            m_controls.eventSpeedChanged += new PlaybackControls.SpeedChanged(controls_eventSpeedChanged);

            // Each overlay handler below does one assignment onto the player, so the player's
            // overlays follow the choices made on the controls.
            m_controls.OnCameraDisplayChange += new PlaybackControls.CameraDisplayChange(controls_OnCameraDisplayChange);
            m_controls.OnDateTimeDisplayChange += new PlaybackControls.DateTimeDisplayChange(controls_OnDateTimeDisplayChange);
            m_controls.OnDisplayFontColorChange += new PlaybackControls.DisplayFontColorChange(controls_OnDisplayFontColorChange);

            // initialize the player size
            m_videoPlayer.Size = new Size(Size.Width, Size.Height - m_controls.Size.Height);
            // in case transport bars obscured the player
            this.m_videoPlayer.SendToBack();
        }


        private void m_videoPlayer_OnUpdateFrameState(VideoFrameState frame_state)
        {
                // A null state is ignored, and the controls keep their previous cached flag.
                if (frame_state != null)
            {

                // PlayBackControl returns m_controls, so this sets the flag on the transport bar
                // created in InitializeComponent.
                PlayBackControl.IsFrameCached = frame_state.IsCached;
            }

            }

        private void m_videoPlayer_OnVideoFilePainted(byte[] pFrame, VideoFile video_file)
            {
                // Raising an event that has no subscribers would throw NullReferenceException, so
                // the relay is skipped when none are attached.
                if (OnVideoFilePainted != null)
                OnVideoFilePainted(pFrame, video_file);
            }


        private void m_videoPlayer_OnFramePainted(byte[] pFrame, MpegFrames mpeg_frame)
            {
                if (OnFramePainted != null)
                    OnFramePainted(pFrame, mpeg_frame);
            }

        #region MEMBERS ----------------------------------------------------------------

        /// <summary>
        /// This property and the similar ones below keep no value in the wrapper: reads and writes
        /// go straight to the player.
        /// </summary>
        public bool playIFrameOnly
        {
            get
            {
                return m_videoPlayer.playIFrameOnly;
            }

            set
            {
                m_videoPlayer.playIFrameOnly = value;
            }
        }

        public bool IsPlayingTriggerVideoOnly
        {
            get
            {
                return m_videoPlayer.IsPlayingTriggerVideoOnly;
            }

            set
            {
                m_videoPlayer.IsPlayingTriggerVideoOnly = value;
            }
        }

        public VideoFile[] listVideoFiles
        {
            get
            {
                return m_videoPlayer.listVideoFiles;
            }
        }

        // search or file
        public SmartSearchFileReader TriggerSearchFileReader
        {
            get 
            { 
                return m_videoPlayer.TriggerSearchFileReader; 
            }
            set
            {
                m_videoPlayer.TriggerSearchFileReader = value;
            }
        }

        public bool IsDateTimeShown
        {
            get { return m_videoPlayer.IsDateTimeShown; }
            set { m_videoPlayer.IsDateTimeShown = value; }
        }

        
        // in order to use keep aspect ration option, need to initialize the unit with video information
        public bool KeepAspectRatio
        {
            get { 
                return m_videoPlayer.KeepAspectRatio; 
            }
            set { 
                m_videoPlayer.KeepAspectRatio = value;
            }
        }

        public int totalFrames
        {
            get {
                return m_videoPlayer.totalFrames;
            }
            set {
                m_videoPlayer.totalFrames = value;
            }
        }

        public bool SmartSearchState
        {
            get { return m_videoPlayer.SmartSearchState; }
            set { m_videoPlayer.SmartSearchState = value; }
        }

        public SmartSearchFileReader SmartSearchFileReader
        {
            get { return m_videoPlayer.SmartSearchFileReader; }
            set { m_videoPlayer.SmartSearchFileReader = value; }
        }

        /// <summary>
        /// The button handler reads this flag: if an outside handler changes it from false to true
        /// during a press, the built-in command for that press is skipped.
        /// </summary>
        public bool SmartSearchFileCreated
        {
            get { return m_bSmartSearchFileCreated; }
            set { m_bSmartSearchFileCreated = value; }
        }
        /// <summary>
        /// When an outside handler leaves this true, the button handler skips the built-in command
        /// and resets the flag to false, so only one press is affected.
        /// </summary>
        public bool IsTriggerPlayProcessed
        {
            get { return m_bIsTriggerPlayProcessed; }
            set { m_bIsTriggerPlayProcessed = value; }
        }

        /// <summary>
        /// The attributes hide this property from the property grid and keep the designer from
        /// writing it into generated code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Dictionary<int, object> SmartSearchPolygons
        {
            get { return m_videoPlayer.SmartSearchPolygons; }
            set { m_videoPlayer.SmartSearchPolygons = value; }
        }

        public byte[] SmartSearchMotionBoxes
        {
            get { return m_videoPlayer.SmartSearchMotionBoxes; }
            set { m_videoPlayer.SmartSearchMotionBoxes = value; }
        }

        private Color m_DisplayCameraNameColor = Color.White;


        /// <summary>
        /// Shares bDisplayMotionActivity with the context-menu toggle, so the menu check mark, the
        /// player and this property stay in step.
        /// </summary>
        public bool MotionActivity
        {
            get
            {
                return bDisplayMotionActivity;
            }
            set
            {
                bDisplayMotionActivity = value;

                displayMotionActivityToolStripMenuItem.Checked = bDisplayMotionActivity;
                // Here the player is guarded against null before the write, unlike the plain
                // pass-through properties.
                if (m_videoPlayer != null)
                {
                    m_videoPlayer.DisplayMotionActivity = bDisplayMotionActivity;
                }

            }
        }

        public List<Rectangle> MotionRectangles
        {
            get
            {
                return m_videoPlayer.MotionRectangles;
            }
        }

        /// <summary>
        /// ClientRectangle is in the player's own coordinates, so its origin is always 0,0.
        /// </summary>
        public Rectangle GetVideoRect()
        {
            return m_videoPlayer.ClientRectangle;
        }

        public short GetFrame()
        {
            return 0;
        }

        public PlayerControl.MediaStatus GetMediaStatus()
        {
            return ( m_videoPlayer.playbackStatus );
        }

        #endregion

        #region DELEGATES ----------------------------------------------------------------

        public delegate void FullSizeChanged();

        /// <summary>
        /// Same signature as the player's status data, so videoPlayer_OnStatusChanged can pass the
        /// status on unchanged.
        /// </summary>
        public delegate void StatusChanged(PlayerControl.MediaStatus status);

        public delegate void ButtonPressed(string buttonName);

        public delegate void FramePainted(byte[] pFrame, MpegFrames mpeg_frame);

        public delegate void FrameVideoFile(byte[] pFrame, VideoFile video_file);
        #endregion

        #region EVENTS ----------------------------------------------------------------

        /// <summary>
        /// Raised only for the FullScreen button, and the wrapper does no resizing of its own, so
        /// subscribers must handle it.
        /// </summary>
        public event FullSizeChanged eventFullSize;

        public event StatusChanged eventStatusChanged;

        /// <summary>
        /// Subscribers get the button name before the built-in handling runs.
        /// </summary>
        public event ButtonPressed eventButtonPressed;

        public event FrameVideoFile OnVideoFilePainted;

        public event FramePainted OnFramePainted;

        #endregion

        #region PLAYER WINDOW CONTROLS ----------------------------------------------------------------

        // player control events ----------------------------------------------------------

        // occurs when the player's frame number changes
        private void videoPlayer_OnFrameChange(int frame)
        {
            // update the transport bar to reflect the player's frame number
            PlaybackControls ctrls = m_controls;
            // A frame inside the range moves the thumb, a frame above Maximum extends the range,
            // and a frame below Minimum is ignored. Example with Minimum 0 and Maximum 100: frame
            // 40 sets Value to 40, frame 150 raises Maximum to 150 and then sets Value to 150, and
            // frame -1 changes nothing.
            if (frame >= ctrls.m_sbVideo.Minimum && frame <= ctrls.m_sbVideo.Maximum)
            {
                ctrls.m_sbVideo.Value = frame;
            }
            else if (frame >= ctrls.m_sbVideo.Maximum)
            {
                // Maximum is raised before Value is assigned, so the new value lies inside the
                // range.
                ctrls.m_sbVideo.Maximum = frame;
                ctrls.m_sbVideo.Value = frame;
            }
        }
        // occurs when the player's time changes
        private void videoPlayer_OnTimeChanged(DateTime time)
        {
            // ToLocalTime treats a DateTime of unspecified kind as UTC and leaves one already
            // marked Local unchanged.
            time = time.ToLocalTime();

            // The offset is kept on the controls and is a double, so it can shift by part of a
            // minute. For example, -60 turns 14:30:00 into 13:30:00.
            if (m_controls.adjustTimeToHVRTimeZone)
                time = time.AddMinutes(m_controls.hvrTimeDiffInMinutes);

            // Both parts use the current culture's short date and long time patterns, so the
            // label's text depends on regional settings.
            string timeString = time.ToShortDateString() + " " + time.ToLongTimeString();
            // The label shows whole seconds, so frames in the same second produce the same string
            // and cause no write.
            if (m_controls.m_labelVideoDateTime.Text != timeString)
            {
                if (this.InvokeRequired)
                {
                    // BeginInvoke queues the write on the thread that owns the control and returns
                    // without waiting. The lambda captures the already formatted timeString.
                    this.BeginInvoke((MethodInvoker)delegate { m_controls.m_labelVideoDateTime.Text = timeString; });
                }
                else
                {
                    m_controls.m_labelVideoDateTime.Text = timeString;
                }
            }
        }
        // occurs when the player's media status changes
        private void videoPlayer_OnStatusChanged(PlayerControl.MediaStatus status)
        {
            // update the transport bar to reflect the player's media status
            switch (status)
            {
                // Only Paused and Stopped change the highlight here. Play highlighting comes from
                // Play() and from the Pause toggle.
                case PlayerControl.MediaStatus.Paused:
                    m_controls.HighlightButton("Pause");
                    break;
                case PlayerControl.MediaStatus.Stopped:
                    m_controls.HighlightButton("Stop");
                    break;
                default:
                    // Play
                    break;
            }

            // Raised for every status, after the highlight has been updated.
            if (eventStatusChanged != null)
                eventStatusChanged(status);
        }

        // Control Events ----------------------------------------------------------

        private void controls_OnCameraDisplayChange(bool bshow)
        {
            m_videoPlayer.DisplayCameraName = bshow;
        }

        private void controls_OnDateTimeDisplayChange(bool bshow)
        {
            m_videoPlayer.DisplayDateTime = bshow;
        }

        private void controls_OnDisplayFontColorChange(Color cFont)
        {
            m_videoPlayer.cFontColor = cFont;
        }

        // a tracker scroll bar control is dragged
        private void controls_eventScrollChanged(int position)
        {
            m_videoPlayer.Scroll2PositionAsync(position);
        }
        /// <summary>
        /// When true, the next ForwardPlay press skips Play and clears the flag. Other buttons
        /// leave the flag set.
        /// </summary>
        public bool IsForwardPlayIgnoredOneShot
        {
            get
            {
                return m_bIgnoreForwardPlayOneShot;
            }
            set
            {
                m_bIgnoreForwardPlayOneShot=value;
            }
        }
        // any control navigation button is pressed
        private void controls_eventButtonPressed(string button)
        {
            // With no subscribers, neither flag is checked and the built-in command always runs.
            if (eventButtonPressed != null)
            {
                // The flag is captured before the outside handler runs so that a change made by
                // the handler can be detected.
                bool wasSmartSearchFileCreated = m_bSmartSearchFileCreated;
                eventButtonPressed(button); // Implement the functionality of the button
                // Only a change from false to true stops the command. If the flag was already true
                // before the press, the command runs as normal.
                if ((!wasSmartSearchFileCreated) && (m_bSmartSearchFileCreated))
                    return;
                // This is a one-shot flag: it is cleared here, so only the current press is
                // swallowed.
                if (m_bIsTriggerPlayProcessed == true)
                {
                    m_bIsTriggerPlayProcessed = false;
                    return;
                }
            }

            switch (button)
            {
                case "ForwardPlay":

                    if (!m_bIgnoreForwardPlayOneShot)
                        m_videoPlayer.Play();
                    // Cleared whether or not Play was skipped, so only one ForwardPlay press is
                    // ignored.
                    m_bIgnoreForwardPlayOneShot = false;
                    break;
                case "ReversePlay":
                    m_videoPlayer.PlayBackwards();
                    break;
                // If the player is paused, this plays and highlights ForwardPlay. In any other
                // status it pauses, and the Pause highlight comes back through
                // videoPlayer_OnStatusChanged if the player reports Paused.
                case "Pause":
                    // buttton toggles between ForwardPlay and Pause
                    if (m_videoPlayer.playbackStatus == PlayerControl.MediaStatus.Paused)
                    {
                        m_videoPlayer.Play();
                        // buttton toggles between ForwardPlay and Pause
                        m_controls.HighlightButton("ForwardPlay");
                    }
                    else
                    {
                        m_videoPlayer.Pause();
                    }
                    break;
                case "Stop":
                    m_videoPlayer.Stop();
                    break;
                // ReverseFile and ForwardFile jump to the start and end of the video. ForwardFrame
                // and ReverseFrame step one frame.
                case "ReverseFile":
                    m_videoPlayer.BeginningOfVideo();
                    break;
                case "ForwardFile":
                    m_videoPlayer.EndOfVideo();
                    break;
                case "ForwardFrame":
                    m_videoPlayer.FrameForward();
                    break;
                case "ReverseFrame":
                    m_videoPlayer.FrameBackward();
                    break;
                // FullScreen makes no player call. It only raises eventFullSize.
                case "FullScreen":
                    if (eventFullSize != null)
                        eventFullSize();
                    break;
                // Button names not listed here are ignored without error.
                default:
                    break;
            }
        }

        // the playback speed is changed via the control buttons
        void controls_eventSpeedChanged(int speed)
        {
            // The integer comes from the controls. The string Speed property on this wrapper is
            // stored on the controls and is a separate value.
            m_videoPlayer.speed = speed;
        }

        /// <summary>
        /// initialize the playback unit with server live IP address
        /// </summary>
        /// <param name="serverip">IP address of server</param>
        /// <returns></returns>
        public void Login(string serverip)
        {
            m_videoPlayer.Login(serverip);
        }

        /// <summary>
        /// Rellease the playback unit
        /// </summary>
        /// <param></param>
        /// <returns></returns>
        public void Shutdown()
        {
            m_videoPlayer.Shutdown();
        }

        /// <summary>
        /// open video file
        /// </summary>
        /// <param name="video">the video file to open</param>
        /// <returns></returns>
        public bool OpenVideoFiles(VideoFile video)
        {
            // The single-file and list overloads, and the Ex variant, each call the player's
            // method of the same name and return its result.
            return m_videoPlayer.OpenVideoFiles(video);
        }
        public bool OpenVideoFilesEx(List<VideoFile> fileList)
        {
            return m_videoPlayer.OpenVideoFilesEx(fileList);
        }
        public bool OpenVideoFiles(List<VideoFile> fileList)
        {
            return m_videoPlayer.OpenVideoFiles(fileList);
        }


        /// <summary>
        /// Assigns a camera id and name to one window of the player's current layout, as set by
        /// SetLayout.
        /// </summary>
        public bool SetWindowCamera(short WindowID,
                                    int CameraID,
                                    string CameraName)
        {
            return m_videoPlayer.SetWindowCamera(WindowID,
                                                 CameraID,
                                                 CameraName);
        }



        public DateTime GetCurrentTime()
        {
            return ( m_videoPlayer.GetCurrentTime() );
        }

        public VideoFile GetCurrentVideoFile()
        {
            return (m_videoPlayer.GetCurrentVideoFile());
        }

        /// <summary>
        /// save current frame as Jpeg to file
        /// </summary>
        /// <param name="FileName">the file to save frame</param>
        /// <returns></returns>
        public bool SaveJpeg(string FileName, int nFrame)
        {
            // Saves one frame chosen by its index nFrame. The overload below saves the
            // multi-window view instead.
            return (m_videoPlayer.SaveJpeg(FileName, nFrame));
        }

        /// <summary>
        /// ImageSize is passed unchanged to the player's SaveMultipleWindowJpeg.
        /// </summary>
        public bool SaveJpeg(string FileName, Size ImageSize)
        {
            return (m_videoPlayer.SaveMultipleWindowJpeg(FileName, ImageSize));
        }

        /// <summary>
        /// Set the layout of the video windows
        /// </summary>
        /// <param name="nLayout">the number of windows to display</param>
        /// <returns></returns>
        public void SetLayout(short nLayout)
        {
            m_videoPlayer.SetLayout(nLayout);
        }

        // Notify the video player that the size of its parent has changed
        // so it refreshes the video windows
        public void RefreshVideoWindow()
        {
            m_videoPlayer.RefreshVideoWindow();
        }

        public void RefreshVideoWindowEx()
        {
            // Invalidate marks the player as needing a repaint, and Update then paints it at once
            // instead of waiting for the message loop.
            m_videoPlayer.Invalidate();
            m_videoPlayer.Update();
        }

        /// <summary>
        /// Get the size of video window
        /// </summary>
        /// <returns>size of the video window</returns>
        public Size GetVideoSize()
        {
            return m_videoPlayer.Size;
        }

        /// <summary>
        /// Set size of the video window
        /// </summary>
        /// <param name="size">new size of the window</param>
        /// <returns></returns>
        public void SetVideoSize(Size size)
        {
            m_videoPlayer.Size = size;
        }

        /// <summary>
        /// Get the location of video windows
        /// </summary>
        /// <returns>location of the video window</returns>
        public Point GetVideoLocation()
        {
            return m_videoPlayer.Location;
        }

        /// <summary>
        /// Set location of the video window
        /// </summary>
        /// <param name="pt">new location of the window</param>
        /// <returns></returns>
        public void SetVideoLocation(Point pt)
        {
            m_videoPlayer.Location = pt;
            // The player is refreshed after the move so its video windows redraw at the new
            // position. Debug.WriteLine only produces output in builds that define DEBUG.
            m_videoPlayer.RefreshVideoWindow();
            string str = string.Format("New Location: {0}, {1}", pt.X, pt.Y);
            System.Diagnostics.Debug.WriteLine(str);
        }

        /// <summary>
        /// Get the size of the video window (excluding the tracker bar)
        /// </summary>
        /// <returns>size of the video window</returns>
        public Size GetVideWindowSize()
        {
            // Takes the controls' current height, which AutoSize can change. With the designer
            // sizes, 645x385 minus 58 gives 645x327, the same area OnResize gives the player.
            return (new Size(this.Size.Width, this.Size.Height - m_controls.Size.Height));
        }

        /// <summary>
        /// Begin the video playing
        /// </summary>
        /// <returns></returns>
        public void Play()
        {
            // begin playback
            m_videoPlayer.Play();

            // enable the controls
            EnableBarControls(true);

            // buttton toggles between ForwardPlay and Pause
            m_controls.HighlightButton("ForwardPlay");
        }
        /// <summary>
        /// Halt the video playing and return the control buttons to default
        /// </summary>
        /// <returns></returns>
        public void Stop()
        {
            // halt playback
            m_videoPlayer.Stop();
        }
        /// <summary>
        /// Halt the video playing
        /// </summary>
        /// <returns></returns>
        public void Pause()
        {
            // halt playback
            m_videoPlayer.Pause();
        }
        /// <summary>
        /// Play video backwards
        /// </summary>
        /// <returns></returns>
        public void PlayReverse()
        {
        }
        /// <summary>
        /// Play video in fast forward mode
        /// </summary>
        /// <returns></returns>
        public void FastForward()
        {
        }

        /// <summary>
        /// Play video in fast reverse mode
        /// </summary>
        /// <returns></returns>
        public void FastForwardReverse()
        {
        }
        /// <summary>
        /// Position video to requested time
        /// </summary>
        /// <param name="pos">time to position the video to</param>
        /// <returns></returns>
        public void Scroll2Position(DateTime pos)
        {
            // Synchronous seek by time, unlike the scroll bar path, which seeks asynchronously by
            // integer position.
            m_videoPlayer.Scroll2Position(pos);
        }

        /// <summary>
        /// Returns the same instance as the public field m_controls.
        /// </summary>
        public PlaybackControls PlayBackControl
        {
            get
            {
                return m_controls;
            }
        }
        /// <summary>
        /// Set/Get the playback speed (1x, 2x, 4x)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Speed
        {
            get
            {
                // Values look like the designer default "1x". They are stored on the controls and
                // are not pushed to the player here.
                return m_controls.Speed;
            }
            set
            {
                m_controls.Speed = value;
            }
        }



        /// <summary>
        /// Enable/Disable media controls
        /// </summary>
        /// <param name="enable">true to enable the controls</param>
        /// <returns></returns>
        public void EnableBarControls(bool enable)
        {
            // The transport buttons and the scroll bar are enabled or disabled together.
            m_controls._transportBar.Enabled = enable;
            m_controls.m_sbVideo.Enabled = enable;
        }

        public void SetScrollMax(int value)
        {
            // videoPlayer_OnFrameChange can raise this maximum later when a frame lies beyond it.
            m_controls.m_sbVideo.Maximum = value;
        }

        public void SetScrollStep(int value)
        {
            // LargeChange sets how far one click in the scroll track moves the thumb.
            m_controls.m_sbVideo.LargeChange = value;
        }

        /// <summary>
        /// Adds up the offset counts of the cache entries whose key equals a file name in the list.
        /// For example, two cached files with 120 and 80 offsets give 200. Files that are not
        /// cached add 0, and an empty list gives 0.
        /// </summary>
        public long GetFrameProcessingProgress(List<VideoFile> fileslist)
        {
            long progress = 0;

            // The filter runs over the cache entries, so each entry is counted once even if its
            // file appears twice in the list. The names are compared with ==, which is an exact,
            // case-sensitive match.
            IEnumerable<KeyValuePair<string, CacheFileParameters>> cfiles = 
                             CacheFile.CacheFileCollection.Where(entry => (fileslist.Where(file => file.FileName == entry.Key).Count() > 0));

            // The query is lazy and only runs in this loop, so a null list throws
            // ArgumentNullException here rather than at the Where call.
            foreach (KeyValuePair<string, CacheFileParameters> qfile in cfiles)
                progress += qfile.Value.Offsets.Count;

            return progress;
        }
        #endregion

        /// <summary>
        /// We only size the player client area to provide space for the transport bar
        /// </summary>
        private void OnResize(object sender, System.EventArgs e)
        {
            // size our media player to our size minus transport bar height
            // this is to always provide space for the transport bar
            m_videoPlayer.Size = new Size(Size.Width, Size.Height - m_controls.Size.Height);
        }

        #region Misc Code ----------------------------------------------------------------

        private void m_videoPlayer_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button opens the context menu. Other buttons are ignored here.
            if (e.Button == MouseButtons.Right)
            {
                Control ctrl;

                ctrl = sender as Control;
                // The menu opens at the click point, in the coordinates of the control that raised
                // the event.
                _cmStripRightClick.Show(ctrl, e.Location);
                Debug.WriteLine("m_videoPlayer_MouseDown Mouse Down Show,...............................");
            }

        }


        /// <summary>
        /// Flips the frame-size flag, updates the menu check mark to match and passes the flag to
        /// the player when it exists.
        /// </summary>
        private void displayFrameSizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This is for optics stream,.
            if (bDisplayFrameSize)
            {
                // togggle it
                bDisplayFrameSize = false;
            }
            else
                bDisplayFrameSize = true;

            displayFrameSizeToolStripMenuItem.Checked = bDisplayFrameSize;
            if (m_videoPlayer != null)
            {
                m_videoPlayer.DisplayFrameSize = bDisplayFrameSize;
            }
        }

        /// <summary>
        /// Flips the same field the MotionActivity property uses, so the property always reflects
        /// the last change from either path.
        /// </summary>
        private void displayMotionActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (bDisplayMotionActivity)
            {
                bDisplayMotionActivity = false;
            }
            else
                bDisplayMotionActivity = true;

            displayMotionActivityToolStripMenuItem.Checked = bDisplayMotionActivity;
            if (m_videoPlayer != null)
            {
                m_videoPlayer.DisplayMotionActivity  = bDisplayMotionActivity;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container and its context menu are disposed only on an explicit Dispose. The
            // child controls are disposed by base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

	#region Component Designer generated code

         // Member Variables ---------------------------------------------------------------
        private ContextMenuStrip _cmStripRightClick;
        private ToolStripMenuItem displayFrameSizeToolStripMenuItem;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components=null;             

        /// <summary>
        /// Created in InitializeComponent before the constructor subscribes to its events, so the
        /// field is set by the time those subscriptions run.
        /// </summary>
        public PlaybackControls m_controls=null;

        /// <summary>
        /// Public and created in InitializeComponent. Its size is kept at the wrapper's height
        /// minus the transport bar's height.
        /// </summary>
        public PlayerControl m_videoPlayer=null;
        private bool bDisplayFrameSize = false;
        private ToolStripMenuItem displayMotionActivityToolStripMenuItem;
        private bool bDisplayMotionActivity = false;
        /// <summary>
        /// Read around each button press to detect an outside handler creating the smart search
        /// file.
        /// </summary>
        bool m_bSmartSearchFileCreated = false;
        bool m_bIsTriggerPlayProcessed = false;
        /// <summary>
        /// Consumed by the next ForwardPlay press: it is cleared there whether or not Play was
        /// skipped.
        /// </summary>
        bool m_bIgnoreForwardPlayOneShot = false;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelriMex.UI.PlaybackWrapper));
            this._cmStripRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.displayFrameSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayMotionActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_videoPlayer = new BelriMex.UI.PlayerControl();
            m_controls=new BelriMex.UI.PlaybackControls();
             this._cmStripRightClick.SuspendLayout();
             this.SuspendLayout();
            // 
            // _cmStripRightClick
            // 
            this._cmStripRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displayFrameSizeToolStripMenuItem,
            this.displayMotionActivityToolStripMenuItem});
            this._cmStripRightClick.Name = "_cmStripRightClick";
            this._cmStripRightClick.Size = new System.Drawing.Size(264, 70);
            // 
            // displayFrameSizeToolStripMenuItem
            // 
            this.displayFrameSizeToolStripMenuItem.Name = "displayFrameSizeToolStripMenuItem";
            this.displayFrameSizeToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.displayFrameSizeToolStripMenuItem.Text = "Display Frame Size and Stream Type";
            this.displayFrameSizeToolStripMenuItem.Click += new System.EventHandler(this.displayFrameSizeToolStripMenuItem_Click);
            // 
            // displayMotionActivityToolStripMenuItem
            // 
            this.displayMotionActivityToolStripMenuItem.Name = "displayMotionActivityToolStripMenuItem";
            this.displayMotionActivityToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
            this.displayMotionActivityToolStripMenuItem.Text = "Display Motion Activity";
            this.displayMotionActivityToolStripMenuItem.Click += new System.EventHandler(this.displayMotionActivityToolStripMenuItem_Click);
            // 
            // m_videoPlayer
            // 
            this.m_videoPlayer.adjustTimeToHVRTimeZone = false;
            this.m_videoPlayer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_videoPlayer.DisplayCameraName = false;
            this.m_videoPlayer.DisplayDateTime = false;
            this.m_videoPlayer.DisplayFrameSize = false;
            this.m_videoPlayer.DisplayMotionActivity = false;
            this.m_videoPlayer.FontColor = null;
            this.m_videoPlayer.hvrTimeDiffInMinutes = 0D;
            this.m_videoPlayer.IsDateTimeShown = true;
            this.m_videoPlayer.IsPlayingTriggerVideoOnly = false;
            this.m_videoPlayer.KeepAspectRatio = false;
            this.m_videoPlayer.LimitedBandwidth = false;
            this.m_videoPlayer.Location = new System.Drawing.Point(0, 0);
            this.m_videoPlayer.Name = "m_videoPlayer";
            this.m_videoPlayer.playIFrameOnly = false;
            this.m_videoPlayer.ProcessedFrames = null;
            this.m_videoPlayer.Size = new System.Drawing.Size(645, 321);
            this.m_videoPlayer.SmartSearchFileReader = null;
            this.m_videoPlayer.SmartSearchPolygons = ((System.Collections.Generic.Dictionary<int, object>)(resources.GetObject("m_videoPlayer.SmartSearchPolygons")));
            this.m_videoPlayer.SmartSearchState = false;
            this.m_videoPlayer.TabIndex = 1;
            this.m_videoPlayer.totalFrames = 0;
            this.m_videoPlayer.TriggerSearchFileReader = null;
            this.m_videoPlayer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_videoPlayer_MouseDown);
            //
            // m_controls
            //
            m_controls.adjustTimeToHVRTimeZone= false;
            m_controls.AutoSize = true;
            m_controls.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            m_controls.Dock = System.Windows.Forms.DockStyle.Bottom;
            m_controls.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            m_controls.hvrTimeDiffInMinutes = 0D;
            m_controls.IsFrameCached = false;
            m_controls.IsUsingAlternativeTransportBar = false;
            m_controls.Location = new System.Drawing.Point(0, 327);
            m_controls.Name = "m_controls";
            m_controls.ShowPlaybackSpeedSlider = false;
            m_controls.Size = new System.Drawing.Size(645, 58);
            m_controls.Speed = "1x";
            m_controls.TabIndex = 0;
            // 
            // PlaybackWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.m_videoPlayer);
            this.Controls.Add(m_controls);
            this.Name = "PlaybackWrapper";
            this.Size = new System.Drawing.Size(645, 385);
            this.Resize += new System.EventHandler(this.OnResize);
            this._cmStripRightClick.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
		#endregion

    }
}
