/*
 * Appends timestamped one-line INFO or ERROR entries to a text log. The log is kept bounded either
 * by deleting it at a size limit or by rotating it into numbered backups. Every public Log
 * overload first sets the shared static m_fullpath_filename, from the executable name or from a
 * caller-given path or base name, then applies its size rule, then appends. The writers read that
 * field, so the path must be set before they run. Failures in the size checks, rotation and
 * writing are caught inside those helpers.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;

namespace BelriMex.Utilities
{
    public static class CLogFile
    {
        public enum LOGTYPE { INFO = 0, ERROR = -1 };

        /// <summary>
        /// Shared by every overload, and each call overwrites it. The next write goes to whichever
        /// path was set last.
        /// </summary>
        static string m_fullpath_filename = "";

        public static void Log(Exception e)
        {
           
            CreateLogFileName();
            Log(e, string.Empty);
        }

        /// <summary>
        /// Builds the default path in DirectorySecurity.DirectoryPath from the running executable's
        /// file name, dropping its last three characters and adding "log". For example,
        /// "Viewer.exe" becomes "Viewer.log". It also stores the result in m_fullpath_filename,
        /// which the calling overloads rely on.
        /// </summary>
        public static string CreateLogFileName()
        {
            m_fullpath_filename = System.Windows.Forms.Application.ExecutablePath;
            string filename = Path.GetFileName(m_fullpath_filename);
            m_fullpath_filename = BelriMex.Utility.DirectorySecurity.DirectoryPath + "\\" + filename.Substring(0, filename.Length - 3) + "log";
            return m_fullpath_filename;
        }

        /// <summary>
        /// Uses the given full path as is. It stays the current path until another overload
        /// replaces it.
        /// </summary>
        public static void Log(string fullpath_filename, Exception e, string message) 
        {
            m_fullpath_filename = fullpath_filename;
            Log(e, message);
        }

        public static void Log(string message)
        {
            CreateLogFileName();
            // The cast to Exception selects the private Log(Exception, string) overload. A bare
            // null would fit both it and Log(string, string).
            Log((Exception)null, message);
        }

        public static void Log(string fullpath_filename, string message)
        {
            m_fullpath_filename = fullpath_filename;
            Log((Exception)null, message);
        }

        /// <summary>
        /// Simple mode with a fixed 1 MB cap. A log at or above 1048576 bytes is deleted before
        /// writing, so the new entry starts a fresh file and the older entries are gone.
        /// </summary>
        private static void Log(Exception e, string message)
        {
            try
            {
                if (File.Exists(m_fullpath_filename))
                {
                    // check writes so far
                    FileInfo fi = new FileInfo(m_fullpath_filename);

                    // max 1 MB, 1024 * 1024 = 1048576
                    if (fi.Length >= 1048576)
                    {
                        File.Delete(m_fullpath_filename);
                    }
                }
            }
            catch
            {
                // error - just continue
            }

            try
            {
                // OpenOrCreate plus the seek to the end appends to an existing file or creates a
                // new one. Without the seek, the entry would overwrite the start of the file.
                FileStream fOut = new FileStream(m_fullpath_filename, FileMode.OpenOrCreate, FileAccess.Write);

                fOut.Seek(0, SeekOrigin.End);

                StreamWriter fLogFile = new StreamWriter(fOut);
                if (e == null)
                {
                    fLogFile.Write(string.Format("{0} [INFO] {1} \r\n", DateTime.Now, message));
                }
                else
                {
                    // ERROR lines put the stack trace, source and exception message in brackets
                    // before the caller's text. A multi-line stack trace makes the entry span
                    // several lines.
                    fLogFile.Write(string.Format("{0} [ERROR] [{1}] [{2}] [{3}] {4} \r\n", 
                        DateTime.Now, e.StackTrace, e.Source, e.Message, message));
                }
                               

                // Flushing and closing releases the file on every call, so a later call can delete
                // or rename it.
                fLogFile.Flush();
                fLogFile.Close();
                fOut.Close();
                fOut.Dispose();
            }
            catch (Exception)
            {

            }
        }


        #region using backup file log

        /// <summary>
        /// Delete mode with a chosen cap, which deleteOldLogFile clamps to 1 through 10 MB.
        /// </summary>
        public static void Log(string message, int fileSizeInMB)
        {
            CreateLogFileName();
            deleteOldLogFile(fileSizeInMB);
            logMessage(null, message);
        }

        public static void Log(string message, int fileSizeInMB, int numberOfBackupCopies)
        {
            // A count of zero or less means no backups, so this falls back to delete mode.
            if (numberOfBackupCopies <= 0)
            {
                Log(message, fileSizeInMB);
            }
            else
            {
                CreateLogFileName();
                backupLogFiles(numberOfBackupCopies, fileSizeInMB);
                logMessage(null, message);
            }
        }

        public static void Log(string fileName, string message, int fileSizeInMB, int numberOfBackupCopies)
        {
            // Here the path comes from a base name: "Camera" becomes DirectoryPath\Camera.log,
            // with no executable name involved.
            m_fullpath_filename = BelriMex.Utility.DirectorySecurity.DirectoryPath + "\\" + fileName + ".log"; 
            if (numberOfBackupCopies <= 0)
            {
                deleteOldLogFile(fileSizeInMB);
                logMessage(null, message);
            }
            else
            {
                backupLogFiles(numberOfBackupCopies, fileSizeInMB);
                logMessage(null, message);
            }
        }

        /// <summary>
        /// The count is capped at 10 and the size is held between 1 and 10 MB. When the log reaches
        /// the limit, ".N" is deleted, ".1".."N-1" shift up one number from the highest down, and
        /// the log becomes ".1". A failed final rename is swallowed.
        /// </summary>
        private static void backupLogFiles(int numberOfBackupCopies, int maxFileSizeInMB)
        {
            // maximum backup files = 10
            if (numberOfBackupCopies > 10)
            {
                numberOfBackupCopies = 10;
            }

            // maximum file size = 10
            if (maxFileSizeInMB > 10)
            {
                maxFileSizeInMB = 10;
            }
            else if (maxFileSizeInMB < 1)
            {
                maxFileSizeInMB = 1;
            }

            // Rotation happens only once the live log reaches the limit. For 5 MB that is 5 * 1024
            // * 1024 = 5242880 bytes.
            if (File.Exists(m_fullpath_filename))
            {
                FileInfo fi = new FileInfo(m_fullpath_filename);
                if (fi.Length >= (maxFileSizeInMB * 1024 * 1024))
                {
                    // delete the last backup file before rename
                    string oldBackupFilename = m_fullpath_filename + "." + numberOfBackupCopies;
                    if (File.Exists(oldBackupFilename))
                    {
                        try
                        {
                            File.Delete(oldBackupFilename);
                        }
                        catch
                        {
                        }
                    }

                    // rename all the backup files with incremented names
                    for (int i = numberOfBackupCopies - 1; i > 0; i--)
                    {
                        // Counting down from the highest number frees each target name before it
                        // is used. With 3 copies, after ".3" is deleted, ".2" moves to ".3" and
                        // then ".1" moves to ".2".
                        try
                        {
                            string fn = m_fullpath_filename + "." + i;
                            if (File.Exists(fn))
                            {
                                File.Move(fn, m_fullpath_filename + "." + (i + 1));
                            }
                        }
                        catch
                        {
                        }
                    }

                    // rename the current file to backup file
                    try
                    {
                        // If this rename fails, the log stays in place and the next call tries the
                        // rotation again.
                        fi.MoveTo(m_fullpath_filename + ".1");
                    }
                    catch
                    {
                    }
                }
            }
        }


        private static void deleteOldLogFile(int fileSizeInMB)
        {
            try
            {
                if (File.Exists(m_fullpath_filename))
                {

                    // check writes so far
                    FileInfo fi = new FileInfo(m_fullpath_filename);

                    // The cap is clamped only after the file is found to exist. 10 MB is 10485760
                    // bytes.
                    if (fileSizeInMB > 10)
                    {
                        fileSizeInMB = 10;
                    }
                    else if (fileSizeInMB < 1)
                    {
                        fileSizeInMB = 1;
                    }

                    if (fi.Length >= (fileSizeInMB * 1024 * 1024))
                    {
                        File.Delete(m_fullpath_filename);
                    }
                }
            }
            catch
            {
                // error - just continue
            }
        }

        /// <summary>
        /// Same write as the private Log, but with no size check, since each caller has already
        /// deleted or rotated the file. Every caller here passes a null exception, so only INFO
        /// lines come from this path.
        /// </summary>
        private static void logMessage(Exception e, string message)
        {
            try
            {
                FileStream fOut = new FileStream(m_fullpath_filename, FileMode.OpenOrCreate, FileAccess.Write);

                fOut.Seek(0, SeekOrigin.End);

                StreamWriter fLogFile = new StreamWriter(fOut);
                if (e == null)
                {
                    fLogFile.Write(string.Format("{0} [INFO] {1} \r\n", DateTime.Now, message));
                }
                else
                {
                    fLogFile.Write(string.Format("{0} [ERROR] [{1}] [{2}] [{3}] {4} \r\n",
                        DateTime.Now, e.StackTrace, e.Source, e.Message, message));
                }


                fLogFile.Flush();
                fLogFile.Close();
                fOut.Close();
                fOut.Dispose();
            }
            catch (Exception)
            {

            }
        }
        #endregion

    }

}
