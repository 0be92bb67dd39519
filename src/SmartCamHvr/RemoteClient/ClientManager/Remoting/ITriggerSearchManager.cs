/*
 * Plain interface with no ServiceContract. It starts a search over a time window and camera IDs,
 * optionally for one nTriggerID, and then reports a result filename and file and frame totals.
 */
using System;
using System.Collections.Generic;

using BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting;

using System.Windows.Forms;

namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
  public interface ITriggerSearchManager
  {

    void StartTriggerSearch(DateTime dtStart, DateTime dtEnd, List<int> listCameraID, Boolean bArchieved);

    void StartTriggerSearch(DateTime dtStart, DateTime dtEnd, List<int> listCameraID, Boolean bArchieved, int nTriggerID);

    string GetTriggerSearchFilename();

    uint GetTotalFiles();

    uint GetTotalFrames();

  }
}
