/*
 * Declares the abstract operations for video playback, bookmarks, video files, per-user default
 * cameras and conversion between camera numbers and camera IDs. The protected constructor leaves
 * the static Create as the only way to get an instance, and it always returns a
 * VideoPlaybackDataAdapter, so every call on the result reaches that class.
 */
using System;
using System.Collections.Generic;
using BelriMex.Utilities;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    /// <summary>
    /// Enables data access to the HVR database.
    /// </summary>
    public abstract class VideoPlaybackAdapter : DisposableObject
    {

        //Abstract methods
        public abstract List<VideoPlayback> Select(DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID, bool ArchivedOnly, bool SingleCamera);
        public abstract List<BookmarkHeader> SelectBookmarkHeaders();
        public abstract List<BookmarkDetail> SelectBookmarkDetails();
        public abstract List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID);
        /// <summary>
        /// Same name as the first Select but a different parameter list and result: one DateTime
        /// plus camera IDs, returning VideoFile items rather than VideoPlayback items.
        /// </summary>
        public abstract List<VideoFile> Select(DateTime BackUpDateTime, List<int> listCameraID);
        public abstract int UpdateArchiveDeleteDate(List<int> listFileID);
        public abstract int SaveVideoPlaybackDefaultCameras(int UserID, List<VideoPlaybackDefaultCameras> obj);
        public abstract int DeleteBookmarks(int BookmarkID);
        /// <summary>
        /// The bookmark's start and end each arrive as a separate date value and time value, four
        /// DateTime arguments in all.
        /// </summary>
        public abstract int SaveBookmarks(DateTime StartDate, DateTime StartTime, DateTime EndDate, DateTime EndTime, string Description, short Grouping, bool bArchive, List<int> listCameraID, short ViewLayout);
        public abstract int ConvertCameraNumberToCameraID(int iCameraNumber);
        public abstract int ConvertCameraIDToCameraNumber(int iCameraID);
        #region Public Static Methods

        /// <summary>
        /// Creates the VideoPlayback adapter.
        /// </summary>
        public static VideoPlaybackAdapter Create()
        {
            return new VideoPlaybackDataAdapter();
        }
        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoPlaybackAdapter"/> class.
        /// </summary>
        protected VideoPlaybackAdapter()
        {
        }
        #endregion
    }
}
