/*
 * Wraps the Windows service control manager for one named service, and also offers a standalone
 * routine that stops and disables the RIP listener service. An instance is built with a service
 * name. Status queries and Start/Stop look the service up by enumerating all installed services
 * and matching the name case-insensitively, each time they run, so they always see the current
 * service list. Status properties return false, and ServiceStatusString returns "ERROR", when the
 * service is missing or its status cannot be read, rather than throwing. The binary path is read
 * from the service's registry key on first use and kept in _serviceBinary.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;

namespace BelriMex.Utility
{
    /// <summary>
    /// WinService class used to stop and and services
    /// </summary>
    public class WinService
    {
        private string _servicename="";
        /// <summary>
        /// Result of the last installed check; it is only meaningful after CheckServiceInstalled
        /// has run, which ServiceInstalled triggers while _serviceInstalledChecked is false.
        /// </summary>
        private bool _serviceInstalled;
        private bool _serviceInstalledChecked;
        /// <summary>
        /// Empty means not yet found; ServiceBinary retries the registry lookup on every read while
        /// it stays empty, for example when ImagePath is missing.
        /// </summary>
        private string _serviceBinary="";
        private string _displayname;

        /// <summary>
        /// Disable the service that starts RIP.Listener so that it does not re-start after a reboot 
        /// Has code to ensure the service does actually exist on the machine
        /// </summary>
        public static string RIPListenerService_Disable()
        {            
            // Despite its name this holds the status report returned in every case, not only on
            // errors; the steps below build it up or append to it.
            string errorMessage = "";//none unless an error is caught

            bool foundService = false;
            bool serviceStopped = false;
            bool serviceDisabled = false;
            bool serviceTimedOutStopping = false;

            // Everything below runs inside one try, so this method does not throw; its outcome
            // reaches the caller only through the returned text.
            try
            {
                ServiceController[] RIPListenerService = ServiceController.GetServices();
                foreach (ServiceController svr in RIPListenerService)
                {
                    // Contains is case-sensitive, so any name holding "iprip" matches; the ToLower
                    // test adds a case-insensitive match for exactly "iprip". Every matching
                    // service is handled, not just the first.
                    if (svr.ServiceName.Contains("iprip") || svr.ServiceName.ToLower() == "iprip")
                    {
                        foundService = true;

                        if (svr.Status == ServiceControllerStatus.Running)
                        {
                            // Flags from all matched services are combined: one running match is
                            // enough for the report to say the service was running.
                            serviceStopped = true;
                            
                            // An exception from Stop is not caught here; it reaches the outer
                            // catch, which replaces the whole report with the exception text.
                            svr.Stop();
                            try
                            {
                                // WaitForStatus will throw a timeout exception after 10 seconds. Needs documenting as it is unclear from API doc
                                svr.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 10));
                            }
                            catch (Exception)
                            {
                                // A timeout is recorded rather than rethrown, so the registry step
                                // below still runs.
                                serviceTimedOutStopping = true;                                
                            }                            
                        }
                    }
                }//foreach (ServiceController svr in RIPListenerService)

                if (foundService)
                {
                    // Picks one of three messages: running and stopped, running and stopped but
                    // timed out, or found but not running.
                    if(serviceStopped)                        
                        if(serviceTimedOutStopping)
                            errorMessage = "RIP Listener service was running, it was stopped but the stop timed out after 10 seconds";
                        else
                            errorMessage = "RIP Listener service was running, it was stopped";
                    else
                        errorMessage = "RIP Listener service found, not running";
                }
                else
                {
                    errorMessage = "RIP Listener service not found - nothing done";
                }

                

                // The startup change is attempted whenever a matching service was found, even if
                // it was not running.
                if (foundService)
                {
                    //now check for Registry STartup setting and modify if required!

                    //registry access we will use this for safety - can crash a server
                    try
                    {
                        // Opened writable because Start may be changed; the key path is fixed to
                        // iprip regardless of which matching service name was found above.
                        using (RegistryKey rk = Registry.LocalMachine.OpenSubKey("System\\CurrentControlSet\\Services\\iprip", true))
                        {
                            if (rk == null)
                            {
                                errorMessage += " System\\CurrentControlSet\\Services\\iprip not found in registry - cannot disable service!";
                            }
                            else
                            {
                                //ok, we found it!
                                try
                                {
                                    // If the Start value is absent, ToString on null throws and
                                    // the inner catch appends the error text instead.
                                    string startmode = rk.GetValue("Start").ToString();
                                    // Compared as text after Trim, so any stored value that prints
                                    // as "4" counts as already disabled and is left alone.
                                    if (startmode.Trim() != "4")
                                    {
                                        rk.SetValue("Start", 4);// 4 = Disabled so that it does not start on reboot
                                        serviceDisabled = true;
                                    }

                                    if (serviceDisabled)
                                        errorMessage += ", service has been disabled";
                                    else
                                        errorMessage += ", service is already disabled, no change made to startup";

                                }
                                catch (Exception el)
                                {
                                    errorMessage += " Error changing startup setting: " + el.ToString();
                                }
                            }//else all ok
                        }
                    }//try
                    catch (Exception er)
                    {
                        errorMessage += " Error checking registry for service startup information: " + er.ToString();
                    }

                }//if (foundService)
            }
            catch (Exception e)
            {
                // A failure not caught deeper, such as GetServices or Stop throwing, discards the
                // partial report and returns only the exception text.
                errorMessage = e.ToString();
            }

            return errorMessage;
        }//public static string RIPListenerService_Disable()
        /// <summary>
        /// set WinService ="key" path Constructor
        /// </summary>
        /// <param name="servicename">service name</param>
        public WinService(string servicename)  
        {
            // Stored as given; unlike the ServiceName setter, the constructor does not trim.
            _servicename=servicename;
        }

        /// <summary>
        /// See if the service is installed or not
        /// </summary>
        public bool ServiceInstalled
        {
            get 
            {
                // Runs the full service enumeration again whenever _serviceInstalledChecked is
                // false.
                if (!_serviceInstalledChecked)
                    CheckServiceInstalled();

                return _serviceInstalled;
            }
        }

        /// <summary>
        /// See if the service is running
        /// </summary>
        public bool ServiceRunning
        {
            get 
            {
                // Not installed, a failed status read, or any exception all yield false, so false
                // does not prove the service is in some other state.
                if (this.ServiceInstalled)
                {
                    try
                    {
                        return (CheckServiceStatus(ServiceControllerStatus.Running));
                    }
                    catch { }
                }
                return false;
            }
        }

        public string Displayname
        {
            get { return _displayname; }
            set { _displayname = value; }
        }

        /// <summary>
        /// see if the service is starting
        /// </summary>
        public bool ServiceStarting
        {
            get 
            {
                if (this.ServiceInstalled)
                {
                    try
                    {
                        // Same false-on-failure rule as ServiceRunning; true only while the
                        // service reports StartPending.
                        return (CheckServiceStatus(ServiceControllerStatus.StartPending));
                    }
                    catch { }
                }
                return false;
            }
        }

        /// <summary>
        /// see if the service is stopping
        /// </summary>
        public bool ServiceStopping
        {
            get 
            {
                if (this.ServiceInstalled)
                {
                    try
                    {
                        // True only while the service reports StopPending; lookup failures give
                        // false.
                        return (CheckServiceStatus(ServiceControllerStatus.StopPending));
                    }
                    catch { }
                }
                return false;
            } 
        }
        
        /// <summary>
        /// see if the service is stopped
        /// </summary>
        public bool ServiceStopped
        {
            get
            {
                if (this.ServiceInstalled)
                {
                    try
                    {
                        // A missing service returns false here too, so ServiceStopped being false
                        // does not mean the service is running.
                        return (CheckServiceStatus(ServiceControllerStatus.Stopped));
                    }
                    catch { }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Return the service name 
        /// </summary>
        public string ServiceName
        {
            get {return _servicename;}
            // Trims the assigned name; lookups then compare it case-insensitively.
            set {_servicename=value.Trim();}
        }

        /// <summary>
        /// return the service binary path
        /// </summary>
        public string ServiceBinary
        {
            get {
                // Lazy lookup: GetServiceBinary fills _serviceBinary only for an installed service
                // with a non-empty ImagePath, otherwise this returns empty.
                if (_serviceBinary=="")GetServiceBinary();
                return _serviceBinary;}
        }

        /// <summary>
        /// returns the name of the executable
        /// </summary>
        public string ServiceBinaryWithoutQuotes
        {
            get{
                string serviceImagePath = ServiceBinary;
                string doubleQuotes = "\"";
                string serviceBinaryPath = serviceImagePath;
                // Strips one pair of surrounding quotes, e.g. "C:\svc\app.exe" in quotes becomes
                // C:\svc\app.exe; a quoted path followed by arguments, such as a quoted app.exe
                // then -k, does not end in a quote and is returned unchanged.
                if(serviceImagePath.StartsWith(doubleQuotes) && serviceImagePath.EndsWith(doubleQuotes))
                {
                    serviceBinaryPath = serviceImagePath.Substring(1, serviceImagePath.Length - 2);
                }
                return serviceBinaryPath;
            }
        }


        /// <summary>
        /// Return the service status as a string
        /// </summary>
        public virtual string ServiceStatusString
        {
            get
            {
                ServiceControllerStatus stat;
                // getServiceStatus returns false when the service is not found or Status throws;
                // that case maps to ERROR rather than to a state.
                if (this.getServiceStatus(out stat))
                {
                    switch (stat)
                    {
                        case ServiceControllerStatus.Running: return "RUNNING";
                        case ServiceControllerStatus.Stopped: return "STOPPED";
                        case ServiceControllerStatus.StartPending: return "STARTING";
                        case ServiceControllerStatus.StopPending: return "STOPPING";
                        case ServiceControllerStatus.ContinuePending: return "CONTINUE"; ;
                        case ServiceControllerStatus.Paused: return "PAUSED";
                        case ServiceControllerStatus.PausePending: return "PAUSE PENDING";
                        // Reached only for a status value not listed above.
                        default: return "UNKNOWN";
                    }
                }
                else
                {
                    return "ERROR";
                }
            }
        }

        /// <summary>
        /// Start the service
        /// </summary>
        public void Start()
        {
            // A zero wait sends the start request and returns without polling for the new state.
            this.startStopService(ServiceControllerStatus.Running,0);
        }

        /// <summary>
        /// Start the service
        /// </summary>
        public void Start(int WaitSeconds)
        {
            this.startStopService(ServiceControllerStatus.Running,WaitSeconds);
        }

        /// <summary>
        /// Stop the service
        /// </summary>
        public void Stop()
        {
            this.startStopService(ServiceControllerStatus.Stopped,0);
        }

        /// <summary>
        /// Stop the service
        /// </summary>
        public void Stop(int WaitSeconds)
        {
            // WaitSeconds bounds how long to poll for Stopped; it is not an error if the service
            // has not stopped by then.
            this.startStopService(ServiceControllerStatus.Stopped,WaitSeconds);
        }

        /// <summary>
        /// Check to see if the service is installed
        /// </summary>
        private void CheckServiceInstalled()
        {
            // Reset first so an exception during enumeration leaves the result as not installed.
            _serviceInstalled=false;
            try
            {
                foreach (ServiceController scTemp in ServiceController.GetServices())
                {
                    // Case-insensitive comparison on the service's short name, not its display
                    // name.
                    if (scTemp.ServiceName.ToLower()==_servicename.ToLower())
                    {
                         _serviceInstalled=true;
                         break;
                    }
                } 
            }
            catch {}
        }

        /// <summary>
        /// Check the status of the service
        /// </summary>
        /// <param name="isThisStatus"></param>
        /// <returns></returns>
        private bool CheckServiceStatus(ServiceControllerStatus isThisStatus)
        {
            bool rtn = false;
            ServiceControllerStatus stat;
            if (this.getServiceStatus(out stat))
            {
                // A failed lookup returns false even when isThisStatus is Stopped, because the
                // defaulted stat is then never compared.
                rtn = (stat == isThisStatus);
            }
            return rtn;
        }
        
        /// <summary>
        /// Return the current status of a service
        /// </summary>
        /// <param name="stat">service status enum</param>
        /// <returns>true if found</returns>
        private bool getServiceStatus(out ServiceControllerStatus stat)
        {
            // Default only satisfies the out contract; callers must check the return value, since
            // Stopped here can also mean not found.
            stat = ServiceControllerStatus.Stopped;
            ServiceController svcController = this.getServiceController();
            if (svcController != null)
            {
                try
                {
                    stat = svcController.Status;    
                    return true;
                }
                catch (Exception eh)
                {
                    Trace.WriteLine("In BelriMex.Utility.WinService.getServiceStatus ERROR checking ServiceController.Status, " + eh.ToString() );
                }
            }
            else
            {
                Trace.WriteLine("In BelriMex.Utility.WinService.getServiceStatus ServiceController svcController = getServiceController() returned NULL for " + _servicename );
            }
            return false;
        }

        /// <summary>
        /// Start or stop a service for a number of wait seconds
        /// </summary>
        /// <param name="ToDo">ServiceControllerStatus.Stopped or ServiceControllerStatus.Running</param>
        /// <param name="WaitSeconds">tell us how long to wait before aborting the waiting period</param>
        private void startStopService(ServiceControllerStatus ToDo, int WaitSeconds)
        {
            // Only Running and Stopped are acted on; any other target returns silently.
            if (ToDo != ServiceControllerStatus.Running && ToDo != ServiceControllerStatus.Stopped)
                return;

            if (this.ServiceInstalled)
            {
                ServiceController svcController = this.getServiceController();
                if (svcController != null)
                {
                    // No request is sent when the controller already reports the target state, so
                    // a second Start on a running service does nothing.
                    if (svcController.Status != ToDo)
                    {
                        if (ToDo == ServiceControllerStatus.Running)
                        {
                            try
                            {
                                Trace.WriteLine("WinService STARTing " + svcController.ServiceName);
                                // Start and Stop only send the request; whether the state is
                                // reached is checked by the polling loop below.
                                svcController.Start();
                                Trace.WriteLine("WinService DONE sending START for " + svcController.ServiceName);
                            }
                            catch (Exception ek)
                            {
                                WaitSeconds = 0;//ignore wait, it will never happen
                                Trace.WriteLine("WinService Error starting:");
                                Trace.WriteLine(ek.ToString());
                            }
                        }
                        else
                        {
                            try
                            {
                                Trace.WriteLine("WinService STOPing " + svcController.ServiceName);
                                svcController.Stop();
                                Trace.WriteLine("WinService DONE sending STOP for " + svcController.ServiceName);
                            }
                            catch (Exception ek)
                            {
                                WaitSeconds = 0;//ignore wait, it will never happen
                                Trace.WriteLine("WinService Error Stopping service: ");
                                Trace.WriteLine(ek.ToString());
                            }
                        }
                        if (WaitSeconds > 0)
                        {
                            Trace.WriteLine("WinService Waiting " + WaitSeconds.ToString() + " seconds for " + ToDo.ToString());
                            DateTime StartDate = System.DateTime.Now;
                            // Polls every 500 ms with Refresh, since the controller caches Status;
                            // e.g. WaitSeconds 5 gives about eleven checks, at 0, 0.5 and so on up
                            // to 5 seconds, before giving up without an error.
                            while (System.DateTime.Now <= StartDate.AddSeconds(WaitSeconds))
                            {
                                svcController.Refresh();
                                if (svcController.Status == ToDo)
                                {
                                    break;
                                }
                                Thread.Sleep(500);
                            }
                            // Logged whether the state was reached or the wait ran out; the method
                            // reports neither outcome to the caller.
                            Trace.WriteLine("WinService Waiting done ...");
                        }
                    }
                }
            }//if service installed
        }//private void startStopService(ServiceControllerStatus ToDo, int WaitSeconds)

        /// <summary>
        /// return the service controller object
        /// </summary>
        /// <returns></returns>
        private ServiceController getServiceController()
        {
            ServiceController sc = null;
            try
            {
                // Enumerates all services on every call and returns the first case-insensitive
                // name match; null if none matches or enumeration throws.
                foreach (ServiceController scTemp in ServiceController.GetServices())
                {
                    if (scTemp.ServiceName.ToLower()==_servicename.ToLower())
                    {
                        return (scTemp);
                    }
                } 
            }
            catch{}
            return sc;
        }//private ServiceController getServiceController()

        /// <summary>
        /// Look up the Service Binary and set the private varible
        /// </summary>
        private void GetServiceBinary()
        {
            // Relies on ServiceInstalled so the registry is read only for a service the service
            // manager lists.
            if (this.ServiceInstalled)
            {
                string regkey="SYSTEM\\CurrentControlSet\\Services\\" + this.ServiceName;
                try
                {
                    using (RegistryKey rk=Registry.LocalMachine.OpenSubKey(regkey))
                    {
                        if (rk!= null)
                        {
                            // A missing ImagePath makes ToString throw, which the catch below
                            // swallows, leaving _serviceBinary empty.
                            string binarypath = rk.GetValue("ImagePath").ToString();
                            // An empty value also leaves _serviceBinary empty, so the next
                            // ServiceBinary read tries again.
                            if (binarypath != "")
                            {
                                _serviceBinary=binarypath;
                            }
                        }
                    }
                }
                catch(Exception){}
            }
        } 
    }
}
