/*
 * Defines two XML business objects. HVRUsage records video storage totals, a minutes value and two
 * oldest-video timestamps. Each timestamp lives in one DateTime field that is exposed both as a
 * DateTime and as the string the serializer reads and writes. HVRListRecorder holds a recorder's
 * store, site, login, port setting and list of addresses, with int properties mirroring its
 * boolean flags for the wire. Each class builds its own XML by appending private fragments to
 * base.XMLStringInternal. Their setters trim text, filter addresses, or ignore unparsable or
 * out-of-range input.
 */
using System;
using System.Collections;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;

using System.Runtime.Serialization;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
	/// <summary>
	/// Usage information on HVR
	/// </summary>
	[XmlRoot("HVRUSAGE")]
	public class HVRUsage : BelriMex.BusinessObjects.HVRBase
	{
        private decimal _totalVideoSize = 0;
        [DataMember]
        [XmlElement("TOTALVIDEOSIZE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "decimal")]
        public decimal TotalVideoSize
        {
            get { return _totalVideoSize; }
            set { _totalVideoSize = value; }
        }
        private decimal _archiveTotalVideoSize = 0;
        [DataMember]
        [XmlElement("ARCHIVETOTALVIDEOSIZE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "decimal")]
        public decimal ArchiveTotalVideoSize
        {
            get { return _archiveTotalVideoSize; }
            set { _archiveTotalVideoSize = value; }
        }
        private int _minToLocal = 0;
        [DataMember]
        [XmlElement("MINUTESTOLOCAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinutesToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        /// <summary>
        /// DateTime.MinValue marks an unset timestamp. Through the string property it reads as
        /// 0001-01-01T00:00:00.
        /// </summary>
        private DateTime _oldestVideo = DateTime.MinValue;
        [DataMember]
        [XmlElement("OLDESTVIDEOUTC", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string OldestVideoUTCString
        {
            // Written in the sortable format, which TryParse reads back under any culture.
            get { return _oldestVideo.ToString("s"); }
            // Text that TryParse rejects, including null, is ignored and the previous value is
            // kept, so a bad element cannot reset the field.
            set 
            {
                DateTime outDate;
                if(DateTime.TryParse(value, out outDate))
                {
                    _oldestVideo = outDate;
                }
            }
        }
        private DateTime _archiveOldestVideo = DateTime.MinValue;
        [DataMember]
        [XmlElement("ARCHIVEOLDESTVIDEOUTC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string ArchiveOldestVideoUTCString
        {
            get { return _archiveOldestVideo.ToString("s"); }
            // Follows the same rule as OldestVideoUTCString: unparsable text leaves
            // ArchiveOldestVideo unchanged.
            set
            {
                DateTime outDate;
                if (DateTime.TryParse(value, out outDate))
                {
                    _archiveOldestVideo = outDate;
                }
            }
        }

        /// <summary>
        /// Shares _oldestVideo with OldestVideoUTCString. XmlIgnore keeps the serializer on the
        /// string form only.
        /// </summary>
        [XmlIgnore]
        public DateTime OldestVideo
        {
            get { return _oldestVideo; }
            set { _oldestVideo = value; }
        }
        [XmlIgnore]
        public DateTime ArchiveOldestVideo
        {
            get { return _archiveOldestVideo; }
            set { _archiveOldestVideo = value; }
        }

        #region overrides
        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {

                // The element names written here, such as TotalVideoSize and OldestVideoUTC,
                // differ from the XmlElement names on the properties, such as TOTALVIDEOSIZE and
                // OLDESTVIDEOUTC. Text from this path and from XmlSerializer therefore uses
                // different tags for the same values. The order is base content, the two sizes,
                // minutes, then the two timestamps.
                string mystring = base.XMLStringInternal +
                                            TotalVideoSizeXML +
                                            ArchiveVideoSizeXML +
                                            MinutesToLocalXML +
                                            OldesVideoUTCXML +
                                            ArchiveOldestVideoUTCXML;
                return mystring;
            }
        }
        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "HVRUsage";
            }
        }
        [XmlIgnore()]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRUsage; }
        }
        #endregion
		#region constructors
		public HVRUsage()
		{
				
		}

        /// <summary>
        /// Passes both identifiers to the HVRBase constructor. All usage values start at zero or
        /// DateTime.MinValue.
        /// </summary>
        public HVRUsage(string HVRGuid, string HVRSerialNumber)
            : base(HVRGuid, HVRSerialNumber)
		{
				
		}
		#endregion



        #region Protected Local XML Fragment
        private string TotalVideoSizeXML
        {
            get
            {
                // decimal.ToString uses the current culture, so the decimal separator in this
                // fragment follows the thread's culture.
                return "<TotalVideoSize>" + TotalVideoSize.ToString() + "</TotalVideoSize>";
            }
        }
        private string ArchiveVideoSizeXML
        {
            get
            {
                return "<ArchiveTotalVideoSize>" + ArchiveTotalVideoSize.ToString() + "</ArchiveTotalVideoSize>";
            }
        }
        private string MinutesToLocalXML
        {
            get
            {
                return "<MinutesToLocal>" + MinutesToLocal.ToString() + "</MinutesToLocal>";
            }
        }
        private string OldesVideoUTCXML
        {
            get
            {
                // Reuses the string property, so the timestamp is written in the same sortable
                // form the serializer uses.
                return "<OldestVideoUTC>" + OldestVideoUTCString + "</OldestVideoUTC>";
            }
        }
        private string ArchiveOldestVideoUTCXML
        {
            get
            {
                return "<ArchiveOldestVideoUTC>" + ArchiveOldestVideoUTCString + "</ArchiveOldestVideoUTC>";
            }
        }
        #endregion
	}

	/// <summary>
	/// HVR List Recorder
	/// </summary>
	/// 

    [XmlRoot("HVRLREC")]
    [DataContract()]
	public class HVRListRecorder : BelriMexXMLBase, IHVRListRecorder, IClassXML
	{
		#region internal properties
        private string _dvrUserName = "";
        private string _dvrUserPassword = "";
        private string _storeNumber = "";
        private string _siteName = "";
        private bool _userIsAdmin = false;
        private bool _customPortInUse = false;
        /// <summary>
        /// The port defaults to 80. Because the setter drops values of zero or below, it cannot
        /// become non-positive.
        /// </summary>
        private long _customPortNumber = 80;
        /// <summary>
        /// Holds the address strings. The DVRIPAddresses accessors, AddTCPIPAddress and
        /// HasMultipleIPAddresses all recreate the list when it is null.
        /// </summary>
        private ArrayList _dvrIPAddress = new ArrayList();

        [DataMember()]
        [XmlElement("ADDR")]
        public string[] DVRIPAddresses
        {
            // Returns a fresh array copied from the list, so changing the returned array does not
            // change the recorder.
            get
            {
                if (_dvrIPAddress == null)
                {
                    _dvrIPAddress = new System.Collections.ArrayList();
                }
                string [] myArray = new string[_dvrIPAddress.Count];
                _dvrIPAddress.CopyTo(myArray);
                return myArray;
            }
            set
            {
                // A null value is ignored and the current addresses stay. Otherwise the list is
                // cleared and refilled in array order, without the trimming, blank check or
                // duplicate check that AddTCPIPAddress applies.
                if (value != null)
                {
                    string[] tempArray = (string[])value;
                    if (_dvrIPAddress == null)
                    {
                        _dvrIPAddress = new System.Collections.ArrayList();
                    }
                    _dvrIPAddress.Clear();
                    foreach (string val in tempArray)
                    {
                        _dvrIPAddress.Add(val);
                    }
                }
            }
        }
        [XmlElement("SNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string StoreNumber
        {
            get { return _storeNumber; }
            set { _storeNumber = value; }
        }
        [DataMember()]
        [XmlElement("SITE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string SiteName
        {
            get { return _siteName; }
            // Trimmed on set, so the blank test in SiteNameXML only ever sees empty text. The
            // value must not be null, because Trim is called on it.
            set { _siteName = value.Trim(); }
        }

        [XmlIgnore()]
        public bool IsUserAdmin
        {
            get { return _userIsAdmin; }
            set { _userIsAdmin = value; }
        }
        [XmlElement("SPORTUSED", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember()]
        public int SinglePortInUseINT
        {
            // This is the wire form of IsCustomPortInUse. It writes 1 or 0, and reads any nonzero
            // value, such as 2 or -1, as true, which then writes back as 1.
            get { return _customPortInUse ? 1 : 0; }
            set { _customPortInUse = (value == 0 ? false : true); }
        }

        [XmlIgnore()]
        public bool IsCustomPortInUse
        {
            get { return _customPortInUse; }
            set { _customPortInUse = value; }
        }
        [XmlElement("SPORTNUM", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        [DataMember]
        public long CustomPortNumber
        {
            get { return _customPortNumber; }
            set
            {
                // A zero or negative port is dropped silently and the previous number stays, which
                // is 80 by default.
                if (value > 0)
                {
                    _customPortNumber = value;
                }
            }
        }
        [DataMember]
        [XmlElement("USR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string UserName
        {
            get { return _dvrUserName; }
            set { _dvrUserName = value.Trim(); }
        }
        [XmlElement("PAS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember]
        public string Password
        {
            get { return _dvrUserPassword; }
            set { _dvrUserPassword = value; }
        }
        [DataMember()]
        [XmlElement("ADM",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int UserAdminINT
        {
            // Uses the same 1/0 mapping as SinglePortInUseINT. Because IsUserAdmin is XmlIgnore,
            // the admin flag reaches XML only through ADM.
            get { return _userIsAdmin == true ? 1 : 0; }
            set { _userIsAdmin = (value == 0 ? false : true); }
        }
	    #endregion
		#region internal methods
        public void AddTCPIPAddress(string ip)
        {
            if (_dvrIPAddress == null)
            { _dvrIPAddress = new ArrayList(); }

            // The address is trimmed before each comparison and before it is stored, so blank or
            // whitespace-only input adds nothing.
            bool addIfNotInList = (ip.Trim() != "");
            if (addIfNotInList)
            {
                foreach (string dvrIP in _dvrIPAddress)
                {
                    // The comparison is exact and ordinal: an entry already present is not added
                    // again, but the same text in different case would be.
                    if (dvrIP == ip.Trim())
                    {
                        addIfNotInList = false;
                        break;
                    }
                }
            
                if (addIfNotInList)
                {
                    _dvrIPAddress.Add(ip.Trim());
                }
            }
        }

        public bool HasMultipleIPAddresses()
        {
            if (_dvrIPAddress == null)
            {
                _dvrIPAddress = new ArrayList();
            }
            // Zero or one address gives false.
            return _dvrIPAddress.Count > 1;
        }
		#endregion
		#region overrides
        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "HVRLREC";
            }
        }
        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                //Bring in the autogenerated pieces
                return base.XMLStringInternal + SiteNameXML + StoreNumberXML + DVRIPAddressesXML + SinglePortInUseINTXML + CustomPortNumberXML + UserNameXML + PasswordXML + UserAdminINTXML;
            }
        }

        #endregion

        #region Protected Local XML Fragment

        private string UserAdminINTXML
        {
            get
            {
                return "<ADM>" + UserAdminINT.ToString() + "</ADM>";
            }
        }
        private string PasswordXML
        {
            get
            {
                //this may contain xml that can break us
                return "<PAS>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(Password) + "</PAS>";
            }
        }
        private string UserNameXML
        {
            get
            {
                //this may contain xml that can break us
                return "<USR>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(UserName) + "</USR>";
            }
        }
        private string SinglePortInUseINTXML
        {
            get
            {
                return "<SPORTUSED>" + SinglePortInUseINT.ToString() + "</SPORTUSED>";
            }
        }
        private string CustomPortNumberXML
        {
            get
            {
                return "<SPORTNUM>" + CustomPortNumber.ToString() + "</SPORTNUM>";
            }
        }
        private string SiteNameXML
        {
            get
            {
                //this may contain xml that can break us
                if (SiteName.Trim() == "")
                {
                    return "<SITE />";
                }
                else
                {
                    return "<SITE>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(SiteName) + "</SITE>";
                }
            }
        }
        private string StoreNumberXML
        {
            get
            {
                //this may contain xml that can break us
                return "<SNUM>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(StoreNumber) + "</SNUM>";
            }
        }
        
        private string DVRIPAddressesXML
        {
            get
            {
                // With no addresses nothing is written, not even an empty element. Otherwise one
                // ADDR element is written per address, in list order.
                if (_dvrIPAddress.Count > 0)
                {
                    string res = "";
                    string[] ips = DVRIPAddresses;
                    foreach (string ip in ips)
                    {
                        res += "<ADDR>" + ip + "</ADDR>";
                    }
                    return res;
                }
                else
                {
                    return "";
                }
            }
        }
        #endregion

        #region constructors
        public HVRListRecorder()
        {
        }
        /// <summary>
        /// Copies through the setters, so SiteName and UserName are trimmed again. The address list
        /// is rebuilt as a new ArrayList, so later changes to either object's addresses do not
        /// affect the other.
        /// </summary>
        public HVRListRecorder(HVRListRecorder copyMe)
        {
            StoreNumber = copyMe.StoreNumber;
            SiteName = copyMe.SiteName;
            IsCustomPortInUse = copyMe.IsCustomPortInUse;
            CustomPortNumber = copyMe.CustomPortNumber;
            IsUserAdmin = copyMe.IsUserAdmin;
            UserName = copyMe.UserName;
            Password = copyMe.Password;

            _dvrIPAddress = new ArrayList();
            foreach (var val in copyMe.DVRIPAddresses)
            {
                _dvrIPAddress.Add(val);
            }

        }
        #endregion
    }
}
