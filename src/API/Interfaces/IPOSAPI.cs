/*
 * Fetches POS report rows for one DVR address between local start and end times.
 */
using BelriMex.Utility;
using System;
using System.Collections.Generic;

namespace BelriMex.API.Interfaces
{
    public interface IPOSAPI
    {
        List<POSReportCentral> GetPosReportData(string dvrIp, DateTime localStartTime, DateTime localEndTime);
    }
}
