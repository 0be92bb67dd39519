/*
 * Forwards every Trace Write and WriteLine call to an ILog as a Debug entry. A Write without a
 * newline still becomes its own entry. Attach wraps a logger named after the type and adds it to
 * Trace.Listeners.
 */
using System;
using log4net;
using System.Diagnostics;

namespace BelriMex.Utility
{
    public class LogTraceListener : TraceListener
    {
        private readonly ILog _log;

        public LogTraceListener(ILog log)
        {
            _log = log;
        }

        public override void Write(string message)
        {
            WriteLine(message);
        }

        public override void WriteLine(string message)
        {
            _log.Debug(message);
        }

        public static LogTraceListener Attach(System.Type type)
        {
            var listener = new LogTraceListener(Log.GetLogger(type));
            Trace.Listeners.Add(listener);
            return listener;
        }
    }
}
