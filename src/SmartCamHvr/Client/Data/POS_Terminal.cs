using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_Terminal
    {
        public int TerminalID { get; set; }
        public string TerminalNumber { get; set; }
        public bool IsFuelDispenser { get; set; }
   
        public POS_Terminal()
        {
       
        }
    }
}
