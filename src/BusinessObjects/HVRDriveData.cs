/*
 * Holds the capacity, usage, identity and status figures of one drive, keyed by a single uppercase
 * drive letter, and renders them as XML. Free space is derived as capacity minus one of two used
 * figures. On/off flags are stored as bools but exposed as 0/1 ints for serialization. The two
 * timestamps are kept in UTC and shifted by a stored minutes-to-local offset when read or written
 * as local time. XMLStringInternal writes one element per field in a fixed order, using its own
 * mixed-case tag names such as TotalCapacity.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;
using BelriMex.Utility;
using log4net;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRDRIVEDATA")]
    public class HVRDriveData : BelriMexXMLBase
    {
        /// <summary>
        /// The single capacity figure that FreeKDB and FreeKReal subtract from. The used figures
        /// must be in the same unit for those differences to mean anything.
        /// </summary>
        private decimal _totalCapacity = 0;
        private decimal _usedKDB = 0;
        private decimal _totalFramesDB = 0;
        private decimal _archiveKDB = 0;
        private decimal _archiveFramesDB = 0;
        private decimal _usedKReal = 0;
        /// <summary>
        /// Holds at most one uppercase character once set through DriveLetter. It stays empty only
        /// until a non-blank value is assigned.
        /// </summary>
        private string _driveLetter = "";
        private string _driveModel = "";
        private string _firmwareRev = "";
        private string _temperature = "";
        private bool _active = false;
        private int _inactiveCount = 0;
        private bool _enabled = false;
        /// <summary>
        /// MinValue marks a timestamp that was never set. The ...Set properties below treat any
        /// year up to 2001 as unset.
        /// </summary>
        private DateTime _lastInactiveDateTimeUTC = DateTime.MinValue;
        private DateTime _lastEnabledDateTimeUTC = DateTime.MinValue;
        /// <summary>
        /// Stored as a bool but serialized through ActiveEnableSetInt as 1 or 0.
        /// </summary>
        private bool _activeSettingsSet = false;
        /// <summary>
        /// The local offset in whole minutes, taken once at construction and rounded. For example,
        /// a machine at UTC+05:30 gives 330 and one at UTC-5 gives -300. Now and UtcNow are read
        /// separately, and rounding absorbs the tiny gap between the two calls.
        /// </summary>
        private int _minToLocal = (int)Math.Round((System.DateTime.Now - System.DateTime.UtcNow).TotalMinutes);


        public HVRDriveData()
        {
            
        }

        /// <summary>
        /// Copies the backing fields directly, except the drive letter, which goes through its
        /// normalizing setter. Timestamps are copied only when the source counts them as set, so an
        /// unset source leaves MinValue here.
        /// </summary>
        public HVRDriveData(HVRDriveData h)
        {
            DriveLetter = h.DriveLetter;
            _archiveFramesDB = h.ArchiveFramesDB;
            _archiveKDB = h.ArchiveKDB;
            _totalCapacity = h.TotalCapacity;
            _totalFramesDB = h.TotalFramesDB;
            _usedKDB = h.UsedKDB;
            _usedKReal = h.UsedKReal;
            _driveModel = h.DriveModel;
            _firmwareRev = h.FirmwareRev;
            _temperature = h.DriveTemperature;
            _active = h.DriveActive;
            _enabled = h.DriveEnabled;
            _inactiveCount = h.InactiveCount;
            // The offset is copied rather than recomputed, so local-time conversions on the copy
            // match the source even on a machine in a different zone.
            _minToLocal = h.MinutesToLocal;
            if (h.LastEnabledDateTimeSet)
                this.LastEnableUTC = h.LastEnableUTC;
            if (h.LastInactiveDateTimeSet)
                this.LastActiveUTC = h.LastActiveUTC;
            this.ActiveEnableSet = h.ActiveEnableSet;
        }

        /// <summary>
        /// Only the letter and the six size figures are taken. Model, firmware, temperature, flags
        /// and timestamps keep their defaults, and the offset comes from this machine.
        /// </summary>
        public HVRDriveData(string driveLetter, decimal archiveFrameDb, decimal archiveKDb, decimal totalcapacity, decimal totalFramesDb, decimal usedKDb, decimal usedKreal)
        {
            DriveLetter = driveLetter;
            _archiveFramesDB = archiveFrameDb;
            _archiveKDB = archiveKDb;
            _totalCapacity = totalcapacity;
            _totalFramesDB = totalFramesDb;
            _usedKDB = usedKDb;
            _usedKReal = usedKreal;
        }

        [XmlElement("TOTALCAPACITY",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="decimal")]
        [System.Runtime.Serialization.DataMember]
        public decimal TotalCapacity
        {
            get { return _totalCapacity; }
            set { _totalCapacity = value; }
        }

        [XmlElement("USEDKREAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "decimal")]
        [System.Runtime.Serialization.DataMember]
        public decimal UsedKReal
        {
            get { return _usedKReal; }
            set { _usedKReal = value; }
        }

        [XmlElement("USEDKDB",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="decimal")]
        [System.Runtime.Serialization.DataMember]
        public decimal UsedKDB
        {
            get { return _usedKDB; }
            set { _usedKDB = value; }
        }

        [XmlElement("TOTALFRAMESDB",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="decimal")]
        [System.Runtime.Serialization.DataMember]
        public decimal TotalFramesDB
        {
            get { return _totalFramesDB; }
            set { _totalFramesDB = value; }
        }

        [XmlElement("ARCHIVEKDB",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="decimal")]
        [System.Runtime.Serialization.DataMember]
        public decimal ArchiveKDB
        {
            get { return _archiveKDB; }
            set { _archiveKDB = value; }
        }

        [XmlElement("ARCHIVEFRAMESDB",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="decimal")]
        [System.Runtime.Serialization.DataMember]
        public decimal ArchiveFramesDB
        {
            get { return _archiveFramesDB; }
            set { _archiveFramesDB = value; }
        }

        [XmlElement("DRIVELETTER",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string DriveLetter
        {
            get { return _driveLetter; }
            set 
            {
                string driveLetter = "";
                // Keeps only the first non-space character, uppercased. For example, " c:\ "
                // becomes "C". An empty or all-space value leaves the previous letter unchanged,
                // and null throws.
                if (value.Trim().Length >= 1)
                    driveLetter = value.Trim().Substring(0, 1).ToUpper();
                if(driveLetter!="")
                    _driveLetter = driveLetter;
            }
        }

        [XmlElement("DRIVEMODEL",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string DriveModel
        {
            get { return _driveModel; }
            // Trims before storing, like FirmwareRev and DriveTemperature. Null throws in all
            // three setters.
            set { _driveModel = value.Trim(); }
        }

        [XmlElement("FIRMWAREREV",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string FirmwareRev
        {
            get { return _firmwareRev; }
            set { _firmwareRev = value.Trim(); }
        }

        [XmlElement("DRIVETEMP",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string DriveTemperature
        {
            get { return _temperature; }
            set { _temperature = value.Trim(); }
        }

        [XmlElement("AESET",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int ActiveEnableSetInt
        {
            get
            {
                if (_activeSettingsSet)
                    return 1;
                else
                    return 0;
            }
            set
            {
                // 0 is the only false value. Any nonzero value is true, so 5 is written back as 1.
                // DriveActiveINT and DriveEnabledINT follow the same rule.
                if (value == 0)
                    _activeSettingsSet = false;
                else
                    _activeSettingsSet = true;
            }
        }


        [XmlElement("MINUTESTOLOCAL",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int MinutesToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        [XmlElement("LASTINACTIVEUTC",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string LastInactiveUTCString
        {
            get
            {
                // Written in the sortable format, which TryParse reads back under any culture.
                return _lastInactiveDateTimeUTC.ToString("s");
            }
            set
            {
                DateTime dt;
                // An unparseable value leaves the previous timestamp unchanged instead of
                // resetting it.
                if (DateTime.TryParse(value, out dt))
                    _lastInactiveDateTimeUTC = dt;
            }
        }

        [XmlElement("LASTENABLEUTC",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="string")]
        [System.Runtime.Serialization.DataMember]
        public string LastEnableUTCString
        {
            get
            {
                return _lastEnabledDateTimeUTC.ToString("s");
            }
            set
            {
                DateTime dt;
                // Same rule as LastInactiveUTCString: a failed parse keeps the old value.
                if (DateTime.TryParse(value, out dt))
                    _lastEnabledDateTimeUTC = dt;
            }
        }

        [XmlElement("ACTIVE",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int DriveActiveINT
        {
            get
            {
                if (_active)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value == 0)
                    _active = false;
                else
                    _active = true;
            }
        }

        [XmlElement("ENABLED",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int DriveEnabledINT
        {
            get
            {
                if (_enabled)
                    return 1;
                else
                    return 0;
            }
            set
            {
                if (value == 0)
                    _enabled = false;
                else
                    _enabled = true;
            }
        }

        [XmlElement("INACTIVECOUNT",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int InactiveCount
        {
            get { return _inactiveCount; }
            set { _inactiveCount = value; }
        }

        [XmlIgnore]
        public bool DriveEnabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        [XmlIgnore]
        public bool DriveActive
        {
            get { return _active; }
            set { _active = value; }
        }

        [XmlIgnore]
        public bool LastInactiveDateTimeSet
        {
            get
            {
                // Tests year > 2001 rather than equality with MinValue, so any earlier date also
                // counts as not set.
                if (_lastInactiveDateTimeUTC.Year > 2001)
                    return true;
                else
                    return false;
            }
        }

        [XmlIgnore]
        public bool LastEnabledDateTimeSet
        {
            get
            {
                if (_lastEnabledDateTimeUTC.Year > 2001)
                    return true;
                else
                    return false;
            }
        }

        [XmlIgnore]
        public decimal FreeKDB
        {
            // A plain difference. For example, capacity 1000 and used 250 give 750. The result
            // goes negative if the used figure exceeds capacity.
            get { return (TotalCapacity - UsedKDB); }
        }

        [XmlIgnore]
        public decimal FreeKReal
        {
            // Same as FreeKDB, but against the UsedKReal figure.
            get { return (TotalCapacity - UsedKReal); }
        }

        [XmlIgnore]
        public bool ActiveEnableSet
        {
            get { return _activeSettingsSet; }
            set { _activeSettingsSet = value; }
        }

        [XmlIgnore]
        public DateTime LastEnableUTC
        {
            get { return _lastEnabledDateTimeUTC; }
            set { _lastEnabledDateTimeUTC = value; }
        }

        [XmlIgnore]
        public DateTime LastEnableLocal
        {
            // UTC plus the stored offset. For example, 10:00 UTC with an offset of 120 reads as
            // 12:00.
            get { return _lastEnabledDateTimeUTC.AddMinutes((double)_minToLocal); }
            // Subtracts the offset, so writing a local time and reading LastEnableLocal back
            // returns the same value.
            set { _lastEnabledDateTimeUTC = value.AddMinutes((double)(_minToLocal * -1)); }
        }

        [XmlIgnore]
        public DateTime LastActiveUTC
        {
            // Backed by the inactive timestamp field, the same one LastInactiveUTCString
            // serializes and the copy constructor tests with LastInactiveDateTimeSet.
            get { return _lastInactiveDateTimeUTC; }
            set { _lastInactiveDateTimeUTC = value; }
        }

        [XmlIgnore]
        public DateTime LastActiveLocal
        {
            // Same offset arithmetic as LastEnableLocal, applied to the inactive timestamp.
            get { return _lastInactiveDateTimeUTC.AddMinutes((double)_minToLocal); }
            set { _lastInactiveDateTimeUTC = value.AddMinutes((double)(_minToLocal * -1)); }
        }

        private string ActiveEnableSetXML
        {
            get { return "<AESet>" + ActiveEnableSetInt.ToString() + "</AESet>"; }
        }


        private string DriveTemperatureXML
        {
            get
            {
                // An empty temperature is written as a self-closing element rather than an empty
                // open/close pair. The model, firmware and drive letter fragments below follow the
                // same rule.
                if (DriveTemperature == "")
                    return "<DriveTemp />";
                else
                    return "<DriveTemp>" + DriveTemperature + "</DriveTemp>";
            }
        }

        private string FirmwareRevXML
        {
            get 
            {
                if (FirmwareRev == "")
                    return "<FirmwareRev />";
                // Model and firmware text pass through XMLFriendlyString before being wrapped.
                string firm = BelriMex.Utility.XMLHelper.XMLFriendlyString(FirmwareRev);
                return "<FirmwareRev>" + firm + "</FirmwareRev>";
            }
        }

        private string DriveModelXML
        {
            get 
            {
                if (DriveModel == "")
                    return "<DriveModel />";
                string drmod = BelriMex.Utility.XMLHelper.XMLFriendlyString(DriveModel);
                return "<DriveModel>" + drmod + "</DriveModel>"; 
            }
        }

        private string TotalCapacityXML
        {
            get { return "<TotalCapacity>" + TotalCapacity.ToString() + "</TotalCapacity>"; }
        }

        private string UsedKRealXML
        {
            get { return "<UsedKReal>" + UsedKReal.ToString() + "</UsedKReal>"; }
        }

        private string UsedKDBXML
        {
            get { return "<UsedKDB>" + UsedKDB.ToString() + "</UsedKDB>"; }
        }

        private string TotalFramesDBXML
        {
            get { return "<TotalFramesDB>" + TotalFramesDB.ToString() + "</TotalFramesDB>"; }
        }

        private string ArchiveKDBXML
        {
            get { return "<ArchiveKDB>" + ArchiveKDB.ToString() + "</ArchiveKDB>"; }
        }

        private string ArchiveFramesDBXML
        {
            get { return "<ArchiveFramesDB>" + ArchiveFramesDB.ToString() + "</ArchiveFramesDB>"; }
        }

        private string DriveLetterXML
        {
            get 
            {
                if (DriveLetter == "")
                    return "<DriveLetter />";
                else
                    return "<DriveLetter>" + DriveLetter + "</DriveLetter>"; 
            }
        }

        private string InactiveCountXML
        {
            get { return "<InactiveCount>" + InactiveCount.ToString() + "</InactiveCount>"; }
        }

        private string DriveEnabledINTXML
        {
            get { return "<Enabled>" + DriveEnabledINT.ToString() + "</Enabled>"; }
        }

        private string DriveActiveINTXML
        {
            get { return "<Active>" + DriveActiveINT.ToString() + "</Active>"; }
        }

        private string LastEnableUTCStringXML
        {
            // Uses the sortable "s" form from LastEnableUTCString, so an unset MinValue is written
            // as year 0001 at midnight rather than left out.
            get {  return "<LastEnableUTC>" + LastEnableUTCString + "</LastEnableUTC>"; }
        }

        private string LastInactiveUTCStringXML
        {
            get {  return "<LastInactiveUTC>" + LastInactiveUTCString + "</LastInactiveUTC>"; }
        }

        private string MinutesToLocalXML
        {
            get {  return "<MinutesToLocal>" + MinutesToLocal.ToString() + "</MinutesToLocal>"; }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRDriveData"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // Fixed order: size figures, then identity strings and temperature, the settings flag
            // and offset, both timestamps, and finally active, enabled and inactive count.
            get { return TotalCapacityXML + UsedKRealXML + UsedKDBXML + TotalFramesDBXML + ArchiveKDBXML + ArchiveFramesDBXML + DriveLetterXML + DriveModelXML + FirmwareRevXML + DriveTemperatureXML + ActiveEnableSetXML + MinutesToLocalXML + LastInactiveUTCStringXML + LastEnableUTCStringXML + DriveActiveINTXML + DriveEnabledINTXML + InactiveCountXML; }
        }

        
    }
}
