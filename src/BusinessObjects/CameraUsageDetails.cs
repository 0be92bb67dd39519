/*
 * Holds one camera's usage figures for an hour: live and archive video time spans, frame counts
 * and video lengths, plus a minute offset for turning UTC into local time. Every timestamp is
 * stored once as a UTC DateTime field. Each one is exposed three ways: as an "s"-formatted string
 * property that the XML and data-contract serializers use, as a UTC DateTime property, and as a
 * Local DateTime property shifted by MinutesToLocal. XMLStringInternal also builds its own XML
 * text by adding this class's elements after the base class's output.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema; // need for XmlSchemaForm

namespace BelriMex.BusinessObjects
{
	public class CameraUsageDetails : HVRCameraBase
	{

		#region PRIVATE MEMBERS

		/// <summary>
		/// DateTime.MinValue means a timestamp is not set; HasNonArchiveVideo and HasArchiveVideo
		/// compare the first-video fields against it.
		/// </summary>
		private DateTime _hourStartUTC = DateTime.MinValue;
		private DateTime _firstVideoUTC = DateTime.MinValue;
		private DateTime _lastVideoUTC = DateTime.MinValue;
		/// <summary>
		/// Taken once, when the object is constructed, from this machine's local-minus-UTC
		/// difference and rounded to whole minutes; for example, a clock five hours behind UTC
		/// gives -300. Deserialization or the copy constructor can overwrite it.
		/// </summary>
		private int _minToLocal = (int)Math.Round((DateTime.Now - DateTime.UtcNow).TotalMinutes);
		private DateTime _archiveFirstVideoUTC = DateTime.MinValue;
		private DateTime _archiveLastVideoUTC = DateTime.MinValue;
		//used private members for these for data formatting
		private decimal _totalFrames = 0;
		/// <summary>
		/// Frame counts and lengths are decimals and are serialized with DataType "decimal", so a
		/// fractional value survives a round trip.
		/// </summary>
		private decimal _motionFrames = 0;
		private decimal _alarmFrames = 0;
		private decimal _videoLength = 0;
		private decimal _archiveTotalFrames = 0;
		private decimal _archiveMotionFrames = 0;
		private decimal _archiveAlarmFrames = 0;
		private decimal _archiveVideoLength = 0;

		#endregion

		#region PUBLIC XML ELEMENTS

		/// <summary>
		/// The getter writes the sortable "s" pattern, which has no offset, so an unset value comes
		/// out as the year-0001 minimum. The setter uses TryParse: text that does not parse leaves
		/// the field unchanged and raises no error.
		/// </summary>
		[XmlElement("HOURSTARTUTC", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string HourStartUTCString
		{
			get { return _hourStartUTC.ToString("s"); }
			set { DateTime time; if (DateTime.TryParse(value, out time)) _hourStartUTC = time; }
		}

		[XmlElement("FIRSTVIDEOUTC", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string FirstVideoUTCString
		{
			get { return _firstVideoUTC.ToString("s"); }
			set { DateTime time; if (DateTime.TryParse(value, out time)) _firstVideoUTC = time; }
		}

		[XmlElement("LASTVIDEOUTC", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string LastVideoUTCString
		{
			get { return _lastVideoUTC.ToString("s"); }
			set { DateTime time; if (DateTime.TryParse(value, out time)) _lastVideoUTC = time; }
		}

		[XmlElement("ARCHIVEFIRSTVIDEOUTC", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string ArchiveFirstVideoUTCString
		{
			get { return _archiveFirstVideoUTC.ToString("s"); }
			set { DateTime time; if (DateTime.TryParse(value, out time)) _archiveFirstVideoUTC = time; }
		}

		[XmlElement("ARCHIVELASTVIDEOUTC", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string ArchiveLastVideoUTCString
		{
			get { return _archiveLastVideoUTC.ToString("s"); }
			set { DateTime time; if (DateTime.TryParse(value, out time)) _archiveLastVideoUTC = time; }
		}

		/// <summary>
		/// Local equivalent to UTC
		/// ((UTC).AddMinutes(myMinutesToLocal))
		/// </summary>
		[XmlElement("MINUTESTOLOCAL", Form = XmlSchemaForm.Unqualified, DataType = "int"), DataMember]
		public int MinutesToLocal
		{
			// Changing this value does not move any stored UTC time; it only changes what the
			// Local properties return and how their setters convert.
			get { return _minToLocal; }
			set { _minToLocal = value; }
		}

		[XmlElement("TOTALFRAMES", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal TotalFrames
		{
			get { return _totalFrames; }
			set { _totalFrames = value; }
		}

		[XmlElement("MOTIONFRAMES", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal MotionFrames
		{
			get { return _motionFrames; }
			set { _motionFrames = value; }
		}

		[XmlElement("ALARMFRAMES", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal AlarmFrames
		{
			get { return _alarmFrames; }
			set { _alarmFrames = value; }
		}

		[XmlElement("VIDEOLENGTH", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal VideoLength
		{
			get { return _videoLength; }
			set { _videoLength = value; }
		}

		[XmlElement("ARCHIVETOTALFRAMES", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal ArchiveTotalFrames
		{
			get { return _archiveTotalFrames; }
			set { _archiveTotalFrames = value; }
		}

		[XmlElement("ARCHIVEMOTIONFRAMES", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal ArchiveMotionFrames
		{
			get { return _archiveMotionFrames; }
			set { _archiveMotionFrames = value; }
		}

		[XmlElement("ARCHIVEALARMFRAMES", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal ArchiveAlarmFrames
		{
			get { return _archiveAlarmFrames; }
			set { _archiveAlarmFrames = value; }
		}

		[XmlElement("ARCHIVEVIDEOLENGTH", Form = XmlSchemaForm.Unqualified, DataType = "decimal"), DataMember]
		public decimal ArchiveVideoLength
		{
			get { return _archiveVideoLength; }
			set { _archiveVideoLength = value; }
		}

		#endregion

		#region PUBLIC INTERNAL XML ELEMENTS

		[XmlIgnore]
		public bool HasNonArchiveVideo
		{
			// Only the first-video time is checked, so a record with just a last-video time set
			// still reports false.
			get{ if (_firstVideoUTC > DateTime.MinValue)return true; return false;}
		}

		[XmlIgnore]
		public bool HasArchiveVideo
		{
			get { if (_archiveFirstVideoUTC > DateTime.MinValue) return true; return false; }
		}

		[XmlIgnore]
		public DateTime HourStartLocal
		{
			// Adds the offset to the UTC value; with -300, a UTC time of 15:00 reads back as 10:00
			// local. If the UTC field is still MinValue and the offset is negative, AddMinutes
			// throws ArgumentOutOfRangeException, because the result would fall before MinValue.
			get{return _hourStartUTC.AddMinutes(_minToLocal);}
			// Does the reverse by subtracting the offset, so setting 10:00 local with -300 stores
			// 15:00 UTC. Set MinutesToLocal before any Local setter, or the wrong offset is
			// applied.
			set{_hourStartUTC = value.AddMinutes(_minToLocal*-1);}
		}

		[XmlIgnore]
		public DateTime HourStartUTC
		{
			get { return _hourStartUTC; }
			set { _hourStartUTC = value; }
		}

		[XmlIgnore]
		public DateTime FirstVideoLocal
		{
			get{return _firstVideoUTC.AddMinutes(_minToLocal);}
			set{_firstVideoUTC = value.AddMinutes(_minToLocal*-1);}
		}

		[XmlIgnore]
		public DateTime FirstVideoUTC
		{
			get { return _firstVideoUTC; }
			set { _firstVideoUTC = value; }
		}

		[XmlIgnore]
		public DateTime LastVideoLocal
		{
			get{return _lastVideoUTC.AddMinutes(_minToLocal);}
			set{_lastVideoUTC = value.AddMinutes(_minToLocal*-1);}
		}

		[XmlIgnore]
		public DateTime LastVideoUTC
		{
			get { return _lastVideoUTC; }
			set { _lastVideoUTC = value; }
		}

		[XmlIgnore]
		public DateTime ArchiveFirstVideoLocal
		{
			get{return _archiveFirstVideoUTC.AddMinutes(_minToLocal);}
			set{_archiveFirstVideoUTC = value.AddMinutes(_minToLocal*-1);}
		}

		[XmlIgnore]
		public DateTime ArchiveFirstVideoUTC
		{
			get { return _archiveFirstVideoUTC; }
			set { _archiveFirstVideoUTC = value; }
		}

		[XmlIgnore]
		public DateTime ArchiveLastVideoLocal
		{
			get{return _archiveLastVideoUTC.AddMinutes(_minToLocal);}
			set{_archiveLastVideoUTC = value.AddMinutes(_minToLocal*-1);}
		}

		[XmlIgnore]
		public DateTime ArchiveLastVideoUTC
		{
			get { return _archiveLastVideoUTC; }
			set { _archiveLastVideoUTC = value; }
		}

		#endregion

		#region OVERRIDE XML BASE

		[XmlIgnore]
		public override string XMLClassTag { get { return typeof(CameraUsageDetails).Name.ToString(); } }

		[XmlIgnore]
		public override string XMLStringInternal 
		{
			get 
			{
				// Adds the base class's elements first, then this class's elements in a fixed
				// order: timestamps, the offset, live counts, then archive counts. Any reader that
				// expects this order depends on that sequence being kept.
				return base.XMLStringInternal + HourStartUTCXML + FirstVideoUTCXML + LastVideoUTCXML + ArchiveFirstVideoUTCXML + ArchiveLastVideoUTCXML +
						MinutesToLocalXML + TotalFramesXML + MotionFramesXML + AlarmFramesXML + VideoLengthXML +
						ArchiveTotalFramesXML + ArchiveMotionFramesXML + ArchiveAlarmFramesXML + ArchiveVideoLengthXML;
			}
		}

		#endregion

        #region CONSTRUCTORS

		public CameraUsageDetails() { }

		/// <summary>
		/// The camera id and name are passed to the base constructor in the reverse of this
		/// constructor's parameter order.
		/// </summary>
		public CameraUsageDetails(int hvrCamId, string camName, int camNumber)
			: base( camName, hvrCamId, camNumber) {}

		/// <summary>
		/// Copies each value through the UTC properties, so the timestamps move across unchanged
		/// and the copied MinutesToLocal does not shift them. The base class receives only the
		/// camera name, id and number.
		/// </summary>
		public CameraUsageDetails(CameraUsageDetails c) 
			: base( c.CameraName, c.CameraIDOnHVR, c.CameraNumber) 
		{
			this.MinutesToLocal = c.MinutesToLocal;
			this.HourStartUTC = c.HourStartUTC;
			this.FirstVideoUTC = c.FirstVideoUTC;
			this.LastVideoUTC = c.LastVideoUTC;
			this.ArchiveFirstVideoUTC = c.ArchiveFirstVideoUTC;
			this.ArchiveLastVideoUTC = c.ArchiveLastVideoUTC;
			this.TotalFrames = c.TotalFrames;
			this.MotionFrames = c.MotionFrames;
			this.AlarmFrames = c.AlarmFrames;
			this.VideoLength = c.VideoLength;
			this.ArchiveTotalFrames = c.ArchiveTotalFrames;
			this.ArchiveMotionFrames = c.ArchiveMotionFrames;
			this.ArchiveAlarmFrames = c.ArchiveAlarmFrames;
			this.ArchiveVideoLength = c.ArchiveVideoLength;
		}
		#endregion

        #region PRIVATE XML STRING ELEMENTS

        /// <summary>
        /// These tags use mixed case and differ from the uppercase names in the XmlElement
        /// attributes, so this hand-built XML and serializer output cannot stand in for each other.
        /// Values are added without escaping; the "s" dates and numbers contain no markup
        /// characters.
        /// </summary>
        private string HourStartUTCXML { get { return "<HourStartUTC>" + HourStartUTCString + "</HourStartUTC>"; } }
		private string FirstVideoUTCXML { get { return "<FirstVideoUTC>" + FirstVideoUTCString + "</FirstVideoUTC>"; } }
		private string LastVideoUTCXML { get { return "<LastVideoUTC>" + LastVideoUTCString + "</LastVideoUTC>"; } }
		private string ArchiveFirstVideoUTCXML { get { return "<ArchiveFirstVideoUTC>" + ArchiveFirstVideoUTCString + "</ArchiveFirstVideoUTC>"; } }
		private string ArchiveLastVideoUTCXML { get { return "<ArchiveLastVideoUTC>" + ArchiveLastVideoUTCString + "</ArchiveLastVideoUTC>"; } }
		/// <summary>
		/// Integer and decimal values use plain ToString, with no format string.
		/// </summary>
		private string MinutesToLocalXML { get { return "<MinutesToLocal>" + MinutesToLocal.ToString() + "</MinutesToLocal>"; } }
		private string TotalFramesXML { get { return "<TotalFrames>" + TotalFrames.ToString() + "</TotalFrames>"; } }
		private string MotionFramesXML { get { return "<MotionFrames>" + MotionFrames.ToString() + "</MotionFrames>"; } }
		private string AlarmFramesXML { get { return "<AlarmFrames>" + AlarmFrames.ToString() + "</AlarmFrames>"; } }
		private string VideoLengthXML { get { return "<VideoLength>" + VideoLength.ToString() + "</VideoLength>"; } }
		private string ArchiveTotalFramesXML { get { return "<ArchiveTotalFrames>" + ArchiveTotalFrames.ToString() + "</ArchiveTotalFrames>"; } }
		private string ArchiveMotionFramesXML { get { return "<ArchiveMotionFrames>" + ArchiveMotionFrames.ToString() + "</ArchiveMotionFrames>"; } }
		private string ArchiveAlarmFramesXML { get { return "<ArchiveAlarmFrames>" + ArchiveAlarmFrames.ToString() + "</ArchiveAlarmFrames>"; } }
		/// <summary>
		/// Last element in the chain that XMLStringInternal appends.
		/// </summary>
		private string ArchiveVideoLengthXML { get { return "<ArchiveVideoLength>" + ArchiveVideoLength.ToString() + "</ArchiveVideoLength>"; } }

		#endregion

	}
}
