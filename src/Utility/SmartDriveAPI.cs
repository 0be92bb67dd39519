using System;
using System.Runtime.InteropServices;

namespace BelriMex.Utility
{
    /// <summary>
    /// This class provides all the importable stuff from SmartDiskNew.dll
    /// </summary>
    internal static class SmartDriveAPI
    {
        /// <summary>
        /// Just buffer length
        /// </summary>
        public const int TMP_BUF_LEN = 256;

        /// <summary>
        /// The bigger the memory space for TEC, the better estimation.
        /// But it also slows down things since it has to dynamically malloc more space
        /// </summary>
        public const int numTEC = 64;

        /// <summary>
        /// The buffer size for time conversion
        /// </summary>
        public const int TIME_BUF_LEN = 64;

        /** For OEM's very flexible implementation **/
        public const int ATTR_INVALID = 0x00;
        public const int ATTR_READ_ERROR_RATE = 0x01;
        public const int ATTR_THROUGHPUT_PERF = 0x02;
        public const int ATTR_SPIN_UP_TIME = 0x03;
        public const int ATTR_START_STOP_COUNT = 0x04;
        public const int ATTR_REALLOC_SECTOR_COUNT = 0x05;
        public const int ATTR_READ_CHANNEL_MARGIN = 0x06;
        public const int ATTR_SEEK_ERROR_RATE = 0x07;
        public const int ATTR_SEEK_TIME_PERF = 0x08;
        public const int ATTR_POWER_ON_HRS_COUNT = 0x09;
        public const int ATTR_SPIN_RETRY_COUNT = 0x0A;
        public const int ATTR_CALIBRATION_RETRY_COUNT = 0x0B;
        public const int ATTR_POWER_CYCLE_COUNT = 0x0C;
        public const int ATTR_TEMPERATURE = 0xC2;
        public const int ATTR_REALLOC_EVENT_COUNT = 0xC4;
        public const int ATTR_PENDING_SECTOR_COUNT = 0xC5;
        public const int ATTR_OFFLINE_SCAN_INCORRECT = 0xC6;
        public const int ATTR_ULTRA_ATA_CRC_ERROR_COUNT = 0xC7;
        public const int ATTR_WRITE_ERROR_COUNT = 0xC8;
        public const int ATTR_GSENSE_ERROR_RATE = 0xDD;
        public const int ATTR_LOADUNLOAD_RERTY_COUNT = 0xDF;
        public const int ATTR_POWEROFF_RETRACT_CYCLE = 0xE4;

        /**
         * This is the flag for querying attribute's Description string;
         * if iAttrType == ATTR_TYPE_DESC, the program will modify the string buffer
         * to contain the string info of the current ATTR entity, otherwise 
         * this function will also return str buf len upon success.
         * 
         * Detail: SmartDll_GetSmartAttributeByID (ioBuf, ioLen, 
         *              iAttrID, ATTR_TYPE_DESC, iDeviceID) - ioBuf will be modified
         *         SmartDll_GetSmartAttributeByID (ioBuf, ioLen, 
         *               iAttrID, iAttrType, iDeviceID) - ioBuf will NOT be modified
         */
        public const int ATTR_TYPE_STR_DESC = 0x20;

        /**
         * This is the flag for querying STATUS value of a given attribute entity.
         */
        public const int ATTR_TYPE_INT_STATUS = 0x40;

        /**
         * This is the flag for querying it's value from the SMART Data block.
         */
        public const int ATTR_TYPE_INT_VALUE = 0x01;

        /**
         * If it's set, then could return RAW value of the SMART attribute
         */
        public const int ATTR_TYPE_INT_RAW = 0x02;

        /**
         * Just like ATTR_TYPE_INT_VALUE, but the worst value.
         */
        public const int ATTR_TYPE_INT_WORST = 0x04;

        /**
         * Manufacture's spec. of each attribute's threshold. This should be read from SMART_READ_THRESHOLD
         * command
         */
        public const int ATTR_TYPE_INT_THRESHOLD = 0x08;

        /// <summary>
        /// Init the SmartDiskNew.dll.  Needs to be called at the start of an application.
        /// </summary>
        /// <param name="debug">True to turn on debugging.</param>
        /// <param name="iDebugFile">Name of the debug file to use if debugging is turned on.</param>
        /// <param name="iRecordTEC">True to turn on TEC recording.</param>
        /// <returns></returns>
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_Init(bool debug, IntPtr iDebugFile, bool iRecordTEC);

        /// <summary>
        /// Returns the version of the .dll.  The return is an
        /// IntPtr, which is not very easy to convert into a managed string
        /// </summary>
        /// <returns>IntPtr with the version number.</returns>
        [DllImport("SmartDiskNew.dll")]
        public static extern IntPtr SmartDll_GetVersion();

        /// <summary>
        /// get # of hard drives
        /// </summary>
        /// <returns>The number of hard drives installed in the system.</returns>
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetNumSmartDevices();

        /// <summary>
        /// can be called anytime, basically refresh the iterator for the next loop.
        /// </summary>
        /// <returns></returns>
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetSmartDeviceIDFirst();

        /// <summary>
        /// Get the next device ID for a device (hard drive).  DO NOT CALL THIS
        /// UNLESS YOU HAVE FIRST CALLED GetSmartDeviceIDFirst!
        /// </summary>
        /// <returns></returns>
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetSmartDeviceIDNext();

        /// <summary>
        /// Determine whether this device ID points to a valid device.
        /// </summary>
        /// <param name="i">The device ID, as found using GetSmartDeviceIDFirst and 
        /// GetSmartDeviceIDNext.</param>
        /// <returns></returns>
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_IsValidSmartDevice(int i);


        /** 
         * Function for querying one hard drive info (could be multiple volume on it).
         * For the req'd info, like drive letter, we have another call for that.
         * For now, this lib is only provides serial number and partition info
         * for customization purpose.
         */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetDevicePartitionInfo(
            int[] ioDriveNumSameDisk, out int ioNumPartition, int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetDriveLetterFromDriveNum(
            ref char ioDriveLetter, int iDriveNum);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetDeviceSerialNumber(IntPtr ioBuf, out int ioLen, int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetDeviceModelNumber(IntPtr ioBuf, out int ioLen, int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetDeviceFirmWareRev(IntPtr ioBuf, out int ioLen, int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetDeviceCapacity(ref int capacity, int iDeviceID);

        /** 
         * Function for getting SMART info, as well interprets 
         */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetSmartAttributeIDFirst(int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetSmartAttributeIDNext(int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetSmartAttributeByID(
                    IntPtr ioBuf, out int ioLen, int iAttrID, int inAttrType, int iDeviceID);

        /* SmartDll_Export = ok, SmartDll_Print is gonna be flacky */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_ExportReport(
                IntPtr filename, int iDeviceID, IntPtr iHeaderText, int iHeaderTextLen);


        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_Cleanup();

        /*
         * This function is used to query the total number of TEC entries in the 
         * TEC database. On the pack-in DB, it should have at most one set of 
         * records on each device.
         */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetTECDataSetCount(ref int ioCount, int iDeviceID);

        /*
         * This function is used to generate a arrary with Unix time for TEC
         * esimation. Note that this function requires the iAttrID!
         *
         * It may generate an 1D int array with the Unix time, and the corresponding attr
         * then other application could generate a graph accordingly.
         *
         * Note that just like SmartDll_GetSmartAttributeByID(), minimum requirement 
         * is altAttrID contain all entry, and only get filled when ioNormValArray != NULL
         */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_ExportTECData(
                    Int64[] ioTimeArray, int[] ioNormValArray, int[] ioWorstValArray,
                    ref int ioArraySize, int iAttrID, int iDeviceID);

        /*
         * This function is used to traverse whole TEC database
         */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_GetTECDataAtIndex(
                    ref Int64 ioTimeArray, ref int ioNormValArray, ref int ioWorstValArray,
                    int inIndex, int iAttrID, int iDeviceID);



        /*
         * This function could retrieve ALL Attribute ID's TEC info and store it 
         * in Database, in case user wants to do analysis.
         */
        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_EstimateTECByAttributeID(
                            ref Int64 ioEarliest, ref Int64 ioLatest, int iAttrID, int iDeviceID);

        [DllImport("SmartDiskNew.dll")]
        public static extern int SmartDll_EstimateTEC(
                    ref Int64 ioEarliest, ref Int64 ioLatest, ref int oAttrID, int iDeviceID);

        //-----------------------------------
        //Convenience function
        public static DateTime UNIXtoDateTime(Int64 seconds)
        {
            double temp = Convert.ToDouble(seconds);
            DateTime StartTime = new DateTime(1970, 1, 1, 0, 0, 0);
            DateTime newDate = StartTime.AddSeconds(temp);
            return TimeZone.CurrentTimeZone.ToLocalTime(newDate);
        }



    }
}
