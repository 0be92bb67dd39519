/*
 * Holds a product record and two related records, each of which can be turned into XML in two
 * ways. XmlSerializer and DataContractSerializer read the attributed properties, while the
 * XMLStringInternal overrides build the same elements by hand, each adding its own fields after
 * base.XMLStringInternal. Product carries an ID, a code, three descriptions, a flag and a
 * ProductItems collection. ProductShipped extends it, so its string is the whole Product string
 * followed by SNUM and SDT. HVRSerialNumberStatus stands apart and pairs a serial number with two
 * flags. Product copies go through _copyme, which rebuilds the item collection from the source.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Microsoft.VisualBasic;
using System.Xml.XPath;
using BelriMex.Utility;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects.Internal {

    [DataContract]
    [XmlRootAttribute("PRODUCT")]
    public class Product : BelriMexXMLBase {

        /// <summary>
        /// Kept as a bool, but serializers see it only through GetbySCXIInt as 0 or 1.
        /// </summary>
        bool _getByScxiCode = false;
        int _productID;


        #region Serializable Properities
        [XmlElement("PID", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ProductID {
            get { return _productID; }
            set { _productID = value; }
        }

        [XmlElement("SCXI", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string SCXICode {
            get { return _scxiCode; }
            // Trimmed on set, so " AB1 " is stored as "AB1"; a null value throws
            // NullReferenceException from Trim.
            set { _scxiCode = value.Trim(); }
        }

        [XmlElement("PD1", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string Description1 {
            get { return _desc1; }
            // Trimmed on set like SCXICode, and likewise for the other two descriptions.
            set { _desc1 = value.Trim(); }
        }

        [XmlElement("PD2", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string Description2 {
            get { return _desc2; }
            set { _desc2 = value.Trim(); }
        }

        [XmlElement("PD3", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember()]
        public string Description3 {
            get { return _desc3; }
            set { _desc3 = value.Trim(); }
        }
        [XmlElement("GBSX", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember()]
        public int GetbySCXIInt {
            get { return _getByScxiCode ? 1 : 0; }
            // Any nonzero input counts as true, so setting 5 reads back as 1.
            set { _getByScxiCode = value == 0 ? false : true; }
        }


        [XmlElement("PIT")]
        [DataMember()]
        public ProductItems Items {
            get {
                // Created on demand because DataContractSerializer skips field initializers, so a
                // deserialized Product can reach this point with _pItems null.
                if (_pItems == null) { _pItems = new ProductItems(); }
                return _pItems;
            }
            set {
                // A null assignment gives an empty collection. Otherwise the property then holds a
                // new ProductItems built from the value, not the reference that was assigned.
                if (value == null) { _pItems = new ProductItems(); } else { _pItems = new ProductItems(value); }
            }
        }

        #endregion

        #region Methods

        public void ItemsAddProductItem(ProductItem addMe) {
            // Uses the same lazy creation as the Items getter, so adding works even when
            // deserialization left _pItems null.
            if (_pItems == null) { _pItems = new ProductItems(); }
            _pItems.ProductItemAdd(addMe);
        }
        public void ItemsAddSubstituteProductItem(ProductItem substituteItem, int forProductItemID) {
            _pItems.SubstituteProductItemAdd(substituteItem, forProductItemID);
        }
        #endregion

        #region XML Strings and Tags
        [XmlIgnore]
        public override string XMLStringInternal {
            get {
                string myXML;
                // Element order is fixed: base content, PID, SCXI, PD1 to PD3, GBSX only when the
                // flag is set, then PIT wrapping the items' own string.
                myXML = base.XMLStringInternal;
                myXML += ProductIDXML;
                myXML += this.SCXICodeXML;
                myXML += Description1XML;
                myXML += Description2XML;
                myXML += Description3XML;
                myXML += GetbySCXIIntXML;
                // Covers the deserialized case where _pItems was never assigned. A constructed
                // Product has a collection, so PIT is written even when it holds no items.
                if (_pItems != null) {
                    myXML = myXML + ("<PIT>" + _pItems.XMLStringInternal + "</PIT>");
                }
                return myXML;
            }
        }

        [XmlIgnore]
        public override string XMLClassTag {
            get { return "Product"; }
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.Product; }
        }

        #endregion

        #region Private Members
        string _scxiCode = "";
        string _desc1 = "";
        string _desc2 = "";
        string _desc3 = "";
        /// <summary>
        /// Initialized so that constructed instances never need the lazy paths; _copyme replaces it
        /// with a rebuilt collection.
        /// </summary>
        ProductItems _pItems = new ProductItems();

        /// <summary>
        /// The copy keeps the source's ProductID. The items are rebuilt rather than shared, and
        /// onlyShippedItems is handed to the ProductItems copy.
        /// </summary>
        private void _copyme(Product copyMe, bool onlyShippedItems) {
            this.ProductID = copyMe.ProductID;
            this.SCXICode = copyMe.SCXICode;
            this.Description1 = copyMe.Description1;
            this.Description2 = copyMe.Description2;
            this.Description3 = copyMe.Description3;
            // Reads copyMe.Items rather than the source's field, so a source whose collection is
            // null gets one created before the copy is built.
            _pItems = new ProductItems(copyMe.Items, onlyShippedItems);
            // Copies the flag through its 0/1 form, which maps back to the same bool.
            this.GetbySCXIInt = copyMe.GetbySCXIInt;
        }
        #endregion
        #region Constructors

        public Product() {
        }
        public Product(Product copyMe) {
            // Passes false for onlyShippedItems; in this file only ProductShipped(ProductShipped)
            // passes true.
            _copyme(copyMe, false);
        }

        public Product(Product copyMe, bool onlyShippedItems) {
            _copyme(copyMe, onlyShippedItems);
        }

        #endregion
        #region XML Members
        string GetbySCXIIntXML {
            get {
                // Nothing is written while the flag is false, so this string shows the flag only
                // as <GBSX>1</GBSX>.
                if (_getByScxiCode) {
                    return "<GBSX>" + GetbySCXIInt.ToString() + "</GBSX>";
                } else {
                    return "";
                }
            }
        }
        string ProductIDXML {
            get { return "<PID>" + ProductID.ToString() + "</PID>"; }
        }
        string Description3XML {
            get {
                return this._getDescXML(3);
            }
        }
        string Description2XML {
            get {
                return this._getDescXML(2);
            }
        }
        string Description1XML {
            get {
                return this._getDescXML(1);
            }
        }

        string _getDescXML(int descNum) {
            string desc = "";
            // Maps 1, 2 or 3 to the matching description and tag number; any other number returns
            // an empty string rather than an element.
            switch (descNum) {
                case 1:
                    desc = this.Description1;
                    break;
                case 2:
                    desc = this.Description2;
                    break;
                case 3:
                    desc = this.Description3;
                    break;
                default:
                    return ""; 
            }

            // An empty description becomes a self-closing element. Because the setter trims, a
            // Description2 of "   " is stored as "" and gives <PD2 />.
            if (desc == "") {
                return "<PD" + descNum.ToString() + " />";
            }
            // Non-empty text is passed through XMLHelper.XMLFriendlyString before wrapping, unlike
            // the numeric PID, which is written as is.
            desc = "<PD" + descNum.ToString() + ">" + BelriMex.Utility.XMLHelper.XMLFriendlyString(desc) + "</PD" + descNum.ToString() + ">";
            return desc;
        }

        string SCXICodeXML {
            get {
                // SCXI always gets an open and close tag pair, whatever its value, unlike the
                // descriptions, which collapse to a self-closing tag when empty.
                return "<SCXI>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(this.SCXICode) + "</SCXI>";
            }
        }
        #endregion


    }


    [DataContract()]
    [XmlRootAttribute("PRODUCTSHIPPED")]
    public class ProductShipped : Product {

        #region Serializable Properties

        [DataMember()]
        [XmlElement("SNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        public string SerialNumber {
            get { return _serialNumber; }
            // Stored as given, without the trimming that Product's string properties apply.
            set { _serialNumber = value; }
        }

        [DataMember()]
        [XmlElement("SDT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        public long ShipDateTics {
            // The ship date is written as raw ticks; the default MinValue goes out as 0.
            get { return _shipDate.Ticks; }
            // Rebuilt with Kind Local, so a date read back from SDT is treated as local time
            // whatever Kind the original had.
            set { _shipDate = new DateTime(value, DateTimeKind.Local); }
        }
        [XmlIgnore()]
        public DateTime ShipDate {
            get { return _shipDate; }
            // Keeps the Kind of the assigned DateTime, unlike the ticks setter.
            set { _shipDate = value; }
        }
        #endregion
        #region XML Strings and Tags
        [XmlIgnore]
        public override string XMLStringInternal {
            get {
                string myStr;
                myStr = base.XMLStringInternal;
                // SNUM and SDT come after the PIT block that Product's string ends with.
                myStr += SerialNumberXML;
                myStr += ShipDateTicksXML;
                return myStr;
            }
        }

        [XmlIgnore]
        public override string XMLClassTag {
            get { return "ProductShipped"; }
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.ProductShipped; }
        }

        #endregion

        #region Private Members

        string _serialNumber = "";
        DateTime _shipDate = DateTime.MinValue;
        #endregion
        #region Constructors
        public ProductShipped() {
        }

        public ProductShipped(Product aProduct)
            : base(aProduct) {

        }
        public ProductShipped(ProductShipped copyMe)
            : base(copyMe, true) {
            this.SerialNumber = copyMe.SerialNumber;
            this.ShipDate = copyMe.ShipDate;
        }

        #endregion
        #region XML Members
        string ShipDateTicksXML {
            get { return "<SDT>" + this.ShipDateTics.ToString() + "</SDT>"; }
        }
        string SerialNumberXML {
            get { return "<SNUM>" + XMLHelper.XMLFriendlyString(this.SerialNumber) + "</SNUM>"; }
        }
        #endregion

    }


    [XmlRootAttribute("HVRSERIALNUMSTAT")]
    [DataContract]
    public class HVRSerialNumberStatus : BelriMexXMLBase {
        string _serialNumber = "";
        /// <summary>
        /// The two flags are independent; nothing here ties CHKDONE to NUMEXIST, so any combination
        /// of the two can be stored.
        /// </summary>
        bool _serialNumberExists = false;
        bool _serialNumberExistCheckDone = false;

        #region Serializable Properties
        [XmlElement("SNUM", Form = XmlSchemaForm.Unqualified, DataType="string")]
        [DataMember]
        public string SerialNumber {
            get { return _serialNumber; }
            // Trimmed on set; a null value throws from Trim.
            set { _serialNumber = value.Trim(); }
        }
        [XmlElement("NUMEXIST", Form = XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember]
        public int SerialNumberExistINT {
            get { return _serialNumberExists ? 1 : 0; }
            // Nonzero counts as true, so 2 reads back as 1; CHKDONE below uses the same mapping.
            set { _serialNumberExists = value == 0 ? false : true; }
        }

        [XmlElement("CHKDONE", Form = XmlSchemaForm.Unqualified, DataType="int")]
        [DataMember]
        public int SerialNumberCheckDoneINT {
            get { return _serialNumberExistCheckDone ? 1 : 0; }
            set { _serialNumberExistCheckDone = value == 0 ? false : true; }
        }

        [XmlIgnore]
        public bool SerialNumberCheckDone {
            get { return _serialNumberExistCheckDone; }
            set { _serialNumberExistCheckDone = value; }
        }
        [XmlIgnore]
        public bool SerialNumberExists {
            get { return _serialNumberExists; }
            set { _serialNumberExists = value; }
        }
        #endregion
        #region XML Strings and Tags
        [XmlIgnore]
        public override string XMLStringInternal {
            get {
                string myXML;
                // Unlike Product's GBSX, both flags are always written after SNUM, as 0 or 1.
                myXML = base.XMLStringInternal;
                myXML += this.SerialNumberXML;
                myXML += this.SerialNumberExistINTXML;
                myXML += SerialNumberCheckDoneINTXML;
                return myXML;
            }
        }

        [XmlIgnore]
        public override string XMLClassTag {
            get { return "HVRSerialNumStat"; }
        }
        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRSerialNumberStauts; }
        }

        #endregion
        #region Constructors

        public HVRSerialNumberStatus() {
        }
        public HVRSerialNumberStatus(HVRSerialNumberStatus copyMe) {
            // Copies the serial number and both flags through their properties; the implicit base
            // constructor call means no BelriMexXMLBase state is copied here.
            this.SerialNumber = copyMe.SerialNumber;
            this.SerialNumberCheckDone = copyMe.SerialNumberCheckDone;
            this.SerialNumberExists = copyMe.SerialNumberExists;
        }
        #endregion
        #region XML Members
        string SerialNumberXML {
            get { return "<SNUM>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(this.SerialNumber) + "</SNUM>"; }
        }
        string SerialNumberExistINTXML {
            get { return "<NUMEXIST>" + SerialNumberExistINT.ToString() + "</NUMEXIST>"; }
        }

        string SerialNumberCheckDoneINTXML {
            get { return "<CHKDONE>" + SerialNumberCheckDoneINT.ToString() + "</CHKDONE>"; }
        }
        #endregion
    }
}
