using System;

namespace BelriMex.Utilities
{
	/// <summary>
	/// Carries a text description and the optional exception for a settings event.
	/// </summary>
	public class PrefsEventArgs : EventArgs
	{
        string m_strInfo;    // Type of error that occurred
        Exception m_e;

        public PrefsEventArgs(string strInfo, Exception e)	// Constructor
        { m_strInfo = strInfo; m_e = e; }

        public string Info       // Get Event Info
        { get { return m_strInfo; } }

        public Exception PrefsException       // Get Exception object that caused this event
        { get { return m_e; } }

	}
}
