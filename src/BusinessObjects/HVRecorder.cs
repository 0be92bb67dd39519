/*
 * Holds one recorder's identity, login, timing, address and hardware details on top of the site
 * data in HVRSiteInfo. It emits them in two forms: the upper-case names on the attributes serve
 * XmlSerializer and DataContract, while XMLStringInternal appends one hand-built fragment per
 * field after the base fragment. String setters trim their input, and the address list lives in an
 * ArrayList that the array property copies in and out. IsEqual compares two instances field by
 * field, and GetLogEntriesForChangedData turns selected differences into informational CentralLog
 * rows. The port properties pass straight through to inherited single-port members.
 */
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;
using System;
using System.Collections.Generic;
 
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    ///<summary>
    ///This class represents the HVR record.  An HVR is defined as a device, such as our automated recorders, that records and catalogs video. 
    ///</summary>
    [XmlRoot("HVRECORDER")]
    public class HVRecorder : HVRSiteInfo
    {
        private string _dvrName = "";
        private ArrayList _dvrIPAddress = new ArrayList();
        private string _userName = "";
        private string _password = "";
        /// <summary>
        /// Default heartbeat interval in seconds when none is set; CameraUpdateMinutes defaults to
        /// 5.
        /// </summary>
        private int _heartbeatSeconds = 74;
        private int _cameraUpdateMinutes = 5;
        private string _version = "";
        private string _osName = "";
        private string _osversion = "";
        private string _osServicepack = "";
        private long _customPortNumber = 80;
        private bool _customPortNumberInUse = false;
        private bool _customPortNumberSupported = false;
        private string _baseManufacturer = "";
        private string _baseModel = "";
        /// <summary>
        /// Zero stands for unknown: MemoryMBXML writes no RAMMB element unless the value is above
        /// zero.
        /// </summary>
        private double _ramMB = 0.0;
        private string _cpuName = "";
        private string _biosVersion = "";

        public HVRecorder()
		{
        }

        /// <summary>
        /// Every string argument must be non-null because the setters call Trim on it, and ipAddr
        /// must be non-null for the loop. Addresses are appended in list order through
        /// AddTCPIPAddress.
        /// </summary>
        public HVRecorder(string hvrName, List<string> ipAddr, string username, string password, string hvrguid, int heartbeatsec)
        {
            this.HeartbeatSeconds = heartbeatsec;
            this.UserName = username;
            this.Password = password;
            this.DVRName = hvrName;
            this.HVRGuid = hvrguid;

            _dvrIPAddress = new ArrayList();

            foreach (string s in ipAddr)
            {
                this.AddTCPIPAddress(s);
            }
        }

        /// <summary>
        /// Copy constructor. The address list is rebuilt element by element, so later changes to
        /// either object's list do not reach the other. The camera update interval is copied
        /// as well.
        /// </summary>
        public HVRecorder(HVRecorder h)
            : base(h)
        {
            this.HVRGuid = h.HVRGuid;
            this.SerialNumber = h.SerialNumber;
            this.HeartbeatSeconds = h.HeartbeatSeconds;
            this.CameraUpdateMinutes = h.CameraUpdateMinutes;
            this.UserName= h.UserName;
            this.Password = h.Password;
            this.DVRName = h.DVRName;
            this.Version = h.Version;
            _dvrIPAddress = new ArrayList();
			this.OSName =  h.OSName;
			this.OSServicePack = h.OSServicePack;
			this.OSVersion = h.OSVersion;
            foreach (string s in h.DVRIPAddresses)
            {
                _dvrIPAddress.Add(s);
            }

            // The hardware setters skip nulls, so a null in the source leaves this object's empty
            // default in place.
            this.BaseManufacturer = h.BaseManufacturer;
            this.BaseModel = h.BaseModel;
            this.MemoryMB = h.MemoryMB;
            this.CPUName = h.CPUName;
            this.BIOSVersion = h.BIOSVersion;
        }

        /// <summary>
        /// The primary transport protocol is now TCP.  The property name is kept for compatibility and maps to the single port number.
        /// </summary>
        [XmlIgnore()]
        public long CustomPortNumber
        {
            get { return SinglePortNumber; }
            set { SinglePortNumber = value; }
        }

        /// <summary>
        /// The primary transport protocol is now TCP.  The property name is kept for compatibility and maps to the single port support flag.
        /// </summary>
        [XmlIgnore()]
        public bool IsCustomPortSupported
        {
            get { return IsSinglePortNumberSupported; }
            set { IsSinglePortNumberSupported = value; }
        }

        /// <summary>
        /// The primary transport protocol is now TCP.  The property name is kept for compatibility and maps to the single port in-use flag.
        /// </summary>
        [XmlIgnore()]
        public bool IsCustomPortInUse
        {
            get { return IsSinglePortInUse; }
            set { IsSinglePortInUse = value; }
        }

        [XmlElement("DVRNAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string DVRName
        {
            get { return this._dvrName; }
            // Trims surrounding whitespace on write, so " Lobby " is stored as "Lobby"; a null
            // value throws, as Trim is called on it. Version, the OS fields, UserName and Password
            // follow the same rule.
            set { this._dvrName = value.Trim(); }
        }

        [DataMember()]
        [XmlElement("VERSION", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Version
        {
            get { return this._version; }
            set { this._version = value.Trim(); }
        }

        /// <summary>
        /// The version of the Operating System that this application runs under.
        /// </summary>
        [XmlElement("OSVERSION", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string OSVersion
        {
            get { return this._osversion; }
            set { this._osversion = value.Trim(); }
        }

        /// <summary>
        /// The long version of the Operating System that the HVR is running.
        /// </summary>
        [DataMember()]
        [XmlElement("OSNAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string OSName
        {
            get { return this._osName; }
            set { this._osName = value.Trim(); }
        }

        /// <summary>
        /// The long description of the Operating Systems Service Pack
        /// </summary>
        [DataMember()]
        [XmlElement("OSSP", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string OSServicePack
        {
            get { return this._osServicepack; }
            set { this._osServicepack = value.Trim(); }
        }

        [XmlElement("USERNAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string UserName
        {
            get { return this._userName; }
            set { this._userName = value.Trim(); }
        }        

        [DataMember()]
        [XmlElement("PASSWORD", Form=XmlSchemaForm.Unqualified, DataType="string")]
        public string Password
        {
            get { return this._password; }
            set { this._password = value.Trim(); }
        }

        [DataMember()]
        [XmlElement("DVRIPADDRESSES")]
        public string[] DVRIPAddresses
        {
            // Returns a new array in list order; the ArrayList itself is never handed out.
            get
            {
                string[] ipArr = new string[this._dvrIPAddress.Count];

                this._dvrIPAddress.CopyTo(ipArr);

                return ipArr;
            }
            set
            {
                // A null array keeps the current addresses. Otherwise the list is cleared and
                // refilled in order, so an empty array removes them all.
                if (value != null)
                {
                    string[] strVals = (string[])value;

                    _dvrIPAddress.Clear();

                    foreach (string s in strVals)
                    {
                        this._dvrIPAddress.Add(s);
                    }
                }
            }
        }

        [DataMember()]
        [XmlElement("HEARTBEATSECONDS", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int HeartbeatSeconds
        {
            get { return this._heartbeatSeconds; }
            set { this._heartbeatSeconds = value; }
        }

        /// <summary>
        /// The time gap in minutes between camera info refreshsh
        /// </summary>
        [DataMember()]
        [XmlElement("CAMERAUPDATEMINUTES", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int CameraUpdateMinutes
        {
            get { return this._cameraUpdateMinutes; }
            set { this._cameraUpdateMinutes = value; }
        }

        [DataMember()]
        [XmlElement("BASEMFG", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string BaseManufacturer
        {
            get { return this._baseManufacturer; }
            set
            {
                // A null is ignored and the previous value kept; any other value is trimmed.
                // BaseModel and CPUName behave the same way.
                if (value != null)
                {
                    _baseManufacturer = value.Trim();
                }
            }
        }

        [XmlElement("BASEMDL", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string BaseModel
        {
            get { return this._baseModel; }
            set
            {
                if (value != null)
                {
                    _baseModel = value.Trim();
                }
            }
        }

        [DataMember()]
        [XmlElement("RAMMB", Form = XmlSchemaForm.Unqualified, DataType = "double")]
        public double MemoryMB
        {
            get { return this._ramMB; }
            set { this._ramMB = value; }
        }

        [DataMember()]
        [XmlElement("CPUN", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string CPUName
        {
            get { return this._cpuName; }
            set
            {
                if (value != null)
                {
                    _cpuName = value.Trim();
                }
            }
        }

        [XmlElement("BIOS", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string BIOSVersion
        {
            get { return this._biosVersion; }
            set
            {
                // Nulls are ignored like the other hardware fields, but the value is stored
                // without trimming.
                if (value != null)
                {
                    this._biosVersion = value;
                }
            }
        }

        #region Helper Methods

        /// <summary>
        /// Appends without checking for duplicates and returns the new index, e.g. 0 for the first
        /// address.
        /// </summary>
        public int AddTCPIPAddress(string tcpipAddress)
        {
            return this._dvrIPAddress.Add(tcpipAddress);
        }
                

        /// <summary>
        /// Is this a configured DVR or do we need more data
        /// </summary>
        [XmlIgnore()]
        public bool DVRInfoSet
        {
            get
            {
                // All three checks must pass: a name, at least one address and a serial number. An
                // empty string in either text field reports false.
                if (this.DVRName == "") return false;

                if (this._dvrIPAddress.Count == 0) return false;

                if (this.SerialNumber == "") return false;

                return true;
            }
        }

        /// <summary>
        /// Compares identity, site, login, timing, OS, address and port fields plus the central
        /// encryption flag; hardware fields such as BaseModel or MemoryMB are not compared. Throws
        /// if hvr is null.
        /// </summary>
        public bool IsEqual(HVRecorder hvr)
        {
            if (hvr.CameraUpdateMinutes != this.CameraUpdateMinutes) return false;
            if (hvr.DVRName != this.DVRName) return false;
            if (hvr.HeartbeatSeconds != this.HeartbeatSeconds) return false;
            if (hvr.HVRGuid != this.HVRGuid) return false;
            if (hvr.HVRSiteAddress != this.HVRSiteAddress) return false;
            if (hvr.HVRSiteName != this.HVRSiteName) return false;
            if (hvr.HVRStoreNumber != this.HVRStoreNumber) return false;
            if (hvr.OSName != this.OSName) return false;
            if (hvr.OSServicePack != this.OSServicePack) return false;
            if (hvr.OSVersion != this.OSVersion) return false;
            if (hvr.Password != this.Password) return false;
            if (hvr.SerialNumber != this.SerialNumber) return false;
            if (hvr.UserName != this.UserName) return false;
            if (hvr.Version != this.Version) return false;

            // The address check ignores order: with equal lengths, every address on each side must
            // appear on the other, so [a, b] equals [b, a]. Repeats are not counted, so [a, a, b]
            // and [a, b, b] also pass.
            if (hvr.DVRIPAddresses.Length != this.DVRIPAddresses.Length) return false;

            foreach (string s in hvr.DVRIPAddresses)
            {
                bool exists = false;
                foreach (string thisS in this.DVRIPAddresses)
                {
                    if (s == thisS)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists) return false;
            }

            foreach (string s in this.DVRIPAddresses)
            {
                bool exists = false;
                foreach (string hvrS in hvr.DVRIPAddresses)
                {
                    if (s == hvrS)
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists) return false;
            }

            // These read through to the inherited single-port members via the compatibility
            // properties.
            if (hvr.IsCustomPortInUse != this.IsCustomPortInUse) return false;
            if (hvr.IsCustomPortSupported != this.IsCustomPortSupported) return false;
            if (hvr.CustomPortNumber != this.CustomPortNumber) return false;

            if (hvr.IsCentralDataEncrypted != this.IsCentralDataEncrypted) return false;
                
            return true;
        }

        /// <summary>
        /// Every entry is an informational system-info log stamped with the current UTC time and
        /// attributed to SYSTEM.
        /// </summary>
        private CentralLog getCentralLogInstance(string changeDesc)
        {
            CentralLog cl = new CentralLog(CentralLogCategoryEnum2.Systeminfo, CentralLogTypeEnum2.Informational, changeDesc,
                "SYSTEM", DateTime.UtcNow, HVRLogEntryEnum2.SystemLog);

            return cl;
        }

        /// <summary>
        /// Treats compareMe as the new state and this object as the old one: each message quotes
        /// the value from compareMe, and the serial-number message also names the old value. Only
        /// name, site, store, serial and port fields are checked, so changes elsewhere yield no
        /// row, and an EventInfo with no rows comes back when nothing checked differs.
        /// </summary>
        public EventInfo GetLogEntriesForChangedData(HVRecorder compareMe)
        {
            EventInfo logsICanCreateFrom = new EventInfo();

            if (compareMe.DVRName != this.DVRName)
            {
                logsICanCreateFrom.AddEventInfoRow(this.getCentralLogInstance("DVR Name changed to " + compareMe.DVRName));
            }
            if (compareMe.HVRSiteAddress != this.HVRSiteAddress)
            {
                logsICanCreateFrom.AddEventInfoRow(this.getCentralLogInstance("HVR Site Address changed to " + compareMe.HVRSiteAddress));
            }
            if (compareMe.HVRSiteName != this.HVRSiteName)
            {
                logsICanCreateFrom.AddEventInfoRow(this.getCentralLogInstance("HVR Site Name changed to " + compareMe.HVRSiteName));
            }
            if (compareMe.HVRStoreNumber != this.HVRStoreNumber)
            {
                logsICanCreateFrom.AddEventInfoRow(this.getCentralLogInstance("HVR Store Number changed to " + compareMe.HVRStoreNumber));
            }
            if (compareMe.SerialNumber != this.SerialNumber)
            {
                logsICanCreateFrom.AddEventInfoRow(this.getCentralLogInstance("HVR Serial Number changed from " + this.SerialNumber + " to " + compareMe.SerialNumber));
            }
            // The port flag and the port number are logged separately, so turning the custom port
            // on with a new number adds two rows.
            if (compareMe.IsCustomPortInUse != this.IsCustomPortInUse)
            {
                if (compareMe.IsCustomPortInUse)
                {
                    logsICanCreateFrom.AddEventInfoRow(
                        this.getCentralLogInstance("HVR Configured to use custom port " + compareMe.CustomPortNumber.ToString()));
                }
                else
                {
                    logsICanCreateFrom.AddEventInfoRow(
                        this.getCentralLogInstance("HVR Configured to use BelriMex Standard TCP/IP ports"));
                }
            }

            if (compareMe.CustomPortNumber != this.CustomPortNumber)
            {
                logsICanCreateFrom.AddEventInfoRow(
                    this.getCentralLogInstance("HVR Configured to use use port " + compareMe.CustomPortNumber.ToString() + " from " + this.CustomPortNumber.ToString()));
            }
            return logsICanCreateFrom;

        }

        #endregion


        #region implementing XML Base
		#region Internal String
        private string HeartBeatSecondsXML
        {
            get { return "<HeartbeatSeconds>" + this.HeartbeatSeconds.ToString() + "</HeartbeatSeconds>"; }
        }

        private string CameraUpdateMinutesXML
        {
            get { return "<CameraUpdateMinutes>" + this.CameraUpdateMinutes.ToString() + "</CameraUpdateMinutes>"; }
        }

        private string DVRNameXML
        {
            get { return "<DVRName>" + XMLHelper.XMLFriendlyString(this.DVRName) + "</DVRName>"; }
        }

        private string UserNameXML
        {
            // Empty strings become self-closing tags; other values go through
            // XMLHelper.XMLFriendlyString. The Password, Version and OS fragments below follow the
            // same pattern.
            get { return (UserName == "") ? "<UserName />" : "<UserName>" + XMLHelper.XMLFriendlyString(this.UserName) + "</UserName>"; }
        }

        private string PasswordXML
        {
            get { return (Password == "") ? "<Password />" : "<Password>" + XMLHelper.XMLFriendlyString(this.Password) + "</Password>"; }
        }

        private string DVRIPAddressesXML
        {
            get
            {
                // Writes one DVRIPAddresses element per address in list order, each as stored; an
                // empty list gives a single self-closing tag.
                if (this._dvrIPAddress.Count > 0)
                {
                    string ipXML = "";

                    foreach (string s in this.DVRIPAddresses)
                    {
                        ipXML += "<DVRIPAddresses>" + s + "</DVRIPAddresses>";
                    }

                    return ipXML;
                }
                else
                {
                    return "<DVRIPAddresses />";
                }
            }
        }

        private string VersionXML
        {
            get { return (this.Version == "") ? "<Version />" : "<Version>" + XMLHelper.XMLFriendlyString(this.Version) + "</Version>"; }
        }

        private string OSVersionXML
        {
            get { return (this.OSVersion == "") ? "<OSVersion />" : "<OSVersion>" + XMLHelper.XMLFriendlyString(this.OSVersion) + "</OSVersion>"; }
        }

        private string OSNameXML
        {
            get { return (this.OSName == "") ? "<OSName />" : "<OSName>" + XMLHelper.XMLFriendlyString(this.OSName) + "</OSName>"; }
        }

        private string OSServicePackXML
        {
            get { return (this.OSServicePack == "") ? "<OSSP />" : "<OSSP>" + XMLHelper.XMLFriendlyString(this.OSServicePack) + "</OSSP>"; }
        }

        /// <summary>
        /// These hardware fragments test with string.IsNullOrEmpty and use the same tag names as
        /// their XmlElement attributes.
        /// </summary>
        private string BaseManufacturerXML
        {
            get { return (string.IsNullOrEmpty(this.BaseManufacturer)) ? "<BASEMFG />" : "<BASEMFG>" + XMLHelper.XMLFriendlyString(this.BaseManufacturer) + "</BASEMFG>"; }
        }

        private string BaseModelXML
        {
            get { return (string.IsNullOrEmpty(this.BaseModel)) ? "<BASEMDL />" : "<BASEMDL>" + XMLHelper.XMLFriendlyString(this.BaseModel) + "</BASEMDL>"; }
        }

        private string MemoryMBXML
        {
            // Formats with the invariant culture, so 2048.5 is written as 2048.5 on every machine
            // rather than with a local decimal comma. Zero or less writes nothing at all.
            get { return (this.MemoryMB > 0) ? "<RAMMB>" + this.MemoryMB.ToString(System.Globalization.CultureInfo.InvariantCulture) + "</RAMMB>" : ""; }
        }

        private string CPUNameXML
        {
            get { return (string.IsNullOrEmpty(this.CPUName)) ? "<CPUN />" : "<CPUN>" + XMLHelper.XMLFriendlyString(this.CPUName) + "</CPUN>"; }
        }

        private string BiosVersionXML
        {
            get { return (!string.IsNullOrEmpty(this.BIOSVersion)) ? "<BIOS>" + XMLHelper.XMLFriendlyString(this.BIOSVersion) + "</BIOS>" : "<BIOS />"; }
        }

		#endregion

		#endregion

		[XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "HVRecorder"; }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Fragment order: base output, then name, addresses, login, heartbeat, camera
                // interval, version, OS details and hardware. This override adds no port fragment
                // of its own.
                return base.XMLStringInternal + DVRNameXML + DVRIPAddressesXML + UserNameXML + PasswordXML +
                    HeartBeatSecondsXML + CameraUpdateMinutesXML + VersionXML + OSVersionXML + OSNameXML + OSServicePackXML+
                    BaseManufacturerXML + BaseModelXML + MemoryMBXML +CPUNameXML + BiosVersionXML;
            }
        }

        [XmlIgnore()]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRecorder; }
        }
        
    }
}
