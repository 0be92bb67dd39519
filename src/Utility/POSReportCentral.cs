using System;
using System.Collections.Generic;

namespace BelriMex.Utility
{
    public class POSReportCentral
    {
        public int ReceiptNumber { get; set; }
        public DateTime StartTimeUTC { get; set; }
        public DateTime EndTimeUTC { get; set; }
        public List<int> CameraIDsOnHVR { get; set; }
        public string ReportTitle { get; set; }
        public string ReportDescription { get; set; }
        public string Register { get; set; }
        public string Cashier { get; set; }
    }
}
