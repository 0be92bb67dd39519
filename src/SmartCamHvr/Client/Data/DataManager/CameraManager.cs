/*
 * Each camera operation here is its own method, which creates a CameraAdapter with
 * CameraAdapter.Create, passes its arguments through unchanged and disposes the adapter when the
 * using block ends. No adapter or other state is kept between calls, so callers need no particular
 * call order. The shorter read overloads call the longer ones with CameraDetails.None. Each of the
 * four Save overloads turns an adapter result of 0 into an Exception. The Delete overloads and the
 * other queries return whatever the adapter returns, without checking it.
 */
#region Using directives
using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    /// <summary>
    /// Declares no fields of its own, so each method works only with the adapter it creates. One
    /// instance can serve any number of calls.
    /// </summary>
    public sealed class CameraManager : DisposableObject
    {
        #region Constructor(s)

        #endregion

        #region CameraManager

        /// <summary>
        /// Calls GetList(UserID, CameraDetails.None), so the adapter gets the None value of
        /// CameraDetails.
        /// </summary>
        public List<Camera> GetList(short UserID)
        {
            return GetList(UserID, CameraDetails.None);
        }

        public int getCameraID(int cameraNumber)
        {
            // The return inside using evaluates the adapter call first and disposes the adapter
            // afterwards, so the value still reaches the caller.
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.getCameraID(cameraNumber);
            }
        }
        /// <summary>
        /// The user id and options value go to SelectAll in that order.
        /// </summary>
        public List<Camera> GetList(short UserID, CameraDetails options)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.SelectAll(UserID, options);
            }
        }


        /// <summary>
        /// Calls GetItem(cameraID, CameraDetails.None).
        /// </summary>
        public Camera GetItem(int cameraID)
        {
            return GetItem(cameraID, CameraDetails.None);
        }

        public Camera GetItem(int cameraID, CameraDetails options)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.Select(cameraID, options);
            }
        }

        /// <summary>
        /// Unlike GetList, this takes no user id; only the options value reaches the adapter's
        /// GetList1.
        /// </summary>
        public List<Camera> GetList1(CameraDetails options)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.GetList1(options);
            }
        }

        public int Save(Camera value, short iUserID)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                int saveResult = adapter.Save(value, iUserID);

                // A result of 0 is raised as a plain Exception with a fixed message, so a caller
                // never receives 0 from Save. Any other value, including a negative one, is
                // returned as it is.
                if (saveResult == 0)
                {
                    throw new Exception("Save camera failed.");
                }

                return saveResult;
            }
        }

        /// <summary>
        /// Works like Save(Camera, short), but for a camera's VideoSettings. If the adapter returns
        /// 0, the caller gets an Exception with the message "Save video settings failed."
        /// </summary>
        public int Save(int cameraID, VideoSettings value)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                int saveResult = adapter.Save(cameraID, value);

                if (saveResult == 0)
                {
                    throw new Exception("Save video settings failed.");
                }

                return saveResult;
            }
        }

        /// <summary>
        /// A preset save that comes back as 0 throws. Removing presets goes through Delete(int,
        /// CameraPTZPresets) instead.
        /// </summary>
        public int Save(int cameraID, CameraPTZPresets value)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                int saveResult = adapter.Save(cameraID, value);

                if (saveResult == 0)
                {
                    throw new Exception("Save PTZ Preset failed.");
                }

                return saveResult;
            }
        }


        /// <summary>
        /// C# picks this overload when both arguments are int, so Save(5, 3) lands here rather than
        /// in the VideoSettings or PTZ preset versions.
        /// </summary>
        public int Save(int cameraID, int cameraNumber)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                int saveResult = adapter.Save(cameraID, cameraNumber);

                if (saveResult == 0)
                {
                    throw new Exception("Save cameraNumber failed.");
                }

                return saveResult;
            }
        }


        /// <summary>
        /// Unlike Save, a result of 0 is returned to the caller instead of being thrown.
        /// </summary>
        public int Delete(Camera value, short iUserID)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.Delete(value, iUserID);
            }
        }

        public int Delete(int cameraID, short iUserID)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.Delete(cameraID, iUserID);
            }
        }

        /// <summary>
        /// Anything adapter.Delete returns is dropped, so the caller cannot see the outcome of the
        /// preset delete.
        /// </summary>
        public void Delete(int cameraID, CameraPTZPresets value)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                adapter.Delete(cameraID, value);
            }
        }

        /// <summary>
        /// Takes no arguments and returns the adapter's bool unchanged.
        /// </summary>
        public bool ChangeH264ToMPEG4forANALOGCameras()
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.ChangeH264ToMPEG4forANALOGCameras();
            }
        
        }

        /// <summary>
        /// The Description string is passed to the adapter as is. Success or failure is reported
        /// only through the bool.
        /// </summary>
        public bool BackUpCameras(string Description)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.BackUpCameras(Description);
            }

        }

        /// <summary>
        /// The DateTime is the only thing that picks what is restored.
        /// SelectRestoreCameraDescriptions lists the RestoreCameras entries a caller can choose
        /// from.
        /// </summary>
        public bool RestoreCameras(DateTime date)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.RestoreCameras(date);
            }

        }

        public List<RestoreCameras> SelectRestoreCameraDescriptions()
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.SelectRestoreCameraDescriptions();
            }
        }

        /// <summary>
        /// Takes a DateTime like RestoreCameras and returns the adapter's bool.
        /// </summary>
        public bool DeleteRestoredCameras(DateTime date)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.DeleteRestoredCameras(date);
            }

        }

        /// <summary>
        /// The number comes from the adapter on each call. Nothing is reserved between this call
        /// and a later Save(cameraID, cameraNumber).
        /// </summary>
        public int GetNextCameraNumberAvailable()
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.GetNextCameraNumberAvailable();
            }
        }

        /// <summary>
        /// The board number is forwarded, and the adapter's int comes back unchanged.
        /// </summary>
        public int GetMaxChannelNumber(int nBoardNumber)
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.GetMaxChannelNumber(nBoardNumber);
            }
        }

        public bool AnalyticsIPCamerasSupported()
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.AnalyticsIPCamerasSupported();
            }
        }

        public bool IsRotateTypeSupported()
        {
            using (CameraAdapter adapter = CameraAdapter.Create())
            {
                return adapter.IsRotateTypeSupported();
            }
        }
        #endregion CameraManager
    }
}
