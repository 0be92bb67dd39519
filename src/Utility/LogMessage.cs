/*
 * Writes messages to the trace output and, unless the type is DebugViewOnly, to a Windows event
 * log. All LogAMessage overloads funnel into the (Message, msgType, DetailMessage) form. That form
 * drops detail messages unless the DebugMessagesDetail app setting parses as true. It then writes
 * one trace line and, if configured, one event log entry. Source, event ID, category and target
 * log are instance state that every later message reuses. Before each event log write, the source
 * is registered against the chosen log, or registered again if it points at a different one.
 */
using System;
using System.DirectoryServices;
using System.Diagnostics;
using System.Configuration;

namespace BelriMex.Utility
{
    /// <summary>
    /// Provides logging to debugview or eventlog
    /// </summary>
    public class LogMessage
    {

        /// <summary>
        /// Picks the target log; the constructors and the two properties below keep it consistent
        /// with _customLogName.
        /// </summary>
        LogMessageEventLogTypeEnum _eventLogType;
        /// <summary>
        /// A value of 0 leaves the ID out of the trace line. The EventId overloads of LogAMessage
        /// overwrite it, and the new ID then applies to later messages as well.
        /// </summary>
        int _eventID;
        /// <summary>
        /// The category is passed to the event log only when it is greater than 0.
        /// </summary>
        short _eventCategory;
     /// <summary>
     /// Check the config file if this true -- debug detailed messaging will be generated 
     /// </summary>
     /// <returns></returns>
     public Boolean DebugDetailMessagesON()
     {   
         // The setting is read again on every call, so a change to it is seen without making a new
         // instance. A missing key gives null, TryParse fails, and the result is false. TryParse
         // ignores case, so "True" and "true" both enable it. Any exception also yields false.
         bool On = false;
         try
         {
             if(!Boolean.TryParse(ConfigurationSettings.AppSettings["DebugMessagesDetail"],out On))
             {
                 On=false;
             }
         }
         catch
         {
             On = false;
         }
         return On;
     }

        public int EventID
        {
            get
            {
                return this._eventID;
            }
            set
            {
                this._eventID = value;
            }
        }

        public short EventCategory
        {
            get
            {
                return this._eventCategory;

            }
            set
            {
                this._eventCategory = value;            
            }
        }

        string _customLogName = "";

        public string EventLogName
        {
            get
            {
                return this._customLogName;
            }
            set
            {
                // Trimming a null value throws NullReferenceException. An empty or blank name
                // switches the type to ApplicationLog. A non-empty name does not switch the type
                // to CustomLog, so it is used only if the type is already CustomLog.
                this._customLogName = value.Trim();
                if (this._customLogName == "")
                {
                    _eventLogType = LogMessageEventLogTypeEnum.ApplicationLog;
                }
 
            }
        }

        public LogMessageEventLogTypeEnum EventLogType
        {
            get
            {
                return this._eventLogType;
            }
            set
            {
                this._eventLogType = value;
                // Any type other than CustomLog clears the custom name, so a later switch back to
                // CustomLog needs EventLogName set again.
                if (this._eventLogType != LogMessageEventLogTypeEnum.CustomLog)
                {

                    this._customLogName = "";
                }

            }
        }
        string _source = "";
        public string Source
        {
            get
            {
                return this._source;
            }
            set
            {
                // Trimmed because the event log source is looked up and registered under this
                // exact string.
                this._source = value.Trim();
            }
        }

        public void LogAMessage(string Message, Exception ex)
        {
            // Exception messages are logged as warnings by default.
            LogAMessage(Message, ex, LogMessageTypeEnum.WarningMessage);
        }

        public void LogAMessage(string Message, Exception ex, LogMessageTypeEnum msgType)
        {

            // Joins the message with the Message of each nested exception, one per line. For
            // example, "Failed" with ex "A" whose inner exception is "B" gives "Failed\r\nA\r\nB".
            string sError = Message.Trim();

            if (ex != null)
            {
                sError = sError + "\r\n" + ex.Message;
                Exception ie = ex.InnerException;
                while (ie != null)
                {
                    sError = sError + "\r\n" + ie.Message;
                    ie = ie.InnerException;
                }
            }

            LogAMessage(sError, msgType);

        }

        public void LogAMessage(string Message)
        {
            LogAMessage(Message, LogMessageTypeEnum.InformationMessage, false);
        }

        public void LogAMessage(string Message, LogMessageTypeEnum msgType)
        {
            LogAMessage(Message, msgType, false);
        }

        public void LogAMessage(string Message, LogMessageTypeEnum msgType, int EventId)
        {
            // Stores the ID on the instance, not just for this call.
            this._eventID = EventId;
            LogAMessage(Message, msgType, false);
        }

        public void LogAMessage(string Message, LogMessageTypeEnum msgType, int EventId, bool DetailMessage)
        {
            this._eventID = EventId;
            LogAMessage(Message, msgType, DetailMessage);
        }

        public void LogAMessage(string Message, LogMessageTypeEnum msgType, bool DetailMessage)
        {
            // Ordinary messages always pass the filter. Only messages flagged as detail depend on
            // the config setting.
            Boolean displayMessage=true;
            //check to see if we need to log this message
            if (DetailMessage)
            {
                //check to see if we turned on detail messaging
                displayMessage = DebugDetailMessagesON();
            }

            if (displayMessage)
            {
                // The trace line is written even for DebugViewOnly. Only the event log write
                // depends on the type.
                this.DebugViewMessage(Message, msgType);
                if (this._eventLogType != LogMessageEventLogTypeEnum.DebugViewOnly)
                {
                    this.EventLogMessage(Message, msgType);
                }
            }
        }

        public LogMessage(string Source)
        {
            // A null Source throws NullReferenceException from Trim.
            this._source = Source.Trim();
            this._eventLogType = LogMessageEventLogTypeEnum.ApplicationLog;
        }

        public LogMessage(string Source, string EventLogName)
        {
            this._source = Source.Trim();
            // The type is set to CustomLog even for an empty name. getEventLogNameToUse then falls
            // back to "Application".
            this._eventLogType =  LogMessageEventLogTypeEnum.CustomLog;
            this._customLogName = EventLogName.Trim();
        }

        public LogMessage(string Source, LogMessageEventLogTypeEnum eventLogType)
        {
            this._source = Source.Trim();
            this._eventLogType = eventLogType;
        }

        private void DebugViewMessage(string Message, LogMessageTypeEnum mType)
        {

            // With Source "Svc", a warning, _eventID 5 and message "x", this builds
            // "Svc:Warning:EventID=5:x". With ID 0 it builds "Svc:Warning:x".
            string sDebugString = this._source.Trim() + ":" + this.MessageTypeString(mType);
            if (this._eventID > 0)
            {
                sDebugString = sDebugString +":EventID=" + Convert.ToString(this._eventID);
            }
            sDebugString = sDebugString + ":" + Message;

            // Goes through System.Diagnostics.Trace, so any attached TraceListener, such as
            // LogTraceListener, also receives it.
            System.Diagnostics.Trace.WriteLine(sDebugString);
          }

        private string getEventLogNameToUse()
        {
            // Any other type, DebugViewOnly included, resolves to "Application".
            string EventLogNameToUse = "Application";
            if (_eventLogType == LogMessageEventLogTypeEnum.CustomLog)
            {
                if (_customLogName != "")
                {
                    EventLogNameToUse = _customLogName;
                }
            }
            if (_eventLogType == LogMessageEventLogTypeEnum.SystemLog)
            {
                EventLogNameToUse = "System";
            }

            return EventLogNameToUse;
        }

        private EventLogEntryType getLogEntryType(LogMessageTypeEnum mType)
        {
             switch (mType)
            {
                case LogMessageTypeEnum.WarningMessage:
                    return System.Diagnostics.EventLogEntryType.Warning;
                case LogMessageTypeEnum.InformationMessage:
                    return System.Diagnostics.EventLogEntryType.Information;
                case LogMessageTypeEnum.CriticalMessage:
                    // Critical messages become Error entries. Any unlisted type falls through to
                    // Information.
                    return System.Diagnostics.EventLogEntryType.Error;
                default:
                    return System.Diagnostics.EventLogEntryType.Information;
            }

        }

        private void EventLogMessage(string Message, LogMessageTypeEnum mType)
        {
             EventLog myEventLog = new EventLog();
 
            //check to see if source already exists;
            if(EventLog.SourceExists(this._source))
            {
                // This temporary instance reads which log the existing source is registered to.
                EventLog tmpEventLog = new EventLog();
                tmpEventLog.Source = _source;
                //if the source exits check to be sure the log it is mapped to is the log we want to use
                if (tmpEventLog.Log != getEventLogNameToUse())
                {
                    //source exists, but it's not mapped to the right log
                    tmpEventLog.Dispose();
                    tmpEventLog = null;
                    //remove it and recreate it.
                    EventLog.DeleteEventSource(_source);
                }
            }

            // Checks again because the step above may have just deleted the source. None of these
            // registry calls is wrapped in a try, so their exceptions reach the LogAMessage
            // caller.
            if (!EventLog.SourceExists(this._source))
            {
                //create, doesn't exits
                EventSourceCreationData NewDataSource = new EventSourceCreationData(this._source, getEventLogNameToUse());
                // This is true only when CustomLog has a non-empty name, because
                // getEventLogNameToUse returned that name. That log also gets OverwriteAsNeeded
                // with 60 as the retention-days argument. Application and System sources are
                // registered without changing any policy.
                if (_customLogName == NewDataSource.LogName)
                {
                    EventLog.CreateEventSource(_source, NewDataSource.LogName);
                    myEventLog.Source = this._source;
                    myEventLog.Log = NewDataSource.LogName;
                    myEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 60);
                }
                else
                {
                    EventLog.CreateEventSource(NewDataSource);
                }    
            }

            // WriteEntry needs Source set on every path, including when the source already
            // existed.
            myEventLog.Source = this._source;

            if (this._eventCategory > 0)
            {
                myEventLog.WriteEntry(Message, this.getLogEntryType(mType), this._eventID, this._eventCategory);
            }
            else
            {
                myEventLog.WriteEntry(Message, this.getLogEntryType(mType), this._eventID);
            }
      
        }

        /// <summary>
        /// Supplies the type label used in trace lines.
        /// </summary>
        private string MessageTypeString(LogMessageTypeEnum mType)
        {
            switch (mType)
            {
                case LogMessageTypeEnum.CriticalMessage:
                    return "Critical";
                case LogMessageTypeEnum.InformationMessage:
                    return "Information";
                case LogMessageTypeEnum.WarningMessage:
                    return "Warning";
                default:
                    return "UNKNOWN Message Type";
            }
        }

}
}
