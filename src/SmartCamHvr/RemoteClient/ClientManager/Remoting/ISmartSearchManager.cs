/*
 * Plain interface with no ServiceContract. It starts a search over a time window and camera IDs,
 * using either polygons with a design rectangle or a listCollision int list, and then reports a
 * result filename and file and frame totals.
 */
using System;
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

using System.Windows.Forms;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  public interface ISmartSearchManager
  {

    void StartSmartSearch(DateTime dtStart, DateTime dtEnd, List<int> listCameraID, Dictionary<int, object> polygon_list, System.Drawing.Rectangle SmartSearchDesignRectangle, Boolean bArchieved);

    void StartSmartSearch(DateTime dtStart, DateTime dtEnd, List<int> listCameraID, List<int> listCollision, Boolean bArchieved);

    string GetSmartSearchFilename();

    uint GetTotalFiles();

    uint GetTotalFrames();
  
  }
}
