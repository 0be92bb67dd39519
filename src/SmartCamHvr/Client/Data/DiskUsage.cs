/*
 * Captures one drive's space usage and SMART health in serializable form, plus three small
 * serializable holders. A DiskUsage constructor reads total and free space through DriveInfo and,
 * when asked, calls LoadSMARTInformation. That method initialises the native SmartDisk.dll, walks
 * its SMART device IDs and finds the device whose partitions include this drive letter. It then
 * reads serial, model, temperature, counters and a failure-time estimate into the fields and calls
 * SmartDll_Cleanup, stopping early if Init fails. The copy constructor and properties only move
 * stored values and never call the DLL.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;

namespace BelriMex.SmartCamHvr.Client.Data {
    [Serializable]
    public class DiskUsage {
        #region R5000 code
        #region Constant definitions

        // "int" return codes
        private const int STATUS_SUCCESS = 0;

        /// <summary>
        /// All error codes are negative, and 0 (STATUS_SUCCESS) is the only value the code treats
        /// as success.
        /// </summary>
        private const int 	STATUS_ERR_DRIVE_NUMBER_INVALID = -1000;
        private const int 	STATUS_ERR_DRIVE_NUMBER_DNE = -1001;
        private const int 	STATUS_ERR_DRIVE_NUMBER_NOT_FIXED = -1002;
        private const int 	STATUS_ERR_DRIVE_NUMBER_NOT_SMART = -1003;

        private const int 	STATUS_ERR_BUFFER_INVALID = -2000;
        private const int 	STATUS_ERR_BUFFER_TOO_SMALL = -2001;

        /// <summary>
        /// The device loop in LoadSMARTInformation stops only when an ID call returns
        /// STATUS_ERR_SMART_DRIVE_NUM_EOL (-3002).
        /// </summary>
        private const int 	STATUS_ERR_SMART_DRIVE_NUM_EMPTY = -3001;
        private const int 	STATUS_ERR_SMART_DRIVE_NUM_EOL = -3002;

        private const int 	STATUS_ERR_SMART_ATTR_ID_EMPTY = -4001;
        private const int 	STATUS_ERR_SMART_ATTR_ID_EOL = -4002;

        private const int 	STATUS_ERR_FOPEN_FAIL = -5001;
        private const int 	STATUS_ERR_FWRITE_FAIL = -5002;
        private const int 	STATUS_ERR_FREAD_FAIL = -5003;
        private const int 	STATUS_ERR_ACCESS_RW = -5101;
        private const int 	STATUS_ERR_ACCESS_RO = -5102;
        private const int 	STATUS_ERR_FSEEK_FAIL = -5201;

        // Warning: module not initialized
        private const int 	STATUS_ERR_DLL_NOT_INIT = -10001;
        private const int 	STATUS_ERR_DLL_INIT_MEMORY_ALLOC_FAIL = -10002;

        // TEC = Time Estimation for Failure
        private const int 	STATUS_ERR_TEC_NO_ATTRIBUTES = -20001;
        private const int 	STATUS_ERR_TEC_SIGNATURE_HEAD = -20002;
        private const int 	STATUS_ERR_TEC_SIGNATURE_TAIL = -20003;
        private const int 	STATUS_ERR_TEC_FILE_DNE = -20004;
        private const int 	STATUS_WARN_TEC_NOT_ENOUGH_DATA = -20005;
        private const int 	STATUS_WARN_TEC_ATTR_ID_NA = -20006;
        private const int 	STATUS_WARN_TEC_UNABLE_TO_PREDICT = -20007;

        /// <summary>
        /// SMART attribute IDs passed as iAttrID. LoadSMARTInformation reads four of them: 194, 5,
        /// 12 and 200.
        /// </summary>
        private const int ATTR_INVALID = 0;
        private const int ATTR_READ_ERROR_RATE = 1;
        private const int ATTR_THROUGHPUT_PERF = 2;
        private const int ATTR_SPIN_UP_TIME = 3;
        private const int ATTR_START_STOP_COUNT = 4;
        private const int ATTR_REALLOC_SECTOR_COUNT = 5;
        private const int ATTR_READ_CHANNEL_MARGIN = 6;
        private const int ATTR_SEEK_ERROR_RATE = 7;
        private const int ATTR_SEEK_TIME_PERF = 8;
        private const int ATTR_POWER_ON_HRS_COUNT = 9;
        private const int ATTR_SPIN_RETRY_COUNT = 10;
        private const int ATTR_CALIBRATION_RETRY_COUNT = 11;
        private const int ATTR_POWER_CYCLE_COUNT = 12;
        private const int ATTR_TEMPERATURE = 194;
        private const int ATTR_REALLOC_EVENT_COUNT = 196;
        private const int ATTR_PENDING_SECTOR_COUNT = 197;
        private const int ATTR_OFFLINE_SCAN_INCORRECT = 198;
        private const int ATTR_ULTRA_ATA_CRC_ERROR_COUNT = 199;
        private const int ATTR_WRITE_ERROR_COUNT = 200;
        private const int ATTR_GSENSE_ERROR_RATE = 221;
        private const int ATTR_LOADUNLOAD_RERTY_COUNT = 223;
        private const int ATTR_POWEROFF_RETRACT_CYCLE = 228;

        /// <summary>
        /// Selectors for inAttrType. The integer ones are the powers of two 1, 2, 4 and 8, and only
        /// ATTR_TYPE_INT_RAW is passed here.
        /// </summary>
        private const int ATTR_TYPE_STR_DESC = 32;
        private const int ATTR_TYPE_INT_STATUS = 64;
        private const int ATTR_TYPE_INT_VALUE = 1;
        private const int ATTR_TYPE_INT_RAW = 2;
        private const int ATTR_TYPE_INT_WORST = 4;
        private const int ATTR_TYPE_INT_THRESHOLD = 8;

        /// <summary>
        /// Capacity of every StringBuilder handed to the DLL and the starting value of iBufLen.
        /// </summary>
        private const int TMP_BUF_LEN = 256; // Just for temporary storage

        #endregion

        #region structure definitions

        #endregion

        #region Global variable definitions

        #endregion

        #region External function definitions

        /// <summary>
        /// Every import here uses CharSet.Ansi, so string arguments and StringBuilder buffers cross
        /// as single-byte character strings. SetLastError lets Marshal.GetLastWin32Error report the
        /// native error after a call.
        /// </summary>
        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private string SmartDll_GetVersion();

        /// <summary>
        /// LoadSMARTInformation calls this first with (false, "", true) and returns at once on any
        /// non-zero result.
        /// </summary>
        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_Init(bool bdebug, string iDebugFile, bool bRecordTEC);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_Cleanup();

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_Refresh();

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetNumSmartDevices();

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetNumDetectedDrives();

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_IsValidSmartDevice(int iDeviceID);

        /// <summary>
        /// The caller allocates ioDriveNumSameDisk. ioNumPartition comes back as an out value that
        /// LoadSMARTInformation uses to size its letter array and bound both partition loops.
        /// </summary>
        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetDevicePartitionInfo(int[] ioDriveNumSameDisk, out int ioNumPartition, int iDeviceID);

        /// <summary>
        /// Fills the caller's StringBuilder for a drive number; LoadSMARTInformation keeps only its
        /// first character.
        /// </summary>
        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetDriveLetterFromDriveNum(StringBuilder ioDriveLetter, int iDeviceID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetDeviceSerialNumber(StringBuilder ioBuf, out int ioLen, int iDeviceID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetDeviceFirmWareRev(StringBuilder ioBuf, out int ioLen, int iDeviceID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetDeviceModelNumber(StringBuilder ioBuf, out int ioLen, int iDeviceID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetDeviceCapacity(out long capacity, int smartID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetVolumeCapacity(out long capacity, int smartID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetSmartDeviceIDFirst();

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetSmartDeviceIDNext();

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetSmartAttributeIDFirst(int iDeviceID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetSmartAttributeIDNext(int iDeviceID);

        /// <summary>
        /// The value comes back through ioPtr as an int. iAttrID picks the attribute and inAttrType
        /// picks which of its values is returned.
        /// </summary>
        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetSmartAttributeByID(out int ioPtr, out int ioLen, int iAttrID, int inAttrType, int iDeviceID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_GetAttrDescByID(string ioBuf, out int ioLen, int iAttrID);

        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_EstimateTECByAttributeID(out long ioEarliest, out long ioLatest, int oAttrID, int iDeviceID);

        /// <summary>
        /// LoadSMARTInformation uses the results only when this returns 0, and it reads ioEarliest
        /// and ioLatest as seconds since 1 Jan 1970.
        /// </summary>
        [DllImport("SmartDisk.dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        static extern private int SmartDll_EstimateTEC(out long ioEarliest, out long ioLatest, out int oAttrID, int iDeviceID);

        #endregion
        #endregion

        /// <summary>
        /// Compared with single-character letters from the DLL, so only a value such as "C" can be
        /// matched to a SMART device.
        /// </summary>
        private string m_DriveLetter;
        private long m_TotalSpace;
        private long m_UsedSpace;
        private string m_SerialNumber;
        private string m_ModelNumber;
        /// <summary>
        /// Fahrenheit temperature already formatted as text.
        /// </summary>
        private string m_Temperature;
        /// <summary>
        /// These three counters hold raw SMART values cut to 16 bits.
        /// </summary>
        private int m_ReallocatedSectors;
        private int m_PowerCycle;
        private int m_WriteError;
        /// <summary>
        /// Earliest and latest estimated failure times. Both stay at DateTime.MinValue when no
        /// estimate is read.
        /// </summary>
        private DateTime m_FailureDate_E;
        private DateTime m_FailureDate_L;
        /// <summary>
        /// Only the copy constructor sets this; otherwise it is filled through the property.
        /// </summary>
        private DateTime m_TimeStamp;

        private bool m_DriveEnabled;

        /// <summary>
        /// Leaves every field at its default, with no drive or DLL access.
        /// </summary>
        public DiskUsage() {
        }

        #region R5000 Code
        /// <summary>
        /// Any exception is swallowed, for example from DriveInfo on a bad name or a drive that
        /// isn't ready, leaving the fields after the failing step at their defaults. Used space is
        /// total minus free: 500 GB total with 120 GB free gives 380 GB used.
        /// </summary>
        public DiskUsage(string name, bool bLoadSMARTInfo) {
            try {
                this.m_DriveLetter = name;
                this.m_DriveEnabled = true;

                DriveInfo Drive = new DriveInfo(this.m_DriveLetter);
                this.m_TotalSpace = Drive.TotalSize;
                this.m_UsedSpace = (Drive.TotalSize - Drive.AvailableFreeSpace);

                if (bLoadSMARTInfo) {
                    LoadSMARTInformation();
                }
            } catch {
            }
        }

        /// <summary>
        /// Same as the two-argument form, except that the enabled flag comes from the caller
        /// instead of being forced to true.
        /// </summary>
        public DiskUsage(string name, bool enabled, bool bLoadSMARTInfo) {
            try {
                this.m_DriveLetter = name;
                this.m_DriveEnabled = enabled;

                DriveInfo Drive = new DriveInfo(this.m_DriveLetter);
                this.m_TotalSpace = Drive.TotalSize;
                this.m_UsedSpace = (Drive.TotalSize - Drive.AvailableFreeSpace);

                if (bLoadSMARTInfo) {
                    LoadSMARTInformation();
                }
            } catch {
            }
        }

        /// <summary>
        /// Copies through the source's properties. Every field is a value type or a string, so the
        /// copy shares no mutable state with the source. A null obj throws NullReferenceException.
        /// </summary>
        public DiskUsage(DiskUsage obj) {
            this.m_DriveLetter = obj.DriveLetter;
            this.m_TotalSpace = obj.TotalSpace;
            this.m_UsedSpace = obj.UsedSpace;
            this.m_SerialNumber = obj.SerialNumber;
            this.m_ModelNumber = obj.ModelNumber;
            this.m_Temperature = obj.Temperature;
            this.m_ReallocatedSectors = obj.ReallocatedSectors;
            this.m_PowerCycle = obj.PowerCycle;
            this.m_WriteError = obj.WriteError;
            this.m_FailureDate_E = obj.FailureDate_E;
            this.m_FailureDate_L = obj.FailureDate_L;
            this.m_TimeStamp = obj.TimeStamp;
            this.m_DriveEnabled = obj.DriveEnabled;
        }

        /// <summary>
        /// Fields with no matching device keep their current values. Any exception thrown here ends
        /// the method before SmartDll_Cleanup and is swallowed by the calling constructor's catch.
        /// </summary>
        private void LoadSMARTInformation() {
            int iRetVal = 0;
            int iBufLen = TMP_BUF_LEN;

            // Initialize this DLL. 
            // Version 1.0.4: the arguments have been removed.
            // Version 5.2: added arguments iDebugFile and bRecordTEC
            // Return
            //      STATUS_SUCCESS = 0; Other error codes < 0
            iRetVal = SmartDll_Init(false, "", true);
            // Returning here skips SmartDll_Cleanup and leaves all SMART fields untouched.
            if (iRetVal != STATUS_SUCCESS) {
                return;
            }

            // Any other value, including other negative codes, is still passed to
            // SmartDll_IsValidSmartDevice.
            for (int ii = SmartDll_GetSmartDeviceIDFirst(); ii != STATUS_ERR_SMART_DRIVE_NUM_EOL; ii = SmartDll_GetSmartDeviceIDNext()) {
                // 0 marks a valid device; any other result skips it.
                if (SmartDll_IsValidSmartDevice(ii) == 0) {
                    StringBuilder StrBuf = new StringBuilder(TMP_BUF_LEN);

                    // Get the partition information. 
                    // DriveNumSameDisk returns the array of the drive numbers in the buffer. 
                    // NumPartition returns the number of partitions installed on the SMART device. 
                    // Thus, using the information output, re-define the partitions.
                    // DeviceID: the Device ID based on the index found in SMART_DEVICE_IDs.
                    // Return
                    //      STATUS_SUCCESS = 0; Other error codes < 0
                    int[] DriveNumSameDisk = new int[8];
                    int NumPartition = 8;
                    NumPartition = 8;
                    IntPtr TmpBytePtr;
                    TmpBytePtr = IntPtr.Zero;
                    // The out argument replaces the 8 set above. A count above 8 makes
                    // DriveNumSameDisk[ji] throw IndexOutOfRangeException.
                    iRetVal = SmartDll_GetDevicePartitionInfo(DriveNumSameDisk, out NumPartition, ii);
                    string[] DriveLetter = new string[NumPartition];
                    int ji;
                    for (ji = 0; ji <= NumPartition - 1; ji++) {
                        // Drive letter is the one attached to the OS, such as C.
                        // Return
                        //      STATUS_SUCCESS = 0; Other error codes:
                        //      STATUS_ERR_DRIVE_NUMBER_INVALID = -1000
                        //      STATUS_ERR_DRIVE_NUMBER_NOT_FIXED = -1002 
                        //      STATUS_ERR_DRIVE_NUMBER_NOT_SMART = -1003
                        iRetVal = SmartDll_GetDriveLetterFromDriveNum(StrBuf, DriveNumSameDisk[ji]);

                        // Keeps the first character only, so "C:" yields "C". An empty buffer
                        // makes Substring throw ArgumentOutOfRangeException.
                        DriveLetter[ji] = StrBuf.ToString().Substring(0, 1);

                    }
                    Boolean DriveMatch = false;
                    // The string comparison is ordinal and case-sensitive, so "c" does not match
                    // "C".
                    for (int ki = 0; ki <= NumPartition - 1; ki++) {
                        if (this.m_DriveLetter == DriveLetter[ki]) {
                            DriveMatch = true;
                            break;
                        }
                    }

                    // The device loop keeps going after a match, so a later matching device would
                    // overwrite these fields.
                    if (DriveMatch) {
                        // Get the device serial number
                        // Return
                        // 		STATUS_SUCCESS = 0;
                        // 		Other error codes:
                        //		STATUS_ERR_BUFFER_INVALID           -2000
                        //		STATUS_ERR_BUFFER_TOO_SMALL         -2001
                        StrBuf = new StringBuilder(TMP_BUF_LEN);
                        iBufLen = TMP_BUF_LEN;
                        iRetVal = SmartDll_GetDeviceSerialNumber(StrBuf, out iBufLen, ii);
                        // Trim removes leading and trailing white space from the returned text.
                        this.m_SerialNumber = StrBuf.ToString().Trim();

                        // A new buffer for each call keeps text from the previous call out of the
                        // result.
                        StrBuf = new StringBuilder(TMP_BUF_LEN);
                        iBufLen = TMP_BUF_LEN;
                        iRetVal = SmartDll_GetDeviceModelNumber(StrBuf,out iBufLen, ii);
                        this.m_ModelNumber = StrBuf.ToString().Trim();

                        // Get the current SMART attribute value by ID.
                        // Return
                        //		STATUS_SUCCESS = 0; 
                        //		< 0: Other error codes
                        iBufLen = TMP_BUF_LEN;
                        int iTmpPtr;
                        // The raw value is treated as degrees Celsius.
                        iRetVal = SmartDll_GetSmartAttributeByID(out iTmpPtr, out iBufLen, ATTR_TEMPERATURE, ATTR_TYPE_INT_RAW, ii);
                        // A raw 40 becomes 104 and is stored as "104". ToString formats with the
                        // current culture.
                        this.m_Temperature = CelsiusToFahrenheit(iTmpPtr).ToString();

                        iBufLen = TMP_BUF_LEN;
                        iRetVal = SmartDll_GetSmartAttributeByID(out iTmpPtr, out iBufLen, ATTR_REALLOC_SECTOR_COUNT, ATTR_TYPE_INT_RAW, ii);
                        // The cast to short keeps the low 16 bits before widening back to int:
                        // 70000 becomes 4464, and 40000 becomes -25536.
                        this.m_ReallocatedSectors = (short)iTmpPtr;
                        iBufLen = TMP_BUF_LEN;
                        iRetVal = SmartDll_GetSmartAttributeByID(out iTmpPtr, out iBufLen, ATTR_POWER_CYCLE_COUNT, ATTR_TYPE_INT_RAW, ii);
                        this.m_PowerCycle = (short)iTmpPtr;
                        iBufLen = TMP_BUF_LEN;
                        iRetVal = SmartDll_GetSmartAttributeByID(out iTmpPtr, out iBufLen, ATTR_WRITE_ERROR_COUNT, ATTR_TYPE_INT_RAW, ii);
                        this.m_WriteError = (short)iTmpPtr;

                        long iEarliest;
                        long iLatest;
                        int iIDWithFailure;
                        // Both dates are written only when this call returns 0; otherwise they
                        // keep their earlier values.
                        if (SmartDll_EstimateTEC(out iEarliest, out iLatest, out iIDWithFailure, ii) == 0) {
                            // Converts Unix seconds to DateTime ticks. Seconds are multiplied by
                            // 10^7 ticks per second, and 621355968000000000 is added as the tick
                            // count from year 1 to 1970. For example, 0 gives 1 Jan 1970. The
                            // result has an Unspecified kind.
                            long ticks = (iEarliest * 10000000) + 621355968000000000;
                            this.m_FailureDate_E = new DateTime(ticks);
                            ticks = (iLatest * 10000000) + 621355968000000000;
                            this.m_FailureDate_L = new DateTime(ticks);
                        }
                    }
                }
            }

            // Clean-up this DLL.
            // Return
            //      STATUS_SUCCESS = 0; Other error codes < 0
            iRetVal = SmartDll_Cleanup();
        }

        /// <summary>
        /// The int raw value reaches the float parameter by implicit conversion. The result is F =
        /// C × 1.8 + 32, so 0 gives 32 and 100 gives 212.
        /// </summary>
        private double CelsiusToFahrenheit(float value) {
            return (value * 1.8) + 32;
        }

        #endregion

        /// <summary>
        /// Setting this does not reload any space or SMART data.
        /// </summary>
        public string DriveLetter {
            get { return this.m_DriveLetter; }
            set { this.m_DriveLetter = value; }
        }

        /// <summary>
        /// Bytes, as reported by DriveInfo.TotalSize.
        /// </summary>
        public Int64 TotalSpace {
            get { return this.m_TotalSpace; }
            set { this.m_TotalSpace = value; }
        }

        /// <summary>
        /// Bytes: TotalSize minus AvailableFreeSpace, and AvailableFreeSpace reflects disk quotas
        /// for the current user.
        /// </summary>
        public Int64 UsedSpace {
            get { return this.m_UsedSpace; }
            set { this.m_UsedSpace = value; }
        }

        public String SerialNumber {
            get { return this.m_SerialNumber; }
            set { this.m_SerialNumber = value; }
        }

        public String ModelNumber {
            get { return this.m_ModelNumber; }
            set { this.m_ModelNumber = value; }
        }

        /// <summary>
        /// Fahrenheit text from LoadSMARTInformation, or null if it was never read.
        /// </summary>
        public String Temperature {
            get { return this.m_Temperature; }
            set { this.m_Temperature = value; }
        }

        public int ReallocatedSectors {
            get { return this.m_ReallocatedSectors; }
            set { this.m_ReallocatedSectors = value; }
        }

        public int PowerCycle {
            get { return this.m_PowerCycle; }
            set { this.m_PowerCycle = value; }
        }

        public int WriteError {
            get { return this.m_WriteError; }
            set { this.m_WriteError = value; }
        }

        public DateTime FailureDate_E {
            get { return this.m_FailureDate_E; }
            set { this.m_FailureDate_E = value; }
        }

        public DateTime FailureDate_L {
            get { return this.m_FailureDate_L; }
            set { this.m_FailureDate_L = value; }
        }

        public DateTime TimeStamp {
            get { return this.m_TimeStamp; }
            set { this.m_TimeStamp = value; }
        }

        /// <summary>
        /// Set to true by the two-argument constructor and to the caller's value by the
        /// three-argument one.
        /// </summary>
        public bool DriveEnabled {
            get { return this.m_DriveEnabled; }
            set { this.m_DriveEnabled = value; }
        }
    }

    /// <summary>
    /// Pairs a drive letter with a serial number. With no parameterless constructor, both values
    /// must be given at construction.
    /// </summary>
    [Serializable]
    public class SMARTDriveHistory {
        private string m_DriveLetter;
        private string m_SerialNumber;

        public SMARTDriveHistory(string DriveLetter, string SerialNumber) {
            this.m_DriveLetter = DriveLetter;
            this.m_SerialNumber = SerialNumber;
        }

        public string DriveLetter {
            get { return this.m_DriveLetter; }
            set { this.m_DriveLetter = value; }
        }

        public string SerialNumber {
            get { return this.m_SerialNumber; }
            set { this.m_SerialNumber = value; }
        }
    }

    /// <summary>
    /// Holds one frame count against one DateTime.
    /// </summary>
    [Serializable]
    public class FPHByCamera {
        private DateTime m_DtHour;
        private int m_FrameCount;

        public FPHByCamera() {
        }

        public FPHByCamera(FPHByCamera obj) {
            this.m_DtHour = obj.DtHour;
            this.m_FrameCount = obj.FrameCount;
        }

        public FPHByCamera(DateTime DtHour, int FrameCount) {
            this.m_DtHour = DtHour;
            this.m_FrameCount = FrameCount;
        }

        public DateTime DtHour {
            get { return this.m_DtHour; }
            set { this.m_DtHour = value; }
        }

        public int FrameCount {
            get { return this.m_FrameCount; }
            set { this.m_FrameCount = value; }
        }

    }

    /// <summary>
    /// Weekday and weekend schedule strings. The parameterless constructor starts both from
    /// DefaultSchedule.DefaultValue.
    /// </summary>
    [Serializable]
    public class DefaultCameraSchedules {
        private string m_weekday;
        private string m_weekend;

        public DefaultCameraSchedules() {
            this.m_weekday = DefaultSchedule.DefaultValue;
            this.m_weekend = DefaultSchedule.DefaultValue;
        }

        /// <summary>
        /// Both fields are strings, so the copy shares nothing mutable with obj.
        /// </summary>
        public DefaultCameraSchedules(DefaultCameraSchedules obj) {
            this.m_weekday = obj.m_weekday;
            this.m_weekend = obj.m_weekend;
        }

        public DefaultCameraSchedules(string weekday, string weekend) {
            this.m_weekday = weekday;
            this.m_weekend = weekend;
        }

        public string Weekday {
            get { return this.m_weekday; }
            set { this.m_weekday = value; }
        }

        public string Weekend {
            get { return this.m_weekend; }
            set { this.m_weekend = value; }
        }
    }
}
