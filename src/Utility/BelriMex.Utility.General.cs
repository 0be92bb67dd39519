using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Linq;
 using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using System.Security.Principal;
using System.Management;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using System.Net.Sockets;
using System.Linq.Expressions;
using System.Threading;

namespace BelriMex.Utility
{
    public static class General
    {


        //Shuts down the computer.
        #region SHUTDOWN
        //OpenProcessToken     - obtains the access tokens necesary for specific access. Called in
        //                       conjunction with the GetCurrentProcess(Process Handling API)which returns the handle for the process. 

        //DesiredAccess - desired type of access for the token(in this case we want Query(read) and modify (access required to enable and 
        //and disable privileges.
        // Full list of access constants - http://msdn.microsoft.com/library/en-us/secauthz/security/access_rights_for_token_objects.asp  (page 8 from the top)
        private const uint TOKEN_QUERY = 0x00000008;
        private const uint TOKEN_ADJUST_PRIVILEGES = 0x00000020;
        private const uint SE_PRIVILEGE_ENABLED = 0x00000002;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetCurrentProcess(); //Retrieves the pseudo handle of the current process
        [DllImport("advapi32.dll")]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, ref IntPtr Tokenhandle);          //Retrieves a access token of a process 
        //LUID as "Locally Unique ID" - a structure that contains the two values required to represent an 
        //64 bit value. An API using a LUID allocates the memory and fills in the data before presenting a pointer to the LUID. 
        // Comes in handy for API calls that fill in data structures with LUIDs, like the Authentication API which fills in the login session information when a process logs on.
        [DllImport("advapi32.dll")]
        private static extern bool LookupPrivilegeValue(string lpSsytemName, string lpName, ref LUID pluid);
        [StructLayout(LayoutKind.Sequential)]
        public struct LUID
        {
            public uint LowPart;
            public uint HighPart;
        }

        // Privilege stuct for the adjust token function
        [StructLayout(LayoutKind.Sequential)]
        public struct TOKEN_PRIVILEGES
        {
            public uint PriviledgeCount;
            public LUID Luid;
            public uint Attributes;
        }

        //AdjustTokenPrivileges - allows the caller to enable or disable a priviledge. 
        //NewState - A TOKEN_PRIVILEGES structure that contains an array of LUID_AND_ATTRIBUTES structs
        //           LUID_AND _ATTRIBUTES = a structure contianing a LUID and attribute flags that indicate the state of the privilege.
        //PreviousState - Optional Parameter - A TOKEN_PRIVILEGES structure taht receives the preious state of any privileges that this function modified
        //ReturnLength - the size in bytes of the previousState buffer. 

        // Imported function http://msdn.microsoft.com/library/en-us/shutdown/base/initiatesystemshutdownex.asp - Pinvoke Imports non native .NET code.
        // Passing in complex values like the ShutdownReason as an integer would not cut it - required the enumeration type. 
        [DllImport("advapi32.dll")]
        private static extern int AdjustTokenPrivileges(IntPtr TokenHandle, int DisableAllPrivileges, [MarshalAs(UnmanagedType.Struct)] ref TOKEN_PRIVILEGES NewState, int BufferLength, IntPtr PreviousState, IntPtr ReturnLength);
        [Flags]
        private enum ShutdownReason : uint
        {
            SHTDN_REASON_MAJOR_OTHER = 0x00000000,
            SHTDN_REASON_MAJOR_NONE = 0x00000000,
            SHTDN_REASON_MAJOR_HARDWARE = 0x00010000,
            SHTDN_REASON_MAJOR_OPERATINGSYSTEM = 0x00020000,
            SHTDN_REASON_MAJOR_SOFTWARE = 0x00030000,
            SHTDN_REASON_MAJOR_APPLICATION = 0x00040000,
            SHTDN_REASON_MAJOR_SYSTEM = 0x00050000,
            SHTDN_REASON_MAJOR_POWER = 0x00060000,
            SHTDN_REASON_MAJOR_LEGACY_API = 0x00070000,
            SHTDN_REASON_MINOR_OTHER = 0x00000000,
            SHTDN_REASON_MINOR_NONE = 0x000000ff,
            SHTDN_REASON_MINOR_MAINTENANCE = 0x00000001,
            SHTDN_REASON_MINOR_INSTALLATION = 0x00000002,
            SHTDN_REASON_MINOR_UPGRADE = 0x00000003,
            SHTDN_REASON_MINOR_RECONFIG = 0x00000004,
            SHTDN_REASON_MINOR_HUNG = 0x00000005,
            SHTDN_REASON_MINOR_UNSTABLE = 0x00000006,
            SHTDN_REASON_MINOR_DISK = 0x00000007,
            SHTDN_REASON_MINOR_PROCESSOR = 0x00000008,
            SHTDN_REASON_MINOR_NETWORKCARD = 0x00000000,
            SHTDN_REASON_MINOR_POWER_SUPPLY = 0x0000000a,
            SHTDN_REASON_MINOR_CORDUNPLUGGED = 0x0000000b,
            SHTDN_REASON_MINOR_ENVIRONMENT = 0x0000000c,
            SHTDN_REASON_MINOR_HARDWARE_DRIVER = 0x0000000d,
            SHTDN_REASON_MINOR_OTHERDRIVER = 0x0000000e,
            SHTDN_REASON_MINOR_BLUESCREEN = 0x0000000F,
            SHTDN_REASON_MINOR_SERVICEPACK = 0x00000010,
            SHTDN_REASON_MINOR_HOTFIX = 0x00000011,
            SHTDN_REASON_MINOR_SECURITYFIX = 0x00000012,
            SHTDN_REASON_MINOR_SECURITY = 0x00000013,
            SHTDN_REASON_MINOR_NETWORK_CONNECTIVITY = 0x00000014,
            SHTDN_REASON_MINOR_WMI = 0x00000015,
            SHTDN_REASON_MINOR_SERVICEPACK_UNINSTALL = 0x00000016,
            SHTDN_REASON_MINOR_HOTFIX_UNINSTALL = 0x00000017,
            SHTDN_REASON_MINOR_SECURITYFIX_UNINSTALL = 0x00000018,
            SHTDN_REASON_MINOR_MMC = 0x00000019,
            SHTDN_REASON_MINOR_TERMSRV = 0x00000020,
            SHTDN_REASON_FLAG_USER_DEFINED = 0x40000000,
            SHTDN_REASON_FLAG_PLANNED = 0x80000000,
            /// <summary>
            /// Several members share the value 0 (MAJOR_OTHER, MAJOR_NONE, MINOR_OTHER,
            /// MINOR_NETWORKCARD), so ToString on this [Flags] enum may print any of those names
            /// for 0.
            /// </summary>
            SHTDN_REASON_UNKNOWN = SHTDN_REASON_MINOR_NONE,
            SHTDN_REASON_LEGACY_API = (SHTDN_REASON_MAJOR_LEGACY_API
            | SHTDN_REASON_FLAG_PLANNED),
            SHTDN_REASON_VALID_BIT_MASK = 0xC0FFFFFF
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool InitiateSystemShutdownEx(
        string lpMachineName, // machine to shutdown
        string lpMessage, // shutdown message
        uint dwTimeout, // timeout
        bool bForceAppsClosed, // ForceAppsClosed
        bool bRebootAfterShutdown, // Reboot After ShutDown
        ShutdownReason dwReason); // reason reference

        //Restarts the computer
        public static void RebootComputer()
        {
            TOKEN_PRIVILEGES tkp;
            tkp = new TOKEN_PRIVILEGES();

            LUID pluid;
            pluid = new LUID();

            // The privilege LUID has to be looked up and enabled on this process's token before
            // InitiateSystemShutdownEx will accept the request. None of these return values are
            // checked, so a failure only shows up as a false status.
            LookupPrivilegeValue(null, "SeShutdownPrivilege", ref pluid);
            //Get current process Handle
            IntPtr Winpos = GetCurrentProcess();
            IntPtr hProc = IntPtr.Zero;
            //Get Access token from Current process Handle
            OpenProcessToken(Winpos, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref hProc);
            //User one Privilege
            tkp.PriviledgeCount = 1;
            tkp.Attributes = SE_PRIVILEGE_ENABLED;
            tkp.Luid = pluid;
            int size = System.Runtime.InteropServices.Marshal.SizeOf(tkp);
            // Adjust token privileges.
            int ret = AdjustTokenPrivileges(hProc, 0, ref tkp, size, IntPtr.Zero, IntPtr.Zero);

            // Now reboot the computer. 
            ShutdownReason reason = ShutdownReason.SHTDN_REASON_MAJOR_APPLICATION | ShutdownReason.SHTDN_REASON_FLAG_PLANNED;
            // An empty machine name targets the local computer. The call waits a 1-second timeout,
            // forces applications to close, and reboots rather than powering off.
            bool status = InitiateSystemShutdownEx("", "Shutting down", 1, true, true, reason);
            System.Diagnostics.Trace.Write("Shutdown code returned:" + status.ToString());
            
        }
        #endregion

        private const int MAX_PATH = 260;

        [DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
        extern private static bool PathRelativePathTo([Out] StringBuilder pszPath,
                                          [In] string pszFrom,
                                          [In] uint dwAttrFrom,
                                          [In] string pszTo,
                                          [In] uint dwAttrTo);

        public static bool GuidISOK(string guidToTest)
        {
            bool retResult = true;
            try
            {
                // A null input throws on Length and is caught, giving false.
                if (guidToTest.Length > 0)
                {
                    System.Guid g = new System.Guid(guidToTest);
                    string sTestGUID = g.ToString();
                    // The parsed GUID is printed back in the "D" form and compared
                    // case-insensitively, so only the hyphenated 36-character form passes. Braced,
                    // parenthesised or unhyphenated inputs parse but still fail.
                    if (sTestGUID.ToUpper() != guidToTest.ToUpper())
                    {
                        retResult = false;
                    }
                }
                else {
                    retResult = false;
                }
            }
            catch {
                retResult = false;
            }
            return retResult;
        }

        /// <summary>
        /// Checks whether any process with one of the given module names is running.
        /// </summary>
        /// <param name="processNames">The module names to look for (e.g. program.exe)</param>
        /// <returns>True if one of the processes is running.</returns>
        public static bool ProcessRunning(List<string> processNames)
        {
            List<string> lowerNames = new List<string>();
            foreach (string name in processNames)
            {
                lowerNames.Add(name.ToLower());
            }
            try
            {
                Process[] processes = Process.GetProcesses();
                foreach (Process process in processes)
                {
                    ProcessModule module = null;
                    try
                    {
                        // Reading MainModule throws for system processes and, from a 32-bit
                        // process, for 64-bit ones. Those processes are skipped rather than
                        // aborting the scan.
                        module = process.MainModule;
                    }
                    catch
                    {
                    }
                    if (module != null)
                    {
                        try
                        {
                            string moduleName = module.ModuleName.ToLower();
                            foreach (string name in lowerNames)
                            {
                                if (name == moduleName)
                                    return true;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static bool IsValidEmailAddress(string sEmail)
        {
            if (sEmail == null)
                return false;
            return Regex.IsMatch(sEmail,
              @"
                            ^
                            [-a-zA-Z0-9][-.a-zA-Z0-9]*
                            @
                            [-.a-zA-Z0-9]+
                            (\.[-.a-zA-Z0-9]+)*
                            \.
                            (
                            com|edu|info|gov|int|mil|net|org|biz|
                            name|museum|coop|aero|pro
                            |
                            [a-zA-Z]{2}
                            )
                            $",
              RegexOptions.IgnorePatternWhitespace);
        }


        /// <summary>
        /// Converts an object contained in the appSettings section of the config
        /// to the datatype of the user's choosing.
        /// </summary>
        /// <typeparam name="T">The datatype to return to the user.</typeparam>
        /// <param name="appSettings">The key value in the config e.g. MyPath</param>        
        /// <returns>An item of datatype T</returns>
        /// <example>
        /// String result=GetAppSettingsConfigValue("MyString");
        /// or 
        /// DateTime=GetAppSettingsConfigValue("MyDateTime");
        /// </example>

        public static T GetAppSettingsConfigValue<T>(string appSettings, T defaultValue)
        {
            try
            {
                // A missing or empty key gives the default. A value Convert.ChangeType cannot turn
                // into T is swallowed and also gives the default.
                string strValue = System.Configuration.ConfigurationSettings.AppSettings[appSettings];
                if (String.IsNullOrEmpty(strValue))
                    return defaultValue;
                return (T)Convert.ChangeType(strValue, typeof(T));
            }
            catch (System.Exception)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// Checks the existance of the directory list passed in and then attempts to build them
        /// </summary>
        /// <param name="dirPaths">A collection of directory names</param>
        /// <returns>A collection of directory names that were successfully created or already exist</returns>
        public static List<String> GetOrCreateDirectories(List<String> dirPaths)
        {
            List<String> successfulDirs = new List<string>();
            foreach (string path in dirPaths)
            {
                bool exists = false;

                // Existence is checked again after CreateDirectory, so a path is reported only if
                // it really exists afterward, whatever exceptions occurred.
                try { exists = System.IO.Directory.Exists(path); } catch (System.Exception) { }
                if (!exists)
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    catch (System.Exception)
                    { }
                    try { exists = System.IO.Directory.Exists(path); } catch (System.Exception) { }
                }
                if (exists)
                {
                    successfulDirs.Add(path);
                }
            }

            return successfulDirs;
        }

        public static DateTime GetLaterDate(DateTime date1, DateTime date2)
        {
            if (date1.CompareTo(date2) < 0)
                return date2;
            return date1;
        }

        public static DateTime GetEarlierDate(DateTime date1, DateTime date2)
        {
            if (date1.CompareTo(date2) > 0)
                return date2;
            return date1;
        }

        /// <summary>
        /// Returns the relative path between the two paths specified.
        /// </summary>
        /// <param name="FromPath">The path from which to calculate a relative path</param>
        /// <param name="ToPath">The path to which to calculate a relative path</param>
        /// <returns></returns>
        public static string GetRelativePath(string FromPath, string ToPath)
        {
            StringBuilder sb = new StringBuilder(MAX_PATH);
            uint FILE_ATTRIBUTE_DIRECTORY = 0x00000010;
            uint toAttributes = 0;

            // The From path is always treated as a directory and To as a file. The return value is
            // ignored, so a failure (for example, different drives) yields an empty string because
            // sb is never null.
            PathRelativePathTo(sb, FromPath,FILE_ATTRIBUTE_DIRECTORY,ToPath,toAttributes);
            if (sb != null)
                return sb.ToString();

            return "";
        }

        /// <summary>
        /// Converts a string to a base64 string.
        /// </summary>
        /// <param name="ConvertMe">The string to convert to a base64 string.</param>
        /// <returns>The string converted to a base64 string.</returns>
        public static string ConvertStringToBase64String(string ConvertMe)
        {
            // ASCII encoding replaces every non-ASCII character with '?', so a round trip through
            // DecodeBase64String loses them.
            byte[] toEncodeAsBytes = System.Text.ASCIIEncoding.ASCII.GetBytes(ConvertMe);
            String returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        /// <summary>
        /// Decodes a base64 encoded string.
        /// </summary>
        /// <param name="base64StringToDecode">A string containing the base64 encoding of a string.</param>
        /// <returns>A decoded string from the one passed to the object as an infile.</returns>
        public static string DecodeBase64String(string base64StringToDecode)
        {
            byte[] decodedBytes = System.Convert.FromBase64String(base64StringToDecode);
            String decodedString = System.Text.ASCIIEncoding.ASCII.GetString(decodedBytes);
            return decodedString;
        }

        /// <summary>
        /// Converts a binary string (2 chars = 8 bits = 1 byte) with each pair representing a hex byte into its ascii
        /// byte value (i.e. Text).
        /// </summary>
        /// <param name="binary">The binary string that contains pure bytes </param>
        /// <returns>An ascii string</returns>

        public static string ConvertBinaryToText(string binary)
        {
            int pos = 0;
            string ret = "";
            // Each two hex digits become one char. An odd-length input throws on the last
            // Substring.
            for (; pos < binary.Length; pos += 2)
                ret += Convert.ToChar(int.Parse(binary.Substring(pos, 2), System.Globalization.NumberStyles.HexNumber));
            return ret;

        }
        public static string ConvertTextToBinary(string asciiString)
        {
            string ret = "";
            string input = asciiString;
            foreach (char c in input)
            {
                int tmp = c;
                // Characters above 0xFF produce more than two digits, which ConvertBinaryToText
                // cannot split back correctly.
                ret += String.Format("{0:x2}", Convert.ToUInt32(tmp.ToString()));
            }
            return ret;
        }

        /// <summary>
        /// Converts an integer into an enumeration
        /// </summary>
        /// <typeparam name="T">The target enumeration type</typeparam>
        /// <param name="number">The integer to convert</param>
        /// <returns>The Enumeration</returns>
        public static T NumToEnum<T>(int number)
        {
            return (T)Enum.ToObject(typeof(T), number);
        }
        public class CpuProfile
        {
            public CpuProfile(uint numOfCores, double speed)
            {
                this.NumberOfCores = numOfCores;
                this.ProcessorSpeed = speed;
            }
            public UInt32 NumberOfCores { get; private set; }
            public double ProcessorSpeed { get; private set; }

        }

        public static CpuProfile GetCpuCapability()
        {
            CpuProfile ret = null;
            try
            {
                ManagementClass mClass = new ManagementClass("Win32_Processor");
                ManagementObjectCollection nObjCol = mClass.GetInstances();
                foreach (ManagementObject NManagOBJ in nObjCol)
                {
                    uint cpuCores = (uint)NManagOBJ.Properties["NumberOfCores"].Value;
                    // MaxClockSpeed is in MHz, so dividing by 1000 gives GHz despite the variable
                    // name. With several processors, the last instance wins. Null is returned if
                    // WMI fails.
                    double cpuMhz = (((UInt32)NManagOBJ.Properties["MaxClockSpeed"].Value) / 1000.0);

                    ret = new CpuProfile(cpuCores, cpuMhz);
                }
            }
            catch (Exception)
            {
            }

            return ret;
        }
        public class ProcessStreams
        {
            /// <summary>
            /// RunProcess is static, so two instances reading at once overwrite each other's
            /// process.
            /// </summary>
            private static Process RunProcess;
            private Thread StandardOutputReader;
            private Thread StandardErrorReader;

            private string _StandardOutput = "";
            public string StandardOutput
            {
                get { return _StandardOutput; }
            }

            private string _StandardError = "";
            public string StandardError
            {
                get { return _StandardError; }
            }

            // Constructor
            public ProcessStreams()
            {
                Init();
            }

            public int Read(ref Process process)
            {
                try
                {
                    Init();

                    RunProcess = process;

                    // Each redirected stream gets its own reader thread. Reading one stream to the
                    // end on a single thread can block while the child fills the other pipe.
                    if (RunProcess.StartInfo.RedirectStandardOutput)
                    {
                        StandardOutputReader = new Thread(new ThreadStart(this.ReadStandardOutput));
                        StandardOutputReader.Start();
                    }


                    if (RunProcess.StartInfo.RedirectStandardError)
                    {
                        StandardErrorReader = new Thread(new ThreadStart(this.ReadStandardError));
                        StandardErrorReader.Start();
                    }

                    if (StandardOutputReader != null)
                    {
                        StandardOutputReader.Join();
                    }

                    if (StandardErrorReader != null)
                    {
                        StandardErrorReader.Join();
                    }

                }
                catch { };
                return 1;
            }

            void ReadStandardOutput()
            {
                if (RunProcess != null)
                {
                    _StandardOutput = RunProcess.StandardOutput.ReadToEnd();
                }
            }

            void ReadStandardError()
            {
                if (RunProcess != null)
                {
                    _StandardError = RunProcess.StandardError.ReadToEnd();
                }
            }

            private int Init()
            {
                _StandardError = "";
                _StandardOutput = "";
                RunProcess = null;

                Stop();

                return 1;
            }

            public int Stop()
            {
                try
                {
                    // The reader threads are null on the first call, and the resulting exception
                    // is swallowed.
                    StandardOutputReader.Abort();
                }
                catch { };
                try
                {
                    StandardErrorReader.Abort();
                }
                catch { };
                StandardOutputReader = null;
                StandardErrorReader = null;
                return 1;
            }

        };


        /// <summary>
        /// Returns an identifier of the processor.
        /// </summary>
        /// <returns></returns>         
        public static string getCPUID()
        {
            // The fallback order is UniqueId, then ProcessorId, then Name or Manufacturer. Clock
            // speed is appended only in the last case, so IDs from different branches never
            // compare equal.
            string ret = getWMIPropertyValue("Win32_Processor", "UniqueId");
            if (ret == "")
            {
                // Uniq Id not supported on all systems. This is just in case
                // we didn't get one of these machines. Uses processor id instead.
                ret = getWMIPropertyValue("Win32_Processor", "ProcessorId");
                if (ret == "")
                {
                    //Get Processor Name if ProcessorId & Uniq id not supported
                    ret = getWMIPropertyValue("Win32_Processor", "Name");
                    // If Processor Name is not supported use Manufacturer
                    if (ret == "")
                    {
                        ret = getWMIPropertyValue("Win32_Processor", "Manufacturer");
                    }

                    //Add Clock speed for extra security
                    ret += getWMIPropertyValue("Win32_Processor", "MaxClockSpeed");
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the maximum system memory
        /// </summary>
        /// <returns></returns>
        public static Double? GetSystemMemory()
        {
            Double? retval = null;
            try
            {
                ManagementObjectSearcher objvide = new ManagementObjectSearcher("Select TotalPhysicalMemory From Win32_ComputerSystem");
                foreach (ManagementObject obj1 in objvide.Get())
                {
                    retval = Convert.ToDouble(obj1["TotalPhysicalMemory"]);
                    // Bytes are divided by 1048576 to get MiB. For example, 8589934592 becomes
                    // 8192.
                    retval = (retval / (1048576));
                }
            }
            catch (Exception)
            {
            }
            return retval;

        }

        public static string GetCPUName()
        {
            string cpuName = string.Empty;
            try
            {
                // The key is opened read-only, so no administrator rights are needed. Any
                // exception is caught and an empty name is returned.
                Microsoft.Win32.RegistryKey objCPU = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0", false);
                if (objCPU != null && objCPU.GetValue("ProcessorNameString") != null)
                {
                    cpuName = objCPU.GetValue("ProcessorNameString").ToString();
                }

            }
            catch
            {

            }
            return cpuName;
        }


        public static string GetBaseManufacturer()
        {
            string ret = string.Empty;
            try
            {
                return getWMIPropertyValue("Win32_BaseBoard", "Manufacturer");
            }
            catch
            {

            }
            return ret;
        }
        public static string GetBaseModel()
        {
            string ret = string.Empty;
            try
            {

                return getWMIPropertyValue("Win32_BaseBoard", "Product");
            }
            catch
            {

            }
            return ret;
        }
        public static string GetBiosVersion()
        {
            string ret = string.Empty;
            try
            {
                return getWMIPropertyValue("Win32_BIOS", "SMBIOSBIOSVersion");
            }
            catch
            {

            }
            return ret;
        }
        /// <summary>
        /// Returns a unique PC code based (currently) on the BIOS, motherboard and CPU ID. 
        /// </summary>
        /// <returns></returns>
        /// <remarks>Requires Windows XP / Server 2003</remarks>
        public static string UniquePCID()
        {
            // The ID depends on every WMI field read below. A BIOS update or board change alters
            // it, and empty or missing properties contribute nothing.
            return getCPUID() + packMe(getBIOSstring()) + packMe(getBiasIDstring());
        }

        // Gets the WMI value requested (wmiProperty) from the given class (wmiClass)
        private static string getWMIPropertyValue(string wmiClass, string wmiProperty)
        {
            string ret = "";
            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection MOC = mc.GetInstances();
            foreach (ManagementObject MO in MOC)
            {

                // The first instance that yields a value wins. An instance whose property is null
                // throws inside the try and is skipped, so the next instance is tried.
                if (ret == "")
                {
                    // Only get the first one
                    try
                    {
                        ret = MO[wmiProperty].ToString();
                        break;
                    }
                    catch
                    {
                    }


                }
            }
            return ret;
        }


        // BIOS info
        private static string getBIOSstring()
        {
            return getWMIPropertyValue("Win32_BIOS", "Manufacturer") +
                getWMIPropertyValue("Win32_BIOS", "SMBIOSBIOSVersion") +
                getWMIPropertyValue("Win32_BIOS", "IdentificationCode") +
                getWMIPropertyValue("Win32_BIOS", "SerialNumber") +
                getWMIPropertyValue("Win32_BIOS", "ReleaseDate") +
                getWMIPropertyValue("Win32_BIOS", "Version");
        }


        // Motherboard info
        private static string getBiasIDstring()
        {
            return getWMIPropertyValue("Win32_BaseBoard", "Model") +
                getWMIPropertyValue("Win32_BaseBoard", "Manufacturer") +
                getWMIPropertyValue("Win32_BaseBoard", "Name") +
                getWMIPropertyValue("Win32_BaseBoard", "SerialNumber");
        }


        // this packs MY string based on the characters and the position - it will ALWAYS give the same result from the same text
        // you can use what ever is suitable for your application
        // Pads the number

        private static string packMe(string text)
        {
            // Each character code is weighted by its 1-based position. For example, "AB" gives
            // 65*1 + 66*2 = 197, which becomes "19700000". Results longer than 8 digits are cut to
            // 8, and the Int32 sum can wrap to a negative value on long input.
            Int32 tot = 0;
            Int32 ct = 0;
            foreach (char c in text)
            {
                ct++;
                tot = tot + (c * ct);
            }
            string ret = tot.ToString() + "00000000";
            return ret.Substring(0, 8);
        }

        /// <summary>
        /// Gets the directory of the running program.
        /// </summary>
        /// <returns>a string containing the directory, or an empty string if it cannot be found.</returns>
        public static string GetMyDirectory()
        {
            try
            {
                Assembly myGetCallingAssembly = Assembly.GetEntryAssembly();
                //e.g. C:\Program Files
                string myRet = Path.GetDirectoryName(myGetCallingAssembly.Location);
                return myRet;

            }
            catch (Exception e)
            {
                try
                {


                    // Falls back to the assembly declaring the method that threw, for hosts where
                    // GetEntryAssembly returns null.
                    string myLocation = Assembly.GetAssembly(e.TargetSite.DeclaringType.UnderlyingSystemType).Location;
                    string myRet = Path.GetDirectoryName(myLocation);
                    return myRet;
                }
                catch (Exception)
                {
                    try
                    {
                        string myFileName = Process.GetCurrentProcess().MainModule.FileName;
                        string myRet = Path.GetDirectoryName(myFileName);
                        return myRet;
                    }
                    catch (Exception)
                    {
                        return "";
                    }
                }
            }
        }
        /// <summary>
        /// Finds a file with some preprocessing in my program folder.
        /// </summary>
        /// <param name="file_to_find">a string containg the file name to find.</param>
        /// <param name="starting_directory">a string containg the starting directory.(checks the local dir first then proceeds to the exe location) </param>
        /// <returns>a string containing the FIRST instance of the file to find.</returns>
        public static string FindFile(string file_to_find, String starting_directory)
        {
            try
            {
                // Look in the local directory first

                DirectoryInfo dirInfo = new DirectoryInfo(starting_directory);
                if (!dirInfo.Exists)
                    return "";

                // Files in this folder are checked before any subfolder, so the shallowest match
                // wins. Among siblings, order follows the file system enumeration.
                foreach (FileInfo f in dirInfo.GetFiles())
                {
                    if (f.Name.ToLower() == file_to_find.ToLower())
                    {
                        return f.FullName;
                    }
                }

                foreach (DirectoryInfo d in dirInfo.GetDirectories())
                {
                    String ret = FindFile(file_to_find, d.FullName);
                    if (ret != "")
                        return ret;
                }
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this frame. Access-denied
                // subfolders abort the whole search.
                throw ex;
            }
            return "";
        }
        /// <summary>
        /// Finds a directory with some preprocessing in my program folder.
        /// </summary>
        /// <param name="directory_name_to_find">a string containg the directory name to find.</param>
        /// <param name="starting_directory">a string containg the starting directory.(checks the local dir first then proceeds to the exe location) </param>
        /// <returns>a string containing the FIRST instance of the directory to find.</returns>
        public static string FindDirectory(string directory_name_to_find, string starting_directory)
        {
            try
            {
                // Look in the local directory first
                DirectoryInfo dirInfo = new DirectoryInfo(starting_directory);
                if (!dirInfo.Exists)
                    return "";
                foreach (DirectoryInfo d in dirInfo.GetDirectories())
                {
                    if (d.Name.ToLower() == directory_name_to_find.ToLower())
                    {
                        return d.FullName;
                    }
                }
                foreach (DirectoryInfo d in dirInfo.GetDirectories())
                {
                    String ret = FindDirectory(directory_name_to_find, d.FullName);
                    if (ret != "")
                        return ret;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return "";
        }
        public static bool IsAdministrator()
        {
            bool isAdmin = false;
            try
            {
                // This sets the principal policy for the whole AppDomain, not just this check.
                AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);

                WindowsIdentity myIdentity = WindowsIdentity.GetCurrent();
                WindowsPrincipal myPrincipal = new WindowsPrincipal(myIdentity);
                isAdmin = myPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
            }
            return isAdmin;
        }


        /// <summary>
        /// Gets the current logged in user on Windows XP and Windows 2003 (using WMI)
        /// </summary>
        /// <returns></returns>
        public static string CurrentLoggedinUser(bool includeDomain)
        {
            try
            {
                ManagementObjectSearcher objSearch = new ManagementObjectSearcher(new ObjectQuery("Select * from Win32_Process"));
                if (objSearch.Get().Count > 0)
                {
                    foreach (ManagementObject objProcess in objSearch.Get())
                    {
                        string name = (string)objProcess["Name"];
                        try
                        {
                            // The first explorer.exe found decides the answer. On a machine with
                            // several sessions, which user is returned depends on WMI enumeration
                            // order.
                            if (name.ToLower() == "explorer.exe")
                            {
                                string userName = "";
                                string DomainWithName = "";
                                string[] sArgs = new string[2];



                                //Invoke the method wich returns a domain users name 

                                objProcess.InvokeMethod("GetOwner", (object[])sArgs);

                                userName = sArgs[0];
                                if (userName == null)
                                    userName = "";
                                DomainWithName = sArgs[1];
                                if (DomainWithName == null)
                                    DomainWithName = "";


                                if (includeDomain)
                                {
                                    return DomainWithName + "\\" + userName;
                                }
                                else
                                {
                                    return userName;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string[][] GetLogFileName()
        {

            var validDirsArray =
                logFileSearchPaths
                .Where(dir => Directory.Exists(dir))
                .Select(dir => new DirectoryInfo(dir));

            List<string[]> returnArray = new List<string[]>();

            foreach (DirectoryInfo selectedDir in validDirsArray)
            {

                var preDiscoveredFiles = from file in selectedDir.GetFiles("*.log", SearchOption.AllDirectories)
                                         select file.Name;

                foreach (string baseLogFileName in preDiscoveredFiles)
                {
                    // The pattern "name.*" also returns the base file itself. The length filter
                    // keeps only longer names such as rotated copies. Because the search is
                    // recursive, files of the same name in different subfolders are all merged.
                    var possibleUploadFiles = selectedDir != null ? selectedDir.GetFiles(baseLogFileName + ".*", SearchOption.AllDirectories) : null;
                    var uploadFilesNames = from file in possibleUploadFiles
                                           where file.Name.Length > baseLogFileName.Length
                                           select file.Name;

                    if (uploadFilesNames.Count() > 0)
                    {
                        // Each row is {base name, "True"/"False", related names...}. "True" marks
                        // that at least one longer-named sibling was found.
                        returnArray.Add(new String[] { baseLogFileName, "True" }.Concat(uploadFilesNames).ToArray());
                    }
                    else
                    {
                        returnArray.Add(new String[] { baseLogFileName, "False" }.ToArray());
                    }
                }
            }

            return returnArray.ToArray();
        }

        public static byte[] GetLogFile(string FileName)
        {
            byte[] returnBuf = null;

            var validDirsArray =
                logFileSearchPaths
                .Where(dir => Directory.Exists(dir))
                .Select(dir => new DirectoryInfo(dir));

            // First throws when no directory holds the file, so the empty-name check below never
            // sees that case. Only the first match in the first directory containing it is read.
            String filename = validDirsArray.First(di=> di.GetFiles(FileName, SearchOption.AllDirectories).Count() >0 )
                .GetFiles(FileName,SearchOption.AllDirectories).First().FullName;
            
            if (!String.IsNullOrEmpty(filename))
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The initial capacity is sized from the length at open time. With
                    // FileShare.ReadWrite another writer may grow the file, and the MemoryStream
                    // grows with it. Files of 2 GB or more fail in Convert.ToInt32.
                    returnBuf = new byte[Convert.ToInt32(fs.Length)];
                    MemoryStream ms = new MemoryStream(returnBuf.Length);
                    byte[] buf = new byte[4096];
                    if (fs.Length > 0)
                    {
                        long bytesRead = 0;
                        // read to end of file
                        while ((bytesRead = fs.Read(buf, 0, buf.Length)) > 0)
                        {
                            ms.Write(buf, 0, (int)bytesRead);
                        }
                    }
                    returnBuf = ms.ToArray();
                    ms.Close();
                    fs.Close();
                }
            }
            return returnBuf;
        }

        private static readonly string[] logFileSearchPaths = new string[] {
                DirectorySecurity.DirectoryPath
            };

        public static string[] GetFirmwareFileNames(string sFilter)
        {
            
            string mydir = DirectorySecurity.DirectoryPath+ @"\IPUtilities\BelriMex_Firmware\";

            string[] firmware_files = (from fileName in Directory.GetFiles(mydir, sFilter)
                                      select Path.GetFileNameWithoutExtension(fileName).Substring(4)).ToArray();
            return firmware_files;
        }

        /// <summary>
        /// Reads UTC from public daytime servers and compares it with, or writes it to, the Windows
        /// clock. LastHost and LastSysTime are static, so concurrent callers overwrite each other's
        /// results.
        /// </summary>
        public class Daytime
        {
            #region Unmanaged Code
            [StructLayout(LayoutKind.Sequential)]
            public struct SYSTEMTIME {
                 public Int16 wYear;
                 public Int16 wMonth;
                 public Int16 wDayOfWeek;
                 public Int16 wDay;
                 public Int16 wHour;
                 public Int16 wMinute;
                 public Int16 wSecond;
                 public Int16 wMilliseconds;
            }
            [DllImport("Kernel32.Dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            private static extern int GetSystemTime(ref SYSTEMTIME stru);
            [DllImport("Kernel32.Dll", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
            private static extern int SetSystemTime(ref SYSTEMTIME stru);
            #endregion
            private static string[] Servers =  new String[]{"128.99.0.253","207.46.197.32","129.6.15.28",
                "129.6.15.29","132.163.4.101","132.163.4.102","132.163.4.103","128.138.140.44",
                "192.43.244.18","131.107.1.10","66.243.43.21","216.200.93.8","208.184.49.9",
                "207.126.98.204", "205.188.185.33"};

            private const int THRESHOLD_SECONDS = 15;

            public static string LastHost = "";
            public static DateTime LastSysTime;

            // Checks a list of NIST servers to determine the correct server to check against
            //  if we can't reach any of the NIST servers we return back the system DateTime
            public static DateTime GetTime()
            {
                string server = null;
                DateTime nistTime = new DateTime();
                LastHost = "";
                foreach (string host in Servers)
                {
                    server = host;
                    nistTime = GetNISTTime(server);
                    // GetNISTTime signals every failure with DateTime.MinValue, so any later value
                    // counts as a valid answer and stops the loop at the first server that
                    // replies.
                    if (nistTime > DateTime.MinValue)
                    {
                        LastHost = server;
                        break;
                    }
                }
                // LastHost stays empty only when no server replied. Callers can read it to tell a
                // server time from the local clock fallback.
                if (String.IsNullOrEmpty(LastHost))
                {
                    // all the servers failed, fall back to the system clock
                    nistTime = DateTime.UtcNow;
                }
                return nistTime;
            }

            public static Int32 SecondsDifference(DateTime dt1, DateTime dt2)
            {
                TimeSpan ts = dt1.Subtract(dt2);
                // Days are dropped, so an offset of exactly one day plus 5 seconds reports as 5
                // seconds.
                return ts.Seconds + ts.Minutes * 60 + ts.Hours * 3600;
            }

            public static bool WindowsClockIncorrect()
            {
                DateTime nistTime = GetTime();
                // LastSysTime is only refreshed by a successful connection. If every server fails,
                // it keeps the previous value, or DateTime.MinValue before any success, so the
                // clock is not judged in that case.
                if (String.IsNullOrEmpty(LastHost))
                {
                    return false;
                }
                if (Math.Abs(SecondsDifference(nistTime, LastSysTime)) > THRESHOLD_SECONDS)
                {
                    // Windows Time must be out by more than THRESHOLD_SECONDS so lets alert here
                    return true;
                }
                return false;
            }

            // Makes the connection to the NIST servers to get the correct UTC time
            private static DateTime GetNISTTime(string host)
            {
                string data = null;
                try
                {
                    // Port 13 is the daytime protocol. Neither the client nor the reader is
                    // disposed when ReadToEnd throws.
                    TcpClient tcpc = new TcpClient(host, 13);
                    StreamReader sr = new StreamReader(tcpc.GetStream());
                    // Notice that I don't capture the clock until after the connection was made.
                    // This avoids getting my connection's setup delay as part of the offset. 
                    // However, your connection latency should still be subtracted from "offset". 
                    // This will only eliminate your end's latency. The server (for example) might 
                    // be 20 ms away (which is a lot for a low-latency DSL or LAN connection). 
                    // This server's "current time" may also be off. Still, most of your system's 
                    // offset should come from your integer-seconds non-compliance. 
                    LastSysTime = DateTime.UtcNow;
                    data = sr.ReadToEnd();
                    sr.Close();
                }
                catch (SocketException)
                {
                    // Your PC has some network connectivity issues or the time server can't be found.
                    return DateTime.MinValue;
                }
                catch (Exception)
                {
                    return DateTime.MinValue;
                }

                //44362 05-07-18 16:50:00 00 0 0  28.3 UTC(NIST) *
                // Leading number is the MJD (since modified julian is the displayed default)
                // Followed by the UTC Time+Date Info

                if (data.Length < 47 || data.Substring(38, 9) != "UTC(NIST)")
                {
                    return DateTime.MinValue;
                }
                // Column 30 holds the server health flag, and any value but "0" makes the reply
                // unusable, so MinValue is returned.
                if (data.Substring(30, 1) != "0")
                {
                    return DateTime.MinValue;
                }
                int Julian = int.Parse(data.Substring(1, 5));
                int Year = int.Parse(data.Substring(7, 2));
                int Month = int.Parse(data.Substring(10, 2));
                int Day = int.Parse(data.Substring(13, 2));
                int Hour = int.Parse(data.Substring(16, 2));
                int Minute = int.Parse(data.Substring(19, 2));
                int Second = int.Parse(data.Substring(22, 2));

                // An MJD below 15020 falls before 1900, which the two-digit year cannot express.
                if (Julian < 15020)
                {
                    return DateTime.MinValue;
                }
                // MJD 51544 is the day before 2000-01-01. Above it the two-digit year is taken as
                // 20xx, otherwise as 19xx. For example, "05-07-18" with MJD 53569 gives
                // 2005-07-18.
                if (Julian > 51544)
                {
                    Year += 2000;
                }
                else
                {
                    Year += 1900;
                }

                return new DateTime(Year, Month, Day, Hour, Minute, Second);
            }



            public static void SetWindowsClock(DateTime dt)
            {
                SYSTEMTIME systime = new SYSTEMTIME();
                // The struct is filled from the current time first, then every field is
                // overwritten, so the call only gives the struct a defined starting state.
                // SetSystemTime takes UTC and needs the system-time privilege, and its return
                // value is ignored.
                GetSystemTime(ref systime);

                systime.wYear = (short)dt.Year;
                systime.wMonth = (short)dt.Month;
                systime.wDay = (short)dt.Day;
                systime.wDayOfWeek = (short)dt.DayOfWeek;
                systime.wHour = (short)dt.Hour;
                systime.wMinute = (short)dt.Minute;
                systime.wSecond = (short)dt.Second;
                systime.wMilliseconds = (short)dt.Millisecond;
                
                SetSystemTime(ref systime);
            }
        }

        public static int GRANDEYE_IDS = 31457535;
        public static int UDP_NVC_IDS = 31981823;
        public static int BELRIMEX_ANALYTICS = 1;
        public static int ONCAM_ANALYTICS = 2;

    };
}
