using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_SalesType
    {
        public int SalesTypeID { get; set; }
        public string SalesTypeCode { get; set; }
        public string Description { get; set;}
        public bool IsException { get; set; }
        public string DisplayText { get; set; }
   
        public POS_SalesType()
        {
       
        }
    }
}
