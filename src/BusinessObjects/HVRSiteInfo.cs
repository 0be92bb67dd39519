/*
 * Extends the recorder base data with site details, monitoring switches, and company-name,
 * single-port and encryption settings for one recorder. Each boolean setting lives in one private
 * field reached through two properties. The integer form is marked for XmlSerializer and
 * DataContract, and any non-zero value means true. The bool form is marked XmlIgnore for use in
 * code. Text values are trimmed on assignment, and the single-port number rejects non-positive
 * input. XMLStringInternal appends every site element after the base fragment, and
 * GetBelriMexXMLType reports HVRSiteInfo as the object's kind.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// KnownType names the subclasses that DataContract serialization may meet in place of
    /// HVRSiteInfo.
    /// </summary>
    [KnownType(typeof(HVRHandShake))]
    [KnownType(typeof(HVRecorder))]
    [XmlRoot("HVRSITEINFO")]
    public class HVRSiteInfo : HVRBase
    {
        #region Constructors
        public HVRSiteInfo()
            : base()
        { }

        public HVRSiteInfo(string hvrguid, string serialnum)
            : base(hvrguid, serialnum)
        { }

        /// <summary>
        /// Passing the GUID through the two-argument base constructor validates it, so an invalid
        /// source GUID becomes empty in the copy.
        /// </summary>
        public HVRSiteInfo(HVRSiteInfo h)
            : base( h.HVRGuid, h.SerialNumber )
        {
            // The creation time and the options-support flag are not copied, so the copy carries
            // its own creation instant and false.
            this.HVRSiteAddress = h.HVRSiteAddress;
            this.HVRSiteName = h.HVRSiteName;
            this.HVRStoreNumber = h.HVRStoreNumber;
            this.UPSMonitor = h.UPSMonitor;
            this.AntivirusMonitor = h.AntivirusMonitor;
            // The offset and zone id are copied explicitly because the base constructor used here
            // leaves the local machine's values in place.
            this.MinToLocal = h.MinToLocal;
            this.TimeZoneID = h.TimeZoneID;
            this.IsCompanyNameSupported = h.IsCompanyNameSupported;
            this.CompanyNameOnHVR = h.CompanyNameOnHVR;
            this.IsSinglePortInUse = h.IsSinglePortInUse;
            this.IsSinglePortNumberSupported = h.IsSinglePortNumberSupported;
            // The port goes through its setter; a source value is always accepted because the
            // source's setter already kept it positive.
            this.SinglePortNumber = h.SinglePortNumber;
            this.IsVideoEncryptChangeSupported = h.IsVideoEncryptChangeSupported;
            this.IsVideoToCentralEncrypted = h.IsVideoToCentralEncrypted;
            this.IsCentralDataEncrypted = h.IsCentralDataEncrypted;
            // Encryption flags are copied through the bool properties, which share fields with
            // their INT counterparts, so the copy serializes the same 0 or 1 values.
            this.IsCentralSupportChangingEncryption = h.IsCentralSupportChangingEncryption;
        }
        #endregion

        #region Private Members
        private string _hvrSiteName = "";
        private string _hvrSiteAddress = "";
        private string _hvrStoreNumber = "";
        /// <summary>
        /// Monitoring defaults on and data-to-central encryption defaults on; every other flag
        /// starts off.
        /// </summary>
        private bool _monitorUPS = true;
        private bool _monitorAntivirus = true;
        private bool _companyNameSupported = false;
        private string _companyName = "";
        private bool _isSinglePortSupported = false;
        private bool _isSinglePortInUse = false;
        /// <summary>
        /// The port defaults to 80, and because the setter drops non-positive values, it is always
        /// positive.
        /// </summary>
        private Int64 _singlePortNumber = 80;
        private bool _isVideoToCentralEncrypted = false;
        private bool _isDataToCentralEncrypted = true;
        private bool _isEncryptChangeSupported = false;
        private bool _centralSupportsChaningEncryption = false;
        #endregion

        #region Public Properties
        /// <summary>
        /// XmlSerializer and DataContract read and write the properties marked in this region; the
        /// hand-built string in XMLStringInternal is produced separately.
        /// </summary>
        [DataMember]
        [XmlElement("HVRSITENAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRSiteName
        {
            get { return this._hvrSiteName; }
            // Trimmed on assignment; a null value throws, as in every string setter of this class.
            set { this._hvrSiteName = value.Trim(); }
        }

        [DataMember]
        [XmlElement("HVRADDR", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRSiteAddress
        {
            get { return this._hvrSiteAddress; }
            set { this._hvrSiteAddress = value.Trim(); }
        }

        [DataMember]
        [XmlElement("HVRSTORENUM", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRStoreNumber
        {
            get { return this._hvrStoreNumber; }
            set { this._hvrStoreNumber = value.Trim(); }
        }

        [DataMember]
        [XmlElement("UPS", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int UPSMonitorINT
        {
            get
            {
                // Serialized as 1 or 0. On read, any non-zero value counts as monitoring on, so 2
                // becomes 1 when written back.
                if (this._monitorUPS)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (value == 0)
                {
                    this._monitorUPS = false;
                }
                else
                {
                    this._monitorUPS = true;
                }
            }
        }

        [DataMember]
        [XmlElement("ANTIVIRUS", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int AntivirusMonitorINT
        {
            get
            {
                if (this._monitorAntivirus)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (value == 0)
                {
                    this._monitorAntivirus = false;
                }
                else
                {
                    this._monitorAntivirus = true;
                }
            }
        }

        [DataMember]
        [XmlElement("CNOK", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 CompanyNameSupportedINT
        {
            get { return this._companyNameSupported == false ? 0 : 1; }
            // Same int-to-bool mapping as the monitoring flags: 0 is false and everything else is
            // true.
            set { this._companyNameSupported = value == 0 ? false : true; }
        }

        [DataMember]
        [XmlElement("CONAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string CompanyNameOnHVR
        {
            get { return this._companyName; }
            set { this._companyName = value.Trim(); }
        }

        [DataMember]
        [XmlElement("SPORTOK", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 SinglePortSupportedINT
        {
            get { return this._isSinglePortSupported == false ? 0 : 1; }
            set { this._isSinglePortSupported = value == 0 ? false : true; }
        }

        [DataMember]
        [XmlElement("SPORTUSED", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 SinglePortInUseINT
        {
            get { return this._isSinglePortInUse == false ? 0 : 1; }
            // Whether single-port is in use is kept apart from whether it is supported; nothing
            // here ties the two together.
            set { this._isSinglePortInUse = value == 0 ? false : true; }
        }
        
        [DataMember]
        [XmlElement("SPORTNUM", Form = XmlSchemaForm.Unqualified, DataType = "long")]
        public Int64 SinglePortNumber
        {
            get { return this._singlePortNumber; }
            // Zero and negative values are ignored and the previous port is kept; for example,
            // assigning -1 after 8080 leaves 8080.
            set { if (value > 0) { this._singlePortNumber = value; } }
        }

        [DataMember]
        [XmlElement("VCRYPT", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 VideoToCentralEncryptedINT
        {
            get { return this._isVideoToCentralEncrypted == false ? 0 : 1; }
            set { this._isVideoToCentralEncrypted = value == 0 ? false : true; }
        }

        [DataMember]
        [XmlElement("VCRYPTOK", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 VideoEncryptChangeSupportedINT
        {
            get { return this._isEncryptChangeSupported == false ? 0 : 1; }
            set { this._isEncryptChangeSupported = value == 0 ? false : true; }
        }

        [DataMember]
        [XmlElement("CDATENC", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 CentralDataIsEncryptedINT
        {
            get { return this._isDataToCentralEncrypted == false ? 0 : 1; }
            // Shares its field with IsCentralDataEncrypted; because the default is true, a freshly
            // built object reports 1 here.
            set { this._isDataToCentralEncrypted = value == 0 ? false : true; }
        }
        
        [DataMember]
        [XmlElement("CENTRALCHANGEENCRYPT", Form = XmlSchemaForm.Unqualified, DataType="int")]
        public Int32 CentralSupportsChangingEncryptionINT
        {
            get { return this._centralSupportsChaningEncryption == false ? 0 : 1; }
            set { this._centralSupportsChaningEncryption = value == 0 ? false : true; }
        }
        #endregion

        /// <summary>
        /// The bool views below share fields with the integer properties above, so setting either
        /// form changes both.
        /// </summary>
        [XmlIgnore]
        public bool IsCentralSupportChangingEncryption
        {
            get { return this._centralSupportsChaningEncryption; }
            set { this._centralSupportsChaningEncryption = value; }
        }

        [XmlIgnore]
        public bool IsCentralDataEncrypted
        {
            get { return this._isDataToCentralEncrypted; }
            set { this._isDataToCentralEncrypted = value; }
        }

        [XmlIgnore]
        public bool IsVideoToCentralEncrypted
        {
            get { return this._isVideoToCentralEncrypted; }
            set { this._isVideoToCentralEncrypted = value; }
        }

        [XmlIgnore]
        public bool IsVideoEncryptChangeSupported
        {
            get { return this._isEncryptChangeSupported; }
            set { this._isEncryptChangeSupported = value; }
        }

        [XmlIgnore]
        public bool IsSinglePortInUse
        {
            get { return this._isSinglePortInUse; }
            set { this._isSinglePortInUse = value; }
        }

        [XmlIgnore]
        public bool IsSinglePortNumberSupported
        {
            get { return this._isSinglePortSupported; }
            set { this._isSinglePortSupported = value; }
        }

        [XmlIgnore]
        public bool IsCompanyNameSupported
        {
            get { return this._companyNameSupported; }
            set { this._companyNameSupported = value; }
        }

        #region Not exported Methods
        /// <summary>
        /// Bool view of the UPS field that UPSMonitorINT serializes.
        /// </summary>
        [XmlIgnore]
        public bool UPSMonitor
        {
            get
            {
                return this._monitorUPS;
            }
            set
            {
                this._monitorUPS = value;
            }
        }

        /// <summary>
        /// Bool view of the antivirus field that AntivirusMonitorINT serializes.
        /// </summary>
        public bool AntivirusMonitor
        {
            get
            {
                return this._monitorAntivirus;
            }
            set
            {
                this._monitorAntivirus = value;
            }
        }

        [XmlIgnore]        
        public override string XMLClassTag
        {
            get
            {
                return "HVRSiteInfo";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Base elements come first, then the site elements in the listed order, with each
                // flag written as 0 or 1.
                return base.XMLStringInternal +
                    HVRSiteNameXML +
                    HVRSiteAddressXML +
                    HVRStoreNumberXML +
                    UPSMonitorINTXML +
                    AntivirusMonitorINTXML +
                    CompanyNameSupportedINTXML +
                    CompanyNameOnHVRXML +
                    SinglePortSupportedINTXML +
                    SinglePortInUseINTXML +
                    SinglePortNumberXML +
                    VideoToCentralEncryptedINTXML +
                    VideoEncryptChangeSupportedINTXML +
                    CentralDataIsEncryptedINTXML +
                    CentralSupportsChangingEncryptionINTXML;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                // Overrides the base value so this object reports the HVRSiteInfo kind.
                return BelrimexXMLType.HVRSiteInfo;
            }
        }

        // XML functions
        private string CentralSupportsChangingEncryptionINTXML
        {
            // Integer flags are written through their INT properties, so each appears as 0 or 1.
            get { return "<CENTRALCHANGEENCRYPT>" + this.CentralSupportsChangingEncryptionINT.ToString() + "</CENTRALCHANGEENCRYPT>"; }
        }
        private string CentralDataIsEncryptedINTXML
        {
            get { return "<CDATENC>" + this.CentralDataIsEncryptedINT.ToString() + "</CDATENC>"; }
        }
        private string VideoEncryptChangeSupportedINTXML
        {
            get { return "<VCRYPTOK>" + this.VideoEncryptChangeSupportedINT.ToString() + "</VCRYPTOK>"; }
        }        
        private string VideoToCentralEncryptedINTXML
        {
            get { return "<VCRYPT>" + this.VideoToCentralEncryptedINT.ToString() + "</VCRYPT>"; }
        }
        private string SinglePortNumberXML
        {
            // Written from the property, so it is always a positive number, and 80 unless changed.
            get { return "<SPORTNUM>" + this.SinglePortNumber.ToString() + "</SPORTNUM>"; }
        }
        private string SinglePortInUseINTXML
        {
            get { return "<SPORTUSED>" + this.SinglePortInUseINT.ToString() + "</SPORTUSED>"; }
        }        
        private string SinglePortSupportedINTXML
        {
            get { return "<SPORTOK>" + this.SinglePortSupportedINT.ToString() + "</SPORTOK>"; }
        }
        private string CompanyNameOnHVRXML
        {
            get
            {
                // Unlike the other text elements, the company name always gets an open and close
                // pair, even when empty.
                string val = XMLHelper.XMLFriendlyString(this.CompanyNameOnHVR);
                return "<CONAME>" + val + "</CONAME>";
            }
        }

        private string CompanyNameSupportedINTXML
        {
            get { return "<CNOK>" + this.CompanyNameSupportedINT.ToString() + "</CNOK>"; }
        }        
        private string UPSMonitorINTXML
        {
            get { return "<UPS>" + this.UPSMonitorINT.ToString() + "</UPS>"; }
        }

        private string AntivirusMonitorINTXML
        {
            // Tags such as UPS and SPORTNUM match the XmlElement names, while others such as
            // AntiVirus, HVRSiteName and HVRAddr differ in spelling or case. The two serialized
            // forms therefore use different element names.
            get { return "<AntiVirus>" + this.AntivirusMonitorINT.ToString() + "</AntiVirus>"; }
        }
        
        private string HVRStoreNumberXML
        {
            get
            {
                // Empty fields are written as self-closing elements; non-empty text goes through
                // XMLHelper.XMLFriendlyString first.
                if (this.HVRStoreNumber == "")
                {
                    return "<HVRStoreNum />";
                }
                else
                {
                    string val = XMLHelper.XMLFriendlyString(this.HVRStoreNumber);
                    return "<HVRStoreNum>" + val + "</HVRStoreNum>";
                }
            }
        }
        private string HVRSiteAddressXML
        {
            get
            {
                if (this.HVRSiteAddress == "")
                {
                    return "<HVRAddr />";
                }
                else
                {
                    string val = XMLHelper.XMLFriendlyString(this.HVRSiteAddress);
                    return "<HVRAddr>" + val + "</HVRAddr>";
                }
            }
        }
        private string HVRSiteNameXML
        {
            get 
            {
                // The setter trims on assignment, so a whitespace-only name is stored as empty and
                // produces the self-closing tag.
                if (this.HVRSiteName == "")
                {
                    return "<HVRSiteName />";
                }
                else
                {
                    string val = XMLHelper.XMLFriendlyString(HVRSiteName);
                    return "<HVRSiteName>" + val + "</HVRSiteName>";
                }
            }
        }
        #endregion
    }
}
