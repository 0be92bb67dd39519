/*
 * A CameraSchedule for one camera that adds the calendar date it applies to, on top of the base
 * schedule data.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
   [Serializable]
   public class OverrideSchedule : CameraSchedule
   {
      private DateTime m_scheduleDate;

      public OverrideSchedule()
      { }

      public OverrideSchedule(OverrideSchedule obj)
         : base(obj)
      {
         m_scheduleDate = obj.m_scheduleDate;
      }

      public OverrideSchedule(int cameraID, DateTime scheduleDate,
                              string schedule)
         : base(cameraID, schedule)
      {
         // Keeps only the date part. For example, 14:30 on a given day is stored as midnight of
         // that day.
         m_scheduleDate = scheduleDate.Date;
      }

      public DateTime ScheduleDate
      {
         get { return m_scheduleDate; }
         // Unlike the constructor, stores the value as given, including any time of day.
         set { m_scheduleDate = value; }
      }
   }
}
