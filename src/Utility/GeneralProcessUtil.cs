using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BelriMex.Utility
{
    public static class GeneralProcessUtil
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_BASIC_INFORMATION
        {
            public int ExitStatus;  // int
            public IntPtr PebBaseAddress;  // PebBaseAddress* 
            public IntPtr AffinityMask;  // ULONG_PTR 
            public int BasePriority;  // int
            public IntPtr UniqueProcessId;  // ULONG_PTR 
            public IntPtr InheritedFromUniqueProcessId;  // ULONG_PTR
        }

        [DllImport("ntdll.dll")]
        private static extern int NtQueryInformationProcess(IntPtr hProcess,
        int processInformationClass, ref PROCESS_BASIC_INFORMATION processBasicInformation,
            uint processInformationLength, out uint returnLength);

        [DllImport("kernel32.dll")]
        private static extern bool TerminateProcess(IntPtr hProcess, int exitCode);

        public static int KillProcess(string process)
        {
            //Given the name of a process, this method kills the first process matching
            //the name of the EXE and returns its index.
            int ret = -1;
            if (process.Length > 0)
            {
                if (process.ToUpper().Contains(".EXE"))
                    process = process.Substring(0, process.Length - 4);

                //Get all the current processes.
                Process[] localByName = Process.GetProcesses();
                // Search for the process we want to kill
                for (int x = 0; x < localByName.Length; x++)
                {
                    if (localByName[x].ProcessName == process)
                    {
                        ret = x;
                        break;
                    }
                }
                //The process is found so kill it.
                if (ret >= 0)
                {
                    TerminateProcessTree(localByName[ret].Handle, (uint)localByName[ret].Id, 0);
                }
            }
            return ret;
        }

        /// <summary>   
        /// Kills all processes with the specified name
        /// </summary>
        /// <param name="processname">The name of the processes to kill.</param>
        /// <returns>The index of the last process killed, or -1 if none was killed.</returns>
        public static int KillAllProcesses(string processname)
        {
            int ret = -1;   //set up a bogus return number in the event we don't kill anything;
            try
            {
                if (processname.Length > 0)   //proceed if there is a process name to deal with
                {
                    if (processname.ToUpper().Contains(".EXE"))  //strip out any .exe bits
                        processname = processname.Substring(0, processname.Length - 4);
                    Process[] localByName = Process.GetProcesses();   //get a list of the current processes running
                    for (int x = 0; x < localByName.Length; x++)    //search through this list for all processes with the given procname
                    {
                        if (localByName[x].ProcessName == processname)
                        {
                            ret = x;
                            TerminateProcessTree(localByName[x].Handle, (uint)localByName[x].Id, 0);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

        public static string GetProcessInstanceName(int pid)
        {
            PerformanceCounterCategory cat = new PerformanceCounterCategory("Process");
            string[] instances = cat.GetInstanceNames();
            foreach (string instance in instances)
            {
                using (PerformanceCounter cnt = new PerformanceCounter("Process", "ID Process", instance, true))
                {
                    int val = (int)cnt.RawValue;
                    if (val == pid)
                    {
                        return instance;
                    }
                }
            }
            throw new Exception("Could not find performance counter " +
                "instance name for current process.");
        }

        /// <summary>
        /// Finds the process IDs for all processes that use a certain
        /// EXE name, such as "SmartCamEx.exe".  Since multiple instances
        /// of an EXE can run, this function has to return a List.
        /// </summary>
        /// <param name="nameOfEXE">The full file name of the .exe, which should
        /// include the .exe at the end.</param>
        /// <param name="ProcessIDList">The outgoing List of process ids that
        /// use this .exe.  May be empty List if none are found, but an empty
        /// list is always instantiated, even if the function returns false.
        /// </param>
        /// <returns>True if the list is not empty after trying to find the
        /// processes, false if no processes are found.</returns>
        public static bool GetProcessIDsForEXE(string nameOfEXE, out List<int> ProcessIDList)
        {
            //Given an EXE name, find out if an instance of it is running.
            //Return a list of the process ids for all the running EXEs, or return
            //an empty list if there are none.
            ProcessIDList = new List<int>();
            bool foundProcesses = false;
            Process[] localByName = Process.GetProcesses();
            string exeLowerCase = nameOfEXE.Trim().ToLower();
            foreach (var process in localByName)
            {
                ProcessModule processModule = null;
                try
                {
                    //It will always fail with an exception if it's trying
                    //to get the process mdoule of a process that was
                    //started by a different user (which is the case with
                    //SYSTEM-started processes if the application is
                    //being run by an LUA).
                    processModule = process.MainModule;
                }
                catch (Exception ex) { }
                if (processModule != null && processModule.ModuleName.ToLower() == exeLowerCase)
                {
                    ProcessIDList.Add(process.Id);
                    foundProcesses = true;
                }
            }
            return foundProcesses;
        }

        /// <summary>
        /// Tells if a C# process is running by process id; this is
        /// different than looking for an instance of an EXE.
        /// </summary>
        /// <param name="ProcessID">The process id.</param>
        /// <returns>True if the process is running, false if the process doesn't 
        /// exist any more or never existed.</returns>
        public static bool ProcessIsRunning(int ProcessID)
        {
            try
            {
                Process processApp = Process.GetProcessById(ProcessID);
                if (processApp != null)
                    return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        private static void TerminateProcessTree(IntPtr hProcess, uint processID, int exitCode)
        {
            Process[] localByName = Process.GetProcesses();
            foreach (Process p in localByName)
            {
                PROCESS_BASIC_INFORMATION pbi = new PROCESS_BASIC_INFORMATION();
                try
                {
                    uint uiReturnLength;

                    NtQueryInformationProcess(p.Handle, 0, ref pbi,
                      (uint)Marshal.SizeOf(pbi), out uiReturnLength);
                    if (pbi.InheritedFromUniqueProcessId.ToInt64() == processID)
                        TerminateProcessTree(p.Handle, (uint)pbi.UniqueProcessId.ToInt64(), exitCode);
                }
                catch (Exception e) { }
            }
            TerminateProcess(hProcess, exitCode);
        }
    }
}
