/*
 * WCF service contract for recorded video: querying playback segments and archived files by time
 * and camera, per-user default cameras, bookmarks, and translation between camera numbers and
 * camera IDs.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.Utilities;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    [ServiceContract]
    public interface IVideoPlaybackManager
    {
        /// <summary>
        /// WCF requires each operation in a contract to have a unique name, so the two Select
        /// overloads are published as VPMSelect and VFSelect.
        /// </summary>
        [OperationContract(Name = "VPMSelect")]
        List<VideoPlayback> Select(DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID, bool ArchivedOnly, bool SingleCamera);
        [OperationContract]
        List<BookmarkHeader> SelectBookmarkHeaders();
        [OperationContract]
        List<BookmarkDetail> SelectBookmarkDetails();
        [OperationContract]
        List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID);
        [OperationContract(Name = "VFSelect")]
        List<BelriMex.Utilities.VideoFile> Select(DateTime BackUpDateTime, List<int> listCameraID);
        [OperationContract]
        int UpdateArchiveDeleteDate(List<int> listFileID);
        [OperationContract]
        int SaveVideoPlaybackDefaultCameras(int UserID, List<VideoPlaybackDefaultCameras> obj);
        [OperationContract]
        int DeleteBookmarks(int BookmarkID);
        [OperationContract]
        int SaveBookmarks(DateTime StartDate, DateTime StartTime, DateTime EndDate, DateTime EndTime, string Description, Int16 Grouping, bool bArchive, List<int> listCameraID, Int16 ViewLayout);
        /// <summary>
        /// Camera number and camera ID are separate keys; this call and the next translate between
        /// them.
        /// </summary>
        [OperationContract]
        int ConvertCameraNumberToCameraID(int iCameraNumber);
        [OperationContract]
        int ConvertCameraIDToCameraNumber(int iCameraID);
    }
}
