/*
 * Describes the setup of one COM port: its description, enabled flag, four camera numbers, line
 * settings, a terminal number and a use type. Unlike PTZType, the baud rate, parity, data bits and
 * stop bits are all kept as strings, and no conversion or check is done here. The copy constructor
 * duplicates all thirteen values.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
	/// <summary>
	/// Summary description for SerialDataType.
	/// </summary>
	/// 
	[Serializable()]
	public class SerialDataType
	{
		#region

		/// <summary>
		/// Default
		/// </summary>
		public SerialDataType() { }

		
		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="obj"></param>
		public SerialDataType(SerialDataType obj)
		{
			m_ComPort            = obj.ComPort;
			m_Description        = obj.Description;
			m_bEnabled           = obj.Enabled;
			m_Camera1            = obj.Camera1;
			m_Camera2            = obj.Camera2;
			m_Camera3            = obj.Camera3;
			m_Camera4            = obj.Camera4;
			m_BaudRate           = obj.BaudRate;
			m_Parity             = obj.Parity;
			m_DataBitValue       = obj.DataBitValue;
			m_StopBitValue       = obj.StopBitValue;
		    // TerminalNumber is text as well, while ComPortUseType is a plain int with no range
		    // check.
		    m_terminalNumber = obj.TerminalNumber;
		    m_comPortUseType = obj.ComPortUseType;
		}
		#endregion 	
		#region -> GETTER and SETTER <-

		public int ComPort
		{
			get{return m_ComPort;}
			set{m_ComPort=value;}
		}

		public String Description
		{
			get{return m_Description;}
			set{m_Description=value;}
		}

		public bool Enabled
		{
			get{return m_bEnabled;}
			set{m_bEnabled=value;}
		}

		/// <summary>
		/// The four camera slots are independent ints, and any slot left unset stays 0.
		/// </summary>
		public int Camera1
		{
			get{return m_Camera1;}
			set{m_Camera1=value;}
		}

		public int Camera2
		{
			get{return m_Camera2;}
			set{m_Camera2=value;}
		}

		public int Camera3
		{
			get{return m_Camera3;}
			set{m_Camera3=value;}
		}

		public int Camera4
		{
			get{return m_Camera4;}
			set{m_Camera4=value;}
		}

		public String BaudRate
		{
			get{return m_BaudRate;}
			set{m_BaudRate=value;}
		}

		public String Parity
		{
			get{return m_Parity;}
			set{m_Parity=value;}
		}

		public String DataBitValue
		{
			get{return m_DataBitValue;}
			set{m_DataBitValue=value;}
		}

		public String StopBitValue
		{
			get{return m_StopBitValue;}
			set{m_StopBitValue=value;}
		}

        public String TerminalNumber
        {
            get { return m_terminalNumber; }
            set { m_terminalNumber = value; }
        }

        public int ComPortUseType
        {
            get { return m_comPortUseType; }
            set { m_comPortUseType = value; }
        }

		#endregion 	
		#region -> private data <-

		private int    m_ComPort;
		private String m_Description;
		/// <summary>
		/// Defaults to false, so a new instance is disabled until Enabled is set.
		/// </summary>
		private bool   m_bEnabled;
		private int    m_Camera1;
		private int    m_Camera2;
		private int    m_Camera3;
		private int    m_Camera4;
		private String m_BaudRate;
		private String m_Parity;
		private String m_DataBitValue;
		private String m_StopBitValue;
        private String m_terminalNumber;
        private int    m_comPortUseType;
		#endregion
	}
}
