/*
 * Holds one alarm trigger's settings: an ID, four camera numbers, a normally-closed flag, two time
 * limits, an alarm name, an email start and end time, a recipient address and a frequency. The
 * copy constructor copies all thirteen values.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
	/// <summary>
	/// Summary description for Trigger.
	/// </summary>
	/// 
	[Serializable()]
	public class Trigger
	{
		public Trigger() { }

		public Trigger(Trigger obj)
		{
			m_ID = obj.ID;
			m_Camera1 = obj.Camera1;
			m_Camera2 = obj.Camera2;
			m_Camera3 = obj.Camera3;
			m_Camera4 = obj.Camera4;
			m_NormallyClosed = obj.NormallyClosed;
			m_MaxAlarmTime = obj.MaxAlarmTime;
			m_AlarmName = obj.AlarmName;
			m_EmailStart = obj.EmailStart;
			m_EmailEnd = obj.EmailEnd;
			m_ToAddress = obj.ToAddress;
			m_Frequency = obj.Frequency;
			m_MaxTime = obj.MaxTime;
		}

		#region GETTER & SETTER

		public int ID
		{
			get{return m_ID;}
			set{m_ID = value;}
		}

		/// <summary>
		/// The camera slots, Frequency and MaxTime are short, so only values from -32768 to 32767
		/// fit, and assigning an int to them needs a cast.
		/// </summary>
		public short Camera1
		{
			get{return m_Camera1;}
			set{m_Camera1 = value;}
		}

		public short Camera2
		{
			get{return m_Camera2;}
			set{m_Camera2 = value;}
		}

		public short Camera3
		{
			get{return m_Camera3;}
			set{m_Camera3 = value;}
		}

		public short Camera4
		{
			get{return m_Camera4;}
			set{m_Camera4 = value;}
		}

		public bool NormallyClosed
		{
			get{return m_NormallyClosed;}
			set{m_NormallyClosed = value;}
		}

		public int MaxAlarmTime
		{
			get{return m_MaxAlarmTime;}
			set{m_MaxAlarmTime = value;}
		}

		public String AlarmName
		{
			get{return m_AlarmName;}
			set{m_AlarmName = value;}
		}

		/// <summary>
		/// EmailStart and EmailEnd are DateTime.MinValue until they are set.
		/// </summary>
		public DateTime EmailStart
		{
			get{return m_EmailStart;}
			set{m_EmailStart = value;}
		}

		public DateTime EmailEnd
		{
			get{return m_EmailEnd;}
			set{m_EmailEnd = value;}
		}

		public String ToAddress
		{
			get{return m_ToAddress;}
			set{m_ToAddress = value;}
		}

		public short Frequency
		{
			get{return m_Frequency;}
			set{m_Frequency = value;}
		}

		public short MaxTime
		{
			get{return m_MaxTime;}
			set{m_MaxTime = value;}
		}
		#endregion

		#region PRIVATE VARIABLE
		/// <summary>
		/// The backing fields are public, so callers can read or change them directly as well as
		/// through the properties. Both routes reach the same storage.
		/// </summary>
		public int m_ID;
		public short m_Camera1;
		public short m_Camera2;
		public short m_Camera3;
		public short m_Camera4;
		public bool m_NormallyClosed;
		public int m_MaxAlarmTime;
		public String m_AlarmName;
		public DateTime m_EmailStart;
		public DateTime m_EmailEnd;
		public String m_ToAddress;
		public short m_Frequency;
		public short m_MaxTime;
		#endregion
	}
}
