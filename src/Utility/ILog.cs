using System;

namespace BelriMex.Utility
{
    /// <summary>
    /// The logger that Log wraps around log4net. The f methods take String.Format-style formats.
    /// </summary>
    public interface ILog
    {
        bool IsDebugEnabled { get; }
        bool IsInfoEnabled { get; }
        bool IsWarnEnabled { get; }
        bool IsErrorEnabled { get; }
        bool IsFatalEnabled { get; }

        void Debug(object message);
        void Info(object message);
        void Warn(object message);
        void Error(object message);
        void Fatal(object message);

        void Debug(object message, Exception t);
        void Info(object message, Exception t);
        void Warn(object message, Exception t);
        void Error(object message, Exception t);
        void Fatal(object message, Exception t);

        void Debugf(string format, params object[] args);
        void Infof(string format, params object[] args);
        void Warnf(string format, params object[] args);
        void Errorf(string format, params object[] args);
        void Errorf(Exception t, string format, params object[] args);
        void Fatalf(string format, params object[] args);

        void Debugf(IFormatProvider provider, string format, params object[] args);
        void Infof(IFormatProvider provider, string format, params object[] args);
        void Warnf(IFormatProvider provider, string format, params object[] args);
        void Errorf(IFormatProvider provider, string format, params object[] args);
        void Fatalf(IFormatProvider provider, string format, params object[] args);
    }
}
