/*
 * Holds CameraSchedule items keyed by CameraID, so each camera has at most one schedule and can be
 * looked up by its ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BelriMex.SmartCamHvr.Client.Data
{
   [Serializable]
   internal class CameraSchedules : KeyedCollection<int, CameraSchedule>
   {
      public CameraSchedules()
         : base()
      {
         ;
      }

      /// <summary>
      /// Stores copies, not the given objects; a repeated CameraID makes Add throw
      /// ArgumentException.
      /// </summary>
      public CameraSchedules(IEnumerable<CameraSchedule> collection)
      {
         foreach (CameraSchedule cs in collection)
         {
            this.Add(new CameraSchedule(cs));
         }
      }
      protected override int GetKeyForItem(CameraSchedule item)
      {
         return item.CameraID;
      }
   }
}
