/*
 * Holds named option categories, each holding name/value options, on top of the HVRBase fields.
 * Options are added, tested and read by category name, matched case-insensitively through ToLower,
 * and a category is created the first time a name is used. XmlSerializer handles the HCAT array
 * through attributes, while XMLStringInternal appends each category's own XML, wrapped in HCAT,
 * after the HVRBase XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVROPTIONS")]
    public class HVROptions:HVRBase
    {
        private List<HVROptionCategory> _listOptCategory = new List<HVROptionCategory>();

        public HVROptions()
        { 
        }
        /// <summary>
        /// Each category is rebuilt with new HVROptionCategory(c) rather than shared by reference
        /// with copyMe.
        /// </summary>
        public HVROptions(HVROptions copyMe):base(copyMe)
        {
            _listOptCategory = new List<HVROptionCategory>();
            foreach (HVROptionCategory c in copyMe.Options)
                _listOptCategory.Add(new HVROptionCategory(c));
        }

        /// <summary>
        /// Takes only the HVRBase fields; the category list starts empty.
        /// </summary>
        public HVROptions(HVRBase hbase):base(hbase)
        { 
        }

        [XmlElement("HCAT")]
        [System.Runtime.Serialization.DataMember]
        public HVROptionCategory[] Options
        {
            // Returns a new array on each call, so changing its slots does not alter the stored
            // list; a null list is recreated first.
            get
            {
                if (_listOptCategory == null)
                    _listOptCategory = new List<HVROptionCategory>();

                HVROptionCategory[] tRet = new HVROptionCategory[_listOptCategory.Count];
                _listOptCategory.CopyTo(tRet);
                return tRet;
            }
            // A null assignment is ignored and keeps the current categories; otherwise the list is
            // replaced and the given category objects are stored by reference.
            set
            {
                if (value == null)
                    return;

                if (_listOptCategory == null)
                    _listOptCategory = new List<HVROptionCategory>();

                _listOptCategory.Clear();
                foreach (HVROptionCategory o in value)
                    _listOptCategory.Add(o);

            }
        }

        public void AddHVROption(string optionCategory, string optionName, string optionVal)
        {
            if (_listOptCategory == null)
                _listOptCategory = new List<HVROptionCategory>();

            // Finds the first category whose name equals optionCategory ignoring case, so "Video"
            // and "VIDEO" share one category, which keeps the spelling it was first added with.
            HVROptionCategory category = _listOptCategory.Find
                (delegate(HVROptionCategory c)
                 {return c.OptionCategoryName.ToLower() == optionCategory.ToLower();});
            if (category == null)
            {
                category = new HVROptionCategory();
                category.OptionCategoryName = optionCategory;
                category.AddHVROption(optionName, optionVal);
                _listOptCategory.Add(category);
            }
            else
                category.AddHVROption(optionName, optionVal);
        }

        public bool OptionExists(string optionCategory, string optionName)
        {
            if (_listOptCategory != null && _listOptCategory.Count > 0)
            {
                HVROptionCategory category = _listOptCategory.Find
                    (delegate(HVROptionCategory c)
                    { return c.OptionCategoryName.ToLower() == optionCategory.ToLower(); });
                // False when no category matches; otherwise the category decides whether the
                // option exists.
                return category != null && category.OptionExists(optionName);
            }
            return false;
        }

        public HVROption GetOption(string optionCategory, string optionName)
        {
            HVROptionCategory category= GetOptionCategory(optionCategory);
            if (category != null)
                return category.GetHVROption(optionName);
            return null;
        }

        /// <summary>
        /// Returns the first case-insensitive match, or null when none matches or the list is
        /// empty; GetOption passes that null on.
        /// </summary>
        public HVROptionCategory GetOptionCategory(string optionCategory)
        {
            if (_listOptCategory != null && _listOptCategory.Count > 0)
            {
                HVROptionCategory category = _listOptCategory.Find
                    (delegate(HVROptionCategory c)
                     { return c.OptionCategoryName.ToLower() == optionCategory.ToLower(); });
                return category;
            }
            return null;
        }

        #region XMLBase Methods

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVROptions"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string tXML;
                // HVRBase XML comes first, then one HCAT element per category in list order; with
                // no categories nothing is added.
                tXML = base.XMLStringInternal;
                if (_listOptCategory != null && _listOptCategory.Count>0)
                {
                    foreach (HVROptionCategory c in _listOptCategory)
                    {
                        tXML += "<HCAT>";
                        tXML += c.XMLStringInternal;
                        tXML += "</HCAT>";
                    }
                }
                return tXML;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVROptions; }
        }

        #endregion
    }
}
