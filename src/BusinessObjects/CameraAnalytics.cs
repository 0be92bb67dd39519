namespace BelriMex.BusinessObjects
{
	#region References

	using System;
	using System.ComponentModel;
	using System.ServiceProcess;
	using System.ServiceModel;
	using System.Xml;
	using System.Xml.Serialization;
	using BelriMex.API.Interfaces.BusinessObjects.Enums;
	using BelriMex.Utility;

	#endregion References

	/// <summary>
	/// This class extracts from CameraAnalytics the information provided via the Milestone
	/// SmartClient HVS Media Server XML messages called AnalyticEvents, also added are other
	/// configurable analytic information sources.
	/// </summary>
	[XmlRoot("CAMERAANALYTICS")]
	#region DataContract Attributes
	[System.Runtime.Serialization.DataContractAttribute()]
	#endregion DataContract Attributes
	public class CameraAnalytics : HVRCameraBase
	{
		#region Private declarations

		/// <summary>
		/// Each instance keeps its own HVRBase copy, so changing the one passed in or the one
		/// returned by HVR never alters this object.
		/// </summary>
		private HVRBase _hvr					 = new HVRBase();
		/// <summary>
		/// DateTime.MinValue stands for "not set"; StartTimeLocal and EndTimeLocal return MinValue
		/// unchanged instead of shifting it by the zone offset.
		/// </summary>
		private DateTime _utcStartTime			 = DateTime.MinValue;
		private DateTime _utcEndTime			 = DateTime.MinValue;
		private int		 _alertNum				 = 0;
		private int		 _numOfAlerts			 = 0;
		private string	 _typeDesc				 = "";
		private string	 _type					 = "";
		/// <summary>
		/// Null means the event is not camera-based analytics; Classification reports this as
		/// int.MinValue, and CameraBasedAnalytics is true only once a value has been set.
		/// </summary>
		private int?	 _classification		 = null;
		private string	 _zoneName				 = "";
		private string	 _analyticsEventTypeDesc = "";
		private string	 _ruleDesc				 = "";
		AnalyticsEventTypeEnum _analyticsType	 = AnalyticsEventTypeEnum.unknown;
		short _cameraRuleNumber					 = 0;
		string _analyticsZoneType				 = "";
		bool _analyticsZoneTypeSupported		 = false;
		#endregion Private declarations

		#region constructors

		/// <summary>
		/// default constructor
		/// </summary>
		public CameraAnalytics()
		{
		}


		/// <summary>
		/// this is the recommended constructor to use.
		/// </summary>
		/// <param name="h">HVRBase of the HVR to be associated with this object</param>
		public CameraAnalytics(HVRBase h)
		{
			// The HVRBase is copied, so later changes to the caller's object do not reach this
			// one.
			_hvr = new HVRBase(h);
		}
		

		/// <summary>
		/// this is the other recommended constructor
		/// </summary>
		/// <param name="camID"></param>
		/// <param name="camName"></param>
		/// <param name="camNumber"></param>
		public CameraAnalytics(int camID, string camName, int camNumber) : base(camName, camID, camNumber)
		{
		}

		/// <summary>
		/// this constructor should only be called if the HVRBase is not available.
		/// </summary>
		/// <param name="cam">camera for reference</param>
		public CameraAnalytics(HVRCameraBase cam) : base(cam)
		{
		}
		
		/// <summary>
		/// this copy constructor should only be used when both the HVRBase and the HVRCamera
		/// are available.
		/// </summary>
		/// <param name="h">HVRBase containing the xprotect port</param>
		/// <param name="cam">camera the message applies to</param>
		public CameraAnalytics(HVRBase h, HVRCameraBase cam) : base(cam)
		{
			_hvr = new HVRBase(h);
		}


		///<summary>
		/// copy constructor
		///</summary>
		///<param name="ca">CameraAnalytics to be copied</param>
		public CameraAnalytics(CameraAnalytics ca) : base(ca)
		{
			_hvr				 = new HVRBase(ca.HVR);
			_numOfAlerts		 = ca.NumberOfAlerts;
			_alertNum			 = ca.AlertNumber;
			// Both times are rebuilt from raw ticks with DateTimeKind.Utc, so the copy is always
			// marked UTC even if the source DateTime was set with another Kind through
			// StartTimeUTC or EndTimeUTC.
			_utcEndTime			 = new DateTime(ca.EndTicks, DateTimeKind.Utc);
			_utcStartTime		 = new DateTime(ca.StartTicks, DateTimeKind.Utc);
			AnalyticType		 = ca.AnalyticType;
			TypeDescription		 = ca.TypeDescription;
			AnalyticsZoneType	 = ca.AnalyticsZoneType;
			AnalyticsZoneTypeSupported = ca.AnalyticsZoneTypeSupported;
			// Zone, rule and event type details are copied only when the source is classified; an
			// unclassified source leaves them at their defaults and _classification null, so the
			// copy stays not camera-based.
			if (ca.Classification != int.MinValue)
			{
				_classification			 = ca.Classification;
				// The enum value is copied before RuleDescription is set, because the
				// RuleDescription setter can overwrite it when the description parses as an enum
				// name.
				AnalyticsEventTypeEnumValue = ca.AnalyticsEventTypeEnumValue;
				AnalyticsEventTypeDesc	 = ca.AnalyticsEventTypeDesc;
				ZoneName				 = ca.ZoneName;
				RuleNumber				 = ca.RuleNumber;
				RuleDescription			 = ca.RuleDescription;
			}
			else
				_classification = null;
		}

		#endregion constructors

		#region public properties

		/// <summary>
		/// name of the HREventTypeData.eventHeader.typeName, This name is available 
		/// from the HVS server via Analytics Events, however it can also be supplied via
		/// a configuration record in the HVS server issued via an MIP-SDK task "Alert21021_AnalyticConventionInfo"
		/// </summary>
		[XmlElement("ANALYTICTYPE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public string AnalyticType
		{
			get { return _type; }
			// Setters that call Trim() throw on null, so a null from a caller or from XML becomes
			// an exception, not an empty string.
			set { _type = value.Trim(); }
		}


		/// <summary>
		/// type description of HREventTypeData.eventHeader.typeDesc, This name is available 
		/// from the HVS server via Analytics Events, however it can also be supplied via
		/// a configuration record in the HVS server issued via an MIP-SDK task "Alert21021_AnalyticConventionInfo"
		/// </summary>
		[XmlElement("TYPEDESC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public string TypeDescription
		{
			get { return _typeDesc; }
			set { _typeDesc = value.Trim(); }
		}


		/// <summary>
		/// GetSet for the HVR base from which the message is derived.
		/// </summary>
		[XmlElement("DVR")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public HVRBase HVR 
		{
			// The getter returns a new copy, so changing the returned HVRBase does not change this
			// object; assign HVR to replace it.
			get { return new HVRBase(_hvr); }
			set
			{
				HVRBase newValue = value;
				_hvr = new HVRBase(newValue);
			}
		}


		/// <summary>
		/// Number of alerts.
		/// </summary>
		[XmlElement("NUMALERTS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public int NumberOfAlerts
		{
			get { return _numOfAlerts; }
			set { _numOfAlerts = value; }
		}
		

		/// <summary>
		/// Alert number of the picked alert
		/// </summary>
		[XmlElement("ALERTNUMBER", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public int AlertNumber
		{
			get { return _alertNum; }
			set { _alertNum = value; }
		}
		

		/// <summary>
		/// starting DateTime.Ticks the alert was triggered.
		/// </summary>
		[XmlElement("STARTTICKS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public long StartTicks
		{ 
			get { return _utcStartTime.Ticks; } 
			// The ticks are always read as UTC; for example 0 gives DateTime.MinValue, which the
			// local-time getters treat as "not set".
			set { _utcStartTime = new DateTime(value, DateTimeKind.Utc); }
		}


		///<summary>
		/// ending DateTime.Ticks the alert completed.
		///</summary>
		[XmlElement("ENDTICKS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public long EndTicks
		{ 
			get { return _utcEndTime.Ticks; } 
			set { _utcEndTime = new DateTime(value, DateTimeKind.Utc); }
		}


		/// <summary>
		/// CameraAnalytics classification.
		/// If the value is int.MinValue, then it is not classified, if the value is any
		/// other value (Not Required), then it is a CameraAnalytics.
		/// ClassificationInfo
		///		0 		Undefined
		///		1 		RuleProcessingEvent
		///		1..999 	System Events (reserved for future classification usage)
		///		1000..1999  General Events (Outside/External Sensors - Humidity, Doors)
		///		2000..2999  Motion Events
		///		3000..3999  Smart Detection Events
		///		4000..4999  Sales Floor Attendence Events
		///		5000..5999  POS integrated Events
		///		6000..6999  Other Events (License Plates/Barcodes Read
		///		7000..7999  General Events (Inside Sensors - Temperature, Chemical Sensors)
		///		8000..8999  Real Time Data/Device information
		///		9000..9999  Alerting Events
		/// 
		/// </summary>
		/// <value>The classification or NOT SET (int.MinValue)</value>
		[XmlElement("CLASS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public int Classification
		{
			get 
			{
				// Reports null as int.MinValue, so the int-typed XML element and data member still
				// have a value to write.
				if (_classification == null)
					return int.MinValue;
				else
					return (int)_classification;
			}

			// int.MinValue clears the field to null, matching the getter's "not set"; any other
			// value makes CameraBasedAnalytics true.
			set { _classification = (value == int.MinValue) ? (int?)null : value; }
		}


		/// <summary>
		/// Analytics Type
		/// </summary>
		[XmlElement("ANALYTICSEVENTTYPE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="unsignedByte")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public byte AnalyticsEventTypeByte
		{ 
			get
			{
                // The enum is narrowed to a byte; this relies on every AnalyticsEventTypeEnum
                // value fitting in 0..255.
                return (byte)_analyticsType;
			}
			set
			{
                // A byte that is not a defined enum value is ignored and the previous type is
                // kept, so unknown values from XML do not throw.
                if (
                    Enum.IsDefined(typeof(AnalyticsEventTypeEnum), value))
                    _analyticsType = EnumUtils.NumToEnum<AnalyticsEventTypeEnum>((int)value);
			}
		 }
		


		/// <summary>
		/// name (friendly name) of the CameraAnalytics zone
		/// CameraAnalyticsEventTypeEnum == EventTypeCamera
		/// </summary>
		[XmlElement("ZONE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public string ZoneName
		{ 
			get { return _zoneName; }
			set { _zoneName = value.Trim(); }
		}
		

		/// <summary>
		/// Camera Dervied Event Rule Number or RuleNumber
		/// CameraAnalyticsEventTypeEnum == EventTypeCamera
		/// </summary>
		[XmlElement("RULE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="short")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public short RuleNumber
		{ 
			get { return _cameraRuleNumber; }
			set { _cameraRuleNumber = value; }
		}


		/// <summary>
		/// name for the Analytics event type
		/// </summary>
		[XmlElement("ANALYTICTYPEDESC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public string AnalyticsEventTypeDesc
		{ 
			get { return _analyticsEventTypeDesc; }
			set { _analyticsEventTypeDesc = value.Trim(); }
		}


		/// <summary>
		/// Camera Dervied Event Rule Name or RuleDesc
		/// CameraAnalyticsEventTypeEnum == EventTypeCamera
		/// </summary>
		[XmlElement("RULEDESC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
        public string RuleDescription
		{ 
			get { return _ruleDesc; }
			set 
			{ 
				// When the trimmed description is the name of an AnalyticsEventTypeEnum member it
				// also sets the analytics type; any other text leaves the type as it was.
				_ruleDesc = value.Trim();
                AnalyticsEventTypeEnum analyticsType = _analyticsType;
				try
				{
					// A failed parse lands in the empty catch, so free-text descriptions are
					// accepted without error.
					analyticsType = EnumUtils.stringToEnum<AnalyticsEventTypeEnum>(_ruleDesc);
					_analyticsType = analyticsType;
				}
				catch (Exception)
				{
					// do nothing
				}
			}
		}


		/// <summary>
		/// Name of the analytic Zone Type
		/// </summary>
		[XmlElement("AZONETYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public string AnalyticsZoneType
		{
			get { return _analyticsZoneType; }
			set { _analyticsZoneType = value.Trim(); }
		}


		/// <summary>
		/// AnalyticsZoneTypeTokenSupported
		/// </summary>
		[XmlElement("AZTOK", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public int AZTOK
		{
			get
			{
				// Written as 1 or 0 because the element is an int; on read, any nonzero value
				// means supported.
				if (_analyticsZoneTypeSupported)
					return 1;
				else
					return 0;
			}
			set
			{
				if (value == 0)
					_analyticsZoneTypeSupported = false;
				else
					_analyticsZoneTypeSupported = true;
			}
		}



		/// <summary>
		/// AnalyticsZoneTypeTokenSupported
		/// </summary>
		[XmlIgnore]
		public bool AnalyticsZoneTypeSupported
		{
			get { return _analyticsZoneTypeSupported; }
			set { _analyticsZoneTypeSupported = value; }
		}


		/// <summary>
		/// AnalyticsEventType.
		/// </summary>
		[XmlIgnore]
        public AnalyticsEventTypeEnum AnalyticsEventTypeEnumValue
		{ 
			get { return _analyticsType; }
			set { _analyticsType = value;}
		}


		/// <summary>
		/// name for the UTC Alert Event
		/// CameraAnalyticsEventTypeEnum == EventTypeUTCAlert
		/// </summary>
		[XmlIgnore]
		public string AlertName
		{ 
			get 
			{ 
				// Name and action are derived from the analytics type each time they are read and
				// are never stored, so they follow later changes to the type.
				return HVRUtility.getBelriMexAnalyticsAlertName(_analyticsType);
			}
		}
		

		/// <summary>
		/// action for the UTC Alert Event
		/// CameraAnalyticsEventTypeEnum == EventTypeUTCAlert
		/// </summary>
		[XmlIgnore]
		public string AlertAction
		{ 
			get 
			{ 
				return HVRUtility.getBelriMexAnalyticsAlertAction(_analyticsType);
			}
		}
		

		/// <summary>
		/// CameraBased
		/// </summary>
		[XmlIgnore]
		public bool CameraBasedAnalytics
		{ 
			get 
			{
				// True whenever a classification has been set, including 0 as set by
				// AnalyticsDataSet.
				if (_classification == null)
					return false;
				else
					return true;
			}
		}


		/// <summary>
		/// local StartTime DateTime for use with CameraAnalytics. Can be derived from UTC Ticks by
		/// adding the Date.MinToLocal (minutes to Local Time Zone) to the UTC Tick value.
		/// </summary>
		[XmlIgnore]
		public DateTime StartTimeLocal
		{
			get 
			{
				// Adds the HVR's MinToLocal offset; for example 14:00 UTC with MinToLocal -300
				// gives 09:00 local.
				if (_utcStartTime != DateTime.MinValue)
					return _utcStartTime.AddMinutes(_hvr.MinToLocal);
				else
					return DateTime.MinValue;
			}
			// The setter has no MinValue guard, unlike the getter; with MinToLocal -300, setting
			// local 09:00 stores 14:00 UTC.
			set { _utcStartTime = value.AddMinutes(_hvr.MinToLocal * -1); }
		}


		/// <summary>
		/// local EndTime DateTime for use with CameraAnalytics. Can be derived from UTC Ticks by
		/// adding the Date.MinToLocal (minutes to Local Time Zone) to the UTC Tick value.
		/// </summary>
		[XmlIgnore]
		public DateTime EndTimeLocal
		{
			get 
			{
				if (_utcEndTime != DateTime.MinValue)
					return _utcEndTime.AddMinutes(_hvr.MinToLocal);
				else
					return DateTime.MinValue;
			}
			set { _utcEndTime = value.AddMinutes(_hvr.MinToLocal * -1); }
		}


		/// <summary>
		/// UTC StartTime
		/// </summary>
		[XmlIgnore]
		public DateTime StartTimeUTC
		{
			get { return _utcStartTime; }
			set { _utcStartTime = value; }
		}


		/// <summary>
		/// UTC EndTime
		/// </summary>
		[XmlIgnore]
		public DateTime EndTimeUTC
		{
			get { return _utcEndTime; }
			set { _utcEndTime = value; }
		}


		#endregion public properties



		#region public methods

		/// <summary>
		/// Set Camera Analytics Values
		/// </summary>
		/// <param name="analyticsType">(AnalyticsEventTypeEnum) enum</param>
		/// <param name="analyticTypeDesc">(string) analytics type desc</param>
		/// <param name="zone">(string) zone</param>
		/// <param name="rule">(short) rule number</param>
		/// <param name="ruleDesc">(string) ruleDescription</param>
        public void AnalyticsDataSet(AnalyticsEventTypeEnum analyticsType, string analyticTypeDesc, 
			string zone, short rule, string ruleDesc)
		{
			// Setting Classification to 0 marks the event as camera-based, so the zone, rule and
			// type elements are written to XML.
			Classification			= 0;
			_analyticsType			= analyticsType;
			AnalyticsEventTypeDesc  = analyticTypeDesc;
			ZoneName				= zone;
			RuleNumber				= rule;
			// RuleDescription is set last because its setter may replace the analytics type
			// assigned above with one parsed from the text.
			RuleDescription			= ruleDesc;
		}
		#endregion public methods


		#region XML methods

		/// <summary>
		/// XMl Class Tag
		/// </summary>
		[XmlIgnore]
		public override string XMLClassTag
		{
			get
			{
				return "CameraAnalytics";
			}
		}


		/// <summary>
		/// returns the XML in internalized string format
		/// </summary>
		[XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				// The order of the elements here sets the order of the output XML; the HVR is
				// nested inside a DVR element to match the XmlElement name used for HVR.
				string returnValue = "<DVR>"+
					_hvr.XMLStringInternal+"</DVR>";
				returnValue += base.XMLStringInternal;
				// Camera-based events leave out AnalyticType, TypeDesc and AlertNumber and instead
				// write Class, RuleDesc, AnalyticTypeDesc, Rule, Zone and AnalyticsEventType;
				// NumAlerts, the tick values, AZoneType and AZTOK are always written.
				returnValue += AnalyticTypeXML +
					TypeDescriptionXML +
					NumberOfAlertsXML +
					AlertNumberXML +
					StartTicksXML +
					EndTicksXML +
					ClassificationXML +
					RuleDescriptionXML +
					AnalyticsEventTypeDescXML +
					RuleNumberXML + 
					ZoneNameXML +
					AnalyticsEventTypeByteXML +
					AnalyticsZoneTypeDescXML +
                    AZTOKXML;
				return returnValue;
			}
		}


		/// <summary>
		/// returns the defined BelrimexXMLType
		/// </summary>
		[XmlIgnore]
		public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
		{
			get
			{
				return BelrimexXMLType.CameraAnalytics;
			}
		}
		#endregion XML methods

		#region private properties

		/// <summary>
		/// AZTOK 
		/// </summary>
		private string AZTOKXML
		{
			get
			{
				// Written through the int property, so it always reads 1 or 0.
				return "<AZTOK>" + AZTOK.ToString() + "</AZTOK>";
			}
		}



		/// <summary>
		/// AnalyticsZoneType
		/// </summary>
		private string AnalyticsZoneTypeDescXML
		{
			get
			{
				if (AnalyticsZoneType == "")
					return "<AZoneType />";
				else
					return "<AZoneType>" + XMLHelper.XMLFriendlyString(AnalyticsZoneType) 
						+ "</AZoneType>";
			}
		}
		

		/// <summary>
		/// RuleDescriptionXML
		/// </summary>
		private string RuleDescriptionXML
		{
			get
			{
				if (CameraBasedAnalytics)
				{
					if (RuleDescription == "")
						return "<RuleDesc />";
					else
						return "<RuleDesc>" + XMLHelper.XMLFriendlyString(RuleDescription) + "</RuleDesc>";
				}
				return "";
			}
		}
		

		/// <summary>
		/// AnalyticsEventTypeDesc
		/// </summary>
		private string AnalyticsEventTypeDescXML
		{
			get
			{
				if (CameraBasedAnalytics)
				{
					if (AnalyticsEventTypeDesc == "")
						return "<AnalyticTypeDesc />";
					else
						return "<AnalyticTypeDesc>" + XMLHelper.XMLFriendlyString(AnalyticsEventTypeDesc) 
							+ "</AnalyticTypeDesc>";
				}
				return "";
			}
		}
		

		/// <summary>
		/// RuleNumberXML
		/// </summary>
		private string RuleNumberXML
		{
			get
			{
				if (CameraBasedAnalytics)
					return "<Rule>" + RuleNumber.ToString() + "</Rule>";
				else
					return "";
			}
		}


		/// <summary>
		/// ZoneNameXML
		/// </summary>
		private string ZoneNameXML
		{
			get
			{
				if (CameraBasedAnalytics)
					return "<Zone>" + XMLHelper.XMLFriendlyString(ZoneName) + "</Zone>";
				else
					return "";
			}
		}
		

		/// <summary>
		/// AnalyticsEventTypeByteXML
		/// </summary>
		private string AnalyticsEventTypeByteXML
		{
			get
			{
				if (CameraBasedAnalytics)
					return "<AnalyticsEventType>" + AnalyticsEventTypeByte.ToString() + 
						"</AnalyticsEventType>";
				else
					return "";
			}
		}


		/// <summary>
		/// ClassificationXML
		/// </summary>
		private string ClassificationXML
		{
			get
			{
				// Only an unclassified event, where the getter returns int.MinValue, leaves out
				// the Class element.
				if (Classification == int.MinValue)
					return "";
				else
					return "<Class>" + Classification.ToString() + "</Class>";
			}
		}
		

		/// <summary>
		/// TypeDescriptionXML
		/// </summary>
		private string TypeDescriptionXML
		{
			get 
			{ 
				if (CameraBasedAnalytics)
					return "";
				string typeDesc = XMLHelper.XMLFriendlyString(TypeDescription);
				return "<TypeDesc>" + typeDesc + "</TypeDesc>"; 
			}
		}
		

		/// <summary>
		/// AnalyticTypeXML
		/// </summary>
		private string AnalyticTypeXML
		{
			get 
			{ 
				if (CameraBasedAnalytics)
					return "";
				string aType = XMLHelper.XMLFriendlyString(AnalyticType);
				return "<AnalyticType>" + aType + "</AnalyticType>"; 
			}
		}
		

		/// <summary>
		/// NumberOfAlertsXML
		/// </summary>
		private string NumberOfAlertsXML
		{
			get 
			{ 
				return "<NumAlerts>" + NumberOfAlerts.ToString() + "</NumAlerts>"; 
			}
		}
		

		/// <summary>
		/// AlertNumberXML
		/// </summary>
		private string AlertNumberXML
		{
			get 
			{ 
				if (CameraBasedAnalytics)
					return "";
				return "<AlertNumber>" + AlertNumber.ToString() + "</AlertNumber>"; 
			}
		}
		

		/// <summary>
		/// StartTicksXML
		/// </summary>
		private string StartTicksXML
		{
			get
			{
				return "<StartTicks>" + StartTicks.ToString() + "</StartTicks>";
			}
		}
		

		/// <summary>
		/// EndTicksXML
		/// </summary>
		private string EndTicksXML
		{
			get
			{
				return "<EndTicks>" + EndTicks.ToString() + "</EndTicks>";
			}
		}
		#endregion private properties
	}
}
