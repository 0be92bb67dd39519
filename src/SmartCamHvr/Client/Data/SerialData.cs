/*
 * Stores a text payload together with a COM port number and a DateTime. A copy constructor
 * duplicates all three values.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
	/// <summary>
	/// Summary description for SerialData.
	/// </summary>
	/// 
	[Serializable()]
	public class SerialData{
		#region Constructor


		/// <summary>
		/// Default
		/// </summary>
		public SerialData()
		{
		}


		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="obj"></param>
		public SerialData(SerialData obj)
		{
			m_ComPort=obj.ComPort;
			// DateTime is a value type, so the copy holds its own time stamp.
			m_DateTime=obj.DateTime;
			m_SerialData=obj.Data;
		}
		#endregion
		#region Body
		public int ComPort
		{
			get{return m_ComPort;}
			set{m_ComPort=value;}
		}

		public DateTime DateTime{
			get{return m_DateTime;}
			set{m_DateTime=value;}
		}

		public string Data{
			get{return m_SerialData;}
			set{m_SerialData=value;}
		}
		#endregion
		#region private Variables
		private int m_ComPort;
		private DateTime m_DateTime;
		private string m_SerialData;
		#endregion
	}
}
