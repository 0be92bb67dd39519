/*
 * Describes one point-of-sale video report: which HVR and cameras it concerns, a UTC start and end
 * time, the offset to the HVR's local time, and the register, cashier and receipt number that
 * triggered it. It can be built empty, converted from a POSReportCentral, or copied from another
 * instance. It is written through DataContract and XmlSerializer attributes and also through the
 * hand-built XMLStringInternal. Times are held as UTC DateTime values but serialize as tick
 * counts, and camera IDs are held as a List<int> but serialize as a comma-separated string. String
 * fields are trimmed on assignment, and the HVR GUID is also upper-cased.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Runtime.Serialization;
using BelriMex.Utility;



namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("POSREPORTDATA")]
    public class POSReportData : BelriMexXMLBase
    {
        #region Member variables
        string _hvrGUID = "";
        List<int> _camIDOnHVR = new List<int>();
        string _reportTitle = "";
        string _reportDesc = "";
        DateTime _startUTC = DateTime.MinValue, _endUTC = DateTime.MinValue;
        /// <summary>
        /// Defaults to the offset of the machine that creates the object, taken in minutes at the
        /// moment of construction; on a machine at UTC-5 this is -300.
        /// </summary>
        short _minToHVRLocal = (short)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        string _register = "", _cashier ="";
        int _transactionNumber = 0;
        #endregion

        #region Constructors
        public POSReportData() { }

        public POSReportData(POSReportCentral posdata)
        {
            // Each field is copied in its own try block, so a failure on one field, such as a null
            // string whose Trim throws, falls back to that field's default without affecting the
            // rest.
            try
            {
                this._camIDOnHVR = posdata.CameraIDsOnHVR;
            }
            catch (Exception) { _camIDOnHVR = new List<int>(); }
            try
            {
                this._reportTitle = posdata.ReportTitle.Trim();
            }
            catch (Exception) { _reportTitle = ""; }
            try
            {
                this._reportDesc = posdata.ReportDescription.Trim();
            }
            catch (Exception) { this._reportDesc = ""; }
            try
            {
                // Only the kind is changed to Utc; the tick count is kept, so no time zone
                // conversion takes place.
                this._startUTC = new DateTime(posdata.StartTimeUTC.Ticks, DateTimeKind.Utc);
                this._endUTC = new DateTime(posdata.EndTimeUTC.Ticks, DateTimeKind.Utc);
            }
            catch (Exception)
            {
                this._startUTC = DateTime.MinValue;
                this._endUTC = DateTime.MinValue;
                // A failure on either time also zeroes the offset, so the HVR-local times then
                // equal the UTC times.
                this._minToHVRLocal = 0;
            }
            try
            {
                this._register = posdata.Register.Trim();
            }
            catch (Exception)
            {
                this._register = "";
            }
            try
            {
                this._cashier = posdata.Cashier.Trim();
            }
            catch (Exception)
            {
                this._cashier = "";
            }
            try
            {
                // The receipt number becomes TransactionNumber; the HVR GUID is not taken from
                // posdata and stays empty.
                this._transactionNumber = posdata.ReceiptNumber;
            }
            catch (Exception)
            {
                this._transactionNumber = 0;
            }
        }

        /// <summary>
        /// Copies through the property setters, so strings are trimmed again and the GUID is
        /// upper-cased; a null string on copyMe throws from Trim.
        /// </summary>
        public POSReportData(POSReportData copyMe)
        {
            // The setter stores the same List instance, so both objects then refer to one camera
            // list.
            this.CameraIDsOnHVR = copyMe.CameraIDsOnHVR;
            this.StartUTC = copyMe.StartUTC;
            this.EndUTC = copyMe.EndUTC;
            this.ReportDescription = copyMe.ReportDescription;
            this.ReportTitle = copyMe.ReportTitle;
            this.HVRGuid = copyMe.HVRGuid;
            this.MinutesToLocal = copyMe.MinutesToLocal;
            this.Cashier = copyMe.Cashier;
            this.Register = copyMe.Register;
            this.TransactionNumber = copyMe.TransactionNumber;
        }
        #endregion

        #region XML stuff

        #region XMLProps
        /// <summary>
        /// GUID of the HVR which this report occurred on.
        /// </summary>
        [DataMember]
        [XmlElement("HVRGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "string")]
        public string HVRGuid
        {
            // Normalised on both read and write, so callers can compare the returned value
            // directly; assigning null throws from Trim.
            get { return this._hvrGUID.Trim().ToUpper(); }
            set { this._hvrGUID = value.Trim().ToUpper(); }
        }
        /// <summary>
        /// returns a comma delimited string of CameraIDs
        /// (Serializable version of CameraIDsOnHVR)
        /// </summary>
        [DataMember]
        [XmlElement("CAMS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "string")]
        public string CamIDOnHVRString
        {
            get
            {
                // A null list is replaced with an empty one first, so this getter never returns
                // null; for IDs 3 and 7 it returns "3,7".
                if (this._camIDOnHVR == null) this._camIDOnHVR = new List<int>();

                if (this._camIDOnHVR.Count > 0)
                {
                    return string.Join(",", (from n in this._camIDOnHVR select n.ToString()).ToArray());
                }
                else return "";
            }
            set
            {
                // value can be an int or a comma delimited list of Ints
                // Let's clear our array
                this._camIDOnHVR = new List<int>();
                // Let's test to see if the value is a valid Int
                try
                {
                    // Entries that int.TryParse rejects are dropped instead of failing the whole
                    // value, so "3, 7,x" yields 3 and 7, because the default integer parsing
                    // accepts surrounding spaces. A null value throws inside the try, is traced,
                    // and leaves the list empty.
                    if(value.Trim() != "")
                    this._camIDOnHVR = (from x in value.Split(',') where int.TryParse(x, out _) select int.Parse(x)).ToList();

                }
                catch (Exception err)
                {
                    // log error here
                    try
                    {
                        // The trace call sits in its own try, so a failing trace listener cannot
                        // escape the setter.
                        System.Diagnostics.Trace.WriteLine("Error converting " +
                            value + " to List<int> in CamIDOnHVRString: " +
                            err.ToString());
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Minutes to Add to UTC to get the Local time on the HVR
        /// </summary>
        [DataMember]
        [XmlElement("MINTOLOCAL",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "short")]
        public short MinutesToLocal
        {
            get { return this._minToHVRLocal; }
            set { this._minToHVRLocal = value; }
        }
        /// <summary>
        /// Start time of this security video report, in Ticks. StartTime is in UTC Format.
        /// </summary>
        [DataMember]
        [XmlElement("STARTTICKS",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "long")]
        public long StartTicks
        {
            get { return this._startUTC.Ticks; }
            // An out-of-range tick count makes the DateTime constructor throw; otherwise the
            // result is always marked Utc.
            set { this._startUTC = new DateTime(value, DateTimeKind.Utc); }
        }
        /// <summary>
        /// End time of this security video report. EndTime is in UTC format, in Ticks
        /// </summary>
        [DataMember]
        [XmlElement("ENDTICKS",
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "long")]
        public long EndTicks
        {
            get { return this._endUTC.Ticks; }
            set { this._endUTC = new DateTime(value, DateTimeKind.Utc); }
        }
        /// <summary>
        /// The Title of the video report
        /// </summary>
        [DataMember]
        [XmlElement("TITLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "string")]
        public string ReportTitle
        {
            get { return this._reportTitle; }
            set { this._reportTitle = value.Trim(); }
        }
        /// <summary>
        /// Tke text description (memo) of the video report
        /// </summary>
        [DataMember]
        [XmlElement("DESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "string")]
        public string ReportDescription
        {
            get { return this._reportDesc; }
            set { this._reportDesc = value.Trim(); }
        }

        /// <summary>
        /// Cashier associated with Transaction
        /// </summary>
        [DataMember]
        [XmlElement("CASHIER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "string")]
        public string Cashier
        {
            get { return this._cashier; }
            set { this._cashier = value.Trim(); }
        }
        /// <summary>
        /// Register associated with Transaction
        /// </summary>
        [DataMember]
        [XmlElement("REG", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "string")]
        public string Register
        {
            get { return this._register; }
            set { this._register = value.Trim(); }
        }
        /// <summary>
        /// Transaction number which triggered this video report
        /// </summary>
        [DataMember]
        [XmlElement("TNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "int")]
        public int TransactionNumber
        {
            get { return this._transactionNumber; }
            set { this._transactionNumber = value; }
        }
        #endregion

        #region XMLHelper Props
        /// <summary>
        /// Real UTC version of StartTime
        /// </summary>
        [XmlIgnore]
        public DateTime StartUTC
        {
            get { return this._startUTC; }
            // Unlike StartTicks, this stores the DateTime with whatever kind it was given.
            set { this._startUTC = value; }
        }
        /// <summary>
        /// Real UTC version of EndTime
        /// </summary>
        [XmlIgnore]
        public DateTime EndUTC
        {
            get { return this._endUTC; }
            set { this._endUTC = value; }
        }
        /// <summary>
        /// Returns <see cref="StartUTC"/> + <see cref="MinutesToLocal"/>
        /// </summary>
        [XmlIgnore]
        public DateTime StartHVRLocal
        {
            get
            {
                // Adds the offset and relabels the result as Local: a start of 12:00 UTC with
                // MinutesToLocal of -300 gives 07:00. With the default start of DateTime.MinValue,
                // a negative offset goes below the minimum and AddMinutes throws.
                return new DateTime(this._startUTC.AddMinutes(this._minToHVRLocal).Ticks, DateTimeKind.Local);
            }
        }
        /// <summary>
        /// Returns <see cref="EndUTC"/> + <see cref="MinutesToLocal"/>
        /// </summary>
        [XmlIgnore]
        public DateTime EndHVRLocal
        {
            get
            {
                return new DateTime(this._endUTC.AddMinutes(this._minToHVRLocal).Ticks, DateTimeKind.Local);
            }
        }
        /// <summary>
        /// Array of Camera IDs on the HVR.
        /// </summary>
        [XmlIgnore]
        public List<int> CameraIDsOnHVR
        {
            get
            {
                if (this._camIDOnHVR == null) this._camIDOnHVR = new List<int>();

                return this._camIDOnHVR;
            }
            // A null assignment is ignored, keeping the current list.
            set { if (value != null) this._camIDOnHVR = value; }
        }

        #endregion

        #region XMLImplement
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "POSReportData"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The base fragment comes first, then each field in this order; here the element
                // names match the XmlElement names. The four free-text fields pass through
                // XMLHelper.XMLFriendlyString, while the GUID and camera list are inserted as they
                // are.
                return
                    base.XMLStringInternal +
                    this.HVRGuidXML +
                    this.CamIDOnHVRStringXML +
                    this.MinutesToLocalXML +
                    this.StartTicksXML +
                    this.EndTicksXML +
                    this.ReportTitleXML +
                    this.ReportDescriptionXML +
                    this.CashierXML +
                    this.RegisterXML +
                    this.TransactionNumberXML;
            }
        }
        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.POSReportData; }
        }
                #endregion

        #endregion

        #region private methods
        string TransactionNumberXML
        {
            get
            {
                return "<TNUM>" + this.TransactionNumber.ToString() + "</TNUM>";
            }
        }
        string RegisterXML
        {
            get
            {
                return "<REG>" + XMLHelper.XMLFriendlyString(this.Register) + "</REG>";
            }
        }
        string CashierXML
        {
            get
            {
                return "<CASHIER>" + XMLHelper.XMLFriendlyString(this.Cashier) + "</CASHIER>";
            }
        }
        string ReportDescriptionXML
        {
            get
            {
                return "<DESC>" + XMLHelper.XMLFriendlyString(this.ReportDescription) + "</DESC>";
            }
        }
        string ReportTitleXML
        {
            get
            {
                return "<TITLE>" + XMLHelper.XMLFriendlyString(this.ReportTitle) + "</TITLE>";
            }
        }
        string EndTicksXML
        {
            get
            {
                return "<ENDTICKS>" + this.EndTicks.ToString() + "</ENDTICKS>";
            }
        }
        string StartTicksXML
        {
            get
            {
                return "<STARTTICKS>" + this.StartTicks.ToString() + "</STARTTICKS>";
            }
        }
        string MinutesToLocalXML
        {
            get
            {
                return "<MINTOLOCAL>" + this.MinutesToLocal .ToString() + "</MINTOLOCAL>";
            }
        }
        string HVRGuidXML
        {
            get
            {
                return "<HVRGUID>" + this.HVRGuid + "</HVRGUID>";
            }
        }
        string CamIDOnHVRStringXML
        {
            get
            {
                // Goes through CamIDOnHVRString, so the list is written as comma-separated IDs,
                // and an empty list gives an empty CAMS element.
                return "<CAMS>" + this.CamIDOnHVRString + "</CAMS>";
            }
        }
        #endregion
    }
}
