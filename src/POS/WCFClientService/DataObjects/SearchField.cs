using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BelriMex.POS.WCFClientService.DataObjects
{
    /// <summary>
    /// Metadata holder for general purpose search fields
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CustomerNotPresentTemplate))]
    public struct SearchField
    {
        public int ID { get; set; }                                     // The unique ID of this search field
        public string Category { get; set; }                            // The category will be used to group items
        public string Label { get; set; }                               // The riendly text value of this search field
        public List<KeyValuePair<int, string>> Options { get; set; }    // Optional: This will turn the search field into a combo box list of items
        public SearchFieldType SearchFieldType { get; set; }            // The search mode to be used
        public string EditMask { get; set; }                            // Optional: An edit mask will create an edit mask in the grid cell view
        public int OverrideWidth { get; set; }                          // If this value >= 10, the column width will be set accordingly
        public bool IsRate { get; set; }                                // When this value is true, the value is of type int
        public object DefaultValue { get; set; }                        // Optional: An empty statement (null ) is a valid default value

        /// <summary>
        /// Returns a copy with only DefaultValue replaced. The Options list is shared with the
        /// original rather than copied, so changing one changes both.
        /// </summary>
        public SearchField GetNewDefaultValue(object value)
        {
            SearchField returnval = new SearchField();
            returnval.ID = ID;
            returnval.Category = Category;
            returnval.Label = Label;
            returnval.Options = Options;
            returnval.SearchFieldType = this.SearchFieldType;
            returnval.EditMask = EditMask;
            returnval.OverrideWidth = OverrideWidth;
            returnval.IsRate = IsRate;
            returnval.DefaultValue = value;
            return returnval;
        }

        /// <summary>
        /// Same rule as SearchCriteria.IsEmpty: an ID of 0 or below means no field.
        /// </summary>
        public bool IsEmpty
        {
            get { return ID < 1; }
        }
    }
}
