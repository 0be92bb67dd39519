/*
 * Holds a named category of HVROption entries in a list and serializes it as a CAT element
 * followed by one HOPT wrapper per option. Both AddHVROption overloads create a new HVROption,
 * while the Options setter takes the caller's instances as they are. Lookups match names without
 * regard to case and return the first hit, because nothing stops duplicate names from being added.
 * Every member that touches the list first recreates it if it is null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVROPTIONCAT")]
    public class HVROptionCategory : BelriMexXMLBase
    {
        private string _catName = "";
        private List<HVROption> _listOptData = new List<HVROption>();

        #region CONSTRUCTORS

        public HVROptionCategory() {}

        /// <summary>
        /// Deep copy constructor
        /// </summary>
        /// <param name="copyMe"></param>
        public HVROptionCategory(HVROptionCategory copyMe) {
            // The name goes through the trimming setter, and each option is rebuilt with
            // HVROption's copy constructor into a fresh list.
            this.OptionCategoryName = copyMe.OptionCategoryName;
            this._listOptData = new List<HVROption>();
            foreach (HVROption addMe in copyMe.Options)
                _listOptData.Add(new HVROption(addMe));
        }

        #endregion

        #region FUNCTIONS

        public void AddHVROption(string optionName, string optionVal) {
            if (_listOptData == null)
                _listOptData = new List<HVROption>();
            HVROption hvrOption = new HVROption();
            hvrOption.OptionValue = optionVal;
            hvrOption.OptionName = optionName;
            _listOptData.Add(hvrOption);
        }

        /// <summary>
        /// Stores a new HVROption made from addMe, so later changes to addMe are not seen here.
        /// </summary>
        public void AddHVROption(HVROption addMe) {
            if (_listOptData == null)
                _listOptData = new List<HVROption>();
            _listOptData.Add(new HVROption(addMe));
        }

        public bool OptionExists(string optionName) {
            if (_listOptData != null && _listOptData.Count > 0) {
                // Both names are lowered before comparing, so "Volume" matches "VOLUME". A null
                // optionName, or an entry with a null OptionName, throws here.
                HVROption resultOption = _listOptData.Find(findO => findO.OptionName.ToLower() == optionName.ToLower());
                if (resultOption != null) return true;
            }
            return false;
        }

        public HVROption GetHVROption(string optionName) {
            if (_listOptData != null && _listOptData.Count > 0) {
                // Returns the first option whose lowered name matches, or null when none does or
                // the list is empty. If "A" was added before "a", the "A" entry is returned.
                HVROption resultOption = _listOptData.Find(findO => findO.OptionName.ToLower() == optionName.ToLower());
                return resultOption;
            }
            return null;
        }

        #endregion

        #region PROPERTIES

        [DataMember]
        [XmlElement("CAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string OptionCategoryName {
            get { return _catName; }
            // The value is trimmed on the way in, so it must not be null.
            set { _catName = value.Trim(); }
        }

        [XmlElement("HOPT")]
        [DataMember]
        public HVROption[] Options {
            get {
                if (_listOptData == null) _listOptData = new List<HVROption>();
                // Returns a new array each call. Changing the array does not change the list, but
                // its elements are the same objects that are stored.
                HVROption[] result = new HVROption[_listOptData.Count];
                _listOptData.CopyTo(result);
                return result;
            }
            set {
                // A null array leaves the current options unchanged instead of clearing them.
                if (value == null) return;
                if (_listOptData == null)
                    _listOptData = new List<HVROption>();
                else
                    _listOptData.Clear();

                // Unlike AddHVROption, elements are stored as given, without copying and without
                // checking for duplicate names.
                foreach (HVROption addMe in value)
                    _listOptData.Add(addMe);
            }
        }

        #endregion
          
        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVROptionCat"; }
        }

        [XmlIgnore]
		public override string XMLStringInternal {
            get {
				string result = base.XMLStringInternal;
                result += OptionCategoryNameXML;
                if ((_listOptData != null) && (_listOptData.Count > 0)) {
					foreach (HVROption currOption in _listOptData) {
						// Each option contributes only its inner fields, wrapped in HOPT to match
						// the XmlElement name on Options.
						result += "<HOPT>" + currOption.XMLStringInternal + "</HOPT>";
					}
                }
                return result;
            }
        }

		[XmlIgnore]
		public override BelrimexXMLType GetBelriMexXMLType
		{
			get { return BelrimexXMLType.HVROptionCategory; }
		}

        #endregion	

        #region XML FIELDS

        /// <summary>
        /// The name is escaped for XML before it goes out.
        /// </summary>
        private string OptionCategoryNameXML {
            // The category name is escaped by XMLHelper.XMLFriendlyString before it goes out.
            get { return "<CAT>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(OptionCategoryName) + "</CAT>"; }
        }

        #endregion

    }
}
