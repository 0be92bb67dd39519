using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_Cashier
    {
        public int CashierID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string DisplayText { get; set; }
   
        public POS_Cashier()
        {
       
        }
    }
}
