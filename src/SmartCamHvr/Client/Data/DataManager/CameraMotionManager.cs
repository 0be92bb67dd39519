/*
 * Camera motion reads, saves and deletes each go through a CameraMotionAdapter that the method
 * creates and disposes inside its own using block, so nothing is shared between calls. Save raises
 * an Exception when the adapter returns 0. Both Delete overloads return the adapter's result
 * unchecked.
 */
#region Using directives
using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class CameraMotionManager : DisposableObject
    {
        #region Constructor(s)

        #endregion

        #region CameraMotion

        public List<CameraMotion> GetList()
        {
            using (CameraMotionAdapter adapter = CameraMotionAdapter.Create())
            {
                return adapter.SelectAll();
            }
        }

        /// <summary>
        /// Passes the id list to SelectAll(cameraIds). The parameterless GetList calls the
        /// SelectAll overload that takes no list.
        /// </summary>
        public List<CameraMotion> GetList(IList<int> cameraIds)
        {
            using (CameraMotionAdapter adapter = CameraMotionAdapter.Create())
            {
                return adapter.SelectAll(cameraIds);
            }
        }
        
        public CameraMotion GetItem(int cameraID)
        {
            using (CameraMotionAdapter adapter = CameraMotionAdapter.Create())
            {
                return adapter.Select(cameraID);
            }
        }

        public int Save(CameraMotion value)
        {
            using (CameraMotionAdapter adapter = CameraMotionAdapter.Create())
            {
                int saveResult = adapter.Save(value);

                // A result of 0 means failure and becomes an Exception, so callers only ever
                // receive nonzero results from Save.
                if (saveResult == 0)
                {
                    throw new Exception("Save camera motion settings failed.");
                }

                return saveResult;
            }
        }

        public int Delete(CameraMotion value)
        {
            using (CameraMotionAdapter adapter = CameraMotionAdapter.Create())
            {
                return adapter.Delete(value);
            }
        }

        /// <summary>
        /// Deletes by camera id alone, without building a CameraMotion object.
        /// </summary>
        public int Delete(int cameraID)
        {
            using (CameraMotionAdapter adapter = CameraMotionAdapter.Create())
            {
                return adapter.Delete(cameraID);
            }
        }
        #endregion CameraMotion
    }
}
