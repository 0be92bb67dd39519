using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_TransactionType
    {
        public int TransactionTypeID { get; set; }
        public string TransactionTypeCode { get; set; }
        public string Description { get; set;}
        public string DisplayText { get; set; }
   
        public POS_TransactionType()
        {
       
        }
    }
}
