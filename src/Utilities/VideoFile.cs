/*
 * Describes one recorded video file: its camera, resolution, file name, start time, length, frame
 * count and offset in the smart-search index. Two serializers see different subsets. DataContract
 * serialization takes only [DataMember] properties. XmlSerializer, used by MovieMakerFile, takes
 * public read/write properties and public fields not marked [XmlIgnore]. The file reader and
 * minute index are assigned only after construction.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.Serialization;

#endregion

namespace BelriMex.Utilities
{
	#region Classes
	[Serializable]
	[DataContract]
	public class VideoFile
	{
		#region Constructors

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to rebuild entries when
		/// reading XML.
		/// </summary>
		public VideoFile()
        {
        }

		//load with file, camid, nSampleType, strFileName, nStart, dtStart, nLength, nFrames
		public VideoFile(decimal iFileID, 
						int		iCameraID,
						eSampleType	iCameraSampleType,
						Size	CameraResolution,
						string  strFileName,
						int		nStart, 
						DateTime dtStart, 
						double   nLength,
						int		nFrames,
                        string  cameraName,
						long	nSmartSearchFileOffset,
						string	sCameraVendorDesc,
						bool	isGrandEye)
        {
            // nStart is stored as Offset, and MinuteIndex and reader are left at their defaults.
            m_FileID			= iFileID;
            m_CameraID			= iCameraID;
			m_CameraSampleType	= iCameraSampleType;
			m_CameraResolution	= CameraResolution;
            m_strFileName		= strFileName;
            m_nLength			= nLength;
            m_nFrames			= nFrames;
            m_nOffset			= nStart;
            m_dtStartAt			= dtStart;
            m_strFileName		= strFileName;
            m_CameraName        = cameraName;
			m_nSmartSearchFileOffset = nSmartSearchFileOffset;
			m_CameraVendorDesc  = sCameraVendorDesc;
			m_IsGrandEye = isGrandEye;
        }

		/// <summary>
		/// constructor with rotation
		/// </summary>
		public VideoFile(decimal iFileID,
						int iCameraID,
						eSampleType iCameraSampleType,
						Size CameraResolution,
						string strFileName,
						int nStart,
						DateTime dtStart,
						double nLength,
						int nFrames,
						string cameraName,
						long nSmartSearchFileOffset,
						string sCameraVendorDesc,
						bool isGrandEye,
						int rotateimage)
		{
			// Same assignments as the constructor above, plus the rotation value; through the
			// other constructors RotateImage stays 0.
			m_FileID = iFileID;
			m_CameraID = iCameraID;
			m_CameraSampleType = iCameraSampleType;
			m_CameraResolution = CameraResolution;
			m_strFileName = strFileName;
			m_nLength = nLength;
			m_nFrames = nFrames;
			m_nOffset = nStart;
			m_dtStartAt = dtStart;
			m_strFileName = strFileName;
			m_CameraName = cameraName;
			m_nSmartSearchFileOffset = nSmartSearchFileOffset;
			m_CameraVendorDesc = sCameraVendorDesc;
			m_IsGrandEye = isGrandEye;
			m_RotateImage = rotateimage;
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Read-only and neither in the data contract nor in XML, so the ID exists only in memory
		/// and is fixed at construction.
		/// </summary>
		[XmlIgnore]
		public decimal FileID
		{
            get { return m_FileID; }
        }

		[DataMember]
        public int CameraID
		{
            get { return m_CameraID; }
            set { m_CameraID = value; }
        }

		[DataMember]
        public string CameraName
		{
            get { return m_CameraName; }
            set { m_CameraName = value; }
        }

		[DataMember]
        public eSampleType CameraSampleType
		{
			get { return m_CameraSampleType; }
			set { m_CameraSampleType = value; }
		}

		[DataMember]
		public Size CameraResolution
		{
			get { return m_CameraResolution; }
			set { m_CameraResolution = value; }
		}

		[DataMember]
        public string FileName
		{
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

		/// <summary>
		/// Carried by the data contract but left out of XML output.
		/// </summary>
		[XmlIgnore, DataMember]
        public double Length
		{
            get { return m_nLength; }
            set { m_nLength = value; }
        }

		[DataMember]
        public int Frames
		{
            get { return m_nFrames; }
            set { m_nFrames = value; }
        }

		[XmlIgnore]
        public int Offset
		{
            get { return m_nOffset; }
            set { m_nOffset = value; }
        }

		[DataMember]
        public DateTime StartAt
		{
            get { return m_dtStartAt; }
            set { m_dtStartAt = value; }
        }

		/// <summary>
		/// Neither constructor sets this, so it is null until assigned.
		/// </summary>
		[XmlIgnore]
		public IFileReaderInterface reader
		{
            get { return m_reader; }
            set { m_reader = value; }
        }

		/// <summary>
		/// Neither constructor sets this, so it reads 0 until assigned.
		/// </summary>
		[XmlIgnore]
		public int MinuteIndex
		{
            get { return m_minuteIndex; }
            set { m_minuteIndex = value; }
        }


		/// <summary>
		/// Kept out of XML, so saved movie lists do not carry the index-file position.
		/// </summary>
		[XmlIgnore]
		public long SmartSearchFileOffset
		{
			get { return m_nSmartSearchFileOffset; }
			set { m_nSmartSearchFileOffset = value; }
		}
		[XmlIgnore]
		public String CameraVendorDesc
		{
			get { return m_CameraVendorDesc; }
			set { m_CameraVendorDesc = value; }
		}
		[XmlIgnore]
		public Boolean IsGrandEye
		{
			get { return m_IsGrandEye; }
			set { m_IsGrandEye = value; }
		}

		[XmlIgnore]
		public int RotateImage
		{
			get { return m_RotateImage; }
			set { m_RotateImage = value; }
		}
		

		#endregion
		#region Local Variables

		decimal		m_FileID;
		int			m_CameraID;
        string		m_CameraName;
		eSampleType	m_CameraSampleType;
		Size		m_CameraResolution;
		string		m_strFileName;
		double		m_nLength;
		int			m_nFrames;
		int			m_nOffset;
		DateTime	m_dtStartAt;
		int			m_minuteIndex;
		long		m_nSmartSearchFileOffset;
		string		m_CameraVendorDesc;
		Boolean		m_IsGrandEye;

		IFileReaderInterface m_reader;
		/// <summary>
		/// A public field with no XmlIgnore, so XmlSerializer writes it as well. It is not a
		/// DataMember, so data-contract output omits it.
		/// </summary>
		public MpegFrames[] m_MpegFrames;
		
		#endregion

		/// <summary>
		/// rotateimage
		/// </summary>
		int m_RotateImage;

	}

	#endregion
}
