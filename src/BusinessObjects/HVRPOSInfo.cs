namespace BelriMex.BusinessObjects
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
	using BelriMex.API.Interfaces.BusinessObjects.Enums;
	using BelriMex.Utility;

	/// <summary>
	/// POSTerminal information store that contains information by the terminal number to the last
	/// recorded point of sale transaction, together with the POS database size, the total
	/// transaction count and the time the information was received.
	/// </summary>
	[XmlRoot("HVRPOSINFO")]
	#region DataContract Attributes
	[System.Runtime.Serialization.DataContractAttribute()]
	#endregion DataContract Attributes
	public class HVRPOSInfo : BelriMexXMLBase
	{
		private string _hvrGUID = "";
		private DateTime _asOfUTC = DateTime.UtcNow;
		/// <summary>
		/// The default offset is this machine's local offset from UTC, truncated to whole minutes,
		/// when the object is built.
		/// </summary>
		private short _minToHVRLocal = (short)Math.Round((DateTime.Now - DateTime.UtcNow).TotalMinutes);
		private double _posdbSizeMB;
		private long _numOfTransactions;
		private List<HVRPOSTerminalInfo> _terminals = new List<HVRPOSTerminalInfo>();

		#region constructor
		
		///<summary>
		/// default constructor
		///</summary>
		public HVRPOSInfo()
		{
		}
		

		///<summary>
		/// copy constructor
		///</summary>
		///<param name="copyMe">HVRPOSInfo to be copied</param>
		public HVRPOSInfo(HVRPOSInfo copyMe)
		{
			POSDBSizeMB				= copyMe.POSDBSizeMB;	
			// POSTerminals returns an array and its setter copies each terminal, so the copy
			// shares no terminal objects with the source.
			POSTerminals			= copyMe.POSTerminals;
			POSTransactionCount		= copyMe.POSTransactionCount;
			HVRGuid					= copyMe.HVRGuid;
			// MinutesToLocal is set after the terminals because its setter pushes the offset into
			// each terminal that is already stored.
			MinutesToLocal			= copyMe.MinutesToLocal;
			AsOfDateTimeTicks		= copyMe.AsOfDateTimeTicks;
		}

		#endregion constructor

		#region public properties
		
		///<summary>
		/// get set the HVRGuid - used to identify the hvr
		///</summary>
		[XmlElement("HVRGUID", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public string HVRGuid
		{ 
			// The GUID is trimmed and upper-cased when set and again when read, so comparisons in
			// IsEqual ignore case and surrounding spaces.
			get { return _hvrGUID.Trim().ToUpper(); }
			set { _hvrGUID = value.Trim().ToUpper();}
		}


		/// <summary>
		/// get set the POSDBSize, this information is used to identify when PDS Batch Transfers is required
		/// to assure that the POS retains backward integrity providng uninterupted transactions.
		/// </summary>
		[XmlElement("POSDBMB", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "double")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public double POSDBSizeMB
		{ 
			get { return _posdbSizeMB; }
			set { _posdbSizeMB = value; }
		}


		/// <summary>
		/// get set POSTransactionCount, this information is used to identify total transactions of all
		/// terminals, a change in the value indicates that PDS Batch transfer is required to assure that
		/// the POS has is built upon the current database integrity.
		/// </summary>
		[XmlElement("TRANSCOUNT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public long POSTransactionCount
		{ 
			get { return _numOfTransactions; }
			set { _numOfTransactions = value; }
		}
		

		///<summary>
		/// get set the MinutesToLocal. This provides the number of minutes from UTC TimeZone to 
		/// the TimeZone the HVRHardwareMonitor is running. This number should be consistent with the
		/// HVS and HVRMetaDataServer to ensure that when camera trigger search operations are conducted
		/// the proper times are used.
		///</summary>
		[XmlElement("MINTOLOCAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public short MinutesToLocal
		{ 
			get { return _minToHVRLocal; }
			set 
			{ 
				// The offset is pushed into every terminal, so all terminals always use the
				// recorder's offset.
				_minToHVRLocal = value; 
				// force terminal minutes to local to be consistent with underlying hvr object
				if (_terminals == null)
					_terminals = new List<HVRPOSTerminalInfo>();
				foreach (HVRPOSTerminalInfo tInfo in _terminals)
				{
					tInfo.MinutesToLocal = _minToHVRLocal;
				}
			}
		}
		

		///<summary>
		/// get set date and time in UTC for when this information was received by the HVR's 
		/// HardwareMonitorBase. This can be used to tell how recent data from the underlying HVR object
		/// this class represents.
		///</summary>
		[XmlElement("ASOF", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public long AsOfDateTimeTicks
		{ 
			get { return _asOfUTC.Ticks; } 
			set { _asOfUTC = new DateTime(value, DateTimeKind.Utc);
			}
		}


		///<summary>
		/// get set POS Terminal Information store
		///</summary>
		[XmlElement("TINFO")]
		#region DataContract Attributes
		[System.Runtime.Serialization.DataMemberAttribute()]
		#endregion DataContract Attributes
		public HVRPOSTerminalInfo[] POSTerminals
		{
			get 
			{
				if (_terminals == null)
					_terminals = new List<HVRPOSTerminalInfo>();
				// Before the copy is returned, each stored terminal's offset is set again to the
				// recorder's, in case it was changed from outside.
				foreach (HVRPOSTerminalInfo tInfo in _terminals)
				{
					tInfo.MinutesToLocal = _minToHVRLocal;
				}
				// Returns a new array, but its elements are the stored terminal objects
				// themselves, so changes to them reach this object.
				HVRPOSTerminalInfo[] tia = new HVRPOSTerminalInfo[_terminals.Count]; 
				_terminals.CopyTo(tia);
				return tia;
			}
			set
			{
				// A null assignment, such as a missing element on read, keeps the current
				// terminals instead of clearing them.
				if (value == null)
					return;
				if (_terminals == null)
					_terminals = new List<HVRPOSTerminalInfo>();
				_terminals.Clear();
				foreach (HVRPOSTerminalInfo tInfo in value)
				{
					HVRPOSTerminalInfo wTermInfo = new HVRPOSTerminalInfo(tInfo);
					wTermInfo.MinutesToLocal = _minToHVRLocal;
					_terminals.Add(wTermInfo);
				}
			}
		}

		///<summary>
		/// get the time of the information in DateTimeKind.Utc
		///</summary>
		[XmlIgnore]
		public DateTime DateTimeOfDataUTC
		{
			get { return _asOfUTC; }
		}


		///<summary>
		/// get the time of the information in DateTimeKind.Local
		///</summary>
		[XmlIgnore]
		public DateTime DateTimeOfDataHVRLocal
		{
			// The stored ticks plus the offset are marked Local, even though the offset is the
			// recorder's and not this machine's.
			get { return new DateTime(_asOfUTC.AddMinutes(_minToHVRLocal).Ticks, DateTimeKind.Local); }
		}

		#endregion public properties
		

		#region public methods

		///<summary>
		/// add a terminal information instance
		///</summary>
		public void AddPOSTerminal(HVRPOSTerminalInfo termInfo)
		{
			if (_terminals == null)
				_terminals = new List<HVRPOSTerminalInfo>();
			// make sure not to readd exist HVRPOSTerminalInfo.IsEqualTo(HVRPOSTerminalInfo equalMe) is an EqualTo() operation
			if (_terminals.Exists(delegate(HVRPOSTerminalInfo ti) { return ti.IsEqualTo(termInfo); }) == false)
			{
                // A copy is stored and given the recorder's offset, so later changes to termInfo
                // have no effect here.
                _terminals.Add(new HVRPOSTerminalInfo(termInfo) { MinutesToLocal = MinutesToLocal });
			}
		}


		///<summary>
		/// compares the transaction count, guid and terminals with another instance.
		///</summary>
		public bool IsEqual(HVRPOSInfo checkMe)
		{
			if (checkMe == null)
				return false;
			if (POSTransactionCount != checkMe.POSTransactionCount)
				return false;
			if (HVRGuid != checkMe.HVRGuid)
				return false;
			// With equal counts, each incoming terminal must match a stored one on TerminalNumber
			// and LastTransactionUTC; POSDBSizeMB and AsOf are not compared.
			if (this.POSTerminals.Length != checkMe.POSTerminals.Length)
				return false;
			foreach (HVRPOSTerminalInfo termInfo in checkMe.POSTerminals)
			{
				// check to see if matching (TerminalNumber and LastTransactionUTC)
				if (_terminals.Exists(delegate(HVRPOSTerminalInfo ti) { return (ti.TerminalNumber == termInfo.TerminalNumber && 
					ti.LastTransactionUTC == termInfo.LastTransactionUTC); }) == false)
					return false;
			}
			return true;
		}
		#endregion public methods
		


		#region private methods

		#region XML methods
		
		///<summary>
		/// XML Class tag
		///</summary>
		[XmlIgnore]
		public override string XMLClassTag
		{
			get { return "HVRPOSInfo"; }
		}


		///<summary>
		/// XML Internal String
		///</summary>
		[XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				string returnValue = base.XMLStringInternal +
						HVRGuidXML  +
						POSDBSizeMBXML +
						POSTransactionCountXML +
						MinutesToLocalXML +
						StartTicksXML +
						POSTerminalsXML;
				return returnValue;
			}
		}


		/// <summary>
		/// belrimex XML Type
		/// </summary>
		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{ 
			get { return BelrimexXMLType.HVRPOSInfo; } 
		}
		
		#endregion XML methods


		#region private properties

		///<summary>
		/// Start time in ticks (UTC) in XML format element
		///</summary>
		private string StartTicksXML
		{
			get
			{
				return "<ASOF>" + AsOfDateTimeTicks.ToString() + "</ASOF>";
			}
		}
		

		///<summary>
		/// mintolocal time in XMl format element
		///</summary>
		private string MinutesToLocalXML
		{
			get
			{
				return "<MINTOLOCAL>" + MinutesToLocal.ToString() + "</MINTOLOCAL>";
			}
		}
		

		///<summary>
		/// get hrvGUID in XML as string element
		///</summary>
		private string HVRGuidXML
		{
			get
			{
				return "<HVRGUID>" + HVRGuid + "</HVRGUID>";
			}
		}
		

		///<summary>
		/// get POSTransaction in XML element string format
		///</summary>
		private string POSTransactionCountXML
		{
			get
			{
				return "<TRANSCOUNT>" + POSTransactionCount.ToString() + "</TRANSCOUNT>";
			}
		}
		

		///<summary>
		/// get POSDBSizeMB in XML string element format
		///</summary>
		private string POSDBSizeMBXML
		{
			get
			{
				return "<POSDBMB>" + POSDBSizeMB.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</POSDBMB>";
			}
		}


		///<summary>
		/// get POSTerminals array in XML string element format
		///</summary>
		private string POSTerminalsXML
		{
			get
			{
				if (_terminals != null && _terminals.Count > 0)
				{
					string terminals = "";
					foreach (HVRPOSTerminalInfo tInfo in _terminals)
					{
						// With no terminals an empty TERM element is written in place of any TINFO
						// elements.
						terminals += "<TINFO>" + tInfo.XMLStringInternal + "</TINFO>";
					}
					return terminals;
				}
				else
					return "<TERM />";
			}
		}
		#endregion private properties

		#endregion private methods
	}
}
