/*
 * Reads S.M.A.R.T. drive health through the native SmartDriveAPI calls and turns it into per-drive
 * records. GetDetailDriveInfo initialises the library and walks its device IDs with First/Next.
 * For each device that passes the validity check, it fills a DetailHDInfo with drive letters,
 * identity strings, capacity, formatted attribute lines, a temperature reading and time-to-failure
 * data, then calls SmartDll_Cleanup in a finally block. Two unmanaged buffers are shared by the
 * native calls across all devices, so each string is copied out before the next call overwrites
 * it. GetDriveInfo wraps each detail record in an HDInfo and turns any exception into a trace
 * message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BelriMex.Utility
{
    public static class SmartDriveInfo
    {
        /// <summary>
        /// Returns one DetailHDInfo per valid device when initialisation returns 0, otherwise a
        /// single record carrying only the error code; devices that fail the validity check add
        /// nothing.
        /// </summary>
        public static List<DetailHDInfo> GetDetailDriveInfo()
        {
            List<DetailHDInfo> iList = new List<DetailHDInfo>();

            int iBufferLen = 256;
            // This 256-byte buffer is reused for every string result: serial, model, firmware and
            // attribute descriptions.
            IntPtr iptrBuffer = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(iBufferLen);
            int iAttributeValueLen = 256;
            // Sized for one int; holds each attribute's raw value, read back with ReadInt32.
            IntPtr iptrAttributeValue = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(System.Runtime.InteropServices.Marshal.SizeOf(typeof(int)));

            //Imported method call - Returns API Version
            IntPtr iptrVersion = SmartDriveAPI.SmartDll_GetVersion();
            // Writes the library's version string to the console before initialisation.
            Console.WriteLine(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(iptrVersion));

            // Only a return of 0 leads to device enumeration; any other value is reported through
            // GeneralError below.
            int isInit = SmartDriveAPI.SmartDll_Init(false, (IntPtr)0, false);
            // The finally block runs SmartDll_Cleanup whether initialisation succeeded or not, and
            // also when an exception escapes the loop.
            try
            {
                if (isInit == 0)
                {
                    // The device count is not used; iteration relies on the First/Next IDs
                    // instead.
                    SmartDriveAPI.SmartDll_GetNumSmartDevices();

                    // Device IDs are walked until the library returns a negative ID.
                    int Device = SmartDriveAPI.SmartDll_GetSmartDeviceIDFirst();
                    while (Device >= 0)
                    {
                        if (Device >= 0)
                        {

                            // Only a result of 0 makes a record; other devices are skipped, but
                            // the loop still advances at the bottom.
                            int iCheck = SmartDriveAPI.SmartDll_IsValidSmartDevice(Device);
                            if (iCheck == 0)
                            {
                                DetailHDInfo iDetailInfo = new DetailHDInfo();

                                int[] pDrivePartitionArray = new int[10];
                                int pRaw, i;
                                int iRet;

                                pRaw = 10;
                                // pDrivePartitionArray receives partition drive numbers and pRaw
                                // the number of entries filled; a nonzero result leaves
                                // DriveLetter empty.
                                iRet = SmartDriveAPI.SmartDll_GetDevicePartitionInfo(pDrivePartitionArray, out pRaw, Device);
                                if (iRet == 0)
                                {
                                    for (i = 0; i < pRaw; i++)
                                    {
                                        char cDriveLetter = '\0';
                                        // Each partition's drive number is converted to a letter
                                        // and added, so a device with two partitions gets two
                                        // letters.
                                        SmartDriveAPI.SmartDll_GetDriveLetterFromDriveNum(ref cDriveLetter, pDrivePartitionArray[i]);
                                        iDetailInfo.DriveLetter.Add(cDriveLetter);
                                    }
                                }

                                //Set AttributeLen back to iBufferLen
                                iBufferLen = 256;

                                //Imported method call - Returns Device's SerialNumber
                                SmartDriveAPI.SmartDll_GetDeviceSerialNumber(iptrBuffer, out iBufferLen, Device);
                                // iBufferLen is reset to 256 before each call because the previous
                                // out argument overwrote it. PtrToStringAnsi reads up to the first
                                // null byte rather than using that length.
                                iDetailInfo.SerialNumber = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(iptrBuffer).Trim();

                                //Set BufferLen back to iBufferLen
                                iBufferLen = 256;

                                //Imported method call - Returns Device's ModelNumber
                                SmartDriveAPI.SmartDll_GetDeviceModelNumber(iptrBuffer, out iBufferLen, Device);
                                // The same shared buffer is overwritten here, which is why the
                                // serial number string had to be copied first.
                                iDetailInfo.Model = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(iptrBuffer).Trim();

                                //Set BufferLen back to iBufferLen
                                iBufferLen = 256;

                                //Imported method call - Returns Device's FirmwareRev
                                SmartDriveAPI.SmartDll_GetDeviceFirmWareRev(iptrBuffer, out iBufferLen, Device);
                                iDetailInfo.FirmwareRev = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(iptrBuffer).Trim();

                                //Imported method call - Returns Device's Drive Number
                                char iDriveNum = '\0';
                                // The device ID itself is passed as a drive number here, and the
                                // result becomes DriveLetterSingle.
                                SmartDriveAPI.SmartDll_GetDriveLetterFromDriveNum(ref iDriveNum, Device);

                                //Imported method call - Returns Device's Capacity
                                int iCapacity = 0;
                                SmartDriveAPI.SmartDll_GetDeviceCapacity(ref iCapacity, Device);


                                iDetailInfo.DriveLetterSingle = iDriveNum;

                                //Setting Capacity to Detail Info
                                iDetailInfo.CapacityMB = iCapacity;

                                //Imported method call - Pass thru all SMART Attributes, that are supported and returns 1 if a valid attributed was found
                                int iSmartAttributeID = SmartDriveAPI.SmartDll_GetSmartAttributeIDFirst(Device);
                                // Attribute IDs are walked with First/Next until the library
                                // returns 0 or less.
                                while (iSmartAttributeID > 0)
                                {
                                    //Set BufferLen back to iBufferLen
                                    iBufferLen = 256;

                                    //Imported method call - Returns Description of Smart Attribute
                                    SmartDriveAPI.SmartDll_GetSmartAttributeByID(iptrBuffer, out iBufferLen, iSmartAttributeID, SmartDriveAPI.ATTR_TYPE_STR_DESC, Device);

                                    //Set AttributeLen back to 4 (int is 4 bytes)
                                    iAttributeValueLen = Marshal.SizeOf(typeof(int));

                                    //Imported method call - Returns RawValue of Smart Attribute
                                    SmartDriveAPI.SmartDll_GetSmartAttributeByID(iptrAttributeValue, out iAttributeValueLen, iSmartAttributeID, SmartDriveAPI.ATTR_TYPE_INT_RAW, Device);

                                    //BackupATTR String
                                    string m_SmartAttributes = "";

                                    // Pads the description to 36 characters, left-aligned, and
                                    // right-aligns the raw value in 10 characters, so a raw value
                                    // of 35 prints as eight spaces then 35.
                                    m_SmartAttributes = string.Format("Description: {0,-36}, Raw value = {1,10}",
                                        System.Runtime.InteropServices.Marshal.PtrToStringAnsi(iptrBuffer),
                                        System.Runtime.InteropServices.Marshal.ReadInt32(iptrAttributeValue));

                                    // For attribute 194, the raw int is also stored as a decimal
                                    // string in Tempature. If reading it throws, the exception
                                    // message is appended to the error text instead.
                                    if (iSmartAttributeID == 194)   //Temp value
                                    {
                                        string m_Temp = "ERROR READING TEMP";

                                        try
                                        {
                                            m_Temp = string.Format("{0}", System.Runtime.InteropServices.Marshal.ReadInt32(iptrAttributeValue));
                                        }
                                        catch (Exception x)
                                        {
                                            m_Temp += "\r\n" + x.Message;
                                        }

                                        iDetailInfo.Tempature = m_Temp.Trim();
                                    }


                                    // Every attribute, 194 included, gets a formatted line in
                                    // AttributeList.
                                    iDetailInfo.AttributeList.Add(m_SmartAttributes);



                                    //Getting the next valid attribute ID
                                    iSmartAttributeID = SmartDriveAPI.SmartDll_GetSmartAttributeIDNext(Device);
                                }

                                //TEC

                                //Get counter of TEC data growth rate className in the database file
                                int iDataSetCounter = 0;
                                // The number of stored TEC data sets decides whether any TEC lines
                                // or estimates are produced.
                                SmartDriveAPI.SmartDll_GetTECDataSetCount(ref iDataSetCounter, Device);

                                if (iDataSetCounter > 0)
                                {
                                    //Read TEC data
                                    Int64[] p_iData_time_stamp = new Int64[iDataSetCounter];
                                    int[] p_iData_value = new int[iDataSetCounter];
                                    int[] p_iData_worst = new int[iDataSetCounter];
                                    // The arrays are sized to the count, which is passed by ref so
                                    // the export can change it; the loop below uses the value it
                                    // leaves.
                                    SmartDriveAPI.SmartDll_ExportTECData(p_iData_time_stamp, p_iData_value, p_iData_worst, ref iDataSetCounter, iSmartAttributeID, Device);

                                    //Display the TEC data
                                    for (i = 0; i < iDataSetCounter; i++)
                                    {
                                        string m_TEC = "";
                                        //Convert UNIX to DateTime
                                        DateTime iYear = SmartDriveAPI.UNIXtoDateTime(p_iData_time_stamp[i]);

                                        // Each set becomes one line with its index, the converted
                                        // time as a long date and long time, its value and its
                                        // worst value.
                                        m_TEC = string.Format("[{0}]: Time = {1} {2}, val = {3}, worst = {4}\n", i,
                                            iYear.ToLongDateString(), iYear.ToLongTimeString(), p_iData_value[i], p_iData_worst[i]);

                                        iDetailInfo.AttributeList.Add(m_TEC);

                                    }

                                    //Get data by index
                                    Int64 p_iData_time_stamp_2 = 0;
                                    int iData_value_2 = 0, iData_worst_2 = 0;
                                    // After the full list, entry 0 and entry count − 1 are read
                                    // again one at a time, so with 5 sets the entries at indexes 0
                                    // and 4 each appear twice.
                                    SmartDriveAPI.SmartDll_GetTECDataAtIndex(ref p_iData_time_stamp_2, ref iData_value_2, ref iData_worst_2, 0, iSmartAttributeID, Device);

                                    //Convert UNIX to DateTime
                                    DateTime iTime_2 = SmartDriveAPI.UNIXtoDateTime(p_iData_time_stamp_2);
                                    
                                    string m_TEC_2 = string.Format("[{0}]: Time = {1} {2}, val = {3}, worst = {4}\n", 0,
                                    iTime_2.ToLongDateString(), iTime_2.ToLongTimeString(), iData_value_2, iData_worst_2);

                                    iDetailInfo.AttributeList.Add(m_TEC_2);

                                    SmartDriveAPI.SmartDll_GetTECDataAtIndex(ref p_iData_time_stamp_2, ref iData_value_2, ref iData_worst_2, iDataSetCounter - 1, iSmartAttributeID, Device);

                                    //Convert UNIX to DateTime
                                    iTime_2 = SmartDriveAPI.UNIXtoDateTime(p_iData_time_stamp_2);

                                    m_TEC_2 = string.Format("[{0}]: Time = {1} {2}, val = {3}, worst = {4}\n", iDataSetCounter - 1,
                                    iTime_2.ToLongDateString(), iTime_2.ToLongTimeString(), iData_value_2, iData_worst_2);

                                    iDetailInfo.AttributeList.Add(m_TEC_2);


                                    //Estimate the TEC from selected attribute ID
                                    Int64 p_iPredictedEarliestTime_3, p_iPredictedPossibleTime_3;
                                    p_iPredictedEarliestTime_3 = p_iPredictedPossibleTime_3 = 0;

                                    // Per-attribute estimate. A return of 0 adds the earliest and
                                    // latest predicted dates with their raw timestamps; anything
                                    // else adds the error code.
                                    int iERR_3 = SmartDriveAPI.SmartDll_EstimateTECByAttributeID(ref p_iPredictedEarliestTime_3, ref p_iPredictedPossibleTime_3, iSmartAttributeID, Device);

                                    DateTime iDate_3 = SmartDriveAPI.UNIXtoDateTime(p_iPredictedEarliestTime_3);
                                    DateTime iDate_Poss_3 = SmartDriveAPI.UNIXtoDateTime(p_iPredictedPossibleTime_3);

                                    if (iERR_3 == 0)
                                    {
                                        m_TEC_2 = String.Format("Earliest possible failure date = {0} ({1}), Latest possible failure date = {2} ({3})\n",
                                                            iDate_3.ToLongDateString(), p_iPredictedEarliestTime_3, iDate_Poss_3.ToLongDateString(), p_iPredictedPossibleTime_3);
                                        iDetailInfo.AttributeList.Add(m_TEC_2);
                                    }

                                    else
                                    {
                                        m_TEC_2 = String.Format("Unable to predict TEC. Error: {0}", iERR_3);

                                        iDetailInfo.AttributeList.Add(m_TEC_2);
                                    }

                                    //Estimate the TEC
                                    int p_iReserved = 0;

                                    // Device-wide estimate reusing the same output variables.
                                    // EarliestFailure is set only on success, and either the dates
                                    // line or the error line is added after the branch.
                                    int iERR = SmartDriveAPI.SmartDll_EstimateTEC(ref p_iPredictedEarliestTime_3, ref p_iPredictedPossibleTime_3, ref p_iReserved, Device);

                                    iDate_3 = SmartDriveAPI.UNIXtoDateTime(p_iPredictedEarliestTime_3);
                                    iDate_Poss_3 = SmartDriveAPI.UNIXtoDateTime(p_iPredictedPossibleTime_3);

                                    if (iERR == 0)
                                    {
                                        m_TEC_2 = String.Format("Earliest possible failure date = {0} ({1}), Latest possible failure date = {2} ({3})\n",
                                                            iDate_3.ToLongDateString(), p_iPredictedEarliestTime_3, iDate_Poss_3.ToLongDateString(), p_iPredictedPossibleTime_3);

                                        iDetailInfo.EarliestFailure = iDate_3;

                                    }

                                    else
                                    {
                                        m_TEC_2 = String.Format("Unable to predict TEC. Error: {0}", iERR);
                                    }
                                    iDetailInfo.AttributeList.Add(m_TEC_2);
                                }
                                else
                                {
                                    // With no TEC data, a single marker line is added instead of
                                    // any estimate.
                                    string m_TEC = "SmartDll_GetTECDataSetCount = 0";
                                    iDetailInfo.AttributeList.Add(m_TEC);
                                }
                                iList.Add(iDetailInfo);
                            }
                        }
                        // Advances for every device, valid or not, so a skipped device does not
                        // stall the loop.
                        Device = SmartDriveAPI.SmartDll_GetSmartDeviceIDNext();
                    }
                }
                else
                {
                    DetailHDInfo iDetailInfo = new DetailHDInfo();
                    // On failed initialisation, the list holds one record whose GeneralError shows
                    // the returned code; a return of 3 gives "is_init = 3".
                    iDetailInfo.GeneralError = "is_init = " +isInit.ToString();
                    iList.Add(iDetailInfo);
                }
            }
            finally
            {
                //Cleanup SMART DLL
                SmartDriveAPI.SmartDll_Cleanup();
            }

            //End using DLL

            return iList;
        }

        /// <summary>
        /// Converts each detail record to an HDInfo. An exception from GetDetailDriveInfo yields an
        /// empty list, while one from an HDInfo constructor keeps the records converted before it.
        /// </summary>
        public static List<HDInfo> GetDriveInfo()
        {
            List<HDInfo> iList = new List<HDInfo>();
            try
            {           

                List<DetailHDInfo> iDetailList = GetDetailDriveInfo();

                foreach (DetailHDInfo iDeet in iDetailList)
                {
                    HDInfo iHDInfo = new HDInfo(iDeet);
                    iList.Add(iHDInfo);
                }
            }
            catch (Exception x)
            {
                // The exception is traced, not rethrown, so callers see only a shorter or empty
                // list.
                Trace.WriteLine("Error getting S.M.A.R.T. drive information:" + x.ToString());
            }
            return iList;
        }
    }
}
