using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using System.Diagnostics;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class IPDecoder
    {
        private int _portNumber;
        private int _numOutputs;
        private int _numAudioIn;
        private int _numAudioOut;
        private int _outputVideoHeight;
        private int _outputVideoWidth;
        private string _address = "";
        private string _username = "";
        private string _password = "";
        private bool _zeroBased = true;
        private int _outputVideoType = 1;
        private bool _enabled = true;
        private string _guid = "";

        /// <summary>
        /// Gets/Sets the IP Address of the decoder
        /// </summary>
        public string Address
        {
            get { return _address; }
            // Trimmed on set. Assigning null throws here, because Trim is called on the value.
            set { _address = value.Trim(); }
        }

        /// <summary>
        /// Gets/Sets the port number of the IP Decoder
        /// </summary>
        public int PortNumber
            {
                get { return _portNumber; }
                set { _portNumber = value; }
            }
        
        /// <summary>
        /// Gets/Sets the username associated to this ip decoder
        /// </summary>
        public string UserName
            {
                get { return _username ; }
                // Trimmed on set, so a null value throws. The password below is stored exactly as
                // given.
                set { _username = value.Trim() ; }
            }

        /// <summary>
        /// Gets/Sets the password associcated to this ip decoder
        /// </summary>
        public string Password
            {
                get { return _password ; }
                set { _password = value ; }
            }
        
        /// <summary>
        /// Gets/Sets the number of ports on the IP Decoder
        /// </summary>
        public int NumberOfOutputs
            {
                get { return _numOutputs; }
                set { _numOutputs = value; }
            }

        /// <summary>
        /// Gets/Sets if this IP decoder is zero based
        /// </summary>
        public bool IsZeroBased
            {
                get { return _zeroBased; }
                set { _zeroBased = value; }
            }

        /// <summary>
        /// Gets/Sets the number of audio channels into the IP Decoder
        /// </summary>
        public int NumberAudioIn
            {
                get { return _numAudioIn; }
                set { _numAudioIn = value; }
            }

        /// <summary>
        /// Gets/Sets the number of audio channels out from the IP Decoder
        /// </summary>
        public int NumberAudioOut
        {
            get { return _numAudioOut; }
            set { _numAudioOut = value; }
        }

        /// <summary>
        /// Gets/Sets the video type
        /// </summary>
        public int VideoType
        {
            get { return _outputVideoType; }
            set
            {
                // Zero and negative values are ignored, so the type stays at its last positive
                // value, which starts at 1.
                if (value > 0)
                {
                    _outputVideoType = value;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the output video height of the decoder when its encoding
        /// </summary>
        public int OutputVideoHeight
            {
                get { return _outputVideoHeight; }
                set { _outputVideoHeight = value; }
            }

        /// <summary>
        /// Gets/Sets the output video width of the decoder when its encoding
        /// </summary>
        public int OutputVideoWidth
            {
                get { return _outputVideoWidth ; }
                set { _outputVideoWidth = value; }
            }

        /// <summary>
        /// Turns this decoder ot OFF or ON
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Gets/Sets the decoder GUID
        /// </summary>
        public string DecoderGuid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public IPDecoder() 
        { }

        /// <summary>
        /// copy constructor
        /// </summary>
        /// <param name="copyMe"></param>
        public IPDecoder(IPDecoder copyMe)
        {
            // The values go through the property setters, so the address and user name are trimmed
            // again. A source whose address or user name is null makes this throw.
            Address = copyMe.Address;
            Enabled = copyMe.Enabled;
            DecoderGuid = copyMe.DecoderGuid;
            IsZeroBased = copyMe.IsZeroBased;
            NumberAudioIn = copyMe.NumberAudioIn;
            NumberAudioOut = copyMe.NumberAudioOut;
            NumberOfOutputs = copyMe.NumberOfOutputs;
            OutputVideoHeight = copyMe.OutputVideoHeight;
            OutputVideoWidth = copyMe.OutputVideoWidth;
            Password = copyMe.Password;
            PortNumber = copyMe.PortNumber;
            UserName = copyMe.UserName;
            // The VideoType setter skips values of zero or less. A source can only hold a positive
            // type, so the copy gets the same value.
            VideoType = (int)copyMe.VideoType;
        }
    }

    [Serializable]
    public class CameraPTZPresets
    {
        private Int16 m_ptzPresetID;
        private string m_ptzPresetName;

        public CameraPTZPresets()
        { }

        public CameraPTZPresets(CameraPTZPresets obj)
        {
            // The preset ID and name are copied field by field. The string is immutable, so the
            // copy does not depend on the original.
            m_ptzPresetID = obj.m_ptzPresetID;
            m_ptzPresetName = obj.m_ptzPresetName;
        }

        public CameraPTZPresets(Int16 ptzPresetID, string ptzPresetName)
        {
            m_ptzPresetID = ptzPresetID;
            m_ptzPresetName = ptzPresetName;
        }

        public Int16 PtzPresetID
        {
            get { return m_ptzPresetID; }
            set { m_ptzPresetID = value; }
        }

        public string PtzPresetName
        {
            get { return m_ptzPresetName; }
            set { m_ptzPresetName = value; }
        }
    }

    /// <summary>
    /// This object stores and allows recreation of an HVR configuration in a single object
    /// and all the associates with these one object.
    /// </summary>
    [Serializable]
    public class HVRConfigSnapshot
    {
        #region member vars

        /// <summary>
        /// gets/sets the version of the HVR software that the client application is communicating with. 
        /// 'hvrVersion' has to be in an 'xxx.xxx.xxx.xxx' format
        /// </summary>
        public string HVRVersion
            { get { return _hvrVersion; } set { _hvrVersion = value.Trim(); } }

        /// <summary>
        /// gets/sets the UserName of the current user of the client application that is creating this snapshot
        /// </summary>
        public string CreatedBy
            { get { return _createdBy; } set { _createdBy = value.Trim(); } }

        /// <summary>
        /// gets/sets the utc datetime in Ticks that this configuration snapshot was created
        /// </summary>
        public long CreatedUTCTicks
            { get { return _utcCreated.Ticks; } set { _utcCreated = new DateTime(value, DateTimeKind.Utc); } }

        /// <summary>
        /// gets/sets the utc datetime that this configuration snapshot was created
        /// </summary>
        [XmlIgnore]
        public DateTime SnapshotCreatedUTC
        { get { return _utcCreated; } set { _utcCreated = value; } }

        /// <summary>
        /// gets/sets the local datetime that this configuration snapshot was created
        /// </summary>
        [XmlIgnore]
        public DateTime SnapshotCreatedLocal
            { get { return _utcCreated.ToLocalTime() ; } set { _utcCreated = value.ToUniversalTime(); }}

        /// <summary>
        /// gets/sets the cpu ID of the HVR machine
        /// </summary>
        public string HVR_CPUID
        {
            get { return _cpuID; }
            set { _cpuID = value.Trim(); }
        }

        /// <summary>
        /// gets/sets the user comment of this configuration snapshot
        /// </summary>
        public string Comment
            { get { return _comment; } set { _comment = value.Trim(); } }
        
        /// <summary>
        /// Gets/sets camera list that was on the HVR machine if this object was created from that way
        /// </summary>
        public Camera[] Cameras
        {
            get
            {
                // The getter returns a new array each time. Replacing an element of that array
                // does not change the snapshot, but the Camera objects are the same instances that
                // the snapshot holds.
                Camera[] ret = new Camera[_camList.Count];
                _camList.CopyTo(ret);
                return ret;
            }
            set
            {
                // A null value is ignored and leaves the current list as it is, unlike the
                // IPDecoders, EventActions and SerialSettings setters.
                if (value == null) return ;
                if (_camList == null) _camList = new ArrayList();
                _camList.Clear();
                try
                {
                    // If an element is not a Camera, the cast throws. The list is then cleared, so
                    // a partly filled list is never kept.
                    foreach (Camera iptu in value)
                        _camList.Add(iptu);
                }
                catch (Exception e)
                { _camList.Clear(); }
            }
        }

        /// <summary>
        /// Gets/sets the list of options on the system
        /// </summary>
        public Option[] Options
        {
            get
            {
                Option[] ret = new Option[_optionList.Count];
                _optionList.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_optionList == null) _optionList = new ArrayList();
                _optionList.Clear();
                try
                {
                    // A failed cast part way through leaves an empty option list, not a partial
                    // one.
                    foreach (Option iptu in value)
                        _optionList.Add(iptu);
                }
                catch (Exception e)
                { _optionList = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets if the time sync is on
        /// </summary>
        [XmlIgnore]
        public TimeSyncData TimeSyncSettings { get {
                // Any failure while reading options, such as an option with a null name, category
                // or value, is logged. It then falls through to the "off" result below.
                try
                {
                    // Options returns a new array, so this search works on a snapshot of the
                    // option list taken now.
                    List<Option> optList = new List<Option>(Options);
                    Option opt = null;
                    // Name and category are compared without regard to case. Both must match, so
                    // an option named "TimeServerIP" in any other category is ignored.
                    opt = optList.Find(
                    delegate(Option testMe) { return testMe.Name.ToLower() == "TimeServerIP".ToLower() && testMe.Category.ToLower() == "TimeSync".ToLower(); }
                    );

                    if (opt != null)
                    {
                        string server = "";
                        string syncMethod = "";
                        string hourEvery = "";
                        int hoursEvery = 0;
                        // The server is trimmed, so a value of only spaces counts as empty and
                        // leaves sync off.
                        server = opt.Value.Trim();

                        opt = null ;
                        opt = optList.Find(
                        delegate(Option testMe) { return testMe.Name.ToLower() == "SyncMethod".ToLower() && testMe.Category.ToLower() == "TimeSync".ToLower(); }
                        );
                        if (opt != null)
                            syncMethod = opt.Value.Trim();
                        opt = null;
                        opt = optList.Find(
                        delegate(Option testMe) { return testMe.Name.ToLower() == "SyncEveryHour".ToLower() && testMe.Category.ToLower() == "TimeSync".ToLower(); }
                        );
                        if (opt != null)
                            hourEvery = opt.Value;

                        int tryWorkInt = 0;
                        // A value that is missing or cannot be parsed leaves the interval at zero.
                        // For example, "6" gives 6 hours, while "abc" or "" gives 0, and sync is
                        // then reported as off.
                        if (int.TryParse(hourEvery, out tryWorkInt)) hoursEvery = tryWorkInt;
                        // Sync counts as on only when there is a server, a sync method and an
                        // interval of at least one hour. If any one of them is missing, the result
                        // is the "off" value.
                        if (!string.IsNullOrEmpty(server) &&
                            !string.IsNullOrEmpty(syncMethod) &&
                            hoursEvery > 0)
                            return new TimeSyncData(true, server, syncMethod, hoursEvery);
                    }
                }
                catch (Exception e)
                { Trace.WriteLine("Error looking in options for time sync settings: " + e.ToString()); }
                // Reached when the server option is missing, when any required value is empty or
                // not positive, or when an exception was caught.
                return new TimeSyncData(false, "", "" , 0);
            }
        }

        /// <summary>
        /// gets the HVRs serial number
        /// </summary>
        /// <returns></returns>
        public string HVRSerialNumber()
        {
            string ret = "";
            try
            {
                if (_optionList != null)
                {
                    foreach (Option opt in _optionList)
                    {
                        // The option name is trimmed and compared without regard to case. The
                        // first match wins, and an empty string is returned when there is no
                        // match.
                        if (opt.Name.Trim().ToLower() == "GTSerialNumber".ToLower())
                        {
                            ret = opt.Value;
                            break;
                        }
                    }
                }
            }
            catch(Exception) { }
            return ret;
        }

        /// <summary>
        /// Gets/sets the site information of the HVR.
        /// </summary>
        public SiteInfo SiteInfoHVR
        {
            // Both the getter and the setter go through the SiteInfo copy constructor. Changing
            // the returned object does not change the snapshot.
            get { return new SiteInfo(_hvrSiteInfo); }
            set { _hvrSiteInfo = new SiteInfo(value);}
        }

        /// <summary>
        /// Gets/Sets the camera groups on the hvr
        /// </summary>
        public CameraGroups CameraGroupsOnHVR
        {
            // Groups are copied in and out, so callers cannot change the stored groups except
            // through this setter or the renumbering method.
            get { return new CameraGroups(_camGroups); }
            set { _camGroups = new CameraGroups(value); }
        }

        /// <summary>
        /// gets/sets the PTZ types on the HVR
        /// </summary>
        public PTZType[] PTZTypeSettings
        {
            get
            {
                PTZType[] ret = new PTZType[_ptzTypes.Count];
                _ptzTypes.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                try
                {
                    if (_ptzTypes == null) _ptzTypes = new ArrayList();
                    _ptzTypes.Clear();
                    foreach (PTZType ptz in value)
                        _ptzTypes.Add(ptz);
                }
                catch (Exception e)
                { _ptzTypes = new ArrayList(); }
            }
        }

        /// <summary>
        /// Gets/sets the list of IP decoder hardware on the hvr server
        /// </summary>
        public IPDecoder[] IPDecoders
        {
            get
            {
                IPDecoder[] ret = new IPDecoder[_ipDecoder.Count];
                _ipDecoder.CopyTo(ret);
                return ret ;
            }
            set
            {
                // There is no null check here. A null value makes the foreach throw, which is
                // caught below and leaves an empty decoder list.
                try
                {
                    if (_ipDecoder == null) _ipDecoder = new ArrayList();
                    _ipDecoder.Clear();
                    foreach (IPDecoder ipd in value)
                        _ipDecoder.Add(ipd);
                }
                catch (Exception e)
                { _ipDecoder = new ArrayList (); }
            }
        }

        /// <summary>
        /// gets/sets the event actions on the hvr
        /// </summary>
        public EventAction[] EventActions
        {
            get
            {
                EventAction[] ret = new EventAction[_eventActions.Count];
                _eventActions.CopyTo(ret);
                return ret;
            }
            set
            {
                // A null value empties the event actions through the catch below, because nothing
                // returns early on null.
                try
                {
                    if (_eventActions == null) _eventActions = new ArrayList();
                    _eventActions.Clear();
                    foreach (EventAction iptu in value)
                        _eventActions.Add(iptu);
                }
                catch (Exception e)
                { _eventActions = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the serial settings on the HVR
        /// </summary>
        public SerialDataType[] SerialSettings
        {
            get
            {
                SerialDataType[] ret = new SerialDataType[_serialSettings.Count];
                _serialSettings.CopyTo(ret);
                return ret;
            }
            set
            {
                // A null value empties the serial settings through the catch below, because
                // nothing returns early on null.
                try
                {
                    if (_serialSettings == null) _serialSettings = new ArrayList();
                    _serialSettings.Clear();
                    foreach (SerialDataType iptu in value)
                        _serialSettings.Add(iptu);
                }
                catch (Exception e)
                { _serialSettings = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the POSDb config parm's
        /// </summary>
        public ConfigParm[] POSDBConfigParms
        {
            get
            {
                // The list is created on first read, so the getter never returns null even for a
                // snapshot restored without this element.
                if (_POSDBconfigParms == null) _POSDBconfigParms = new ArrayList();
                ConfigParm[] ret = new ConfigParm[_POSDBconfigParms.Count];
                _POSDBconfigParms.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_POSDBconfigParms == null) _POSDBconfigParms = new ArrayList();
                _POSDBconfigParms.Clear();
                try
                {
                    foreach (ConfigParm iptu in value)
                        _POSDBconfigParms.Add(iptu);
                }
                catch (Exception e)
                { _POSDBconfigParms = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the POS terminals
        /// </summary>
        public POS_Terminal[] POSTerminals
        {
            get
            {
                if (_POSTerminal == null) _POSTerminal = new ArrayList();
                POS_Terminal[] ret = new POS_Terminal[_POSTerminal.Count];
                _POSTerminal.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_POSTerminal == null) _POSTerminal = new ArrayList();
                _POSTerminal.Clear();
                try
                {
                    foreach (POS_Terminal iptu in value)
                        _POSTerminal.Add(iptu);
                }
                catch (Exception e)
                { _POSTerminal = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the POS terminal cameras
        /// </summary>
        public POS_Terminal_Camera[] POSTerminalCamera
        {
            get
            {
                if (_POSTerminalCamera == null) _POSTerminalCamera = new ArrayList();
                POS_Terminal_Camera[] ret = new POS_Terminal_Camera[_POSTerminalCamera.Count];
                _POSTerminalCamera.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_POSTerminalCamera == null) _POSTerminalCamera = new ArrayList();
                _POSTerminalCamera.Clear();
                try
                {
                    foreach (POS_Terminal_Camera iptu in value)
                        _POSTerminalCamera.Add(iptu);
                }
                catch (Exception e)
                { _POSTerminalCamera = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the POS Templates
        /// </summary>
        public BelriMex.POS.WCFClientService.DataObjects.PosTemplate[] PosTemplates
        {
            get
            {
                if (_posTemplates == null) _posTemplates = new ArrayList();
                BelriMex.POS.WCFClientService.DataObjects.PosTemplate[] ret = new BelriMex.POS.WCFClientService.DataObjects.PosTemplate[_posTemplates.Count];
                _posTemplates.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_posTemplates == null) _posTemplates = new ArrayList();
                _posTemplates.Clear();
                try
                {
                    foreach (BelriMex.POS.WCFClientService.DataObjects.PosTemplate iptu in value)
                        _posTemplates.Add(iptu);
                }
                catch (Exception e)
                { _posTemplates = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the datamining templates
        /// </summary>
        public BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport[] DataMiningReports
        {
            get
            {
                if (_dataMiningTempates == null) _dataMiningTempates = new ArrayList();
                BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport[] ret = new BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport[_dataMiningTempates.Count];
                _dataMiningTempates.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_dataMiningTempates == null) _dataMiningTempates = new ArrayList();
                _dataMiningTempates.Clear();
                try
                {
                    foreach (BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport iptu in value)
                        _dataMiningTempates.Add(iptu);
                }
                catch (Exception e)
                { _dataMiningTempates = new ArrayList(); }
            }
        }
               
        /// <summary>
        /// gets/sets the network cards
        /// </summary>
        public NetworkData[] NetworkCards
        {
            get
            {
                if (_networkCards == null) _networkCards = new ArrayList();
                NetworkData[] ret = new NetworkData[_networkCards.Count];
                _networkCards.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_networkCards == null) _networkCards = new ArrayList();
                _networkCards.Clear();
                try
                {
                    foreach (NetworkData iptu in value)
                        _networkCards.Add(iptu);
                }
                catch (Exception e)
                { _networkCards = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the system license data
        /// </summary>
        public SystemLicenseData[] SystemLicense
        {
            get
            {
                if (_systemLicenseData == null) _systemLicenseData = new ArrayList();
                SystemLicenseData[] ret = new SystemLicenseData[_systemLicenseData.Count];
                _systemLicenseData.CopyTo(ret);
                return ret;
            }
            set
            {
                if (value == null) return;
                if (_systemLicenseData == null) _systemLicenseData = new ArrayList();
                _systemLicenseData.Clear();
                try
                {
                    foreach (SystemLicenseData iptu in value)
                        _systemLicenseData.Add(iptu);
                }
                catch (Exception e)
                { _systemLicenseData = new ArrayList(); }
            }
        }

        /// <summary>
        /// gets/sets the netlimiter license limit, if supported and if any type of license limit is flagged on the system.
        /// if zero then the netlimiter license supported but the license is zero
        /// </summary>
        public int NetLimiterLimit
        {
            get { return _netLimiterLimit; }
            set { _netLimiterLimit = value; }
        }


        /// <summary>
        /// does this snapshot have any system license data
        /// </summary>
        [XmlIgnore]
        public bool HasSystemLicenseData
        {
            // False when the list is null or empty. AddSystemLicenseData with an empty dictionary
            // also leaves this false.
            get { return _systemLicenseData != null && _systemLicenseData.Count > 0 ; }
        }

        /// <summary>
        /// is the netlimiter supported on this system
        /// </summary>
        [XmlIgnore]
        public bool IsNetlimiterSupported
        {
            // -1 is the default and means not supported. Zero means supported with no license.
            // Anything above zero means in use. For example, -1 gives not supported, 0 gives
            // supported but not in use, and 5 gives supported and in use.
            get { return _netLimiterLimit > -1; }
        }

        /// <summary>
        /// is the netlimiter in use on this system
        /// </summary>
        [XmlIgnore]
        public bool IsNetlimiterInUse
        {
            get { return _netLimiterLimit > 0; }
        }
        #endregion

        /// <summary>
        /// simple constructor. does nothing
        /// </summary>
        public HVRConfigSnapshot()
        {
            // nothing to do
        }

        /// <summary>
        /// takes in the HVR properties and the username creating this snapshot
        /// </summary>
        public HVRConfigSnapshot(string hvrVersion, string createdby)
        {
            // The values are stored untrimmed here, whereas the HVRVersion and CreatedBy setters
            // trim what they are given.
            _hvrVersion = hvrVersion;
            _createdBy = createdby;
        }

        /// <summary>
        /// adds a camera to the camera list
        /// </summary>
        /// <param name="CameraToAdd"></param>
        public void AddCamera(Camera CameraToAdd)
        {
            // The camera is copied through its copy constructor, so later changes by the caller do
            // not reach the snapshot.
            _camList.Add(new Camera(CameraToAdd));
        }

        /// <summary>
        /// adds a list of IP decodes to the snapshot
        /// </summary>
        /// <param name="ipdecodeList"></param>
        public void AddIPDecoderList(List<IPDecoder> ipdecodeList)
        {
            if (ipdecodeList != null)
            {
                foreach (IPDecoder ipdecoder in ipdecodeList)
                {
                    // Each decoder is stored as a copy made by the IPDecoder copy constructor.
                    _ipDecoder.Add(new IPDecoder(ipdecoder));
                }
            }
        }

        /// <summary>
        /// adds a list of cameras to the camera list
        /// </summary>
        public void AddCameraList(List<Camera> camlist)
        {
            if (camlist != null)
            {
                foreach (Camera cam in camlist)
                {
                    _camList.Add(new Camera(cam));
                }
            }
        }

        /// <summary>
        /// sets a list of options from the HVR
        /// </summary>
        /// <param name="optionlist"></param>
        public void AddOptionList(List<Option> optionlist)
        {
            if (optionlist != null)
            {
                foreach (Option opt in optionlist)
                {
                    _optionList.Add(new Option(opt));
                }
            }
        }

        /// <summary>
        /// adds a ptz type
        /// </summary>
        public void AddPTZTypeList(List<PTZType> ptzlist)
        {
            if (ptzlist != null)
            {
                foreach (PTZType ptztype in ptzlist)
                {
                    _ptzTypes.Add(new PTZType(ptztype));
                }
            }
        }

        /// <summary>
        /// adds an option to the option list
        /// </summary>
        /// <param name="OptionToAdd"></param>
        public void AddOption(Option OptionToAdd)
        {
            _optionList.Add(new Option(OptionToAdd));
        }

        /// <summary>
        /// adds a list of event actions to the the event action list
        /// </summary>
        /// <param name="eaList"></param>
        public void AddEventActionList(List<EventAction> eaList)
        {
            if (eaList != null)
            {
                foreach (EventAction ea in eaList)
                {
                    _eventActions.Add(new EventAction(ea));
                }
            }
        }

        /// <summary>
        /// adds a list of serial settings to the serial setting list
        /// </summary>
        /// <param name="serialList"></param>
        public void AddSerialSettings(List<SerialDataType> serialList)
        {
            if (serialList != null)
            {
                foreach (SerialDataType serialType in serialList)
                {
                    _serialSettings.Add(new SerialDataType(serialType));
                }
            }
        }

        /// <summary>
        /// adds a POSDBConfigParm
        /// </summary>
        /// <param name="posdb_ConfigParm"></param>
        public void AddPOSDBConfigParms(ConfigParm posdb_ConfigParm)
        {
            if (_POSDBconfigParms == null)
                _POSDBconfigParms = new ArrayList();
            _POSDBconfigParms.Add(new ConfigParm(posdb_ConfigParm));
        }

        /// <summary>
        /// adds a list of POSDBConfigParms
        /// </summary>
        /// <param name="posdb_ConfigParms"></param>
        public void AddPOSDBConfigParmsList(List<ConfigParm> posdb_ConfigParms)
        {
            if (_POSDBconfigParms == null)
                _POSDBconfigParms = new ArrayList();
            // Unlike the camera and option list adders, this one has no null check on the list
            // passed in, so a null list throws here.
            foreach (ConfigParm configParm in posdb_ConfigParms)
            {
                _POSDBconfigParms.Add(new ConfigParm(configParm));
            }
        }

        /// <summary>
        /// adds POS_Terminal
        /// </summary>
        /// <param name="pos_terminal"></param>
        public void AddPOS_Terminal(POS_Terminal pos_terminal)
        {
            if (_POSTerminal == null)
                _POSTerminal = new ArrayList();
            // The terminal is stored as the same instance, not a copy, so later changes by the
            // caller show up in the snapshot.
            _POSTerminal.Add(pos_terminal);
        }

        /// <summary>
        /// adds a list of POS_Terminals
        /// </summary>
        /// <param name="pos_terminals"></param>
        public void AddPOS_TerminalList(List<POS_Terminal> pos_terminals)
        {
            if (_POSTerminal == null)
                _POSTerminal = new ArrayList();
            // No null check on the list passed in, and the terminals are stored by reference.
            foreach (POS_Terminal postterm in pos_terminals)
            {
                _POSTerminal.Add(postterm);
            }
        }

        /// <summary>
        /// adds a list of POS_Terminal_Cameras
        /// </summary>
        /// <param name="pos_terminal_cameras"></param>
        public void AddPOS_TerminalCameraList(List<POS_Terminal_Camera> pos_terminal_cameras)
        {
            if (_POSTerminalCamera == null)
                _POSTerminalCamera = new ArrayList();
            // No null check on the list passed in, and the items are stored by reference.
            foreach (POS_Terminal_Camera pos_termcam in pos_terminal_cameras)
            {
                _POSTerminalCamera.Add(pos_termcam);
            }
        }

        /// <summary>
        /// adds a list of pos templates
        /// </summary>
        public void AddPOSTemplateList(List<BelriMex.POS.WCFClientService.DataObjects.PosTemplate> ptList)
        {
            if (_posTemplates == null)
                _posTemplates = new ArrayList();
            // No null check on the list passed in, and the templates are stored by reference.
            foreach (BelriMex.POS.WCFClientService.DataObjects.PosTemplate pt in ptList)
            {
                _posTemplates.Add(pt);
            }
        }

        /// <summary>
        /// adds a list of data mining reports
        /// </summary>
        public void AddDataMiningReportList(List<BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport> dmReportList)
        {
            if (_dataMiningTempates == null)
                _dataMiningTempates = new ArrayList();
            // No null check on the list passed in, and the reports are stored by reference.
            foreach (BelriMex.DataMining.WCFClientService.DataObjects.DataMiningReport dmReport in dmReportList)
            {
                _dataMiningTempates.Add(dmReport);
            }
        }

        /// <summary>
        /// adds network card data
        /// </summary>
        public void AddNetworkcardData(NetworkData ndata)
        {
            if (_networkCards == null)
                _networkCards = new ArrayList();
            // The card data is stored by reference.
            _networkCards.Add(ndata);
        }

        /// <summary>
        /// adds system license data
        /// </summary>
        public void AddSystemLicenseData(Dictionary<string, string> license_data)
        {
            // Each call replaces the licenses already stored instead of adding to them. Duplicate
            // names cannot come in, because the source is a dictionary.
            _systemLicenseData  = new ArrayList();
            foreach (KeyValuePair<string, string> kvp in license_data)
            {
                SystemLicenseData sld = new SystemLicenseData(kvp.Key, kvp.Value);
                _systemLicenseData.Add(sld);
            }
        }


        #region change IDs methods
        /// <summary>
        /// this method will renumber the camera id in the event action, 
        /// the serial settings and the camera groups
        /// 
        /// an empty dictionary will cause no patching
        /// 
        /// dictionary 'key' = the old camera id and the 'value' = the new camera id
        /// </summary>
        /// <param name="Old_New_CameraIDs"></param>
        public void CameraGroupCameraIDRefactor(Dictionary<int, int> Old_New_CameraIDs)
        {
            if (Old_New_CameraIDs != null)
            {
                // Nothing is patched unless the map is non-null and has at least one entry. An
                // empty map leaves every ID as it was.
                if (_eventActions != null && Old_New_CameraIDs.Count > 0 && _eventActions.Count > 0)
                {
                    foreach (EventAction ea in _eventActions)
                    {
                        ea.CameraIDSwap(Old_New_CameraIDs);
                    }
                }
                if (_serialSettings != null && Old_New_CameraIDs.Count > 0 && _serialSettings.Count > 0)
                {
                    foreach (SerialDataType sdt in _serialSettings)
                    {
                        // The variable is reused for all four slots. A slot is written only when
                        // TryGetValue succeeds, so a failed lookup never stores this zero.
                        int newID = 0;
                        // A slot holding zero or less is treated as empty and is never looked up.
                        // A positive ID that is not a key in the map keeps its value. For example,
                        // with the map {5→12}, the slots 5, 0, 7, 5 become 12, 0, 7, 12.
                        if (sdt.Camera1 > 0 && Old_New_CameraIDs.TryGetValue(sdt.Camera1, out newID))
                            sdt.Camera1 = newID;
                        if (sdt.Camera2 > 0 && Old_New_CameraIDs.TryGetValue(sdt.Camera2, out newID))
                            sdt.Camera2 = newID;
                        if (sdt.Camera3 > 0 && Old_New_CameraIDs.TryGetValue(sdt.Camera3, out newID))
                            sdt.Camera3 = newID;
                        if (sdt.Camera4 > 0 && Old_New_CameraIDs.TryGetValue(sdt.Camera4, out newID))
                            sdt.Camera4 = newID;
                    }
                }
            }

            // Groups are rebuilt only when groups exist and the map has at least one entry. Event
            // actions and serial settings above are patched whether or not any groups exist.
            if (_camGroups == null)
                return;
            if (_camGroups.CameraGroupList.Count == 0)
                return;
            if (Old_New_CameraIDs == null)
                return;
            if (Old_New_CameraIDs.Count == 0)
                return;

            // create a new instance of camera groups
            CameraGroups newCamGroups = new CameraGroups();

            // where have been stored in positional order so lets do this
            CameraGroup grp = _camGroups.GetNextGroupAfterPosition(-1);
            while (grp != null)
            {
                // Each group is copied with its own settings and then emptied, so only the
                // renumbered cameras go back into it.
                CameraGroup newCamGrp_toAdd = new CameraGroup(grp);
                newCamGrp_toAdd.RemoveAllCameras();

                // Starting the walk at -1 takes the camera with the lowest position in the group.
                CameraInGroup camInGrp = grp.NextCameraAfterPosition(-1);
                while (camInGrp != null)
                {
                    // The lookup defaults to -1, so a camera whose ID is not a key in the map is
                    // never added to the new group. A key that maps to zero or less is also left
                    // out. Only mapped, positive IDs are carried over.
                    int newCamId = -1;
                    if (Old_New_CameraIDs.TryGetValue(camInGrp.CameraID, out newCamId))
                    {
                        // A new ID of zero or below marks a camera as deleted. Such a camera is
                        // dropped from the group, and its old position is not filled.
                        if (newCamId > 0)
                        {
                            // only if the id isn't a 'deleted cam' do we add this camera
                            newCamGrp_toAdd.AddCamera(newCamId, camInGrp.PositionInGroup);
                        }
                    }
                    // Cameras are walked in position order: each step asks for the first camera
                    // after the position just handled, starting from -1. Position order is
                    // therefore kept in the copy.
                    camInGrp = grp.NextCameraAfterPosition(camInGrp.PositionInGroup);
                }

                newCamGroups.CameraGroupList.Add(newCamGrp_toAdd);

                // now get the next group and look for cameras
                grp = _camGroups.GetNextGroupAfterPosition(grp.OrderOfCameraGroup);
            }

            // set the new cam groups
            _camGroups = newCamGroups;
        }

        /// <summary>
        /// this method will renumber the camera group ID in the event actions
        /// 
        /// an empty dictionary will cause no patching
        /// </summary>
        /// <param name="Old_New_GroupIDs"></param>
        public void CameraGroupID_GroupID_Refactor(Dictionary<int, int> Old_New_GroupIDs)
        {
            if (Old_New_GroupIDs != null)
            {
                // Same rule as for camera IDs: a null or empty map leaves every event action
                // untouched.
                if (_eventActions != null && Old_New_GroupIDs.Count > 0 && _eventActions.Count > 0)
                {
                    foreach (EventAction ea in _eventActions)
                    {
                        ea.CameraGroupIDSwap(Old_New_GroupIDs);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// returns if this is a valid configuration snapshot 
        /// </summary>
        /// <returns></returns>
        public bool SnapshotValid()
        {
            // A snapshot is valid only with a group collection, at least one camera and at least
            // one option. Decoders, PTZ types, POS data and licenses are not checked.
            if (_camGroups == null) return false;
            if (_camList  == null) return false;
            if (_camList.Count == 0) return false;
            if (_optionList  == null) return false;
            if (_optionList.Count == 0) return false;
            return true;
        }


        #region snapshot member vars
        private string _hvrVersion  = "";
        private string _createdBy = "";
        private DateTime _utcCreated = DateTime.MinValue;

        private ArrayList _optionList = new ArrayList();
        private ArrayList _camList = new ArrayList();
        private SiteInfo _hvrSiteInfo = new SiteInfo();
        private CameraGroups _camGroups = new CameraGroups();
        private string _comment = "";
        private string _cpuID = "";
        private ArrayList _ptzTypes = new ArrayList();
        private ArrayList _ipDecoder = new ArrayList();
        private ArrayList _eventActions = new ArrayList();
        private ArrayList _serialSettings = new ArrayList() ;
        private ArrayList _POSDBconfigParms = new ArrayList();
        private ArrayList _POSTerminal = new ArrayList();
        private ArrayList _POSTerminalCamera = new ArrayList();
        private ArrayList _posTemplates = new ArrayList();
        private ArrayList _dataMiningTempates = new ArrayList();
        private int _netLimiterLimit = -1;
        private ArrayList _networkCards = new ArrayList();
        private ArrayList _systemLicenseData = new ArrayList();
        #endregion


        #region Time Sync Settings
        /// <summary>
        /// time sync settings object
        /// </summary>
        [Serializable]
        public class TimeSyncData
        {
            private bool _isOn = false;
            private string _server = "";
            private string _syncMethod = "";
            private int _syncEveryHour = 0;

            /// <summary>
            /// gets if the time sync is on
            /// </summary>
            public bool IsTimeSyncOn
                { get { return _isOn ;} }

            /// <summary>
            /// gets the server used for time sync
            /// </summary>
            public string Server
                    { get { return _server ; } }

            /// <summary>
            /// gets the sync method
            /// </summary>
            public string SyncMethod
                    { get { return _syncMethod.ToUpper() ; } }

            /// <summary>
            /// gets the sync frequency
            /// </summary>
            public int SyncEveryHour
                    { get { return _syncEveryHour; } }

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="ison"></param>
            /// <param name="server_ip"></param>
            /// <param name="sync_method"></param>
            /// <param name="sync_every_hour"></param>
            public TimeSyncData(bool ison, string server_ip, string sync_method, int sync_every_hour)
            {
                // Values are stored as given. Whether sync is on is decided by the caller, and
                // TimeSyncSettings only passes true when all three values are present.
                _isOn = ison;
                _server = server_ip;
                _syncMethod = sync_method;
                _syncEveryHour = sync_every_hour;
            }
        }
        #endregion

        #region system license

        /// <summary>
        /// system licenses
        /// i.e. name = 'netlimiter' value = 'log'
        /// </summary>
        [Serializable]
        public class SystemLicenseData
        {
            /// <summary>
            /// gets/sets the license name
            /// </summary>
            public string LicenseName
            {
                get { return _licenseName; } 
                set {_licenseName = value;}
            }

            /// <summary>
            /// gets/sets the license value
            /// </summary>
            public string LicenseValue
            {
                get { return _licenseValue; } 
                set { _licenseValue = value;}
            }


            /// <summary>
            /// Both fields start as empty strings, so a default instance never returns null unless
            /// null is assigned.
            /// </summary>
            private string _licenseName = "";
            private string _licenseValue = "";

            /// <summary>
            /// default constructor
            /// </summary>
            public SystemLicenseData() { }

            /// <summary>
            /// constructor
            /// </summary>
            /// <param name="license_name"></param>
            /// <param name="license_value"></param>
            public SystemLicenseData(string license_name, string license_value)
            {
                _licenseName = license_name;
                _licenseValue = license_value;
            }
        }

        #endregion 


        #region Networking Data
        [Serializable]
        public class NetworkData
        {
            private string _name = "";
            private string _tcpip = "";
            private string _subnet = "";
            private string _dnsPrimary = "";
            private string _dnsSecondary = "";
            private string _gateway = "";
            private bool _isDHCP = false;
            private string _winsPrimary = "";
            private string _winsSecondary = "";
            private string _description = "";
            private bool _dnsAutoUseDHCP = false;

            public string Description
            {
                get { return _description; }
            }

            public string WINS_Secondary
            {
                get { return _winsSecondary; }
                set { _winsSecondary = value.Trim(); }
            }

            public string WINS_Primary
            {
                get { return _winsPrimary; }
                set { _winsPrimary = value.Trim(); }
            }
            public bool IsDNS_DHCP
            {
                get { return _dnsAutoUseDHCP; }
                set { _dnsAutoUseDHCP = value; }
            }


            public string Gateway
            {
                get { return _gateway; }
                set { _gateway = value.Trim(); }
            }

            public string DNSSecondary
            {
                get { return _dnsSecondary; }
                set { _dnsSecondary = value.Trim(); }
            }

            public string DNSPrimary
            {
                get { return _dnsPrimary; }
                set { _dnsPrimary = value.Trim(); }
            }

            public bool IsDHCP
            {
                get { return _isDHCP; }
                set { _isDHCP = value; }
            }

            public string SubnetMask
            {
                get { return _subnet; }
                set { _subnet = value.Trim(); }
            }

            public string TCPIPAddress
            {
                get { return _tcpip; }
                set { _tcpip = value.Trim(); }
            }

            public string Name
            {
                get { return _name; }
            }

            public bool IsValid()
            {
                // With DHCP, no address fields are needed. Without it, an address, a subnet mask
                // and a gateway are required, and a primary DNS server is required unless DNS
                // comes from DHCP.
                if (this.IsDHCP)
                    return true;
                if (string.IsNullOrEmpty(this.TCPIPAddress) || string.IsNullOrEmpty(this.SubnetMask) || string.IsNullOrEmpty(this.Gateway))
                    return false;
                if (this.IsDNS_DHCP)
                    return true;
                if (string.IsNullOrEmpty(this.DNSPrimary))
                    return false;
                return true ;
            }


            /// <summary>
            /// This parameterless constructor is kept for the serializer. Name and Description have
            /// no setters, so code outside this class sets them only through the public
            /// constructor.
            /// </summary>
            internal NetworkData()
            {}

            public NetworkData (string NameOfNIC, string DescriptionOfNIC)
            {
                // Name and description are trimmed, so a null argument throws here.
                _name = NameOfNIC.Trim();
                _description = DescriptionOfNIC.Trim();
                _tcpip = "";
                _subnet = "";
                _isDHCP = false;
                _dnsPrimary = "";
                _dnsSecondary = "";
                _gateway = "";
                _dnsAutoUseDHCP = false;
                _winsPrimary = "";
                _winsSecondary = "";
            }
        }
        #endregion 
    }
}
