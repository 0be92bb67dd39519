using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_DiscountType
    {
        public string DiscountType { get; set; }
        public decimal DiscountAmount { get; set; }
        public string DiscountCashierNumber { get; set; }
        public string DiscountCode { get; set; }
        public string DiscountMixmatch_Flag { get; set; }
        public string DiscountCashierId { get; set; }
   
        public POS_DiscountType()
        {
       
        }
    }
}
