using System;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

using BelriMex.Utility;




using BelriMex.API.Interfaces.BusinessObjects.Enums;

using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects.Internal
{
    /// <summary>
    /// This item is sent from front end to back end for getting a list of a certain item(s). Can send
    /// more information to get back than just a single item.
    /// </summary>
    [XmlRoot("ITEMGETREQUEST")]
    [DataContract]
    public class ItemGetRequest : BelriMexXMLBase
    {
        #region Private Data

        /// <summary>
        /// The list never holds duplicates when filled through AddItemEnum. The ItemTypeString
        /// setter does not remove duplicates.
        /// </summary>
        List<ItemTypeEnum> _itemTypes = new List<ItemTypeEnum>();

        #endregion

        #region Private XML Properties

        private string ItemTypeStringXML
        {
            get { return "<ITSTRING>" + ItemTypeString + "</ITSTRING>"; }
        }

        #endregion


        #region Default ctor
        /// <summary>
        /// Default ctor
        /// </summary>
        public ItemGetRequest()
        {
            
        }
        #endregion

        #region Flexible ctor
        /// <summary>
        /// Can populate a whole list of item types
        /// </summary>
        /// <param name="addItemTypeEnums"></param>
        public ItemGetRequest(List<ItemTypeEnum> addItemTypeEnums)
        {
            // Duplicates in the input list are dropped, and the first occurrence keeps its
            // position.
            foreach (ItemTypeEnum I in addItemTypeEnums)
                AddItemEnum(I);
        }
        #endregion



        #region Public Methods

        /// <summary>
        /// Add an enum to NOT already have
        /// </summary>
        /// <param name="addMe"></param>
        public void AddItemEnum(ItemTypeEnum addMe)
        {
            if (_itemTypes == null) _itemTypes = new List<ItemTypeEnum>();
            // This is a linear search, which is fine for the small number of item types a request
            // carries.
            if (!_itemTypes.Exists(delegate(ItemTypeEnum test) { return test == addMe; }))
                _itemTypes.Add(addMe);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// If none are listed in the requested item types we will request ALL items.
        /// </summary>
        [XmlIgnore]
        public bool RequestAllItems
        {
            get
            {
                if (_itemTypes == null) _itemTypes = new List<ItemTypeEnum>();
                // An empty list means every item type is requested, not none of them.
                return _itemTypes.Count == 0 ? true : false;
            }
        }

        /// <summary>
        /// The list of requested item types.
        /// </summary>
        [XmlIgnore]
        public List<ItemTypeEnum> ItemTypeEnumList
        {
            get
            {
                if (_itemTypes == null) _itemTypes = new List<ItemTypeEnum>();
                // The live list is returned. Adding to it directly bypasses the duplicate check.
                return _itemTypes;
            }
        }

        #endregion

        #region Public XML Properties

        /// <summary>
        /// Comma delimited list of all item types requested.
        /// </summary>
        [XmlElement("ITSTRING", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string ItemTypeString
        {
            get
            {
                if (_itemTypes == null) return "";
                if (_itemTypes.Count == 0) return "";
                string retMe = "";
                foreach (ItemTypeEnum I in _itemTypes)
                    if (retMe == "") retMe += ((int)I).ToString();
                    else retMe += "," + ((int)I).ToString();
                return retMe;
            }
            set
            {
                // A null or blank value leaves the existing list untouched. Any other value
                // replaces the list completely.
                if (value != null && value.Trim() != "")
                {
                    _itemTypes = new List<ItemTypeEnum>();
                    string[] strArray = value.Split(new char[] { ',' });
                    foreach (string s in strArray)
                    {
                        // Split never returns "," as a piece, so each piece goes straight to
                        // parsing. Empty pieces from ",," fail TryParse and are skipped.
                        if (s != ",")
                        {
                            int testMe = 0;
                            // Pieces that are not numbers, or numbers with no matching enum value,
                            // are silently dropped. For example, "2,x,999" keeps only 2, if 2 is
                            // defined.
                            if (int.TryParse(s, out testMe))
                                if (Enum.IsDefined(typeof(ItemTypeEnum), testMe))
                                    _itemTypes.Add(General.NumToEnum<ItemTypeEnum>(testMe));
                        }
                    }
                }
            }
        } 

        #endregion

        #region BelriMexXMLBase overrides
        /// <summary>
        /// Returns the entire XML Serialization of this object.
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string retMe = base.XMLStringInternal;
                retMe += ItemTypeStringXML;
                
                return retMe;
            }
        }

        /// <summary>
        /// Command tag for the XML stream. Value is "ItemGetRequest"
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "ItemGetRequest"; }
        }
        
        #endregion

        #region BelriMexXMLBase Overrides

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.ItemGetRequest; }
        } 

        #endregion
    }
}
