/*
 * Describes an item type: a description, a short id, an ItemTypeEnum value and five required
 * flags. Each flag is a private bool exposed twice: as an int property (0 or 1) used by
 * XmlSerializer and DataContract, and as a bool Is... property for code, both reading and writing
 * the same field. XMLStringInternal appends hand-built fragments for every serialized member after
 * the base class output. IsSameItemType compares only the enum value, and the copy constructor
 * moves every field through the public setters.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Internal
{
    [XmlRoot("ITEMTYPE")]
    [DataContract]
    public class ItemType : BelriMexXMLBase
    {
        private string _description = "";

        private short _itemTypeID = 0;
        /// <summary>
        /// All five flags default to false, which the INT properties render as 0.
        /// </summary>
        private bool _modelRequired = false;
        private bool _sizeRequired = false;
        private bool _versionRequired = false;
        private bool _unitRequired = false;
        private bool _verifyRequired = false;

        /// <summary>
        /// Stays Unknown until a defined enum value is assigned; because ItemTypeEnumID ignores
        /// undefined numbers, this default survives bad input.
        /// </summary>
        private ItemTypeEnum _itemtypeEnum = ItemTypeEnum.Unknown;

        [XmlElement("IDESC", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string ItemTypeDescription
        {
            get
            {
                return _description;
            }
            set 
            {
                _description = value.Trim();
            }
        }
        [DataMember]
        [XmlElement("ITID", Form= XmlSchemaForm.Unqualified, DataType="short")]
        public short ItemTypeID
        {
            get 
            {
                return _itemTypeID;
            }
            set 
            {
                _itemTypeID = value;
            }
        }
        /// <summary>
        /// Any nonzero input counts as true and reads back as 1, so a stored 5 round-trips as 1.
        /// The other four INT flags use the same mapping.
        /// </summary>
        [DataMember]
         [XmlElement("ITM", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int ModelRequiredINT
        {
            get
            {
                if (_modelRequired)
                    return 1;
                return 0;
            }
            set 
            {
                _modelRequired = (value != 0);
            }
        }
        [DataMember]
         [XmlElement("ITZ", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int SizeRequiredINT
        {
            get
            {
                if (_sizeRequired)
                    return 1;
                return 0;
            }
            set 
            {
                _sizeRequired = (value != 0);
            }
        }
        [DataMember]
         [XmlElement("ITVER", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int VersionRequiredINT
        {
            get
            {
                if (_versionRequired)
                    return 1;
                return 0;
            }
            set 
            {
                _versionRequired = (value != 0);
            }
        }
        [DataMember]
        [XmlElement("ITU", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int UnitRequiredINT
        {
            get
            {
                if (_unitRequired)
                    return 1;
                return 0;
            }
            set 
            {
                _unitRequired = (value != 0);
            }
        }
        [DataMember]
        [XmlElement("ITV", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int VerifyAutoRequiredINT
        {
            get
            {
                if (_verifyRequired)
                    return 1;
                return 0;
            }
            set
            {
                _verifyRequired = (value != 0);
            }
        }
         /// <summary>
         /// Accepts only values defined in ItemTypeEnum, converting them with General.NumToEnum. An
         /// undefined number is ignored without error, so the getter keeps returning the previous
         /// value's number.
         /// </summary>
         [DataMember]
        [XmlElement("ITENUM", Form= XmlSchemaForm.Unqualified, DataType="int")]
        public int ItemTypeEnumID
        {
            get
            {
                return (int)_itemtypeEnum;
            }
            set
            {
                if(Enum.IsDefined(typeof(ItemTypeEnum), value))
                {
                    _itemtypeEnum = General.NumToEnum<ItemTypeEnum>(value);
                }
            }
        }

        // Non-Serializing methods

        [XmlIgnore]
        public bool IsModelRequired
        {
            get
            {
                return _modelRequired;
            }
            set
            {
                _modelRequired = value;
            }
        }

        [XmlIgnore]
        public bool IsSizeRequired
        {
            get
            {
                return _sizeRequired;
            }
            set
            {
                _sizeRequired = value;
            }
        }
        [XmlIgnore]
        public bool IsVersionRequired
        {
            get
            {
                return _versionRequired;
            }
            set
            {
                _versionRequired = value;
            }
        }
        [XmlIgnore]
        public bool IsUnitRequired
        {
            get
            {
                return _unitRequired;
            }
            set
            {
                _unitRequired = value;
            }
        }
        [XmlIgnore]
        public bool IsVerifyAutoRequired
        {
            get
            {
                return _verifyRequired;
            }
            set
            {
                _verifyRequired = value;
            }
        }
        /// <summary>
        /// This is not a separate flag but the negation of the auto-verify field, so setting it
        /// true clears IsVerifyAutoRequired and setting it false sets it.
        /// </summary>
        [XmlIgnore]
        public bool IsVerifyManualRequired
        {
            get
            {
                return !_verifyRequired;
            }
            set
            {
                _verifyRequired = !value;
            }
        }

        /// <summary>
        /// Becomes true once the description is non-empty; because the setter trims, a
        /// whitespace-only description leaves this false.
        /// </summary>
        [XmlIgnore]
        public bool IsItemSet
        {
            get
            {
                return (ItemTypeDescription != "");
            }
        }

        /// <summary>
        /// Ignores description, id and flags, so two item types that are both Unknown count as the
        /// same. checkMe must not be null.
        /// </summary>
        public bool IsSameItemType(ItemType checkMe)
        {
            return itemType == checkMe.itemType;

        }
        /// <summary>
        /// Shares its backing field with ItemTypeEnumID, but this setter performs no IsDefined
        /// check.
        /// </summary>
        [XmlIgnore]
        public ItemTypeEnum itemType
        {
            get
            {
                return this._itemtypeEnum;
            }
            set 
            {
                this._itemtypeEnum = value;
            }
        }

        /// <summary>
        /// Base output comes first, then the fragments in a fixed order. Only the description
        /// passes through XMLFriendlyString; the numeric fields use plain ToString.
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get 
            {
                return base.XMLStringInternal + ItemTypeDescriptionXML + ItemTypeIDXML + ModelRequiredINTXML + SizeRequiredINTXML + VersionRequiredINTXML + UnitRequiredINTXML + VerifyAutoRequiredINTXML + ItemTypeEnumIDXML;
            }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "ItemType";
            }
        }
        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
           get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.ItemType;
            }
        
        }
       

        public ItemType()
        {

        }
        /// <summary>
        /// Copies through the public setters, so the description is trimmed again. The
        /// manual-verify flag needs no separate copy because it is derived from the auto-verify
        /// field.
        /// </summary>
        public ItemType(ItemType copyMe)
        { 
            IsModelRequired = copyMe.IsModelRequired;
            IsSizeRequired = copyMe.IsSizeRequired;
            IsUnitRequired = copyMe.IsUnitRequired;
            IsVersionRequired = copyMe.IsVersionRequired;
            ItemTypeDescription = copyMe.ItemTypeDescription;
            ItemTypeID = copyMe.ItemTypeID;
            IsVerifyAutoRequired = copyMe.IsVerifyAutoRequired;
            itemType = copyMe.itemType;

        }
        /// <summary>
        /// The hand-built tags here match the XmlElement names, so both serialization paths use the
        /// same element names.
        /// </summary>
        string ItemTypeEnumIDXML
        {
            get
            {
                return "<ITENUM>" + ItemTypeEnumID.ToString() + "</ITENUM>";
            }
        }
        string VerifyAutoRequiredINTXML
        {
            get
            {
                return "<ITV>" + VerifyAutoRequiredINT.ToString() + "</ITV>";
            }
        }
        string UnitRequiredINTXML
        {
            get
            {
                return "<ITU>" + UnitRequiredINT.ToString() + "</ITU>";
            }
        }
        string VersionRequiredINTXML
        {
            get
            {
                return "<ITVER>" + VersionRequiredINT.ToString() + "</ITVER>";
            }
        }
        string SizeRequiredINTXML
        {
            get
            {
                return "<ITZ>" + SizeRequiredINT.ToString() + "</ITZ>";
            }
        }
        string ModelRequiredINTXML
        {
            get
            {
                return "<ITM>" + ModelRequiredINT.ToString() + "</ITM>";
            }
        }
        string ItemTypeIDXML
        {
            get
            {
                return "<ITID>" + ItemTypeID.ToString() + "</ITID>";
            }
        }
        string ItemTypeDescriptionXML
        {
            get
            {
                return "<IDESC>" + XMLHelper.XMLFriendlyString(ItemTypeDescription) + "</IDESC>";
            }
        }


    }
}
