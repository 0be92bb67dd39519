/*
 * Lists the categories a central log entry can carry, each with a human-readable label in a
 * System.ComponentModel Description attribute that code can read by reflection. ICentralLog
 * exposes a category both as this enum and as a plain int.
 */
namespace BelriMex.API.Interfaces.BusinessObjects.Enums
{
    using System.ComponentModel;

    public enum CentralLogCategoryEnum2
    {
        /// <summary>
        /// The -1 sentinel is labelled "Other", so any display that reads descriptions shows
        /// unknown categories under that name.
        /// </summary>
        [Description("Other")]
        Unknown = -1,

        [Description("Camera Signal")]
        CameraSignal = 1, 

        [Description("Hard Disk")]
        HardDriveInfo = 2, 

        [Description("Video Recording Loss")]
        VideoRecordingLoss = 3, 

        [Description("Intel Activity Monitor")]
        IntelActiveMonitor = 4, 

        [Description("Smart Alert")]
        SmartAlert = 6, 

        [Description("Battery Backup")]
        BatteryBackup = 7, 

        [Description("Antivirus Definitions")]
        Antivirus = 8, 

        [Description("System Information")]
        Systeminfo = 9, 

        [Description("Greeter Station")]
        GreeterStation = 10, 

        [Description("Shutdown Startup")]
        ShutdownStartup = 11, 

        /// <summary>
        /// Values are not a dense run: 5 and 13 have no member, and Alarm (2018), TrafficData (99)
        /// and LostConnectionToCentral (101) sit far outside 1–18. Code that loops or range-checks
        /// by number cannot assume a continuous sequence.
        /// </summary>
        [Description("Alarm")]
        Alarm = 2018, 

        [Description("Traffic Data")]
        TrafficData = 99, 

        [Description("StorageLocations")]
        StorageLocations = 12, 

        [Description("IP License")]
        IPLicense = 14,
        
        [Description("Lost Connection To Central")]
        LostConnectionToCentral = 101, // used as a custom entry in mpeg4info - for dispaly and reports

        [Description("IP Camera Firmware")]
        IPCameraFirmware = 15,

        [Description("POS Data")]
        PosData = 16,

        [Description("Health Monitor")]
        HealthMonitor = 17,

        [Description("Analog License")]
        AnalogLicense = 18
    }
}
