using System.Management;
using System.Collections.Generic;

namespace BelriMex.Utilities
{
	public class NetworkManagement
	{
		/// <summary>
		/// Queries all adapter configurations afresh on every call and returns the first whose
		/// Description exactly equals the given text. Returns null if none matches.
		/// </summary>
		private ManagementObject getAdapter(string ipAdapter)
		{
			ManagementClass mToAdapter = new ManagementClass("Win32_NetworkAdapterConfiguration");
			ManagementObjectCollection moAdapter = mToAdapter.GetInstances();
			foreach (ManagementObject mCurAdapter in moAdapter)
			{
				if (mCurAdapter["Description"].Equals(ipAdapter))
				{
					return mCurAdapter;
				}
			}
			return null;
		}

		public bool isDHCP(string ipAdapter)
		{
			ManagementObject adapter = getAdapter(ipAdapter);
			if (adapter == null)
				return false;
			else
			{
				bool bDHCP = false;
				try
				{
					// A property that cannot be read, or is not a bool, lands in the catch and
					// leaves the result false.
					bDHCP = (bool)(adapter.GetPropertyValue("DHCPEnabled"));
				}
				catch (System.Exception)
				{
				}
				return bDHCP;
			}
		}

		public bool setDHCP(string ipAdapter)
		{
			ManagementObject adapter = getAdapter(ipAdapter);
			if (adapter == null)
				return false;
			else
			{
				// Here the EnableDHCP return code is cast straight from InvokeMethod's result, and
				// only 0 counts as success. No try block surrounds this call, so WMI errors reach
				// the caller.
				uint ret = (uint)(adapter.InvokeMethod("EnableDHCP", null));
				return (ret == 0);
			}
		}

		public bool setIP(string ipAdapter, string ip_address, string subnet_mask)
		{
			ManagementObject adapter = getAdapter(ipAdapter);
			if (adapter == null)
				return false;
			else
			{
				bool ret = false;
				try
				{
					ManagementBaseObject newIP = adapter.GetMethodParameters("EnableStatic");
					newIP["IPAddress"] = new string[] { ip_address };
					newIP["SubnetMask"] = new string[] { subnet_mask };
					// WMI returns 0 on success, or 1 when a reboot is required; any other code gives false.
					ManagementBaseObject outIP = adapter.InvokeMethod("EnableStatic", newIP, null);
					uint code = (uint)(outIP["ReturnValue"]);
					ret = (code == 0 || code == 1);
				}
				catch (System.Exception)
				{
				}
				return ret;
			}
		}

		public bool setGateway(string ipAdapter, string gateway)
		{
			ManagementObject adapter = getAdapter(ipAdapter);

			if (adapter == null)
				return false;
			else
			{
				bool ret = false;
				int metric = 1;
				try
				{
					ManagementBaseObject newGateway = adapter.GetMethodParameters("SetGateways");
					// A missing or placeholder gateway sends empty arrays, which clears the
					// default gateways. Otherwise exactly one gateway is set with cost metric 1.
					if (gateway == null || gateway == "0.0.0.0" || gateway == "...")
					{
						newGateway["DefaultIPGateway"] = new string[] { };
						newGateway["GatewayCostMetric"] = new int[] { };
					}
					else
					{

						newGateway["DefaultIPGateway"] = new string[] { gateway };
						newGateway["GatewayCostMetric"] = new int[] { metric };
					}
					ManagementBaseObject outGateway = adapter.InvokeMethod("SetGateways", newGateway, null);
					uint code = (uint)(outGateway["ReturnValue"]);
					// Return codes 0 and 1 count as success, as in setIP.
					ret = (code == 0 || code == 1);
				}
				catch (System.Exception)
				{
				}
				return ret;
			}
		}

		public bool setDNS(string ipAdapter, string DNS)
		{
			ManagementObject adapter = getAdapter(ipAdapter);
			if (adapter == null)
				return false;
			else
			{
				bool ret = false;
				try
				{
					ManagementBaseObject newDNS = adapter.GetMethodParameters("SetDNSServerSearchOrder");
                    string[] dnsServers;
                    // Null or empty input yields an empty server list, which clears DNS on the
                    // adapter.
                    if (string.IsNullOrEmpty(DNS))
                    {
                        dnsServers = new string[0];
                    }
                    else
                    {
                        dnsServers = DNS.Split(',');
                    }

                    List<string> list = new List<string>();
                    foreach (string dns in dnsServers)
                    {
                        if (dns != "0.0.0.0" && dns != "...")
                        {
                            list.Add(dns);
                        }
                    }

                    if (list.Count == 0)
                    {
                        newDNS["DNSServerSearchOrder"] = new string[] { };
                    }
                    else
                    {
                        newDNS["DNSServerSearchOrder"] = list.ToArray();
                    }
                    // The WMI return value is not examined; true here only means no exception was
                    // thrown.
                    adapter.InvokeMethod("SetDNSServerSearchOrder", newDNS, null);
					ret = true;
				}
				catch (System.Exception ex)
				{
                    CLogFile.Log(ex.ToString());
				}
				return ret;
			}
		}

		public bool setWINS(string ipAdapter, string priWINS, string secWINS)
		{
			ManagementObject adapter = getAdapter(ipAdapter);
			if (adapter == null)
				return false;
			else
			{
				bool ret = false;
				try
				{
					ManagementBaseObject NewWINS = adapter.GetMethodParameters("SetWINSServer");
					// WINS placeholders become empty strings rather than being omitted from the
					// call.
					if (priWINS == null || priWINS == "0.0.0.0" || priWINS == "...")
					{
						priWINS = "";
					}
					if (secWINS == null || secWINS == "0.0.0.0" || secWINS == "...")
					{
						secWINS = "";
					}
					NewWINS.SetPropertyValue("WINSPrimaryServer", priWINS);
					NewWINS.SetPropertyValue("WINSSecondaryServer", secWINS);
					// The result of SetWINSServer is not inspected, so success means only that the
					// call did not throw.
					ManagementBaseObject outParam = adapter.InvokeMethod("SetWINSServer", NewWINS, null);
                    outParam.ToString();
					ret = true;
				}
				catch (System.Exception)
				{
				}
				return ret;
			}
		}
	}
}
