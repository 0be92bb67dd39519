/*
 * Records monitoring entries in the local central and system logs, queues event packages for the
 * Central server, and sends per-category notification emails. Most public entry points first clear
 * the existing rows of each affected category through CMHVRDAL, then write each CentralLog entry
 * to the central log, the system log or both according to its HVRLogEntry, and then queue the
 * package through SendToCentral and possibly send email. Email is rate-limited by comparing a
 * caller-supplied last-email time with a minutes interval read from CMHVRDAL, which defaults to 5;
 * passing DateTime.MinValue bypasses that check. SendToCentral drops CameraSignal central-log rows
 * and only saves a package when the central configuration is found and carries a usable device
 * GUID, except for handshake packages. The class is static and keeps no state of its own; all
 * persistence goes through CMHVRDAL.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using BelriMex.Utility;
using BelriMex.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.CentralMonitor.Interface
{
    /// <summary>
    /// Class containing methods for process CentralLog, email and Central operations
    /// for BelriMex HVRs.
    /// </summary>
    public static class ProcessCMEvents
    {
        /// <summary>
        /// Function to log a single CM message.
        /// </summary>
        /// <param name="logData">The log message to write.</param>
        /// <param name="throwOnException">A boolean value. Pass
        /// false to suppress exceptions.</param>
        /// <exception cref="System.Exception">Throws an exception when an error occurs.</exception>
        public static void LogCM(CMLogdata logData, bool throwOnException)
        {
            // Passing true makes LogCM_Data clear the older rows of the entry's category before
            // writing it. Any failure from clearing, writing, queuing or emailing is written to
            // the debug output and is rethrown, wrapped, only when throwOnException is true.
            try
            {
                LogCM_Data(logData, true);
            }
            catch (Exception err)
            {
                Debugging.DebugMessage("LogCM CMDataLog error: " + err.ToString());
                if (throwOnException)
                    throw new Exception("Error logging CMLogData", err);
            }
        }

        /// <summary>
        /// Function to log a list of CM messages.
        /// </summary>
        /// <param name="logData">List of log messages to write.</param>
        /// <param name="throwOnException">A boolean value. Pass
        /// false to suppress exceptions.</param>
        /// <exception cref="System.Exception">Throws an exception when an error occurs.</exception>
        public static void LogCM(List<CMLogdata> logData, bool throwOnException)
        {
            // Collects the distinct categories of the batch so that each one is cleared once,
            // before any entry is written; clearing inside the write loop would delete entries of
            // the same batch that were written earlier. Example: categories [A, B, A] give cats
            // [A, B].
            List<CentralLogCategoryEnum2> cats = new List<CentralLogCategoryEnum2>();

            foreach (CMLogdata logData1 in logData)
            {
                bool found = false;
                foreach (CentralLogCategoryEnum2 ele in cats)
                {
                    if (ele == logData1.Category)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                    cats.Add(logData1.Category);
            }
            // When throwOnException is false, a clearing failure for one category does not stop
            // the loop, so the remaining categories are still cleared and the entries are still
            // written.
            foreach (CentralLogCategoryEnum2 ele in cats)
            {
                try
                {
                    ClearCentralLog(ele);
                }
                catch (Exception err)
                {
                    Debugging.DebugMessage("LogCM List<CMLogData> ClearCentralLog error: " + err.ToString());
                    if (throwOnException)
                        throw new Exception("Error calling ClearCentralLog", err);
                }
            }

            // The try wraps the whole loop, so the first entry that fails stops the remaining
            // entries from being written, whether or not the exception is then rethrown.
            try
            {
                foreach (CMLogdata logData1 in logData)
                {
                    // Passes false because the categories were already cleared above, which keeps
                    // every entry of the batch.
                    LogCM_Data(logData1, false);
                }
            }
            catch (Exception err)
            {
                Debugging.DebugMessage("LogCM List<CMLogData> error: " + err.ToString());
                if (throwOnException)
                    throw new Exception("Error logging List<CMLogData>", err);
            }
        }

        /// <summary>
        /// Function to clear the central log for one category.
        /// </summary>
        /// <param name="category">The category to clear.</param>
        /// <exception cref="Exception">Throws an exception when an error occurs.</exception>
        public static void ClearCentralLog(CentralLogCategoryEnum2 category)
        {
            try
            {
                // The data layer identifies the category by its integer enum value.
                int _category = (int)category;
                CMHVRDAL.ClearCentralLog(_category);
            }
            catch (Exception err)
            {
                Debugging.DebugMessage("Error trying to clear CentralLog table for category " + category.ToString() + ":" + err.ToString());
                // Rethrown unchanged so that each caller decides: ClearCentralLogCategories
                // swallows it, while the batch LogCM wraps it only when asked to throw.
                throw;
            }

        }

        /// <summary>
        /// Function to log entries on aEvent and send it to Central
        /// </summary>
        /// <param name="aEvent">EventInfo object to process.</param>
        /// <exception cref="System.Exception">Throws an exception when an error occurs.</exception>
        public static void LogCM(EventInfo aEvent)
        {
            LogEventInfo(aEvent);
        }

        /// <summary>
        /// Function to log entries on aEvent and send it to Central
        /// </summary>
        /// <param name="aEvent">EventInfo object to process.</param>
        /// <exception cref="System.Exception">Throws an exception when an error occurs.</exception>
        public static void LogEventInfo(EventInfo aEvent)
        {
            // Rows are written locally from the event returned by GetCentralLogEventInfo, but the
            // original aEvent is what SendToCentral receives. Exceptions from either step
            // propagate unwrapped, and a failed local write means nothing is queued.
            EventInfo _aEvent = aEvent.GetCentralLogEventInfo();
            logEventInfoCentralEntries(_aEvent);
            SendToCentral(aEvent);
        }

        /// <summary>
        /// Function to log entries and email on aEvent
        /// </summary>
        /// <param name="aEvent">EventInfo object to process.</param>
        /// <param name="LastEmailDateTime">The last time an email was sent,
        /// used to debounce emails.</param>
        /// <exception cref="System.Exception">Throws an exception when an error occurs.</exception>
        public static void LogCM(EventInfo aEvent, DateTime LastEmailDateTime)
        {
            // The local write happens first; if it throws, nothing is queued and no email is
            // considered.
            EventInfo _aEvent = aEvent.GetCentralLogEventInfo();
            logEventInfoCentralEntries(_aEvent);

            try
            {
                SendToCentral(aEvent);
            }
            catch (Exception err)
            {
                throw new Exception("Error saving EventInfo transaction to be sent to Central", err);
            }

            // Default interval in minutes, used when the data layer cannot supply one.
            int minutesBetweenEmail = 5;
            // DateTime.MinValue means no previous email is being tracked; it skips both the
            // interval lookup and the time comparison, and it is forwarded to SendEmail and then
            // GetEmailInfo as ignoreDebounce.
            bool ignoreDebounce = (LastEmailDateTime == DateTime.MinValue);
            if (!ignoreDebounce)
            {
                try
                {
                    minutesBetweenEmail = CMHVRDAL.MinutesBetweenEmail();
                }
                catch (Exception err)
                {
                    // If error, we will just go with the default.
                    Debugging.DebugMessage("Error trying to get the number of minutes between email messages:" + err.ToString());
                }
            }

            try
            {
                // Example: last email at 10:00 with a 5 minute interval; at 10:04 the check 10:05
                // < 10:04 fails and no email is sent, at 10:06 it passes. The comparison uses
                // local DateTime.Now, so LastEmailDateTime is expected in local time. The email is
                // built from the converted _aEvent, not from aEvent.
                if (LastEmailDateTime.AddMinutes(minutesBetweenEmail) < DateTime.Now || ignoreDebounce)
                {
                    SendEmail(_aEvent, ignoreDebounce);
                }
            }
            catch (Exception err)
            {
                throw new Exception("Error sending email.", err);
            }
        }

        /// <summary>
        /// Function to log entries on aEvent, no email or record to be sent to Central
        /// </summary>
        /// <param name="aEvent">EventInfo object to process.</param>
        public static void LogCMToSystemLog(EventInfo aEvent)
        {
            EventInfo _aEvent = aEvent.GetCentralLogEventInfo();
            logEventInfoCentralEntries(_aEvent);
        }

        /// <summary>
        /// Function to log the CentralLog entry, clearing the old entries from
        /// its category.
        /// </summary>
        /// <param name="cLogEntry">The CentralLog to record.</param>
        public static void LogCM(CentralLog cLogEntry)
        {
            // An entry bound only for the system log leaves the central log untouched, so its
            // category is not cleared; any other destination replaces the category's existing
            // rows. Clearing errors are ignored by ClearCentralLogCategories.
            if (cLogEntry.HVRLogEntry != HVRLogEntryEnum2.SystemLog)
            {
                List<CentralLogCategoryEnum2> cats = new List<CentralLogCategoryEnum2>();
                cats.Add(cLogEntry.Category);
                ClearCentralLogCategories(cats);
            }

            // This overload always queues the entry for Central after writing it.
            LogCentralLogOptionCentral(cLogEntry, true);
        }

        /// <summary>
        /// Function to log the CentralLog entry, with the option of not sending 
        /// this log entry to Central.
        /// </summary>
        /// <param name="cLogEntry">CentraLog to log.</param>
        /// <param name="sendToCentral">True or False. False, this entry will
        /// only be saved in the CentralLog and will not be send to Central.</param>
        public static void LogCM(CentralLog cLogEntry, bool sendToCentral)
        {
            // Unlike the single-argument overload, the category is cleared even when the entry
            // goes only to the system log.
            List<CentralLogCategoryEnum2> cats = new List<CentralLogCategoryEnum2>();
            cats.Add(cLogEntry.Category);
            ClearCentralLogCategories(cats);
            LogCentralLogOptionCentral(cLogEntry, sendToCentral);
        }

        /// <summary>
        /// Function to only send the object to Central, not logging to CentralLog.
        /// </summary>
        /// <param name="ObjectToLog">The object to send to Central</param>
        public static void LogOnlyToCentral(IClassXML ObjectToLog)
        {
            // Bypasses the local logs and uses the default of true for ignoreDuplicate. A package
            // rejected by GetApprovedObjectToSend, or a missing central configuration, returns
            // without any exception.
            try
            {
                SendToCentral(ObjectToLog);
            }
            catch (Exception err)
            {
                throw new Exception("Error trying to save a package to be sent to Central.", err);
            }

        }

        /// <summary>
        /// Function to only send the object to Central, not logging to CentralLog.
        /// </summary>
        /// <param name="ObjectToLog">The object to send to Central</param>
        /// <param name="IgnoreDuplicateTransaction">False causes the server
        /// to first query to see if this transaction has already been sent.
        /// True is the default and causes the server not to check.</param>
        public static void LogOnlyToCentral(IClassXML ObjectToLog, bool IgnoreDuplicateTransaction)
        {
            // Same as the overload above, but the caller's IgnoreDuplicateTransaction is
            // forwarded; for a handshake package without a usable GUID, SendToCentral passes false
            // regardless of this value.
            try
            {
                SendToCentral(ObjectToLog, IgnoreDuplicateTransaction);
            }
            catch (Exception err)
            {
                throw new Exception("Error trying to save a package to be sent to Central.", err);
            }

        }

        /// <summary>
        /// This function logs the CentralLog entry and based on the LastEmailDateTime
        /// and the minutes between emails from the database decides whether to email.
        /// </summary>
        /// <param name="cLogEntry">The CentralLog object to log.</param>
        public static void LogCM(CentralLog cLogEntry, DateTime LastEmailDateTime)
        {
            // Clears, logs and queues the entry before any email decision, so a failure there
            // means no email. Unlike the EventInfo overload, the interval is read from CMHVRDAL
            // even when LastEmailDateTime is MinValue.
            LogCM(cLogEntry);

            int minutesBetweenEmail = 5;
            try
            {
                minutesBetweenEmail = CMHVRDAL.MinutesBetweenEmail();
            }
            catch (Exception err)
            {
                // If error, we will just go with the default.
                Debugging.DebugMessage("Error trying to get the number of minutes between email messages:" + err.ToString());
            }

            try
            {
                // MinValue.AddMinutes(interval) is already earlier than now, so the time test
                // alone would pass; ignoreDebounce is still computed because it is forwarded to
                // GetEmailInfo.
                bool ignoreDebounce = (LastEmailDateTime == DateTime.MinValue);
                if (LastEmailDateTime.AddMinutes(minutesBetweenEmail) < DateTime.Now || ignoreDebounce)
                {
                    SendEmail(cLogEntry, ignoreDebounce);
                }
            }
            catch (Exception err)
            {
                throw new Exception("Error sending email.", err);
            }
        }

        /// <summary>
        /// Function to get the HVR Serial number.
        /// </summary>
        /// <returns>The serial number on success. Empty if the serial number is unknown
        /// or on error.</returns>
        public static string GetHVRSerialNumber()
        {
            // Any error collapses to an empty string, which GetHVRGuid treats as having no serial
            // number.
            string _retstring = "";
            try
            {
                _retstring = CMHVRDAL.GetHVRSerialNumber();
            }
            catch (Exception err)
            {
                Debugging.DebugMessage("Error getting HVR serial number: " + err.ToString());
                _retstring = "";
            }
            return _retstring;
        }

        /// <summary>
        /// Function to get the HVR GUID. Must be called after the HVR serial number is
        /// received at least once.
        /// </summary>
        /// <returns>The GUID for this HVR. Empty on error or the
        /// serial number has not been sent.</returns>
        public static string GetHVRGuid()
        {
            string _serialNumber = GetHVRSerialNumber();
            string _retValue = "";

            // An empty serial number returns an empty GUID without reading the central
            // configuration.
            if (_serialNumber != "")
            {
                string _r1 = "";
                string _r2 = "";

                try
                {
                    // Only the second out value is kept as the GUID; the other two outputs are
                    // discarded. A false result or an exception both give an empty string.
                    if (!CMHVRDAL.GetDVRCentralConfig(out _r1, out _retValue, out _r2))
                    {
                        _retValue = "";
                    }
                }
                catch (System.Exception err)
                {
                    Trace.WriteLine("Error getting HVR GUID, " + err.Message);
                    _retValue = "";
                }
            }
            return _retValue;
        }

        /// <summary>
        /// Clears each listed category on a best-effort basis: a failure in one does not stop the
        /// rest, and ClearCentralLog has already written the debug message before rethrowing.
        /// </summary>
        internal static void ClearCentralLogCategories(List<CentralLogCategoryEnum2> cats)
        {
            foreach (CentralLogCategoryEnum2 _cat in cats)
            {
                // Ignore any exceptions from these now.
                try
                {
                    ClearCentralLog(_cat);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Gathers the distinct categories of rows bound for the central log (CentralLog or
        /// CentralAndSystemLog); categories that appear only on system-log rows are not cleared. A
        /// row whose cast to CentralLog throws is skipped.
        /// </summary>
        internal static void ClearCentralLogCategories(EventInfo aEvent)
        {
            List<CentralLogCategoryEnum2> _categories = new List<CentralLogCategoryEnum2>();

            EventInfo _aEvent = aEvent.GetCentralLogEventInfo();
            foreach (EventInfoRowBase _tmp in _aEvent.EventInfoRows)
            {
                if (_tmp.EventInfoType == EventInfoTypeEnum.CentralLog)
                {
                    try
                    {
                        CentralLog _cLogEntry = (CentralLog)_tmp;
                        if (_cLogEntry.HVRLogEntry == HVRLogEntryEnum2.CentralLog ||
                            _cLogEntry.HVRLogEntry == HVRLogEntryEnum2.CentralAndSystemLog)
                        {
                            bool _found = false;
                            foreach (CentralLogCategoryEnum2 _cat in _categories)
                            {
                                if (_cat == _cLogEntry.Category)
                                {
                                    _found = true;
                                    break;
                                }
                            }
                            if (!_found)
                                _categories.Add(_cLogEntry.Category);
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
            }
            ClearCentralLogCategories(_categories);
        }

        /// <summary>
        /// Writes one entry to the destination selected by HVRLogEntry and, when sendToCentral is
        /// true, queues it afterwards. A destination matching none of the three cases writes
        /// nothing locally.
        /// </summary>
        internal static void LogCentralLogOptionCentral(CentralLog cLogEntry, bool sendToCentral)
        {
            // An incomplete entry is rejected with an exception, with an unset destination
            // reported by its own message, so nothing is written or queued.
            if (cLogEntry.AllValuesSet)
            {

                try
                {
                    switch (cLogEntry.HVRLogEntry)
                    {
                        case HVRLogEntryEnum2.CentralLog:
                            CMHVRDAL.SaveToCentralLog(cLogEntry.EventDateTimeLocal,
                                cLogEntry.TypeINT,
                                cLogEntry.CategoryINT,
                                cLogEntry.Description,
                                cLogEntry.Source);
                            break;
                        case HVRLogEntryEnum2.SystemLog:
                            CMHVRDAL.SaveToSystemLog(cLogEntry.EventDateTimeLocal,
                                            cLogEntry.TypeINT,
                                            cLogEntry.CategoryINT,
                                            cLogEntry.Description,
                                            cLogEntry.Source);
                            break;
                        case HVRLogEntryEnum2.CentralAndSystemLog:
                            CMHVRDAL.SaveToCentralSystemLog(cLogEntry.EventDateTimeLocal,
                                cLogEntry.TypeINT,
                                cLogEntry.CategoryINT,
                                cLogEntry.Description,
                                cLogEntry.Source);
                            break;
                    }
                }
                catch (Exception err)
                {
                    Debugging.DebugMessage("Error in BelriMex.CentralMonitor.Interface.LogCM(cLogEntry):" + err.ToString());
                    // Rethrown after the debug message, so a failed local write also prevents
                    // queuing below.
                    throw err;
                }

                // Queuing runs only after the local write succeeds; the entry is wrapped in a
                // single-row EventInfo because SendToCentral takes a whole package.
                if (sendToCentral)
                {
                    try
                    {
                        EventInfo _aEvent = new EventInfo();
                        _aEvent.AddEventInfoRow(cLogEntry);
                        SendToCentral(_aEvent);
                    }
                    catch (Exception err)
                    {
                        Debugging.DebugMessage("Error in BelriMex.CentralMonitor.Interface.LogCM(cLogEntry):" + err.ToString());
                        throw new Exception("Error saving CentralLog to be sent onto Central", err);
                    }
                }
            }
            else
            {
                if (cLogEntry.HVRLogEntry == HVRLogEntryEnum2.Unknown)
                {
                    throw new Exception("Error, CentralLog HVRLogEntry type not set.");
                }
                else
                {
                    throw new Exception("Not all values set in CentralLog");
                }
            }
        }

        /// <summary>
        /// Clears every affected category first, then writes each CentralLog row locally with
        /// sendToCentral false, leaving queuing to the caller. The first failing row stops the rest
        /// and is rethrown wrapped.
        /// </summary>
        internal static void logEventInfoCentralEntries(EventInfo aEvent)
        {
            ClearCentralLogCategories(aEvent);

            foreach (EventInfoRowBase _tmp in aEvent.EventInfoRows)
            {
                if (_tmp.EventInfoType == EventInfoTypeEnum.CentralLog)
                {
                    try
                    {
                        CentralLog _cLogEntry = (CentralLog)_tmp;
                        LogCentralLogOptionCentral(_cLogEntry, false);
                    }
                    catch (Exception err)
                    {
                        Debugging.DebugMessage("Error trying to log entry:" + err.ToString());
                        Exception retErr = new Exception("Error saving log entry", err);
                        throw retErr;
                    }
                }
            }
        }

        /// <summary>
        /// Groups the event's CentralLog rows by category and sends one message per category that
        /// lists all rows of that category, separated by blank lines, to every recipient
        /// GetEmailInfo returns for it. ignoreDebounce is only forwarded to the data layer.
        /// </summary>
        internal static void SendEmail(EventInfo aEvent, bool ignoreDebounce)
        {
            List<CentralLogCategoryEnum2> _categories = new List<CentralLogCategoryEnum2>();

            foreach (EventInfoRowBase _tmp in aEvent.EventInfoRows)
            {
                if (_tmp.EventInfoType == EventInfoTypeEnum.CentralLog)
                {
                    CentralLog _cLogEntry = (CentralLog)_tmp;
                    bool _found = false;
                    foreach (CentralLogCategoryEnum2 _cat in _categories)
                    {
                        if (_cLogEntry.Category == _cat)
                        {
                            _found = true;
                            break;
                        }
                    }
                    if (!_found)
                        _categories.Add(_cLogEntry.Category);
                }
            }
            foreach (CentralLogCategoryEnum2 _category in _categories)
            {
                // Recipient settings are looked up per category; an empty list skips building that
                // category's message entirely.
                List<cmEmailInfo> _emailInfo = CMHVRDAL.GetEmailInfo((int)_category, ignoreDebounce);

                if (_emailInfo.Count > 0)
                {
                    string _msg = "";

                    string _emailSubject = "BelriMex Central Monitor - " + _category.ToString();

                    foreach (EventInfoRowBase _tmp in aEvent.EventInfoRows)
                    {
                        if (_tmp.EventInfoType == EventInfoTypeEnum.CentralLog)
                        {
                            CentralLog _cLogEntry = (CentralLog)_tmp;
                            if (_cLogEntry.Category == _category)
                            {
                                if (_msg != "")
                                {
                                    _msg += "<br/><br/>";
                                }
                                _msg += _cLogEntry.EventDateTimeLocal.ToString();
                                _msg += "<br/>";
                                _msg += _cLogEntry.Category.ToString();
                                _msg += "<br/>";
                                _msg += _cLogEntry.Type.ToString();
                                _msg += "<br/>";
                                _msg += _cLogEntry.Description;
                            }
                        }
                    }


                    if (_msg != "")
                    {
                        // The address header goes in front when any address is found, and the
                        // footer is added once; after that, the shared body is only copied per
                        // recipient.
                        string _tmpString = GetIPAddressForEmail();
                        if (_tmpString != "")
                        {
                            _msg = _tmpString + "<br/><br/>" + _msg;
                        }

                        _msg += "<br/><br/><br/>-----------------------------------------";
                        _msg += "<br/>Please do not reply to this message";
                        _msg += "<br/>BelriMex Inc.   Automated Email Message";
                        foreach (cmEmailInfo _info in _emailInfo)
                        {
                            string _emailSiteInfo = _info.SiteInformationForEmail;
                            // Copied per recipient so that prepending one recipient's site
                            // information does not change the message for the next. Example: site
                            // info "S" gives "S<br/><br/>" followed by the address header, entries
                            // and footer.
                            string _toEmail = _msg;
                            if (_emailSiteInfo != "")
                            {
                                _toEmail = _emailSiteInfo + "<br/><br/>" + _msg;
                            }
                            SendEmail(_toEmail, _info, _emailSubject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single-entry form with the same layout as the EventInfo version: optional address
        /// header, date, category, type, description, then the footer. The message is built even
        /// when no recipients are returned, in which case nothing is sent.
        /// </summary>
        internal static void SendEmail(CentralLog aLogEntry, bool ignoreDebounce)
        {
            List<cmEmailInfo> _emailInfo = CMHVRDAL.GetEmailInfo(aLogEntry.CategoryINT, ignoreDebounce);

            string _msg = "";

            string _tmp = GetIPAddressForEmail();
            if (_tmp != "")
            {
                _msg = _msg + _tmp + "<br/><br/>";
            }

            _msg += aLogEntry.EventDateTimeLocal.ToString();
            _msg += "<br/>";
            _msg += aLogEntry.Category.ToString();
            _msg += "<br/>";
            _msg += aLogEntry.Type.ToString();
            _msg += "<br/>";
            _msg += aLogEntry.Description;
            _msg += "<br/><br/><br/>-----------------------------------------";
            _msg += "<br/>Please do not reply to this message";
            _msg += "<br/>BelriMex Inc.   Automated Email Message";

            string _emailSubject = "BelriMex Central Monitor - " + aLogEntry.Category.ToString();

            foreach (cmEmailInfo info in _emailInfo)
            {
                string _siteInfo = info.SiteInformationForEmail;
                string _toEmail = _msg;
                if (_siteInfo != "")
                {
                    _toEmail = _siteInfo + "<br/><br/>" + _msg;
                }
                SendEmail(_toEmail, info, _emailSubject);
            }
        }

        /// <summary>
        /// Settings that fail IsValid are skipped without sending and without an exception. On a
        /// send failure the rethrown exception lists server, addresses, SSL and port settings, with
        /// the password written as asterisks instead of its value.
        /// </summary>
        internal static void SendEmail(string EmailMessage, cmEmailInfo emailInfo, string emailSubject)
        {
            if (emailInfo.IsValid())
            {

                try
                {
                    MailHelper.SendEmailMessage(emailInfo.EmailServer,
                        emailInfo.FromAddress,
                        emailInfo.FromAddressDisplayname,
                        emailInfo.FromAddressPassword,
                        emailInfo.ToAddress,
                        emailSubject,
                        EmailMessage,
                        emailInfo.UseSSL,
                        emailInfo.UseCustomPort,
                        emailInfo.PortNumber);

                }
                catch (Exception err)
                {
                    string _em = "Email Server: " + emailInfo.EmailServer;
                    _em += "\r\nFromAddress: " + emailInfo.FromAddress;
                    _em += "\r\nPassword: ********";
                    _em += "\r\nTo Address: " + emailInfo.ToAddress;
                    _em += "\r\nUseSSL: " + emailInfo.UseSSL.ToString();
                    _em += "\r\nUseCustomPort: " + emailInfo.UseCustomPort.ToString();
                    _em += "\r\nPortNumber: " + emailInfo.PortNumber.ToString();

                    Debugging.DebugMessage("Error trying to send email:" + err.ToString());
                    throw new Exception("Email info:\r\n" + _em, err);
                }
            }
        }

        /// <summary>
        /// deleteOlderCLEntries is true for single entries and false inside a batch. When true, the
        /// category is cleared here and the LogCM overloads then apply their own clearing; when
        /// false, entries are written directly through LogCentralLogOptionCentral so earlier
        /// entries of the same batch stay. The email paths force the send with DateTime.MinValue or
        /// ignoreDebounce true, bypassing the interval.
        /// </summary>
        internal static void LogCM_Data(CMLogdata logData, bool deleteOlderCLEntries)
        {
            if (deleteOlderCLEntries)
                ClearCentralLog(logData.Category);

            if (logData.EmailThisEntry)
            {
                // Goes through the overload that clears, writes, queues and then emails with the
                // debounce ignored.
                if (deleteOlderCLEntries)
                    LogCM(logData.GetCentralLog(), DateTime.MinValue);
                else
                {
                    // Batch path: writes and queues without clearing, then emails this single
                    // entry immediately.
                    CentralLog _cLogEntry = logData.GetCentralLog();
                    LogCentralLogOptionCentral(_cLogEntry, true);
                    SendEmail(_cLogEntry, true);
                }
            }
            else
            {
                // Single-argument LogCM clears the category again unless the entry is system-log
                // only, then writes and queues.
                if (deleteOlderCLEntries)
                    LogCM(logData.GetCentralLog());
                else
                    LogCentralLogOptionCentral(logData.GetCentralLog(), true);
            }
        }

        /// <summary>
        /// Decides what may be queued: Unknown types give null and are not sent, and non-EventInfo
        /// types pass through unchanged. An EventInfo is copied without its CameraSignal
        /// central-log rows, and null is returned if no rows remain. Example: [CameraSignal
        /// CentralLog row, DVRMotionEvent row] gives a new EventInfo with only the motion row; a
        /// lone CameraSignal row gives null.
        /// </summary>
        private static IClassXML GetApprovedObjectToSend(IClassXML objectToTest)
        {           
            if (objectToTest.GetBelriMexXMLType == BelrimexXMLType.Unknown)
                return null;

            if (objectToTest.GetBelriMexXMLType == BelrimexXMLType.EventInfo)
            {
                EventInfo _newObject = new EventInfo();
                EventInfo _objectToTest = (EventInfo)objectToTest;
                bool _addThisObject = false;
                bool _anyRowAdded = false;
                foreach (EventInfoRowBase _obj in _objectToTest.EventInfoRows)
                {
                    // Reset for every row, so rows that are not CentralLog rows are always kept.
                    _addThisObject = true;

                    if (_obj.EventInfoType == EventInfoTypeEnum.CentralLog)
                    {
                        CentralLog _tmp1 = (CentralLog)_obj;

                        if (_tmp1.Category == CentralLogCategoryEnum2.CameraSignal)
                            _addThisObject = false;
                    }

                    if (_addThisObject)
                    {
                        _newObject.AddEventInfoRow(_obj);
                        _anyRowAdded = true;
                    }
                }
                if (_anyRowAdded)
                {
                    return _newObject;
                }
                else
                    return null;
            }
            return objectToTest;
        }

        private static IClassXML ProcessImageRequestforEvent(IClassXML objectToTest)
        {
            if (objectToTest.GetBelriMexXMLType == BelrimexXMLType.EventInfo)
            {
                EventInfo _objectToTest = (EventInfo)objectToTest;

                foreach (EventInfoRowBase _obj in _objectToTest.EventInfoRows)
                {
                    if (_obj.EventInfoType == EventInfoTypeEnum.DVRCompoundEvent ||
                        _obj.EventInfoType == EventInfoTypeEnum.DVRUDPContactEvent ||
                        _obj.EventInfoType == EventInfoTypeEnum.DVREventAnalytics ||
                        _obj.EventInfoType == EventInfoTypeEnum.DVRMotionEvent)
                    {
                        foreach (int CameraIds in _obj.CameraIds)
                        {

                        }
                    }
                }
            }
            return objectToTest;
        }


        /// <summary>
        /// Defaults ignoreDuplicate to true.
        /// </summary>
        private static void SendToCentral(IClassXML PackageToSend)
        {
            SendToCentral(PackageToSend, true);
        }

        /// <summary>
        /// Returns silently when the filtered package is empty or the central configuration is not
        /// found. The comm header uses the local address as both source addresses and the
        /// configured Central address or DNS name as the target.
        /// </summary>
        private static void SendToCentral(IClassXML PackageToSend, bool ignoreDuplicate)
        {
            string _compName = "";
            string _guid = "";
            string _ipAddressOrDNS = "";

            IClassXML _objToSend = GetApprovedObjectToSend(PackageToSend);

            if (_objToSend == null)
                return;

            if (CMHVRDAL.GetDVRCentralConfig(out _compName, out _guid, out _ipAddressOrDNS))
            {
                string _ipAddress = NetworkHelper.GetTCPIPAddress();

                CICommData _commData = new CICommData(_ipAddress,
                    _ipAddressOrDNS, _ipAddress,
                    ServicesEnum.CICentral, ServicesEnum.CIDVR);

                _commData.DeviceGUID = _guid;
                _commData.FromComputerUniqueName = _compName;
                if (_commData.DeviceGUIDOK)
                {
                    // Built outside the try, so a parse failure surfaces as the Guid constructor's
                    // own exception rather than the wrapped one.
                    Guid _g = new System.Guid(_commData.DeviceGUID);
                    try
                    {
                        CMHVRDAL.SaveDVRPackageToCentral(_commData.XMLString, _objToSend.XMLPackageString, _g,
                            ignoreDuplicate, _objToSend.GetBelriMexXMLType, _compName);
                    }
                    catch (Exception err)
                    {
                        throw new Exception("Error saving package to be sent to Central", err);
                    }

                }
                else
                {
                    // Without a usable device GUID only a handshake package is saved, with a null
                    // GUID and duplicate checking passed as false; every other package type is
                    // dropped without an exception.
                    if (_objToSend.GetBelriMexXMLType == BelrimexXMLType.HVRHandShake)
                    {
                        try
                        {
                            CMHVRDAL.SaveDVRPackageToCentral(_commData.XMLString, _objToSend.XMLPackageString, null,
                     false, _objToSend.GetBelriMexXMLType, _compName);
                        }
                        catch (Exception err)
                        {
                            throw new Exception("Error saving package to be sent to Central", err);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the email's address header: one address gives a single labelled line, several
        /// give a heading followed by each trimmed address on its own line, and none gives an empty
        /// string, which callers treat as no header.
        /// </summary>
        private static string GetIPAddressForEmail()
        {
            string _ipAddress = "";

            List<string> _ips = NetworkHelper.GetAllTCPIPAddresses();
            if (_ips.Count > 0)
            {
                if (_ips.Count == 1)
                {
                    _ipAddress = "HVR TCP/IP Address: " + _ips[0].Trim();
                }
                else
                {
                    _ipAddress = "HVR TCP/IP Addresses:";
                    foreach (string _ip in _ips)
                    {
                        _ipAddress += "<br/>" + _ip.Trim();
                    }
                }
            }

            return _ipAddress;
        }
    }
}
