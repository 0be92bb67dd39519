/*
 * Builds named default schedules for a camera on top of CameraSchedule. The factory methods choose
 * the weekday or weekend name, and use either the shared default pattern or a supplied string. The
 * copy constructor also carries the name over.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
	[Serializable]
	public class DefaultSchedule : CameraSchedule
	{
		#region Constructor
        public static DefaultSchedule CreateWeekdaySchedule(int cameraID)
        {
            return new DefaultSchedule(cameraID, DefaultSchedule.DefaultName.Weekday, 
                DefaultSchedule.DefaultValue);
        }

        public static DefaultSchedule CreateWeekdaySchedule(int cameraID, string schedule)
        {
            return new DefaultSchedule(cameraID, DefaultSchedule.DefaultName.Weekday,
                schedule);
        }

        public static DefaultSchedule CreateWeekendSchedule(int cameraID)
        {
            return new DefaultSchedule(cameraID, DefaultSchedule.DefaultName.Weekend, 
                DefaultSchedule.DefaultValue);
        }

        public static DefaultSchedule CreateWeekendSchedule(int cameraID, string schedule)
        {
            return new DefaultSchedule(cameraID, DefaultSchedule.DefaultName.Weekend,
                schedule);
        }


        /// <summary>
        /// 96 characters (24 times 4), each one '3'. It is created once and reused by the factories
        /// that take no schedule argument.
        /// </summary>
        public static readonly string DefaultValue = new string('3', 24*4);

        /// <summary>
        /// The factory methods store one of these two names as ScheduleName.
        /// </summary>
        public static class DefaultName
        {
            public const string Weekday = "WEEKDAY DEFAULT";
            public const string Weekend = "WEEKEND DEFAULT";
        }  

		/// <summary>
		/// Calls the internal base constructor implicitly, leaving the camera ID at 0 and the name
		/// and schedule null.
		/// </summary>
		public DefaultSchedule()
		{
		}

		public DefaultSchedule(DefaultSchedule obj) : base(obj)
		{
			m_scheduleName = obj.ScheduleName;
		}

		public DefaultSchedule(int cameraID, string scheduleName, string schedule)
			: base(cameraID, schedule)
		{
			m_scheduleName = scheduleName;
		}

		#endregion
		#region Body
		public string ScheduleName
		{
			get
			{
				return m_scheduleName;
			}
			set
			{
				m_scheduleName = value;
			}
		}
		#endregion
		#region Privates

		private string m_scheduleName;

		#endregion
	}
}
