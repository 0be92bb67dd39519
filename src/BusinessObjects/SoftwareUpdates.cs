/*
 * Describes a system by GUID and serial number. The derived class adds the software update types
 * the system supports and an update version. SoftwareUpdateBase0 normalizes and validates the GUID
 * and writes the first two elements of the hand-built XML. SoftwareUpdateTypesSupported appends
 * one UpdateType element per entry, then SUVER. The supported list can come from XmlSerializer
 * through the UpdateTypes setter, from every value of SoftwareUpdateDownloadType, or from a list
 * the caller supplies. Every reader of the list creates it on demand, because one constructor
 * leaves it null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRootAttribute(ElementName = "SOFTWAREUPDATEBASE0")]
    [DataContractAttribute]
    [KnownType(typeof(SoftwareUpdateBase))]
    [KnownType(typeof(SoftwareUpdateTypesSupported))]
    public class SoftwareUpdateBase0 : BelriMexXMLBase
    {
        private string _myGUID = "";
        private string _serialNumber = "";
        /// <summary>
        /// This GUID will get changed to uppercase and trimmed when set
        /// </summary>
        [XmlElement("MYGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string MyGUID
        {
            get { return _myGUID.Trim().ToUpper(); }
            // A null value throws here because Trim is called on it. The getter normalizes again,
            // which leaves stored values unchanged.
            set { _myGUID = value.Trim().ToUpper(); }
        }

        [XmlElement("SERIALNUMBER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string SerialNumber
        {
            get { return this._serialNumber; }
            // Trimmed on set only; the getter returns the stored value.
            set { this._serialNumber = value.Trim(); }
        }

        [XmlIgnore]
        public bool MyGuidOK
        {
            get
            {
                // The GUID counts as valid only if it is non-empty, parses with the Guid
                // constructor, and matches Guid.ToString() in the hyphenated 36-character form,
                // ignoring case. A GUID in braces, or 32 digits without hyphens, parses but fails
                // the comparison. A parse error is caught and reported as false.
                bool isOK = true;
                try
                {
                    if (MyGUID.Length > 0)
                    {
                        Guid g = new Guid(this.MyGUID);
                        string s = g.ToString();
                        if (s.ToUpper() != this.MyGUID.ToUpper())
                            isOK = false;
                    }
                    else
                        isOK = false;
                }
                catch
                {
                    isOK = false;
                }
                return isOK;
            }
        }

        public SoftwareUpdateBase0()
        {
        }
        public SoftwareUpdateBase0(SoftwareUpdateBase0 copyFrom)
        {
            this.MyGUID = copyFrom.MyGUID;
            this.SerialNumber = copyFrom.SerialNumber;
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "SoftwareUpdateBase0"; }
        }

        public override string XMLStringInternal
        {
            get { return MyGUIDXML + SerialNumberXML; }
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.SoftwareUpdateBase0; }
        }
        private string MyGUIDXML
        {
            get
            {
                // Checks the raw field, so a whitespace-only GUID also becomes the empty element.
                if (_myGUID.Trim() == "")
                    return "<MYGUID />";

                return "<MYGUID>" + this.MyGUID.Trim() + "</MYGUID>";
            }
        }
        private string SerialNumberXML
        {
            get
            {
                // The serial number is inserted without escaping; an empty one gives a
                // self-closing element.
                if (this.SerialNumber != "")
                    return "<SerialNumber>" + this.SerialNumber + "</SerialNumber>";
                return "<SerialNumber />";
            }
        }
    }

    [XmlRootAttribute(ElementName = "SOFTWAREUPDATETYPESSUPPORTED")]
    [DataContractAttribute]
    public class SoftwareUpdateTypesSupported : SoftwareUpdateBase0
    {
        /// <summary>
        /// Stays null after the constructor that takes baseData, which does not create it, so each
        /// reader below creates it first.
        /// </summary>
        private ArrayList _lstUpdateTypes;
        private int _softwareUpdateVer;

        [XmlElement("UPDATETYPE")]
        public SoftwareUpdateTypeDetail[] UpdateTypes
        {
            get { 
                if (_lstUpdateTypes == null)
                    _lstUpdateTypes = new ArrayList();
                
                // Returns a new array each time, so changes to the array do not reach the list.
                SoftwareUpdateTypeDetail[] fileArray = new SoftwareUpdateTypeDetail[_lstUpdateTypes.Count];
                _lstUpdateTypes.CopyTo(fileArray);
                return fileArray; 
            }
            set
            {
                if (value == null)
                    return; // empty xml file entries don't have _lstUpdateTypes.
                SoftwareUpdateTypeDetail[] jpgList = value;
                if (_lstUpdateTypes == null)
                    _lstUpdateTypes = new ArrayList();
                _lstUpdateTypes.Clear();
                foreach (SoftwareUpdateTypeDetail s in jpgList)
                {
                    // Each incoming item is replaced by a new SoftwareUpdateTypeDetail built from
                    // it. The old contents are discarded, not merged.
                    _lstUpdateTypes.Add(new SoftwareUpdateTypeDetail(s));
                }
            }
        }
        [DataMember]
        [XmlElement("SUVER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int SoftwareUpdateVersion
        {
            get { return this._softwareUpdateVer; }
            set { this._softwareUpdateVer = value; }
        }

        /// <summary>
        /// Use this function if the object is constructed in a client-assembly, and it wants to know what 
        /// update types are supported by BelriMexLite.
        /// </summary>
        public void PopulateSupportedSoftwareUpdates()
        {
            // Replaces any existing entries with one per enum value, in the order Enum.GetValues
            // returns them, which is ascending by underlying value.
            _lstUpdateTypes = new ArrayList();
            Array enumValues = Enum.GetValues(typeof(SoftwareUpdateDownloadType));
            foreach (SoftwareUpdateDownloadType sudt in enumValues)
            {
                SoftwareUpdateTypeDetail sutd = new SoftwareUpdateTypeDetail(sudt);
                _lstUpdateTypes.Add(sutd);
            }
        }

        public void PopulateSupportedSoftwareUpdates(List<SoftwareUpdateDownloadType> supportedTypes)
        {
            // Also replaces existing entries. Duplicates in supportedTypes become separate
            // entries, and an empty list leaves none.
            _lstUpdateTypes = new ArrayList();
            foreach (SoftwareUpdateDownloadType supportedType in supportedTypes)
            {
                SoftwareUpdateTypeDetail sutd = new SoftwareUpdateTypeDetail(supportedType);
                _lstUpdateTypes.Add(sutd);
            }
        }

        public SoftwareUpdateTypesSupported()
        {
            _lstUpdateTypes = new ArrayList();
        }
        public SoftwareUpdateTypesSupported (SoftwareUpdateBase0 baseData) : base(baseData)
        {
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "SoftwareUpdateTypesSupported"; }
        }

        public override string XMLStringInternal
        {
            get
            {
                string x = base.XMLStringInternal;

                if (_lstUpdateTypes == null)
                    _lstUpdateTypes = new ArrayList();
                // The else belongs to the if, not the foreach, so an empty list writes one
                // self-closing UpdateType element. The full output order is MYGUID, SerialNumber,
                // the UpdateType elements, then SUVER.
                if (_lstUpdateTypes.Count > 0)
                    foreach (SoftwareUpdateTypeDetail u in _lstUpdateTypes)
                        x += "<UpdateType>" + u.XMLStringInternal + "</UpdateType>";
                else
                    x += "<UpdateType />";

                x += SoftwareUpdateVersionXML;

                return x;
            }
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.SoftwareUpdateTypesSupported; }
        }

        private string SoftwareUpdateVersionXML
        {
            get { return "<SUVER>" + this.SoftwareUpdateVersion.ToString() + "</SUVER>"; }
        }
    }
}
