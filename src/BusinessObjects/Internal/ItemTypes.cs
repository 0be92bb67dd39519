/*
 * Holds a set of ItemType entries plus a flag, exposed as GetItemTypesFromDB and as the 0/1
 * integer IDB. AddItemType and the copy constructor wrap each accepted entry in new ItemType(...),
 * skipping entries that are not set and entries that IsSameItemType reports as already present.
 * The ItemTypeArray setter also wraps entries but applies neither filter. Entries can be looked up
 * by description, case-insensitively and returning the first match, or by ItemTypeEnum. The list
 * field is null-checked throughout because a deserializer may create the object without running
 * the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Internal
{
    //*****************************************************************************************
    //IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT
    //When modifiying the DataContract or any of the DataMembers, make sure to update 
    //the KnownType list in the ServiceReference if needed
    //*****************************************************************************************
    [XmlRoot("ITEMTYPES")]
    [DataContractAttribute()]
    public class ItemTypes : BelriMexXMLBase
    {
        private ArrayList _itemTypes = null;

        public ItemTypes()
            : base()
        {
            _itemTypes = new ArrayList();
        }

        /// <summary>
        /// Copies through AddItemType, so unset or duplicate entries in copyMe are dropped. copyMe
        /// must not be null.
        /// </summary>
        public ItemTypes(ItemTypes copyMe)
            : base()
        {
            _itemTypes = new ArrayList();

            foreach (ItemType copyMeItem in copyMe.ItemTypeArray)
            {
                this.AddItemType(copyMeItem);
            }

            GetItemTypesFromDB = copyMe.GetItemTypesFromDB;
        }

        private bool _getItemTypeFromDB = false;

        //TRUE = '1', FALSE = '0'
        [DataMemberAttribute()]
        [XmlElement("IDB", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int GetItemTypeDBINT
        {
            set
            {
                // Any nonzero value turns the flag on; the getter always reports 1 or 0.
                _getItemTypeFromDB = ((value == 0) ? false : true);
            }
            get
            {
                if (_getItemTypeFromDB == false) return 0;
                return 1;
            }
        }

        
        /// <summary>
        /// The setter ignores null and otherwise replaces the list without the IsItemSet or
        /// duplicate checks that AddItemType performs. The getter returns a new array each time.
        /// </summary>
        [DataMemberAttribute()]
        [XmlElement("ITAY")]
        public ItemType[] ItemTypeArray
        {
            set
            {

                if (value == null) return;
                // DataContractSerializer does not run constructors or field initializers, so the
                // list may still be null at this point.
                if (_itemTypes == null)
                {
                    _itemTypes = new ArrayList();
                }

                _itemTypes.Clear();
                ItemType[] trarray = value;
                foreach (ItemType it in trarray)
                {
                    _itemTypes.Add(new ItemType(it));
                }
            }
            get
            {

                if (_itemTypes == null)
                {
                    _itemTypes = new ArrayList();
                }
                
                ItemType[] it = new ItemType[_itemTypes.Count];

                _itemTypes.CopyTo(it);
                return it;

            }
        }


        
        public void AddItemType(ItemType addMe)
        {

            if (_itemTypes == null)
            {
                _itemTypes = new ArrayList();
            }

            // An entry that is not set, or that matches an existing entry according to
            // IsSameItemType, is silently skipped. A null addMe throws here.
            if (addMe.IsItemSet == true)
            {
                if (this.ItemTypeExists(addMe) == false)
                {
                    _itemTypes.Add(new ItemType(addMe));
                }
            }

        }


        /// <summary>
        /// Linear scan that reports true on the first entry for which IsSameItemType matches.
        /// </summary>
        public bool ItemTypeExists(ItemType checkMe)
        {

            if (_itemTypes == null)
            {
                _itemTypes = new ArrayList();
            }
                

            foreach (ItemType item in _itemTypes)
            {
                if (item.IsSameItemType(checkMe))
                {
                    return true;
                }
            }
            return false;
        }


        public ItemType GetItemTypeByDescription(string itemTypeDescription)
        {
            ItemType returnItem = null;

            if (_itemTypes != null)
            {
                // The search text is trimmed and lowered, but stored descriptions are only
                // lowered. For example, " Food " matches a stored "food", while a stored "Food "
                // matches nothing. A null argument throws here.
                string descrLower = itemTypeDescription.Trim().ToLower();
                foreach (ItemType item in _itemTypes)
                {
                    if (item.ItemTypeDescription.ToLower() == descrLower)
                    {
                        returnItem = item;
                        break;
                    }
                }
            }

            return returnItem;
        }

        /// <summary>
        /// Returns every entry with the given enum value, or an empty list when nothing matches; it
        /// never returns null.
        /// </summary>
        public List<ItemType> GetItemTypeByEnum(ItemTypeEnum itemtype)
        {
            List<ItemType> returnItemTypes = new List<ItemType>();

            if (_itemTypes != null)
            {
                foreach (ItemType item in _itemTypes)
                {
                    if (item.itemType == itemtype)
                    {
                        returnItemTypes.Add(item);
                    }
                }
            }

            return returnItemTypes;
        }

        public bool ItemTypeExists(ItemTypeEnum itemtype)
        {
            // True when at least one entry has this enum value.
            if (GetItemTypeByEnum(itemtype).Count <= 0)
            {
                return false;
            }

            return true;
        }

        public bool ItemTypeDescriptionExists(string itemTypeDescription)
        {
            ItemType checkMe = GetItemTypeByDescription(itemTypeDescription);

            if (checkMe == null) return false;

            return true;
        }

        #region XML Stuff

        private string GetItemTypeDBINTXML
        {
            get
            {
                return "<IDB>" + this.GetItemTypeDBINT.ToString() + "</IDB>";
            }
        }

        [XmlIgnore()]
        public bool GetItemTypesFromDB
        {
            set
            {
                _getItemTypeFromDB = value;
            }
            get
            {
                return _getItemTypeFromDB;
            }
        }



        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string i = base.XMLStringInternal;
                // The flag is written first, then each entry wrapped in ITAY. An empty list adds
                // nothing after the flag.
                i = i + this.GetItemTypeDBINTXML;

                if (_itemTypes != null)
                {
                    foreach (ItemType trtype in _itemTypes)
                    {
                        i = i + "<ITAY>" + trtype.XMLStringInternal + "</ITAY>";
                    }
                }
                return i;
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "ItemTypes";
            }
        }

        [XmlIgnore()]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.ItemTypes;
            }
        }

        #endregion

    }
}
