/*
 * Holds a list of key/value configuration entries together with an action code, and turns them
 * into XML in two ways. XmlSerializer reads and writes the object through the upper-case element
 * attributes and the ConfigParmRows array property. XMLStringInternal instead builds a separate
 * mixed-case fragment by hand, wrapping each entry's XMLString in a ConfigParm element. ConfigParm
 * trims every string it stores and keeps visibility as an int, which the bool property reads and
 * writes as 1 or 0.
 */
using BelriMex.Utility;
using System;
using System.Xml.Serialization;
using BelriMex.BusinessObjects;
using System.Collections;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("CONFIGPARMS")]
    public class ConfigParms : BelriMexXMLBase
    {
        /// <summary>
        /// Both constructors create this list, so it is never null, and the array property copies
        /// rows in and out of it.
        /// </summary>
        ArrayList listParms;

        public ConfigParms()
            : base()
        {
            listParms = new ArrayList();
        }

        /// <summary>
        /// Sets the action directly through the enum, skipping the defined-value check that the
        /// integer Action setter applies.
        /// </summary>
        public ConfigParms(ConfigParmsActionEnum a)
            : base()
        {
            listParms = new ArrayList();
            this._action = a;
        }

        [XmlElement("CONFIGPARM")]
        public ConfigParm[] ConfigParmRows
        {
            // Returns a fresh array copy, so resizing the array or replacing entries in it does
            // not change this object; the ConfigParm instances themselves are shared.
            get
            {
                ConfigParm[] p = new ConfigParm[listParms.Count];
                listParms.CopyTo(p);
                return p;
            }
            set
            {
                // A null assignment is ignored and the current rows stay; any other array replaces
                // them entirely.
                if (value == null)
                {
                    return;
                }
                ConfigParm[] ps = value;
                listParms.Clear();
                foreach (ConfigParm p in ps)
                {
                    listParms.Add(p);
                }
            }
        }

        private ConfigParmsActionEnum _action = ConfigParmsActionEnum.Unknown;

        [XmlElement("ACTION",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int Action
        {
            get { return (int)_action; }
            set
            {
                // Values outside ConfigParmsActionEnum are dropped without error, so the previous
                // action (initially Unknown) is kept; assigning an undefined number leaves Action
                // unchanged.
                if (Enum.IsDefined(typeof(ConfigParmsActionEnum), value))
                {
                    _action = General.NumToEnum<ConfigParmsActionEnum>(value);
                }
            }
        }

        [XmlIgnore()]
        public ConfigParmsActionEnum ConfigParmsAction
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Appends without any duplicate check and returns the zero-based index the row received,
        /// so the first row added returns 0.
        /// </summary>
        public int AddConfigParmRow(ConfigParm cp)
        {
            return listParms.Add(cp);
        }

        private string ActionXML
        {
            // Uses the integer Action, so the enum's numeric value is written rather than its
            // name.
            get { return "<Action>" + this.Action + "</Action>"; }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string xml = this.ActionXML;
                // With no rows an empty ConfigParm element is still written, so the fragment
                // always carries at least one ConfigParm element.
                if (listParms.Count > 0)
                {
                    foreach (ConfigParm parms in this.ConfigParmRows)
                    {
                        xml += "<ConfigParm>";
                        xml += parms.XMLString;
                        xml += "</ConfigParm>";
                    }
                }
                else
                {
                    xml += "<ConfigParm />";
                }
                return xml;
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "ConfigParms"; }
        }

        [XmlIgnore()]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.ConfigParms;
            }
        }
    }

    public class ConfigParm : BelriMexXMLBase
    {
        private string _parentKey = "";
        private string _subKey = "";
        private string _value = "";
        private int _visible = 1;
        
        public ConfigParm()
        {
        }

        /// <summary>
        /// Each string is trimmed on the way in; passing null for any of them throws a
        /// NullReferenceException from Trim.
        /// </summary>
        public ConfigParm(string parentKey, string subKey, string val, bool visibleParameter)
        {
            _parentKey = parentKey.Trim();
            _subKey = subKey.Trim();
            _value = val.Trim();
            if (visibleParameter)
            {
                _visible = 1;
            }
            else
            {
                _visible = 0;
            }
        }

        /// <summary>
        /// Copies through the public setters, so values are trimmed again, and a Visible other than
        /// 1 in p becomes 0 here.
        /// </summary>
        public ConfigParm(ConfigParm p)
        {
            this.ParentKey = p.ParentKey;
            this.SubKey = p.SubKey;
            this.Value = p.Value;
            this.VisibleParameter = p.VisibleParameter;
        }

        [XmlElement("PARENTKEY",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string ParentKey
        {
            get { return _parentKey; }
            set { _parentKey = value.Trim(); }
        }

        [XmlElement("SUBKEY",Form = System.Xml.Schema.XmlSchemaForm.Unqualified,DataType = "string")]
        public string SubKey
        {
            get { return _subKey; }
            set { _subKey = value.Trim(); }
        }

        [XmlElement("VALUE",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Value
        {
            get { return _value; }
            set { _value = value.Trim(); }
        }

        [XmlElement("VISIBLE",Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int Visible
        {
            get { return _visible; }
            // Stores any integer as given, unlike the bool property, which only ever writes 1 or
            // 0.
            set { _visible = value; }
        }

        [XmlIgnore()]
        public bool VisibleParameter
        {
            get
            {
                // Only exactly 1 counts as visible; 0, 2 or -1 all read as false.
                if (_visible == 1)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    _visible = 1;
                }
                else
                {
                    _visible = 0;
                }
            }
        }

        private string ParentKeyXML
        {
            // The keys and the value are escaped before they are written, so markup characters go
            // out as text.
            get { return "<ParentKey>" + XMLHelper.XMLFriendlyString(_parentKey) + "</ParentKey>"; }
        }

        private string SubKeyXML
        {
            get { return "<SubKey>" + XMLHelper.XMLFriendlyString(_subKey) + "</SubKey>"; }
        }

        private string ValueXML
        {
            get { return "<Value>" + XMLHelper.XMLFriendlyString(_value) + "</Value>"; }
        }
        private string VisibleXML
        {
            get
            {
                // Reads through VisibleParameter, so a stored Visible of 2 is written as
                // <Visible>0</Visible>.
                int i = 0;
                if (this.VisibleParameter)
                {
                    i = 1;
                }
                return "<Visible>" + i.ToString() + "</Visible>";
            }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // Elements are always written in the order ParentKey, SubKey, Value, Visible.
                return this.ParentKeyXML + this.SubKeyXML + this.ValueXML + this.VisibleXML;
            }
        }
    }
}
