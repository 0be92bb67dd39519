/*
 * Passes playback, bookmark, default-camera and camera-number requests to VideoPlaybackAdapter.
 * Every call opens a new adapter inside a using block, so nothing is cached between calls. Lookups
 * run in sequence, such as a number-to-ID conversion followed by Select, open two separate adapter
 * sessions.
 */
using System;
using System.IO;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using BelriMex.Utilities;

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class VideoPlaybackManager : DisposableObject
    {
        /// <summary>
        /// ArchivedOnly and SingleCamera are passed to the adapter unchanged. The cast to
        /// List&lt;VideoPlayback&gt; requires the adapter to have built that concrete list type.
        /// </summary>
        public List<VideoPlayback> Select(DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID, bool ArchivedOnly, bool SingleCamera)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return (List<VideoPlayback>)itemTable.Select(fromDateTime, toDateTime, listCameraID, ArchivedOnly, SingleCamera);
            }
        }

        public List<BookmarkHeader> SelectBookmarkHeaders()
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return (List<BookmarkHeader>)itemTable.SelectBookmarkHeaders();
            }
        }

        /// <summary>
        /// Returns every bookmark detail with no filter. Matching details to the headers from
        /// SelectBookmarkHeaders is left to the caller.
        /// </summary>
        public List<BookmarkDetail> SelectBookmarkDetails()
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return (List<BookmarkDetail>)itemTable.SelectBookmarkDetails();
            }
        }

        public List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return (List<VideoPlaybackDefaultCameras>)itemTable.SelectVideoPlaybackDefaultCameras(UserID);
            }
        }

        /// <summary>
        /// Uses the same name as the range Select but takes one backup time and returns VideoFile
        /// rows, so the argument types decide which query runs.
        /// </summary>
        public List<VideoFile> Select(DateTime BackUpDateTime, List<int> listCameraID)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return (List<VideoFile>)itemTable.Select(BackUpDateTime, listCameraID);
            }
        }

        /// <summary>
        /// Sends the whole list of file IDs in one adapter call and returns the count of rows the
        /// adapter reports.
        /// </summary>
        public int UpdateArchiveDeleteDate(List<int> listFileID)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return itemTable.UpdateArchiveDeleteDate(listFileID);
            }
        }

        /// <summary>
        /// Sends the user ID and the full camera list together, so replacing or merging the user's
        /// stored defaults is left to the adapter.
        /// </summary>
        public int SaveVideoPlaybackDefaultCameras(int UserID, List<VideoPlaybackDefaultCameras> obj)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return itemTable.SaveVideoPlaybackDefaultCameras(UserID, obj);
            }
        }

        public int DeleteBookmarks(int BookmarkID)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return itemTable.DeleteBookmarks(BookmarkID);
            }
        }

        /// <summary>
        /// Dates and times are passed as separate DateTime values for the start and for the end.
        /// The adapter combines them, so the time part of the date arguments, and the date part of
        /// the time arguments, depend on its handling.
        /// </summary>
        public int SaveBookmarks(DateTime StartDate, DateTime StartTime, DateTime EndDate, DateTime EndTime, string Description, short Grouping, bool bArchive, List<int> listCameraID, short ViewLayout)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return itemTable.SaveBookmarks(StartDate, StartTime, EndDate, EndTime, Description, Grouping, bArchive, listCameraID, ViewLayout);
            }
        }

        /// <summary>
        /// Each conversion opens its own adapter. Converting many cameras one by one therefore
        /// costs one adapter session per camera.
        /// </summary>
        public int ConvertCameraNumberToCameraID(int iCameraNumber)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return itemTable.ConvertCameraNumberToCameraID(iCameraNumber);
            }
        }

        public int ConvertCameraIDToCameraNumber(int iCameraID)
        {
            using (VideoPlaybackAdapter itemTable = VideoPlaybackAdapter.Create())
            {
                return itemTable.ConvertCameraIDToCameraNumber(iCameraID);
            }
        }
    }
}
