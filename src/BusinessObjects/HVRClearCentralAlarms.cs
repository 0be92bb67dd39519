/*
 * Builds a request to clear alarms at a central station, carrying a login, a clear-all flag and a
 * list of alarm IDs. Constructors take the login and collect IDs from one alarm or an alarm
 * collection. The XML string is assembled by hand: the login, the CLALL flag and one ALARMID
 * element per stored ID are appended to the base string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema; // need for XmlSchemaForm
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
	[XmlRoot("HVRCLEARCENTRALALARMS"),DataContract]
	public class HVRClearCentralAlarms : BelriMexXMLBase
	{
		private CentralLogin _centralLogin = new CentralLogin();
		private bool _clearAll = false;
		private ArrayList _alarmIDs = null;

		#region PUBLIC XML ELEMENTS

		[XmlElement("CENTRALLOGIN"),DataMember]
		public CentralLogin UserLogin
		{
			get 
			{
				if (_centralLogin == null)
					_centralLogin = new CentralLogin();
				return _centralLogin;
			}
			set 
			{
				// A null assignment is ignored and keeps the previous login; otherwise a new
				// CentralLogin is built from the value instead of storing the passed instance.
				if (value != null)
					_centralLogin = new CentralLogin(value);
			}
		}

		[XmlElement("CLALL", Form = XmlSchemaForm.Unqualified, DataType = "int"), DataMember]
		public int ClearAllINT
		{
			get
			{
				if (_clearAll)
					return 1;
				else
					return 0;
			}
			set
			{
				// Any nonzero value, for example 2 or -1, turns clear-all on; only 0 turns it off.
				_clearAll = value == 0 ? false : true;
			}
		}

		[XmlElement("ALARMID"),DataMember]
		public long[] AlarmIDsToClear
		{
			get 
			{
				// Each read returns a fresh array, so changes to the returned array don't reach
				// the stored IDs; an unset list yields an empty array, not null.
				if (_alarmIDs == null)
					_alarmIDs = new ArrayList();
				long[] idArray = new long[_alarmIDs.Count];
				_alarmIDs.CopyTo(idArray);
				return idArray;
			}
			set 
			{
				// Null is ignored and keeps the current IDs; any other array replaces them
				// completely.
				if (value == null)
					return;
				_alarmIDs = new ArrayList();
				foreach (long id in value)
					_alarmIDs.Add(id);
			}
		}
		#endregion

		#region INTERNAL XML ELEMENTS

		[XmlIgnore]
		public bool ClearAllAlarms
		{
			get { return _clearAll; }
			set { _clearAll = value; }
		}
		#endregion

		#region IMPLEMENT BASE

		[XmlIgnore]
		public override string XMLClassTag { get { return typeof(HVRClearCentralAlarms).Name.ToString(); } }

		[XmlIgnore]
		public override string XMLStringInternal
		{
			get 
			{
				if (_centralLogin == null)
					_centralLogin = new CentralLogin();
				string alarmsElement = "";
				// With no IDs ever set, no ALARMID elements are written; IDs 5 and 7 give
				// <ALARMID>5</ALARMID><ALARMID>7</ALARMID>.
				if (_alarmIDs != null)
				{
					foreach (long id in _alarmIDs)
						alarmsElement += "<ALARMID>" + id.ToString() + "</ALARMID>";
				}
				return base.XMLStringInternal + _centralLogin.XMLString + ClearAllINTXML + alarmsElement;
			}
		}

		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{
			get{return BelrimexXMLType.HVRClearCentralAlarms;}
	 
		}
		#endregion

		#region CONSTRUCTORS

		public HVRClearCentralAlarms() { }

		public HVRClearCentralAlarms(CentralLogin loginInfo) 
		{
			_centralLogin = new CentralLogin(loginInfo);
		}

		public HVRClearCentralAlarms(CentralLogin loginInfo, HVRCentralAlarm alarmToClear)
		{
			_centralLogin = new CentralLogin(loginInfo);
			_alarmIDs = new ArrayList();
			_alarmIDs.Add(alarmToClear.AlarmID);
			_clearAll = false;
		}

		public HVRClearCentralAlarms(CentralLogin loginInfo, HVRCentralAlarms alarmsToClear)
		{
			_centralLogin = new CentralLogin(loginInfo);
			_alarmIDs = new ArrayList();
			foreach (HVRCentralAlarm alarm in alarmsToClear.Alarms)
			{
				_alarmIDs.Add(alarm.AlarmID);
			}
			_clearAll = false;
		}
		#endregion

		#region XML ELEMENT STRINGS

		private string ClearAllINTXML { get { return "<CLALL>" + ClearAllINT.ToString() + "</CLALL>"; } }

		#endregion
	}
}
