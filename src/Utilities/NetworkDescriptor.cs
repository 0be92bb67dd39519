/*
 * Holds one network adapter's settings as public fields; Clean resets them to defaults.
 */
using System.Net;

namespace BelriMex.Utilities
{
	public class NetworkDescriptor
	{
		#region Public methods
		public void Clean()
		{
			isDHCP		= false;
			isAutoDNS	= false;
			description	= "";
			ipAddress	= IPAddress.None;
			ipMask		= IPAddress.None;
			gateway		= IPAddress.None;
			primeDNS	= IPAddress.None;
			altDNS		= IPAddress.None;
			primeWINS	= IPAddress.None;
			altWINS		= IPAddress.None;
		}
		#endregion
		#region Public variables
		public bool	isDHCP;
		public bool	isAutoDNS;
		public string	description = "";
		public IPAddress ipAddress;
		public IPAddress ipMask;
		public IPAddress gateway;
		public IPAddress primeDNS;
		public IPAddress altDNS;
		public IPAddress primeWINS;
		public IPAddress altWINS;
		#endregion
	}
}
