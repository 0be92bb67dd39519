/*
 * Holds email server settings, per-event on/off flags, per-event recipient addresses, a frequency
 * value, a sending account and a maintenance-mode end date. The copy constructor reads each value
 * through the properties but writes it straight into the fields, so the setters' trimming is not
 * applied again. Maintenance mode counts as on only while the stored date is later than the
 * current UTC time. GetMaintenanceModeOption wraps that date as text in an Option for the
 * "AutoEmail" group.
 */
using System;

namespace BelriMex.SmartCamHvr.Client.Data
{
	/// <summary>
	/// Summary description for EmailSettings.
	/// </summary>
	/// 
	[Serializable()]
	public class EmailSettings
	{
		#region

        /// <summary>
        /// MinValue means no maintenance period is set, since it is never later than the current
        /// time.
        /// </summary>
        private DateTime m_maintenanceModeDate = DateTime.MinValue;

        /// <summary>
        /// Default
        /// </summary>
        public EmailSettings()
        {
        }

		
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="obj"></param>
		public EmailSettings(EmailSettings obj)
		{
			m_EmailServer     = obj.EmailServer;
			m_EmailFrom       = obj.EmailFrom;
			m_EmailPort       = obj.EmailPort;
			m_EmailReply      = obj.EmailReply;
			m_useSSL          = obj.UseSSL;

			// Field and property names differ here: the UPS property is backed by the field named
			// m_onAPC, and the UPS address by m_emailApc.
			m_onAPC           = obj.EmailOnUPS;
			m_onIntel         = obj.EmailOnIntel;
			m_onReboot        = obj.EmailOnReboot;
			m_onSMART         = obj.EmailOnSMART;
			m_onSignalLoss    = obj.EmailOnSignalLoss;

			m_emailSignalLoss = obj.EmailAddressSignalLoss;
			m_emailSMART      = obj.EmailAddressSMART;
			m_emailApc        = obj.EmailAddressUPS;
			m_emailIntel      = obj.EmailAddressIntel;
			m_emailReboot     = obj.EmailAddressReboot;

			m_emailFrequency  = obj.EmailFrequency;

		    m_SendFromAccount = obj.SendFromAccount;
		    m_SendFromPassword = obj.SendFromPassword;

            m_useCustomPort = obj.UseCustomPort;
            m_maintenanceModeDate = obj.MaintenanceModeDate;
            m_maintenanceModeSupported = obj.MaintenanceModeSupported;
        }

	    #endregion 
        #region new methods

        public DateTime MaintenanceModeDate
        {
            get { return m_maintenanceModeDate; }
            set { m_maintenanceModeDate = value; }
        }

        public bool IsInMaintenanceMode()
        {
            // DateTime comparison ignores DateTimeKind, so the stored value is compared as if it
            // were UTC. The default MinValue gives false.
            if (m_maintenanceModeDate > DateTime.UtcNow)
                return true;

            return false;
        }

        public Option GetMaintenanceModeOption()
        {
            var groupName = "AutoEmail";
            var localName = "MaintenanceModeDate";

            // The date is formatted with the parameterless ToString, which uses the current
            // culture. The text therefore differs between machines with different regional
            // settings.
            return new Option(localName, m_maintenanceModeDate.ToString(), groupName);
        }

        public bool MaintenanceModeSupported
        {
            get { return m_maintenanceModeSupported; }
            set { m_maintenanceModeSupported = value; }
        }

        public bool UseCustomPort
        {
            get { return m_useCustomPort; }
            set { m_useCustomPort = value; }
        }

        public String SendFromAccount
        {
            get { return m_SendFromAccount; }
            // Trimmed on set, so a null value throws. The password and all five address setters
            // follow the same rule.
            set { m_SendFromAccount = value.Trim(); }
        }

        public String SendFromPassword
        {
            get { return m_SendFromPassword; }
            set { m_SendFromPassword = value.Trim(); }
        }

        public int EmailFrequency
        {
            get { return m_emailFrequency; }
            set { m_emailFrequency = value; }
        }

        public String EmailAddressSignalLoss
		{
			get{return m_emailSignalLoss;}
			set{m_emailSignalLoss = value.Trim();}
		}

		public String EmailAddressSMART
		{
			get{return m_emailSMART;}
			set{m_emailSMART = value.Trim();}
		}

		public string EmailAddressReboot
		{
			get{return m_emailReboot;}
			set{m_emailReboot = value.Trim();}
		}
	
		public String EmailAddressIntel
		{
			get{return m_emailIntel;}
			set{m_emailIntel = value.Trim();}
		}

		public String EmailAddressUPS
		{
			get{return m_emailApc;}
			set{m_emailApc = value.Trim();}
		}

		public bool EmailOnSignalLoss
		{
			get{return m_onSignalLoss;}
			set{m_onSignalLoss=value;}
		}

		public bool EmailOnUPS
		{
			get{return m_onAPC;}
			set{m_onAPC=value;}
		}

		public bool EmailOnIntel
		{
			get{return m_onIntel;}
			set{m_onIntel=value;}
		}

		public bool EmailOnReboot
		{
			get{return m_onReboot;}
			set{m_onReboot=value;}
		}

		public bool EmailOnSMART
		{
			get{return m_onSMART;}
			set{m_onSMART=value;}
		}

		public String EmailServer
		{
			get{return m_EmailServer;}
			set{m_EmailServer = value;}
		}

		public String EmailPort
		{
			get{return m_EmailPort;}
			set{m_EmailPort = value;}
		}

		public String EmailFrom
		{
			get{return m_EmailFrom;}
			set{m_EmailFrom = value;}
		}

		public String EmailReply
		{
			get{return m_EmailReply;}
			set{m_EmailReply = value;}
		}

		public bool UseSSL
		{
			get{return m_useSSL;}
			set{m_useSSL = value;}
		}
		#endregion 	

		#region -> private data <-

		private String m_EmailServer;
		private String m_EmailPort;
		private String m_EmailFrom;
		private String m_EmailReply;

		private bool m_onAPC;
		private bool m_onIntel;
		private bool m_onReboot;
		private bool m_onSMART;
		private bool m_useSSL;
		private bool m_onSignalLoss;

        private bool m_maintenanceModeSupported;


		private bool m_useCustomPort;
        
		/// <summary>
		/// Recipient addresses start as empty strings, so their getters return a string even when
		/// never set. The server, port, from and reply fields, by contrast, stay null until set.
		/// </summary>
		private String m_emailApc = "";
		private String m_emailIntel = "";
		private String m_emailReboot = "";
		private String m_emailSMART = "";
        private string m_emailSignalLoss = "";
		
		/// <summary>
		/// New instances start at 5; the copy constructor overwrites it with the source's value.
		/// </summary>
		private int m_emailFrequency = 5;	

	    private String m_SendFromAccount = "";
	    private String m_SendFromPassword = "";

		#endregion
	}
}
