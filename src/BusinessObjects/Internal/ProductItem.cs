/*
 * Item keeps the descriptive fields of an entry: IDs, parent ID, model number, size, version,
 * unit, three descriptions, VAI number, type and manufacturer. ProductItem adds a quantity, its
 * own ID, a shipped-in-product flag and a list of substitute ProductItems. String setters trim on
 * assignment, and the type and manufacturer setters store newly built objects. Copy constructors
 * chain: Item's copies the shared fields, then ProductItem's calls CopyDataFrom and re-adds
 * substitutes through SubstituteAddItem, which stores a one-level copy. Each class serializes both
 * through XmlSerializer/DataContract attributes and through XMLStringInternal, which appends its
 * elements to the base class's string.
 */
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Internal
{
	
	/// <summary>
	///DataContract and XMLRoot attributes are required for serialization.  
	///When using xml attributes other than XmlElement or XmlRoot, must specify 
	///Form = "qualified" as an attribute of each attribute or it won't deserailize
	///correctly.
	/// </summary>

	
	[XmlRoot("ITEM")]
	[DataContract]
	public class Item:BelriMexXMLBase
	{
		/// <summary>
		/// Strings start as "" so the XML fragments and IsEqualTo can call string methods on them;
		/// the setters call Trim on the value, so assigning null throws.
		/// </summary>
		private string _modelNumber="";
		private string _version="";
		private string _unit="";
		private string _desc1="";
		private string _desc2="";
		private string _desc3="";
		private string _vaiNumber="";
        private ItemType _itemType=new ItemType();
        private Manufacturer _manufacturer=new Manufacturer();
        private int _itemID;
        private int _size;
        /// <summary>
        /// Int32.MaxValue marks "no parent"; HasParentItem tests for exactly this value, so 0
        /// counts as a real parent ID.
        /// </summary>
        private int _parentItemID = Int32.MaxValue;
        
        public Item() {}
        /// <summary>
        /// Copies through the setters, so strings are trimmed again; itemType is copied only when
        /// the source's type is set, otherwise the fresh ItemType from the field initializer stays,
        /// and ItemManufacturer's setter builds a new Manufacturer from the source's.
        /// </summary>
        public Item(Item copyMe)
        {
            this.ParentItemID=copyMe.ParentItemID;
            this.ItemID=copyMe.ItemID;
            this.ModelNumber=copyMe.ModelNumber;
            this.Size=copyMe.Size;
            this.Unit=copyMe.Unit;
            this.VAINumber=copyMe.VAINumber;
            this.Version=copyMe.Version;
            this.Description1=copyMe.Description1;
            this.Description2=copyMe.Description2;
            this.Description3=copyMe.Description3;
            if (copyMe.itemType.IsItemSet)
                this.itemType=copyMe.itemType;
            this.ItemManufacturer=copyMe.ItemManufacturer;
        }


        /// <summary>
        /// The parent ID of the item.  Products can have parent products.
        /// </summary>
        [XmlElement("PRNT", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ParentItemID
        {
            get { return _parentItemID; }
            set { _parentItemID = value; }
        }
        /// <summary>
        /// UPC code for the product or the parent ID of the serial number.
        /// </summary>
        [XmlElement("IID", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ItemID
        {
            get { return _itemID; }
            set { _itemID = value; }
        }

        [XmlElement("MNUM", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
		public string ModelNumber
		{
			get{return _modelNumber;}
			set{_modelNumber=value.Trim();}
		}

		[XmlElement("SZ", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int Size
		{
            get { return _size; }
			set{_size=value;}
		}
		
		[XmlElement("VER", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string Version
		{
			get{return _version;}
			set{_version=value.Trim();}
		}
		[DataMember]
		[XmlElement("U", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Unit
		{
			get{return _unit;}
			set{_unit=value.Trim();}
		}
		
		[XmlElement("D1", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string Description1
		{
			get{return _desc1;}
			set{_desc1=value.Trim();}
		}

		[XmlElement("D2", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string Description2
		{
			get{return _desc2;}
			set{_desc2=value.Trim();}
		}

		[XmlElement("D3", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string Description3
		{
			get{return _desc3;}
			set{_desc3=value.Trim();}
		}

		[XmlElement("VAI", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string VAINumber
		{
			get{return _vaiNumber;}
			set{_vaiNumber=value.Trim();}

		}

        [XmlElement("ITYPE")]
        [DataMember]
        public ItemType itemType
        {
            get 
            {
                if (_itemType == null)
                    _itemType = new ItemType();
                return _itemType;
            }
            // Stores a new ItemType built from value, not the caller's instance; the getter
            // recreates a default one if the field is ever null.
            set { _itemType = new ItemType(value); }
        }

        [XmlElement("IMFG")]
        [DataMember]
        public Manufacturer ItemManufacturer
        {
            get 
            {
                if (_manufacturer == null)
                    _manufacturer = new Manufacturer();
                return _manufacturer;
            }
            set { _manufacturer = new Manufacturer(value); }
        }
        /// <summary>
        /// If the ParentItemInt is MAX (2147483647) there is no known parent
        /// Otherwise it is our parent.
        /// </summary>
        [XmlIgnore]
        public bool HasParentItem
        {
            get
            {
                // A default-constructed Item holds 2147483647 here and reports false; setting
                // ParentItemID to 0 makes it report true.
                if (this._parentItemID == int.MaxValue)
                    return false;
                
                return true;
            }
        }


        [XmlIgnore]
        public bool IsManufacturerKnown
        {
            get
            {
                // The manufacturer counts as known only if it exists and its name is not blank
                // after trimming; XMLStringInternal writes IMFG only in that case.
                if (_manufacturer == null)
                    return false;
                if (_manufacturer.ManufacturerName.Trim() == "")
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Matches on VAINumber alone, ignoring case: "ab-1" and "AB-1" are equal even if every
        /// other field differs. A null compareMe throws.
        /// </summary>
        public bool IsEqualTo(Item compareMe)
        {
            if (this.VAINumber.ToLower() == compareMe.VAINumber.ToLower())
                return true;
            return false;
        }

        #region Private Methods and Properties

        /// <summary>
        /// Numeric fragments are always written, even at 0 or at the Int32.MaxValue no-parent
        /// marker.
        /// </summary>
        private string ParentItemIDXML
        {
            get { return "<PRNT>" + this.ParentItemID.ToString() + "</PRNT>"; }
        }        

        private string ItemIDXML
        {
            get { return "<IID>" + this.ItemID.ToString() + "</IID>"; }
        }

        /// <summary>
        /// An empty string gives a self-closing element, and any other value passes through
        /// XMLHelper.XMLFriendlyString before insertion; the version, unit and description
        /// fragments follow the same rule.
        /// </summary>
        private string ModelNumberXML
        {
            get 
            {
                if (ModelNumber == "")
                    return "<MNUM />";
                return "<MNUM>" + XMLHelper.XMLFriendlyString(ModelNumber) + "</MNUM>";
            }
        }

        private string SizeXML
        {
            get { return "<SZ>" + Size.ToString() + "</SZ>"; }
        }

        private string VersionXML
        {
            get
            {
                if (Version == "")
                    return "<VER />";
                return "<VER>" + XMLHelper.XMLFriendlyString(Version) + "</VER>";
            }
        }

        private string UnitXML
        {
            get
            {
                if (Unit == "")
                    return "<U />";
                return "<U>" + XMLHelper.XMLFriendlyString(Unit) + "</U>";
            }
        }

        private string Description1XML
        {
            get
            {
                if (Description1 == "")
                    return "<D1 />";
                return "<D1>" + XMLHelper.XMLFriendlyString(Description1) + "</D1>";
            }
        }

        private string Description2XML
        {
            get
            {
                if (Description2 == "")
                    return "<D2 />";
                return "<D2>" + XMLHelper.XMLFriendlyString(Description2) + "</D2>";
            }
        }

        private string Description3XML
        {
            get
            {
                if (Description3 == "")
                    return "<D3 />";
                return "<D3>" + XMLHelper.XMLFriendlyString(Description3) + "</D3>";
            }
        }

        /// <summary>
        /// Unlike the other string fragments, VAI always gets a full element, even when the value
        /// is empty.
        /// </summary>
        private string VAINumberXML
        {
            get { return "<VAI>" + XMLHelper.XMLFriendlyString(VAINumber) + "</VAI>"; }
        }

        
        #endregion


        #region BelriMexXMLBase implementations
        

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Order is base XML, IID, MNUM, SZ, VER, U, D1, D2, D3, VAI, then PRNT; ITYPE is
                // added only when a type is set and IMFG only when the manufacturer is known, so
                // absent ones leave no element at all.
                string tXML=base.XMLStringInternal
                    + ItemIDXML
                    + ModelNumberXML
                    + SizeXML
                    + VersionXML
                    + UnitXML
                    + Description1XML
                    + Description2XML
                    + Description3XML
                    + VAINumberXML
                    + ParentItemIDXML;
                if (_itemType != null && _itemType.IsItemSet)
                    tXML += "<ITYPE>" + _itemType.XMLStringInternal + "</ITYPE>";
                if (this.IsManufacturerKnown)
                    tXML +="<IMFG>" + _manufacturer.XMLStringInternal +"</IMFG>";
                
                return tXML;
            }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "Item"; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.Item; }
        }

        #endregion
    }


	/// <summary>
	///DataContract and XMLRoot attributes are required for serialization.  
	///When using xml attributes other than XmlElement or XmlRoot, must specify 
	///Form = "qualified" as an attribute of each attribute or it won't deserailize
	///correctly.
	/// </summary>
 
    [XmlRoot("PRODUCTITEM")]
    [DataContract]
    public class ProductItem:Item
    {
        private int _quantity;
        private ArrayList _substituteItems;
        private int _productItemID;
        /// <summary>
        /// Defaults to true, so a new ProductItem counts as included in the shipped product until
        /// cleared.
        /// </summary>
        private bool _includeInShippedProduct = true;


        /// <summary>
        /// Starts with an empty substitute list; Quantity and ProductItemID stay 0.
        /// </summary>
        public ProductItem()
        {
            this._substituteItems = new ArrayList();
        }

        /// <summary>
        /// Item fields come from the base copy constructor, and quantity and shipping flag from
        /// CopyDataFrom, which also empties the list before the source's substitutes are re-added
        /// one by one as copies.
        /// </summary>
        public ProductItem(ProductItem copyMe):base(copyMe)
        {
            CopyDataFrom(copyMe);            
            this.ProductItemID = copyMe.ProductItemID;
            foreach (ProductItem sub in copyMe.SubstituteItems)
                this.SubstituteAddItem(sub);
        }

        /// <summary>
        /// Copies the Product Item. Use this to copy in general
        /// </summary>
        /// <param name="copyMe"></param>
        /// <param name="includeSubstituteItems"> used to limit the substitute
        /// items withi the thats copied to prevent iterating through every possible
        /// item. This has been causing problems.</param>
        public ProductItem(ProductItem copyMe, 
                        bool includeSubstituteItems):base(copyMe)
        {
            CopyDataFrom(copyMe);
            this.ProductItemID = copyMe.ProductItemID;
            // With false the new item has no substitutes at all, since CopyDataFrom has already
            // emptied the list.
            if (includeSubstituteItems)
            {
                foreach (ProductItem sub in copyMe.SubstituteItems)
                    this.SubstituteAddItem(sub);
            }
        }

        /// <summary>
        /// Wraps a plain Item: Quantity and ProductItemID are 0 and the shipping flag is true until
        /// set; SubstituteAddItem uses this constructor to build each stored substitute.
        /// </summary>
        public ProductItem(Item copyMe):base(copyMe)
        {
            this._substituteItems = new ArrayList();
        }

        [XmlElement("QTY", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        [XmlElement("PIID", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ProductItemID
        {
            get { return _productItemID; }
            set { _productItemID = value; }
        }

        [XmlElement("IIS", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int IncludeInShippedINT
        {
            // Integer form of the shipping flag for XML: true reads as 1 and false as 0.
            get
            {
                if (!_includeInShippedProduct)
                    return 0;
                return 1;
            }
            set
            {
                // Any non-zero value means included: writing 2 or -1 stores true, which then reads
                // back as 1.
                this._includeInShippedProduct = (value == 0 ? false : true);
            }
        }


        /// <summary>
        /// This is xxml type product items only!   
        /// Gets and sets the substitute items
        /// </summary>
        [XmlElement("SUBITEM")]
        [DataMember]
        public ProductItem[] SubstituteItems
        {
            // Returns a fresh array copied from the list, so editing its slots leaves the stored
            // substitutes alone; CopyTo into ProductItem[] needs every element to be a
            // ProductItem, which holds because only SubstituteAddItem adds to the list.
            get
            {
                if (this._substituteItems == null)
                    this._substituteItems = new ArrayList();

                ProductItem[] tPIArray = new ProductItem[this._substituteItems.Count];
                this._substituteItems.CopyTo(tPIArray);
                return tPIArray;
            }
            // Null is ignored and keeps the current list; otherwise the list is cleared and each
            // element goes through SubstituteAddItem, so the stored entries are new objects, not
            // the ones passed in.
            set
            {
                if (value == null)
                {
                    return;
                }

                if (_substituteItems == null)
                    _substituteItems = new ArrayList();
                _substituteItems.Clear();
                foreach (ProductItem newItem in value)
                {
                    SubstituteAddItem(newItem);
                }
            }

        }
        /// <summary>
        /// Use this to add substitute items.
        /// This function encapsulates the internal trick to check the item type
        /// and set it as a ProductItem class
        /// </summary>
        /// <param name="subItem"></param>
        public void SubstituteAddItem(ProductItem subItem)
        {
            //create a temp item that just copies the item relative to salient data
            // that is retained in xml.  That is first call Item copy constructor.
            Item tItem = new Item((Item)subItem);
            //Create temp ProductItem as copy of the it's the item type we want.
            // but we don't want to copy every little thing so after we make this
            // call popoulate in the data.
            ProductItem tRetItem = new ProductItem(tItem);
            
            // The copy takes Quantity and the shipping flag from subItem but not ProductItemID,
            // which stays 0.
            tRetItem.CopyDataFrom(subItem);

            // Clearing the copy's substitutes keeps nesting one level deep: a substitute's own
            // substitutes are never stored or written.
            tRetItem.SubstituteItemsClearAll();

            if (this._substituteItems == null)
                this._substituteItems = new ArrayList();
            // No duplicate check is made, so adding the same item twice stores two entries.
            this._substituteItems.Add(tRetItem);
        }

      

        /// <summary>
        /// Replaces the list with a new empty one; arrays returned earlier by SubstituteItems keep
        /// their elements.
        /// </summary>
        public void SubstituteItemsClearAll()
        {
            this._substituteItems = new ArrayList();
        }

        #region Private Members

        [XmlIgnore]
        public bool IsIncludedInShippedProduct
        {
            get { return _includeInShippedProduct; }
            set { _includeInShippedProduct = value; }
        }


        private string ProductItemIDXML
        {
            get { return "<PIID>" + this.ProductItemID.ToString() + "</PIID>"; }
        }

        /// <summary>
        /// Copies only Quantity and the shipping flag and resets substitutes to an empty list;
        /// ProductItemID and Item fields are left to the caller, and any substitutes must be added
        /// afterwards.
        /// </summary>
        internal void CopyDataFrom(ProductItem copyfromMe)
        {
            this.Quantity = copyfromMe.Quantity;
            this._substituteItems = new ArrayList();
            this.IsIncludedInShippedProduct = copyfromMe.IsIncludedInShippedProduct;
        }

      

        private string QuantityXML
        {
            get { return "<QTY>" + this.Quantity.ToString() + "</QTY>"; }
        }

        #endregion


        #region BelriMexXMLBase implementations
        

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Appends QTY and PIID after the Item XML, then one SUBITEM per substitute holding
                // that substitute's full XMLStringInternal; since stored substitutes have no
                // substitutes of their own, there is no deeper nesting.
                string tXML = base.XMLStringInternal +
                  QuantityXML +
                  ProductItemIDXML;
                if (_substituteItems != null && _substituteItems.Count > 0)
                {
                    foreach (ProductItem subItem in _substituteItems)
                        tXML += "<SUBITEM>" + subItem.XMLStringInternal + "</SUBITEM>";
                }

                return tXML;
            }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            // Class tag handed to BelriMexXMLBase; the XmlSerializer root for this class is
            // PRODUCTITEM.
            get { return "ProductItem"; }
        }



        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.ProductItem; }
        }

        #endregion
    }
   
}
