using System;
using System.Collections.Generic;
using System.IO;

namespace BelriMex.Utilities
{
    public static class CacheFile
    {
        #region Public properties and delegates
        public static Dictionary<string, CacheFileParameters> CacheFileCollection
        { get; set; }

		public static Dictionary<string, FileStream> _file_handles = null;

		/// <summary>
		/// How many open readers use each remote file's cache handle.
		/// </summary>
		public static Dictionary<string, int> _readers = new Dictionary<string, int>();

		public static int FileLimit;

		static int GCCounter = 0;
        #endregion

		#region Static Methods
		/// <summary>
		/// Does nothing until the cache holds more than FileLimit entries, then removes at most 100
		/// files per call.
		/// </summary>
		public static void DeleteCacheFiles()
        {
			if (CacheFileCollection.Count > FileLimit)
            {
				int nFiles = 0;
				string tempDir = String.Format(@"{0}\Temp",BelriMex.Utility.DirectorySecurity.DirectoryPath);
                try
                {
                    // Keys are copied first because entries are removed inside the loop; only keys
                    // present in _file_handles are considered.
                    List<string> keys = new List<string>(_file_handles.Keys);
					for (int i = 0; i < keys.Count && nFiles < 100; i++) //delete up to 100 files at a time
					{
                        try
                        {
                            // A missing key throws here and a cache still open in a reader is
                            // skipped (Linux, unlike Windows, deletes an open file); that entry is
                            // left in both dictionaries and does not count toward the 100.
                            if (_file_handles[keys[i]].CanRead) continue;
                            File.Delete(CacheFileCollection[keys[i]].Name);
							nFiles++;
							_file_handles.Remove(keys[i]);
							CacheFileCollection.Remove(keys[i]);
                        }
                        catch
                        {
                        }

					}
					GCCounter++;
					// A full collection is forced only on every fifth call that reached this
					// point.
					if (GCCounter > 4)
					{
						GC.WaitForPendingFinalizers();
						GC.Collect();
						GCCounter = 0;
					}
                }
				catch (System.Exception ex)
                {
                    CLogFile.Log(ex.Message);
                }
           }
        }

		#endregion
	}
}
