using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    [Serializable]
    public class POS_MajorDepartment
    {
        public int DepartmentID { get; set; }
        public string DepartmentCode { get; set; }
        public string Description { get; set;}
        public string DisplayText { get; set; }
   
        public POS_MajorDepartment()
        {
       
        }
    }
}
