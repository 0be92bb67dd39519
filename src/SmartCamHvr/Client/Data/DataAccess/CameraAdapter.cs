/*
 * Declares the camera data-access contract. Callers get an instance from Create, which returns the
 * SQL Server implementation CameraDataAdapter, and then call the abstract queries, saves and
 * backup and restore operations that the implementation supplies. Apart from Create, the only
 * member with a body is Delete(Camera, short), which reduces a camera object to its ID and hands
 * off to the abstract ID-based Delete. The type derives from DisposableObject, so its instances
 * carry that base's disposal behavior.
 */
namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    using System;
    using System.Collections.Generic;

    using BelriMex.SmartCamHvr.Client.Data.SqlServer;


    public abstract class CameraAdapter : DisposableObject
    {
        protected CameraAdapter()
        {
        }

        /// <summary>
        /// Each call builds a new CameraDataAdapter, so the caller owns and disposes the instance
        /// it receives.
        /// </summary>
        public static CameraAdapter Create()
        {
            return new CameraDataAdapter();
        }

        /// <summary>
        /// Reads value.ID and calls Delete(int, short) with it, so a null value throws
        /// NullReferenceException before any data access; the result is whatever the ID overload
        /// returns.
        /// </summary>
        public virtual int Delete(Camera value, short iUserID)
        {
            return this.Delete(value.ID, iUserID);
        }

        public abstract List<Camera> SelectAll(short UserID, CameraDetails options);
        public abstract Camera Select(int cameraID, CameraDetails options);
        public abstract int getCameraID(int cameraNumber);
        public abstract List<Camera> GetList1(CameraDetails options);
        public abstract int Save(Camera value, short iUserID);
        public abstract int Save(int cameraID, VideoSettings value);
        public abstract int Save(int cameraID, CameraPTZPresets value);
        public abstract int Save(int cameraID, int cameraNumber);

        public abstract int Delete(int cameraID, short iUserID);

        public abstract void Delete(int cameraID, CameraPTZPresets value );
        
        public abstract bool ChangeH264ToMPEG4forANALOGCameras();

        public abstract bool BackUpCameras(string Description);

        public abstract bool RestoreCameras(DateTime date);

        public abstract List<RestoreCameras> SelectRestoreCameraDescriptions();

        public abstract bool DeleteRestoredCameras(DateTime date);

        public abstract int GetNextCameraNumberAvailable();

        public abstract int GetMaxChannelNumber(int nBoardNumber);

         public abstract bool AnalyticsIPCamerasSupported();

         public abstract bool IsRotateTypeSupported();
    }
}
