using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;
using BelriMex.Utilities;

namespace HvrServer
{
    /// <summary>
    /// Users come from the users file, one a line: name:password[:admin][:system]. A user's ID is
    /// the number of its line. The file is read on every call.
    /// </summary>
    class RemoteUserManager : MarshalByRefObject, IUserManager
    {
        readonly string usersFile;

        public RemoteUserManager(string usersFile)
        {
            this.usersFile = usersFile;
        }

        public override object InitializeLifetimeService()
        {
            return null; // served for as long as the server runs
        }

        public short VerifyUser(string UserName, string Password)
        {
            string[] lines = File.ReadAllLines(usersFile);
            for (int line = 0; line < lines.Length; line++)
            {
                string[] fields = lines[line].Split(':');
                if (fields.Length > 1 && fields[0] == UserName && fields[1] == Password)
                {
                    return (short)(line + 1);
                }
            }
            return 0;
        }

        public bool IsAdminUser(short UserID)
        {
            return Flags(UserID).Contains("admin");
        }

        public bool IsSystemAccount(short UserID)
        {
            return Flags(UserID).Contains("system");
        }

        string[] Flags(short userId)
        {
            return File.ReadAllLines(usersFile)[userId - 1].Split(':').Skip(2).ToArray();
        }

        public bool IsViewer(Int16 UserID) { throw new NotSupportedException(); }
        public bool IsViewerSupported() { throw new NotSupportedException(); }
        public List<User> SelectUsers() { throw new NotSupportedException(); }
        public List<UserGroups> SelectUserGroups() { throw new NotSupportedException(); }
        public List<UserCameras> SelectUserCameras(int userid) { throw new NotSupportedException(); }
        public List<UserCameras> SelectCameras() { throw new NotSupportedException(); }
        public int AddUserCamera(int userid, int cameraid) { throw new NotSupportedException(); }
        public int InsertUser(User user) { throw new NotSupportedException(); }
        public int UpdateUser(User user) { throw new NotSupportedException(); }
        public int DeleteUser(User user) { throw new NotSupportedException(); }
        public int RemoveUserCamera(int userid, int cameraid) { throw new NotSupportedException(); }
        public bool SelectPlaybackReverse(int UserID) { throw new NotSupportedException(); }
        public bool SelectUseServerTime(int UserID) { throw new NotSupportedException(); }
        public string SelectPlaybackSpeed(int UserID, int CameraID, Int16 WindowView) { throw new NotSupportedException(); }
        public string SelectCameraName(int CameraID) { throw new NotSupportedException(); }
        public bool IsDemoUser(int UserID) { throw new NotSupportedException(); }
        public int UserTimeout(int UserID) { throw new NotSupportedException(); }
        public int SelectTouchPointTouches(int UserID) { throw new NotSupportedException(); }
        public int SelectTouchPointSeconds(int UserID) { throw new NotSupportedException(); }
        public bool SelectTouchPointShowZeros(int UserID) { throw new NotSupportedException(); }
        public string SelectTouchPointReportType(int UserID) { throw new NotSupportedException(); }
        public int SelectTouchPointGrouping(int UserID) { throw new NotSupportedException(); }
        public int SavePlaybackReverse(int UserID, bool PlaybackReverse) { throw new NotSupportedException(); }
        public int SaveUseServerTime(int UserID, bool UseServerTime) { throw new NotSupportedException(); }
        public int SavePlaybackSpeed(int UserID, int CameraID, string PlaybackSpeed, Int16 WindowView) { throw new NotSupportedException(); }
        public int UpdateOption(int UserID, string OptionName, string OptionValue) { throw new NotSupportedException(); }
        public int SaveTouchPointTouches(int UserID, int touches) { throw new NotSupportedException(); }
        public int SaveTouchPointSeconds(int UserID, int seconds) { throw new NotSupportedException(); }
        public int SaveTouchPointShowZeros(int UserID, bool showZeros) { throw new NotSupportedException(); }
        public int SaveTouchPointReportType(int UserID, string reportType) { throw new NotSupportedException(); }
        public int SaveTouchPointGrouping(int UserID, int grouping) { throw new NotSupportedException(); }
        public bool IsADSupported() { throw new NotSupportedException(); }
        public bool IsServerOnAD() { throw new NotSupportedException(); }
        public bool IsAuthenticate(string Username, string Password, out string Path, out string FilterAltr) { throw new NotSupportedException(); }
        public bool Groupnameexists(string GroupName) { throw new NotSupportedException(); }
        public string Getgroups(string Gpath, string Gfilteraltr) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Recordings are the .ctf frame indexes anywhere under the folder named
    /// prefix_CAMERAID_rest.ctf (camera ID in hex, as recorders name them: rec_0A_0001.ctf is camera
    /// 10) with their .m4v beside them. Camera number N is the Nth camera ID in ascending order. The
    /// folder is read on every call.
    /// </summary>
    class RemoteVideoPlaybackManager : MarshalByRefObject, IVideoPlaybackManager
    {
        readonly string root;

        public RemoteVideoPlaybackManager(string root)
        {
            this.root = root;
        }

        public override object InitializeLifetimeService()
        {
            return null; // served for as long as the server runs
        }

        public int ConvertCameraNumberToCameraID(int iCameraNumber)
        {
            List<int> cameras = Recordings().Select(v => v.CameraID).Distinct().ToList();
            return iCameraNumber > 0 && iCameraNumber <= cameras.Count ? cameras[iCameraNumber - 1] : -1;
        }

        /// <summary>
        /// The recordings of the cameras whose first frame lies in [fromDateTime, toDateTime] (UTC),
        /// ordered by camera, then start. The folder holds no archive, so ArchivedOnly and
        /// SingleCamera change nothing.
        /// </summary>
        public List<VideoPlayback> Select(DateTime fromDateTime, DateTime toDateTime, List<int> listCameraID, bool ArchivedOnly, bool SingleCamera)
        {
            return Recordings().FindAll(v => listCameraID.Contains(v.CameraID) && v.StartDate >= fromDateTime && v.StartDate <= toDateTime);
        }

        /// <summary>
        /// Every recording of the folder, ordered by camera, then start; FileID numbers them in that
        /// order and the camera name carries the camera number.
        /// </summary>
        List<VideoPlayback> Recordings()
        {
            List<VideoPlayback> list = new List<VideoPlayback>();
            foreach (string ctf in Directory.GetFiles(root, "*.ctf", SearchOption.AllDirectories))
            {
                string[] parts = Path.GetFileNameWithoutExtension(ctf).Split('_');
                string m4v = Path.ChangeExtension(ctf, ".m4v");
                int cameraId;
                if (parts.Length < 2 || !int.TryParse(parts[1], NumberStyles.AllowHexSpecifier, null, out cameraId) || !File.Exists(m4v))
                {
                    continue;
                }
                using (TriggerFileReader index = new TriggerFileReader(ctf, null))
                {
                    TriggerFileReader.TriggerFileRecord first, last;
                    if (!index.ReadFrame(0, out first) || !index.ReadFrame(index.Frames - 1, out last))
                    {
                        continue;
                    }
                    VideoPlayback recording = new VideoPlayback();
                    recording.FileName = m4v;
                    recording.CameraID = cameraId;
                    recording.StartDate = first.FrameTime;
                    recording.FrameCount = (short)index.Frames;
                    recording.VideoLength = (decimal)(last.FrameTime - first.FrameTime).TotalMilliseconds;
                    // the frame type without its frame kind: 0x1200 MJPEG, 0x1102 -> 0x1100 MPEG-4
                    recording.CameraSampleType = (eSampleType)(first.FrameType & 0xFF00);
                    recording.CameraResolution = Resolution(m4v, first);
                    list.Add(recording);
                }
            }
            list = list.OrderBy(v => v.CameraID).ThenBy(v => v.StartDate).ToList();
            List<int> cameras = list.Select(v => v.CameraID).Distinct().ToList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].FileID = i + 1;
                list[i].CameraName = "Camera " + (cameras.IndexOf(list[i].CameraID) + 1);
            }
            return list;
        }

        /// <summary>
        /// "WIDTHxHEIGHT" of the first frame when it is a JPEG; null otherwise (the player then
        /// takes its default), as only an MJPEG frame tells its size without a decoder.
        /// </summary>
        static string Resolution(string m4v, TriggerFileReader.TriggerFileRecord first)
        {
            if (first.FrameType != (uint)eSampleType.CC_SAMPLETYPE_MJPEG)
            {
                return null;
            }
            byte[] jpeg = new byte[first.VideoFrameSize];
            using (FileStream video = File.OpenRead(m4v))
            {
                video.Position = first.VideoFrameOffset;
                video.Read(jpeg, 0, jpeg.Length);
            }
            using (Image image = Image.FromStream(new MemoryStream(jpeg)))
            {
                return image.Width + "x" + image.Height;
            }
        }

        public List<BookmarkHeader> SelectBookmarkHeaders() { throw new NotSupportedException(); }
        public List<BookmarkDetail> SelectBookmarkDetails() { throw new NotSupportedException(); }
        public List<VideoPlaybackDefaultCameras> SelectVideoPlaybackDefaultCameras(int UserID) { throw new NotSupportedException(); }
        public List<VideoFile> Select(DateTime BackUpDateTime, List<int> listCameraID) { throw new NotSupportedException(); }
        public int UpdateArchiveDeleteDate(List<int> listFileID) { throw new NotSupportedException(); }
        public int SaveVideoPlaybackDefaultCameras(int UserID, List<VideoPlaybackDefaultCameras> obj) { throw new NotSupportedException(); }
        public int DeleteBookmarks(int BookmarkID) { throw new NotSupportedException(); }
        public int SaveBookmarks(DateTime StartDate, DateTime StartTime, DateTime EndDate, DateTime EndTime, string Description, Int16 Grouping, bool bArchive, List<int> listCameraID, Int16 ViewLayout) { throw new NotSupportedException(); }
        public int ConvertCameraIDToCameraNumber(int iCameraID) { throw new NotSupportedException(); }
    }
}
