/*
 * Plays recorded camera video in a Windows Forms control, one file at a time or up to sixteen
 * cameras tiled in a square grid, with stepping, reverse play, scrubbing and JPEG export. Files
 * are grouped into minute blocks. For the current block, PrepareFiles builds each file's frame
 * table from a companion .ctf index, merges all tiles' frames into one time-sorted sequence and
 * sets up a drawing context per tile. A background timing thread paints frames whose timestamps
 * the playback clock has passed, and a second thread serves debounced scrub requests; both change
 * the current frame under one lock. Layout and cameras must be set before files are opened.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BelriMex.Utilities;
using System.IO;
using System.Threading;
using System.Diagnostics;
using BelriMex.IPCameraStream.Common;

namespace BelriMex.UI
{
    /// <summary>
    /// All playback state lives in this control: the per-cell VideoWindow array, the list of files
    /// with their minute offsets, and the sorted frame table of the minute now loaded. Position is
    /// kept at two levels. m_nCurrentFrame indexes the loaded minute, and m_currentMinuteOffset
    /// turns it into an absolute frame number across all minutes. The absolute number is the one
    /// reported through OnFrameChanged and accepted by Scroll2PositionAsync.
    /// </summary>
    public class PlayerControl : UserControl
    {
        /// <summary>
        /// Sizes m_videoWindow and bounds every loop that visits all cells. A 4x4 layout uses every
        /// cell, and SetWindowCamera rejects any window id at or above this value.
        /// </summary>
        const short MAXWINDOW = 16; 
        /// <summary>
        /// Length of m_SmartSearchMotionBoxes. The SmartSearchMotionBoxes setter copies exactly
        /// this many bytes, so any array given to it must hold at least this many.
        /// </summary>
        const int MOTION_BYTES = 16;
        #region Delegators
        public delegate void FrameChanged(int frame);
        public delegate void TimeChanged(DateTime time);
        public delegate void StatusChanged(MediaStatus status);
        /// <summary>
        /// Receives the bytes of the frame just painted together with its file. It is raised after
        /// each paint and once more when PrepareFiles creates a new drawing context from a file's
        /// leading bytes.
        /// </summary>
        public delegate void FrameVideoFile(byte[] pFrame, VideoFile video_file);
        public delegate void FramePainted(byte[] pFrame, MpegFrames mpeg_frame);
        /// <summary>
        /// Lets LoadCurrentFrame queue PaintCurrentFrame on the UI thread through BeginInvoke when
        /// it runs on the timing or scrolling thread.
        /// </summary>
        private delegate void PaintCurrentFrameDelegate(VideoFile file, int frame);

        /// <summary>
        /// The argument is an absolute frame number, the index within the loaded minute plus
        /// m_currentMinuteOffset. The timing loop raises it through BeginInvoke, and the stepping
        /// methods raise it directly on the caller's thread.
        /// </summary>
        public event FrameChanged OnFrameChanged;
        /// <summary>
        /// Raised from UpdateVideoTime with the raw frame timestamp, and only when the second,
        /// minute, hour or day differs from the last value sent.
        /// </summary>
        public event TimeChanged OnTimeChanged;
        public event StatusChanged OnStatusChanged;
        public event FrameVideoFile OnVideoFilePainted;
        public event FramePainted OnFramePainted;
        // Time changes based on the HVR's timeZone setting
        public bool adjustTimeToHVRTimeZone { get; set; }
        // TimeDifference between HVR's time and local time in minutes
        public double hvrTimeDiffInMinutes { get; set; }
        #endregion
        public bool m_bNewImplementation = true;
        /// <summary>
        /// Relays frame state updates from remote readers. PrepareFiles subscribes
        /// reader_OnUpdateFrameState to each FileReaderRemoting it creates.
        /// </summary>
        public event FrameState OnUpdateFrameState;
        /// <summary>
        /// Raised by DrawAllWindows when forward play runs past the last frame of the last minute,
        /// after Stop has been called.
        /// </summary>
        public event Action EndOfVideoReached;
        #region Properties

        /// <summary>
        /// Stored in m_CurrentStatus. Scroll2Position checks for Paused to decide whether it has to
        /// pause playback first.
        /// </summary>
        public enum MediaStatus
        {
            None = 0,
            Stopped = 1,
            Paused = 2,
            Running = 3,
        }

        /// <summary>
        /// State of one video window (cell)
        /// </summary>
        public struct VideoWindow
        {
            /// <summary>
            /// Handle returned by MP4WrapperLib_InitDrawingEx. IntPtr.Zero means no native context
            /// exists, and every wrapper call in this control is skipped or guarded on that value.
            /// </summary>
            public IntPtr m_clientID;
            /// <summary>
            /// Handle from VideoDecompressionWrapperLib_InitDrawing. It is created only for
            /// GrandEye files and is used to decode frames into a BGR bitmap and to save JPEGs.
            /// </summary>
            public IntPtr m_VDLib_ClientID;
            /// <summary>
            /// The file this cell shows in the loaded minute. PlayFromFileIndex clears it for every
            /// cell of a multi-cell layout before assigning the new minute's files, so a cell with
            /// no file for that minute stays empty.
            /// </summary>
            public VideoFile m_video;
            /// <summary>
            /// Set by PrepareFiles once the cell's context has been handled for the first time.
            /// Shutdown clears it, and Paint, RefreshVideoWindow and the overlay setters only act
            /// on cells where it is true.
            /// </summary>
            public bool m_videoInit;
            /// <summary>
            /// Pixel rectangle of the cell inside the control. It is recomputed by
            /// CalculateVideoWindows on resize and by PlayerControl_Paint, which insets it by one
            /// pixel for the border.
            /// </summary>
            public RECT m_rc;
            /// <summary>
            /// Set through SetWindowCamera. In a multi-cell layout OpenVideoFile puts a file into
            /// the first cell whose id equals the file's CameraID.
            /// </summary>
            public int m_cameraID;
            public string m_cameraName;
            /// <summary>
            /// Last key frame painted in this cell, kept so that Paint and resize can draw it
            /// again. m_frame2refresh holds its index, and -1 means there is nothing to redraw.
            /// </summary>
            public VideoFile m_videoRefresh;
            public int m_frame2refresh;
            /// <summary>
            /// Last frame index and file name painted in this cell. SaveMultipleWindowJpeg uses
            /// them to export what each cell shows, and -1 or null means nothing has been painted.
            /// </summary>
            public int m_Currentframe;
            public string m_Currentframefile;
            public eSampleType m_CameraSampleType;
            /// <summary>
            /// Frame type and resolution that the cell's context was built for. PrepareFiles
            /// compares them with the new minute's first frame and rebuilds the context when any of
            /// them differ.
            /// </summary>
            public eSampleType m_currentMinuteSampleType;
            public ulong m_frameResolutionWidth;
            public ulong m_frameResolutionHeight;
            /// <summary>
            /// Rendering object for GrandEye cells. It is created on the UI thread through Invoke
            /// and disconnected in Shutdown.
            /// </summary>
            public GrandEyeVideoObject m_GEObject;
        }

        // One video window per camera (currently limited to 16 cameras)
        private PlayerControl.VideoWindow[] m_videoWindow;

        // video files to play - we could have more than one video files
        // if we are playing more than 60 mins of video
        VideoFile[] m_fileList;
        /// <summary>
        /// Index of the minute block now loaded. With one cell it is also the index into
        /// m_fileList. With several cells, files are chosen by comparing their MinuteIndex to it.
        /// </summary>
        private int m_nCurrentFileIndex = 0;

        /// <summary>
        /// Bytes of the frame being painted. LoadCurrentFrame fills it and PaintCurrentFrame reads
        /// it, possibly on the UI thread, so the loading thread waits on videoSyncEvent before
        /// dropping it. For GrandEye frames PaintCurrentFrame replaces it with the decoded bitmap.
        /// </summary>
        private byte[] pFrame;

        /// <summary>
        /// PrepareFiles sets this to the frame count of the loaded minute across all cells.
        /// </summary>
        private int m_totalFrames;

        /// <summary>
        /// Frame count of the loaded minute summed over all cells. It is the length of
        /// m_sortedFrames and the bound used for m_nCurrentFrame at minute edges.
        /// </summary>
        private int m_framesInMinute = 0;
        /// <summary>
        /// Index into m_sortedFrames of the next frame the timing loop will try to draw. The timing
        /// loop and Scroll2Position change it under the updatingCurrentFrame lock.
        /// </summary>
        private int m_nCurrentFrame;
        // The frame of the minute last painted; m_nCurrentFrame is the next one to paint.
        private int m_nPaintedFrame;
        /// <summary>
        /// Number of minute blocks, which is also the length of m_minuteOffsets. Forward play stops
        /// when the last block runs out, and reverse play stops at block 0.
        /// </summary>
        private int m_minutes2play;
        /// <summary>
        /// Our current index to find a frame
        /// </summary>
        private int m_currentMinuteOffset = 0;
        /// <summary>
        /// Absolute frame number just past the loaded minute. Scroll2Position compares a requested
        /// position with it to decide whether a later minute must be loaded.
        /// </summary>
        private int m_nextMinuteOffset = 0;
        /// <summary>
        /// Last time sent through OnTimeChanged, used to send at most one event per displayed
        /// second.
        /// </summary>
        DateTime m_oldTimeLabel;
        /// <summary>
        /// Current play state. It is set by Play, Pause, Stop, PlayBackwards and the stepping
        /// methods, and reported through OnStatusChanged.
        /// </summary>
        private MediaStatus m_CurrentStatus;
        /// <summary>
        /// Selects the smart search box overlay. When true, the bits in m_SmartSearchMotionBoxes
        /// are drawn. When false, the boxes are switched off whenever motion activity is shown.
        /// </summary>
        private bool m_IsUsingSmartSearch = false;
        private System.Drawing.Font m_fntText = new System.Drawing.Font("Arial", 8, FontStyle.Bold);
        private System.Drawing.SolidBrush m_brText = new SolidBrush(Color.White);
        /// <summary>
        /// When set, CreateMpegFrames builds each frame table only from the record indices this
        /// reader returns, starting at the file's SmartSearchFileOffset, instead of from every
        /// record in the .ctf file.
        /// </summary>
        SmartSearchFileReader m_SmartSearchFileReader = null;
        /// <summary>
        /// Used the same way as the smart search reader, but only while IsPlayingTriggerVideoOnly
        /// is true and no smart search reader is set.
        /// </summary>
        SmartSearchFileReader m_TriggerSearchFileReader = null;

        /// <summary>
        /// Passed to the wrapper when a context is created for an unrotated image, and again on
        /// every RefreshVideoWindow.
        /// </summary>
        private bool m_KeepAspectRatio = false;
        /// <summary>
        /// Set by Login. When it is null, PrepareFiles opens files with a local FileReader.
        /// Otherwise it uses FileReaderRemoting pointed at this address.
        /// </summary>
        private string m_RemoteServerAddress;

        /// <summary>
        /// The timing loop divides the wait between frames by this value, so 2 halves the pause.
        /// The value 32 removes the wait altogether.
        /// </summary>
        private int m_speed;

        private bool m_playIFramesOnly = false;

        /// <summary>
        /// Used as a flag that is tested without blocking. While it is set, the next forward paint
        /// in DisplayCurrentFrame starts from a key frame and clears it. Play and Scroll2Position
        /// set it, and pause, stop and the stepping methods clear it.
        /// </summary>
        private ManualResetEvent m_scrolling = new ManualResetEvent(false);
        /// <summary>
        /// True for forward play. It decides the direction of frame stepping, the clock offset in
        /// AdjustTime, the timestamp comparison in DrawAllWindows, and which end of a minute
        /// PrepareFiles starts from.
        /// </summary>
        private bool m_playDirection = true;

        /// <summary>
        /// With a remote server, this gives readers a 4096-byte page size. While scrubbing, it also
        /// limits LoadCurrentFrame to data already in the reader's cache.
        /// </summary>
        public bool LimitedBandwidth { get; set; }

        // some frames could be missed when the video is sorted 
        // so, we need to re-adjust the frame sequence each time
        // The 's_frameIndex', contains the frame index sequence
        // while 's_videoindex' contains our video index  
        // both values are indexes in arrays
        public struct SortedFrames
        {
            /// <summary>
            /// Index of the frame inside its own file's m_MpegFrames, not inside the merged
            /// sequence.
            /// </summary>
            public int m_frameIndex;
            /// <summary>
            /// Cell index, equal to the nWindow value that CreateMpegFrames stamped on the frame.
            /// </summary>
            public int m_videoIndex;
        }
        // Video sequences across time while playing one video file.
        // ideally 60 frames per minute 
        private SortedFrames[] m_sortedFrames;

        /// <summary>
        /// whenever we need to go to the next minute, the current offset is 
        /// updated also.
        /// </summary>
        public struct MinuteIndexes
        {
            /// <summary>
            /// Current offset, convert glocal time to local time
            /// </summary>
            public int currentOffset;
            /// <summary>
            /// Next minute offset, convert glocal time to local time
            /// </summary>
            public int nextOffset;
        }
        /// <summary>
        /// One entry per minute block, giving the absolute frame number where the block starts and
        /// the number just past its end. For example, blocks of 60 and 58 frames give {0,60} and
        /// {60,118}. Scrolling uses these ranges to find the block that holds a position.
        /// </summary>
        private MinuteIndexes[] m_minuteOffsets;

        /// <summary>
        /// Playback clock. Forward play draws frames stamped before it, and reverse play draws
        /// frames stamped at or after it. The timing loop moves it to each next frame's stamp plus
        /// or minus 1 ms.
        /// </summary>
        private DateTime m_currentTime;
        private int m_skippedCicles = 0;
        /// <summary>
        /// Set when a minute yields no frames. PlayFromFileIndex then shifts the minute offset past
        /// it, and DrawAllWindows clears the flag when it moves to another minute.
        /// </summary>
        private bool bSkipFile = false;

        public VideoFile[] listVideoFiles
        {
            get { return m_fileList; }
        }
        public MediaStatus playbackStatus
        {
            get { return m_CurrentStatus; }
        }
        public bool playIFrameOnly
        {
            get { return m_playIFramesOnly; }
            set { m_playIFramesOnly = value; }
        }
        public int totalFrames
        {
            get { return m_totalFrames; }
            set { m_totalFrames = value; }
        }
        // set the speed direcly without having to stop and change speed
        public int speed
        {
            set { m_speed = value; }
        }
        
        /// <summary>
        /// Chooses whether the time is drawn on MJPEG cells through GDI+ and on other cells through
        /// MP4WrapperLib_DisplayDateTimeEx. It is read on every paint, so a change shows on the
        /// next frame.
        /// </summary>
        bool m_DisplayDateTime = false;

        /// <summary>
        /// Read on every paint, like DisplayDateTime, to draw or hide the cell's m_cameraName.
        /// </summary>
        bool m_DisplayCameraName = false;

        /// <summary>
        /// Color of the camera name and time overlays, given as a GDI brush for MJPEG cells and as
        /// hex text to the wrapper for the others.
        /// </summary>
        public Color cFontColor = Color.Red;
        string m_sFontColor = null;
        public String FontColor
        {
            get { return m_sFontColor; }
            set
            {
                m_sFontColor = value;
            }
        }

        public bool DisplayDateTime
        {
            get { return m_DisplayDateTime; }
            set
            {
                m_DisplayDateTime = value;
            }
        }

        public bool DisplayCameraName
        {
            get { return m_DisplayCameraName;}
            set
            {
                m_DisplayCameraName = value;

            }
        }

        bool m_DisplayFrameSize = false;
        /// <summary>
        /// Unlike the other display flags, this one is pushed at once to every initialized cell
        /// that has a native handle. A failure is logged per cell, so the other cells still get the
        /// new value. Contexts created later receive it in PrepareFiles.
        /// </summary>
        public bool DisplayFrameSize
        {
            get { return m_DisplayFrameSize; }
            set
            {
                m_DisplayFrameSize = value;

                for (int i = 0; i < MAXWINDOW; ++i)
                {
                    if (m_videoWindow[i].m_videoInit)
                    {
                        try
                        {
                            if (m_videoWindow[i].m_clientID != IntPtr.Zero)
                                Utilities.Utilities.MP4WrapperLib_DisplayFrameSizeEx(m_videoWindow[i].m_clientID, m_DisplayFrameSize, HexColorUtil.ColorToHex(Color.Red));

                        }
                        catch (System.Exception exception)
                        {
                            CLogFile.Log(exception);
                        }
                    }
                }
            }
        }

        bool m_DisplayMotionActivity = false;
        /// <summary>
        /// Pushed at once to every initialized cell with a native handle. Box settings are sent
        /// only when the flag is turned on, while the motion activity switch itself is always sent.
        /// Failures are logged per cell.
        /// </summary>
        public bool DisplayMotionActivity
        {
            get { return m_DisplayMotionActivity; }
            set
            {
                m_DisplayMotionActivity = value;

                for (int i = 0; i < MAXWINDOW; ++i)
                {
                    if (m_videoWindow[i].m_videoInit)
                    {
                        try
                        {
                            if (m_videoWindow[i].m_clientID != IntPtr.Zero)
                            {
                                if (m_DisplayMotionActivity)
                                {
                                    if (m_IsUsingSmartSearch)
                                    {
                                        // Expands the first 100 bits of the 16-byte mask into a
                                        // 400-byte array with one bit in the first byte of each
                                        // group of four. Bit y%8 of byte y/8 goes to
                                        // motionData[y*4]. For example, y = 10 reads byte 1 with
                                        // mask 0x04 and writes motionData[40], and bytes 41 to 43
                                        // stay 0.
                                        if (this.m_SmartSearchMotionBoxes != null & this.m_SmartSearchMotionBoxes.Length > 0)
                                        {
                                            byte[] motionData = new byte[400];
                                            for (int y = 0; y < 100; ++y)
                                            {
                                                byte mask = (byte)(0x01 << (y % 8));
                                                motionData[y * 4] = 0;
                                                if ((m_SmartSearchMotionBoxes[y / 8] & mask) > 0)
                                                {
                                                    motionData[y * 4] = 1;
                                                }
                                            }
                                            Utilities.Utilities.MP4WrapperLib_DisplaySmartSearchBoxes(m_videoWindow[i].m_clientID, true, motionData, motionData.Length);
                                        }
                                    }
                                    else
                                    {
                                        // Without smart search, the boxes are switched off, so
                                        // only motion activity shows.
                                        Utilities.Utilities.MP4WrapperLib_DisplaySmartSearchBoxes(m_videoWindow[i].m_clientID, false, null, 0);
                                    }
                                }
                                Utilities.Utilities.MP4WrapperLib_DisplayMotionActivity(m_videoWindow[i].m_clientID, m_DisplayMotionActivity);
                            }

                        }
                        catch (System.Exception exception)
                        {
                            CLogFile.Log(exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filled by GetMotionRectangle on every read of MotionRectangles.
        /// </summary>
        private List<Rectangle> m_motion_rectangles;
        /// <summary>
        /// Tile counts across and down. SetLayout always makes them equal. PrepareFiles, SortFrames
        /// and the layout math all read them, so they must be set before files are opened.
        /// </summary>
        private short m_nTilesAcross = 1;
        private short m_nTilesDown = 1;
        /// <summary>
        /// Page size in kilobytes for remote readers when LimitedBandwidth is off, so the default
        /// gives 32 * 1024 = 32768 bytes.
        /// </summary>
        public int m_nPageSize = 32;
        #endregion
        #region Public Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public PlayerControl()
        {
            // InitializeComponent creates the 250 ms scroll timer and wires the Paint and Resize
            // handlers. The cell array is allocated after it, with every cell zeroed: not
            // initialized and without handles.
            InitializeComponent();
            m_videoWindow = new VideoWindow[MAXWINDOW];
            m_scrolling.Reset();
        }
        /// <summary>
        /// The finalizer runs the same teardown as Shutdown, so threads, readers and native handles
        /// are released even if no caller ever calls Shutdown.
        /// </summary>
        ~PlayerControl()
        {
            Shutdown();
            if (m_minuteOffsets != null)
            {
                m_minuteOffsets = null;
            }
        }
        /// <summary>
        /// Shutdown the video
        /// </summary>
        public void Shutdown()
        {
            // The flag is set before any thread is woken, so each worker sees it as soon as it
            // resumes. videoPlayingEvent releases the timing loop from WaitOne, the pulse releases
            // the scroll thread from Monitor.Wait, and videoSyncEvent releases a thread waiting
            // for a UI paint.
            shuttingDown = true;
            videoPlayingEvent.Set();
            // The pulse needs the lock. TryEnter gives up after 500 ms, so Shutdown does not stall
            // while the scroll thread is busy inside Scroll2Position.
            if (Monitor.TryEnter(scrollingCriticalSection, TimeSpan.FromMilliseconds(500)))
            {
                Monitor.Pulse(scrollingCriticalSection);
                Monitor.Exit(scrollingCriticalSection);
            }
            videoSyncEvent.Set();
            // Each worker gets one second to leave its loop after seeing shuttingDown, and is
            // aborted if it is still running.
            if (videoTimingThread != null && videoTimingThread.IsAlive)
            {
                if (!videoTimingThread.Join(1000))
                {
                    videoTimingThread.Abort();
                }
            }
            if (scroll2PositionAsyncThread != null && scroll2PositionAsyncThread.IsAlive)
            {
                if (!scroll2PositionAsyncThread.Join(1000))
                {
                    scroll2PositionAsyncThread.Abort();
                }
            }
            // Readers are closed and frame tables dropped before the native contexts are
            // destroyed, so the next open rebuilds everything from the .ctf files.
            CloseVideoFile();

            for (int i = 0; i < MAXWINDOW; i++)
            {
                if (m_videoWindow[i].m_videoInit)
                {
                    // GrandEye cells drop their rendering object first. Each handle is then
                    // destroyed and set to zero so that later calls skip it. A failure is logged
                    // and does not stop the loop over the remaining cells.
                    if (m_videoWindow[i].m_GEObject != null)
                    {
                        m_videoWindow[i].m_GEObject.Disconnect();
                        m_videoWindow[i].m_GEObject = null;
                    }
                    try
                    {
                        if (m_videoWindow[i].m_clientID != IntPtr.Zero)
                        {
                            Utilities.Utilities.MP4WrapperLib_Destroy(m_videoWindow[i].m_clientID);
                            m_videoWindow[i].m_clientID = IntPtr.Zero;
                        }
                        if (m_videoWindow[i].m_VDLib_ClientID != IntPtr.Zero)
                        {
                            Utilities.Utilities.VideoDecompressionWrapperLib_Destroy(m_videoWindow[i].m_VDLib_ClientID);
                            m_videoWindow[i].m_VDLib_ClientID = IntPtr.Zero;
                        }
                    }
                    catch (System.Exception exception)
                    {
                        CLogFile.Log(exception);
                    }

                    // Resetting the sample type to unknown makes the next PrepareFiles treat the
                    // frame type as changed, so it builds a fresh context for the cell.
                    m_videoWindow[i].m_videoInit = false;
                    m_videoWindow[i].m_currentMinuteSampleType = eSampleType.CC_SAMPLETYPE_UNKNOWN;
                }
                // Refresh and last-painted data are cleared for every cell, not only initialized
                // ones, so Paint and SaveMultipleWindowJpeg find nothing old to draw or export.
                m_videoWindow[i].m_videoRefresh = null;
                m_videoWindow[i].m_frame2refresh = -1;
                m_videoWindow[i].m_Currentframe = -1;
                m_videoWindow[i].m_Currentframefile = null;
            }
            // Position, direction and the skip flag go back to their start values for the next
            // open.
            m_nCurrentFrame = 0;
            m_playDirection = true;
            bSkipFile = false;
         }

        /// <summary>
        /// Login to a remote server, we use the IP address only
        /// </summary>
        public void Login(string serverip)
        {
            // Only stores the address. Readers are created and opened later, in PrepareFiles, and
            // a reader created before this call keeps its local or remote type.
            m_RemoteServerAddress = serverip;
        }
        /// <summary>
        /// Open one video file with more than one frame (30-60 min video clip)
        /// for example: we will have 30 video clip per hour
        ///              or 8 video clip per 4 hours.
        /// </summary>
        /// <param name="video"></param>
        /// <returns></returns>
        public bool OpenVideoFiles(VideoFile video)
        {
            // A single file becomes a one-item list and goes through the same minute grouping as
            // OpenVideoFiles.
            List<VideoFile> newList = new List<VideoFile>();
            newList.Add(video);

            return OpenVideoFiles(newList);
        }

        //
        // Used to open video segment files and display them continuously in time
        //
        public bool OpenVideoFilesEx(List<VideoFile> fileList)
        {
            // Differs from OpenVideoFiles by making each file its own minute block (MinuteIndex =
            // position in the list) instead of grouping files by their start minute. The offsets
            // loop therefore gives consecutive ranges; for example, files of 60, 55 and 60 frames
            // give {0,60}, {60,115} and {115,175}.
            int index;

            // Check if we have video to process
            if (fileList.Count == 0)
            {
                return false;
            }

            // Start our timer thread, if not started earlier
            StartPlaybackThread();

            // remove videos from a previous session
            // in CloseVideoFile();
            if (m_fileList != null)
            {
                m_fileList = null;
            }

            // The caller's list is copied into a new array, so later changes to that list do not
            // affect playback. The VideoFile objects themselves are not copied; each one gets its
            // MinuteIndex and later its frame table and reader.
            m_fileList = new Utilities.VideoFile[fileList.Count];
            fileList.CopyTo(m_fileList);
            m_nCurrentFileIndex = 0;

            // get total number of minutes to play
            m_minutes2play = fileList.Count;

            // In this case we can't assume that 
            // one camera files is inside the same minute
            for (index = 0; index < m_fileList.Length; index++)
            {
                // initiallization
                m_fileList[index].MinuteIndex = index;
            }

            // free previous memory reservations before allocating more
            if (m_minuteOffsets != null)
            {
                m_minuteOffsets = null;
            }

            // One entry per minute block. The loop below fills each entry's start and end from the
            // frame counts stored on the files.
            m_minuteOffsets = new MinuteIndexes[m_minutes2play];

            int nMinuteOffset = 0;
            int newFrameOffset = 0;

            m_minuteOffsets[nMinuteOffset].currentOffset = 0;
            // A new block starts wherever MinuteIndex changes. The running total of Frames at that
            // point closes the previous block and opens the next. These counts come from
            // VideoFile.Frames before any .ctf is read, and PlayFromFileIndex corrects the last
            // block with the real count.
            for (int i = 0; i < m_fileList.Length; i++)
            {
                // verify if we are dealing with a minute block
                // only one cell per minute.
                if (m_fileList[i].MinuteIndex != nMinuteOffset)
                {
                    // The first frame of the next minute
                    m_minuteOffsets[nMinuteOffset].nextOffset = newFrameOffset;

                    nMinuteOffset++;
                    // It is our next minute offset
                    m_minuteOffsets[nMinuteOffset].currentOffset = newFrameOffset;
                }
                // this update is specific for our trigger search feature
                newFrameOffset += m_fileList[i].Frames;
            }
            m_minuteOffsets[nMinuteOffset].nextOffset = newFrameOffset;
            // set-up our dictionary
            InitProcessedFrameList();
            // Loads and draws nothing until the timing thread is released. PlayFromFileIndex only
            // builds the frame table and contexts for minute 0. Painting starts when something
            // sets videoPlayingEvent, for example Play.
            PlayFromFileIndex(m_nCurrentFileIndex);

            return true;
        }

        /// <summary>
        /// Open different video files and display them in 
        /// different layouts
        /// from 1 to 16 windows(cells). 4x4 is the maximum combination, 
        /// other combinations are: 1x1, 2x2, 3x3
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns></returns>
        public bool OpenVideoFiles(List<VideoFile> fileList)
        {
            int index;

            // Check if we have video to process
            if (fileList.Count == 0)
            {
                return false;
            }

            // Start our timer thread, if not started earlier
            StartPlaybackThread();

            // remove videos from a previous session
            // in CloseVideoFile();
            if (m_fileList != null)
            {
                m_fileList = null;
            }

            // The same setup as OpenVideoFilesEx, except for the way files are grouped into
            // minutes below.
            m_fileList = new Utilities.VideoFile[fileList.Count];
            fileList.CopyTo(m_fileList);
            m_nCurrentFileIndex = 0;

            // get total number of minutes to play
            m_minutes2play = 1;
            // Grouping starts from the first file's start minute, which is minute block 0.
            DateTime newTime = m_fileList[0].StartAt;
            int currentMin = newTime.Minute;

            // Starts a new block when a file's StartAt minute differs from the previous one, or
            // when its name ends in "_1.m4v". For example, files starting at 10:00, 10:00 and
            // 10:01 get MinuteIndex 0, 0 and 1, with m_minutes2play = 2. Files of one minute are
            // expected to be next to each other in the list.
            for (index = 0; index < m_fileList.Length; index++)
            {
                // verify if we are dealing with a minute block
                if (currentMin != m_fileList[index].StartAt.Minute ||
                    m_fileList[index].FileName.EndsWith("_1.m4v"))
                {
                    currentMin = m_fileList[index].StartAt.Minute;
                    m_minutes2play++; // match our current minute index                    
                }
                m_fileList[index].MinuteIndex = (m_minutes2play - 1);
            }

            // free previous memory reservations before allocating more
            if (m_minuteOffsets != null)
            {
                m_minuteOffsets = null;
            }

            m_minuteOffsets = new MinuteIndexes[m_minutes2play];

            int nMinuteOffset = 0;
            int newFrameOffset = 0;

            m_minuteOffsets[nMinuteOffset].currentOffset = 0;
            // Builds each block's start and end offsets from the files' Frames counts. With
            // several cells, every file in a block adds to its length; for example, two 30-frame
            // cameras in minute 0 and a 60-frame file in minute 1 give {0,60} and {60,120}.
            for (int i = 0; i < m_fileList.Length; i++)
            {
                // verify if we are dealing with a minute block
                // only one cell per minute.
                if (m_fileList[i].MinuteIndex != nMinuteOffset)
                {
                    // The first frame of the next minute
                    m_minuteOffsets[nMinuteOffset].nextOffset = newFrameOffset;

                    nMinuteOffset++;
                    // It is our next minute offset
                    m_minuteOffsets[nMinuteOffset].currentOffset = newFrameOffset;
                }
                // this update is specific for our trigger search feature
                newFrameOffset += m_fileList[i].Frames;
            }
            m_minuteOffsets[nMinuteOffset].nextOffset = newFrameOffset;
            // set-up our dictionary
            InitProcessedFrameList();
            // Loads minute 0 as OpenVideoFilesEx does, without starting play.
            PlayFromFileIndex(m_nCurrentFileIndex);

            return true;
        }
        /// <summary>
        /// Used to play a list of video (normally minute video clipes, the current minute
        /// filter by {Index}.
        /// </summary>
        /// <param name="index"></param>
        private void PlayFromFileIndex(int index)
        {
            // Out-of-range indexes return without changing m_nCurrentFileIndex, so callers that
            // move past the last minute leave the loaded minute in place.
            if (m_fileList == null)
            {
                return;
            }
            if (index >= m_fileList.Length)
            {
                // We finished a cicle, reset our index and 
                // start over
                return;
            }
            // This is where the loaded minute changes. Every caller, from opening to scrolling to
            // minute changes in DrawAllWindows, goes through here.
            m_nCurrentFileIndex = index;
            //
            // in this case we have only one video file
            if (m_nTilesAcross == 1 && m_nTilesDown == 1)
            {
                // With a single cell the index picks the file directly, and OpenVideoFile always
                // puts it in cell 0.
                OpenVideoFile(m_fileList[m_nCurrentFileIndex]);
            }
            else
            {
                // open each video file to play and display it in 
                // a particular window
                for (int i = 0; i < m_nTilesAcross * m_nTilesDown; i++)
                {
                    // Clearing every cell first leaves cells without a file in this minute empty,
                    // so PrepareFiles skips them and their last frame is not counted again.
                    m_videoWindow[i].m_video = null;
                }

                for (int i = 0; i < m_fileList.Length; i++)
                {
                    if (m_fileList[i].MinuteIndex == m_nCurrentFileIndex)
                    {
                        OpenVideoFile(m_fileList[i]);
                    }
                }
            }
            // check files that could be out of bounds and set m_index to
            // a correct index
            int nFramecount = PrepareFiles();
            if (nFramecount == 0)
            {
                bSkipFile = true;
            }
            // Adjust the last frame before we move to the next minute
            if (index == (m_minutes2play - 1))
            {
                // Replaces the estimate for the last block's end with the real loaded count, so
                // reaching the end and scrolling to the end use actual frames.
                m_minuteOffsets[index].nextOffset = m_minuteOffsets[index].currentOffset + nFramecount;
            }
            // Copies the block's range into the fields used to turn minute-relative frame numbers
            // into absolute ones and back.
            m_currentMinuteOffset = m_minuteOffsets[index].currentOffset;
            m_nextMinuteOffset = m_minuteOffsets[index].nextOffset;
            // For an empty minute, forward play moves the offset to the block's end, so the
            // absolute position reported is already past it. Reverse play keeps the block's start.
            // The last block's end is moved up by one when it is skipped forward.
            if (bSkipFile)
            {
                // skip one full file
                if (m_playDirection)
                {
                    // Move to the next available file/minute
                    m_currentMinuteOffset = m_minuteOffsets[m_nCurrentFileIndex].nextOffset;
                    if (index == (m_minutes2play - 1))
                    {
                        m_minuteOffsets[index].nextOffset = m_minuteOffsets[index].nextOffset +1;
                    }
                }
                else
                {
                    // Move to the prev available file/minute
                    m_currentMinuteOffset = m_minuteOffsets[m_nCurrentFileIndex].currentOffset;
                }
            }
            // Resets the clock to the first frame to draw, so the timing loop does not sleep
            // across the gap between the old minute and the new one.
            AdjustTime();

        }
        /// <summary>
        /// Adjust time for different windows (cameras)
        /// </summary>
        private void AdjustTime()
        {
            // Moves the playback clock 1 ms beyond the stamp of frame m_nCurrentFrame, in the play
            // direction, so DrawAllWindows counts that frame as due at once. For example, a frame
            // stamped 10:00:05.000 sets the clock to 10:00:05.001 forward, which passes the strict
            // "clock later" test, and to 10:00:04.999 backward, which passes the "stamp at or
            // after clock" test.
            int videoIndex, frameIndex;
            // Positions outside the loaded minute, such as -1 at a reverse boundary or
            // m_framesInMinute after stepping past the end, leave the clock unchanged.
            if (m_nCurrentFrame < 0 || m_nCurrentFrame >= m_framesInMinute)
            {
                return;
            }
            frameIndex = m_sortedFrames[m_nCurrentFrame].m_frameIndex;
            videoIndex = m_sortedFrames[m_nCurrentFrame].m_videoIndex;


            if (m_videoWindow[videoIndex].m_video == null || m_videoWindow[videoIndex].m_video.m_MpegFrames == null)
            {
                return;
            }
            if (frameIndex >= m_videoWindow[videoIndex].m_video.m_MpegFrames.Length)
            {
                return;
            }
            // The sorted table is used to find the frame's own cell and file-local index, because
            // the frame may belong to any cell.
            m_currentTime = m_videoWindow[videoIndex].m_video.m_MpegFrames[frameIndex].dtFrame;

            if (m_playDirection)
            {
                m_currentTime = m_currentTime.AddMilliseconds(1);
            }
            else
            {
                m_currentTime = m_currentTime.AddMilliseconds(-1);
            }
            // Only resets m_skippedCicles, which no other code shown here reads.
            m_skippedCicles = 0;
        }

        /// <summary>
        /// Attaches a file to a cell for the loaded minute. The previous file's reader has
        /// background caching switched off before it is replaced, so only the files in use keep
        /// caching. With several cells the file goes to the first cell whose camera id matches, and
        /// a file with no matching cell is ignored.
        /// </summary>
        private bool OpenVideoFile(VideoFile video)
        {
            if (m_nTilesAcross == 1 && m_nTilesDown == 1)
            {
                if (m_videoWindow[0].m_video != null && m_videoWindow[0].m_video.reader != null)
                {
                    m_videoWindow[0].m_video.reader.EnableBackgroundCaching(false);
                }
                m_videoWindow[0].m_video = video;
                m_videoWindow[0].m_CameraSampleType = video.CameraSampleType;
                if (video.CameraName != null)
                {
                    m_videoWindow[0].m_cameraName = video.CameraName.ToString();
                }
            }
            else
            {
                // open each video file to play and display it in 
                // a particular window
                for (int i = 0; i < m_nTilesAcross * m_nTilesDown; i++)
                {
                    // Camera ids come from SetWindowCamera, so these must be assigned before files
                    // are opened for a multi-cell layout.
                    if (m_videoWindow[i].m_cameraID == video.CameraID)
                    {
                        m_videoWindow[i].m_CameraSampleType = video.CameraSampleType;
                        if (m_videoWindow[i].m_video != null && m_videoWindow[i].m_video.reader != null)
                        {
                            m_videoWindow[i].m_video.reader.EnableBackgroundCaching(false);
                        }
                        m_videoWindow[i].m_video = video;
                        m_videoWindow[i].m_cameraName = (video.CameraName.ToString());
                        break;
                    }
                }
            }
            return true;
        }
        #region Sorting and Indexing
        // video frames can be out of order by one frame
        private void SortFrames()
        {
            // Merges every cell's frames for the minute into one time-ordered sequence. All frames
            // are gathered, sorted by timestamp, and then each sorted frame's position inside its
            // own file is recovered by counting how many frames of the same cell came before it.
            // For example, cell 0 at t=0 and t=2 with cell 1 at t=1 gives (cell 0, frame 0), (cell
            // 1, frame 0), (cell 0, frame 1). This relies on each file's own frames already being
            // in time order.
            int index = 0;
            MpegFrames[] tempFrames = new MpegFrames[m_framesInMinute];
            // One counter per cell. A counter's next value is the file-local index of that cell's
            // next frame in the sorted order.
            int[] frameCounters = new int[m_nTilesAcross * m_nTilesDown];
            // load all frames
            for (int i = 0; i < m_nTilesAcross * m_nTilesDown; i++)
            {
                // Cells with no file or no frames add nothing. The filled length then matches the
                // m_framesInMinute total that PrepareFiles counted from the same tables.
                if (m_videoWindow[i].m_video == null ||
                    m_videoWindow[i].m_video.Frames <= 0)
                {
                    continue;
                }
                for (int j = 0; j < m_videoWindow[i].m_video.m_MpegFrames.Length; j++)
                {
                    tempFrames[index++] = m_videoWindow[i].m_video.m_MpegFrames[j];
                }
            }

            // sort them unsing our dateTime
            SortFrames(ref tempFrames);

            // calculate and assign indexes
            for (int i = 0; i < tempFrames.Length; i++)
            {
                m_sortedFrames[i].m_videoIndex = (int)tempFrames[i].nWindow;
                m_sortedFrames[i].m_frameIndex = frameCounters[tempFrames[i].nWindow]++;
            }
        }
        // sort based on our frame date time
        private void SortFrames(ref MpegFrames[] mpegFrames)
        {
            // Insertion sort on dtFrame. A frame moves only past strictly later frames, so frames
            // with equal stamps keep their gathering order, lower cell first. Input that is almost
            // in order sorts in close to linear time.
            MpegFrames temp = new MpegFrames();
            // no sorting needed if we only have one frame
            for (uint j = 1; j < mpegFrames.Length; j++)
            {
                temp = mpegFrames[j];
                uint i;
                for (i = j; i > 0 && mpegFrames[i - 1].dtFrame > temp.dtFrame; i--)
                {
                    mpegFrames[i] = mpegFrames[i - 1];
                }
                mpegFrames[i] = temp;
            }
        }
        #endregion

        #region Loading Video into RAM

        private int CreateMpegFrames(VideoFile file, int index)
        {
            // Builds the file's frame table from its .ctf index. For each frame it records type,
            // time, file offset and size, sensor and motion data, and the links to the previous
            // and next key frames that stepping and scrubbing use. It returns the number of
            // entries.
            int frames; 

            if (file == null || file.FileName == null)
            {
                return 0;
            }
           
            // replace file extension frame information file
            int extIndex = file.FileName.IndexOf(".m");
            // The index file name is everything before the first ".m" plus ".ctf", so "clip.m4v"
            // becomes "clip.ctf". The index is read from m_RemoteServerAddress when one is set.
            string newName = file.FileName.Substring(0, extIndex) + ".ctf";
            using (TriggerFileReader reader = new TriggerFileReader(newName, this.m_RemoteServerAddress))
            {
                if (reader != null)
                {
                    // This is for backwards compatibility. If the recording is 
                    // smart search and we are watching the original recording,
                    // we only want to play back the video at the original time. 
                    // So, we will read in the smart search file and only play 
                    // back the video at those indices. 

                    if (m_SmartSearchFileReader == null)
                    {
                        // Three record sources are possible. With a smart search reader, or with a
                        // trigger reader in trigger-only mode, the file's own Frames count decides
                        // the length and the reader supplies which .ctf records to use, starting
                        // at the file's offset. Otherwise every record in the .ctf is used in
                        // order.
                        if (m_IsPlayingTriggerVideoOnly && m_TriggerSearchFileReader != null)
                        {
                            frames = file.Frames;
                            m_TriggerSearchFileReader.SetPosition(file.SmartSearchFileOffset);
                        }
                        else
                        {
                            frames = (int)reader.Frames;
                        }
                     }
                    else
                    {
                        frames = file.Frames;
                        m_SmartSearchFileReader.SetPosition(file.SmartSearchFileOffset);
                  
                    }

                    file.m_MpegFrames = new MpegFrames[frames];

                    // Position of the latest key frame seen so far. It starts at 0, so frames
                    // before the first key frame point back to entry 0.
                    int lastIFrame = 0;
                
                    for (int i = 0; i < frames; ++i)
                    {
                        uint triggerIndex;
                        TriggerFileReader.TriggerFileRecord tfr;

                        if (m_SmartSearchFileReader == null)
                        {
                            if (m_IsPlayingTriggerVideoOnly && m_TriggerSearchFileReader != null)
                            {
                                triggerIndex = m_TriggerSearchFileReader.ReadNextIndex();
                                reader.ReadFrame(triggerIndex, out tfr);
                            }
                            else
                            {
                                reader.ReadFrame((uint)i, out tfr);
                            }
                        }
                        else
                        {
                            uint smartSearchIndex = m_SmartSearchFileReader.ReadNextIndex();
                            reader.ReadFrame(smartSearchIndex, out tfr);
                        }

                        // Every frame is stamped with its cell. Sorting, painting and the refresh
                        // data all find the cell from this value.
                        file.m_MpegFrames[i].nWindow = (uint)index;
                        file.m_MpegFrames[i].nFrameType = tfr.FrameType;

                        if (file.m_MpegFrames[i].nFrameType == (uint)eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME ||
                           file.m_MpegFrames[i].nFrameType == (uint)eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME ||
                           file.m_MpegFrames[i].nFrameType == (uint)eSampleType.CC_SAMPLETYPE_MJPEG)
                        {
                            // only I-Frames points to the next I-Frame 
                            for (int j = lastIFrame; j < i; j++)
                            {
                                file.m_MpegFrames[j].nNextIFrame = (uint)i;
                            }
                            lastIFrame = i;
                        }
                        file.m_MpegFrames[i].dtFrame = tfr.FrameTime;
                        // copy Sensor Data
                        file.m_MpegFrames[i].nSensorData = tfr.SensorData;
                        // A zero grid size in the record falls back to Math.Sqrt(100), which is 10
                        // cells along that side.
                        file.m_MpegFrames[i].nMotionDataWidth = tfr.MotionDataWidth == 0 ? (byte)Math.Sqrt(100) : tfr.MotionDataWidth;
                        file.m_MpegFrames[i].nMotionDataHeight = tfr.MotionDataHeight == 0 ? (byte)Math.Sqrt(100) : tfr.MotionDataHeight;
                        // copy Motion Detection    
                        file.m_MpegFrames[i].anMotionData = tfr.MotionData;
                        // our frame size and offset
                        file.m_MpegFrames[i].nVideoFrameSize = tfr.VideoFrameSize;
                        file.m_MpegFrames[i].nVideoFrameOffset = tfr.VideoFrameOffset;
                        // intitialize to record position
                        file.m_MpegFrames[i].nlastIFrame = tfr.LastIFrameIndex;

                        // In smart search mode the table holds only selected records, so the back
                        // link is replaced with the latest key frame's position in this table.
                        if (m_SmartSearchFileReader != null)
                        {
                            file.m_MpegFrames[i].nlastIFrame = (uint)lastIFrame;
                        }
                    }
                    // fix pending frames
                    for (int j = lastIFrame; j < frames; j++)
                    {
                        // Entries from the last key frame to the end have no later key frame, so
                        // they point at the final entry. For example, 8 frames with key frames at
                        // 0 and 5 give entries 5 to 7 the value 7. DisplayCurrentFrame searches by
                        // time when that entry is not a key frame.
                        file.m_MpegFrames[j].nNextIFrame = (uint)(frames - 1);
                    }

                    return frames;
                }
            }
            frames = 0; // error
            return frames;
        }

        // our frame cache and frame indexing (until we find the next frame type or reached the
        // beginning of our video clip in reverse mode
        // each file holds all frames for a particular camera
        public Dictionary<string, List<int>> ProcessedFrames { get; set; }
        /// <summary>
        /// Sets up the loaded minute and returns its frame count. It builds or reuses each cell's
        /// frame table, builds the sorted sequence, opens readers, and creates or rebuilds drawing
        /// contexts when a cell's frame type or size changes. Finally it places m_nCurrentFrame at
        /// the start for forward play or at the end for reverse play.
        /// </summary>
        private int PrepareFiles()
        {

            int index;
            int t_index;

            m_framesInMinute = 0;
            #region Initial
            for (index = 0; index < m_nTilesAcross * m_nTilesDown; index++)
            {

                // A frame table is built only once per file. Coming back to a minute reuses it
                // until CloseVideoFile clears it.
                if (m_videoWindow[index].m_video != null &&
                    m_videoWindow[index].m_video.m_MpegFrames == null)
                {
                    m_framesInMinute += CreateMpegFrames(m_videoWindow[index].m_video, index);
                }
                else
                {
                    if (m_videoWindow[index].m_video != null &&
                        m_videoWindow[index].m_video.m_MpegFrames != null)
                    {
                        m_framesInMinute += m_videoWindow[index].m_video.m_MpegFrames.Length; // duplicate frame count
                    }
                }
            }

            // An empty minute returns before m_sortedFrames is replaced, so the previous table
            // stays in place. PlayFromFileIndex then sets bSkipFile.
            if (m_framesInMinute == 0)
            {
                return 0;
            }

            m_sortedFrames = new SortedFrames[m_framesInMinute];
            m_totalFrames = m_framesInMinute; // update local total frames
            // sort frames if we have more than one file to reproduce
            if (m_nTilesAcross > 1)
            {
                // Layouts are always square, so more than one tile across means several cells and
                // the frames need merging. A single cell maps sorted position i directly to frame
                // i of cell 0.
                SortFrames();
            }
            else
            {
                for (index = 0; index < m_framesInMinute; index++)
                {
                    m_sortedFrames[index].m_frameIndex = index;
                    m_sortedFrames[index].m_videoIndex = 0;
                }
            }
            // To improve speed, we need to prepare for any scroll action. 
            // For scroll actions, we need to 
            // find the correct frame based a I-frame
            try
            {
                for (index = 0; index < m_nTilesAcross * m_nTilesDown; index++)
                {
                    // A reader is created and opened only once per file, and later minutes that
                    // reuse the file reuse its reader.
                    if (m_videoWindow[index].m_video != null &&
                        m_videoWindow[index].m_video.FileName != null &&
                        m_videoWindow[index].m_video.reader == null)
                    {
                        if (this.m_RemoteServerAddress == null)
                        {
                            m_videoWindow[index].m_video.reader = new FileReader();
                        }
                        else
                        {
                            int pageSize;
                            m_videoWindow[index].m_video.reader = new FileReaderRemoting();
                            // With limited bandwidth, remote reads use 4 * 1024 = 4096-byte pages.
                            // Otherwise m_nPageSize kilobytes are used.
                            if (LimitedBandwidth)
                            {
                                pageSize = 4 * 1024;
                            }
                            else
                            {
                                pageSize = m_nPageSize * 1024;
                            }
                            m_videoWindow[index].m_video.reader.SetPageSize(pageSize);
                            // Frame state events from the remote reader are forwarded through
                            // OnUpdateFrameState.
                            m_videoWindow[index].m_video.reader.
                            OnUpdateFrameState += new FrameState(reader_OnUpdateFrameState);
                            m_videoWindow[index].m_video.reader.SetRemoteAddress(m_RemoteServerAddress);
                        }

                        try
                        {
                            m_videoWindow[index].m_video.reader.Open(m_videoWindow[index].m_video.FileName);
                        }
                        catch (System.Exception exception)
                        {
                            // If a file fails to open, its reader is dropped and the minute's
                            // frame count is set to 0. The method then returns 0, so the caller
                            // treats the minute as empty.
                            CLogFile.Log(exception);
                            m_videoWindow[index].m_video.reader = null; // deference object
                            m_framesInMinute = 0;
                        }
                    }
                }

                // see if we have the prerequisites for our search; we need an
                // I-frame for each stream possible
                MethodInvoker initGrand360Delegate = null;
                // Sets up drawing for every cell whose file is open and has a frame table. The
                // first frame's type chooses the decoder for the whole minute.
                for (t_index = 0; t_index < m_nTilesAcross * m_nTilesDown; t_index++)
                {
                    if (m_videoWindow[t_index].m_video != null &&
                        m_videoWindow[t_index].m_video.reader != null &&
                        m_videoWindow[t_index].m_video.reader.IsOpen() &&
                        m_videoWindow[t_index].m_video.m_MpegFrames != null)
                    {
                        eSampleType frameType = (eSampleType)(int)m_videoWindow[t_index].m_video.m_MpegFrames[0].nFrameType;

                        bool bRefreshVideo = false;

                        ulong width = 0, height = 0;

                        // For MPEG-4 and AVC, the bytes from the file's start up to the first
                        // frame's offset are read, and MP4WrapperLib_ReadFrameSize gets the
                        // picture width and height from them. MJPEG keeps 0 x 0.
                        if (frameType == eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME ||
                            frameType == eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME)
                        {
                            int frameSize = (int)m_videoWindow[t_index].m_video.m_MpegFrames[0].nVideoFrameOffset;
                            byte[] tempByte = new byte[frameSize];
                            m_videoWindow[t_index].m_video.reader.Seek(0, SeekOrigin.Begin);
                            m_videoWindow[t_index].m_video.reader.Read(tempByte, 0, frameSize);
                            Utilities.Utilities.MP4WrapperLib_ReadFrameSize(tempByte, frameSize, (int)frameType, ref width, ref height);
                        }

                        // The cell's context is rebuilt when the frame type changes, or when an
                        // MPEG-4 or AVC picture size changes. For example, a camera switching
                        // resolution between minutes forces a new context. The old handle is
                        // destroyed first, and the new type and size are stored for the next
                        // comparison.
                        if ((m_videoWindow[t_index].m_currentMinuteSampleType != frameType) ||
                           ((frameType == eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME || frameType == eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME) && (width != m_videoWindow[t_index].m_frameResolutionWidth || height != m_videoWindow[t_index].m_frameResolutionHeight)))
                        {
                            if (m_videoWindow[t_index].m_videoInit &&
                                m_videoWindow[t_index].m_clientID != IntPtr.Zero)
                            {
                                Utilities.Utilities.MP4WrapperLib_Destroy(m_videoWindow[t_index].m_clientID);
                                m_videoWindow[t_index].m_clientID = IntPtr.Zero;
                            }

                            bRefreshVideo = true;

                            m_videoWindow[t_index].m_currentMinuteSampleType = frameType;
                            m_videoWindow[t_index].m_frameResolutionWidth = width;
                            m_videoWindow[t_index].m_frameResolutionHeight = height;
                        }

                        // MJPEG cells get no native context. PaintCurrentFrame draws them with
                        // GDI+, and only GrandEye MJPEG cells need their rendering object created,
                        // once, on the UI thread.
                        if (frameType == eSampleType.CC_SAMPLETYPE_MJPEG)
                        {
                            // this is our portion to handle 360 degrees frames
                            if (m_videoWindow[t_index].m_video.IsGrandEye && m_videoWindow[t_index].m_videoInit == false)
                            {
                                if (initGrand360Delegate == null)
                                {
                                    // The delegate captures the loop variable t_index, not a copy.
                                    // Invoke runs it on the UI thread and waits for it to finish,
                                    // so it still sees the current cell.
                                    initGrand360Delegate = delegate()
                                    {
                                        if (m_videoWindow[t_index].m_GEObject == null)
                                        {
                                            m_videoWindow[t_index].m_GEObject =
                                            new GrandEyeVideoObject(this, m_videoWindow[t_index].m_rc.Width,
                                            m_videoWindow[t_index].m_rc.Height,
                                            m_videoWindow[t_index].m_rc.Left,
                                            m_videoWindow[t_index].m_rc.Top);
                                        }
                                    };
                                }
                                Invoke(initGrand360Delegate);
                            }
                        }
                        else if (bRefreshVideo)
                        {
                            MethodInvoker initMethodInvoker = null;
                            MethodInvoker initMethodInvoker2 = null;

                            // The bytes before the first frame's data are given to the new context
                            // as its setup data.
                            int frameSize = (int)m_videoWindow[t_index].m_video.m_MpegFrames[0].nVideoFrameOffset;


                            pFrame = new byte[frameSize];
                            m_videoWindow[t_index].m_video.reader.Seek(0, SeekOrigin.Begin);
                            m_videoWindow[t_index].m_video.reader.Read(pFrame, 0, frameSize);

                            // InitDrawingEx takes a native pointer, so the bytes are copied to
                            // unmanaged memory. They are freed only after Invoke and
                            // OnVideoFilePainted have finished with them.
                            IntPtr ptr = Marshal.AllocHGlobal(pFrame.Length);
                            Marshal.Copy(pFrame, 0, ptr, pFrame.Length);

                            // A GrandEye cell that is not yet initialized gets a decompression
                            // context and a rendering object instead of a drawing window.
                            if (m_videoWindow[t_index].m_video.IsGrandEye && m_videoWindow[t_index].m_videoInit == false)
                            {
                                if (initMethodInvoker == null)
                                {
                                    initMethodInvoker = delegate()
                                    {
                                        m_videoWindow[t_index].m_VDLib_ClientID = Utilities.Utilities.VideoDecompressionWrapperLib_InitDrawing(m_videoWindow[t_index].m_cameraID, pFrame, frameSize, 0, 0, (int)frameType, true);
                                        if (m_videoWindow[t_index].m_GEObject == null)
                                        {
                                            m_videoWindow[t_index].m_GEObject =
                                            new GrandEyeVideoObject(this, m_videoWindow[t_index].m_rc.Width,
                                            m_videoWindow[t_index].m_rc.Height,
                                            m_videoWindow[t_index].m_rc.Left,
                                            m_videoWindow[t_index].m_rc.Top);
                                        }
                                    };
                                }
                                Invoke(initMethodInvoker);
                            }
                            else
                            {
                                if (initMethodInvoker2 == null)
                                {
                                    initMethodInvoker2 = delegate()
                                    {
                                        // Rotated images are created without aspect ratio
                                        // handling. The rotation is then applied, and positive
                                        // rotations turn aspect ratio on and redraw the window at
                                        // the cell's rectangle. Unrotated images use the control's
                                        // KeepAspectRatio setting.
                                        if (m_videoWindow[t_index].m_video.RotateImage > 0)
                                        {
                                            m_videoWindow[t_index].m_clientID = Utilities.Utilities.MP4WrapperLib_InitDrawingEx(1, Handle, (int)frameType, m_videoWindow[t_index].m_rc, ptr, frameSize, 0, 0, false, 0);
                                        }
                                        else
                                        {
                                            m_videoWindow[t_index].m_clientID = Utilities.Utilities.MP4WrapperLib_InitDrawingEx(1, Handle, (int)frameType, m_videoWindow[t_index].m_rc, ptr, frameSize, 0, 0, m_KeepAspectRatio, 0);
                                        }
                                        if (m_videoWindow[t_index].m_clientID != IntPtr.Zero && m_videoWindow[t_index].m_video.RotateImage != 0)
                                        {
                                            Utilities.Utilities.MP4WrapperLib_RotateImage(m_videoWindow[t_index].m_clientID, m_videoWindow[t_index].m_video.RotateImage);
                                            if (m_videoWindow[t_index].m_video.RotateImage > 0)
                                            {
                                                Utilities.Utilities.MP4WrapperLib_KeepAspectRatio(m_videoWindow[t_index].m_clientID, true);
                                                Utilities.Utilities.MP4WrapperLib_RefreshWindowEx(m_videoWindow[t_index].m_clientID, Handle, m_videoWindow[t_index].m_rc, false);
                                            }
                                        }
                                        // A new handle receives the current motion, smart search
                                        // box and frame size settings, so it matches what the
                                        // property setters pushed to the older contexts.
                                        if (m_videoWindow[t_index].m_clientID != IntPtr.Zero)
                                        {
                                            if (m_DisplayMotionActivity == true)
                                            {
                                                if (m_IsUsingSmartSearch)
                                                {
                                                    if (this.m_SmartSearchMotionBoxes != null & this.m_SmartSearchMotionBoxes.Length > 0)
                                                    {
                                                        byte[] motionData = new byte[400];
                                                        for (int y = 0; y < 100; ++y)
                                                        {
                                                            byte mask = (byte)(0x01 << (y % 8));
                                                            motionData[y * 4] = 0;
                                                            if ((m_SmartSearchMotionBoxes[y / 8] & mask) > 0)
                                                            {
                                                                motionData[y * 4] = 1;
                                                            }
                                                        }
                                                        Utilities.Utilities.MP4WrapperLib_DisplaySmartSearchBoxes(m_videoWindow[t_index].m_clientID, true, motionData, motionData.Length);
                                                    }
                                                }
                                                else
                                                {
                                                    Utilities.Utilities.MP4WrapperLib_DisplaySmartSearchBoxes(m_videoWindow[t_index].m_clientID, false, null, 0);
                                                }
                                            }
                                            Utilities.Utilities.MP4WrapperLib_DisplayMotionActivity(m_videoWindow[t_index].m_clientID, m_DisplayMotionActivity);
                                            Utilities.Utilities.MP4WrapperLib_DisplayFrameSizeEx(m_videoWindow[t_index].m_clientID, m_DisplayFrameSize, HexColorUtil.ColorToHex(System.Drawing.Color.Red));
                                        }
                                    };
                                }
                                Invoke(initMethodInvoker2);
                            }
                            if (OnVideoFilePainted != null)
                            {
                                OnVideoFilePainted(pFrame, m_videoWindow[t_index].m_video);
                            }
                            Marshal.FreeHGlobal(ptr);
                        }
                        // The cell is marked initialized even if the handle came back as zero.
                        // Handle checks elsewhere prevent calls on a zero handle.
                        m_videoWindow[t_index].m_videoInit = true;
                    }
                }

            }
            catch (Exception exception)
            {
                // A failure while opening readers or building contexts is logged. The position
                // reset below still runs, so the caller gets the frame count.
                CLogFile.Log(exception);
            }

            // Forward play starts at the first frame of the minute and reverse play at the last,
            // so reverse play continues smoothly from the previous minute's start. The painted
            // index is synchronized so that stepping starts from here.
            if (m_playDirection)
            {
                m_nCurrentFrame = 0;
            }
            else
            {
                m_nCurrentFrame = m_framesInMinute - 1;
            }
            m_nPaintedFrame = m_nCurrentFrame;

            AdjustTime();

            #endregion
            return m_framesInMinute;

        }


        /// <summary>
        /// Passes remote reader frame state on to subscribers of OnUpdateFrameState. It is called
        /// on whatever thread the reader raises its event.
        /// </summary>
        private void reader_OnUpdateFrameState(VideoFrameState frame_state)
        {
            if (OnUpdateFrameState != null)
            {
                OnUpdateFrameState(frame_state);
            }
        }
        /// <summary>
        /// Creates the dictionary once and empties it on every open, so frames painted for earlier
        /// files are not carried over.
        /// </summary>
        private void InitProcessedFrameList()
        {
            if (ProcessedFrames == null)
            {
                ProcessedFrames = new Dictionary<string, List<int>>();
               
            }
            ProcessedFrames.Clear();
        }
        /// <summary>
        /// Closes every open reader and drops every frame table in the file list. Frame tables are
        /// cleared even when the reader was not open.
        /// </summary>
        private void CloseVideoFile()
        {
            if (m_fileList == null ||
                m_fileList.Length == 0)
            {
                return;
            }
            for (int index = 0; index < m_fileList.Length; index++)
            {
                if (m_fileList[index] != null &&
                    m_fileList[index].reader != null &&
                    m_fileList[index].reader.IsOpen())
                {
                    m_fileList[index].reader.Close();
                    m_fileList[index].reader = null; // deference our object
                }
                if (m_fileList[index].m_MpegFrames != null)
                {
                    m_fileList[index].m_MpegFrames = null;
                }
            }
        }
        #endregion

        #region Player Control
        public bool Play()
        {
            // Play ends scrubbing, so LoadCurrentFrame reads from the reader again instead of only
            // from the cache.
            m_scrubbing = false;
            m_playDirection = true;
            // Setting m_scrolling makes the first forward paint start from a key frame, so
            // playback can begin from any frame the stepping or scrubbing left on screen.
            m_scrolling.Set();
            // The clock is reset to the current frame so the loop does not wait across a gap left
            // by a pause or a seek.
            AdjustTime();
            videoPlayingEvent.Set();
            m_CurrentStatus = MediaStatus.Running;

            // Background caching is switched on for every open reader in the list, and Pause
            // switches it off again.
            if (m_fileList != null)
            {
                for (int i = 0; i < m_fileList.Length; ++i)
                {
                    if (m_fileList[i] != null &&
                        m_fileList[i].reader != null &&
                        m_fileList[i].reader.IsOpen())
                    {
                        m_fileList[i].reader.EnableBackgroundCaching(true);
                    }
                }
            }

            // Unlike Pause and Stop, the event is raised on the calling thread without marshaling.
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(m_CurrentStatus);
            }

            return true;
        }

        public bool Pause()
        {
            // The event is raised only on a real change of state. It is raised through Invoke when
            // Pause runs off the UI thread, which happens when Scroll2Position calls it from the
            // scroll thread.
            if (m_CurrentStatus != MediaStatus.Paused)
            {
                // The timing loop finishes its current iteration and then blocks on its next
                // WaitOne.
                videoPlayingEvent.Reset();
                m_CurrentStatus = MediaStatus.Paused;

                if (this.OnStatusChanged != null)
                {
                    if (InvokeRequired)
                    {
                        Invoke(new Action(() => OnStatusChanged(m_CurrentStatus)));
                    }
                    else
                    {
                        OnStatusChanged(m_CurrentStatus);
                    }

                }
            }
            // The key frame flag and caching are reset even when playback was already paused.
            m_scrolling.Reset();

            if (m_fileList != null)
            {
                for (int i = 0; i < m_fileList.Length; ++i)
                {
                    if (m_fileList[i] != null &&
                        m_fileList[i].reader != null &&
                        m_fileList[i].reader.IsOpen())
                    {
                        m_fileList[i].reader.EnableBackgroundCaching(false);
                    }
                }
            }
            return true;
        }

        public bool Stop()
        {
            // Stop can be reached from DrawAllWindows on the timing thread, which holds the frame
            // lock. Its UI work is therefore queued with BeginInvoke instead of waited on.
            videoPlayingEvent.Reset();
            m_CurrentStatus = MediaStatus.Stopped;
            if (this.OnStatusChanged != null)
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => OnStatusChanged(m_CurrentStatus)));
                }
                else
                {
                    OnStatusChanged(m_CurrentStatus);
                }
            }
            m_scrolling.Reset();
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => Cursor = Cursors.Default));
            }
            else
            {
                Cursor = Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Reverse play always starts from key frames in DisplayCurrentFrame, so the flag is
        /// cleared. No status event is raised, and reader caching is left as it was.
        /// </summary>
        public bool PlayBackwards()
        {
            m_playDirection = false;
            m_scrolling.Reset();
            AdjustTime();
            videoPlayingEvent.Set();
            m_CurrentStatus = MediaStatus.Running;
            return true;
        }

        /// <summary>
        /// It needs three basic things to render a frame according with our cicle time frame rate
        ///    1.- START_BEGIN_MINUTE_READY, when the player starts at the beginning of our video clip
        ///    2.- END_MINUTE_READY, when we reach the end of our video clip
        ///    3.- Vpg**, the current renderized frame indentified by {m_nCurrentFrame}
        /// Also, this function is triggered by a button and/or function call
        /// </summary>
        /// <returns></returns>
        public void BeginningOfVideo()
        {
            // Stops playback and reloads minute 0 going forward. PrepareFiles sets m_nCurrentFrame
            // to 0 and the clock to just after frame 0.
            videoPlayingEvent.Reset();
            m_CurrentStatus = MediaStatus.Stopped;
            m_playDirection = true;
            m_scrolling.Reset();
            m_nCurrentFileIndex = 0;
            PlayFromFileIndex(m_nCurrentFileIndex);
            AdjustTime();
            // The one-cycle draw paints frame 0 and any following frames with the same stamp, so
            // each cell shows its first picture. It stops after MAXWINDOW + 1 frames.
            DrawAllWindows(m_nCurrentFrame, true);
            if (this.OnFrameChanged != null)
            {
                OnFrameChanged(m_nCurrentFrame + m_currentMinuteOffset); // we don't need to convert to local time
            }
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(m_CurrentStatus);
            }
        }
        // scrubbing issue, just go to the first file from the beginning
        public void BeginningOfVideo(bool bIsForcingPaint)
        {
            videoPlayingEvent.Reset();
            m_CurrentStatus = MediaStatus.Stopped;
            m_playDirection = true;
            m_scrolling.Reset();
            m_nCurrentFileIndex = 0;
            // Unlike the other overload, this one paints only when asked and reports the minute's
            // start offset instead of the current frame.
            PlayFromFileIndex(0);
            AdjustTime();

            if (bIsForcingPaint)
            {
                DrawAllWindows(0, true); // force to render a completed group of frames
            }

            if (this.OnFrameChanged != null)
            {
                OnFrameChanged(m_currentMinuteOffset); // we don't need to convert to local time
            }
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(m_CurrentStatus);
            }
        }

        /// <summary>
        /// It needs three basic things to render a frame according with our cicle time frame rate
        ///   1.- START_BEGIN_MINUTE_READY, when the player starts at the beginning of our video clip
        ///   2.- END_MINUTE_READY, when we reach the end of our video clip
        ///   3.- Vpg**, the current renderized frame indentified by {m_nCurrentFrame}
        /// Also, this function is triggered by a button and/or function call
        /// </summary>
        /// <returns></returns>
        public void EndOfVideo()
        {
            // Direction is set forward before loading, so PrepareFiles starts at frame 0. The next
            // line then moves the position to the minute's last frame.
            videoPlayingEvent.Reset();
            m_CurrentStatus = MediaStatus.Stopped;

            m_playDirection = true;
            m_scrolling.Reset();

            // Loads the last minute block. Its end offset is corrected there with the real frame
            // count.
            m_nCurrentFileIndex = m_minutes2play - 1;
            PlayFromFileIndex(m_nCurrentFileIndex);

            m_nCurrentFrame = m_framesInMinute - 1;
            AdjustTime();
            // Draws the last frame with the clock set just after it. Frames in other cells that
            // share the same stamp are drawn too.
            DrawAllWindows(m_nCurrentFrame, true); // force to render a completed group of frames
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(m_CurrentStatus);
            }
            if (this.OnFrameChanged != null)
            {
                OnFrameChanged(m_nCurrentFrame + m_currentMinuteOffset); // we don't need to convert to local time
            }
        }
        /// <summary>
        /// It needs three basic things to render a frame according with our cicle time frame rate
        ///    1.- START_BEGIN_MINUTE_READY, when the player starts at the beginning of our video clip
        ///    2.- END_MINUTE_READY, when we reach the end of our video clip
        ///    3.- Vpg**, the current renderized frame indentified by {m_nCurrentFrame}
        /// Also, this function is triggered by a button and/or function call
        /// </summary>
        /// <returns></returns>

        public void FrameForward()
        {
            videoPlayingEvent.Reset();
            m_CurrentStatus = MediaStatus.Paused;


            m_playDirection = true;
            m_scrolling.Reset();

            // Steps from the frame on screen; the play loop has already moved m_nCurrentFrame past
            // it. There is no upper bound here. Stepping past the last frame lets DrawAllWindows
            // move to the next minute.
            m_nCurrentFrame = m_nPaintedFrame + 1;
            // The clock is put 1 ms past the new frame's stamp, so DrawAllWindows draws only that
            // frame and any frames sharing its stamp. For example, if frame 9 is painted, frame 10
            // is drawn next.
            AdjustTime();
            DrawAllWindows(m_nCurrentFrame, false);
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(m_CurrentStatus);
            }
            if (this.OnFrameChanged != null)
            {
                OnFrameChanged(m_nCurrentFrame + m_currentMinuteOffset); // convert minute time to local time
            }

        }

        public void FrameBackward()
        {
            videoPlayingEvent.Reset();
            m_CurrentStatus = MediaStatus.Paused;

            // Reverse direction makes DisplayCurrentFrame start from a key frame. Stepping back
            // onto a non-key frame therefore shows the key frame before it.
            m_playDirection = false;
            m_scrolling.Reset();

            m_nCurrentFrame = m_nPaintedFrame - 1;
            // Clamping at 0 keeps stepping back inside the loaded minute. It does not cross into
            // the previous minute.
            if (m_nCurrentFrame < 0)
                m_nCurrentFrame = 0; // we should not go over 0

            AdjustTime();

            // With the clock 1 ms before the target stamp, the reverse draw paints the target
            // frame and then stops at the next earlier stamp.
            DrawAllWindows(m_nCurrentFrame, false);

            // update on status
            if (this.OnStatusChanged != null)
            {
                OnStatusChanged(m_CurrentStatus);
            }
            if (this.OnFrameChanged != null)
            {
                OnFrameChanged(m_nCurrentFrame + m_currentMinuteOffset); // convert minute time to local time
            }

        }
        #endregion
        /// <summary>
        /// Returns the frame index actually painted, which can be a key frame other than nFrame.
        /// The time label is still updated from nFrame.
        /// </summary>
        private int SetFrame(VideoFile file, int nFrame)
        {
            int framedisplayed = DisplayCurrentFrame(file, nFrame);
            UpdateVideoTime(file, nFrame);
            return framedisplayed;
        }
        #region SmartSearch Functions

        public bool SmartSearchState
        {
            get
            {
                return m_IsUsingSmartSearch;
            }
            set
            {
                m_IsUsingSmartSearch = value;
            }
        }
        public SmartSearchFileReader SmartSearchFileReader
        {
            get
            {
                return m_SmartSearchFileReader;
            }
            set
            {
                m_SmartSearchFileReader = value;
            }
        }

        private bool m_IsDateTimeShown = true;

        public bool IsDateTimeShown
        {
            set
            {
                m_IsDateTimeShown = value;
            }
            get
            {
                return m_IsDateTimeShown;
            }
        }

        public bool KeepAspectRatio
        {
            get
            {
                return m_KeepAspectRatio;
            }
            set
            {
                m_KeepAspectRatio = value;
            }
        }

        /// <summary>
        /// Generate Smart search grid boxes, each frame could have more than
        /// one motion vector, there are 400 motion vector boxes per camera
        /// </summary>
        Dictionary<int, Object> m_SmartSearchPolygonsByID = new Dictionary<int, Object>();

        public Dictionary<int, object> SmartSearchPolygons
        {
            get
            {
                return m_SmartSearchPolygonsByID;
            }
            set
            {
                // The old dictionary is emptied before being replaced, so any caller still holding
                // it sees it empty.
                m_SmartSearchPolygonsByID.Clear();
                m_SmartSearchPolygonsByID = value;
            }
        }

        byte[] m_SmartSearchMotionBoxes = new byte[MOTION_BYTES];
        public byte[] SmartSearchMotionBoxes
        {
            get
            {
                return m_SmartSearchMotionBoxes;
            }

            set
            {
                // Copies into the existing 16-byte buffer instead of keeping the caller's array,
                // so later changes by the caller do not affect the boxes.
                for (int i = 0; i < MOTION_BYTES; ++i)
                {
                    m_SmartSearchMotionBoxes[i] = value[i];
                }
            }
        }
        #region Trigger And Smart Search
        /// <summary>
        /// Read by CreateMpegFrames. It only has effect when TriggerSearchFileReader is set and no
        /// smart search reader is set.
        /// </summary>
        private bool m_IsPlayingTriggerVideoOnly;
        public bool IsPlayingTriggerVideoOnly { get { return m_IsPlayingTriggerVideoOnly; } set { m_IsPlayingTriggerVideoOnly = value; } }

        public SmartSearchFileReader TriggerSearchFileReader
        { get { return m_TriggerSearchFileReader; } set { m_TriggerSearchFileReader = value; } }
        #endregion
        #endregion
        #region attributes and drawing in the screen
        public List<Rectangle> MotionRectangles
        {
            get
            {
                // Recomputed from the current frame on every read, so two reads can return
                // different lists.
                GetMotionRectangle();
                return m_motion_rectangles;
            }
        }

        private void GetMotionRectangle()
        {
            // Reads cell 0 and uses m_nCurrentFrame as a direct index into its table. In a
            // single-cell layout the sorted position equals the frame index.
            MpegFrames[] mpegFrames = m_videoWindow[0].m_video.m_MpegFrames;
            // Block size is the control size divided by the motion grid size, rounded up. A
            // 640-pixel width with a 10-cell grid gives 64, and 645 gives 65.
            int motionBlockWidth = ((int)Math.Ceiling((double)this.Width / (double)mpegFrames[m_nCurrentFrame].nMotionDataWidth));
            int motionBlockHeight = ((int)Math.Ceiling((double)this.Height / (double)mpegFrames[m_nCurrentFrame].nMotionDataHeight));
            m_motion_rectangles = CropImageManipulator.CroppingRectanglesVerticalPackaging(this.Width, this.Height, motionBlockWidth, motionBlockHeight);
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Decode and paint one frame for each camera
        /// </summary>
        /// <param name="file"></param>
        /// <param name="frame"></param>
        /// <returns></returns>
        private int DisplayCurrentFrame(VideoFile file, int frame)
        {
            // Backward play always starts from a key frame. Forward play does so only once after
            // m_scrolling has been set, and the check here clears it so later frames decode in
            // sequence.
            bool bKey = false;
            if (!m_playDirection)
            {
                bKey = true;
            }
            else
            {
                if (m_scrolling.WaitOne(0))
                {
                    bKey = true;
                    m_scrolling.Reset();
                }

            }
            try
            {
                // A non-key frame cannot be decoded on its own after a jump, so the frame is moved
                // to a key frame first.
                bool isFrameIFrame = ExtensionMethods.IsIFrame(file.m_MpegFrames[frame].nFrameType);
                // Skip to the next iframe

                if (bKey && !isFrameIFrame)
                {
                    // The first move follows the links CreateMpegFrames stored. For example, with
                    // key frames at 0 and 30, forward scrubbing to 12 jumps to 30, and backward to
                    // 12 jumps to 0.
                    if (m_playDirection)
                    {
                        //regular play in the forward direciton
                        frame = (int)file.m_MpegFrames[frame].nNextIFrame;
                    }
                    else
                    {
                        // fast rewind - go back to the previous I-frame
                        frame = (int)file.m_MpegFrames[frame].nlastIFrame;
                    }

                    isFrameIFrame = ExtensionMethods.IsIFrame(file.m_MpegFrames[frame].nFrameType);

                    // The link can land on a non-key frame at a table's end. The search then falls
                    // back to time.
                    if (!isFrameIFrame)
                    {
                        // this next call should bypass I-Frame item without movement
                        if (m_playDirection)
                        {
                            // this second call should bypass I-Frame item without movement
                            frame = Array.FindIndex(file.m_MpegFrames, (f) => ExtensionMethods.IsIFrame(f.nFrameType) && f.dtFrame > file.m_MpegFrames[frame].dtFrame);
                            // The predicate reads frame during the search, before the result is
                            // assigned to it, so it compares against the frame the link led to.
                            // With no later key frame, the last key frame in the file is used.
                            if (frame == -1)
                            {
                                frame = Array.FindLastIndex(file.m_MpegFrames, (f) => ExtensionMethods.IsIFrame(f.nFrameType));
                            }
                        }
                        else
                        {
                            // this second call should bypass I-Frame item without movement
                            frame = Array.FindLastIndex(file.m_MpegFrames, (f) => ExtensionMethods.IsIFrame(f.nFrameType) && f.dtFrame < file.m_MpegFrames[frame].dtFrame);
                            // Backward fallback: use the last key frame stamped earlier, or
                            // failing that, the first key frame in the file.
                            if (frame == -1)
                            {
                                frame = Array.FindIndex(file.m_MpegFrames, (f) => ExtensionMethods.IsIFrame(f.nFrameType));
                            }
                        }
                        isFrameIFrame = true;
                    }
                }

                LoadCurrentFrame(file, frame, isFrameIFrame); // load fame into memory
            }
            catch (System.Exception exception)
            {
                CLogFile.Log(exception);
            }
            // Returns the index actually painted. DrawAllWindows compares it with the requested
            // index to resynchronize or count skipped frames.
            return frame;
        }
        // Load and paint the current frame in our initialized our context
        // Important: paint a frame based on the iFrame from nWindow
        private void LoadCurrentFrame(VideoFile file, int frame, bool bKey)
        {
            // Reads a frame's bytes, records it in ProcessedFrames and has it painted on the UI
            // thread. Key frames are then stored as the cell's refresh point. Exceptions other
            // than a thread abort propagate to DisplayCurrentFrame, which logs them.
            try
            {
                // All frames in one file carry the same cell number, so the first entry gives the
                // cell.
                int index = (int)file.m_MpegFrames[0].nWindow;

                int frameSize = (int)file.m_MpegFrames[frame].nVideoFrameSize;

                int bytesReaded = 0;


                pFrame = new byte[frameSize];

                // While scrubbing over limited bandwidth, only data already cached is used. A
                // frame that is not cached, or an empty read, returns without painting, so
                // dragging never waits on the network.
                if (LimitedBandwidthScrubbing)
                {
                    if (!file.reader.IsCached(file.m_MpegFrames[frame].nVideoFrameOffset))
                    {
                        return;
                    }
                    else
                    {
                        file.reader.SetPosition(file.m_MpegFrames[frame].nVideoFrameOffset);
                        bytesReaded = file.reader.ReadFromCache(pFrame, 0, frameSize);
                        if (bytesReaded <= 0)
                        {
                            return;

                        }

                    }
                }
                else
                {
                    file.reader.SetPosition(file.m_MpegFrames[frame].nVideoFrameOffset);
                    file.reader.Read(pFrame, 0, frameSize);                    
                }

                // check if we have entries for this item already
                List<int> processedFrameList = new List<int>();
                // ProcessedFrames keeps, per file name, the frame indexes painted so far, each
                // listed once.
                if (this.ProcessedFrames.ContainsKey(file.FileName) == false)
                {
                    processedFrameList.Add(frame);
                    this.ProcessedFrames.Add(file.FileName, processedFrameList);
                }
                else
                {
                    this.ProcessedFrames.TryGetValue(file.FileName, out processedFrameList);
                    var matches = (from emp in processedFrameList
                             where emp == frame
                             select emp);
                    if (matches.Count() == 0)
                    {
                        processedFrameList.Add(frame);

                        // The list is removed and added again under the same key. That key then
                        // maps to the same list object, which now includes the new frame.
                        this.ProcessedFrames.Remove(file.FileName);
                        this.ProcessedFrames.Add(file.FileName, processedFrameList);
                    }
                }

                if (InvokeRequired)
                {
                    // The event is reset before queuing the paint, so the wait below cannot pass
                    // on an earlier set. The loading thread then blocks until PaintCurrentFrame's
                    // finally sets it, which keeps pFrame in place and stops this thread from
                    // outrunning the UI.
                    videoSyncEvent.Reset();
                    BeginInvoke(new PaintCurrentFrameDelegate(PaintCurrentFrame), new Object[] { file, frame });
                    videoSyncEvent.WaitOne();
                }
                else
                {
                    // On the UI thread the frame is painted directly, with no queuing or waiting.
                    PaintCurrentFrame(file, frame);
                }
                pFrame = null;
                // Only key frames become refresh points, because RefreshVideo paints a single
                // frame without its predecessors.
                if (bKey)
                {
                    m_videoWindow[index].m_videoRefresh = file;
                    m_videoWindow[index].m_frame2refresh = frame;
                }
            }
            catch (ThreadAbortException)
            {

            }
        }

        /// <summary>
        /// Only use this function if we have an handle in our window (valid window)
        /// </summary>
        /// <param name="file"></param>
        /// <param name="frame"></param>
        private void PaintCurrentFrame(VideoFile file, int frame)
        {
            // Runs on the UI thread. It paints pFrame into the frame's cell and records the frame
            // and file name as the cell's last painted picture. It sets videoSyncEvent in every
            // case, including when painting throws, so the thread waiting in LoadCurrentFrame
            // always resumes.
            try
            {
                try
                {
                    if (file.m_MpegFrames != null)
                    {
                        int index = (int)file.m_MpegFrames[0].nWindow;
                        int frameSize = (int)file.m_MpegFrames[frame].nVideoFrameSize;
                        // These two values are the ones SaveMultipleWindowJpeg exports for this
                        // cell.
                        m_videoWindow[index].m_Currentframe = frame;
                        m_videoWindow[index].m_Currentframefile = file.FileName;
                        if (file.IsGrandEye == true)
                        {
                            int width = 0;
                            int height = 0;
                            // GrandEye frames that are not MJPEG are decoded to a BGR bitmap
                            // first. The buffer holds width * height * 3 bytes plus a DIB header
                            // plus one byte, so 640x480 needs 921600 + sizeof(DIB) + 1. pFrame is
                            // replaced by that bitmap, and the width and height stay 0 for MJPEG.
                            if (file.m_MpegFrames[frame].nFrameType != (uint)eSampleType.CC_SAMPLETYPE_MJPEG)
                            {
                                Utilities.Utilities.VideoDecompressionWrapperLib_UpdateFrame(m_videoWindow[index].m_VDLib_ClientID, pFrame, frameSize, (int)file.m_MpegFrames[frame].nFrameType, false);
                                Utilities.Utilities.VideoDecompressionWrapperLib_GetWidthHeight(m_videoWindow[index].m_VDLib_ClientID, out width, out height);

                                uint newSize = (uint)(width * height * 3 + Marshal.SizeOf(typeof(DIB)) + 1);
                                pFrame = null;
                                pFrame = new byte[newSize];
                                Utilities.Utilities.VideoDecompressionWrapperLib_GetBitmapBGR(m_videoWindow[index].m_VDLib_ClientID, pFrame, newSize, width, height);
                            }
                            if (m_videoWindow[index].m_GEObject != null)
                            {
                                m_videoWindow[index].m_GEObject.Update360Image((eSampleType)(int)file.m_MpegFrames[frame].nFrameType, pFrame, width, height);
                            }
                        }
                        else
                        {
                            // Plain MJPEG frames are decoded with GDI+ and scaled to the cell
                            // rectangle. The overlays are drawn onto the scaled bitmap, which is
                            // then drawn straight onto the control.
                            if (file.m_MpegFrames[frame].nFrameType == (int)eSampleType.CC_SAMPLETYPE_MJPEG)
                            {
                                using (var imageStream = new MemoryStream(pFrame))
                                {
                                    using (System.Drawing.Image i = System.Drawing.Image.FromStream(imageStream))
                                    {

                                        using (var gp = this.CreateGraphics())
                                        {
                                            using (Bitmap flag = new Bitmap(i, m_videoWindow[index].m_rc.Width, m_videoWindow[index].m_rc.Height))
                                            {
                                                using (var canvas = Graphics.FromImage(flag))
                                                {

                                                    // Draw the camera name if enabled
                                                    if (m_DisplayCameraName)
                                                    {
                                                        canvas.DrawString(m_videoWindow[index].m_cameraName ?? "",
                                                                              new System.Drawing.Font("Tahoma", 12),
                                                                              new SolidBrush(cFontColor),
                                                                              0, 0);
                                                    }

                                                    // Draw the time if enabled
                                                    if (m_DisplayDateTime)
                                                    {

                                                        // The stamp is converted to local time and then
                                                        // shifted by the recorder's difference when enabled.
                                                        // With hvrTimeDiffInMinutes = 30, a 15:00 local
                                                        // stamp shows as 15:30.
                                                        DateTime time = file.m_MpegFrames[frame].dtFrame.ToLocalTime();
														if (adjustTimeToHVRTimeZone)
															time = time.AddMinutes(hvrTimeDiffInMinutes);
                                                        // The time sits 2 pixels from the left and 23 pixels
                                                        // above the cell's bottom edge.
                                                        canvas.DrawString(time.ToString(),
                                                            new System.Drawing.Font("Tahoma", 12),
                                                            new SolidBrush(cFontColor),
                                                            2,
                                                            (m_videoWindow[index].m_rc.Bottom - m_videoWindow[index].m_rc.Top) - 23);
                                                    }
                                                    gp.DrawImageUnscaled(flag, m_videoWindow[index].m_rc.Left, m_videoWindow[index].m_rc.Top);
                                                    imageStream.Flush();
                                                    imageStream.Close();
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                DateTime time = file.m_MpegFrames[frame].dtFrame.ToLocalTime();
                                if (adjustTimeToHVRTimeZone)
                                    time = time.AddMinutes(hvrTimeDiffInMinutes);
                                // Overlay settings are pushed with every frame, so changes to
                                // DisplayDateTime, DisplayCameraName or cFontColor show on the
                                // next paint.
                                Utilities.Utilities.MP4WrapperLib_DisplayDateTimeEx(m_videoWindow[index].m_clientID, m_DisplayDateTime, HexColorUtil.ColorToHex(cFontColor));
                                Utilities.Utilities.MP4WrapperLib_DisplayCaptionEx(m_videoWindow[index].m_clientID, m_DisplayCameraName, (m_videoWindow[index].m_cameraName != null) ? m_videoWindow[index].m_cameraName.ToString() : "", HexColorUtil.ColorToHex(cFontColor));


                                // Per-frame motion bits are expanded the same way as the smart
                                // search mask, one bit into the first byte of every group of four,
                                // and sent together with the frame.
                                if (m_DisplayMotionActivity == true && file.m_MpegFrames[frame].anMotionData != null && file.m_MpegFrames[frame].anMotionData.Count() > 0)
                                {
                                    byte[] motionData = new byte[400];
                                    for (int y = 0; y < 100; ++y)
                                    {
                                        byte mask = (byte)(0x01 << (y % 8));
                                        motionData[y * 4] = 0;
                                        if ((file.m_MpegFrames[frame].anMotionData[y / 8] & mask) > 0)
                                        {
                                            motionData[y * 4] = 1;
                                        }
                                    }
                                    Utilities.Utilities.MP4WrapperLib_UpdateFrameAndMotionEx(
                                    m_videoWindow[index].m_clientID,
                                    pFrame,
                                    frameSize,
                                    (int)file.m_MpegFrames[frame].nFrameType,
                                    motionData,
                                    motionData.Length, 1, time.ToString());
                                }
                                else
                                {
                                    Utilities.Utilities.MP4WrapperLib_UpdateFrameEx(
                                    m_videoWindow[index].m_clientID,
                                    pFrame,
                                    frameSize,
                                    (int)file.m_MpegFrames[frame].nFrameType,
                                    time.ToString());
                                }
                            }
                        }
                        if (OnVideoFilePainted != null)
                        {
                            OnVideoFilePainted(pFrame, file);
                        }
                    }
                }
                catch (Exception exception)
                {
                    CLogFile.Log("Exception caught in PlayerControl.PaintCurrentFrame:\n" + exception.ToString());
                }
            }
            finally
            {
               // Setting the event here frees the thread blocked in LoadCurrentFrame, whatever
               // happened above.
               videoSyncEvent.Set();
            }
        }

        private void PlayerControl_Resize(object sender, EventArgs e)
        {
            // A resize recomputes the cells and redraws each cell's last key frame at its new
            // size.
            RefreshVideoWindow();
        }

        /// <summary>
        /// Resize our window, not our video window
        /// </summary>
        public void RefreshVideoWindow()
        {
            if (m_videoWindow == null)
            {
                return;
            }
            // Recomputes every cell rectangle from the control size before the contexts are moved.
            CalculateVideoWindows();
            for (int index = 0; index < MAXWINDOW; index++)
            {
                if (m_videoWindow[index].m_videoInit &&
                    m_videoWindow[index].m_video != null)
                {
                    System.Diagnostics.Debug.Write("Index= " + index + " Width= " + m_videoWindow[index].m_rc.Width + " Height= " + m_videoWindow[index].m_rc.Height +
                        " Left= " + m_videoWindow[index].m_rc.Left + " Top=" + m_videoWindow[index].m_rc.Top);

                    // GrandEye cells resize their rendering object. Other cells move their native
                    // window and apply the aspect ratio setting again.
                    if (m_videoWindow[index].m_video.IsGrandEye == true)
                    {
                        m_videoWindow[index].m_GEObject.ResizeVideoWindow(this, m_videoWindow[index].m_rc.Width, m_videoWindow[index].m_rc.Height, m_videoWindow[index].m_rc.Left, m_videoWindow[index].m_rc.Top);
                    }
                    else
                    {
                        Utilities.Utilities.MP4WrapperLib_KeepAspectRatio(m_videoWindow[index].m_clientID, m_KeepAspectRatio);
                        Utilities.Utilities.MP4WrapperLib_RefreshWindowEx(m_videoWindow[index].m_clientID, Handle, m_videoWindow[index].m_rc, false);
                    }
                    // After the move, the cell's last key frame is drawn again so it does not stay
                    // blank until the next frame.
                    if (m_videoWindow[index].m_videoRefresh != null && m_videoWindow[index].m_frame2refresh != -1)
                    {
                        SetFrame(m_videoWindow[index].m_videoRefresh,
                        m_videoWindow[index].m_frame2refresh);
                    }
                }
            }
        }
        /// <summary>
        /// Redraws every cell's last key frame. Paint calls it, so an invalidated control shows
        /// video again right away.
        /// </summary>
        private void RefreshVideo()
        {
            for (int index = 0; index < MAXWINDOW; index++)
            {
                if (m_videoWindow[index].m_videoRefresh != null &&
                    m_videoWindow[index].m_frame2refresh != -1)
                {
                    SetFrame(m_videoWindow[index].m_videoRefresh,
                    m_videoWindow[index].m_frame2refresh);
                }
            }
        }
        #endregion
        #region Save Frame to JPEG
        public bool SaveJpeg(string FileName, int nFrame)
        {
            bool retCode = false;
            // The frame saved comes from m_nPaintedFrame, the frame on screen, and not from the
            // nFrame argument.
            if (m_nCurrentFrame > m_framesInMinute)
            {
                return false;
            }

            uint frame = (uint)m_nPaintedFrame;

            int realframe = (int)frame;
            // The sorted table gives the painted frame's cell and its index inside that cell's
            // file.
            int videoframe = (int)m_sortedFrames[frame].m_videoIndex;
            int frameIndex = (int)m_sortedFrames[frame].m_frameIndex;

            // frame to save
            int end_frame = frameIndex;

            // A non-key frame cannot be decoded alone, so export starts at its previous key frame.
            // For example, painted frame 23 with key frame 20 exports frames 20 to 23.
            if ((eSampleType)m_videoWindow[videoframe].m_video.m_MpegFrames[frameIndex].nFrameType !=
                    eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME &&
                 (eSampleType)m_videoWindow[videoframe].m_video.m_MpegFrames[frameIndex].nFrameType !=
                    eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME
                && (eSampleType)m_videoWindow[videoframe].m_video.m_MpegFrames[frameIndex].nFrameType !=
                    eSampleType.CC_SAMPLETYPE_MJPEG
                )
            {
                realframe = (int)m_videoWindow[videoframe].m_video.m_MpegFrames[frameIndex].nlastIFrame;
            }
            // adjust frame size
            int frameSize = (int)m_videoWindow[videoframe].m_video.m_MpegFrames[realframe].nVideoFrameSize;
            int frameOffset = (int)m_videoWindow[videoframe].m_video.m_MpegFrames[realframe].nVideoFrameOffset;
            byte[] pFrame = new byte[frameSize];
            m_videoWindow[videoframe].m_video.reader.SetPosition((uint)frameOffset);
            m_videoWindow[videoframe].m_video.reader.Read(pFrame, 0, frameSize);
            
            // MJPEG frames are already JPEG data and are written to the file as read. GrandEye
            // cells go through the decompression wrapper.
            if ((eSampleType)m_videoWindow[videoframe].m_video.m_MpegFrames[frameIndex].nFrameType ==
                   eSampleType.CC_SAMPLETYPE_MJPEG)
            {
                try
                {
                    System.IO.FileStream writer = new System.IO.FileStream(FileName, FileMode.Create);
                    writer.Write(pFrame, 0, frameSize);
                    writer.Flush();
                    writer.Close();
                    retCode = true;
                }
                catch (System.IO.IOException ioEx)
                {
                    CLogFile.Log(ioEx);
                }
            }
            else if (m_videoWindow[videoframe].m_video.IsGrandEye)
            {
                try
                {
                    Utilities.Utilities.VideoDecompressionWrapperLib_SaveJpeg(m_videoWindow[videoframe].m_VDLib_ClientID, FileName, pFrame, frameSize, 0);

                    retCode = true;
                }
                catch (System.IO.IOException ioEx)
                {
                    CLogFile.Log(ioEx);
                }
            }
            else
            {
                try
                {
                    // Each frame from the key frame to the painted frame is read and pinned, and
                    // the wrapper decodes them in order. With key frame 20 and target 23,
                    // framesToExport is 4. This assumes the frames between them sit next to each
                    // other in the table.
                    if (end_frame != realframe)
                    {
                        //
                        // Export I Frame and P Frame as separate frames
                        //
                        int framesToExport = end_frame - realframe + 1;
                        IntPtr[] ptrArray = new IntPtr[framesToExport];
                        int[] intArray = new int[framesToExport];
                        GCHandle[] handles = new GCHandle[framesToExport];

                        // These addresses are taken from arrays that stay pinned until the
                        // native call returns.
                        try
                        {
                            handles[0] = GCHandle.Alloc(pFrame, GCHandleType.Pinned);
                            ptrArray[0] = Marshal.UnsafeAddrOfPinnedArrayElement(pFrame, 0);
                            intArray[0] = frameSize;

                            for (int frameNum = 1; frameNum < framesToExport; frameNum++)
                            {
                                realframe++;
                                frameSize = (int)m_videoWindow[videoframe].m_video.m_MpegFrames[realframe].nVideoFrameSize;
                                frameOffset = (int)m_videoWindow[videoframe].m_video.m_MpegFrames[realframe].nVideoFrameOffset;

                                pFrame = new byte[frameSize];

                                m_videoWindow[videoframe].m_video.reader.SetPosition((uint)frameOffset);
                                m_videoWindow[videoframe].m_video.reader.Read(pFrame, 0, frameSize);

                                handles[frameNum] = GCHandle.Alloc(pFrame, GCHandleType.Pinned);
                                ptrArray[frameNum] = Marshal.UnsafeAddrOfPinnedArrayElement(pFrame, 0);
                                intArray[frameNum] = frameSize;
                            }

                            retCode = Utilities.Utilities.MP4WrapperLib_SaveJpegEx(m_videoWindow[videoframe].m_clientID, FileName, ptrArray, intArray, framesToExport);
                        }
                        finally
                        {
                            // All pinned buffers are released even if reading or saving throws.
                            // Unused slots are skipped by the IsAllocated check.
                            foreach (GCHandle handle in handles)
                            {
                                if (handle.IsAllocated)
                                    handle.Free();
                            }
                        }
                    }
                    else
                    {
                        int frameType = m_videoWindow[videoframe].m_video.m_MpegFrames[frameIndex].nFrameType == (uint)eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME ? (int)eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME : (int)eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME;
                        retCode = Utilities.Utilities.MP4WrapperLib_SaveJpeg(m_videoWindow[videoframe].m_clientID, FileName, pFrame, frameSize, frameType);
                    }
                    
                }
                catch (System.Exception exception)
                {
                    CLogFile.Log(exception);
                }
            }
            pFrame = null;
            return retCode;

        }

        
        /// <summary>
        /// Writes one JPEG of size Imagesize that tiles each cell's last painted frame in the
        /// current layout. Each cell is exported to a temporary JPEG, loaded back as a bitmap and
        /// drawn into its grid position. Cells with nothing painted become black.
        /// </summary>
        public bool SaveMultipleWindowJpeg(string FileName, Size Imagesize)
        {
            bool newRetCode = false;
            // changed using square images, to using fit to window
            List<Bitmap> Images = new List<Bitmap>();
            Bitmap image = null;
            image = new Bitmap(Imagesize.Width, Imagesize.Height);
            Graphics newWindow = Graphics.FromImage(image);
            newWindow.Clear(Color.Black);

            try
            {
          
                // Temporary tiles go into a "temp" folder under DirectorySecurity.DirectoryPath,
                // which is created if missing, and are named tempimage0.jpg through
                // tempimage15.jpg by cell.
                string directorypath = BelriMex.Utility.DirectorySecurity.DirectoryPath + "\\temp";
                if (!Directory.Exists(directorypath))
                {
                    Directory.CreateDirectory(directorypath);
                }

                for (int i = 0; i < MAXWINDOW; i++)
                {
                    string FileNamen = directorypath + "\\tempimage" + i + ".jpg";
                    // Only if Video is Initilised
                    if (m_videoWindow[i].m_videoInit && m_videoWindow[i].m_Currentframefile != null && m_videoWindow[i].m_Currentframe != -1)
                    {

                        // The cell's file is found again by name in the file list, because the
                        // cell may already point at another minute's file.
                        int frame = m_videoWindow[i].m_Currentframe;
                        // Get the VideoFile
                        VideoFile file = m_fileList.ToList().FirstOrDefault(f => f.FileName == m_videoWindow[i].m_Currentframefile);

                        // find the correct frame or video index

                        int realframe = frame;
                        int videoframe = i;

                        int frameIndex = realframe;

                        // see if we have an I frame
                        if ((eSampleType)file.m_MpegFrames[realframe].nFrameType !=
                                eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME &&
                             (eSampleType)file.m_MpegFrames[realframe].nFrameType !=
                                eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME
                            && (eSampleType)file.m_MpegFrames[realframe].nFrameType !=
                                eSampleType.CC_SAMPLETYPE_MJPEG
                            )
                        {
                            // fast forward, back search for some I frames again
                            realframe = (int)file.m_MpegFrames[realframe].nlastIFrame;
                        }
                        // As in SaveJpeg, a non-key frame is exported from its previous key frame
                        // up to the painted one. This path uses the wrapper calls that take a
                        // timestamp flag, here set to false.
                        int frameSize = (int)file.m_MpegFrames[realframe].nVideoFrameSize;
                        int frameOffset = (int)file.m_MpegFrames[realframe].nVideoFrameOffset;
                        byte[] pFrame = new byte[frameSize];
                        file.reader.SetPosition((uint)frameOffset);
                        file.reader.Read(pFrame, 0, frameSize);
                        if (file.m_MpegFrames[frameIndex].nFrameType == (int)eSampleType.CC_SAMPLETYPE_MJPEG)
                        {
                            try
                            {
                                System.IO.FileStream writer = new System.IO.FileStream(FileNamen, FileMode.Create);
                                writer.Write(pFrame, 0, frameSize);
                                writer.Flush();
                                writer.Close();
                                newRetCode = true;
                            }
                            catch (System.IO.IOException ioEx)
                            {
                                CLogFile.Log(ioEx);
                            }
                        }
                        else if (file.IsGrandEye)
                        {
                            try
                            {
                                Utilities.Utilities.VideoDecompressionWrapperLib_SaveJpeg(m_videoWindow[videoframe].m_VDLib_ClientID, FileNamen, pFrame, frameSize, 0);

                                newRetCode = true;
                            }
                            catch (System.IO.IOException ioEx)
                            {
                                CLogFile.Log(ioEx);
                            }
                        }
                        else
                        {
                            try
                            {
                                if (frame != realframe)
                                {
                                    //
                                    // Export I Frame and P Frame as separate frames
                                    //
                                    int framesToExport = frame - realframe + 1;
                                    IntPtr[] ptrArray = new IntPtr[framesToExport];
                                    int[] intArray = new int[framesToExport];
                                    GCHandle[] handles = new GCHandle[framesToExport];

                                    try
                                    {
                                        handles[0] = GCHandle.Alloc(pFrame, GCHandleType.Pinned);
                                        ptrArray[0] = Marshal.UnsafeAddrOfPinnedArrayElement(pFrame, 0);
                                        intArray[0] = frameSize;

                                        for (int frameNum = 1; frameNum < framesToExport; frameNum++)
                                        {
                                            realframe++;
                                            frameSize = (int)file.m_MpegFrames[realframe].nVideoFrameSize;
                                            frameOffset = (int)file.m_MpegFrames[realframe].nVideoFrameOffset;

                                            pFrame = new byte[frameSize];

                                            file.reader.SetPosition((uint)frameOffset);
                                            file.reader.Read(pFrame, 0, frameSize);

                                            handles[frameNum] = GCHandle.Alloc(pFrame, GCHandleType.Pinned);
                                            ptrArray[frameNum] = Marshal.UnsafeAddrOfPinnedArrayElement(pFrame, 0);
                                            intArray[frameNum] = frameSize;
                                        }

                                        newRetCode = Utilities.Utilities.MP4WrapperLib_SaveJpegExTimeStamp(m_videoWindow[videoframe].m_clientID, FileNamen, ptrArray, intArray, framesToExport, false);
                                    }
                                    finally
                                    {
                                        foreach (GCHandle handle in handles)
                                        {
                                            if (handle.IsAllocated)
                                                handle.Free();
                                        }
                                    }
                                }
                                else
                                {
                                    int frameType = file.m_MpegFrames[frameIndex].nFrameType == (uint)eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME ? (int)eSampleType.CC_SAMPLETYPE_MPEG4_IFRAME : (int)eSampleType.CC_SAMPLETYPE_MPEG4AVC_IFRAME;
                                    newRetCode = Utilities.Utilities.MP4WrapperLib_SaveJpegTimeStamp(m_videoWindow[videoframe].m_clientID, FileNamen, pFrame, frameSize, frameType, false);
                                }
                            }
                            catch (Exception exception)
                            {
                                CLogFile.Log(exception);
                            }
                        }
                        if (newRetCode)
                        {
                            // The tile is copied into a new Bitmap, so the temporary file is
                            // released when the loaded image is disposed at the end of the using
                            // block.
                            using (System.Drawing.Image newTempJpeg = System.Drawing.Image.FromFile(FileNamen))
                            {
                                Bitmap bitmap = new Bitmap(newTempJpeg);
                                Images.Add(bitmap);
                            }
                        }
                        else
                        {
                            Images.Add(null);
                        }
                        pFrame = null;
                    }
                    else
                    {

                        // An empty cell adds a null entry, so the list keeps one entry per cell
                        // index, and counts as success.
                        Images.Add(null);
                        newRetCode = true;
                    }
                }

                // Only the first tiles-across times tiles-down entries are placed. The cells are
                // always filled from index 0 upward.
                Dictionary<Bitmap, Rectangle> imageDictionary = CalculateImageDimensions(Images, Imagesize);
                foreach (var item in imageDictionary)
                {
                    newWindow.DrawImage(item.Key, item.Value);
                }
                image.Save(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);

                // The result is true once the composite image has been saved, whatever the
                // per-cell results were.
                newRetCode = true;
            }
            finally
            {
                // Every loaded tile, the drawing surface and the composite bitmap are disposed
                // even if saving throws.
                Images.ForEach(delegate(Bitmap img)
                {
                    if (img != null)
                        img.Dispose();
                });
                newWindow.Dispose();
                image.Dispose();
            }
            
            return newRetCode;
        }
        #endregion
        #region Helper Functions
        /// <summary>
        /// Layouts are square: 2 gives a 2x2 grid of four cells, and 4 uses all MAXWINDOW cells. It
        /// must be called before files are opened, because PrepareFiles and the cell matching read
        /// the tile counts.
        /// </summary>
        public void SetLayout(short nLayout)
        {
            m_nTilesAcross = nLayout;
            m_nTilesDown = nLayout; // square layout
            // Refresh raises Paint, which recomputes every cell rectangle for the new grid.
            this.Refresh();

        }

        /// <summary>
        /// Stores only the camera id. OpenVideoFile uses it to route each file to its cell.
        /// </summary>
        public bool SetWindowCamera(short WindowID, int CameraID, string CameraName)
        {
            if (WindowID >= MAXWINDOW)
            {
                return false;
            }
            m_videoWindow[WindowID].m_cameraID = CameraID;
            return true;
        }

        /// <summary>
        /// Splits the control into equal cells in row-major order, so the cell index is row *
        /// across + column. offsetX accumulates the horizontal offset and offsetY the vertical one. For
        /// example, a 640x480 control with layout 2 gives 320x240 cells, and cell 3 sits at
        /// (320,240).
        /// </summary>
        private void CalculateVideoWindows()
        {
            if (m_videoWindow == null)
            {
                return;
            }
            short cellIndex = 0;
            double cellWidth = 0.0;
            double cellHeigth = 0.0;
            int _x = 0;
            int _y = 0;
            int _w = 0;
            int _h = 0;
            _x = 0;
            _y = 0;
            _w = this.Width;
            _h = this.Height;
            // Cell sizes are kept as doubles and rounded down only when each rectangle is built.
            // For example, a 641-pixel width in two columns gives cells at x 0 and 320, each 320
            // wide.
            cellWidth = (double)_w / (double)m_nTilesAcross;
            cellHeigth = (double)_h / (double)m_nTilesDown;
            double offsetY = 0.0;
            StringFormat stringFormat = new StringFormat();
            for (ushort cellY = 0; cellY < m_nTilesDown; cellY++)
            {
                double offsetX = 0;
                for (ushort cellX = 0; cellX < m_nTilesAcross; cellX++)
                {
                    Rectangle pos = new Rectangle((int)(_x + offsetX), (int)(_y + offsetY), (int)(cellWidth), (int)(cellHeigth));
                    // RECT takes left, top, right and bottom, so the rectangle's edges are passed
                    // instead of its size.
                    m_videoWindow[cellIndex].m_rc = new RECT(pos.Left, pos.Top, pos.Right, pos.Bottom);
                    offsetX += cellWidth;
                    cellIndex++;
                }
                offsetY += cellHeigth;
            }
        }
        /// <summary>
        /// paint in a different context, it needs at least one frame
        /// </summary>
        /// <param name="Images"></param>
        /// <param name="FinalImageSize"></param>
        /// <returns></returns>
        private Dictionary<Bitmap, Rectangle> CalculateImageDimensions(List<Bitmap> Images, Size FinalImageSize)
        {
            // Uses the same grid math as CalculateVideoWindows, applied to the output image size,
            // and pairs each cell's bitmap with its rectangle. Null entries get a new cell-sized
            // bitmap, which is drawn over the black background.
            short cellIndex = 0;
            double cellWidth = 0.0;
            double cellHeigth = 0.0;
            int _x = 0;
            int _y = 0;
            int _w = 0;
            int _h = 0;
            _x = 0;
            _y = 0;
            _w = FinalImageSize.Width;
            _h = FinalImageSize.Height;
            cellWidth = (double)_w / (double)m_nTilesAcross;
            cellHeigth = (double)_h / (double)m_nTilesDown;
            double offsetY = 0.0;
            StringFormat stringFormat = new StringFormat();

            Dictionary<Bitmap, Rectangle> returnBitmaps = new Dictionary<Bitmap, Rectangle>();

            for (ushort cellY = 0; cellY < m_nTilesDown; cellY++)
            {
                double offsetX = 0;
                for (ushort cellX = 0; cellX < m_nTilesAcross; cellX++)
                {
                    Rectangle pos = new Rectangle(_x + (int)offsetX, _y + (int)offsetY, (int)(cellWidth), (int)(cellHeigth));
                    if (Images[cellIndex] != null)
                    {
                        returnBitmaps.Add(Images[cellIndex], pos);
                    }
                    else
                    {
                        Bitmap Black_image = new Bitmap((int)cellWidth, (int)cellHeigth);
                        returnBitmaps.Add(Black_image, pos);
                    }
                    offsetX += cellWidth;
                    cellIndex++;
                }
                offsetY += cellHeigth;
            }
            return returnBitmaps;
        }
        #region Draw
        /// <summary>
        /// Draws each cell's white frame with a black inner frame, and shows a waiting caption in
        /// initialized cells until video is drawn over it. It stores the one-pixel-inset rectangle
        /// as the cell's m_rc and then redraws each cell's last key frame.
        /// </summary>
        private void PlayerControl_Paint(object sender, PaintEventArgs e)
        {
            short cellIndex = 0;
            double cellWidth = 0.0;
            double cellHeigth = 0.0;
            int _x = 0;
            int _y = 0;
            int _w = 0;
            int _h = 0;
            _x = 0;
            _y = 0;
            _w = this.Width;
            _h = this.Height;
            cellWidth = (double)_w / (double)m_nTilesAcross;
            cellHeigth = (double)_h / (double)m_nTilesDown;
            double offsetY = 0.0;
            StringFormat stringFormat = new StringFormat();
            for (ushort cellY = 0; cellY < m_nTilesDown; cellY++)
            {
                double offsetX = 0;
                for (ushort cellX = 0; cellX < m_nTilesAcross; cellX++)
                {
                    Rectangle pos = new Rectangle(_x + (int)offsetX, _y + (int)offsetY, (int)(cellWidth), (int)(cellHeigth));
                    e.Graphics.DrawRectangle(Pens.White, pos);
                    pos.Inflate(-1, -1);
                    e.Graphics.DrawRectangle(Pens.Black, pos);

                    if (m_videoWindow[cellIndex].m_videoInit)
                    {
                        string sCaption = "Waiting for frame........";
                        SizeF sCaptionSize = e.Graphics.MeasureString(sCaption, m_fntText, (int)cellWidth);
                        float caption_x, caption_y;
                        // The caption is centered in the cell. A 120-pixel caption in a 320-pixel
                        // cell starts 100 pixels from the cell's left edge.
                        caption_x = (float)(_x + offsetX + ((int)cellWidth - sCaptionSize.Width) / 2);
                        caption_y = (float)(_y + offsetY + ((int)cellHeigth - sCaptionSize.Height) / 2);
                        System.Drawing.RectangleF rColoredRect = new System.Drawing.RectangleF(caption_x, caption_y, sCaptionSize.Width, sCaptionSize.Height);
                        rColoredRect.Inflate(5, 2);

                        e.Graphics.DrawString(sCaption, m_fntText, m_brText, caption_x, caption_y, stringFormat);

                    }

                    m_videoWindow[cellIndex].m_rc = new RECT(pos.Left, pos.Top, pos.Right, pos.Bottom);
                    offsetX += cellWidth;
                    cellIndex++;
                }
                offsetY += cellHeigth;
            }
            // Video drawn straight onto the control is erased by this paint, so each cell's last
            // key frame is drawn again.
            RefreshVideo();
        }
        #endregion
        #endregion
        #region Timing Management
        /// <summary>
        /// Starts set so that no wait happens before the first paint. LoadCurrentFrame resets it
        /// per frame, and PaintCurrentFrame and Shutdown set it.
        /// </summary>
        ManualResetEvent videoSyncEvent = new ManualResetEvent(true); //don't wait
        /// <summary>
        /// Gate for the timing loop: Play and PlayBackwards set it, and Pause, Stop and the
        /// stepping methods reset it.
        /// </summary>
        ManualResetEvent videoPlayingEvent = new ManualResetEvent(false);
        Thread videoTimingThread;
        /// <summary>
        /// Checked by both worker loops. StartPlaybackThread clears it, so threads can be started
        /// again after Shutdown.
        /// </summary>
        bool shuttingDown = false;

        /// <summary>
        /// Held by the timing loop while it draws and moves the position, and by Scroll2Position
        /// while it seeks, so only one of them changes the current frame at a time.
        /// </summary>
        object updatingCurrentFrame = new object();

        /// <summary>
        /// Main video loop; waits for video playing status and draws all
        /// windows until it is time to look at another frame
        /// </summary>
        void VideoTimingLoop()
        {
            // Each pass waits for play, then under the frame lock draws the frames now due and
            // moves the position by the number drawn. It then finds the next frame's stamp and
            // sleeps for the gap between that stamp and the clock, less the drawing time, divided
            // by the speed. For example, a 200 ms gap, 20 ms of drawing and speed 2 give (200 -
            // 20) / 2 = 90 ms.
            try
            {
                int frameCount = 0;
                int frameIndex = 0;
                int file_index = 0;
                double waitms = 0.0f;
                double drawMs = 0.0f;
                int ms = 0;
                while (!shuttingDown)
                {
                    // Blocks while paused or stopped. Shutdown sets this event so the loop can see
                    // the flag and leave.
                    videoPlayingEvent.WaitOne();

                    if (shuttingDown)
                        break;

                    DateTime start = DateTime.Now;

                    // Wait for updatingCurrentFrame to finish
                    // before processing the next frame
                    lock (updatingCurrentFrame)
                    {
                        // Returns how many frames were drawn, which can be 0 when nothing is due
                        // yet or right after a minute change.
                        frameCount = DrawAllWindows(m_nCurrentFrame, false);

                        if (this.shuttingDown)
                            break;

                        //
                        // Jump to the next/previous frame
                        //
                        if (m_playDirection)
                            m_nCurrentFrame += frameCount;
                        else
                            m_nCurrentFrame -= frameCount;

                        //
                        // Verify minute boundry
                        //
                        if (m_nCurrentFrame >= m_framesInMinute)
                        {
                            // The position is held at the minute's last frame. On the next pass
                            // DrawAllWindows draws it, steps past the end and loads the next
                            // minute.
                            m_nCurrentFrame = m_framesInMinute - 1; // Set frame to last in this minute
                        }
                        if (m_nCurrentFrame < 0)
                        {
                            m_nCurrentFrame = 0;
                        }
                        #region Sync PLayer time position
                        //
                        // Get current time
                        //
                        if (m_sortedFrames != null)
                        {
                            // The frame now pointed to gives the stamp the loop must wait for.
                            frameIndex = m_sortedFrames[m_nCurrentFrame].m_frameIndex;
                            file_index = m_sortedFrames[m_nCurrentFrame].m_videoIndex;
                        }

                        // In an empty minute during reverse play, -1 makes the next DrawAllWindows
                        // call move to the previous minute.
                        if (bSkipFile)
                        {
                            if (!m_playDirection)
                            {
                                m_nCurrentFrame = -1; // stay in the same position reported by our next frame
                            }
                        }
                        // When the frame's cell has no table or reader, the pass ends without
                        // sleeping or moving the clock.
                        if (m_videoWindow[file_index].m_video.m_MpegFrames == null ||
                            m_videoWindow[file_index].m_video.m_MpegFrames.Count() <= frameIndex)
                        {
                            continue;
                        }
                        if (m_videoWindow[file_index].m_video.reader == null)
                        {
                            continue;
                        }
                        DateTime nextFrameTime = m_videoWindow[file_index].m_video.m_MpegFrames[frameIndex].dtFrame;

                        //
                        // Calculate required sleep time for framerate
                        //                    
                        TimeSpan frameGap;
                        if (m_playDirection)
                        {
                            // Forward waits for the next stamp minus the clock, and reverse waits
                            // for the clock minus the next stamp. Both give positive gaps in their
                            // own direction.
                            frameGap = new System.TimeSpan(nextFrameTime.Ticks - m_currentTime.Ticks);
                            waitms = frameGap.TotalMilliseconds;
                        }
                        else
                        {
                            TimeSpan reverseFrameGap = new System.TimeSpan(m_currentTime.Ticks - nextFrameTime.Ticks);
                            waitms = reverseFrameGap.TotalMilliseconds;
                        }

                        //
                        // if we are at top speed, there's
                        // no need to delay
                        //
                        TimeSpan drawTime = DateTime.Now - start;
                        drawMs = drawTime.TotalMilliseconds;
                        // At speed 32 the frames run without any pause.
                        if (m_speed == 32)
                        {
                            ms = 0;
                        }
                        else
                        {
                            waitms -= drawMs;
                            // Drawing time is taken off the gap before dividing, so slow paints do
                            // not lower the frame rate more than needed. A negative result means
                            // no sleep.
                            ms = (int)Math.Round(waitms / (double)m_speed);
                        }

                        //
                        // Advance to next PTS
                        //
                        if (m_playDirection)
                        {
                            // Spin forward                            
                            m_currentTime = nextFrameTime.AddMilliseconds(1);
                        }
                        else
                        {
                            // Spin backwards
                            m_currentTime = nextFrameTime.AddMilliseconds(-1);
                        }
                        // The lambda reads m_nCurrentFrame and m_currentMinuteOffset when the UI
                        // thread runs it, not when it is queued. Without a window handle nothing
                        // is queued.
                        if (this.OnFrameChanged != null && this.IsHandleCreated)
                        {
                            BeginInvoke(new Action(() => OnFrameChanged(m_nCurrentFrame + m_currentMinuteOffset))); // convert to local time    
                        }
                        #endregion
                        Monitor.Pulse(updatingCurrentFrame);
                    }
                    //
                    // Quick sleep until next frame
                    //
                    if (ms > 0)
                        Thread.Sleep(Math.Min(1000, ms)); // never wait more than 1 second
                    // The sleep happens outside the lock, so scrolling can take the lock while the
                    // loop waits. It is capped at one second, so long gaps in the recording are
                    // crossed in at most a second.
                    ms = 0;
                }
            }
            catch (ThreadAbortException)
            {
                CLogFile.Log("videoTimingThread was aborted");
            }
        }

        /// <summary>
        /// draw each window frames while playing
        /// </summary>
        /// <param name="frame"></param>
        /// <returns></returns>
        private int DrawAllWindows(int frame, bool oneCycle)
        {
            // Draws frames from position frame onward while their stamps are due on the clock, and
            // handles minute edges. It returns how far the caller should move m_nCurrentFrame.
            // With oneCycle it stops after MAXWINDOW + 1 frames, which is enough to fill each cell
            // once.
            int index = 0;
            try
            {
                do
                {
                    if (m_playDirection == true)
                    {
                        if (frame >= m_framesInMinute)
                        {
                            // Passing the end of the minute loads the minute holding the absolute
                            // position. For example, a minute starting at 60 with 58 frames gives
                            // 60 + 58 = 118. If this is the last minute, playback stops on its
                            // last frame.
                            if (m_nCurrentFileIndex + 1 < m_minutes2play)
                            {
                                if (bSkipFile)
                                {
                                    bSkipFile = false;
                                }
                                // move to the next minute
                                Move2NextFile(m_currentMinuteOffset + frame);
                                // After a minute change nothing is counted, because PrepareFiles
                                // has already set m_nCurrentFrame for the new minute.
                                index = 0;
                            }
                            else
                            {
                                // Stop at the last frame
                                m_nCurrentFrame = m_framesInMinute - 1;
                                Stop();
                                if (this.EndOfVideoReached != null)
                                {
                                    this.EndOfVideoReached();
                                }

                            }
                            return index;
                        }
                    }
                    else
                    {
                        if (frame < 0)
                        {

                            // Going below frame 0 loads the previous minute. For example, offset
                            // 60 and frame -1 give 59, which falls in {0,60}. PrepareFiles then
                            // starts at that minute's last frame. At minute 0, reverse play stops.
                            if (m_nCurrentFileIndex > 0 && m_nCurrentFileIndex - 1 >= 0)
                            {
                                if (bSkipFile)
                                {
                                    bSkipFile = false;
                                }

                                // move to previous minute
                                Move2PrevFile(m_currentMinuteOffset + frame);
                            }
                            else
                            {
                                Stop();
                            }
                            return index;
                        }
                    }

                    if (m_sortedFrames == null)
                    {
                        index = 0;
                        return index;
                    }
                    if (frame >= m_sortedFrames.Length)
                        break;

                    // In one-cycle mode the draw stops after MAXWINDOW + 1 frames, even if more
                    // are due.
                    if (oneCycle && index > MAXWINDOW)
                        break;

                    //
                    // Draw frame for current PTS
                    //
                    int frameIndex   = m_sortedFrames[frame].m_frameIndex;
                    int file_index = m_sortedFrames[frame].m_videoIndex;

                    // A cell without a file or table ends the draw for this pass.
                    if (m_videoWindow[file_index].m_video == null ||
                        m_videoWindow[file_index].m_video.m_MpegFrames == null)
                    {
                        break;
                    }
                    //
                    // go to the correct frame by time comparing the time stamp in the frame with our current time
                    //

                    // Forward: draw every frame whose time stamp has been reached
                    if (m_playDirection && m_currentTime > m_videoWindow[file_index].m_video.m_MpegFrames[frameIndex].dtFrame)
                    {
                        // The clock is always 1 ms past some frame, so the strict "later than"
                        // test draws every frame up to that one and stops at the first frame
                        // stamped after it.
                        int framedisplayed = SetFrame(m_videoWindow[file_index].m_video, frameIndex);
                        m_nPaintedFrame = frame;

                        // resync our position with the frame that was really painted
                        if (!m_scrubbing && framedisplayed != frameIndex)
                        {
                            // When a key frame jump painted another frame, the position jumps to
                            // where that frame sits in the sorted table and drawing continues from
                            // there. While scrubbing, the requested position is kept instead.
                            bool found = false;
                            for (int i = 0; !found && i < m_sortedFrames.Length; i++)
                            {
                                if (m_sortedFrames[i].m_frameIndex == framedisplayed &&
                                    m_sortedFrames[i].m_videoIndex == file_index)
                                {
                                    found = true;
                                    frame = i;
                                    m_nCurrentFrame = i;
                                }
                            }
                        }
                        frame++;
                        index++;
                    }
                    else
                    {
                        // Rewind: draw while the frame is not older than our current time
                        if (m_playDirection || !(m_videoWindow[file_index].m_video.m_MpegFrames[frameIndex].dtFrame >= m_currentTime))
                        {
                            // Reverse drawing continues only while the frame's stamp is at or
                            // after the clock.
                            break;
                        }

                        int framedisplayed = SetFrame(m_videoWindow[file_index].m_video, frameIndex);
                        m_nPaintedFrame = frame;
                        frame--;
                        // When the reverse paint fell back to an earlier key frame, the skipped
                        // frames are counted too. For example, requesting frame 12 and painting
                        // key frame 5 adds 12 - 5 + 1 = 8, so the caller moves back 8 positions.
                        index += (frameIndex - framedisplayed) + 1;
                    }
                }
                while (!shuttingDown);
            }
            catch (Exception exception)
            {
                // After a failure, one frame is reported so the timing loop still moves past the
                // frame that failed.
                index = 1;
                CLogFile.Log(exception);
            }

            return index;
        }

        public VideoFile GetCurrentVideoFile()
        {
            // Looks up the cell of the frame at m_nCurrentFrame and returns that cell's file.
            int file_index = m_sortedFrames[m_nCurrentFrame].m_videoIndex;
            return m_videoWindow[file_index].m_video;
        }

        public DateTime GetCurrentTime()
        {
            // Returns the stamp of the frame at m_nCurrentFrame, or DateTime.MinValue when its
            // cell has no file or table, or the index lies beyond it.
            int frameIndex = m_sortedFrames[m_nCurrentFrame].m_frameIndex;
            int file_index = m_sortedFrames[m_nCurrentFrame].m_videoIndex;

            if (m_videoWindow[file_index].m_video == null ||
                m_videoWindow[file_index].m_video.m_MpegFrames == null ||
                frameIndex >= m_videoWindow[file_index].m_video.m_MpegFrames.Length)
            {
                return DateTime.MinValue;
            }
            return m_videoWindow[file_index].m_video.m_MpegFrames[frameIndex].dtFrame;
        }

        /// <summary>
        /// Updates and displays the camera's time position if the leading camera
        /// (if the camera has one) or the first camera.
        /// </summary>
        private void UpdateVideoTime(VideoFile file, int frame)
        {
            // The index bound is the minute's total over all cells, not this file's length, so in
            // several-cell layouts it only rules out positions past the minute.
            if (file == null || file.m_MpegFrames == null || frame >= this.m_framesInMinute)
            {
                return;
            }

            // Update time display
            if (this.OnTimeChanged != null)
            {
                DateTime newTime = file.m_MpegFrames[frame].dtFrame; // do not convert to local time

                // Only changes of second or larger are reported. Stamps 10:00:05.200 and
                // 10:00:05.700 give one event, and 10:00:06.100 gives the next.
                if (newTime.DayOfYear != m_oldTimeLabel.DayOfYear ||
                    newTime.Hour != m_oldTimeLabel.Hour ||
                    newTime.Minute != m_oldTimeLabel.Minute ||
                    newTime.Second != m_oldTimeLabel.Second)
                {
                    m_oldTimeLabel = newTime;
                    OnTimeChanged(newTime);
                }
            }
        }
        #endregion
        #region Scroll Train
        /// <summary>
        /// Scroll the image to the desired DateTime position
        /// </summary>
        /// <param name="posTime">time in Utc</param>
        public void Scroll2Position(DateTime posTime)
        {
            if (m_sortedFrames == null)
                return;

            if (m_sortedFrames.Length == 0)
                return;

            int pos = 0;
            // Counts frames in sorted order up to the first one stamped after the target,
            // converted to UTC. Frames at 10:00:00, 10:00:01 and 10:00:02 with a target of
            // 10:00:01.5 give 2. If no frame is later, the count is the table length.
            foreach (SortedFrames s in m_sortedFrames)
            {
                if (m_videoWindow[s.m_videoIndex].m_video.m_MpegFrames != null &&
                    m_videoWindow[s.m_videoIndex].m_video.m_MpegFrames.Length > s.m_frameIndex &&
                    m_videoWindow[s.m_videoIndex].m_video.m_MpegFrames[s.m_frameIndex].dtFrame >
                    posTime.ToUniversalTime())
                    break;

                pos++;
            }

            // The count is passed as the position to the integer overload.
            Scroll2Position(pos);
        }

        /// <summary>
        /// True from the first scrub request until the 250 ms timer fires, and longer when
        /// LimitedBandwidth keeps it on. It stops DrawAllWindows from resynchronizing and lets
        /// LoadCurrentFrame use only cached data.
        /// </summary>
        private bool m_scrubbing;

        private bool LimitedBandwidthScrubbing
        {
            get
            {
                // Cache-only reads apply only while scrubbing, with LimitedBandwidth, and against
                // a server that is not the local host.
                return m_scrubbing && LimitedBandwidth && !RemoteConnection.IsLocalHost;
            }
        }

        object scrollingCriticalSection = new object();
        /// <summary>
        /// Pending position for the scroll thread. A new request overwrites it, so the thread only
        /// ever gets the newest one, and null means nothing is waiting.
        /// </summary>
        int? videoPosition = null;
        /// <summary>
        /// Last position the user asked for. The timer queues it again once scrubbing settles.
        /// </summary>
        int cursorPosition = -1;

        public void Scroll2PositionAsync(int newPosition)
        {
            // Each call restarts the 250 ms timer, so it fires only once the position has stopped
            // changing for that long.
            m_scrubbing = true;
            timerScrolling.Stop();
            timerScrolling.Start();
            // The position is stored and the scroll thread woken under the same lock it waits on,
            // so a request is not lost between its check and its wait.
            lock (scrollingCriticalSection)
            {
                cursorPosition = newPosition;
                videoPosition = newPosition;
                Monitor.Pulse(scrollingCriticalSection);
            }
        }

        private void timerScrolling_Tick(object sender, EventArgs e)
        {
            // This is a WinForms timer, so the tick runs on the UI thread. It fires once per pause
            // in dragging.
            timerScrolling.Stop();
            // Without LimitedBandwidth, scrubbing ends here. The final position is then drawn
            // again with full reads and position resynchronization.
            m_scrubbing = LimitedBandwidth;

            lock (scrollingCriticalSection)
            {
                videoPosition = cursorPosition;
                Monitor.Pulse(scrollingCriticalSection);
            }
        }

        Thread scroll2PositionAsyncThread;


        /// <summary>
        /// Scrolling a bit of time in the video
        /// </summary>
        public void Scroll2PositionAsyncLoop()
        {
            try
            {
                // Waits on scrollingCriticalSection until a position is queued or shutdown starts.
                // It takes and clears the position under the lock and then seeks outside it, so
                // new requests can be queued during a slow seek.
                while (!shuttingDown)
                {
                    int pos;

                    lock (scrollingCriticalSection)
                    {
                        // The condition is checked again after every wake, so a pulse that finds
                        // nothing queued just goes back to waiting.
                        while (true)
                        {
                            if (shuttingDown)
                                break;

                            if (videoPosition != null)
                                break;

                            Monitor.Wait(scrollingCriticalSection);
                        } 

                        if (shuttingDown)
                            break;

                        pos = (int)videoPosition;
                        videoPosition = null;
                    }

                    Scroll2Position(pos);
                }
            }
            catch (ThreadAbortException)
            {
                CLogFile.Log("scroll2PositionAsyncThread was aborted");
            }
        }

        private void Scroll2Position(int pos)
        {
            // Seeking pauses playback first, so the timing loop does not keep drawing over the
            // seek.
            if (m_CurrentStatus != MediaStatus.Paused)
            {
                Pause();
            }
            // The frame lock makes the seek wait for any draw already under way.
            lock (updatingCurrentFrame)
            {
                // The first forward paint after the seek starts from a key frame, so a jump into
                // the middle of a group decodes correctly.
                m_scrolling.Set();
                m_playDirection = true;

                // Adjust for new m_minutes offset
                if (m_nCurrentFileIndex + 1 < m_minutes2play &&
                    pos >= m_nextMinuteOffset)
                {
                    // The absolute position is turned into a position inside the loaded minute.
                    // With blocks {0,60} and {60,120}, asking for 75 from minute 0 loads minute 1
                    // and sets frame 75 - 60 = 15.
                    Move2NextFile(pos);
                    m_nCurrentFrame = pos - m_currentMinuteOffset;
                    pos = m_nCurrentFrame;
                }
                else if (pos < m_currentMinuteOffset)
                {
                    Move2PrevFile(pos);
                    m_nCurrentFrame = pos - m_currentMinuteOffset;
                    pos = m_nCurrentFrame;
                }
                else
                {
                    pos -= m_currentMinuteOffset;
                    m_nCurrentFrame = pos;
                }

                AdjustTime();

                // Draws every frame in the loaded minute from the position up to the clock
                // AdjustTime just set, which is normally only the target frame and any frames
                // sharing its stamp.
                DrawAllWindows(pos, false);

                // Needed for scrolling from real time play video (fixed position from
                // realtime play bug).                
                if ((pos == 0) &&
                    (m_nCurrentFileIndex == 0) ||
                    ((m_nCurrentFileIndex == (m_minutes2play - 1)) &&
                     (m_nCurrentFrame == m_framesInMinute)))
                {
                    // && binds tighter than ||, so this stops at the very first frame of minute 0,
                    // or in the last minute when the frame equals m_framesInMinute.
                    Stop();
                }
                Monitor.Pulse(updatingCurrentFrame);
            }
        }

        private void Move2NextFile(int pos)
        {
            // based on minutes
            for (int i = m_nCurrentFileIndex; i < m_minutes2play; i++)
            {
                // Searches from the loaded minute forward for the block whose half-open range
                // [start, end) holds the position. If none does, the index stays and the loaded
                // minute is loaded again.
                if (pos >= m_minuteOffsets[i].currentOffset &&
                    pos < m_minuteOffsets[i].nextOffset)
                {
                    m_nCurrentFileIndex = i;
                    break;
                }
            }

            if (m_nCurrentFileIndex < m_minutes2play)
            {
                PlayFromFileIndex(m_nCurrentFileIndex);
            }
            else
            {
                Stop();
            }
        }
        // scroll back inside the file
        private void Move2PrevFile(int pos)
        {
            // Position 0 always selects minute 0. Other positions are matched by searching
            // backward from the loaded minute.
            if (pos == 0)
            {
                m_nCurrentFileIndex = 0;
            }
            else
            {
                for (int i = m_nCurrentFileIndex; i >= 0; i--)
                {
                    // The range checked here is (start, end], unlike the forward search. With
                    // {0,60} and {60,120}, searching back from minute 1 for position 60 picks
                    // minute 0.
                    if (pos > m_minuteOffsets[i].currentOffset &&
                        pos <= m_minuteOffsets[i].nextOffset)
                    {
                        m_nCurrentFileIndex = i;
                        break;
                    }
                }
            }

            if (m_nCurrentFileIndex < 0)
            {
                Stop();
            }
            else
            {
                PlayFromFileIndex(m_nCurrentFileIndex);
            }
        }
        #endregion
        #region Sync loop

        private void StartPlaybackThread()
        {
            // Clearing the flag lets threads created after a Shutdown keep running. Threads that
            // are still alive are reused.
            shuttingDown = false;
            if (videoTimingThread == null || !videoTimingThread.IsAlive)
            {
                // The play gate is closed only when a new timing thread is created, so reopening
                // files during playback keeps playing.
                videoPlayingEvent.Reset();
                videoTimingThread = new Thread(new ThreadStart(VideoTimingLoop));
                // Both threads are background threads, so they do not keep the process running on
                // exit.
                videoTimingThread.IsBackground = true;
                videoTimingThread.Start();
            }

            if (scroll2PositionAsyncThread == null || !scroll2PositionAsyncThread.IsAlive)
            {
                scroll2PositionAsyncThread = new Thread(new ThreadStart(Scroll2PositionAsyncLoop));
                scroll2PositionAsyncThread.IsBackground = true;
                scroll2PositionAsyncThread.Start();
            }
        }
        #endregion
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Scroll debounce timer with a 250 ms interval. It is started by Scroll2PositionAsync and
        /// handled in timerScrolling_Tick.
        /// </summary>
        private System.Windows.Forms.Timer timerScrolling;

        /// <summary>
        /// Releases the designer components, including the scroll timer, and then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the scroll timer and wires the control's Paint and Resize handlers that keep the
        /// cell layout current.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerScrolling = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerScrolling
            // 
            this.timerScrolling.Interval = 250;
            this.timerScrolling.Tick += new System.EventHandler(this.timerScrolling_Tick);
            // 
            // PlayerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Name = "PlayerControl";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PlayerControl_Paint);
            this.Resize += new System.EventHandler(this.PlayerControl_Resize);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
