/*
 * Carries a request for video around a point-of-sale event. It holds the store and POS numbers,
 * start and end times, seconds of padding before and after, an in-case flag, and two identifiers.
 * It has no hand-built XML and relies on the XmlSerializer and DataContract attributes. The string
 * and int properties are the wire forms of DateTime and bool fields, which the XmlIgnore
 * properties expose directly. Setters normalize the request identifier, reject negative padding
 * and ignore unparsable dates.
 */
using System;

using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
	[XmlRoot("Request")]
	[DataContract]
	public class PublicPOSVideoRequest
	{
        private string _fileGUID = "";
		private int _storeNumber = 0;
		
		private DateTime _startDate = DateTime.MinValue;
		private DateTime _endDate = DateTime.MinValue;

		private int _preSeconds = 0;
		private int _postSeconds = 0;
		private bool _inCase = false;
		private int _posNumber = 0;
        private long _customerID = 0;

        [XmlElement("SecureVideoID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        public long CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
 
        [DataMember]
        [XmlElement("BelriMexRequestID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string BelriMexRequestGUID
        {
            get { return _fileGUID; }
            // Stored trimmed and upper-cased, so identifiers that differ only in case or
            // surrounding spaces end up equal. The value must not be null.
            set { _fileGUID = value.Trim().ToUpper(); }
        }
        [DataMember]
        [XmlElement("StoreNo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        public int StoreNumber
        {
            get { return _storeNumber; }
            set { _storeNumber = value; }
        }
        [XmlElement("StartDateTime", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string StartDate
        {
            get 
            {
                // The wire format has no milliseconds, so a start of 12:30:45.678 is written as
                // 12:30:45.
                return _startDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set 
            { 
               DateTime outDateTime;
               // Unparsable text keeps the previous start. A parsed value is rebuilt from its
               // parts, which keeps milliseconds but drops finer ticks and sets Kind to
               // Unspecified.
               if(DateTime.TryParse(value, out outDateTime))
               {
                    _startDate = new DateTime(outDateTime.Year, outDateTime.Month, outDateTime.Day, outDateTime.Hour, outDateTime.Minute, outDateTime.Second, outDateTime.Millisecond);
               }
            }
        }
        [DataMember]
        [XmlElement("EndDateTime", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string EndDate
        {
            get 
            {
                return _endDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
            set 
            {
               DateTime outDateTime;
               
               if(DateTime.TryParse(value, out outDateTime))
               {
                    // Uses the same rebuilding as StartDate, so Kind becomes Unspecified and
                    // sub-millisecond ticks are dropped.
                    _endDate = new DateTime(outDateTime.Year, outDateTime.Month, outDateTime.Day, outDateTime.Hour, outDateTime.Minute, outDateTime.Second, outDateTime.Millisecond);
               }
            }
        }

        [XmlElement("SecondsBefore", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int PreSeconds
        {
            get { return _preSeconds; }
            set 
            {
                // Negative values are ignored: setting -5 leaves the previous count, which is 0 by
                // default.
                if (value >= 0)
                { _preSeconds = value; }
            }
        }
        [XmlElement("SecondsAfter", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int PostSeconds
        {
            get { return _postSeconds; }
            set 
            {
                if (value >= 0)
                { _postSeconds = value; }
            }
        }
        [XmlElement("IsInCase", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember]
        public int InCase
        {
            get
            {
                return _inCase ? 1 : 0; 
            }
            set
            {
                // Any nonzero value sets the flag, and it reads back as 1.
                _inCase = (value == 0 ? false : true);
            }
        }
        [XmlElement("PosNo", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember]
        public int POSNumber
        {
            get { return _posNumber; }
            set { _posNumber = value; }
        }
        /// <summary>
        /// Shares _endDate with EndDate but assigns without rebuilding, so Kind and full precision
        /// are kept when set here.
        /// </summary>
        [XmlIgnore]
        public DateTime EndDate_DateTime
        {
            get { return _endDate; }
            set { _endDate = value; }
        }
        [XmlIgnore]
        public DateTime StartDate_DateTime
        {
            get { return _startDate; }
            set { _startDate = value; }
        }
        [XmlIgnore]
        public bool IsInCase
        {
            get
            {
                return _inCase;
            }
            set
            {
                _inCase = value;
            }
        }
        
        public PublicPOSVideoRequest() { }

        /// <summary>
        /// Dates are copied through their string forms, so milliseconds are lost: a source start of
        /// 12:30:45.678 becomes 12:30:45.000 in the copy. The identifier passes through its setter
        /// again, which changes nothing because it is already trimmed and upper-case.
        /// </summary>
        public PublicPOSVideoRequest(PublicPOSVideoRequest copyMe)
        {
            CustomerID = copyMe.CustomerID;
            BelriMexRequestGUID = copyMe.BelriMexRequestGUID;
            StoreNumber = copyMe.StoreNumber;
            StartDate = copyMe.StartDate;
            EndDate = copyMe.EndDate;
            PreSeconds = copyMe.PreSeconds;
            PostSeconds = copyMe.PostSeconds;
            InCase = copyMe.InCase;
            POSNumber = copyMe.POSNumber;

        }


	}
}
