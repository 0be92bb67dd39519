using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_TaxCode
    {
        public int TaxCodeID { get; set; }
        public string TaxCode { get; set; }
        public string Description { get; set; }
        public decimal Percentage { get; set; }
        public string DisplayText { get; set; }
   
        public POS_TaxCode()
        {
       
        }
    }
}
