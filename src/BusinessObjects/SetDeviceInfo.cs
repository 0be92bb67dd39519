/*
 * Carries a device GUID, a flag asking for all device values, and a list of DeviceInfoRowBase
 * rows. It is written through XmlSerializer attributes and through the hand-built
 * XMLStringInternal. Rows are added one at a time, or PopulateAllDeviceTypes generates them for
 * the enum's defined types. DeviceGUIDOK checks that the GUID string is in the standard hyphenated
 * form.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System.Collections;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("SETDEVICEINFO")]
    public class SetDeviceInfo : BelriMexXMLBase
    {
        #region member vars
        /// <summary>
        /// Created in the constructor; every member that reads the rows expects it to be non-null.
        /// </summary>
        ArrayList listDeviceInfoTypes;
        string _deviceGUID = "";
        bool _getAllDeviceValues=false;
        #endregion

        #region XML props
        [XmlElement("DEVICEGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
DataType = "string")]
        public string DeviceGUID
        {
            get { return _deviceGUID.Trim().ToUpper(); }
            // Upper-cased but not trimmed on write; the getter trims, so stray spaces never appear
            // in reads or in the XML. A null value throws.
            set { _deviceGUID = value.ToUpper(); }
        }
        [XmlElement("GETALLDEVICEVALUES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
DataType = "boolean")]
        public bool GetAllDeviceValues
        {
            get { return this._getAllDeviceValues; }
            set { this._getAllDeviceValues = value; }
        }
        [XmlElement("ROW")]
        public DeviceInfoRowBase[] DeviceInfoRows
        {
            get
            {
                // Returns a new array on each call, but the rows in it are the same objects as in
                // the list, so editing one changes the stored row.
                DeviceInfoRowBase[] vals = new DeviceInfoRowBase[this.listDeviceInfoTypes.Count];
                this.listDeviceInfoTypes.CopyTo(vals);
                return vals;
            }
            set
            {
                // A null array keeps the current rows; any other array replaces the list contents.
                if (value == null) return;
                DeviceInfoRowBase[] vals = (DeviceInfoRowBase[])value;
                this.listDeviceInfoTypes.Clear();
                foreach (DeviceInfoRowBase d in vals)
                    this.listDeviceInfoTypes.Add(d);
            }
        }
        #endregion

        #region Constructors
        public SetDeviceInfo():base()
        {
            this.listDeviceInfoTypes = new ArrayList();
        }
        #endregion

        #region methods
        public int AddDeviceInfoRow(DeviceInfoRowBase dr)
        {
            // Returns the index that ArrayList.Add assigns, which is the row's position in the
            // list.
            return this.listDeviceInfoTypes.Add(dr);
        }
        public void PopulateAllDeviceTypes()
        {
            this.listDeviceInfoTypes.Clear();
            foreach (int intType in Enum.GetValues(typeof(DeviceInfoTypesEnum)))
            {
                try
                {
                    // Type number 0 is skipped; each other defined type, negative system options
                    // included, gets a row with value 0. Any row that fails to build is skipped
                    // without error.
                    if (intType == 0) continue;
                    DeviceInfoTypesEnum diType = General.NumToEnum<DeviceInfoTypesEnum>(intType);
                    DeviceInfoRowBase dirb = new DeviceInfoRowBase(diType, 0);
                    this.AddDeviceInfoRow(dirb);
                }
                catch { }
            }
        }
        #endregion

        #region XML IO
        [XmlIgnore]
        public bool DeviceGUIDOK
        {
            get
            {
                bool ret = true;
                try
                {
                    if (DeviceGUID.Length > 0)
                    {
                        // Accepts only the hyphenated form that Guid.ToString produces. A braced
                        // GUID or a 32-digit string without hyphens parses but fails the
                        // comparison, and an empty or unparseable GUID gives false.
                        System.Guid g = new System.Guid(this.DeviceGUID);
                        string gs = g.ToString();
                        if (gs.ToUpper() != this.DeviceGUID.ToUpper())
                            ret = false;
                    }
                    else ret = false;
                }
                catch
                {
                    ret = false;
                }
                return ret;
            }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {


                string ret = this.DeviceGUIDXML + this.GetAllDeviceValuesXML;
                if (this.listDeviceInfoTypes.Count > 0)
                {
                    // Each row's fragment is wrapped in Row tags; with no rows, a single empty Row
                    // element is written instead.
                    foreach (DeviceInfoRowBase dr in DeviceInfoRows)
                    {
                        ret += "<Row>";
                        ret += dr.XMLString;
                        ret += "</Row>";
                    }
                }
                else
                    ret += "<Row />";
                return ret;
            }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "SetDeviceInfo";
            }
        }
        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.SetDeviceInfo;
            }
        }
        string GetAllDeviceValuesXML
        {
            get
            {
                int retint = 0;
                if (this.GetAllDeviceValues) retint = 1;
                return "<GetAllDeviceValues>" + retint.ToString() + "</GetAllDeviceValues>";
            }
        }
        string DeviceGUIDXML
        {
            get
            {
                return "<DeviceGUID>" + this.DeviceGUID + "</DeviceGUID>";
            }
        }
        #endregion
    }
}
