/*
 * Option entries are read, saved and deleted here, and recorded video and audio file names are
 * looked up for a camera and time range. Each method uses an OptionAdapter that it creates and
 * disposes itself. GetOptionValue builds on GetItem, so it gets its adapter through that call.
 * Save throws when the adapter returns 0. The file lookups return a bool and fill their out
 * parameters from the adapter.
 */
#region Using directives
using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class OptionManager : DisposableObject
    {
        #region Constructor(s)

        #endregion

        #region OptionManager

        public List<Option> GetList()
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.SelectAll();
            }
        }

        /// <summary>
        /// Hands the name list to SelectAll(optionNames). GetList() uses the overload without it.
        /// </summary>
        public List<Option> GetList(IList<string> optionNames)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.SelectAll(optionNames);
            }
        }

        public Option GetItem(string optionName)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.Select(optionName);
            }
        }

        /// <summary>
        /// Turns a missing option into null. If GetItem returns null, the result is null instead of
        /// a dereference; otherwise it is the item's Value.
        /// </summary>
        public string GetOptionValue(string optionName)
        {
            var value = this.GetItem(optionName);

            return value != null ? value.Value : null;
        }

        public int Save(Option value)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                int saveResult = adapter.Save(value);

                // A result of 0 is raised as an Exception, and any other value is returned.
                if (saveResult == 0)
                {
                    throw new Exception("Save option failed.");
                }

                return saveResult;
            }
        }

        /// <summary>
        /// Both Delete overloads return the adapter's result without the zero check that Save
        /// applies.
        /// </summary>
        public int Delete(string optionName)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.Delete(optionName);
            }
        }

        public int Delete(Option value)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.Delete(value);
            }
        }

        /// <summary>
        /// C# requires the adapter call to assign dtMinDate and dtMaxDate, so they always hold a
        /// value when this method returns normally, whatever the bool says.
        /// </summary>
        public bool GetVideoFileDateMinMax(DateTime dtStart, DateTime dtEnd, int nCameraID, out DateTime dtMinDate, out DateTime dtMaxDate)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.GetVideoFileDateMinMax(dtStart, dtEnd, nCameraID, out dtMinDate, out dtMaxDate);
            }
        }
        public bool GetVideoFileDateName(DateTime dtStart, DateTime dtEnd, int nCameraID, out string strFileName, out DateTime dtFileDateTime, out int nFrameCount)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.GetVideoFileDateName(dtStart, dtEnd, nCameraID, out strFileName, out dtFileDateTime, out nFrameCount);
            }
        }
        public bool GetLastVideoFileDateName(DateTime dtStart, DateTime dtEnd, int nCameraID, out string strFileName, out DateTime dtFileDateTime, out int nFrameCount)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.GetLastVideoFileDateName(dtStart, dtEnd, nCameraID, out strFileName, out dtFileDateTime, out nFrameCount);
            }
        }
        /// <summary>
        /// nMaxFiles goes to the adapter together with the range and camera id. strFileNames,
        /// nNumberofFiles, dtFileDateTime and nFrameCount all come back through out parameters.
        /// </summary>
        public bool GetVideoFileNames(DateTime dtStart, DateTime dtEnd, int nCameraID, int nMaxFiles, out string[] strFileNames, out int nNumberofFiles, out DateTime dtFileDateTime, out int nFrameCount)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.GetVideoFileNames(dtStart, dtEnd, nCameraID, nMaxFiles, out strFileNames, out nNumberofFiles, out dtFileDateTime, out nFrameCount);
            }
        }

        /// <summary>
        /// Takes only a start time and a camera id, with no end time, and yields a single file
        /// name.
        /// </summary>
        public bool GetAudioFileName(DateTime dtStart, int nCameraID, out string strFileName)
        {
            using (OptionAdapter adapter = OptionAdapter.Create())
            {
                return adapter.GetAudioFileName(dtStart, nCameraID, out strFileName);
            }
        }
        
        
         #endregion OptionManager
    }
}
