namespace BelriMex.BusinessObjects {

using System;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("HVROPTION")]
public class HVROption : BelriMexXMLBase 
{
    private string _optionName = "";
    private string _val = "";
    private bool _existInCentral = false;

    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("ONAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
    public string OptionName
    {
        get { return _optionName; }
        set { _optionName = value.Trim(); }
    }
    [System.Runtime.Serialization.DataMemberAttribute()] 
    [XmlElement("VAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
    public string OptionValue
    {
        get { return _val; }
        set { _val = value.Trim(); }
    }
    [XmlIgnore]
    public bool OptionIsSet
    {
        get 
        {
            return (OptionName != ""); 
        }
    }
    [XmlIgnore]
    public bool ExistsInCentral
    {
        get { return _existInCentral; }
        set { _existInCentral = value; }
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get { return "HVROption"; }
    }

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get { return base.XMLStringInternal +
            OptionNameXML +
            ValueXML; }
    }

    [XmlIgnore]
    public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
    {
        get
        {
            return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVROption;
        }
    }
        
    public HVROption() { }
    public HVROption(HVROption copyMe)
    {
        this.OptionName = copyMe.OptionName;
        this.OptionValue = copyMe.OptionValue;
    }

    private string OptionNameXML
    {
        get
        {
            if(this.OptionIsSet)
                return "<ONAME>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(this.OptionName) + "</ONAME>";
            return "";
        }
    }

    private string ValueXML
    {
        get
        {
            if(this.OptionIsSet)
                return "<VAL>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(_val) + "</VAL>";
            return "";
        }
    }

} //endof HVROption class
} //endof namespace

namespace BelriMex.BusinessObjects 
{
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;


[System.Runtime.Serialization.DataContractAttribute()]
[System.Xml.Serialization.XmlRootAttribute("DVRANALYTICSEVENT")]
public class DVRAnalyticsEvent : DVREventInfoBase 
{
    private int _cameraID = 0;
    private string _zoneName = "";
    private AnalyticsEventTypeEnum _analyticsType = AnalyticsEventTypeEnum.unknown;
    private long _objectID = 0;
    private short _cameraRuleNumber = 0;
    private string _analyticsEventTypeDesc = "";
    private string _ruleDesc = "";
    private string _objectClassName = "";
    private int _zoneID = 0;
    [System.Xml.Serialization.XmlElement("ANALYTICSEVENTTYPE", Form = XmlSchemaForm.Unqualified, DataType = "unsignedByte")] 
    [System.Runtime.Serialization.DataMemberAttribute()]
    public byte AnalyticsEventTypeByte
    {
        get { return (byte)_analyticsType; }
        set { 
            if (Enum.IsDefined(typeof(AnalyticsEventTypeEnum), value)) 
                _analyticsType = BelriMex.Utility.EnumUtils.NumToEnum<AnalyticsEventTypeEnum>(value);
        }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("CAMERAID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")] 
    public int CameraID
    {
        get { return _cameraID; }
        set { _cameraID = value; }
    }
    [System.Runtime.Serialization.DataMemberAttribute()] 
    [XmlElement("ZONE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")] 
    public string ZoneName
    {
        get { return _zoneName; }
        set { _zoneName = value.Trim(); }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("OBJECTID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")] 
    public long ObjectID
    {
        get { return _objectID; }
        set { _objectID = value; }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("RULE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "short")] 
    public short RuleNumber
    {
        get { return _cameraRuleNumber; }
        set { _cameraRuleNumber = value; }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("ANALYTICTYPEDESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")] 
    public string AnalyticsEventTypeDesc
    {
        get { return _analyticsEventTypeDesc; }
        set { _analyticsEventTypeDesc = value.Trim(); }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("RULEDESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")] 
    public string RuleDescription
    {
        get { return _ruleDesc; }
        set { _ruleDesc = value.Trim(); }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("OBJECTCLASSNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")] 
    public string ObjectClassName
    {
        get { return _objectClassName; }
        set { _objectClassName = value.Trim(); }
    }
    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("ZONEID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")] 
    public int ZoneID
    {
        get {return _zoneID;}
        set {_zoneID = value;}
    }

    [XmlIgnore]
    public override bool HasCameras
    {
        get
        {
            return true;
        }
    }

    [XmlIgnore]
    public AnalyticsEventTypeEnum AnalyticsEventType
    {
        get { return _analyticsType; }
        set { _analyticsType = value; }
    }

    [XmlIgnore]
    public string AlertName
    {
        get
        {
            string result = HVRUtility.getBelriMexAnalyticsAlertName(_analyticsType);
            if (result == "")
                result = this.AnalyticsEventTypeString;
            return result;
        }
    }
    [XmlIgnore]
    public string AlartAction
    {
        get
        {
            return HVRUtility.getBelriMexAnalyticsAlertAction(_analyticsType);
        }
    }
    [XmlIgnore]
    public string AnalyticsEventTypeString
    {
        get { 
            return BelriMex.Utility.EnumUtils.stringValue(_analyticsType); }
        set 
        {
            AnalyticsEventTypeEnum evType = AnalyticsEventTypeEnum.unknown;
            try { evType = BelriMex.Utility.EnumUtils.stringToEnum<AnalyticsEventTypeEnum>(value); }
            catch (Exception ex) { throw ex; }

            _analyticsType = evType; 
        } }

    [XmlIgnore]
    public override IEnumerable<int> CameraIds
    {
        get 
        {
            return new int[] { this._cameraID };
        }
    }

    public DVRAnalyticsEvent()
    {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventAnalytics;
    }

    public DVRAnalyticsEvent(string dvrname,
        List<string>dvrIP,
        string username,
        string password):
        base(dvrname,
        dvrIP,
        username,
        password)
    {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventAnalytics;
    }


    public DVRAnalyticsEvent(Guid hvrguid)
    {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventAnalytics;
        this.HVRGuid = hvrguid.ToString();
    }

    public DVRAnalyticsEvent(DVRAnalyticsEvent copyFrom)
    {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVREventAnalytics;
        this.HVRGuid = copyFrom.HVRGuid;
        this.DVRName = copyFrom.DVRName;
        this.UserName = copyFrom.UserName;
        this.Password = copyFrom.Password;
        foreach (string ip in copyFrom.DVRIPAddresses)
            this.AddTCPIPAddress(ip);
        this.MinutesToLocal = copyFrom.MinutesToLocal;
        this.ProcessedDateTime = copyFrom.ProcessedDateTime;
        this.RecordEndUTCTicks = copyFrom.RecordEndUTCTicks;
        this.RecordStartUTCTicks = copyFrom.RecordStartUTCTicks;
        this.EventDateTimeTicks = copyFrom.EventDateTimeTicks;
        this.CameraID = copyFrom.CameraID;
        this.ZoneName = copyFrom.ZoneName;
        this.ObjectID = copyFrom.ObjectID;
        this.RuleNumber = copyFrom.RuleNumber;
        this.AnalyticsEventTypeDesc = copyFrom.AnalyticsEventTypeDesc;
        this.RuleDescription = copyFrom.RuleDescription;
        this.AnalyticsEventType = copyFrom.AnalyticsEventType;
        this.ObjectClassName = copyFrom.ObjectClassName;
        this.ZoneID = copyFrom.ZoneID;
    }

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get {
        string result = base.XMLStringInternal;
        result += this.AnalyticsEventTypeByteXML;
        result += this.CameraIDXML;
        result += this.ZoneNameXML;
        result += this.ObjectIDXML;
        result += this.RuleNumberXML;
        result += this.AnalyticsEventTypeDescXML;
        result += this.RuleDescriptionXML;
        result += this.ObjectClassNameXML;
        result += this.ZoneIDXML;

               return result; }
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get
        {
            return "DVRAnalyticsEvent";
        }
    }

private string ZoneIDXML
    {
    get
    {
        return "<ZoneID>" + ZoneID.ToString() + "</ZoneID>";
    }
    }
    private string RuleDescriptionXML
    {
        get
        {
            if (RuleDescription == "")
                return "<RuleDesc />";
            else
                return "<RuleDesc>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(RuleDescription) + "</RuleDesc>";
        }
    }

    private string ObjectClassNameXML
    {
        get
        {
            if (ObjectClassName == "")
                return "<ObjectClassName />";
            else
                return "<ObjectClassName>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(ObjectClassName) + "</ObjectClassName>";
        }
    }

    private string AnalyticsEventTypeDescXML
    {
        get
        {
            if (AnalyticsEventTypeDesc == "")
                return "<AnalyticTypeDesc />";
            else
                return "<AnalyticTypeDesc>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(AnalyticsEventTypeDesc) + "</AnalyticTypeDesc>";
        }
    }

    private string RuleNumberXML
    {
        get
        {
            return "<Rule>" + this.RuleNumber.ToString() + "</Rule>";
        }
    }

    private string ObjectIDXML
    {
        get
        {
            return "<ObjectID>" + this.ObjectID.ToString() + "</ObjectID>";
        }
    }

    private string ZoneNameXML
    {
        get
        {
            return "<Zone>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(this.ZoneName) + "</Zone>";
        }
    }

    private string AnalyticsEventTypeByteXML
    {
        get
        {
            return "<AnalyticsEventType>" + this.AnalyticsEventTypeByte.ToString() + "</AnalyticsEventType>";
        }
    }

    private string CameraIDXML
    {
        get
        {
            return "<CameraID>" + this.CameraID.ToString() + "</CameraID>";
        }
    }

} //endof class
} //endof namespace

namespace BelriMex.BusinessObjects.Internal
{
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

    [System.Runtime.Serialization.DataContractAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("IITEMS")]
    public class Items : BelriMexXMLBase
    {
        private ArrayList _items = null;
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.Xml.Serialization.XmlElement("ITARR")]
        public Item[] ItemArray
        {
            get{
                if (_items == null)
                    _items = new ArrayList();

                Item[] result = new Item[_items.Count];
                _items.CopyTo(result);
                return result;
                }
            set
            {
                if (value == null) return;
                if (_items == null)
                    _items = new ArrayList();

                _items.Clear();
                foreach (Item i in value)
                    _items.Add(new Item(i));
            }
        }

        public bool ItemExists(Item checkMe)
        {
            if (_items == null)
                _items = new ArrayList();
            
            foreach (Item i in _items)
            {
                if (i.IsEqualTo(checkMe))
                    return true;
            }
            return false;
        }


        public void AddItem(Item i)
        {
            if (_items == null)
                _items = new ArrayList();

            if (!this.ItemExists(i))
                _items.Add(new Item(i));
        }

        public List<Item> GetItems(ItemTypeEnum itemtype)
        {
            if (_items == null)
                _items = new ArrayList();
            List<Item> results = new List<Item>();
            
            foreach (Item i in _items)
            {
                if (i.itemType.itemType == itemtype)
                    results.Add(i);
            }
            return results;
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string result = base.XMLStringInternal;

                if (_items != null)
                {
                    foreach (Item i in _items)
                        result += "<ITARR>" + i.XMLStringInternal + "</ITARR>";
                }

                return result;
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "IItems";
            }
        }

        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Items;
            }
        }

        public Items() { }
        public Items(Items copyMe)
        {
            foreach (Item i in copyMe.ItemArray)
                this.AddItem(i);
        }

    }//endof class
}//endof namespace

namespace BelriMex.BusinessObjects 
{
using System;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("SETREADERDATETIME")]
public class SetReaderDateTime : BelriMexXMLBase 
{
    private DateTime _newReaderDateTime = DateTime.MinValue;
    private bool _useCIReaderClock = true;
    [System.Xml.Serialization.XmlElement("NEWREADERDATETIME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")] 
    public string NewReaderDateTime
    {
        get{return _newReaderDateTime.ToString("s");}
        set 
        {
            DateTime test;
            if (DateTime.TryParse(value, out test))
            { _newReaderDateTime = test; }
        }
    }
    [System.Xml.Serialization.XmlElement("USECIREADERCLOCK", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "boolean")]
    public bool UseCIReaderClock
    {
        get{return _useCIReaderClock;}
        set{_useCIReaderClock = value;}
    }
    [XmlIgnore]
    public DateTime NewReaderDateTimeasDateTime
    {
        get { return _newReaderDateTime; }
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get
        {
            return "SetReaderDateTime";
        }
    }
    [XmlIgnore]
    public override string XMLStringInternal
    {
        get { return this.NewReaderDateTimeXML +
            this.UseCIReaderClockXML; }
    }

    public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
    {
        get
        {
            return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.SetReaderDateTime;
        }
    }

    public SetReaderDateTime(){}
    public SetReaderDateTime(bool UseCIReaderClock)
    {
        this._useCIReaderClock = UseCIReaderClock;
    }
    public SetReaderDateTime(DateTime NewReaderDateTime)
    {
        this._useCIReaderClock = false;
        this._newReaderDateTime = NewReaderDateTime;
    }

    private string NewReaderDateTimeXML
    {
        get
        {
            if (_newReaderDateTime == DateTime.MinValue)
                return "<NewReaderDateTime />";
            else
                return "<NewReaderDateTime>" + this.NewReaderDateTime + "</NewReaderDateTime>";
        }
    }

    private string UseCIReaderClockXML
    {
        get
        {
            int val = 0;
            if (this.UseCIReaderClock)
                val = 1;
            return "<UseCIReaderClock>" + val.ToString() + "</UseCIReaderClock>";
        }
    }

} //End of SetReaderDateTime class
} //endof namespace

namespace BelriMex.BusinessObjects
{
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("EVENTMENUTRANSACTION")]
[System.Runtime.Serialization.DataContractAttribute()] 
public class EventMenuTransaction : EventUserBase
{
    [XmlIgnore]
    public override string XMLClassTag
    {
        get
        {
            return "EventMenuTransaction";
        }
    }

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get { return base.XMLStringInternal; }
    }

    public EventMenuTransaction() {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.MenuLogin;
    } //endof EventMenuTransaction const()

}// endof EventMenuTransaction Class



}//endof namespace

namespace BelriMex.BusinessObjects
{
using System;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("EVENTCARD")]
public class EventEventNum : EventInfoRowBase
{
    private int _eventNum = 0;
    [System.Xml.Serialization.XmlElement("EVENTNUMBER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
    public int EventNumber
    {
        get { return _eventNum; }
        set {_eventNum = value;}
    }

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get { return base.XMLStringInternal + this.EventNumberXML; }
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get
        {
            return "EventEventNumber";
        }
    }

    private string EventNumberXML
    {
        get { return "<EventNumber>" + this._eventNum.ToString() + "</EventNumber>"; }
    }
    public EventEventNum() {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.EventNumber;
    } //endof EventEventNum const()

    public EventEventNum(DateTime EventTime, int MinutesToLocal, int EventNum) 
    {
        this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.EventNumber;
        this.EventDateTime = EventTime;
        this.MinutesToLocal = MinutesToLocal;
        this._eventNum = EventNum;
    }

}// endof EventEventNum Class

}//endof namespace

namespace BelriMex.BusinessObjects
{
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("HVRCAMERA2USAGE")]
public class HVRCameraUsage2 : HVRCameraUsage
{
    [XmlIgnore]
    public override string XMLClassTag
    {
        get
        {
            return "HVRCamera2Usage";
        }
    }

    [XmlIgnore]
    public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
    {
        get
        {
            return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRCameraUsage2;
        }
    }

    public HVRCameraUsage2() { }
    public HVRCameraUsage2(HVRCameraUsage h) : base(h) { }
    public HVRCameraUsage2(string hvr_guid, string hvr_serialnumber) : base(hvr_guid, hvr_serialnumber) { } 
}
}//endof namespace

namespace BelriMex.BusinessObjects
{
using System.Xml.Serialization;

[System.Runtime.Serialization.DataContractAttribute()]
[System.Xml.Serialization.XmlRootAttribute("HVRPOSTERMINAL")]
public class HVRTerminalBase : BelriMexXMLBase
{
    private string _TerminalNum = "";

    public HVRTerminalBase() { }
    public HVRTerminalBase(string ternum)
    {
        this.TerminalNumber = ternum;
    }

    public HVRTerminalBase(HVRTerminalBase t)
    {
        this.TerminalNumber = t.TerminalNumber;
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("TERMINALNUMBER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
    public string TerminalNumber
    {
        get { return _TerminalNum; }
        set { this._TerminalNum = value; }
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get { return "HVRPOSTerminal"; }
    }

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get { return this.TerminalNumberXML; }
    }

    private string TerminalNumberXML
    {
        get {
            string result = BelriMex.Utility.XMLHelper.XMLFriendlyString(this.TerminalNumber);
            return "<TerminalNumber>" + result + "</TerminalNumber>";
        }
    }

} //endof POS Terminal Base class
}//endof namespace

namespace BelriMex.BusinessObjects
{
using System;
using System.Collections;
using System.Xml.Schema;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("FEATURESUPPORT")]
public class FeaturesSupported : BelriMexXMLBase
{
    private string _hvrGUID = "";
    private ArrayList _features = null;

    public FeaturesSupported() { }
    public FeaturesSupported(FeaturesSupported fsCopy) 
    {
        if (fsCopy != null)
        {
            foreach (Feature f in fsCopy.Features)
                this.AddFeature(f);
            this.HVRGuid = fsCopy.HVRGuid;
        }
    }

    [System.Xml.Serialization.XmlElement("HVRGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string HVRGuid{
        get { return _hvrGUID.Trim().ToUpper(); }
        set { _hvrGUID = value.Trim().ToUpper(); }
    }

    [XmlElement("FEATURES")]
    public Feature[] Features
    {
        get
        {
            if (_features == null)
                _features = new ArrayList();

            Feature[] result = new Feature[_features.Count];
            _features.CopyTo(result);
            return result;
        }
        set
        {
            if (value == null) return;
            if (_features == null)
                _features = new ArrayList();

            _features.Clear();
            foreach (Feature f in value)
                _features.Add(f);
        }
    }

    public void AddFeature(Feature featureToAdd)
    {
        if (featureToAdd != null)
        {
            if (_features == null)
                this._features = new ArrayList();

            this._features.Add(new Feature(featureToAdd));
        }
    }

    public Feature GetFeature(string FeatureName)
    {
        Feature result = null;
        if (_features == null)
            _features = new ArrayList();

        foreach (Feature f in _features)
        {
            if (f.FeatureName.ToLower() == FeatureName.ToLower())
            {
                result = f;
                break;
            }
        }
        return result;
    }

    public bool FeatureExists(string FeatureName) {
        Feature locatedFeature = GetFeature(FeatureName);
        if (locatedFeature != null)
            return true;
        return false;
    }


    public bool FeatureExists(Feature featureToCheck)
    {
        if (featureToCheck != null)
        {
            Feature locatedFeature = GetFeature(featureToCheck.FeatureName);
            if (locatedFeature != null)
                return true;
            return false;
        }
        return false;
    }

    [XmlIgnore]
    public bool HVRGuidIsOK
    {
        get
        {
            return BelriMex.Utility.General.GuidISOK(this.HVRGuid);
        }
    }

    [XmlIgnore()]
    public override string XMLClassTag
    {
        get
        {
            return "FeatureSupport";
        }
    }

    [XmlIgnore()]
    public override string XMLStringInternal
    {
        get
        {
            string result = "";
            if (_features == null)
                _features = new ArrayList();
            if (_features.Count == 0)
                result += "<Features />";
            else
            {
                foreach (Feature f in _features)
                    result += "<Features>" + f.XMLStringInternal + "</Features>";
            }
            return base.XMLStringInternal + HVRGuidXML + result;
        }
    }

    [XmlIgnore]
    public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
    {
        get
        {
            return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.FeaturesSupported;
        }
    }

    private string HVRGuidXML
    {
        get
        {
            return "<HVRGUID>" + this.HVRGuid + "</HVRGUID>";
        }
    }

}//endof class
}//endof namespace

namespace BelriMex.BusinessObjects 
{
using System.Xml.Serialization;

[System.Runtime.Serialization.DataContractAttribute()]
[System.Xml.Serialization.XmlRootAttribute("POSPARM")]
public class POSParm : BelriMexXMLBase
{
    private string _parmKey = "";
    private string _parmValue = "";
    public POSParm() { }
    public POSParm(POSParm copyMe)
    {
        this.ParmKey = copyMe.ParmKey;
        this.ParmValue = copyMe.ParmValue;
    }

    [System.Xml.Serialization.XmlElement("K", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string ParmKey
    {
        get { return _parmKey; }
        set { _parmKey = value; }
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    [System.Xml.Serialization.XmlElement("V", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
    public string ParmValue
    {
        get { return _parmValue; }
        set { _parmValue = value; }
    }

    [XmlIgnore]
    public bool IsValidParm
    {
        get {
            if (this.ParmKey.Trim() == "")
                return false;
            if (this.ParmValue.Trim() == "")
                return false;
            return true;
        }
    }

    public bool IsEqual(POSParm checkMe)
    {
        if (this.ParmKey != checkMe.ParmKey)
            return false;
        if (this.ParmValue != checkMe.ParmValue)
            return false;
        return true;
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get { return "POSParm"; }
    }

    [XmlIgnore]
    public override string XMLStringInternal
    {
        get {
            string result = "";
            if (this.IsValidParm)
            {
                result += this.ParmKeyXML;
                result += this.ParmValueXML;
            }
            return result;
        }
    }

    private string ParmKeyXML
    {
        get
        {
            return "<K>" +
                BelriMex.Utility.XMLHelper.XMLFriendlyString(this.ParmKey) +
                "</K>";
        }
    }

    private string ParmValueXML
    {
        get
        {
            return "<V>" +
                BelriMex.Utility.XMLHelper.XMLFriendlyString(this.ParmValue) +
                "</V>";
        }
    }

} //endof pos number class
} // endof namespace

namespace BelriMex.BusinessObjects.Internal
{
using System;
using System.Xml.Serialization;

[System.Xml.Serialization.XmlRootAttribute("PRODUCTGET")]
[System.Runtime.Serialization.DataContractAttribute()]
public class ProductGet : BelriMexXMLBase
{
    private int _productID = int.MaxValue;
    private ProductGetActionEnum _myAction;
    public ProductGet() { }
    public ProductGet(ProductGet copyMe)
    {
        this.ProductID = copyMe.ProductID;
        this.ActionToDo = copyMe.ActionToDo;
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    [System.Xml.Serialization.XmlElement("PID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
    public int ProductID
    {
        get { return this._productID; }
        set { _productID = value; }
    }

    [System.Xml.Serialization.XmlElement("PACT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
    [System.Runtime.Serialization.DataMemberAttribute()]
    public int ProductActionINT
    {
        get { return (int)_myAction; }
        set 
        {
            if (Enum.IsDefined(typeof(ProductGetActionEnum), value))
                _myAction = BelriMex.Utility.General.NumToEnum<ProductGetActionEnum>(value);
        }
    }

    [XmlIgnore]
    public ProductGetActionEnum ActionToDo
    {
        get {return _myAction;}
        set {_myAction = value;}
    }

    [XmlIgnore()]
    public override string XMLStringInternal
    {
        get {
            string result = base.XMLStringInternal;
            result += this.ProductIDXML;
            result += this.ProductActionINTXML;
            return result;
        }
    }

    private string ProductActionINTXML
    {
        get
        {
            return "<PACT>" + ProductActionINT.ToString() + "</PACT>";
        }
    }

    private string ProductIDXML
    {
        get
        {
            if (this.ProductID == int.MaxValue) return "";
            return "<PID>" + this.ProductID.ToString() + "</PID>";
        }
    }

    [XmlIgnore()]
    public override string XMLClassTag
    {
        get
        {
            return "ProductGet";
        }
    }

    [XmlIgnore()]
    public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
    {
        get
        {
            return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.ProductGet;
        }
    }
} //endof ProductGet class
} //endof namespace

namespace BelriMex.BusinessObjects
{
using System.Xml.Schema;
using System.Xml.Serialization;

[System.Runtime.Serialization.DataContractAttribute()]
public class SoftwareUpdateTypeDetail : BelriMexXMLBase
{
    private int _id = 0;
    private string _desc = "";

    public SoftwareUpdateTypeDetail() { }
    public SoftwareUpdateTypeDetail(SoftwareUpdateDownloadType update_type) 
    {
        this._id = (int)update_type;
        this.Description = BelriMex.Utility.EnumUtils.stringValue(update_type);
    }

    public SoftwareUpdateTypeDetail(SoftwareUpdateTypeDetail copyFrom)
    {
        this.Description = copyFrom.Description;
        this.ID = copyFrom.ID;
    }

    [System.Runtime.Serialization.DataMemberAttribute()]
    [XmlElement("ID", Form = XmlSchemaForm.Unqualified, DataType = "int")]
    public int ID 
    {
        get { return _id; }
        set { _id = value; }
    }
    [XmlElement("DESC", Form = XmlSchemaForm.Unqualified, DataType = "string")]
    [System.Runtime.Serialization.DataMemberAttribute()]
    public string Description
    {
        get { return this._desc; }
        set { this._desc = value.Trim(); }
    }

    [XmlIgnore]
    public override string XMLClassTag
    {
        get { return "SoftwareUpdateTypeDetail"; }
    }

    public override string XMLStringInternal
    {
        get { return this.IDXML +
            this.DescriptionXML; }
    }

    [XmlIgnore]
    public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
    {
        get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.SoftwareUpdateTypeDetail; }
    }

    private string IDXML
    {
        get
        {
            return "<ID>" +
                _id.ToString() + 
                "</ID>";
        }
    }

    private string DescriptionXML
    {
        get
        {
            return "<Desc>" +
                this.Description + "</Desc>";
        }
    }
} //endof softwareupdatetypedetail class
} //endof namespace
