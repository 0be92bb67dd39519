/*
 * Defines message objects that travel as XML: a handshake with site data, an OK flag and a
 * message; a device-status request carrying one integer property; a transaction envelope that
 * pairs two IDs with a CICommData block and a typed package; and DVR event records, including
 * signal-loss events with one entry per camera. Each type can reach XML in two ways: through
 * serializer attributes (XmlSerializer and DataContract), and through a hand-built string from
 * XMLStringInternal. The handshake and DVR event types append their own elements after the base
 * class's. The transaction class works in both directions. It can parse an XmlNode or a string
 * into IDs, CICommData and a package object through BelriMexXMLFactory. It can also build and
 * cache its XML lazily from parts it was given. Integer and tick properties mirror bool and
 * DateTime fields so they serialize as plain numbers.
 */
namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// Handshake message that inherits site fields from HVRSiteInfo and adds an OK flag and a
    /// trimmed message; XMLStringInternal writes both after the base's elements.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("HVRHANDSHAKE")]
    public class HVRHandShake : HVRSiteInfo
    {
        /// <summary>
        /// Single store behind both HandShakeOK and HandShakeOKINT, so the bool and integer views
        /// always agree.
        /// </summary>
        private bool _handshakeOK;

        /// <summary>
        /// Custom IntValue for HandShake OK
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.Xml.Serialization.XmlElement("HANDSHAKEOKINT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int HandShakeOKINT
        {
            // Integer form of the flag used by the serializers: false reads as 0 and true as 1.
            get
            {
                if (_handshakeOK == false)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            set
            {
                // Any nonzero value counts as true, so writing 2 and reading back yields 1; only 0
                // clears the flag.
                if (value == 0)
                {
                    _handshakeOK = false;
                }
                else
                {
                    _handshakeOK = true;
                }
            }
        }

        /// <summary>
        /// The setter trims, so a value read back can be shorter than the one written, and a null
        /// value makes Trim throw NullReferenceException. The field starts as an empty string,
        /// which MessageXML writes as a self-closing element.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.Xml.Serialization.XmlElement("MESSAGE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value.Trim();
            }
        }

        /// <summary>
        /// XmlIgnore keeps this bool out of XmlSerializer output; the HANDSHAKEOKINT integer
        /// carries the same value instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool HandShakeOK
        {
            get
            {
                return _handshakeOK;
            }
            set
            {
                _handshakeOK = value;
            }
        }

        // END PROPERTIES ****************************

        private string _message = "";

        // CONSTRUCTORS ******************************

        public HVRHandShake() : base()
        {

        }

        /// <summary>
        /// Runs the parameterless base constructor first, then sets SerialNumber through the
        /// inherited property, so no GUID is supplied on this path.
        /// </summary>
        public HVRHandShake(string serialNum) : base()
        {
            this.SerialNumber = serialNum;
        }

        /// <summary>
        /// The base constructor takes the GUID first and the serial second, which is the reverse of
        /// this constructor's parameter order.
        /// </summary>
        public HVRHandShake(string serialNum, string hvrGuid) : base(hvrGuid, serialNum)
        {

        }

        /// <summary>
        /// Guid.ToString() gives the hyphenated 36-character form in lowercase; ToUpper turns it
        /// into the uppercase form that DVREventInfoBase.HVRGuid also keeps.
        /// </summary>
        public HVRHandShake(string serialNum, System.Guid hvrGuid) : base(hvrGuid.ToString().ToUpper(), serialNum)
        {
            
        }

        /// <summary>
        /// After base(h), copies the site fields and the handshake fields explicitly. Message goes
        /// through its setter again, so the copy is re-trimmed.
        /// </summary>
        public HVRHandShake(HVRHandShake h) : base(h)
        {
            this.HVRSiteAddress = h.HVRSiteAddress;
            this.HVRSiteName = h.HVRSiteName;
            this.HVRStoreNumber = h.HVRStoreNumber;
            this.HandShakeOK = h.HandShakeOK;
            this.Message = h.Message;
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "HVRHandShake";
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Order is fixed: the base elements come first, then the flag, then the message.
                return base.XMLStringInternal + HandShakeOKINTXML + MessageXML;
            }
        }

        private string HandShakeOKINTXML
        {
            get
            {
                // Writes the 0 or 1 integer rather than the bool text, so true produces
                // "<HandShakeOKINT>1</HandShakeOKINT>".
                return "<HandShakeOKINT>" + HandShakeOKINT.ToString() + "</HandShakeOKINT>";
            }
        }

       private string MessageXML
       {
           get
           {
               // An empty message gives a self-closing element. Any other text passes through
               // XMLFriendlyString before it is placed between the tags.
               if (Message == "")
               {
                   return "<Message />";
               }
               else
               {
                   return "<Message>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(Message) + "</Message>";
               }
           }
       }

        [System.Xml.Serialization.XmlIgnore()]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRHandShake; }
        }

    }

    /// <summary>
    /// Request for a single device property, held as an int but exposed to XmlSerializer as a
    /// string element.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("GETDEVICESTATUS")]
    public class GetDeviceStatus : BelriMexXMLBase
    {
        private int _deviceProperty;

        [System.Xml.Serialization.XmlElement("DEVICEPROPERTY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string DeviceProperty
        {
            get
            {
                return _deviceProperty.ToString();
            }
            // int.Parse accepts surrounding whitespace, so " 12 " stores 12 and reads back as
            // "12". Non-numeric text throws FormatException, out-of-range text throws
            // OverflowException and null throws ArgumentNullException.
            set
            {
                _deviceProperty = int.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Writes only the property element; unlike the handshake, this output does not
                // include base.XMLStringInternal.
                return DevicePropertyXML;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "GetDeviceStatus"; }
        }

        /// <summary>
        /// Leaves the property at 0 until DeviceProperty is set.
        /// </summary>
        public GetDeviceStatus() : base() { }

        public GetDeviceStatus(int deviceProperty) : base()
        {
            _deviceProperty = deviceProperty;
        }

        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.GetDeviceStatus; }
        }

        // INTERNAL PROPERTIES FOR XML OUTPUT *****
        private string DevicePropertyXML
        {
            get
            {
                return "<DeviceProperty>" + _deviceProperty.ToString() + "</DeviceProperty>";
            }
        }

    }

    /// <summary>
    /// Envelope holding TransactionID, TransID, a CICommData block and a package object, with three
    /// ways in. The node constructor parses its children directly. The string constructor
    /// normalizes case, wraps, loads and then parses. The parts constructor only stores objects,
    /// and their XML is built the first time XMLStringInternal or FullXMLTransaction is read.
    /// </summary>
    public class BelriMexXMLTransaction : BelriMexXMLBase
        , BelriMex.API.Interfaces.BusinessObjects.IBelriMexXMLTransaction
    {
        // MEMBER VARIABLES *******************************
        private string _fullTransactionString = "";
        /// <summary>
        /// The TRANSACTION element itself. It is either passed in, taken as the first child of a
        /// loaded document, or built lazily from the parts.
        /// </summary>
        private System.Xml.XmlNode _fullXMLTransaction;
        /// <summary>
        /// Text that actually gets loaded as XML: element names are uppercased, except when the
        /// package is an HVR list, whose case is kept.
        /// </summary>
        private System.String _processedfullTransactionString = "";
        private System.String _transactionIDString = "";
        private System.String _transIDstring = "";
        private CICommData _ciCommData;
        /// <summary>
        /// Raw inner XML of the PACKAGE element as parsed. It is used to detect the package type
        /// and as fallback output when no package object exists.
        /// </summary>
        private System.String _packageXML = "";
        private BelriMexXMLBase _ciPackage;
        
        public override string XMLStringInternal
        {
            get
            {
                // The string is built only while the cache is empty, so changes to the IDs or
                // parts after the first read are not reflected. The node and string constructors
                // leave this field empty, so the first read rebuilds it from the parsed parts.
                if (_fullTransactionString == "")
                {
                    this.PopulateTransactionXMLString();
                }
                return _fullTransactionString;
            }
        }

        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Transaction; }
        }

        public System.Xml.XmlNode FullXMLTransaction
        {
            get
            {
                // Only the parts constructor reaches this lazy path; the other two constructors
                // set the node while they are being constructed.
                if (_fullXMLTransaction == null)
                {
                    this.PopulateTransactionXMLNode();
                }
                return _fullXMLTransaction;
            }
        }

        public object GetPackageObject()
        {
            BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType result = BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Unknown;

            // Returns null both when there is no package and when its type is Unknown, so callers
            // cannot tell those two cases apart.
            if (_ciPackage != null && _ciPackage.GetBelriMexXMLType != result)
            {
                return _ciPackage;
            }
            else
            {
                return null;
            }
        }

        public string GetPackageXMLString()
        {
            if (_ciPackage != null)
            {
                return _ciPackage.XMLString;
            }
            return "";
        }

        public string GetPackageXMLString(bool WithPackageXML)
        {
            // True wraps the package's XMLString in a Package element; with no package this yields
            // "<Package></Package>".
            if(WithPackageXML)
            {
                return "<Package>" + GetPackageXMLString() + "</Package>";
            }
            return GetPackageXMLString();
        }

        /// <summary>
        /// Returns the type of the XML Package contained in this transaction object
        /// </summary>
        public BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType PackageXMLType
        {
            get
            {
                // Prefers the parsed object's own type. Otherwise it asks BelriMexXMLFactory to
                // classify the raw package text, and it returns Unknown when both are empty.
                if (_ciPackage != null)
                {
                    return _ciPackage.GetBelriMexXMLType;
                }
                else // else see if the string has data and determine type from the xml descriptor
                {
                    if (_packageXML != "")
                    {
                        return BelriMexXMLFactory.GetXMLType(_packageXML);
                    }
                }
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Unknown;
            }
        }

        /// <summary>
        /// Returns the contained CICommData object
        /// </summary>
        public BelriMex.API.Interfaces.BusinessObjects.ICICommData GetCICommData()
        {
            // Returns the stored object itself, not a copy, or null when none was parsed or given.
            return _ciCommData;
        }

        public string GetCICommDataXMLString()
        {
            if (_ciCommData != null)
            {
                return _ciCommData.XMLString;
            }
            return "";
        }

        public string TransactionID
        {
            get
            {
                return _transactionIDString;
            }
            set
            {
                _transactionIDString = value;
            }
        }

        public string TransID
        {
            get
            {
                return _transIDstring;
            }
            set
            {
                _transIDstring = value;
            }
        }

        /// <summary>
        /// Walks the direct children of the TRANSACTION element, matching names case-insensitively,
        /// and fills the IDs, CICommData and the package. Unknown children are ignored, and a
        /// repeated child overwrites the earlier value. Requires _fullXMLTransaction to be set
        /// first.
        /// </summary>
        private void ProcessXMLNode()
        {
            if (_fullXMLTransaction.ChildNodes.Count > 0)
            {
                foreach (System.Xml.XmlNode n in _fullXMLTransaction.ChildNodes)
                {
                    if (n.Name.ToUpper() == "TRANSACTIONID")
                    {
                        _transactionIDString = n.InnerText;

                    }
                    else if (n.Name.ToUpper() == "TRANSID")
                    {
                        _transIDstring = n.InnerText;

                    }
                    else if (n.Name.ToUpper() == "CICOMMDATA")
                    {
                        // An empty CICOMMDATA element leaves _ciCommData unchanged, which is null
                        // on a new instance.
                        if (n.HasChildNodes == true)
                        {
                            // ON SOME hardware  users reported a problem whereby
                            // the application seemed to throw an exception due to an empty string
                            // occuring on x64 platforms running MCE, the code is put in place to 
                            // debug this condition in future

                            string cicommdata = "";
                            // When the element directly wraps another CICommData element, InnerXml
                            // drops one level so the factory receives a single CICommData root;
                            // otherwise the node's own markup is used. The test is an exact
                            // lowercase prefix, so an attribute or whitespace between the two tags
                            // sends it to the OuterXml branch.
                            if (n.OuterXml.ToLower().StartsWith("<cicommdata><cicommdata>"))
                            {
                                cicommdata = n.InnerXml;
                            }
                            else
                            {
                                cicommdata = n.OuterXml;
                            }

                            if (string.IsNullOrEmpty(cicommdata))
                            {
                                BelriMex.Utility.Debugging.DebugMessage("BelriMexXMLTransaction CICommData XML String Empty in ProcessXMLNode");
                            }

                            _ciCommData = (CICommData)(BelriMexXMLFactory.GetBelriMexObjectFromXML<CICommData>(cicommdata));
                        }
                    }
                    else if (n.Name.ToUpper() == "PACKAGE")
                    {
                        // ON SOME hardware  users reported a problem whereby
                        // the application seemed to throw an exception due to an empty string
                        // occuring on x64 platforms running MCE, the code is put in place to 
                        // debug this condition in future

                        _packageXML = n.InnerXml;

                        // Trim is applied only for this emptiness test; the untrimmed text stays
                        // in _packageXML for parsing and later output.
                        if (string.IsNullOrEmpty(_packageXML.Trim()))
                        {
                            BelriMex.Utility.Debugging.DebugMessage("BelriMexXMLTransaction _packageXML string is empty in ProcessXMLNode");
                        }

                        bool bConvertUPPER = true;

                        // Only the first 50 characters are searched, and only when the package is
                        // longer than 50, so a package of 50 characters or fewer is always
                        // uppercased. For example, a 300-character package beginning "<HVRLIST>"
                        // keeps its case, while "<hvrlist>" does not match because the test is
                        // case-sensitive.
                        if (_packageXML.Length > 50 && _packageXML.Substring(0, 50).Contains("<HVRLIST>"))
                        {
                            bConvertUPPER = false;
                        }
                        // CHECK IF WE NEED TO CONVERT TO UPPER CASE
                        // BE CAREFUL TO NOT CHANGE THE CASE FOR THE LIST OF TAGS
                        _ciPackage = BelriMexXMLFactory.GetBelriMexObjectFromXML(_packageXML, bConvertUPPER);
                    }
                }
            }
        }

        private void ProcessXMLStringIntoXMLNode()
        {
            // Adds TRANSACTION and then TRANSACTIONS only when each tag is missing, so
            // "<TRANSID>7</TRANSID>" becomes
            // "<TRANSACTIONS><TRANSACTION><TRANSID>7</TRANSID></TRANSACTION></TRANSACTIONS>".
            // These are case-sensitive substring checks that match only the uppercase tags.
            if (!_processedfullTransactionString.Contains("<TRANSACTION>"))
            {
                _processedfullTransactionString = "<TRANSACTION>" + _processedfullTransactionString + "</TRANSACTION>";
            }
            if (!_processedfullTransactionString.Contains("<TRANSACTIONS>"))
            {
                _processedfullTransactionString = "<TRANSACTIONS>" + _processedfullTransactionString + "</TRANSACTIONS>";
            }
            
            System.Xml.XmlDocument xdoc = null;
            System.Xml.XmlElement el = null;
            try
            {
                xdoc = BelriMex.Utility.XMLHelper.LoadXml(_processedfullTransactionString);
                el = xdoc.DocumentElement;
                // Keeps only the first child of the document element, so any further transactions
                // in the same text are ignored. With no children, the field keeps its previous
                // value.
                foreach (System.Xml.XmlNode n in el.ChildNodes)
                {
                    _fullXMLTransaction = n;
                    break;
                }

            }
            catch (System.Exception xe)
            {
                throw xe;
            }


        }

        /// <summary>
        /// The tag text is uppercased to match the names ProcessXMLNode looks for; an empty ID
        /// gives "&lt;TRANSACTIONID /&gt;". The ID value is inserted as it is, so it must not
        /// contain markup characters.
        /// </summary>
        private string GetTransactionIDXML()
        {
            if (_transactionIDString == "")
            {
                return "<TransactionID />".ToUpper();
            }
            else
            {
                string n = "<TransactionID>".ToUpper() + _transactionIDString + "</TransactionID>".ToUpper();
                return n;
            }
        }

        /// <summary>
        /// Same pattern for TransID: an empty value gives "&lt;TRANSID /&gt;" and "7" gives
        /// "&lt;TRANSID&gt;7&lt;/TRANSID&gt;"; the value is inserted unescaped.
        /// </summary>
        private string GetTransIDXML()
        {
            if (_transIDstring == "")
            {
                return "<TransID />".ToUpper();
            }
            else
            {
                string n = "<TransID>".ToUpper() + _transIDstring + "</TransID>".ToUpper();
                return n;
            }
        }

        /// <summary>
        /// Assembles TRANSACTION from the two IDs, a CICommData element and the package. It stores
        /// the unconverted result in _fullTransactionString and the parse-ready form in
        /// _processedfullTransactionString. _ciCommData must be set, since its XMLString is read
        /// unconditionally.
        /// </summary>
        private void PopulateTransactionXMLString()
        {
            string cicd = "<CICommData>" + _ciCommData.XMLString + "</CICommData>";

            // The CICommData part is always uppercased, even when the rest of the string keeps its
            // case for an HVR list.
            cicd = BelriMex.Utility.XMLHelper.ConvertElementsToUpper(cicd);

            bool bConvertUPPER = true;

            string pckge = "";

            if (_ciPackage != null)
            {
                // An HVR-list package keeps its case in the processed string, mirroring the
                // "<HVRLIST>" checks on the parsing side.
                if (_ciPackage.GetBelriMexXMLType == BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRList)
                {
                    bConvertUPPER = false;
                }
                // With a package object, the object supplies its own packaged markup through
                // XMLPackageString.
                pckge = _ciPackage.XMLPackageString;
            }
            else
            {
                // Without a package object, the raw package text from parsing is written back
                // inside a Package element; a parts-built instance with a null package yields
                // "<Package></Package>".
                pckge = "<Package>" + _packageXML + "</Package>";
            }

            _fullTransactionString = 
                "<" + "Transaction".ToUpper() + ">" + 
                GetTransactionIDXML() +
                GetTransIDXML() +
                cicd +
                pckge + "</" + "Transaction".ToUpper() + ">";

            // Only the processed copy is uppercased; _fullTransactionString, which
            // XMLStringInternal returns, keeps the mixed case built above.
            if (bConvertUPPER)
            {
                _processedfullTransactionString = BelriMex.Utility.XMLHelper.ConvertElementsToUpper(_fullTransactionString);
            }
            else
            {
                _processedfullTransactionString = _fullTransactionString;
            }
        }

        private void PopulateTransactionXMLNode()
        {
            // Builds the string only when no processed form exists yet, whether from an earlier
            // XMLStringInternal read or a constructor, and then loads it.
            if (_processedfullTransactionString == "")
            {
                PopulateTransactionXMLString();
            }
            ProcessXMLStringIntoXMLNode();
        }

        // CONSTRUCTORS ***********************************

        public BelriMexXMLTransaction(System.Xml.XmlNode transactionNode)
        {
            // Uses the caller's node as the transaction element and parses its children at once.
            // The reference is stored, so this instance and the caller share the same node.
            _fullXMLTransaction = transactionNode;
            ProcessXMLNode();
        }


        public BelriMexXMLTransaction(string transactionXMLString)
        {
            bool bConvertUPPER = true;

            // Only the first 400 characters are searched, and only for strings longer than 400, so
            // shorter input is always uppercased. A 1000-character transaction whose package
            // starts "<HVRLIST>" within that window is loaded verbatim.
            if (transactionXMLString.Length > 400 && transactionXMLString.Substring(0, 400).Contains("<HVRLIST>"))
            {
                bConvertUPPER = false;
            }


            if (bConvertUPPER)
            {
                _processedfullTransactionString = BelriMex.Utility.XMLHelper.ConvertElementsToUpper(transactionXMLString);
            }
            else
            {
                _processedfullTransactionString = transactionXMLString;// packages like HVR List we need to leave string lower case to conserve integrity
            }

            // Order matters: the text must be loaded into _fullXMLTransaction before
            // ProcessXMLNode reads its children.
            ProcessXMLStringIntoXMLNode();
            ProcessXMLNode();
        }


        /// <summary>
        /// Stores the parts only; no XML exists until XMLStringInternal or FullXMLTransaction is
        /// read, so set TransactionID and TransID before then.
        /// </summary>
        public BelriMexXMLTransaction(string TransID, string TransactionID, CICommData ciData, BelriMexXMLBase Package)
        {
            _transactionIDString = TransactionID;
            _transIDstring = TransID;
            _ciCommData = ciData;
            _ciPackage = Package;
            _fullTransactionString = "";
        }


    }

    /// <summary>
    /// Base DVR event holding connection details, a recorded-video window and display options. The
    /// KnownType list names the subclasses the DataContract serializer may meet where this base
    /// type is declared.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("DVREVENTINFOBASE")]
    [System.Runtime.Serialization.DataContract()]
    [System.Runtime.Serialization.KnownType(typeof(DVRMotionEvent))]
    [System.Runtime.Serialization.KnownType(typeof(DVRSignalLossEvent))]
    [System.Runtime.Serialization.KnownType(typeof(DVRAnalyticsEvent))]
    [System.Runtime.Serialization.KnownType(typeof(DVRPOSDataEvent))]
    [System.Runtime.Serialization.KnownType(typeof(DVRPOSLiveEvent))]
    [System.Runtime.Serialization.KnownType(typeof(DVRUDPContactEvent))]
    [System.Runtime.Serialization.KnownType(typeof(DVREventInfoCameraBase))]

    public class DVREventInfoBase : EventInfoRowBase
    {
        private string _dvrName = "";
        /// <summary>
        /// Addresses are kept in an untyped ArrayList; DVRIPAddresses exposes them as a freshly
        /// copied string array.
        /// </summary>
        private System.Collections.ArrayList _dvrIPAddress = new System.Collections.ArrayList();
        private string _userName = "";
        private string _password = "";
        private string _hvrGUID = "";
        /// <summary>
        /// DateTime.MinValue marks the window end as unset; RecordedVideoDatesSet and the
        /// local-time getters test for it.
        /// </summary>
        private System.DateTime _recordStartUTC = System.DateTime.MinValue;
        private System.DateTime _recordEndUTC = System.DateTime.MinValue;
        private bool _showToast = false;
        /// <summary>
        /// Stays -1 until a camera group is assigned.
        /// </summary>
        private int _showCameraGroupID = -1;
        private string _centralEventDesc = "";
        private string _audioAlertFile = "";

        #region PROPERTIES

        [System.Xml.Serialization.XmlElement("DVRNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMember]
        public string DVRName
        {
            get
            {
                return _dvrName;
            }
            set
            {
                // Trims on set, so null throws because Trim is called directly. UserName, Password
                // and CentralEventDescription follow the same rule.
                _dvrName = value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElement("DVRIPADDRESSES")]
        [System.Runtime.Serialization.DataMember]
        public string[] DVRIPAddresses
        {
            // Returns a copy, so changing the returned array does not alter the stored list; use
            // AddTCPIPAddress or assign a new array instead.
            get
            {
                string[] a = new string[_dvrIPAddress.Count];
                _dvrIPAddress.CopyTo(a);
                return a;
            }
            set
            {
                // A null assignment is ignored and the existing addresses are kept; a non-null
                // array replaces all of them.
                if (value != null)
                {
                    _dvrIPAddress = new System.Collections.ArrayList(value);
                }
            }
        }

        [System.Xml.Serialization.XmlElement("USERNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMember]
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElement("PASSWORD", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMember]
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value.Trim();
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.Xml.Serialization.XmlElement("HVRGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRGuid
        {
            get
            {
                // The getter trims and uppercases, while the setter only uppercases. Surrounding
                // spaces therefore stay in the field and are removed on each read, and a null
                // value makes the setter throw.
                return _hvrGUID.Trim().ToUpper();
            }
            set
            {
                _hvrGUID = value.ToUpper();
            }
        }

        [System.Xml.Serialization.XmlElement("RECSTARTUTC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [System.Runtime.Serialization.DataMember]
        public long RecordStartUTCTicks
        {
            get
            {
                return _recordStartUTC.Ticks;
            }
            set
            {
                // Ticks are read as UTC; 0 gives DateTime.MinValue, the unset marker.
                _recordStartUTC = new System.DateTime(value, System.DateTimeKind.Utc);
            }
        }

        [System.Xml.Serialization.XmlElement("RECENDUTC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [System.Runtime.Serialization.DataMember]
        public long RecordEndUTCTicks
        {
            get
            {
                return _recordEndUTC.Ticks;
            }
            set
            {
                _recordEndUTC = new System.DateTime(value, System.DateTimeKind.Utc);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.Xml.Serialization.XmlElement("SHOWTOAST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ShowToastINT
        {
            get
            {
                return _showToast == false ? 0 : 1;
            }
            set
            {
                // Any nonzero value sets true, so 5 reads back as 1, as with HandShakeOKINT.
                _showToast = value == 0 ? false : true;
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.Xml.Serialization.XmlElement("CAMGROUPID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ShowCameraGroupId
        {
            get
            {
                return _showCameraGroupID;
            }
            set
            {
                _showCameraGroupID = value;
            }
        }

        [System.Xml.Serialization.XmlElement("CEVDESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMember]
        public string CentralEventDescription
        {
            get
            {
                return _centralEventDesc;
            }
            set
            {
                _centralEventDesc = value.Trim();
            }
        }

        [System.Xml.Serialization.XmlElement("AUDIOFILE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMember]
        public string AudioAlertFile
        {
            get
            {
                return _audioAlertFile;
            }
            set
            {
                // Empty input stores null rather than an empty string, so after such an assignment
                // the getter returns null even though the field starts as "".
                if (string.IsNullOrEmpty(value))
                {
                    _audioAlertFile = null;
                }
                else
                {
                    _audioAlertFile = value.Trim();
                }
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public virtual bool HasCameras
        {
            get
            {
                // The base record carries no cameras; DVRSignalLossEvent overrides this to report
                // its own list.
                return false;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.DateTime RecordStartUTC
        {
            get
            {
                return _recordStartUTC;
            }
            set
            {
                // Keeps the ticks and relabels the Kind as UTC without converting, so a local
                // DateTime passed in is stored as if it were already UTC.
                _recordStartUTC = new System.DateTime(value.Ticks, System.DateTimeKind.Utc);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.DateTime RecordEndUTC
        {
            get
            {
                return _recordEndUTC;
            }
            set
            {
                _recordEndUTC = new System.DateTime(value.Ticks, System.DateTimeKind.Utc);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.DateTime RecordStartLocal
        {
            get
            {
                // MinValue passes through unchanged so the unset marker survives. Otherwise
                // MinutesToLocal is added and the Kind set to Local: with MinutesToLocal = -300,
                // 15:00 UTC reads as 10:00.
                if (_recordStartUTC == System.DateTime.MinValue)
                {
                    return System.DateTime.MinValue;
                }
                else
                {
                    return new System.DateTime(_recordStartUTC.AddMinutes((double)MinutesToLocal).Ticks, System.DateTimeKind.Local);
                }
            }
            set
            {
                // Reverses the getter by subtracting MinutesToLocal, so with -300 a local 10:00 is
                // stored as 15:00 UTC; the value's own Kind is not consulted.
                System.DateTime t = value.AddMinutes((MinutesToLocal * -1));
                _recordStartUTC = new System.DateTime(t.Ticks, System.DateTimeKind.Utc);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public System.DateTime RecordEndLocal
        {
            get
            {
                // Same rules as RecordStartLocal: the unset marker is returned as is, and any
                // other value is shifted by MinutesToLocal.
                if (_recordEndUTC == System.DateTime.MinValue)
                {
                    return System.DateTime.MinValue;
                }
                else
                {
                    return new System.DateTime(_recordEndUTC.AddMinutes((double)MinutesToLocal).Ticks, System.DateTimeKind.Local);
                }
            }
            set
            {
                System.DateTime t = value.AddMinutes((MinutesToLocal * -1));
                _recordEndUTC = new System.DateTime(t.Ticks, System.DateTimeKind.Utc);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool RecordedVideoDatesSet
        {
            get
            {
                // Both ends must differ from MinValue, so a window with only a start counts as not
                // set.
                if (_recordEndUTC == System.DateTime.MinValue || _recordStartUTC == System.DateTime.MinValue)
                {
                    return false;
                }
                return true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool HVRGuidOK
        {
            get
            {
                bool valid = true;
                try
                {
                    // Guid parsing also accepts other layouts, such as braces or no hyphens.
                    // Comparing against the hyphenated ToString() form limits acceptance to
                    // exactly the 36-character hyphenated form, in either letter case. An empty
                    // value is invalid.
                    if (HVRGuid.Length > 0)
                    {
                        // Throws if garbage
                        System.Guid g = new System.Guid(HVRGuid);

                        // To avoid Guids with garbage in front of parsable guid.

                        string s = g.ToString();

                        if (s.ToUpper() != HVRGuid.ToUpper())
                        {
                            valid = false;
                        }
                    }
                    else
                    {
                        valid = false;
                    }
                }
                catch
                {
                    valid = false;
                }
                return valid;
            }
        }

        #endregion

        public int AddTCPIPAddress(string tcpipAddress)
        {
            // Appends without checking for duplicates or empty text, and returns the new index
            // from ArrayList.Add.
            return _dvrIPAddress.Add(tcpipAddress);
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool DVRInfoSet
        {
            get
            {
                // Requires a non-empty name and at least one address; the user name and password
                // are not checked.
                if (DVRName == "")
                {
                    return false;
                }
                if (_dvrIPAddress.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool ShowToast
        {
            get
            {
                return _showToast;
            }
            set
            {
                _showToast = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "DVREventInfoBase";
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Fixed element order after the base class's elements. HVRGuid, AudioAlertFile and
                // the local-time views are not part of this string.
                string outputString =
                    base.XMLStringInternal +
                    DVRNameXML +
                    DVRIPAddressesXML +
                    UserNameXML +
                    PasswordXML +
                    RecordStartUTCTicksXML +
                    RecordEndUTCTicksXML +
                    ShowCameraGroupIDXML +
                    ShowToastINTXML +
                    CentralEventDescriptionXML;

                return outputString;
            }
        }

        private string CentralEventDescriptionXML
        {
            get
            {
                // Unlike UserName and Password, an empty description still produces an open and
                // close pair rather than a self-closing tag.
                return "<CEVDESC>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(CentralEventDescription) + "</CEVDESC>";
            }
        }

        private string ShowToastINTXML
        {
            get
            {
                return "<ShowToast>" + ShowToastINT.ToString() + "</ShowToast>";
            }
        }

        private string ShowCameraGroupIDXML
        {
            get
            {
                string l = "<CamGroupID>" + ShowCameraGroupId.ToString() + "</CamGroupID>";
                return l;
            }
        }

        private string RecordStartUTCTicksXML
        {
            get
            {
                // Writes raw ticks, which are 0 while the start is unset; RecordEndUTCTicksXML
                // does the same for the end.
                string l = "<RecStartUTC>" + RecordStartUTCTicks.ToString() + "</RecStartUTC>";
                return l;
            }
        }

        private string RecordEndUTCTicksXML
        {
            get
            {
                string l = "<RecEndUTC>" + RecordEndUTCTicks.ToString() + "</RecEndUTC>";
                return l;
            }
        }

        private string DVRNameXML
        {
            get
            {
                return "<DVRName>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(DVRName) + "</DVRName>";
            }
        }

        private string UserNameXML
        {
            get
            {
                if (this.UserName == "")
                {
                    return "<UserName />";
                }
                else
                {
                    return "<UserName>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(UserName) + "</UserName>";
                }
            }
        }
        private string PasswordXML
        {
            get
            {
                if (this.Password == "")
                {
                    return "<Password />";
                }
                else
                {
                    return "<Password>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(Password) + "</Password>";
                }
            }
        }

        private string DVRIPAddressesXML
        {
            get
            {
                // Each address gets its own DVRIPAddresses element, mirroring the repeated
                // elements XmlSerializer writes for the array property, and no addresses gives one
                // self-closing element. Addresses are written as they are, so they must not
                // contain markup characters.
                if (_dvrIPAddress.Count > 0)
                {
                    string buf = "";
                    foreach (string n in DVRIPAddresses)
                    {
                        buf += "<DVRIPAddresses>" + n + "</DVRIPAddresses>";
                    }
                    return buf;
                }
                else
                {
                    return "<DVRIPAddresses />";
                }
            }
        }

        public DVREventInfoBase() : base()
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventInfoBase;
            // EventDateTime is stamped with the current UTC time at construction.
            this.EventDateTime = System.DateTime.UtcNow;
        }

        public DVREventInfoBase(string dvrname, System.Collections.Generic.List<string> dvrIP, string username, string password) : base()
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventInfoBase;
            EventDateTime = System.DateTime.UtcNow;
            // Trims the inputs straight into the fields, so any null argument throws. The list's
            // items are copied, so later changes to the caller's list do not affect this event.
            _dvrName = dvrname.Trim();
            _userName = username.Trim();
            _password = password.Trim();
            _dvrIPAddress.Clear();

            foreach (string s in dvrIP)
            {
                _dvrIPAddress.Add(s);
            }
        }

    }

    /// <summary>
    /// Signal-loss event with one DVRCameraSignalLoss entry per camera; those entries drive
    /// HasSignalLoss, HasLiveVideo, the XML string and the central log.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("DVRSIGNALLOSSEVENT")]
    [System.Runtime.Serialization.DataContract()]
    public class DVRSignalLossEvent : DVREventInfoBase
    {
        /// <summary>
        /// Created in both constructors, after the base constructor has run.
        /// </summary>
        System.Collections.ArrayList listCameras;
        #region "PROPERTIES"
        [System.Xml.Serialization.XmlElement("DVRCAMERASIGNALLOSS")]
        public DVRCameraSignalLoss[] DVRSignalLossCameras
        {
            get
            {
                // Returns a new array of the same camera objects: the array itself can be changed
                // freely, but the camera objects are shared with this event.
                DVRCameraSignalLoss[] a = new DVRCameraSignalLoss[listCameras.Count];
                listCameras.CopyTo(a);
                return a;
            }
            set
            {
                // Null is ignored. Otherwise the contents are replaced rather than appended, and
                // the given objects are stored without copying.
                if (value == null)
                {
                    return;
                }

                listCameras.Clear();
                foreach (DVRCameraSignalLoss d in value)
                {
                    listCameras.Add(d);
                }
            }
        }

        #endregion

        #region MEMBER FUNCTIONS

        public int AddCamera(DVRCameraSignalLoss c)
        {
            // Stores a new copy rather than c itself. The event time and MinutesToLocal come from
            // this event, not from c, and are read now, so set EventDateTime and MinutesToLocal
            // before adding cameras. Returns the list index.
            DVRCameraSignalLoss ncam = new DVRCameraSignalLoss(c.CameraName, c.CameraIDOnHVR, c.LiveVideoOK, c.CameraNumber);
            ncam.EventTimeUTC = this.EventDateTime;
            ncam.MinutesToLocal = this.MinutesToLocal;
            ncam.MinutesToIgnoreSignalLoss = c.MinutesToIgnoreSignalLoss;
            ncam.RepeatVideoLoss = c.RepeatVideoLoss;
            ncam.VideoStatusDateHVRLocal = c.VideoStatusDateHVRLocal;
            return listCameras.Add(ncam);
        }

        public int AddCamera(string camName, int camIdOnHVR, bool hasLiveVideo, int CameraNumber)
        {
            // The camera built here is copied again by AddCamera(c). Only its name, IDs,
            // live-video flag and number reach the list, along with whatever the
            // DVRCameraSignalLoss constructor left in the ignore-minutes, repeat and status-date
            // fields.
            DVRCameraSignalLoss c = new DVRCameraSignalLoss(camName, camIdOnHVR, hasLiveVideo, CameraNumber);
            c.CameraNumber = CameraNumber;
            c.EventTimeUTC = this.EventDateTime;
            c.MinutesToLocal = this.MinutesToLocal;
            return AddCamera(c);
        }

        public int AddCamera(string camName, int camIdOnHVR, bool hasLiveVideo, int CameraNumber, bool RepeatVideoLoss, int minToIgnoreSignalLoss)
        {
            // Unlike the other overloads, this stores c itself without copying, and leaves
            // VideoStatusDateHVRLocal as the constructor set it.
            DVRCameraSignalLoss c = new DVRCameraSignalLoss(camName, camIdOnHVR, hasLiveVideo, CameraNumber);
            c.CameraNumber = CameraNumber;
            c.EventTimeUTC = this.EventDateTime;
            c.MinutesToLocal = this.MinutesToLocal;
            c.MinutesToIgnoreSignalLoss = minToIgnoreSignalLoss;
            c.RepeatVideoLoss = RepeatVideoLoss;
            return listCameras.Add(c);
        }

        public override BelriMex.API.Interfaces.BusinessObjects.HVR_DVR.ICentralLog[] GetCentralLog()
        {
            // Returns null, not an empty array, when there are no cameras. Each camera's log is
            // restamped with this event's EventDateTime, overriding whatever the camera supplied.
            CentralLog[] c = null;
            if (listCameras.Count > 0)
            {
                c = new CentralLog[listCameras.Count];
                int i = 0;
                foreach (DVRCameraSignalLoss l in listCameras)
                {
                    CentralLog cl = l.GetCentralLog();
                    cl.EventDateTime = EventDateTime;
                    c[i] = cl;
                    i++;
                }
            }
            return c;
        }
        #endregion

        #region PROPERTIES
        [System.Xml.Serialization.XmlIgnore()]
        public override bool HasCameras
        {
            get
            {
                if ((listCameras != null) && (listCameras.Count > 0))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// True when any camera's LiveVideoOK equals the argument. So with flags [true, false],
        /// HasSignalLoss and HasLiveVideo are both true, and with no cameras both are false.
        /// </summary>
        private bool CheckForVideo(bool hasVideo)
        {
            if (listCameras.Count > 0)
            {
                foreach (DVRCameraSignalLoss c in listCameras)
                {
                    if (c.LiveVideoOK == hasVideo)
                    {
                        return true;
                    }
                }
            }
            return false;

        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool HasSignalLoss
        {
            get
            {
                return CheckForVideo(false);
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool HasLiveVideo
        {
            get
            {
                return CheckForVideo(true);
            }
        }


        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "DVRSignalLossEvent";
            }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string buf = "";
                buf += base.XMLStringInternal;
                // Appends each camera's own XMLString after the base elements; with no cameras, a
                // single self-closing DVRCameraSignalLoss element is written instead.
                if (listCameras.Count > 0)
                {
                    foreach (DVRCameraSignalLoss l in DVRSignalLossCameras)
                    {
                        buf += l.XMLString;
                    }
                }
                else
                {
                    buf += "<DVRCameraSignalLoss />";
                }
                return buf;
            }
        }

        #endregion

        /// <summary>
        /// The base constructor has already stamped EventDateTime; it is stamped again here, and
        /// EventInfoType is replaced with the signal-loss value.
        /// </summary>
        public DVRSignalLossEvent() : base()
        {
            listCameras = new System.Collections.ArrayList();
            EventDateTime = System.DateTime.UtcNow;
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventSignalLoss;
        }

        /// <summary>
        /// The base constructor trims and stores the connection details; this body only adds the
        /// empty camera list and the signal-loss type.
        /// </summary>
        public DVRSignalLossEvent(string dvrname, System.Collections.Generic.List<string> dvrIP, string username, string password) : base(dvrname, dvrIP, username, password)
        {
            listCameras = new System.Collections.ArrayList();
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventSignalLoss;
            EventDateTime = System.DateTime.UtcNow;
        }
    }
}
