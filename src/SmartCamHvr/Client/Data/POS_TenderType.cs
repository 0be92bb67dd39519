using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_TenderType
    {
        public int TenderTypeID { get; set; }
        public string TenderTypeCode { get; set; }
        public string Description { get; set;}
        public string DisplayText { get; set; }
   
        public POS_TenderType()
        {
       
        }
    }
}
