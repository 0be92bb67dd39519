/*
 * Holds a PTZ device's ID and name plus its COM port, baud rate, parity, data bits and stop bits.
 * A copy constructor duplicates all seven values.
 */
using System;
namespace BelriMex.SmartCamHvr.Client.Data
{
	/// <summary>
	/// Summary description for PTZType.
	/// </summary>
	/// 
	[Serializable()]
	public class PTZType
	{
		#region

		/// <summary>
		/// Default
		/// </summary>
		public PTZType() { }

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="obj"></param>
		public PTZType(PTZType obj)
		{
			m_PtzID = obj.PtzID;
			m_PtzName = obj.PtzName;
			m_ComPort = obj.ComPort;
			m_BaudRate = obj.BaudRate;
			m_Parity = obj.Parity;
			m_DataBitValue = obj.DataBitValue;
			m_StopBitValue = obj.StopBitValue;
		}
		#endregion 	
		#region -> GETTER and SETTER <-

		public int PtzID
		{
			get{return m_PtzID;}
			set{m_PtzID = value;}
		}

		public String PtzName
		{
			get{return m_PtzName;}
			set{m_PtzName = value;}
		}

		public int ComPort
		{
			get{return m_ComPort;}
			set{m_ComPort = value;}
		}

		/// <summary>
		/// Baud rate and stop bits are decimal rather than int, so a value such as 1.5 stop bits
		/// can be stored.
		/// </summary>
		public decimal BaudRate
		{
			get{return m_BaudRate;}
			set{m_BaudRate = value;}
		}

		/// <summary>
		/// Parity is free text, and nothing in this class checks it.
		/// </summary>
		public String Parity
		{
			get{return m_Parity;}
			set{m_Parity = value;}
		}

		public int DataBitValue
		{
			get{return m_DataBitValue;}
			set{m_DataBitValue = value;}
		}

		public decimal StopBitValue
		{
			get{return m_StopBitValue;}
			set{m_StopBitValue = value;}
		}
		#endregion 	
		#region -> private data <-
		
		private int     m_PtzID;
		private String  m_PtzName;
		private int     m_ComPort;
		private decimal m_BaudRate;
		private String  m_Parity;
		private int     m_DataBitValue;
		private decimal m_StopBitValue;		
		#endregion

	}
}
