using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer {
  /// <summary>
  /// CameraMotion DataAdapter.
  /// </summary>
  public class CameraMotionDataAdapter : CameraMotionAdapter {

    // Database Connection
    SqlConnection m_connection;

    /// <summary>
    /// Public Constructor.
    /// </summary>
    public CameraMotionDataAdapter() {
      // This connection is owned and disposed by this adapter. The table adapters below are built
      // without it.
      m_connection = SqlConnectionEx.Create();
    }

    /// <summary>
    /// Disposes managed resources
    /// </summary>
    protected override void DisposeManaged() {
      // Clearing the field after Dispose makes a second dispose do nothing.
      if (m_connection != null) {
        m_connection.Dispose();
        m_connection = null;
      }
    }

    /// <summary>
    /// Public Select All Members.
    /// </summary>
    public override List<CameraMotion> SelectAll() {
      // Each call uses a fresh table adapter that is disposed before returning.
      using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter()) {
        return adapter.SelectAll();
      }
    }

    /// <summary>
    /// Public Select All Members passing in member names.
    /// </summary>
    /// <param name="cameraIds">Member Options to Load.</param>
    public override List<CameraMotion> SelectAll(IList<int> cameraIds) {
      using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter()) {
        return adapter.SelectAll(cameraIds);
      }
    }

    /// <summary>
    /// Public Load based on passed in key.
    /// </summary>
    /// <param name="cameraID">Key used to load records.</param>
    /// <returns>Single record instance.</returns>
    public override CameraMotion Select(int cameraID) {
      using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter()) {
        return adapter.Select(cameraID);
      }
    }

    /// <summary>
    /// Public Save.
    /// </summary>
    /// <param name="value">Member to save.</param>
    public override int Save(CameraMotion value) {
      using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter()) {
        return adapter.Save(value);
      }
    }

    /// <summary>
    /// Public Delete method.
    /// </summary>
    /// <param name="cameraID">Key used to Delete records.</param>
    public override int Delete(int cameraID) {
      using (CameraMotionTableAdapter adapter = new CameraMotionTableAdapter()) {
        return adapter.Delete(cameraID);
      }
    }

  }
}
