/*
 * Defines serializable data holders for the client: restore entries, analytics zones of cameras,
 * video types, video file records for playback, default playback cameras, bookmark headers with
 * their per-camera details, and name-value options. Each class has a parameterless constructor and
 * a copy constructor, and otherwise exposes its fields through properties with no validation. The
 * only setters that do work are those for zone names, zone camera names and video type
 * descriptions, which trim the text; the constructors of those classes pass through these setters,
 * so the trimming and its failure on null apply there too.
 */
using System;
using BelriMex.SmartCamHvr.Client;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.Utilities;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
	public class RestoreCameras
	{		
		/// <summary>
		/// No constructor except the copy constructor assigns it, so it reads DateTime.MinValue
		/// until set.
		/// </summary>
		private DateTime m_DateAdded;
		private string m_RestoreDescription;

        public RestoreCameras() {}
		public RestoreCameras(RestoreCameras obj)
		{
			m_DateAdded=obj.DateAdded;
			m_RestoreDescription=obj.RestoreDescription;
		}
		public DateTime DateAdded
		{
			get{return m_DateAdded;}
			set{m_DateAdded=value;}
		}
		
		public string RestoreDescription
		{
			get{return m_RestoreDescription;}
			set{m_RestoreDescription = value;}
		}

	}

    [Serializable]
    public class AnalyticsCameraZone
    {
        private int _cameraid;
        private string _zoneName = "";
        private string _cameraname = "";
        /// <summary>
        /// Nullable so that having no zone type is distinct from type 0; it starts null, which
        /// HasAnalyticsZoneType reports as false.
        /// </summary>
        private short? _analyticZoneTypeID = null;
        private string _analyticZoneTypeDesc = "";

        public short? AnalyticZoneTypeID
        {
            get { return _analyticZoneTypeID; }
            set { _analyticZoneTypeID = value; }
        }

        /// <summary>
        /// Stored as given, without the trimming that ZoneName and CameraName apply.
        /// </summary>
        public string AnalyticZoneTypeDescription
        {
            get { return _analyticZoneTypeDesc; }
            set { _analyticZoneTypeDesc = value; }
        }

        public int CameraID
        {
            get { return _cameraid; }
            set { _cameraid = value; }
        }

        public string ZoneName
        {
            get { return _zoneName; }
            // Trim runs on the incoming value, so assigning null throws NullReferenceException;
            // for example " Lobby " is stored as "Lobby".
            set { _zoneName = value.Trim(); }
        }

        public string CameraName
        {
            get { return _cameraname; }
            // Same trimming as ZoneName, with the same failure on null.
            set { _cameraname = value.Trim(); }
        }

        /// <summary>
        /// Reports only whether a type ID is set; the description is not checked.
        /// </summary>
        public bool HasAnalyticsZoneType()
        {
            if( _analyticZoneTypeID.HasValue )
            {
                return true;
            }
            return false;
        }

        public AnalyticsCameraZone()
        {
        }

        /// <summary>
        /// Goes through the trimming setters, so a source whose names are null makes this throw;
        /// the type description is copied only together with a type ID.
        /// </summary>
        public AnalyticsCameraZone(AnalyticsCameraZone acz)
        {
            CameraID = acz.CameraID;
            CameraName = acz.CameraName;
            ZoneName = acz.ZoneName;

            if (acz.AnalyticZoneTypeID.HasValue)
            {
                AnalyticZoneTypeID = acz.AnalyticZoneTypeID;
                AnalyticZoneTypeDescription = acz.AnalyticZoneTypeDescription;
            }
            else
            {
                // Without a source type ID the description is reset to empty even if the source
                // held text, keeping ID and description paired in the copy.
                _analyticZoneTypeID = null;
                _analyticZoneTypeDesc = "";
            }
        }

        /// <summary>
        /// Leaves the zone type null; both names go through the trimming setters, so null names
        /// throw and padded names are stored trimmed.
        /// </summary>
        public AnalyticsCameraZone(int cameraid, string zonename, string cameraname)
        {
            CameraID = cameraid;
            CameraName = cameraname;
            ZoneName = zonename;
        }
    }

    [Serializable]
    public class VideoType
    {
        private int _id;
        private string _desc = "";

        public int VideoTypeID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string VideoTypeDesc
        {
            get { return _desc;}
            // Trims like the zone names, so null throws; the copy constructor passes through this
            // setter as well.
            set { _desc = value.Trim(); }
        }

        public VideoType()
        {
        }

        public VideoType(VideoType copyMe)
        {
            VideoTypeID = copyMe.VideoTypeID;
            VideoTypeDesc = copyMe.VideoTypeDesc;
        }
    }

    [Serializable]
    public class VideoPlayback
    {

        #region Internal Members
        private decimal m_FileID;
        private string m_FileName;
        private DateTime m_StartDate;
        /// <summary>
        /// A short, so a frame count above 32767 cannot be stored here.
        /// </summary>
        private short m_FrameCount;
        private int m_CameraID;
        private eSampleType m_CameraSampleType;
        /// <summary>
        /// Starts false; the other fields keep their type defaults until set.
        /// </summary>
        private bool m_IsGrandEye = false;
        private string m_CameraName;
        private string m_CameraResolution;
        private DateTime m_ArchiveDeleteDate;
        private Decimal m_VideoLength;
        private long m_nSmartSearchFileOffset;
        private string m_CameraVendorDesc;
        #endregion

        public VideoPlayback()
        {
        }

        /// <summary>
        /// Copies all thirteen fields through their plain getters; a null source throws
        /// NullReferenceException.
        /// </summary>
        public VideoPlayback(VideoPlayback obj)
        {
            m_FileID = obj.FileID;
            m_FileName = obj.FileName;
            m_StartDate = obj.StartDate;
            m_FrameCount = obj.FrameCount;
            m_CameraID = obj.CameraID;
            m_CameraSampleType = obj.CameraSampleType;
            m_IsGrandEye = obj.IsGrandEye;
            m_CameraResolution = obj.CameraResolution;
            m_ArchiveDeleteDate = obj.ArchiveDeleteDate;
            m_VideoLength = obj.VideoLength;
            m_CameraName = obj.CameraName;
            m_nSmartSearchFileOffset = obj.SmartSearchFileOffset;
            m_CameraVendorDesc = obj.CameraVendorDesc;
        }

        /// <summary>
        /// The file ID For the video file
        /// </summary>
        public decimal FileID
        {
            get { return m_FileID; }
            set { m_FileID = value; }
        }

        /// <summary>
        /// The name Of the video file
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        /// <summary>
        /// The start date For the video file
        /// </summary>
        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        /// <summary>
        /// Frame count For the file
        /// </summary>
        public short FrameCount
        {
            get { return m_FrameCount; }
            set { m_FrameCount = value; }
        }

        /// <summary>
        /// The camera ID For the file
        /// </summary>
        public int CameraID
        {
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }

        public eSampleType CameraSampleType
        {
            get { return m_CameraSampleType; }
            set { m_CameraSampleType = value; }
        }

        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }

        public string CameraResolution
        {
            get { return m_CameraResolution; }
            set { m_CameraResolution = value; }
        }

        public DateTime ArchiveDeleteDate
        {
            get { return m_ArchiveDeleteDate; }
            set { m_ArchiveDeleteDate = value; }
        }

        public decimal VideoLength
        {
            get { return m_VideoLength; }
            set { m_VideoLength = value; }
        }

        /// <summary>
        /// Held as a long, so offsets beyond the int range fit.
        /// </summary>
        public long SmartSearchFileOffset
        {
            get { return m_nSmartSearchFileOffset; }
            set { m_nSmartSearchFileOffset = value; }
        }

        public string CameraVendorDesc
        {
            get { return m_CameraVendorDesc; }
            set { m_CameraVendorDesc = value; }
        }
        
        public bool IsGrandEye
        {
            get { return m_IsGrandEye; }
            set { m_IsGrandEye = value; }
        }
    }

    [Serializable]
    public class VideoPlaybackDefaultCameras
    {
        private int m_CameraID;

        public VideoPlaybackDefaultCameras()
        {
        }

        /// <summary>
        /// Copies the single camera ID; a null source throws.
        /// </summary>
        public VideoPlaybackDefaultCameras(VideoPlaybackDefaultCameras obj)
        {
            m_CameraID = obj.CameraID;
        }

        public int CameraID
        {
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }
    }

    [Serializable]
    public class BookmarkHeader
    {
        private short m_ID;
        private DateTime m_StartDate;
        private DateTime m_EndDate;
        private DateTime m_CreateDate;
        private string m_Description;
        private short m_Grouping;
        private bool m_ArchiveSearch;
        private short m_ViewLayout;

        public BookmarkHeader()
        {
        }

        /// <summary>
        /// Copies all eight fields as they are; nothing checks that StartDate comes before EndDate.
        /// </summary>
        public BookmarkHeader(BookmarkHeader obj)
        {
            m_ID = obj.ID;
            m_StartDate = obj.StartDate;
            m_EndDate = obj.EndDate;
            m_CreateDate = obj.CreateDate;
            m_Description = obj.Description;
            m_Grouping = obj.Grouping;
            m_ArchiveSearch = obj.ArchiveSearch;
            m_ViewLayout = obj.ViewLayout;
        }

        public short ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public DateTime StartDate
        {
            get { return m_StartDate; }
            set { m_StartDate = value; }
        }

        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        public DateTime CreateDate
        {
            get { return m_CreateDate; }
            set { m_CreateDate = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public short Grouping
        {
            get { return m_Grouping; }
            set { m_Grouping = value; }
        }

        public bool ArchiveSearch
        {
            get { return m_ArchiveSearch; }
            set { m_ArchiveSearch = value; }
        }

        public short ViewLayout
        {
            get { return m_ViewLayout; }
            set { m_ViewLayout = value; }
        }

    }

    [Serializable]
    public class BookmarkDetail
    {
        private short m_ID;
        /// <summary>
        /// A short, while Camera.ID is an int, so a camera ID above 32767 does not fit here without
        /// a conversion.
        /// </summary>
        private short m_CameraID;
        private string m_CameraName;

        public BookmarkDetail()
        {
        }

        /// <summary>
        /// Copies all three fields; a null source throws.
        /// </summary>
        public BookmarkDetail(BookmarkDetail obj)
        {
            m_ID = obj.ID;
            m_CameraID = obj.CameraID;
            m_CameraName = obj.CameraName;
        }

        public short ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public short CameraID
        {
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }

        public string CameraName
        {
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }
    }


    [Serializable]
    public class Option
	{
		#region Internal Members
		private string m_name;
		private string m_value;
		private string m_category;
		#endregion

		public Option()
		{
		}

		/// <summary>
		/// Reads the source's private fields directly, which C# allows within the same class; a
		/// null source throws.
		/// </summary>
		public Option(Option obj)
		{
			m_name = obj.m_name;
			m_value = obj.m_value;
			m_category = obj.m_category;
		}

        /// <summary>
        /// Chains to the three-value constructor with a null category, so Category reads null
        /// rather than empty.
        /// </summary>
        public Option(string name, string value) : this(name, value, null)
        {
        }

		/// <summary>
		/// Stores the arguments as given, with no trimming or null checks.
		/// </summary>
		public Option(string name, string value, string category)
		{
			m_name = name;
			m_value = value;
			m_category = category;
		}

		/// <summary>
		/// Returns the name of the option db field
		/// </summary>
		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}
		/// <summary>
		/// Returns the value of the option db field
		/// </summary>
		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

        /// <summary>
        /// Returns the category of the option db field
        /// </summary>
        public string Category
        {
            get { return m_category; }
            set { m_category = value; }
        }
	}
}
