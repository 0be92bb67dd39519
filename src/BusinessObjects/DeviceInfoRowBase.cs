/*
 * Holds one device setting: a DeviceInfoTypesEnum type, a float value and a flag saying whether
 * that value is a whole number. The row is written both through XmlSerializer attributes and
 * through the hand-built XMLStringInternal fragment. The type can be set by number, by name or
 * directly, and the number and name routes drop or reject values the enum does not define.
 * LockMode gets special handling: its name travels as a long descriptive string, and reading its
 * value turns anything outside 1 to 3 into 1. Type numbers below zero mark system options, which
 * map to short option names.
 */
using System;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    public class DeviceInfoRowBase : BelriMexXMLBase
    {

        #region member vars
        private DeviceInfoTypesEnum _infoType;
        /// <summary>
        /// Starts at -1 until a value is assigned; for a LockMode row, the first read turns this
        /// into 1.
        /// </summary>
        private float _infoValue = -1;
        /// <summary>
        /// Defaults to true, so rows built by the two-argument constructor report ValueIsInt as 1.
        /// </summary>
        bool _valueIsInt = true;
        #endregion

        #region Constructors
        public DeviceInfoRowBase() : base() { }
        public DeviceInfoRowBase(
        DeviceInfoTypesEnum deviceinfotype, float value) : base()
        {
            // The type is assigned before the value because the DeviceInfoValue accessors branch
            // on _infoType.
            DeviceInfoTypeInt = (int)deviceinfotype;
            DeviceInfoValue = value;
        }
        public DeviceInfoRowBase(
            DeviceInfoTypesEnum deviceinfotype, float value, bool ValueisINT) : base()
        {
            DeviceInfoTypeInt = (int)deviceinfotype;
            DeviceInfoValue = value;
            _valueIsInt = ValueisINT;
        }
        #endregion

        #region XMLProps
        [XmlElement("DEVICEINFOTYPEINT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "int")]
        public virtual int DeviceInfoTypeInt
        {
            get { return (int)_infoType; }
            set
            {
                // A number the enum does not define is ignored without error, so the row keeps its
                // previous type, which is the enum's zero value for a new row.
                if (Enum.IsDefined(typeof(DeviceInfoTypesEnum), value))
                {
                    _infoType = General.NumToEnum<DeviceInfoTypesEnum>(value);

                }
            }
        }
        // use this to set the type
        [XmlElement("DEVICEINFOTYPESTRING", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "string")]
        public string DeviceInfoTypeString
        {
            get
            {
                // LockMode is written as this long descriptive text instead of its enum name; the
                // setter below recognises the exact same text, so the value round-trips.
                if (_infoType == DeviceInfoTypesEnum.LockMode)
                    return "LockMode, 1=Always open on valid identify; 2=Never open; 3=Only open if Menu key is pressed before identify is entered";
                else
                    return _infoType.ToString(); 
            }
            set
            {
                // special handle for backwards compat, old XML has LockMode typed like this:
                if (value == "LockMode, 1=Always open on valid identify; 2=Never open; 3=Only open if Menu key is pressed before identify is entered")
                {
                    _infoType = DeviceInfoTypesEnum.LockMode;
                    return;
                }
                   

                try
                {
                    // Parsing ignores case, so "lockmode" works, and Enum.Parse also accepts a
                    // numeric string even when no member has that number. Any parse failure, a
                    // null value included, comes out as a plain Exception that names the input.
                    DeviceInfoTypesEnum dcit = (DeviceInfoTypesEnum)Enum.Parse(typeof(DeviceInfoTypesEnum), value, true);
                    _infoType = dcit;
                }
                catch
                {
                    throw new Exception(String.Format("Invalid type, can't convert {0} to DeviceInfoTypes", value));
                }
            }
        }
        [XmlElement("DEVICEINFOVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
        DataType = "float")]
        public virtual float DeviceInfoValue
        {
            get
            {
               
                // The getter writes back as well as returns: a LockMode row holding 5 stores and
                // returns 1, so later reads and the XML output both show 1.
                if (_infoType == DeviceInfoTypesEnum.LockMode)
                {
                    if (_infoValue != 1 && _infoValue != 2 && _infoValue != 3)
                        _infoValue = 1; // force to 1 if we're trying to get an invalid lockmode
                }
                return this._infoValue;
            }
            set
            {
                if (_infoType == DeviceInfoTypesEnum.LockMode)
                    if (value == 1 || value == 2 || value == 3)
                        _infoValue = value;
                    else
                        _infoValue = 1; // if there is weird data, force to allowed
                _infoValue = value;
            }
        }
        [XmlElement("VALUEISINT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType = "int")]
        public int ValueIsInt
        {
            get
            {
                if (_valueIsInt)
                    return 1;
                else return 0;
            }
            set
            {
                // Any nonzero number, such as 2 or -1, counts as true; the getter only ever
                // returns 1 or 0.
                if (value == 0) _valueIsInt = false;
                else _valueIsInt = true;
            }
        }
        [XmlIgnore]
        public bool DeviceInfoValueIsInt
        {
            get
            { return _valueIsInt; }
            set
            { _valueIsInt = value; }
        }
        #endregion

        #region other props
        [XmlIgnore]
        public virtual DeviceInfoTypesEnum InfoType
        {
            get { return this._infoType; }
            set { this._infoType = value; }
        }
        [XmlIgnore]
        public bool ValueIsString
        {
            get
            {
                return false;
            }
        }
        [XmlIgnore]
        public string ValueString
        {
            get
            { return this.DeviceInfoValue.ToString(); }
        }
        #endregion
        #region System Options
        [XmlIgnore]
        public bool IsSystemOption
        {
            get
            {
                // Negative type numbers are the ones treated as system options; SysOptionName
                // applies the same test.
                return (DeviceInfoTypeInt < 0);
            }
        }
        [XmlIgnore]
        public string SysOptionName
        {
            get
            {
                if (DeviceInfoTypeInt < 0 )
                {
                    // Only these five types have option names; any other negative type, and every
                    // non-negative one, yields an empty string.
                    switch(this._infoType)
                    {
                        case DeviceInfoTypesEnum.DoorSensorDelay:
                            return "ODD";
                        case DeviceInfoTypesEnum.UnlockDuration:
                            return "LockOn";
                        case DeviceInfoTypesEnum.LockMode:
                            return "LockMode";
                        case DeviceInfoTypesEnum.MustChooseButton:
                            return "MustChoiceinOut";
                        case DeviceInfoTypesEnum.EuropACLock:
                            return "EuropACLock";
                        default:
                            return "";
                    }
                }
                else return "";
            }
        }
        #endregion
        #region XML data

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Element names here are mixed case and differ from the upper-case XmlElement
                // names, so this fragment and XmlSerializer output are not interchangeable. The
                // order is type number, type name, value, flag.
                string ret =DeviceInfoTypeIntXML +
            DeviceInfoTypeStringXML +
            DeviceInfoValueXML+
            ValueAsIntXML;
                return ret;
            }
        }

        string DeviceInfoTypeIntXML
        {
            get
            {
                int infoint = (int)this._infoType;

                return "<DeviceInfoTypeInt>" + infoint.ToString() + "</DeviceInfoTypeInt>";
            }
        }
        string DeviceInfoTypeStringXML
        {
            get
            {
                return "<DeviceInfoTypeString>" + this.DeviceInfoTypeString + "</DeviceInfoTypeString>";
            }
        }
        string DeviceInfoValueXML
        {
            get
            {
                // Uses the getter, so the LockMode coercion also applies to the written value.
                return "<DeviceInfoValue>" + this.DeviceInfoValue.ToString() + "</DeviceInfoValue>";
            }
        }
        string ValueAsIntXML
        {
            get
            {
                return "<ValueIsInt>" + this.ValueIsInt.ToString() + "</ValueIsInt>";
            }
        }
        #endregion
    }
}
