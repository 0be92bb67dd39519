using System;
using System.Xml.Serialization;

namespace BelriMex.POS.WCFClientService.DataObjects
{
    /// <summary>
    /// A common search criteria struct that consists of a single or double AND'd data object field
    /// </summary>
    [Serializable]
    public struct SearchCriteria
    {
        /// <summary>
        /// The this() call zeroes every auto-property before they are set, as structs require.
        /// UseStackedFields stays false here.
        /// </summary>
        public SearchCriteria(int id, string label, SearchField field1, SearchField? field2)
            : this()
        {
            ID = id;
            Label = label;
            Field1 = field1;
            Field2 = field2;
        }

        public SearchCriteria(int id, string label, bool useStackedFields, SearchField field1, SearchField? field2)
            : this()
        {
            ID = id;
            Label = label;
            Field1 = field1;
            Field2 = field2;
            UseStackedFields = useStackedFields;
        }

        public int ID { get; set; }
        public string Label { get; set; }

        public SearchField Field1 { get; set; }
        public SearchField? Field2 { get; set; }
        public bool UseStackedFields { get; set; }

        /// <summary>
        /// A default struct has ID 0, so any ID below 1 is treated as meaning no criteria.
        /// </summary>
        public bool IsEmpty
        {
            get { return ID < 1; }
        }
    }

    /// <summary>
    /// An advanced search criteria struct that uses a pattern along with a general search field
    /// </summary>
    [Serializable]
    public struct PatternSearchCriteria
    {
        public int SalesTypeCodeID { get; set; }
        public string SalesTypeCode { get; set; }
        public string SearchText { get; set; }
        public ReceiptPosition ReceiptPosition { get; set; }
    }

    /// <summary>
    /// A criteria struct that supports both normal data fields as well as the advanced pattern search
    /// </summary>
    public class CompositeCriteria
    {
        public SearchCriteria NormalCriteria { get; set; }
        public PatternSearchCriteria PatternCriteria { get; set; }

        /// <summary>
        /// True whenever the normal label is null or empty, so a normal criteria with no label is
        /// treated as a pattern search.
        /// </summary>
        public bool IsAdvanced
        {
            get { return string.IsNullOrEmpty(NormalCriteria.Label); }
        }
    }
}
