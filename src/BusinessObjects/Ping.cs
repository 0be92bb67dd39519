/*
 * Holds one ping record: a key, a target address, six timestamps named for stages from origination
 * to the response being logged, a response string, an integer result and a client offset. Each
 * timestamp is kept as a DateTime but exposed as a string. Reads format it in the sortable pattern
 * and writes parse it, so XmlSerializer works with text while the object keeps real dates. Unlike
 * the other objects here, XMLStringInternal does not start with the base class fragment. It emits
 * eleven elements in its own order, which differs from the order in which the properties are
 * declared.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using log4net;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
	[DataContract]
	[XmlRoot("PING")]
	public class Ping: BelriMexXMLBase
	{
		#region Member Variables
		/// <summary>
		/// Zero until set; the six dates below default to DateTime.MinValue and the two strings to
		/// null.
		/// </summary>
		private int _pingKey = 0;
		private DateTime _originatedDate;
		private DateTime _sentToClientDate;
		private DateTime _deliveredToClientDate;
		private DateTime _processedByClientDate;
		private DateTime _responseCreatedDate;
		private DateTime _responseLoggedDate;
		private Int32 _clientLocalOffset;

		private string _pingResponse;
		private Int32 _pingResult;
		private string _addressToPing;
		#endregion



		#region External Properties

		[XmlIgnore]
		public override string XMLClassTag
		{
			get { return "Ping"; }
		}
		[XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				// Element order here is PingKey, PingAddress, the four stage dates, PingResponse,
				// the two response dates, PingResult, then ClientLocalOffset.
				string xml = this.PingKeyXML + this.AddressToPingXML + this.OriginatedDateTimeXML
						+ this.SentToClientDateTimeXML + this.DeliveredToClientDateTimeXML
						+ this.ProcessedByClientDateTimeXML + this.PingResponseXML
						+ this.ResponseCreatedDateTimeXML + this.ResponseLoggedDateTimeXML
						+ this.PingResultXML + this.ClientLocalOffsetXML;
				return xml;
			}
		}
		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{
			get
			{
				return BelrimexXMLType.Ping;
			}
		}

		[XmlElement("PINGKEY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "int")]
		public Int32 PingKey
		{
			get
			{
				return _pingKey;
			}
			set
			{
				_pingKey = value;
			}
		}


		[XmlElement("ORIGINATEDDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string OriginatedDateTime
		{
			get
			{
				// Written in the sortable format, which the setter's TryParse reads under any
				// culture.
				return _originatedDate.ToString("s");
			}
			set
			{
				DateTime tempDate;
				// A value that fails to parse, including null or an empty string, is ignored and
				// the previous date is kept, so no error reaches the serializer.
				if (DateTime.TryParse(value, out tempDate))
				{
					_originatedDate = tempDate;
				}
			}
		}


		[XmlElement("SENTTOCLIENTDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string SentToClientDateTime
		{
			get
			{
				// The sortable pattern has no fraction or zone, so milliseconds and DateTime.Kind
				// are lost when this value round-trips through the setter.
				return _sentToClientDate.ToString("s");
			}
			set
			{
				DateTime tempDate;
				if (DateTime.TryParse(value, out tempDate))
				{
					_sentToClientDate = tempDate;
				}
			}
		}


		[XmlElement("DELIVEREDTOCLIENTDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string DeliveredToClientDateTime
		{
			get
			{
				return _deliveredToClientDate.ToString("s");
			}
			set
			{
				DateTime tempDate;
				if (DateTime.TryParse(value, out tempDate))
				{
					_deliveredToClientDate = tempDate;
				}
			}
		}


		[XmlElement("PROCESSEDBYCLIENTDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string ProcessedByClientDateTime
		{
			get
			{
				return _processedByClientDate.ToString("s");
			}
			set
			{
				DateTime tempDate;
				if (DateTime.TryParse(value, out tempDate))
				{
					_processedByClientDate = tempDate;
				}
			}
		}


		[XmlElement("RESPONSECREATEDDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string ResponseCreatedDateTime
		{
			get
			{
				return _responseCreatedDate.ToString("s");
			}
			set
			{
				DateTime tempDate;
				if (DateTime.TryParse(value, out tempDate))
				{
					_responseCreatedDate = tempDate;
				}
			}
		}


		[XmlElement("RESPONSELOGGEDDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string ResponseLoggedDateTime
		{
			get
			{
				return _responseLoggedDate.ToString("s");
			}
			set
			{
				DateTime tempDate;
				if (DateTime.TryParse(value, out tempDate))
				{
					_responseLoggedDate = tempDate;
				}
			}
		}


		[XmlElement("PINGRESPONSE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string PingResponse
		{
			get
			{
				return _pingResponse;
			}
			set
			{
				_pingResponse = value;
			}
		}


		/// <summary>
		/// An integer the class does not interpret; it is written unchanged in both forms.
		/// </summary>
		[XmlElement("PINGRESULT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "int")]
		public Int32 PingResult
		{
			get
			{
				return _pingResult;
			}
			set
			{
				_pingResult = value;
			}
		}

		/// <summary>
		/// No default and no trimming: whatever string is set, including null, is carried
		/// unchanged.
		/// </summary>
		[XmlElement("PINGADDRESS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "string")]
		public string AddressToPing
		{
			get
			{
				return _addressToPing;
			}
			set
			{
				_addressToPing = value;
			}
		}


		/// <summary>
		/// Stored exactly as given; the class does not apply it to any of the dates.
		/// </summary>
		[XmlElement("CLIENTLOCALOFFSET", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
			 DataType = "int")]
		public Int32 ClientLocalOffset
		{
			get
			{
				return _clientLocalOffset;
			}
			set
			{
				_clientLocalOffset = value;
			}
		}



		#endregion

		#region Constructors
		/// <summary>
		/// Nothing is initialised here; every field starts at its declared or type default.
		/// </summary>
		public Ping()
		{

		}
		#endregion


		#region Internal Properties

		private string PingKeyXML
		{
			get
			{
				return "<PingKey>" + _pingKey.ToString() + "</PingKey>";
			}
		}
		private string OriginatedDateTimeXML
		{
			get
			{
				// Uses the public string property rather than the field, so the date appears in
				// the same sortable form as in XmlSerializer output.
				return "<OriginatedDateTime>" + OriginatedDateTime + "</OriginatedDateTime>";
			}
		}
		private string SentToClientDateTimeXML
		{
			get
			{
				return "<SentToClientDateTime>" + SentToClientDateTime + "</SentToClientDateTime>";
			}
		}
		private string DeliveredToClientDateTimeXML
		{
			get
			{
				return "<DeliveredToClientDateTime>" + DeliveredToClientDateTime + "</DeliveredToClientDateTime>";
			}
		}
		private string ProcessedByClientDateTimeXML
		{
			get
			{
				return "<ProcessedByClientDateTime>" + ProcessedByClientDateTime + "</ProcessedByClientDateTime>";
			}
		}
		private string ResponseCreatedDateTimeXML
		{
			get
			{
				return "<ResponseCreatedDateTime>" + ResponseCreatedDateTime + "</ResponseCreatedDateTime>";
			}
		}
		private string ResponseLoggedDateTimeXML
		{
			get
			{
				return "<ResponseLoggedDateTime>" + ResponseLoggedDateTime + "</ResponseLoggedDateTime>";
			}
		}

		private string PingResultXML
		{
			get
			{
				return "<PingResult>" + _pingResult.ToString() + "</PingResult>";
			}
		}

		private string PingResponseXML
		{
			get
			{
				// PingResponse and AddressToPing have no default; an unset one is written empty.
				return "<PingResponse>" + _pingResponse + "</PingResponse>";
			}
		}

		private string AddressToPingXML
		{
			get
			{
				// Written under the name PingAddress, matching the PINGADDRESS attribute rather
				// than the property name.
				return "<PingAddress>" + _addressToPing + "</PingAddress>";
			}
		}

		private string ClientLocalOffsetXML
		{
			get
			{
				return "<ClientLocalOffset>" + _clientLocalOffset.ToString() + "</ClientLocalOffset>";
			}
		}





		#endregion
	}
}
