/*
 * Holds a point-of-sale summary for one recorder over a UTC time range: sales and refund totals
 * and counts, a median sale amount, and two minute offsets between local time and UTC. Start and
 * end are kept as UTC DateTimes and exchanged as tick counts, and the local start and end are
 * derived by adding the local offset to them. Setting StartTimeUTC recomputes both offsets from
 * this machine's time zone at that instant, while setting ticks or the offsets directly does not,
 * so whichever is assigned last decides. XMLStringInternal writes every serialized field after the
 * base fragment.
 */
namespace BelriMex.BusinessObjects
{
	using System;
    using System.Data.SqlClient;
	using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;

    using BelriMex.API.Interfaces.BusinessObjects;
    using BelriMex.API.Interfaces.BusinessObjects.Enums;
    using BelriMex.Utility;

	[DataContract]
    [XmlRoot("HVRPOSSUMMARY")]
    public class HVRPOSSummary : BelriMexXMLBase
	{
		private string _hvrGUID = "";
		/// <summary>
		/// Defaults to this machine's current local-minus-UTC offset in whole minutes: -300 on a
		/// machine at UTC-5, 570 at UTC+9:30. Now and UtcNow are read one after the other, and
		/// rounding removes the small gap between the two reads.
		/// </summary>
		private int _minToHVRLocal = (int) Math.Round(DateTime.Now.Subtract(DateTime.UtcNow).TotalMinutes);
		/// <summary>
		/// The opposite sign of _minToHVRLocal, so +300 on a UTC-5 machine.
		/// </summary>
		private int _minToHVRUTC = (int) Math.Round(DateTime.UtcNow.Subtract(DateTime.Now).TotalMinutes);
		private int _salesTransCount = 0;
		private int _refundTransCount = 0;
		private decimal _salesDollarAmount = 0;
		private decimal _refundDollarAmount = 0;
		private decimal _medianSalesDollarAmount = 0;
		/// <summary>
		/// MinValue until set, which reads back as 0 ticks.
		/// </summary>
		private DateTime _startHVRUTC = DateTime.MinValue;
		private DateTime _endHVRUTC = DateTime.MinValue;

		public HVRPOSSummary()
        {
		}

        /// <summary>
        /// Copies every field.
        /// </summary>
        public HVRPOSSummary(HVRPOSSummary copyMe)
        {
            // The tick setters leave the offsets untouched, so copying the offsets afterwards
            // keeps the source's values; going through StartTimeUTC instead would recompute them
            // from this machine's zone.
            HVRGuid = copyMe.HVRGuid;
            StartUTC_Ticks = copyMe.StartUTC_Ticks;
            EndUTC_Ticks = copyMe.EndUTC_Ticks;
            MinToHVRLocal = copyMe.MinToHVRLocal;
            SalesDollarAmount = copyMe.SalesDollarAmount;
            RefundDollarAmount = copyMe.RefundDollarAmount;
            MedianSalesDollarAmount = copyMe.MedianSalesDollarAmount;
            SalesTransactionCount = copyMe.SalesTransactionCount;
            RefundTransactionCount = copyMe.RefundTransactionCount;
            MinutesToUTCHVR = copyMe.MinutesToUTCHVR;
        }

		[XmlElement("HVRGUID", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
		public string HVRGuid
		{
			// Stored already trimmed and upper-cased and normalized again on read; a null value
			// throws on Trim.
			get { return _hvrGUID.Trim().ToUpper(); }
			set	{ _hvrGUID = value.Trim().ToUpper(); }
		}

		[XmlElement("STARTUTC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
		[DataMember]
		public long StartUTC_Ticks
		{
			get { return _startHVRUTC.Ticks; }
			// The ticks are taken as UTC; a count outside DateTime's range throws
			// ArgumentOutOfRangeException. The offsets are not updated here.
			set	{ _startHVRUTC = new DateTime(value, DateTimeKind.Utc); }
		}

		[XmlElement("ENDUTC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
		[DataMember]
		public long EndUTC_Ticks
		{
			get { return _endHVRUTC.Ticks; }
			set	{ _endHVRUTC = new DateTime(value, DateTimeKind.Utc); }
		}

		[XmlElement("MINTOHVRLOCAL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		[DataMember]
		public int MinToHVRLocal
		{
			get { return _minToHVRLocal; }
			set { _minToHVRLocal = value; }
		}

		[XmlElement("SALESAMOUNT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "decimal")]
		[DataMember]
		public decimal SalesDollarAmount
		{
			get	{ return _salesDollarAmount; }
			set	{ _salesDollarAmount = value; }
		}

		[XmlElement("REFUNDAMOUNT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "decimal")]
		[DataMember]
		public decimal RefundDollarAmount
		{
			get	{ return _refundDollarAmount; }
			set	{ _refundDollarAmount = value; }
		}

		[XmlElement("MEDIANSALES", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "decimal")]
		[DataMember]
		public decimal MedianSalesDollarAmount
		{
			get	{ return _medianSalesDollarAmount; }
			set	{ _medianSalesDollarAmount = value; }
		}

		[XmlElement("SALESCOUNT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		[DataMember]
		public int SalesTransactionCount
		{
			get	{ return _salesTransCount; }
			set	{ _salesTransCount = value; }
		}

		[XmlElement("REFUNDCOUNT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		[DataMember]
		public int RefundTransactionCount
		{
			get	{ return _refundTransCount; }
			set	{ _refundTransCount = value; }
		}

		[XmlElement("MINTOUTC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		[DataMember]
		public int MinutesToUTCHVR
		{
			get { return _minToHVRUTC; }
			set { _minToHVRUTC = value; }
		}	
		
		public bool HasData()
		{
			// Only the totals and counts decide; a summary with just a median amount or a time
			// range still reports no data. Negative values count as data.
			if( SalesDollarAmount != 0 ||
				SalesTransactionCount != 0 ||
			  	RefundDollarAmount != 0 ||
				RefundTransactionCount != 0)
				return true;

			return false;
		}

        #region XML properties

		[XmlIgnore]
		public DateTime StartDateTimeHVRLocal
		{
			get
			{
				// Example: a start of 14:00 UTC with an offset of -300 gives 09:00. With the
				// default MinValue start and a negative offset, AddMinutes goes below MinValue and
				// throws ArgumentOutOfRangeException.
				DateTime lt = _startHVRUTC.AddMinutes(_minToHVRLocal);
				// Rebuilt field by field so the result is marked Local; ticks finer than one
				// millisecond are dropped.
				DateTime d = new DateTime(	lt.Year, 
											lt.Month, 
											lt.Day, 
											lt.Hour, 
											lt.Minute, 
											lt.Second, 
											lt.Millisecond,
											DateTimeKind.Local);
				return d;
			}
		}
		
		[XmlIgnore]
		public DateTime StartTimeUTC
		{
			get { return _startHVRUTC; }
			set
			{ 
				// The fields are copied, not converted: a Local 10:00 becomes 10:00 UTC, and ticks
				// finer than a millisecond are lost.
				_startHVRUTC = new DateTime(	value.Year, 
												value.Month, 
												value.Day, 
												value.Hour, 
												value.Minute, 
												value.Second, 
												value.Millisecond,
												DateTimeKind.Utc);

                // The offsets come from this machine's zone at the new start instant, so daylight
                // saving at that date applies rather than today's. The int cast truncates instead
                // of rounding, unlike the field initializers.
                _minToHVRLocal = (int) _startHVRUTC.ToLocalTime().Subtract(_startHVRUTC).TotalMinutes;
                _minToHVRUTC = (int) _startHVRUTC.Subtract(_startHVRUTC.ToLocalTime()).TotalMinutes;
			}
		}
		
		[XmlIgnore]
		public DateTime EndDateTimeHVRLocal
		{
			get
			{
				// Uses the same offset as the start, so both ends of the range are shifted by the
				// offset that was in force at the start.
				DateTime lt = _endHVRUTC.AddMinutes(_minToHVRLocal);
				DateTime d = new DateTime(	lt.Year, 
											lt.Month, 
											lt.Day, 
											lt.Hour, 
											lt.Minute, 
											lt.Second, 
											lt.Millisecond,
											DateTimeKind.Local);
				return d;
			}
		}

		[XmlIgnore]
		public DateTime EndTimeUTC
		{
			get { return _endHVRUTC; }
			set
			{ 
				// Same field copy as StartTimeUTC, but the offsets are left as they are.
				_endHVRUTC = new DateTime(	value.Year, 
											value.Month, 
											value.Day, 
											value.Hour, 
											value.Minute, 
											value.Second, 
											value.Millisecond,
                                            DateTimeKind.Utc);

            }
		}

		[XmlIgnore]
		public override string XMLClassTag
		{
			get
            {
                return "HVRPOSSummary";
            }
		}

        [XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{
				// Element order: GUID, start, end, local offset, sales, refund and median amounts,
				// the two counts, then the UTC offset. The decimals use ToString() under the
				// current culture, so their separator follows that culture, and the GUID is
				// inserted as stored without XMLFriendlyString.
				return 	base.XMLStringInternal +
						HVRGuidXML +
						StartUTC_TicksXML + 
						EndUTC_TicksXML + 
						MinToHVRLocalXML + 
						SalesDollarAmountXML + 
						RefundDollarAmountXML + 
						MedianSalesDollarAmountXML +
						SalesTransactionCountXML + 
						RefundTransactionCountXML +
						MinutesToUTCHVRXML;
			}
		}

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRPOSSummary; }
        }

		private string MinutesToUTCHVRXML
		{
			get { return "<MINTOUTC>" + MinutesToUTCHVR.ToString() + "</MINTOUTC>";}
		}
		
		private string MedianSalesDollarAmountXML
		{
			get { return "<MEDIANSALES>" + MedianSalesDollarAmount.ToString() + "</MEDIANSALES>";}
		}
		
		private string HVRGuidXML
		{
			get { return "<HVRGUID>" + HVRGuid + "</HVRGUID>";}
		}
		
		private string EndUTC_TicksXML
		{
			get { return "<ENDUTC>" + EndUTC_Ticks.ToString() + "</ENDUTC>";}
		}
		
		private string StartUTC_TicksXML
		{
			get { return "<STARTUTC>" + StartUTC_Ticks.ToString() + "</STARTUTC>";}
		}
		
		private string MinToHVRLocalXML
		{
			get { return "<MINTOHVRLOCAL>" + MinToHVRLocal.ToString() + "</MINTOHVRLOCAL>";}
		}
		
		private string SalesDollarAmountXML
		{
			get	{ return "<SALESAMOUNT>" + SalesDollarAmount.ToString() + "</SALESAMOUNT>";}
		}
		
		private string RefundDollarAmountXML
		{
			get	{ return "<REFUNDAMOUNT>" + RefundDollarAmount.ToString() + "</REFUNDAMOUNT>";}
		}

		private string SalesTransactionCountXML
		{
			get	{ return "<SALESCOUNT>" + SalesTransactionCount.ToString() + "</SALESCOUNT>";}
		}
		
		private string RefundTransactionCountXML
		{
			get	{ return "<REFUNDCOUNT>" + RefundTransactionCount.ToString() + "</REFUNDCOUNT>";}
		}
        #endregion
	}
}
