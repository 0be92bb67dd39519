using System;
using System.Data.SqlTypes;

namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// POS_Terminal_Camera
    /// </summary>
    [Serializable]
    public class POS_Terminal_Camera
    {
        public string TerminalNumber { get; set; }
        public int CameraNumber { get; set; }
        
        public POS_Terminal_Camera()
        {
       
        }
    }
}
