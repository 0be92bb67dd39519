using System;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;


namespace BelriMex.Utility
{
    /// <summary>
    /// The static helper class for BelriMex (Logging)
    /// </summary>
    public static class LogSingleFile
    {
        /// <summary>
        /// Every public Log overload reassigns this before writing, and the private writers read
        /// it.
        /// </summary>
        private static string m_fullpath_filename = "";

        // Type of error to log
        public enum LOGTYPE
        {
            ERROR = -1,
            INFO = 0
        } ;
        
        /// <summary>
        /// Log an exception to file
        /// </summary>
        /// <param name="e">The exception</param>
        public static void Log(Exception e)
        {
            CreateLogFileName();
            Log(e, string.Empty);
        }
        
        /// <summary>
        /// Builds the log file name from the executable name
        /// </summary>
        /// <returns>The full path and filename of the log file</returns>
        public static string CreateLogFileName()
        {
            m_fullpath_filename = System.Windows.Forms.Application.ExecutablePath;
            string filename = System.IO.Path.GetFileName(m_fullpath_filename);
            // Drops the last three characters and appends "log". Example: "App.exe" gives
            // DirectorySecurity.DirectoryPath + "\App.log".
            m_fullpath_filename = DirectorySecurity.DirectoryPath + @"\" + filename.Substring(0, filename.Length - 3) + "log";
            return m_fullpath_filename;
        }

        /// <summary>
        /// Log an exception and a message to the given log file
        /// </summary>
        /// <param name="fullpath_filename">The full path and filename of the log file</param>
        /// <param name="e">The exception</param>
        /// <param name="message">The log message</param>
        public static void Log(string fullpath_filename, Exception e, string message)
        {
            m_fullpath_filename = fullpath_filename;
            
            Log(e, message);
        }
        
        /// <summary>
        /// Log an simple message with info only
        /// </summary>
        /// <param name="message">The message</param>
        public static void Log(string message)
        {
            CreateLogFileName();
            // The cast is needed because a bare null would be ambiguous with Log(string, string).
            Log((Exception )null, message);
        }
        
        /// <summary>
        /// Log a message to the given log file
        /// </summary>
        /// <param name="fullpath_filename">The full path and filename of the log file</param>
        /// <param name="message">The log message</param>
        public static void Log(string fullpath_filename, string message)
        {
            m_fullpath_filename = fullpath_filename;
    
            Log((Exception)null, message);
        }

        /// <summary>
        /// Log an message with error
        /// </summary>
        /// <param name="e">The exception</param>
        /// <param name="message">The message</param>
        private static void Log(Exception e, string message)
        {
            // Delete old log file if size grater than 1 Mb
            try
            {
                if (System.IO.File.Exists(m_fullpath_filename))
                {
                    FileInfo fi = new FileInfo(m_fullpath_filename);
                    // Fixed 1 MB limit. The file is deleted rather than rotated, so earlier
                    // entries are lost.
                    if (fi.Length >= 1024 * 1024)
                        System.IO.File.Delete(m_fullpath_filename);
                }
            }
            catch { }

            try
            {
                FileStream fs = new FileStream(m_fullpath_filename, FileMode.OpenOrCreate, FileAccess.Write);
                // OpenOrCreate followed by a seek to the end appends to an existing file.
                fs.Seek(0, SeekOrigin.End);
                StreamWriter fileWriter = new StreamWriter(fs);
                // A null exception selects the INFO line format.
                if (e == null)
                    fileWriter.Write(string.Format("{0} [INFO] {1} \r\n", System.DateTime.Now, message));
                else
                    fileWriter.Write(string.Format("{0} [ERROR] [{1}] [{2}] [{3}] {4} \r\n", System.DateTime.Now, e.StackTrace, e.Source, e.Message, message));

                fileWriter.Flush();
                fileWriter.Close();
                fs.Close();
                fs.Dispose();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Log an simple message specifying size of file
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="fileSizeInMB">the max size of the file, values are capped at 1 and 10 MB</param>
        public static void Log(string message, int fileSizeInMB)
        {
            CreateLogFileName();
            // The size is clamped to 1..10 MB, so 0 becomes 1 and 50 becomes 10.
            deleteOldLogFile(fileSizeInMB);
            logMessage(null, message);
        }

        /// <summary>
        /// Log an simple message specifying size of file
        /// Passing zero for numberOfBackupCopies means you don't get backups of the files
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="fileSizeInMB">the max size of the file, values are capped at 1 and 10 MB</param>
        /// <param name="numberOfBackupCopies">Oldest file stored first is truncated</param>
        public static void Log(string message, int fileSizeInMB, int numberOfBackupCopies)
        {
            // Zero or negative copies fall back to deleting at the size limit.
            if (numberOfBackupCopies <= 0)
            {
                Log(message, fileSizeInMB);
                return;
            }

            CreateLogFileName();
            try
            {
                FileInfo fi = new FileInfo(m_fullpath_filename);
                // Same clamp as deleteOldLogFile. Example: 3 gives 3145728 bytes.
                if (fi.Exists && fi.Length >= Math.Min(Math.Max(fileSizeInMB, 1), 10) * 1024 * 1024)
                {
                    backupLogFiles(numberOfBackupCopies);
                    // Runs after the shift, so ".1" is free for the current file.
                    System.IO.File.Move(m_fullpath_filename, m_fullpath_filename + ".1");
                }
            }
            catch { }
            logMessage(null, message);
        }
#region local_logging_private_methods




        /// <summary>
        /// Moves the backup log files one position up,
        /// if backup already exists it is overwritten
        /// </summary>
        /// <param name="numberOfBackupCopies"></param>
        private static void backupLogFiles(int numberOfBackupCopies)
        {
            // No more than ten numbered backups are kept.
            if (numberOfBackupCopies > 10)
                numberOfBackupCopies = 10;

            string lastBackupFilename = m_fullpath_filename + "." + numberOfBackupCopies.ToString();

            // Delete the one we are going to overwrite
            if (System.IO.File.Exists(lastBackupFilename))
            {
                try
                {
                    // The oldest slot is deleted first because File.Move throws when the
                    // destination exists.
                    System.IO.File.Delete(lastBackupFilename);
                }
                catch { };
            }

            // Loop through backwards copying the files
            for (int counter = numberOfBackupCopies - 1; counter > 0; counter--)
            {
                try
                {
                    string srceFilename = m_fullpath_filename + "." + counter;
                    if (System.IO.File.Exists(srceFilename))
                    {
                        System.IO.File.Move(srceFilename, m_fullpath_filename + "." + (counter + 1).ToString());
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Delete the log file when it reaches the given size
        /// </summary>
        private static void deleteOldLogFile(int fileSizeInMB)
        {
            // Delete old log file if size grater than the given size
            try
            {
                if (System.IO.File.Exists(m_fullpath_filename))
                {
                    FileInfo fi = new FileInfo(m_fullpath_filename);

                    // Check for a reasonable size setting (cap at 1 and 10)
                    if (fileSizeInMB > 10)
                        fileSizeInMB = 10;
                    else if (fileSizeInMB < 1)
                        fileSizeInMB = 1;

                    if (fi.Length >= ((fileSizeInMB) * 1024 * 1024))
                        System.IO.File.Delete(m_fullpath_filename);
                }
            }
            catch { }
        }

        /// <summary>
        /// Send an exception to the log file
        /// </summary>
        /// <param name="e">The exception</param>
        /// <param name="message">Additional message</param>
        private static void logMessage(Exception e, string message)
        {
            try
            {
                FileStream fs = new FileStream(m_fullpath_filename, FileMode.OpenOrCreate, FileAccess.Write);
                fs.Seek(0, SeekOrigin.End);
                StreamWriter fileWriter = new StreamWriter(fs);
                if (e == null)
                    fileWriter.Write(string.Format("{0} [INFO] {1} \r\n", System.DateTime.Now, message));
                else
                    fileWriter.Write(string.Format("{0} [ERROR] [{1}] [{2}] [{3}] {4} \r\n", System.DateTime.Now, e.StackTrace, e.Source, e.Message, message));

                fileWriter.Flush();
                fileWriter.Close();
                fs.Close();
                fs.Dispose();
            }
            catch (Exception ex)
            {

            }
        }
#endregion  local_logging_private_methods

    }
}
