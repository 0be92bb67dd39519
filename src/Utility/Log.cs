/*
 * Wraps log4net loggers behind the application's ILog interface, with almost every member
 * forwarding straight to one wrapped log4net logger. GetLogger builds a wrapper by name, or by a
 * type's full name. ConfigureAppConfig loads log4net settings from the application's config file
 * and keeps watching it for changes. It then moves the first file appender's output into
 * DirectorySecurity.DirectoryPath. Configure loads settings from any other file and does not move
 * the output.
 */
using System;
using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;

namespace BelriMex.Utility
{
    public class Log : ILog
    {
        /// <summary>
        /// Each call makes a new wrapper around the logger that log4net returns for the name.
        /// </summary>
        public static ILog GetLogger(string name)
        {
            return new Log(log4net.LogManager.GetLogger(name));
        }

        /// <summary>
        /// Uses the full name, for example BelriMex.Utility.NetworkHelper, so logger names in the
        /// config can match by namespace.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            return GetLogger(type.FullName);
        }

        /// <summary>
        /// ChangeLogFileName has to run after configuration. The appenders it changes exist only
        /// once the configurator has built them from the file. Its true or false result is ignored
        /// here.
        /// </summary>
        public static void ConfigureAppConfig()
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
            ChangeLogFileName();
        }

        /// <summary>
        /// Appender file paths stay as they are written in the given file.
        /// </summary>
        public static void Configure(string filename)
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(filename));
        }

        private Log(log4net.ILog log4)
        {
            Log4 = log4;
        }

        /// <summary>
        /// returns the current directory of the rolling file appender log file
        /// </summary>
        public static string GetLogFileDirectory()
        {
            // Reads DirectorySecurity.DirectoryPath, the same directory that ChangeLogFileName
            // moves the log file into. It does not read the appender's File property.
            return DirectorySecurity.DirectoryPath;
           
        }

        /// <summary>
        /// check all the appenders for a rolling file appender and change the target log file
        /// </summary>
        private static Boolean ChangeLogFileName()
        {
            var repository = log4net.LogManager.GetRepository();
            // Stops at the first FileAppender, which includes subclasses such as
            // RollingFileAppender. Any later file appenders keep the paths set in the config.
            // Returns false when there is no file appender at all.
            foreach(var app in repository.GetAppenders()){
                if (app is FileAppender)
                {
                    FileAppender fa = (FileAppender)app;
                    FileInfo fi = new FileInfo(fa.File);
                    // Keeps only the file name of the configured path and moves it under the
                    // directory. For example, a configured logs\app.log becomes
                    // DirectoryPath\app.log.
                    string filePath = Path.Combine(DirectorySecurity.DirectoryPath, fi.Name);
                    fa.File = filePath;
                    if (!File.Exists(filePath))
                    {
                        // Creates an empty file when none exists and disposes the returned stream
                        // at once, so this code holds no handle open.
                        File.Create(fa.File).Dispose();
                    }
                    // Setting File alone does not switch the output. ActivateOptions makes the
                    // appender apply the new File value.
                    fa.ActivateOptions();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Set only by the constructor; every logging member below delegates to it.
        /// </summary>
        private log4net.ILog Log4
        {
            get; set;
        }

        public bool IsDebugEnabled
        {
            get { return Log4.IsDebugEnabled; }
        }

        public bool IsInfoEnabled
        {
            get { return Log4.IsInfoEnabled; }
        }

        public bool IsWarnEnabled
        {
            get { return Log4.IsWarnEnabled; }
        }

        public bool IsErrorEnabled
        {
            get { return Log4.IsErrorEnabled; }
        }

        public bool IsFatalEnabled
        {
            get { return Log4.IsFatalEnabled; }
        }

        public void Debug(object message)
        {
            Log4.Debug(message);
        }

        public void Info(object message)
        {
            Log4.Info(message);
        }

        public void Warn(object message)
        {
            Log4.Warn(message);
        }

        public void Error(object message)
        {
            Log4.Error(message);
        }

        public void Fatal(object message)
        {
            Log4.Fatal(message);
        }

        public void Debug(object message, Exception t)
        {
            Log4.Debug(message, t);
        }

        public void Info(object message, Exception t)
        {
            Log4.Info(message, t);
        }

        public void Warn(object message, Exception t)
        {
            Log4.Warn(message, t);
        }

        public void Error(object message, Exception t)
        {
            Log4.Error(message, t);
        }

        public void Fatal(object message, Exception t)
        {
            Log4.Fatal(message, t);
        }

        /// <summary>
        /// The formatting variants pass format and arguments through to log4net's *Format methods.
        /// </summary>
        public void Debugf(string format, params object[] args)
        {
            Log4.DebugFormat(format, args);
        }

        public void Infof(string format, params object[] args)
        {
            Log4.InfoFormat(format, args);
        }

        public void Warnf(string format, params object[] args)
        {
            Log4.WarnFormat(format, args);
        }

        public void Errorf(string format, params object[] args)
        {
            Log4.ErrorFormat(format, args);
        }

        /// <summary>
        /// String.Format runs here, before log4net checks whether the error level is enabled. So
        /// formatting always happens, and any FormatException comes from this call.
        /// </summary>
        public void Errorf(Exception t, string format, params object[] args)
        {
            Log4.Error(String.Format(format, args), t);
        }

        public void Fatalf(string format, params object[] args)
        {
            Log4.FatalFormat(format, args);
        }

        public void Debugf(IFormatProvider provider, string format, params object[] args)
        {
            Log4.DebugFormat(provider, format, args);
        }

        public void Infof(IFormatProvider provider, string format, params object[] args)
        {
            Log4.InfoFormat(provider, format, args);
        }

        public void Warnf(IFormatProvider provider, string format, params object[] args)
        {
            Log4.WarnFormat(provider, format, args);
        }

        public void Errorf(IFormatProvider provider, string format, params object[] args)
        {
            Log4.ErrorFormat(provider, format, args);
        }

        public void Fatalf(IFormatProvider provider, string format, params object[] args)
        {
            Log4.FatalFormat(provider, format, args);
        }
    }
}
