/*
 * Gives the client one entry point for stored settings and for the local machine's clock, time
 * service, serial ports and network cards. Most methods open a fresh SettingsAdapter, pass their
 * arguments unchanged to the adapter method of the same name and dispose it when the call returns,
 * so no connection or state lives between calls. The rest act on the local machine directly:
 * sorting serial port names, reporting the local clock and time zones, setting the system time and
 * zone through kernel32, and configuring or disabling the Windows Time service through the
 * registry and command-line tools. The time-service steps run external commands one after another
 * and wait for each, so every step starts only after the previous command has exited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.IO.Ports;

using System.Management;

using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    /// <summary>
    /// Holds no fields, and each adapter is created and disposed inside a single method call, so an
    /// instance carries nothing from one call to the next.
    /// </summary>
    public sealed class SettingsManager : DisposableObject
    {
        #region call unmanged dll
        /// <summary>
        /// SetLastError lets SetTimeZone read the failure code with Marshal.GetLastWin32Error right
        /// after the call; the structure is passed by reference for input only.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool SetTimeZoneInformation([In] ref Utility.TimeSettings.TimeZoneInformation lpTimeZoneInformation);

        /// <summary>
        /// The Win32 call expects UTC, which is why SetTime converts before filling the structure;
        /// SetTime returns only the bool and never reads the error code this call sets.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetSystemTime(ref Utility.TimeSettings.SystemTime lpSystemTime);
        #endregion call unmanged dll

        #region CentralLog
        /// <summary>
        /// The using block disposes the adapter once the list is returned, even if the query
        /// throws; the overloads below follow the same pattern with their filters passed through
        /// unchanged.
        /// </summary>
        public List<CentralLogHVR> SelectCentralLogs()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectCentralLogs();
            }
        }

        public List<CentralLogHVR> SelectCentralLogs(bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectCentralLogs(IncludeInformational, IncludeWarning, IncludeCritical);
            }
        }

        /// <summary>
        /// Category is added to the same three severity flags; how they combine is decided by the
        /// adapter.
        /// </summary>
        public List<CentralLogHVR> SelectCentralLogs(int Category, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectCentralLogs(Category, IncludeInformational, IncludeWarning, IncludeCritical);
            }
        }
        #endregion CentralLog

        #region SystemLog
        /// <summary>
        /// Each date travels with its own bool flag, and both pairs go unchanged to the adapter,
        /// which decides how a cleared flag affects the range.
        /// </summary>
        public List<SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, Int16 iCategory)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectSystemLogs(dtStart, bUsedtStart, dtEnd, bUsedtEnd, iCategory);
            }
        }

        public List<SystemLog> SelectSystemLogs(DateTime dtStart, bool bUsedtStart, DateTime dtEnd, bool bUsedtEnd, Int16 iCategory, bool IncludeInformational, bool IncludeWarning, bool IncludeCritical)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectSystemLogs(dtStart, bUsedtStart, dtEnd, bUsedtEnd, iCategory, IncludeInformational, IncludeWarning, IncludeCritical);
            }
        }

        /// <summary>
        /// The int result is whatever SettingsAdapter.DeleteSystemLog reports; nothing here checks
        /// it.
        /// </summary>
        public int DeleteSystemLog()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.DeleteSystemLog();
            }
        }

        public int DeleteSystemLog(DateTime dtStart, DateTime dtEnd)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.DeleteSystemLog(dtStart, dtEnd);
            }
        }

        /// <summary>
        /// bMaxDate is forwarded as-is to choose which date the adapter returns.
        /// </summary>
        public DateTime GetSystemLogDate(bool bMaxDate)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.GetSystemLogDate(bMaxDate);
            }
        }
        #endregion SystemLog

        #region ArchiveSettings
        public List<ArchiveSettings> SelectArchiveSettings()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectArchiveSettings();
            }
        }

        public DateTime SelectFileDataStartDate(int FileID)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectFileDataStartDate(FileID);
            }
        }

        public int UpdateArchiveSettings()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.UpdateArchiveSettings();
            }
        }

        /// <summary>
        /// FileIDs is one string passed through unparsed, so its format is whatever the adapter
        /// expects.
        /// </summary>
        public int UpdateArchiveSettings(string FileIDs)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.UpdateArchiveSettings(FileIDs);
            }
        }

        public int UpdateArchiveSettings(string FileIDs, DateTime date)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.UpdateArchiveSettings(FileIDs, date);
            }
        }
        #endregion ArchiveSettings

        #region SiteInfo
        public List<SiteInfo> SelectSiteInfo()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectSiteInfo();
            }
        }

        public int SaveSiteInfo(SiteInfo siteInfo)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SaveSiteInfo(siteInfo);
            }
        }

        public int SiteInfoClearImage()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SiteInfoClearImage();
            }
        }
        #endregion SiteInfo

        #region Email
        public List<EmailSettings> SelectEmailSettings()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectEmailSettings();
            }
        }

        public int SaveEmailSettings(EmailSettings value)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SaveEmailSettings(value);
            }
        }
        #endregion

        #region Trigger
        public List<Trigger> SelectTriggerSettings()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectTriggerSettings();
            }
        }

        /// <summary>
        /// The whole list is handed to a single adapter in one call.
        /// </summary>
        public int SaveTriggerSettings(List<Trigger> list)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SaveTriggerSettings(list);
            }
        }
        #endregion

        #region PTZ
        /// <summary>
        /// bOnlyInUse is forwarded unchanged; any filtering happens in the adapter.
        /// </summary>
        public List<PTZType> SelectPTZCameraSetting(bool bOnlyInUse)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectPTZCameraSetting(bOnlyInUse);
            }
        }

        public int UpdatePTZSettings(PTZType obj)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.UpdatePTZSettings(obj);
            }
        }

        public List<CameraModels> SelectCameraModels()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectCameraModels();
            }
        }
        #endregion

        #region SerialData
        /// <summary>
        /// Sorts port names by the number after their first three characters instead of
        /// alphabetically.
        /// </summary>
        public string[] getComPortsList()
        {
            int n;
            // For "COM10" and "COM2" the keys are 10 and 2, so COM2 comes first; a name of three
            // characters or less, or with a non-numeric tail, gets key 0 and sorts to the front,
            // and OrderBy keeps ties in GetPortNames order.
            return SerialPort.GetPortNames().OrderBy(a => a.Length > 3 && int.TryParse(a.Substring(3), out n) ? n : 0).ToArray();
        }

        public List<SerialDataType> SelectSerialDataSetting()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectSerialDataSetting();
            }
        }

        public List<SerialData> SelectSerialData(DateTime fromDateTime, DateTime toDateTime, List<int> listComPort)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.SelectSerialData(fromDateTime, toDateTime, listComPort);
            }
        }

        public int UpdateSerialDataSettings(SerialDataType obj)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.UpdateSerialDataSettings(obj);
            }
        }

        public int deleteDataSettings(List<int> portsToDelete)
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.deleteDataSettings(portsToDelete);
            }
        }
        #endregion SerialData

        #region Tima zone information for GUI client
        /// <summary>
        /// These report the clock and zones of the machine this code runs on.
        /// </summary>
        public DateTime GetServerDateTime()
        {
            return DateTime.Now;
        }

        public string GetServerTimeZoneInfoID()
        {
            return TimeZoneInfo.Local.Id;
        }

        public TimeZoneInfo GetServerTimeZone()
        {
            return TimeZoneInfo.Local;
        }

        public List<TimeZoneInfo> GetServerTimeZoneList()
        {
            // Copies the read-only collection from GetSystemTimeZones into a new list the caller
            // may change.
            return new List<TimeZoneInfo>(TimeZoneInfo.GetSystemTimeZones());
        }

        /// <summary>
        /// Sets the start type, writes NtpClient and Config values, starts the service if needed,
        /// sets the peer source with w32tm, then restarts and resyncs; it returns true only after
        /// all of this, and every failure surfaces as an exception instead of false.
        /// </summary>
        public bool ConfigureTimeService(string syncMethod, string timeServer, int syncEveryHour)
        {
            bool start = false;
            try
            {
                string serviceName = "W32Time";
                Utility.WinService w32timeService = new Utility.WinService(serviceName);
                // If the service is missing, the else branch throws and the catch below rethrows
                // it.
                if (w32timeService.ServiceInstalled)
                {

                    // sc is run only when the Start value is not "2", so an already automatic
                    // service is left alone.
                    Microsoft.Win32.RegistryKey sKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\" + serviceName, true);
                    ////start type is not automatic?
                    if (!sKey.GetValue("Start").ToString().Equals("2"))
                    {
                        // Changing w32time service's start type to Auto 
                        executeProcess("sc", " config W32Time start= auto");
                    }

                    sKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\services\\W32Time\\TimeProviders\\NtpClient", true);
                    // The interval is in seconds: syncEveryHour 24 gives 24 * 60 * 60 = 86400;
                    // with unchecked int arithmetic, values above 596523 overflow.
                    sKey.SetValue("SpecialPollInterval", syncEveryHour * 60 * 60);
                    sKey.Flush();

                    sKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\services\\W32Time\\Config", true);
                    // These Config values are written before the restart at the end of the method.
                    sKey.SetValue("UpdateInterval", 1);
                    sKey.SetValue("MaxNegPhaseCorrection", 429496700);
                    sKey.SetValue("MaxPosPhaseCorrection", 429496700);
                    sKey.Flush();

                    // Starts the service only if it is not running, with the 10 passed through to
                    // Utility.WinService.Start.
                    if (!w32timeService.ServiceRunning)
                    {
                        // Starting w32time service
                        w32timeService.Start(10);
                    }

                    // A case-insensitive "domhier" selects the domain hierarchy, and timeServer is
                    // ignored on that path.
                    if (syncMethod.ToLower().Equals("domhier"))
                    {
                        executeProcess("w32tm", @" /config /syncfromflags:DOMHIER /update");
                    }
                    else
                    {
                        // Both values end up inside one command line, and timeServer sits inside
                        // double quotes, so a quote in it would end the peer list early; an empty
                        // syncMethod still passes, because All is true for an empty string.
                        if (!syncMethod.All(c => char.IsLetter(c) || c == ',') || timeServer.IndexOf('"') >= 0)
                        {
                            throw new ArgumentException("Invalid time synchronisation settings.");
                        }

                        //erase all whitespaces and replace it with ",0x01 " e.g.
                        //"0.fr.pool.ntp.org,0x01 3.fr.pool.ntp.org,0x01 2.fr.pool.ntp.org,0x01 1.fr.pool.ntp.org,0x01"
                        if (Environment.OSVersion.Version.Major < 6)
                        {
                            // Below major version 6 every space becomes ",0x01 " and ",0x01" is
                            // appended, so "a b" turns into "a,0x01 b,0x01"; otherwise only the
                            // first space-separated name is kept, so "a b" turns into "a,0x01".
                            executeProcess("w32tm", string.Format(@" /config /syncfromflags:{0} /manualpeerlist:""{1},0x01"" /update", syncMethod, timeServer.Trim().Replace(" ", ",0x01 ")));
                        }
                        else
                        {
                            // On win7 we are allowed only one time server
                            executeProcess("w32tm", string.Format(@" /config /syncfromflags:{0} /manualpeerlist:""{1},0x01"" /update", syncMethod, timeServer.Trim().Split(' ')[0]));
                        }
                    }

                    // The service is stopped and started again, then asked to resync, each command
                    // waiting for the previous one to exit.
                    executeProcess("net", " stop w32time");
                    executeProcess("net", " start w32time");
                    executeProcess("w32tm", " /resync");

                    start = true;
                }
                else
                {
                    throw new Exception("Windows Time Service is not installed.");
                }
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception carrying only the message, so catching
                // ArgumentException from the check above will not match.
                throw new Exception(ex.Message);
            }

            return start;
        }

        /// <summary>
        /// Stops the service if it is running and sets it to disabled; when the service is not
        /// installed, it returns without error, unlike ConfigureTimeService.
        /// </summary>
        public void disableWindowsTimeService()
        {
            try
            {
                string serviceName = "W32Time";
                Utility.WinService w32timeService = new Utility.WinService(serviceName);
                if (w32timeService.ServiceInstalled)
                {
                    if (w32timeService.ServiceRunning)
                    {
                        w32timeService.Stop(10);
                    }

                    Microsoft.Win32.RegistryKey sKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services\\" + serviceName, true);
                    // Start is set to 4 in the registry directly, and the sc call below then sets
                    // the start type again.
                    sKey.SetValue("Start", 4);

                    executeProcess("sc", " config W32Time start= disable");
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Runs the command hidden with output redirected and blocks until it exits; neither the
        /// exit code nor the output is examined, so a failing command does not raise.
        /// </summary>
        private void executeProcess(string cmd, string args)
        {
            var startInfo = new System.Diagnostics.ProcessStartInfo(cmd, args);

            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.CreateNoWindow = true;

            var process = new System.Diagnostics.Process();
            process.StartInfo = startInfo;
            process.EnableRaisingEvents = false;
            process.Start();

            process.WaitForExit();
        }

        /// <summary>
        /// Returns the bool from SetSystemTime, with no error code alongside it.
        /// </summary>
        private bool SetTime(DateTime setTime)
        {
            // A local 14:30 on a machine at UTC+2 becomes 12:30 before the fields are copied; a
            // DateTime of unspecified kind is treated as local.
            setTime = setTime.ToUniversalTime();
            bool res = false;
            Utility.TimeSettings.SystemTime t;
            t = new Utility.TimeSettings.SystemTime();
            t.Year = Convert.ToInt16(setTime.Year);
            t.Month = Convert.ToInt16(setTime.Month);
            // DayOfWeek is cast from its enum value, Sunday being 0.
            t.DayOfWeek = Convert.ToInt16(setTime.DayOfWeek);
            t.Day = Convert.ToInt16(setTime.Day);
            t.Hour = Convert.ToInt16(setTime.Hour);
            t.Minute = Convert.ToInt16(setTime.Minute);
            t.Second = Convert.ToInt16(setTime.Second);
            t.Milliseconds = Convert.ToInt16(setTime.Millisecond);

            res = SetSystemTime(ref t);
            return res;
        }

        /// <summary>
        /// Looks up the zone by exact subkey name, applies its bias, dates and display names
        /// through SetTimeZoneInformation, and writes TimeZoneKeyName whether or not that call
        /// succeeded.
        /// </summary>
        private static Boolean SetTimeZone(String setZoneId, out Int32 XError)
        {
            Microsoft.Win32.RegistryKey timekey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones");
            // First throws InvalidOperationException when no subkey equals setZoneId, so an
            // unknown id never reaches the Win32 call.
            var subkeyName = timekey.GetSubKeyNames().Where(s => s == setZoneId).First();
            String dlt = (String)timekey.OpenSubKey(subkeyName).GetValue("Dlt");
            String std = (String)timekey.OpenSubKey(subkeyName).GetValue("Std");
            Byte[] tzi = (Byte[])timekey.OpenSubKey(subkeyName).GetValue("TZI");

            // The raw TZI bytes are parsed by Utility.TimeSettings.RegistryTimeZoneInformation,
            // and their bias and date fields are copied into the structure passed to Win32.
            var tzif = new Utility.TimeSettings.RegistryTimeZoneInformation(tzi);

            var timeZoneInformation = new Utility.TimeSettings.TimeZoneInformation { Bias = tzif.Bias, DaylightBias = tzif.DaylightBias, StandardBias = tzif.StandardBias, DaylightDate = tzif.DaylightDate, StandardDate = tzif.StandardDate, DaylightName = dlt, StandardName = std };
            // The privilege is enabled only around the call and disabled right after.
            Utility.TimeSettings.TokenPrivilegesAccess.EnablePrivilege("SeTimeZonePrivilege");
            Boolean success = SetTimeZoneInformation(ref timeZoneInformation);
            // The error is read before DisablePrivilege runs, so that later call cannot overwrite
            // it.
            Int32 lasterr = Marshal.GetLastWin32Error();
            Utility.TimeSettings.TokenPrivilegesAccess.DisablePrivilege("SeTimeZonePrivilege");
            Microsoft.Win32.RegistryKey timekey2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\TimeZoneInformation", true);
            // Writes the zone id into TimeZoneKeyName, so the key name matches the registry subkey
            // of the zone that has just been applied.
            timekey2.SetValue("TimeZoneKeyName", subkeyName);
            // XError is set on success as well and only carries meaning when success is false.
            XError = lasterr;
            return success;
        }

        /// <summary>
        /// Public wrappers around the private SetTimeZone and SetTime, with the same arguments and
        /// results.
        /// </summary>
        public bool SetRemoteServerTimeZone(string setZoneId, out Int32 XError)
        {
            return SetTimeZone(setZoneId, out XError);
        }

        public bool SetRemoteTime(DateTime setTime)
        {
            return SetTime(setTime);
        }
        #endregion

        #region Clear data
        /// <summary>
        /// Returns the adapter's count unchanged.
        /// </summary>
        public int ClearData()
        {
            using (SettingsAdapter adapter = SettingsAdapter.Create())
            {
                return adapter.ClearData();
            }
        }
        #endregion Clear data

        #region NetworkHelper
        /// <summary>
        /// Both network methods delegate to Utility.NetworkHelper without changing their arguments.
        /// </summary>
        public Dictionary<string, string> GetNetwokCards()
        {
            return Utility.NetworkHelper.GetNetworkCardNames();
        }

        public void SetNetworkTrafficSettings(string NetworkCard, bool Enable)
        {
            Utility.NetworkHelper.SetNetworkSettings(NetworkCard, Enable);
        }
        #endregion NetworkHelper
    }
}
