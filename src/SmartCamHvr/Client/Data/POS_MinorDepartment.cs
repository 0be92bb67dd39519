using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_MinorDepartment
    {
        public int MajorDepartmentID { get; set; }
        public int MinorDepartmentID { get; set; }
        public string DepartmentCode { get; set; }
        public string Description { get; set;}
        public string DisplayText { get; set; }
   
        public POS_MinorDepartment()
        {
       
        }
    }
}
