using System;
using System.Collections.Generic;

namespace BelriMex.POS.WCFClientService.DataObjects
{
    /// <summary>
    /// The Save & Load object for usage in the POS Search Manager
    /// </summary>
    [Serializable]
    public class PosTemplate
    {
        #region properties

        /// <summary>
        /// A new template has an empty Guid until one is assigned here.
        /// </summary>
        public Guid ID { get; set; }                                                        // The unique ID of this template
        public string Name { get; set; }                                                    // The report name
        public string DvrIP { get; set; }                                                   // The DVR IP address to be used in the report
        public string Owner { get; set; }                                                   // The NT logon name that created this report
        public bool ReportToCentral { get; set; }                                           // When true, this report will be sent to Central where reports can be centralized

        /// <summary>
        /// Both lists are null on a new template; callers must create them before adding items.
        /// </summary>
        public List<SearchCriteria> NormalCriteria { get; set; }                            // The normal (non advanced pattern search) search criteria
        public List<PatternSearchCriteria> PatternCriteria { get; set; }                    // The pattern search (advanced) search criteria

        #endregion
    }

    /// <summary>
    /// Save and Load object for customer not present templates
    /// </summary>
    [Serializable]
    public class CustomerNotPresentTemplate
    {
        public string ServerIP { get; set; }
        public int Camera { get; set; }
        public bool isAnalytics { get; set; }
        public System.Drawing.Rectangle ParentRect { get; set; }
        public System.Drawing.Rectangle TargetRect { get; set; }
        public byte[] abMotionAreas { get; set; }
        public byte[] Thumbnail { get; set; }
        /// <summary>
        /// Extra seconds of video around each match. No range is enforced here.
        /// </summary>
        public int PrePostSeconds { get; set; }
    }
}
