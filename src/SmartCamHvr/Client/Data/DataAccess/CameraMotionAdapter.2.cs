using System;
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess {
  /// <summary>
  /// CameraMotion Data Adapter
  /// </summary>
  public abstract class CameraMotionAdapter : DisposableObject {
    /// <summary>
    /// Public Select All Members.
    /// </summary>
    public abstract List<CameraMotion> SelectAll();

    /// <summary>
    /// Public Select All Members passing in member names.
    /// </summary>
    /// <param name="cameraIds">Member Options to Load.</param>
    public abstract List<CameraMotion> SelectAll(IList<int> cameraIds);

    /// <summary>
    /// Public Load based on passed in key.
    /// </summary>
    /// <param name="cameraID">Key used to load records.</param>
    /// <returns>Single record instance.</returns>
    public abstract CameraMotion Select(int cameraID);

    /// <summary>
    /// Public Save.
    /// </summary>
    /// <param name="value">Member to save.</param>
    public abstract int Save(CameraMotion value);

    /// <summary>
    /// Public Delete method.
    /// </summary>
    /// <param name="cameraID">Key used to Delete records.</param>
    public abstract int Delete(int cameraID);

    #region Static Members
    /// <summary>
    /// Creates a new BelriMex.SmartCamHvr.Client.Data.DataAccess.CameraMotionAdapter instance.
    /// </summary>
    public static CameraMotionAdapter Create() {
      // The factory always returns the SQL Server implementation, named in full because this
      // namespace declares a class with the same name.
      return new BelriMex.SmartCamHvr.Client.Data.SqlServer.CameraMotionDataAdapter();
    }
    #endregion // Static Members

    /// <summary>
    /// Public Delete method
    /// </summary>
    /// <param name="value">Member to delete.</param>
    public virtual int Delete(CameraMotion value) {
      // Deletes by CameraID only. The other fields of the value are not used.
      return Delete(value.CameraID);
    }
  }
}
