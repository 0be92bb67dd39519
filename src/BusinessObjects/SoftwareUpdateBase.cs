/*
 * Models software-update records that share an update identifier and a download type.
 * SoftwareUpdateBase adds those two fields on top of SoftwareUpdateBase0, and SoftwareUpdateStatus
 * and SoftwareUpdateLogEntry extend it with timestamps, status and error text, or a single log
 * line. Each class can be written by XmlSerializer and DataContractSerializer through its
 * attributed properties, or by its XMLStringInternal override. Each override appends its own
 * hand-built elements after base.XMLStringInternal, so a status string carries UGUID and
 * UpdateType before its own fields. Times are held as UTC DateTime values and cross the wire as
 * ticks, and the Local properties shift them by a minutes offset taken from the machine's time
 * zone when the object is built.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Xml;
using BelriMex.Utility;
using System.Xml.XPath;
using System.Security.Cryptography;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects {
    [DataContract]
    [XmlRoot("SOFTWAREUPDATEBASE")]
    [KnownType(typeof(SoftwareUpdate))]
    [KnownType(typeof(SoftwareUpdateStatus))]
    [KnownType(typeof(SoftwareUpdateLogEntry))]
    public class SoftwareUpdateBase : SoftwareUpdateBase0 {

        /// <summary>
        /// Stays empty until a value that BelriMexUtil.GuidISOK accepts is assigned.
        /// </summary>
        private string _updateGUID = "";
        /// <summary>
        /// Holds the enum's zero value until a type is set.
        /// </summary>
        private SoftwareUpdateDownloadType _downloadType;
        #region Serializable Properties
        [XmlElement("UGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember()]
        public string UpdateGUIDString {
            // Returned trimmed and in upper case; if the stored text fails GuidISOK, the getter
            // returns "" instead.
            get { return BelriMexUtil.GuidISOK(_updateGUID) ? _updateGUID.Trim().ToUpper() : ""; }
            set {
                // A value that fails GuidISOK is dropped and the previous GUID is kept, so
                // assigning a bad string after a good one does not clear it.
                if (BelriMexUtil.GuidISOK(value)) { _updateGUID = value.Trim().ToUpper(); }
            }
        }



        [XmlElement("UPDATETYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember]
        public int UpdateTypeINT {
            get { return (int)_downloadType; }
            set {
                // Numbers not defined in SoftwareUpdateDownloadType are ignored, so an unknown
                // UPDATETYPE in a payload leaves the previous type in place.
                if (Enum.IsDefined(typeof(SoftwareUpdateDownloadType), value)) { _downloadType = BelriMex.Utility.EnumUtils.NumToEnum<SoftwareUpdateDownloadType>(value); }
            }
        }

        #endregion
        #region Properties
        [XmlIgnore]
        public bool UpdateGUIDIsValid {
            // Applies to the raw stored text the same test the getter uses before normalizing.
            get { return BelriMexUtil.GuidISOK(_updateGUID); }
        }

        [XmlIgnore]
        public SoftwareUpdateDownloadType UpdateType {
            get { return _downloadType; }
            set { _downloadType = value; }
        }

        #endregion
        #region XML
        [XmlIgnore]
        public override string XMLClassTag {
            get { return "SoftwareUpdateBase"; }
        }

        private string UpdateGUIDStringXML {
            get { return "<UGUID>" + this.UpdateGUIDString + "</UGUID>"; }
        }
        private string UpdateTypeINTXML {
            // Written as the enum's integer value, e.g. the zero value gives
            // <UpdateType>0</UpdateType>.
            get { return "<UpdateType>" + this.UpdateTypeINT.ToString() + "</UpdateType>"; }
        }

        public override string XMLStringInternal {
            get {
                string xmlHeading;
                // Order is base content, then UGUID, then UpdateType; an invalid GUID still
                // produces a UGUID element with empty content.
                xmlHeading = base.XMLStringInternal + this.UpdateGUIDStringXML + this.UpdateTypeINTXML;
                return xmlHeading;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType {
            get { return BelrimexXMLType.SoftwareUpdateBase; }
        }

        #endregion

        #region Constructors
        public SoftwareUpdateBase() { }
        /// <summary>
        /// The cast binds the call to the base constructor taking a SoftwareUpdateBase0. The GUID
        /// passes through the getter and then the setter, so an invalid source GUID leaves this one
        /// empty.
        /// </summary>
        public SoftwareUpdateBase(SoftwareUpdateBase copyFrom) : base((SoftwareUpdateBase0)copyFrom) {
            this.UpdateGUIDString = copyFrom.UpdateGUIDString;
            this.UpdateType = copyFrom.UpdateType;
        }

        /// <summary>
        /// Copies only what SoftwareUpdateBase0 holds, so the GUID stays empty and the type keeps
        /// its zero value.
        /// </summary>
        public SoftwareUpdateBase(SoftwareUpdateBase0 copyFrom) : base(copyFrom) {
        }
        #endregion
    }


    [DataContract()]
    [XmlRoot("SOFTWAREUPDATESTATUS")]
    public class SoftwareUpdateStatus : SoftwareUpdateBase {
        /// <summary>
        /// The offset in minutes from UTC to this machine's local time at construction, e.g. -300
        /// for a zone five hours behind UTC. Because it is serialized, a deserialized object takes
        /// the sender's offset from MINTOLOCAL.
        /// </summary>
        int _minToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        /// <summary>
        /// MinValue marks a step that has not happened; the IsNotified, IsDownloaded and
        /// IsInstalled checks test against it.
        /// </summary>
        DateTime _updateNotified = DateTime.MinValue;
        DateTime _updateDownloaded = DateTime.MinValue;
        DateTime _updateInstalled = DateTime.MinValue;
        string _errorString = "";
        string _updateStatus = "";
        bool _updateDeleted = false;
        /// <summary>
        /// Defaults to the creation time in UTC.
        /// </summary>
        DateTime _transactionDate = DateTime.UtcNow;
        #region Serializable Properties
        [DataMember()]
        [XmlElement("MINTOLOCAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        public int MinToLocal {
            get { return this._minToLocal; }
            set { _minToLocal = value; }
        }

        [DataMember()]
        [XmlElement("NOTIFY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        public long NotifiedWhenTicks {
            get { return this._updateNotified.Ticks; }
            // Incoming ticks are taken as UTC, and 0 restores MinValue, which reads as not
            // notified.
            set { _updateNotified = new DateTime(value, DateTimeKind.Utc); }
        }

        [XmlElement("DNUPDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        [DataMember()]
        public long DownloadWhenTicks {
            get { return this._updateDownloaded.Ticks; }
            set { _updateDownloaded = new DateTime(value, DateTimeKind.Utc); }
        }

        [DataMember()]
        [XmlElement("IUPDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        public long InstalledWhenTicks {
            get { return this._updateInstalled.Ticks; }
            set { _updateInstalled = new DateTime(value, DateTimeKind.Utc); }
        }

        [XmlElement("ERR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember()]
        public string ErrorString {
            get { return _errorString; }
            // Trimmed on set, so text made only of whitespace counts as no error for HasError.
            set { _errorString = value.Trim(); }
        }

        [XmlElement("UPDATEDEL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember()]
        public int UpdateDeletedInt {
            get { return _updateDeleted ? 1 : 0; }
            set {
                // Any nonzero value marks the update as deleted.
                if (value == 0) { _updateDeleted = false; } else { _updateDeleted = true; }
            }
        }

        [XmlElement("STAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember()]
        public string UpdateStatusOnDevice {
            get { return _updateStatus; }
            set { _updateStatus = value.Trim(); }
        }

        [DataMember()]
        [XmlElement("TRANSDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        public long TransactionDateUTCTicks {
            get { return this._transactionDate.Ticks; }
            set { _transactionDate = new DateTime(value, DateTimeKind.Utc); }
        }

        #endregion
        #region NonSerializable Properties

        [XmlIgnore]
        public DateTime TransactionDateLocalHVR {
            // Adds the offset, e.g. 15:00 UTC with MinToLocal -300 reads as 10:00.
            get { return this._transactionDate.AddMinutes((double)this.MinToLocal); }
            // Subtracts the offset, the reverse of the getter; assigning MinValue leaves the
            // stored date unchanged.
            set { if (value != DateTime.MinValue) { _transactionDate = value.AddMinutes((double)(this.MinToLocal * -1)); } }
        }
        [XmlIgnore]
        public DateTime TransactionDateUTC {
            get { return this._transactionDate; }
            set { _transactionDate = value; }
        }
        [XmlIgnore]
        public bool UpdateDeleted {
            get { return _updateDeleted; }
            set { _updateDeleted = value; }
        }

        [XmlIgnore()]
        public bool HasError { get { if (this.ErrorString != "") { return true; } else { return false; } } }

        [XmlIgnore()]
        public bool IsInstalled { get { if (_updateInstalled == DateTime.MinValue) { return false; } else { return true; } } }


        [XmlIgnore()]
        public bool IsDownloaded { get { if (_updateDownloaded > DateTime.MinValue) { return true; } else { return false; } } }


        [XmlIgnore()]
        public bool IsNotified { get { if (_updateNotified > DateTime.MinValue) { return true; } else { return false; } } }


        [XmlIgnore()]
        public DateTime NotifiedUTC {
            get { return _updateNotified; }

            set { _updateNotified = value; }
        }
        [XmlIgnore()]
        public DateTime NotifedLocal {
            get {
                // An unset time comes back as MinValue rather than shifted, so callers can test
                // local values against MinValue as well.
                if (_updateNotified != DateTime.MinValue) { return _updateNotified.AddMinutes((double)MinToLocal); }
                return DateTime.MinValue;
            }
            // Assigning MinValue is ignored here and keeps any earlier notification time; the
            // Downloaded and Installed local setters instead reset to MinValue.
            set { if (value != DateTime.MinValue) { _updateNotified = value.AddMinutes((double)(MinToLocal * -1)); } }
        }

        [XmlIgnore()]
        public DateTime DownloadedUTC {
            get { return _updateDownloaded; }

            set { _updateDownloaded = value; }
        }
        [XmlIgnore()]
        public DateTime DownloadedLocal {
            get {
                if (_updateDownloaded == DateTime.MinValue) { return DateTime.MinValue; }
                return _updateDownloaded.AddMinutes((double)MinToLocal);
            }
            set {
                // Any time other than MinValue is shifted back to UTC; MinValue resets the
                // download time, which makes IsDownloaded false.
                if (value != DateTime.MinValue) {
                    _updateDownloaded = value.AddMinutes((double)(MinToLocal * -1));
                } else {
                    _updateDownloaded = DateTime.MinValue;
                }
            }
        }
        [XmlIgnore()]
        public DateTime InstalledUTC {
            get { return _updateInstalled; }

            set { _updateInstalled = value; }
        }
        [XmlIgnore()]
        public DateTime InstalledLocal {
            get {
                if (_updateInstalled == DateTime.MinValue) { return DateTime.MinValue; }
                return _updateInstalled.AddMinutes((double)MinToLocal);
            }
            set {
                if (value == DateTime.MinValue) { _updateInstalled = DateTime.MinValue; } else { _updateInstalled = value.AddMinutes((double)(MinToLocal * -1)); }
            }
        }
        #endregion
        #region XML Members

        [XmlIgnore]
        public override string XMLClassTag {
            get { return "SoftwareUpdateStatus"; }
        }

        private string UpdateStatusOnDeviceXML {
            get { return "<Stat>" + XMLHelper.XMLFriendlyString(UpdateStatusOnDevice) + "</Stat>"; }
        }
        private string UpdateDeletedIntXML {
            get { return "<UpdateDel>" + this.UpdateDeletedInt.ToString() + "</UpdateDel>"; }
        }

        private string MinToLocalXML {
            get { return "<MinToLocal>" + this.MinToLocal.ToString() + "</MinToLocal>"; }
        }
        private string DownloadWhenTicksXML {
            get { return "<DNUpdate>" + this.DownloadWhenTicks.ToString() + "</DNUpdate>"; }
        }
        private string InstalledWhenTicksXML {
            get { return "<IUpdate>" + this.InstalledWhenTicks.ToString() + "</IUpdate>"; }
        }
        private string NotifiedWhenTicksXML {
            get { return "<Notify>" + this.NotifiedWhenTicks.ToString() + "</Notify>"; }
        }

        private string ErrorStringXML {
            get { return "<ERR>" + XMLHelper.XMLFriendlyString(this.ErrorString) + "</ERR>"; }
        }

        public override string XMLStringInternal {
            get {
                string x;
                // Element order is base content, MinToLocal, DNUpdate, IUpdate, Notify, ERR,
                // UpdateDel, Stat; the transaction date is carried only by the attribute-driven
                // serializers.
                x = base.XMLStringInternal + this.MinToLocalXML + this.DownloadWhenTicksXML + this.InstalledWhenTicksXML + this.NotifiedWhenTicksXML + this.ErrorStringXML + this.UpdateDeletedIntXML + this.UpdateStatusOnDeviceXML;
                return x;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType {
            get { return BelrimexXMLType.SoftwareUpdateStatus; }
        }


        #endregion
        #region Constructors
        public SoftwareUpdateStatus() : base() { }
        /// <summary>
        /// Takes the GUID and type from baseInfo through SoftwareUpdateBase's copy constructor; the
        /// status times start unset and the transaction date at the current UTC time.
        /// </summary>
        public SoftwareUpdateStatus(SoftwareUpdateBase baseInfo) : base(baseInfo) { }

        #endregion

    }

    [XmlRoot("SOFTWAREUPDATELOGENTRY")]
    [DataContract]
    public class SoftwareUpdateLogEntry : SoftwareUpdateBase {
        string _logEntryString = "";
        /// <summary>
        /// This offset is separate from SoftwareUpdateStatus's and is computed the same way when
        /// the object is built.
        /// </summary>
        int _minToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalMinutes;
        /// <summary>
        /// Both constructors overwrite this with the current UTC time, so MinValue remains only on
        /// a DataContract-deserialized entry that had no LOGENTRYDATE.
        /// </summary>
        DateTime _logEntryDateUTC = DateTime.MinValue;
        bool _isError = false;

        #region Constructors
        public SoftwareUpdateLogEntry() : base() { _logEntryDateUTC = DateTime.UtcNow; }
        public SoftwareUpdateLogEntry(SoftwareUpdateBase baseInfo) : base(baseInfo) { _logEntryDateUTC = DateTime.UtcNow; }
        #endregion
        #region Serializable Properties
        [XmlElement("LOGENTRY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember()]
        public string LogEntry {
            get { return _logEntryString; }
            // Trimmed on set; a null value throws from Trim.
            set { _logEntryString = value.Trim(); }
        }

        [XmlElement("ISERROR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember()]
        public int IsErrorINT {
            get { return _isError ? 1 : 0; }
            set {
                // Any nonzero value marks the entry as an error.
                if (value == 0) { _isError = false; } else { _isError = true; }
            }
        }

        [XmlElement("MINTOLOCAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember()]
        public int MinutesToLocal {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }
        [DataMember]
        [XmlElement("LOGENTRYDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        public long LogEntryDateUTCTicks  {
            get { return _logEntryDateUTC.Ticks; }
            // Incoming ticks are read as UTC and replace the creation stamp set by the
            // constructor.
            set { _logEntryDateUTC = new DateTime(value, DateTimeKind.Utc); }
        }

        #endregion
        #region NonSerializable Properties

        [XmlIgnore]
        public bool IsError {
            get { return _isError; }
            set { _isError = value; }
        }


        [XmlIgnore()]
        public DateTime LogEntryDateUTC {
            get { return _logEntryDateUTC; }

            set { _logEntryDateUTC = value; }
        }
        [XmlIgnore()]
        public DateTime LogEntryDateHVRLocal {
            get {
                // Read-only; shifts the UTC time by the stored offset, e.g. 12:00 UTC with
                // MinutesToLocal 60 gives 13:00.
                return _logEntryDateUTC.AddMinutes((double)_minToLocal);
            }
        }
        #endregion
        #region XML
        [XmlIgnore]
        public override string XMLClassTag {
            get { return "SoftwareUpdateLogEntry"; }
        }
        private string LogEntryDateUTCTicksXML {
            get { return "<LogEntryDate>" + this.LogEntryDateUTCTicks.ToString() + "</LogEntryDate>"; }
        }
        private string MinutesToLocalXML {
            get { return "<MinToLocal>" + this.MinutesToLocal.ToString() + "</MinToLocal>"; }
        }
        private string LogEntryXML {
            get { return "<LogEntry>" + XMLHelper.XMLFriendlyString(this.LogEntry) + "</LogEntry>"; }
        }

        private string IsErrorINTXML {
            get { return "<IsError>" + this.IsErrorINT.ToString() + "</IsError>"; }
        }
        public override string XMLStringInternal {
            get {
                string x;
                // Order is base content, then LogEntry, IsError, MinToLocal and LogEntryDate.
                x = base.XMLStringInternal + this.LogEntryXML + this.IsErrorINTXML + this.MinutesToLocalXML + LogEntryDateUTCTicksXML;
                return x;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType {
            get { return BelrimexXMLType.SoftwareUpdateLogEntry; }
        }
        #endregion
    }
}
