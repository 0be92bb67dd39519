/*
 * Records one POS terminal: its trimmed number, its id on the HVR, and the time of its last
 * transaction in UTC. The last transaction time is serialized as ticks and read back with UTC
 * kind. The offset to local time is filled in from the running machine when the object is built
 * and is never serialized. LastTransactionHVRLocal applies that offset to turn the stored UTC time
 * into local time.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRPOSTERMINALINFO")]
    public class HVRPOSTerminalInfo : BelriMexXMLBase
    {
        private DateTime _lastTransactionUTC = DateTime.MinValue;
        /// <summary>
        /// Taken from this machine's current UTC offset and rounded to whole minutes. For example,
        /// at UTC+02:00 the difference is about 120 minutes and the field becomes 120. It is left
        /// as is by the XML setters.
        /// </summary>
        private short _minToHVRLocal = (short)Math.Round((DateTime.Now - DateTime.UtcNow).TotalMinutes);
        private string _terminalNumber = "";
        private int _terminalIDOnHVR = 0;

        #region CONSTRUCTORS

        public HVRPOSTerminalInfo() {}

        /// <summary>
        /// Deep copy constructor
        /// </summary>
        /// <param name="copyMe"></param>
        public HVRPOSTerminalInfo(HVRPOSTerminalInfo copyMe) {
            MinutesToLocal = copyMe.MinutesToLocal;
            TerminalNumber = copyMe.TerminalNumber;
            TerminalIDOnHVR = copyMe.TerminalIDOnHVR;
            // Copying through ticks makes the copy's time UTC-kind whatever kind the source held.
            LastTransactionDateTimeTicks = copyMe.LastTransactionDateTimeTicks;
        }

        #endregion

        #region FUNCTIONS

        /// <summary>
        /// Compares only TerminalNumber, with an ordinal, case-sensitive match; TerminalIDOnHVR and
        /// the dates are ignored. checkMe must not be null.
        /// </summary>
        public bool IsEqualTo(HVRPOSTerminalInfo checkMe) {
            if (TerminalNumber != checkMe.TerminalNumber) return false;
            return true;
        }

        #endregion

        #region PROPERTIES

        [XmlElement("TNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string TerminalNumber {
            get { return _terminalNumber; }
            // Trimmed on assignment, so " 12 " is stored as "12" and a null value cannot be
            // assigned.
            set { _terminalNumber = value.Trim(); }
        }

        [DataMember]
        [XmlElement("TRANDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        public long LastTransactionDateTimeTicks {
            // An unset time is sent as DateTime.MinValue.Ticks, which is 0.
            get { return _lastTransactionUTC.Ticks; }
            set { _lastTransactionUTC = new DateTime(value, DateTimeKind.Utc); }
        }

        [DataMember]
        [XmlElement("TID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int TerminalIDOnHVR
        {
            get { return _terminalIDOnHVR; }
            set { _terminalIDOnHVR = value; }
        }

        [XmlIgnore]
        public DateTime LastTransactionUTC {
            get { return _lastTransactionUTC; }
            set { _lastTransactionUTC = value; }
        }

        [XmlIgnore]
        public DateTime LastTransactionHVRLocal {
            get {
                if (_lastTransactionUTC == DateTime.MinValue) return DateTime.MinValue;
                // The MinValue check returns the no-transaction marker unchanged, and it also
                // keeps a negative offset from moving the value below DateTime's range. Example:
                // 10:00 UTC with an offset of 120 gives 12:00, marked as Local kind.
                return new DateTime(_lastTransactionUTC.AddMinutes(_minToHVRLocal).Ticks, DateTimeKind.Local);
            }
        }

        [XmlIgnore]
        public short MinutesToLocal {
            get { return _minToHVRLocal; }
            set { _minToHVRLocal = value; }
        }

        #endregion

        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRPOSTerminalInfo"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Sends number, ticks and id in that order. MinutesToLocal is not sent, so a
                // reader falls back on its own machine's offset.
                return base.XMLStringInternal + TerminalNumberXML + LastTransactionDateTimeTicksXML + TerminalIDOnHVRXML;
            }
        }

        [XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{
			get { return BelrimexXMLType.HVRPOSTerminalInfo; }
		}

        #endregion	

        #region XML FIELDS

        private string TerminalNumberXML {
            // The terminal number is escaped with XMLFriendlyString; the two numeric fields need
            // no escaping.
            get { return "<TNUM>" + XMLHelper.XMLFriendlyString(TerminalNumber) + "</TNUM>"; }
        }

        private string LastTransactionDateTimeTicksXML {
            get { return "<TRANDATE>" + LastTransactionDateTimeTicks.ToString() + "</TRANDATE>"; }
        }

        private string TerminalIDOnHVRXML {
            get { return "<TID>" + TerminalIDOnHVR.ToString() + "</TID>"; }
        }

        #endregion



    }
}
