/*
 * Defines data objects for contacts, heartbeats, camera status and error logs, each with two
 * separate XML encodings. The first is attribute-driven: XmlSerializer or DataContractSerializer
 * map the upper-case element names and the integer …INT properties. The second is hand-built:
 * BelriMexXMLBase.XMLString wraps a subclass's XMLStringInternal fragments in its XMLClassTag
 * element, and XMLPackageString wraps that in a package element. Subclasses override
 * XMLStringInternal by appending their own fragments after base.XMLStringInternal, so element
 * order follows the inheritance chain. The hand-built tags use mixed case (for example
 * ContactNumber) while the attribute names are upper case (CONTACTNUMBER), so the two formats are
 * not interchangeable.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;

using BelriMex.Utility;



namespace BelriMex.BusinessObjects
{
    [DataContract]
    public class BelriMexXMLBase : API.Interfaces.BusinessObjects.IClassXML
    {
        [XmlIgnore]
        public string XMLString
        {
            get
            {
                // With no class tag the fragments come back bare; Contact keeps the empty default,
                // so a plain Contact yields only its field elements.
                if (XMLClassTag == "")
                    return XMLStringInternal;
                // For example, a UDPBoardContact yields "<UDPBoardContact>" + its fields +
                // "</UDPBoardContact>".
                return "<" + XMLClassTag + ">" + XMLStringInternal + "</" + XMLClassTag + ">";
            }
        }
        [XmlIgnore]
        public virtual string XMLClassTag
        {
            get { return ""; }
        }
        [XmlIgnore]
        public virtual string XMLStringInternal
        {
            get { return ""; }
        }
        /// <summary>
        /// Reports Unknown unless overridden; HeartbeatBase and ErrorLog override it to name their
        /// kind.
        /// </summary>
        public virtual API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Unknown; }
        }
        [XmlIgnore]
        public string XMLPackageString
        {
            get
            {
                string strOut = XMLString;
                // Whitespace-only output counts as empty and produces the literal self-closing
                // element.
                if (strOut.Trim() == "")
                    return "<Package />";
                // ToUpper turns the wrapper into "<PACKAGE>" and "</PACKAGE>" around the
                // class-tagged string.
                return "<Package>".ToUpper() + strOut + "</Package>".ToUpper();
            }
        }
        public BelriMexXMLBase() { }
    }


    /// <summary>
    /// KnownType lets DataContractSerializer accept a UDPBoardContact wherever a Contact is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(UDPBoardContact))]
    public class Contact : BelriMexXMLBase
    {
        /// <summary>
        /// Stays NotSet unless a subclass constructor or one of the type setters changes it.
        /// </summary>
        private ContactTypeEnum _contactType = ContactTypeEnum.NotSet;
        private bool _contactOpen = false;
        /// <summary>
        /// Backs ContactNormallyOpen, the contact's resting state, and not a separate always-open
        /// flag.
        /// </summary>
        private bool _alwaysOpen = false;
        private int _contactNumber;
        /// <summary>
        /// Holds boxed ints; CamerasAssociated converts them to and from an int[] for
        /// serialization.
        /// </summary>
        private ArrayList listCameras = new ArrayList();
        private int _contactIDOnHVR;
        private string _alarmName = "";

        [XmlElement("CONTACTOPEN", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ContactOpenINT
        {
            get { return (_contactOpen ? 1 : 0); }
            // Any nonzero value, such as 2 or -1, counts as open; only 0 means closed.
            set
            {
                if (value == 0) _contactOpen = false;
                else _contactOpen = true;
            }
        }

        [DataMember]
        [XmlElement("CONTACTNORMALLYOPEN", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int ContactNormallyOpenINT
        {
            get { return (_alwaysOpen ? 1 : 0); }
            // Any nonzero value counts as normally open.
            set
            {
                if (value == 0) _alwaysOpen = false;
                else _alwaysOpen = true;
            }
        }
        [XmlElement("CONTACTNUMBER", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ContactNumber
        {
            get { return _contactNumber; }
            set { _contactNumber = value; }
        }
        [DataMember]
        [XmlElement("CONTACTTYPE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int ContactTypeINT
        {
            get { return (int)_contactType; }
            set
            {
                // Numbers that are not defined in ContactTypeEnum are ignored, and the previous
                // type is kept rather than an exception being thrown.
                if (Enum.IsDefined(typeof(ContactTypeEnum), value))
                    _contactType = BelriMex.Utility.General.NumToEnum<ContactTypeEnum>(value);
            }
        }
        [XmlIgnore]
        public ContactTypeEnum ContactType
        {
            get { return _contactType; }
            set { _contactType = value; }
        }
        [XmlIgnore]
        public bool ContactOpen
        {
            get { return _contactOpen; }
            set { _contactOpen = value; }
        }
        [XmlIgnore]
        public bool ContactNormallyOpen
        {
            get { return _alwaysOpen; }
            set { _alwaysOpen = value; }
        }
        [XmlIgnore]
        public bool ContactOffNormalState
        {
            // True when the current state differs from the resting state. A normally-open contact
            // that is closed gives !false = true, and a normally-closed contact that is open also
            // gives true.
            get 
            {
                if (_alwaysOpen) return !_contactOpen;
                else return _contactOpen;
            } 
        }

        [DataMember]
        [XmlElement("CAMERANUMBER")]
        public int[] CamerasAssociated
        {
            get
            {
                // DataContractSerializer builds objects without running constructors or field
                // initializers, so the list can be null after deserialization and is recreated
                // here.
                if (listCameras == null)
                {
                    listCameras = new ArrayList();
                }

                // Returns a copy; changing the returned array does not change the contact. CopyTo
                // unboxes each element into the int array.
                int[] nRet = new int[listCameras.Count];
                listCameras.CopyTo(nRet);

                return nRet;
            }
            set
            {
                // A null array leaves the current cameras untouched instead of clearing them.
                if (value != null)
                {
                    if (listCameras == null)
                    {
                        listCameras = new ArrayList();
                    }

                    int[] arrayCameras = (int[])value;
                    // Replaces the whole list. Duplicates in the input are kept.
                    listCameras.Clear();

                    foreach (int nCamID in arrayCameras)
                    {
                        listCameras.Add(nCamID);
                    }
                }
            }
        }
        public int AddCameraAssociated(int CameraID)
        {
            // Returns the index at which ArrayList placed the camera.
            return listCameras.Add(CameraID);
        }
        [XmlElement("CONTACTHVRID", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ContactIDOnHVR
        {
            get { return _contactIDOnHVR; }
            set { _contactIDOnHVR = value; }
        }
        [XmlElement("ALARMNAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string AlarmName
        {
            get { return _alarmName; }
            // Stored trimmed; a null value throws here because Trim is called on it.
            set { _alarmName = value.Trim(); }
        }
        public Contact() { }
        /// <summary>
        /// Leaves the contact type NotSet and the camera list empty.
        /// </summary>
        public Contact(int contactnumber, bool normallyopen, bool contactopen)
        {
            _alwaysOpen = normallyopen;
            _contactOpen = contactopen;
            _contactNumber = contactnumber;
        }
        public Contact(int contactnumber, bool normallyopen, bool contactopen, List<int> cameraNumbers)
        {
            _alwaysOpen = normallyopen;
            _contactOpen = contactopen;
            _contactNumber = contactnumber;
            // cameraNumbers must not be null; its order, including duplicates, becomes the camera
            // order.
            listCameras.Clear();
            foreach (int c in cameraNumbers)
            {
                listCameras.Add(c);
            }
        }
        public Contact(int contactnumber, bool normallyopen, bool contactopen, List<int> cameraNumbers, int contactIDonHVR)
        {
            _alwaysOpen = normallyopen;
            _contactOpen = contactopen;
            _contactNumber = contactnumber;
            listCameras.Clear();
            foreach (int c in cameraNumbers)
            {
                listCameras.Add(c);
            }
            // Identical to the previous constructor except that it also records the HVR id.
            _contactIDOnHVR = contactIDonHVR;
        }
        private string AlarmNameXML
        {
            get
            {
                // Compares the trimmed stored name, so a name made only of spaces also yields the
                // self-closing element; otherwise the name goes through
                // XMLHelper.XMLFriendlyString before it is placed in the element.
                if (AlarmName == "") return "<AlarmName />";
                return "<AlarmName>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(AlarmName) + "</AlarmName>";
            }
        }
        private string ContactIDOnHVRXML
        {
            get { return "<ContactHVRID>" + ContactIDOnHVR.ToString() + "</ContactHVRID>"; }
        }
        private string ContactOpenINTXML
        {
            get
            {
                // The int is concatenated directly, so the value is always "1" or "0".
                return "<ContactOpen>" + ContactOpenINT + "</ContactOpen>";
            }
        }
        private string ContactNormallyOpenINTXML
        {
            get
            {
                return "<ContactNormallyOpen>" + ContactNormallyOpenINT + "</ContactNormallyOpen>";
            }
        }
        private string ContactNumberXML
        {
            get
            {
                return "<ContactNumber>" + ContactNumber + "</ContactNumber>";
            }
        }
        private string ContactTypeINTXML
        {
            get
            {
                return "<ContactType>" + ContactTypeINT + "</ContactType>";
            }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The fixed order is number, normally-open, open, type, cameras, HVR id, alarm
                // name. For example, contact 4, normally open, closed, cameras [2,5], HVR id 7 and
                // no alarm name give
                // "<ContactNumber>4</ContactNumber><ContactNormallyOpen>1</ContactNormallyOpen><ContactOpen>0</ContactOpen><ContactType>…</ContactType><CameraNumber>2</CameraNumber><CameraNumber>5</CameraNumber><ContactHVRID>7</ContactHVRID><AlarmName
                // />".
                return ContactNumberXML + ContactNormallyOpenINTXML + ContactOpenINTXML + ContactTypeINTXML + CamerasAssociatedXML + ContactIDOnHVRXML + AlarmNameXML;
            }
        }

        private string CamerasAssociatedXML
        {
            get
            {
                // With no cameras, nothing is emitted at all, not even an empty element. Otherwise
                // each camera becomes its own sibling element with no wrapper, matching how
                // XmlElement serializes the CAMERANUMBER array.
                if (listCameras.Count > 0)
                {
                    string strOut = "";
                    foreach (int c in this.CamerasAssociated)
                    {
                        strOut += "<CameraNumber>" + c.ToString() + "</CameraNumber>";
                    }
                    return strOut;
                }
                return "";
            }
        }
    }






    /// <summary>
    /// Adds a board number to Contact and supplies a class tag, so its hand-built XML is wrapped,
    /// unlike the base Contact's.
    /// </summary>
    [DataContract]
    [XmlRoot("UDPBOARDCONTACT")]
    public class UDPBoardContact : Contact
    {
        private int _boardNumber;

        [XmlElement("BOARDNUMBER", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int BoardNumber
        {
            get { return _boardNumber; }
            set { _boardNumber = value; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            // The board number comes after every Contact field, following AlarmName.
            get { return base.XMLStringInternal + BoardNumberXML; }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "UDPBoardContact"; }
        }
        public UDPBoardContact()
        {
            // Each constructor sets the type after the base constructor has run, because Contact's
            // constructors leave it NotSet.
            this.ContactType = ContactTypeEnum.UDPBoardContact;
        }
        /// <summary>
        /// The board number comes first; the remaining arguments are forwarded unchanged to the
        /// matching Contact constructor.
        /// </summary>
        public UDPBoardContact(int boardnumber, int contactnumber, bool normallyopen, bool currentlyopen)
            : base(contactnumber, normallyopen, currentlyopen)
        {
            this.ContactType = ContactTypeEnum.UDPBoardContact;
            _boardNumber = boardnumber;
        }
        public UDPBoardContact(int boardnumber, int contactnumber, bool normallyopen, bool currentlyopen, List<int> cameraNumbers)
            : base(contactnumber, normallyopen, currentlyopen, cameraNumbers)
        {
            this.ContactType = ContactTypeEnum.UDPBoardContact;
            _boardNumber = boardnumber;
        }
        public UDPBoardContact(int boardnumber, int contactnumber, bool normallyopen, bool currentlyopen, List<int> cameraNumbers, int contactIDonHVR)
            : base(contactnumber, normallyopen, currentlyopen, cameraNumbers, contactIDonHVR)
        {
            this.ContactType = ContactTypeEnum.UDPBoardContact;
            _boardNumber = boardnumber;
        }

        private string BoardNumberXML
        {
            get
            {
                return "<BoardNumber>" + BoardNumber + "</BoardNumber>";
            }
        }
    }







    /// <summary>
    /// XmlRoot and the KnownType list cover the heartbeat variants, so they can be read where a
    /// HeartbeatBase is expected.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ReaderHeartBeat))]
    [KnownType(typeof(HVRHeartBeat))]
    [XmlRoot("HEARTBEAT")]
    [KnownType(typeof(ServiceHeartbeat))]
    public class HeartbeatBase : BelriMexXMLBase
    {
        /// <summary>
        /// Created in both constructors; each entry is expected to be a HeartBeatMessage, since the
        /// getters cast to that type.
        /// </summary>
        private ArrayList listMessages;
        private HeartBeatTypeEnum _hbType = HeartBeatTypeEnum.Basic;
        /// <summary>
        /// Heartbeat interval in seconds, defaulting to 300 (five minutes).
        /// </summary>
        private int _heartbeatSeconds = 300;
        /// <summary>
        /// Timestamp taken at construction in UTC, wrapped in a DateSpecial that also holds the
        /// offset to local time.
        /// </summary>
        private DateSpecial _hbDateTime = new DateSpecial(DateTime.UtcNow);

        public HeartbeatBase() { listMessages = new ArrayList(); }
        /// <summary>
        /// Starts the message list with the single given message.
        /// </summary>
        public HeartbeatBase(HeartBeatMessage msg) { listMessages = new ArrayList(); AddHeartBeatMessage(msg); }

        [XmlElement("ROW")]
        public virtual HeartBeatMessage[] HeartBeatMessages
        {
            get
            {
                // Returns a copy, so edits to the array do not reach the heartbeat.
                HeartBeatMessage[] msgs = new HeartBeatMessage[listMessages.Count];
                listMessages.CopyTo(msgs);
                return msgs;
            }
            set
            {
                // A null array keeps the existing messages; otherwise they are all replaced.
                if (value != null)
                {
                    HeartBeatMessage[] msgs = (HeartBeatMessage[])value;
                    listMessages.Clear();
                    foreach (HeartBeatMessage m in msgs)
                    {
                        listMessages.Add(m);
                    }
                }
            }
        }

        [XmlElement("HEARTBEATTYPE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public virtual int HBType
        {
            get { return (int)_hbType; }
            set
            {
                // Undefined numbers are ignored and the previous heartbeat type is kept.
                if (Enum.IsDefined(typeof(HeartBeatTypeEnum), value))
                    _hbType = BelriMex.Utility.General.NumToEnum<HeartBeatTypeEnum>(value);
            }
        }
        [XmlElement("HEARTBEATSECONDS", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public virtual int HeartbeatSeconds
        {
            get { return _heartbeatSeconds; }
            set { _heartbeatSeconds = value; }
        }

        [XmlElement("HEARTBEATDATETIME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public virtual string HeartbeatDateTime
        {
            // Written in the sortable format, which TryParse reads back under any culture.
            get { return _hbDateTime.DateUTC.ToString("s"); }
            set
            {
                DateTime dt;
                // Text that cannot be parsed leaves the stored time unchanged without raising an
                // error. TryParse reads the text under the current culture.
                if (DateTime.TryParse(value, out dt))
                {
                    _hbDateTime.DateUTC = dt;
                }
            }
        }

        [XmlElement("MINUTESFORLOCAL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public virtual int MinutesForLocal
        {
            get
            {
                // Guards against a null DateSpecial, which the HeartbeatDateTimeSpecial setter
                // accepts.
                InitHBDateSpecial();
                return _hbDateTime.MinutesToLocal;
            }
            set
            {
                InitHBDateSpecial();
                _hbDateTime.MinutesToLocal = value;
            }
        }

        /// <summary>
        /// Returns the index of the appended message.
        /// </summary>
        public int AddHeartBeatMessage(HeartBeatMessage msg) { return listMessages.Add(msg); }


        [XmlIgnore]
        public virtual bool ErrorInHeartBeat
        {
            get
            {
                // An empty list gives false; otherwise the first message whose MessageIsError is
                // true ends the search with true.
                if (listMessages.Count > 0)
                {
                    foreach (HeartBeatMessage msg in this.HeartBeatMessages)
                    {
                        if (msg.MessageIsError) return true;
                    }
                }
                return false;
            }
        }
        [XmlIgnore]
        public virtual HeartBeatTypeEnum HeartBeatType
        {
            get { return _hbType; }
            set { _hbType = value; }
        }
        [XmlIgnore]
        public virtual DateSpecial HeartbeatDateTimeSpecial
        {
            get
            {
                InitHBDateSpecial();
                return _hbDateTime;
            }
            // Null is accepted; the next read through MinutesForLocal or the getter above replaces
            // it with a DateSpecial for the current UTC time.
            set { _hbDateTime = value; }
        }

        private void InitHBDateSpecial()
        {
            // The replacement is stamped with the time of the call, not the original heartbeat
            // time.
            if (_hbDateTime == null)
                _hbDateTime = new DateSpecial(DateTime.UtcNow);
        }
        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Heartbeat; }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HeartBeat"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string strMsg = "";
                // With no messages a single "<Row />" is emitted, so the hand-built output always
                // contains at least one row element.
                if (listMessages.Count > 0)
                {
                    foreach (HeartBeatMessage m in this.HeartBeatMessages)
                    {
                        // Each message contributes only its inner fragments wrapped in Row; the
                        // message's own class tag is not used.
                        strMsg += "<Row>" + m.XMLStringInternal + "</Row>";
                    }
                }
                else
                    strMsg += "<Row />";


                // The four scalar fields always follow the rows in this order, and subclasses
                // append after them.
                strMsg += HeartbeatTypeXML;
                strMsg += HeartbeatSecondsXML;
                strMsg += HeartbeatDateTimeXML;
                strMsg += MinutesForLocalXML;

                return strMsg;
            }
        }

        private string HeartbeatTypeXML
        {
            get
            {
                // Written as the enum's numeric value, matching what HBType reads and writes.
                int nHBType = (int)_hbType;
                return "<HeartbeatType>" + nHBType.ToString() + "</HeartbeatType>";
            }
        }
        private string HeartbeatSecondsXML
        {
            get
            {
                return "<HeartbeatSeconds>" + this.HeartbeatSeconds.ToString() + "</HeartbeatSeconds>";
            }
        }
        private string HeartbeatDateTimeXML
        {
            get
            {
                return "<HeartbeatDateTime>" + this.HeartbeatDateTime + "</HeartbeatDateTime>";
            }
        }
        private string MinutesForLocalXML
        {
            get
            {
                return "<MinutesForLocal>" + this.MinutesForLocal.ToString() + "</MinutesForLocal>";
            }
        }
    }











    /// <summary>
    /// Uses the same root name as HeartbeatBase and adds a command number. Its hand-built output
    /// inherits the HeartBeat class tag.
    /// </summary>
    [DataContract]
    [XmlRoot("HEARTBEAT")]
    public class ServiceHeartbeat : HeartbeatBase
    {
        private ServiceHeartbeatCommandEnum _shbType = ServiceHeartbeatCommandEnum.Unknown;

        /// <summary>
        /// Leaves HeartBeatType at the base default Basic; only the constructors that take a
        /// command set it to Service.
        /// </summary>
        public ServiceHeartbeat()
        {
            _shbType = ServiceHeartbeatCommandEnum.Unknown;
        }
        public ServiceHeartbeat(ServiceHeartbeatCommandEnum h)
        {
            _shbType = h;
            // Set after the base constructor, which starts every heartbeat as Basic.
            this.HeartBeatType = HeartBeatTypeEnum.Service;
        }
        public ServiceHeartbeat(ServiceHeartbeatCommandEnum h, HeartBeatMessage msg)
            : base(msg)
        {
            _shbType = h;
            this.HeartBeatType = HeartBeatTypeEnum.Service;
        }
        [XmlElement("SERVICEHEARTBEATCOMMAND", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int ServiceHBCommand
        {
            get { return (int)_shbType; }
            set
            {
                // Undefined command numbers are ignored and the previous command is kept.
                if (Enum.IsDefined(typeof(ServiceHeartbeatCommandEnum), value))
                    _shbType = BelriMex.Utility.General.NumToEnum<ServiceHeartbeatCommandEnum>(value);
            }
        }
        [XmlIgnore]
        public ServiceHeartbeatCommandEnum ServiceHeartbeatCommand
        {
            get { return _shbType; }
            set { _shbType = value; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The command element comes last, after MinutesForLocal.
                return base.XMLStringInternal + this.ServiceHeartbeatCommandXML;
            }
        }

        private string ServiceHeartbeatCommandXML
        {
            get
            {
                int nShbType = (int)_shbType;
                return "<ServiceHeartbeatCommand>" + nShbType.ToString() + "</ServiceHeartbeatCommand>";
            }
        }
    }












    /// <summary>
    /// Holds the identity of a camera on an HVR: its name, the id the HVR uses, and a camera
    /// number. It is the base for the status types listed as KnownType.
    /// </summary>
    [XmlRoot("HVRCAMERA")]
    [DataContract]
    [KnownType(typeof(CameraAnalytics))]
    [KnownType(typeof(CameraUsageDetails))]
    [KnownType(typeof(HVRCameraVideoStatus))]
    public class HVRCameraBase : BelriMexXMLBase
    {
        private string _cameraName = "";
        private int _cameraIDOnHVR;
        private int _cameraNum;

        public HVRCameraBase() { }
        public HVRCameraBase(string camname, int cameraid, int camNumber)
        {
            // Assigning through the properties means the name is trimmed here as well.
            this.CameraName = camname;
            this.CameraIDOnHVR = cameraid;
            this.CameraNumber = camNumber;
        }
        /// <summary>
        /// Copies only the three identity fields; c must not be null.
        /// </summary>
        public HVRCameraBase(HVRCameraBase c)
        {
            this.CameraName = c.CameraName;
            this.CameraIDOnHVR = c.CameraIDOnHVR;
            this.CameraNumber = c.CameraNumber;
        }

        [DataMember]
        [XmlElement("CAMERANAME", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string CameraName
        {
            get { return _cameraName; }
            // Stored trimmed; a null value throws because Trim is called on it.
            set { _cameraName = value.Trim(); }
        }
        [XmlElement("CAMERAIDONHVR", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CameraIDOnHVR
        {
            get { return _cameraIDOnHVR; }
            set { _cameraIDOnHVR = value; }
        }
        [XmlElement("CAMNUM", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CameraNumber
        {
            get { return _cameraNum; }
            set { _cameraNum = value; }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRCamera"; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The fixed order is name, HVR id, number; subclasses append their fields after
                // these.
                return CameraNameXML + CameraIDOnHVRXML + CameraNumberXML;
            }
        }

        private string CameraNameXML
        {
            get
            {
                // Only the name goes through XMLFriendlyString, because the other two fields are
                // integers.
                string strCamName = BelriMex.Utility.XMLHelper.XMLFriendlyString(CameraName);
                return "<CameraName>" + strCamName + "</CameraName>";
            }
        }

        private string CameraIDOnHVRXML
        {
            get { return "<CameraIDOnHVR>" + CameraIDOnHVR.ToString() + "</CameraIDOnHVR>"; }
        }

        private string CameraNumberXML
        {
            get { return "<CamNum>" + _cameraNum.ToString() + "</CamNum>"; }
        }
    }










    [XmlRoot("HVRCAMERAVIDEOSTATUS")]
    [DataContract]
    [KnownType(typeof(DVRCameraSignalLoss))]
    [KnownType(typeof(HVRCameraState))]
    public class HVRCameraVideoStatus : HVRCameraBase
    {
        private bool _liveVideoOK;
        /// <summary>
        /// DateTime.MinValue means that no status time has been recorded; IsVideoStatusValid tests
        /// for it.
        /// </summary>
        private DateTime _statusDateHVRLocal = DateTime.MinValue;

        public HVRCameraVideoStatus() { }
        public HVRCameraVideoStatus(string camname, int camid, int cameraNumber) : base(camname, camid, cameraNumber) { }
        /// <summary>
        /// Copies identity only, so live video starts false and the status date starts at MinValue.
        /// </summary>
        public HVRCameraVideoStatus(HVRCameraBase c) : base(c) { }
        public HVRCameraVideoStatus(HVRCameraBase c, bool hasLiveVideo)
            : base(c)
        {
            _liveVideoOK = hasLiveVideo;
        }
        public HVRCameraVideoStatus(string camname, int camid, bool hasLiveVideo, int cameraNumber)
            : base(camname, camid, cameraNumber)
        {
            _liveVideoOK = hasLiveVideo;
        }
        /// <summary>
        /// Full copy that also carries over the live-video flag and the status date.
        /// </summary>
        public HVRCameraVideoStatus(HVRCameraVideoStatus c)
            : base(c)
        {
            _liveVideoOK = c.LiveVideoOK;
            _statusDateHVRLocal = c.VideoStatusDateHVRLocal;
        }

        [DataMember]
        [XmlElement("LIVEVIDEOOKINT", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int LiveVideoOKInt
        {
            get { return (_liveVideoOK ? 1 : 0); }
            set
            {
                // Only 0 means no live video; any other number means it is OK.
                if (value == 0)
                    _liveVideoOK = false;
                else
                    _liveVideoOK = true;
            }
        }

        [DataMember]
        [XmlElement("STATDATE", Form = XmlSchemaForm.Unqualified, DataType = "long")]
        public long StatDateTicks
        {
            // Serialized as raw ticks, and new DateTime(long) comes back with Kind Unspecified. An
            // unset date is MinValue, which is 0 ticks, so it reads back as MinValue and stays
            // invalid.
            get { return _statusDateHVRLocal.Ticks; }
            set { _statusDateHVRLocal = new DateTime(value); }
        }

        [XmlIgnore]
        public bool LiveVideoOK
        {
            get { return _liveVideoOK; }
            set { _liveVideoOK = value; }
        }
        [XmlIgnore]
        public DateTime VideoStatusDateHVRLocal
        {
            get { return _statusDateHVRLocal; }
            set { _statusDateHVRLocal = value; }
        }
        [XmlIgnore]
        public bool IsVideoStatusValid
        {
            get { return (_statusDateHVRLocal != DateTime.MinValue); }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRCameraVideoStatus"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Live-video and date elements follow the camera fields; unlike its neighbours,
                // the date tag is upper case in the hand-built output.
                return base.XMLStringInternal + LiveVideoOkIntXML + StatDateTicksXML;
            }
        }

        private string LiveVideoOkIntXML
        {
            get
            {
                return "<LiveVideoOKInt>" + LiveVideoOKInt.ToString() + "</LiveVideoOKInt>";
            }
        }

        private string StatDateTicksXML
        {
            get
            {
                return "<STATDATE>" + StatDateTicks.ToString() + "</STATDATE>";
            }
        }
    }







    /// <summary>
    /// Records an exception's message, stack trace and UTC time, plus the offset to local time, for
    /// both XML encodings.
    /// </summary>
    [XmlRoot("ERRORLOG")]
    public class ErrorLog : BelriMexXMLBase
    {
        private string _errorMsg = "";
        private string _stackTrace = "";
        /// <summary>
        /// Starts at MinValue, so a log made with the parameterless constructor shows that date
        /// until ErrorDate is set.
        /// </summary>
        private DateSpecial _errorDate = new DateSpecial(DateTime.MinValue);

        public ErrorLog() { }
        /// <summary>
        /// ex must not be null; the time is taken when the log is built, not when the exception was
        /// thrown.
        /// </summary>
        public ErrorLog(Exception ex) 
        { 
            _errorDate.DateUTC = DateTime.UtcNow;
            _errorMsg = ex.Message;
            // StackTrace is null for an exception that was never thrown, so it is stored as
            // empty text.
            _stackTrace = ex.StackTrace ?? "";
        }

        [XmlElement("ERRORMSG", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ErrorMsg
        {
            // Stored as given but always read back trimmed, and the XML fragments use the trimmed
            // value.
            get { return _errorMsg.Trim(); }
            set { _errorMsg = value; }
        }
        [XmlElement("STACKTRACE", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string StackTrace
        {
            get { return _stackTrace.Trim(); }
            set { _stackTrace = value; }
        }
        [XmlElement("ERRORDATE", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ErrorDate
        {
            // Same sortable format as the heartbeat time.
            get { return _errorDate.DateUTC.ToString("s"); }
            set
            {
                DateTime dt;
                // Text that cannot be parsed leaves the stored date unchanged.
                if (DateTime.TryParse(value, out dt))
                {
                    _errorDate.DateUTC = dt;
                }
            }
        }
        [XmlElement("MINUTESTOLOCAL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinutesToLocal
        {
            get
            {
                InitDateSpecial();
                return _errorDate.MinutesToLocal;
            }
            set
            {
                InitDateSpecial();
                _errorDate.MinutesToLocal = value;
            }
        }
        private void InitDateSpecial()
        {
            // Recreates a missing DateSpecial using the current UTC time.
            if (_errorDate == null)
                _errorDate = new DateSpecial(DateTime.UtcNow);
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // The fixed order is message, stack trace, date, offset; the result is wrapped in the
            // ErrorLog tag.
            get { return ErrorMsgXML + StackTraceXML + ErrorDateXML + MinutesToLocalXML; }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "ErrorLog"; }
        }
        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.ErrorLog; }
        }

        private string ErrorMsgXML
        {
            get
            {
                // Because ErrorMsg trims, a message made only of whitespace produces the
                // self-closing element.
                if (ErrorMsg == "") return "<ErrorMsg />";
                return "<ErrorMsg>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(ErrorMsg) + "</ErrorMsg>";
            }
        }
        private string StackTraceXML
        {
            get
            {
                // Also covers exceptions that were never thrown, whose stack trace the constructor
                // stored as empty text.
                if (StackTrace == "") return "<StackTrace />";
                return "<StackTrace>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(StackTrace) + "</StackTrace>";
            }
        }
        private string ErrorDateXML
        {
            get
            {
                if (ErrorDate == "") return "<ErrorDate />";
                return "<ErrorDate>" + ErrorDate + "</ErrorDate>";
            }
        }
        private string MinutesToLocalXML
        {
            get { return "<MinutesToLocal>" + MinutesToLocal.ToString() + "</MinutesToLocal>"; }
        }
    }
}
