/*
 * Pairs a camera ID with a schedule string. The copy constructor passes both values to the
 * two-argument constructor.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
	[Serializable]
	public class CameraSchedule
	{
		#region Constructor

		/// <summary>
		/// Internal, so code outside this assembly must supply an ID and a schedule string.
		/// </summary>
		internal CameraSchedule()
		{
		}

		public CameraSchedule(CameraSchedule cameraSchedule): this(cameraSchedule.m_cameraID,
			cameraSchedule.m_schedule)
		{
		}

		public CameraSchedule(int cameraID, string schedule)
		{
			m_cameraID = cameraID;
			m_schedule = schedule;
		}

		#endregion
		#region Body
		public int CameraID
		{
			get
			{
				return m_cameraID;
			}
			set
			{
				m_cameraID = value;
			}
		}

		public string Schedule
		{
			get
			{
				return m_schedule;
			}
			set
			{
				m_schedule = value;
			}
		}
		#endregion
		#region Privates

		private int m_cameraID;
		private string m_schedule;

		#endregion
	}
}
