/*
 * Declares the camera-motion data-access contract. Create returns a new CameraMotionDataAdapter,
 * and the lone concrete Delete(CameraMotion) forwards the object's CameraID to the abstract
 * Delete(int).
 */
namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    using System.Collections.Generic;

    using BelriMex.SmartCamHvr.Client.Data.SqlServer;

    public abstract class CameraMotionAdapter : DisposableObject
    {
        protected CameraMotionAdapter()
        {
        }
 
        public static CameraMotionAdapter Create()
        {
            return new CameraMotionDataAdapter();
        }

        /// <summary>
        /// A null value throws NullReferenceException when CameraID is read, before Delete(int)
        /// runs.
        /// </summary>
        public virtual int Delete(CameraMotion value)
        {
            return this.Delete(value.CameraID);
        }
 
        
        public abstract List<CameraMotion> SelectAll();

        public abstract List<CameraMotion> SelectAll(IList<int> cameraIds);

        public abstract CameraMotion Select(int cameraID);

        
        public abstract int Save(CameraMotion value);

        public abstract int Delete(int cameraID);
    }
}
