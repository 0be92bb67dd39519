using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace BelriMex.Utility
{
    public static class CleanTempFiles
    {
        private static object CriticalSection = new object();
        private static uint count = 0;

        #region "public functions"
        public static void Clean(string searchPattern)
        {
            lock (CriticalSection)
            {
                count = 0;
                DeleteFilesFromDirRecursive(Environment.GetEnvironmentVariable("TEMP"), searchPattern);
                DeleteFilesFromDirRecursive(@"c:\Users", searchPattern);
                DeleteFilesFromDirRecursive(@"C:\Documents and Settings", searchPattern);
                Trace.WriteLine(String.Format("CleanTempFiles deleted {0} temp files matching \"{1}\"", count, searchPattern));
            }
        }
        #endregion

        #region "private functions"

        private static void DeleteFilesFromDirRecursive(String rootDirectory, String searchPattern)
        {
            if (Directory.Exists(rootDirectory) == false)
                return;

            Queue<string> directories = new Queue<string>();
            directories.Enqueue(rootDirectory);

            while (directories.Count > 0)
            {
                string currentDirectory = directories.Dequeue();
                string[] paths = null;

                try
                {
                    paths = Directory.GetFiles(currentDirectory, searchPattern);
                }

                catch (UnauthorizedAccessException) { }
                
                if (paths != null && paths.Length > 0)
                {
                    foreach (string fileName in paths)
                    {
                        try
                        {
                            File.Delete(fileName);
                            count++;
                        }
                        catch (IOException) { }
                        catch (UnauthorizedAccessException) { }
                    }
                }

                paths = null;

                try
                {
                    paths = Directory.GetDirectories(currentDirectory);
                }

                catch (UnauthorizedAccessException) { }
                if (paths != null && paths.Length > 0)
                {
                    foreach (string directoryName in paths)
                    {
                        directories.Enqueue(directoryName);
                    }
                }
            }
        }
        #endregion
    }
}
