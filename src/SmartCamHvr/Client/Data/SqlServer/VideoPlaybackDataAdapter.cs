/*
 * Provides SQL Server access for video playback data by passing every call to a new
 * VideoPlaybackTableAdapter that is disposed when the call returns. The instance's only field is a
 * connection made by SqlConnectionEx.Create and released on managed disposal. Because each
 * operation has its own adapter, no adapter state carries from one call to the next, and callers
 * need no fixed call order.
 */
using System;
using System.Collections.Generic;
using BelriMex.Utilities;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    class VideoPlaybackDataAdapter : Data.DataAccess.VideoPlaybackAdapter 
    {
        /// <summary>
        /// Created in the constructor and owned by this instance until DisposeManaged releases it.
        /// </summary>
        System.Data.SqlClient.SqlConnection m_connection;

        public VideoPlaybackDataAdapter()
        {
            m_connection = SqlConnectionEx.Create();
        }

        /// <summary>
        /// Setting the field to null after disposing means a repeated call finds null and skips the
        /// dispose.
        /// </summary>
        protected override void DisposeManaged()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        public override List<VideoPlayback> Select(DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID,
            bool ArchivedOnly, bool SingleCamera)
        {
            // The using block disposes the adapter even if Select throws, so every call here
            // leaves no adapter open.
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.Select(fromDateTime, toDateTime, listCameraID, ArchivedOnly, SingleCamera);
            }
        }

        public override List<BookmarkHeader> SelectBookmarkHeaders()
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.SelectBookmarkHeaders();
            }
        }

        public override List<BookmarkDetail> SelectBookmarkDetails()
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.SelectBookmarkDetails();
            }
        }

        public override List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.SelectVideoPlaybackDefaultCameras(UserID);
            }
        }

        /// <summary>
        /// This overload takes a backup time instead of a range and returns VideoFile rows, not
        /// VideoPlayback rows.
        /// </summary>
        public override List<VideoFile> Select(DateTime BackUpDateTime, List<int> listCameraID)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.Select(BackUpDateTime, listCameraID);
            }
        }

        /// <summary>
        /// Returns whatever count the adapter reports for the given file IDs, unchanged.
        /// </summary>
        public override int UpdateArchiveDeleteDate(List<int> listFileID)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.UpdateArchiveDeleteDate(listFileID);
            }
        }

        /// <summary>
        /// The whole list for one user goes to a single adapter call, and its integer result is
        /// returned as is.
        /// </summary>
        public override int SaveVideoPlaybackDefaultCameras(int UserID, List<VideoPlaybackDefaultCameras> obj)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.SaveVideoPlaybackDefaultCameras(UserID, obj);
            }
        }

        public override int DeleteBookmarks(int BookmarkID)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.DeleteBookmarks(BookmarkID);
            }
        }

        /// <summary>
        /// Dates and times arrive as separate DateTime values and are forwarded in the same order,
        /// so the adapter decides how they combine.
        /// </summary>
        public override int SaveBookmarks(DateTime StartDate, DateTime StartTime, DateTime EndDate, DateTime EndTime,
            string Description, Int16 Grouping, bool bArchive, List<int> listCameraID, Int16 ViewLayout)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.SaveBookmarks(StartDate,StartTime,EndDate,EndTime,Description,Grouping,
                    bArchive,listCameraID,ViewLayout);
            }
        }

        /// <summary>
        /// The number-to-ID mapping is looked up through the adapter on each call, with nothing
        /// cached here.
        /// </summary>
        public override int ConvertCameraNumberToCameraID(int iCameraNumber)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.ConvertCameraNumberToCameraID(iCameraNumber);
            }
        }

        /// <summary>
        /// This is the reverse of ConvertCameraNumberToCameraID, also with one new adapter per
        /// call.
        /// </summary>
        public override int ConvertCameraIDToCameraNumber(int iCameraID)
        {
            using (VideoPlaybackTableAdapter adapter = new VideoPlaybackTableAdapter())
            {
                return adapter.ConvertCameraIDToCameraNumber(iCameraID);
            }
        }
    }
}
