/*
 * Queries local addresses, tests whether remote hosts answer to ping or TCP connections, and
 * manages persistent Windows routes for the network adapter used for IP cameras. Local addresses
 * come from resolving the host's own DNS entry, filtered to IPv4. Adapter lookups keep Ethernet
 * interfaces and, where camera adapters are wanted, those whose names pass
 * IsIpCameraNetworkNameMatch. SetIPCameraNetworkCardSettings ties these together: it picks the
 * first matching adapter's address and hands it to SetNetworkSettings. SetNetworkSettings builds a
 * /16 route command and runs it through cmd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace BelriMex.Utility
{
    public static class NetworkHelper
    {
        /// <summary>
        /// Tests to see if an address is on this computer
        /// </summary>
        /// <param name="AddressToCheck"></param>
        /// <returns>True/False</returns>
        public static bool IsLocalAddress(string AddressToCheck)
        {
            if (AddressToCheck.Trim().ToLower() == "localhost")
            {
                return true;
            }
            if (AddressToCheck.Trim() == "127.0.0.1")
            {
                return true;
            }
            foreach (String addr in GetAllTCPIPAddresses())
            {
                // This is an exact, untrimmed string comparison against the non-loopback IPv4
                // list, so only IPv4 text in the same form matches.
                if (addr == AddressToCheck)
                {
                    return true;
                }
            }

            return false;

        }

        /// <summary>
        /// Get the TCP-IP address (network address not loopback)
        /// </summary>
        /// <returns></returns>
        public static string GetTCPIPAddress()
        {
            // Resolving an empty host name returns the entries for the local computer.
            IPHostEntry ippe = Dns.GetHostEntry("");
            foreach (IPAddress addr in ippe.AddressList)
            {
                // Returns the first IPv4 address, other than loopback, in the order the resolver
                // lists them. Returns "" if there is none.
                if (!IPAddress.IsLoopback(addr) && addr.AddressFamily == AddressFamily.InterNetwork)
                {
                    return addr.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Gets all of the TCP/IP addresses IPv4 -- does not return loopback
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllTCPIPAddresses()
        {
            return GetAllTCPIPAddresses(false);
        }

        /// <summary>
        /// Gets all of the TCP/IP addresses on this computer IPv4
        /// </summary>
        /// <param name="ReturnLoopback"></param>
        /// <returns></returns>
        public static List<string> GetAllTCPIPAddresses(bool ReturnLoopback)
        {
            List<string> addressList = new List<string>();
            IPHostEntry ippe = Dns.GetHostEntry("");
            foreach (IPAddress addr in ippe.AddressList)
            {
                Boolean returnAddress = true;
                // Non-IPv4 addresses are always left out, whatever ReturnLoopback says.
                if (addr.AddressFamily != AddressFamily.InterNetwork)
                {
                    returnAddress = false;
                }
                if (!ReturnLoopback)
                {
                    if (IPAddress.IsLoopback(addr))
                    {
                        returnAddress = false;
                    }
                }
                if (returnAddress)
                {
                    addressList.Add(addr.ToString());
                }
            }

            return addressList;
        }

        /// <summary>
        /// Returns the netbios name of this computer
        /// </summary>
        /// <returns></returns>
        public static string GetComputerName()
        {
            return System.Environment.MachineName;
        }

        /// <summary>
        /// Gets the DNS name of this computer
        /// </summary>
        /// <returns></returns>
        public static string GetDNSName()
        {
            IPHostEntry ippe = Dns.GetHostEntry("");
            return ippe.HostName;
        }

        /// <summary>
        /// Pings the Address provided for a reply, timeout is set to 1 second, returns status
        /// </summary>
        /// <param name="IPAddress"></param>
        /// <returns></returns>
        public static int PingIPAddress(string IPAddress)
        {
            try
            {
                // Sends a 32-byte zeroed payload with a 1000 ms timeout. DontFragment is set, so a
                // packet too large for a hop reports PacketTooBig instead of being split.
                Ping pinger = new Ping();

                PingOptions options = new PingOptions();
                options.DontFragment = true;
                // Create a buffer of 32 bytes of data to be transmitted.
                byte[] ipData = new byte[32];
                int TimeOut = 1000;
                PingReply reply = pinger.Send(IPAddress, TimeOut, ipData, options);

                // Returns the numeric IPStatus value, where Success is 0. Any exception, such as a
                // host name that cannot be resolved, returns -1 instead.
                int iReplyStatus = Convert.ToInt32(reply.Status);

                return iReplyStatus;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Ping test, you get a separate short and long desc of ping status. 
        /// </summary>
        /// <param name="IPAddress">IPAddress</param>
        /// <param name="shortDesc">Short Text</param>
        /// <param name="longDesc">Long Text</param>
        /// <returns></returns>
        public static int PingIPAddress(string IPAddress, out string shortDesc, out string longDesc)
        {
            try
            {
                Ping pinger = new Ping();

                PingOptions options = new PingOptions();
                options.DontFragment = true;
                // Create a buffer of 32 bytes of data to be transmitted.
                byte[] ipData = new byte[32];
                int TimeOut = 1000;
                PingReply reply = pinger.Send(IPAddress, TimeOut, ipData, options);
                int iReplyStatus = Convert.ToInt32(reply.Status);
                // shortDesc is the enum name, for example "TimedOut". longDesc is the fuller text
                // chosen below.
                shortDesc = reply.Status.ToString();

                switch (reply.Status)
                {
                    case IPStatus.BadDestination:
                        longDesc = "The ICMP echo request failed because the destination IP address cannot receive ICMP echo requests or should never appear in the destination address field of any IP datagram. For example, calling Overload:System.Net.NetworkInformation.Ping.Send and specifying IP address \"000.0.0.0\" returns this status.";
                        break;
                    case IPStatus.BadHeader:
                        longDesc = "The ICMP echo request failed because the header is invalid.";
                        break;
                    case IPStatus.BadOption:
                        longDesc = "The ICMP echo request failed because it contains an invalid option.";
                        break;
                    case IPStatus.BadRoute:
                        longDesc = "The ICMP echo request failed because there is no valid route between the source and destination computers.";
                        break;
                    case IPStatus.DestinationHostUnreachable:
                        longDesc = "The ICMP echo request failed because the destination computer is not reachable.";
                        break;
                    case IPStatus.DestinationNetworkUnreachable:
                        longDesc = "The ICMP echo request failed because the network that contains the destination computer is not reachable.";
                        break;
                    case IPStatus.DestinationPortUnreachable:
                        longDesc = "The ICMP echo request failed because the port on the destination computer is not available.";
                        break;
                    case IPStatus.DestinationProtocolUnreachable:
                        longDesc = "The ICMP echo request failed because the destination computer that is specified in an ICMP echo message is not reachable, because it does not support the packet's protocol.";
                        break;
                    case IPStatus.DestinationScopeMismatch:
                        longDesc = "The ICMP echo request failed because the source address and destination address that are specified in an ICMP echo message are not in the same scope. This is typically caused by a router forwarding a packet using an interface that is outside the scope of the source address. Address scopes (link-local, site-local, and global scope) determine where on the network an address is valid.";
                        break;
                    case IPStatus.DestinationUnreachable:
                        longDesc = "The ICMP echo request failed because the destination computer that is specified in an ICMP echo message is not reachable; the exact cause of problem is unknown.";
                        break;
                    case IPStatus.HardwareError:
                        longDesc = "The ICMP echo request failed because of a hardware error.";
                        break;
                    case IPStatus.IcmpError:
                        longDesc = "The ICMP echo request failed because of an ICMP protocol error.";
                        break;
                    case IPStatus.NoResources:
                        longDesc = "The ICMP echo request failed because of insufficient network resources.";
                        break;
                    case IPStatus.PacketTooBig:
                        longDesc = "The ICMP echo request failed because the packet containing the request is larger than the maximum transmission unit (MTU) of a node (router or gateway) located between the source and destination. The MTU defines the maximum size of a transmittable packet.";
                        break;
                    case IPStatus.ParameterProblem:
                        longDesc = "The ICMP echo request failed because a node (router or gateway) encountered problems while processing the packet header. This is the status if, for example, the header contains invalid field data or an unrecognized option.";
                        break;
                    case IPStatus.SourceQuench:
                        longDesc = "The ICMP echo request failed because the packet was discarded. This occurs when the source computer's output queue has insufficient storage space, or when packets arrive at the destination too quickly to be processed.";
                        break;
                    case IPStatus.Success:
                        longDesc = "The ICMP echo request succeeded; an ICMP echo reply was received. When you get this status code, the other System.Net.NetworkInformation.PingReply properties contain valid data.";
                        break;
                    case IPStatus.TimedOut:
                        longDesc = "The ICMP echo Reply was not received within the allotted time. The default time allowed for replies is 5 seconds.";
                        break;
                    case IPStatus.TimeExceeded:
                        longDesc = "The ICMP echo request failed because its Time to Live (TTL) value reached zero, causing the forwarding node (router or gateway) to discard the packet.";
                        break;
                    case IPStatus.TtlExpired:
                        longDesc = "The ICMP echo request failed because its Time to Live (TTL) value reached zero, causing the forwarding node (router or gateway) to discard the packet.";
                        break;
                    case IPStatus.TtlReassemblyTimeExceeded:
                        longDesc = "The ICMP echo request failed because the packet was divided into fragments for transmission and all of the fragments were not received within the time allotted for reassembly. RFC 2460 (available at www.ietf.org) specifies 60 seconds as the time limit within which all packet fragments must be received.";
                        break;
                    case IPStatus.Unknown:
                        longDesc = "The ICMP echo request failed for an unknown reason.";
                        break;
                    case IPStatus.UnrecognizedNextHeader:
                        longDesc = "The ICMP echo request failed because the Next Header field does not contain a recognized value. The Next Header field indicates the extension header type (if present) or the protocol above the IP layer, for example, TCP or UDP.";
                        break;
                    default:
                        // Any status not listed above reuses the enum name as its long text.
                        longDesc = reply.Status.ToString();
                        break;
                }

                return iReplyStatus;
            }
            catch (Exception ex)
            {
                // On failure both out values hold exception text and the status is -1, so callers
                // can tell a thrown error apart from an IPStatus.
                shortDesc = ex.Message;
                longDesc = ex.ToString();
                return -1;
            }
        }

        /// <summary>
        /// Test the port at the IP Address to see if it is open and responding
        /// </summary>
        /// <param name="IPAddress"></param>
        /// <param name="Port"></param>
        /// <returns></returns>
        public static Boolean PortTest(string IPAddress, int Port)
        {
            bool isOpen = false;

            TcpClient tcpClient = new TcpClient();

            try
            {
                // Connect is synchronous, so this blocks until the connection succeeds or the OS
                // gives up. A refused or unresolvable target raises an exception and yields false.
                tcpClient.Connect(IPAddress, Port);
                if (tcpClient.Connected)
                {
                    isOpen = true;
                }
                else
                {
                    isOpen = false;
                }
            }
            catch
            {
                isOpen = false;
            }
            finally
            {
                // Closed on every path, so each test leaves no connection open.
                tcpClient.Close();
            }
            return isOpen;
        }

        /// <summary>
        /// Finds the first ethernet network card for IP cameras and adds a route command for it
        /// should be used only on network cards for IP cameras only, these network cards are excluded
        /// from being used as outside connections
        /// </summary>
         public static Boolean SetIPCameraNetworkCardSettings(out string IPCameras)
        {
            IPCameras = string.Empty;
            // Only Ethernet adapters whose names pass IsIpCameraNetworkNameMatch are considered.
            var lclNetworkInterface = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && IsIpCameraNetworkNameMatch(n.Name));

            if (lclNetworkInterface.Count() <= 0)
                return false;

            // With several matches, only the first adapter in enumeration order is configured.
            var next = lclNetworkInterface.First();   
            var ipProperties = next.GetIPProperties();
            // Skips 169.254.x.x, the IPv4 link-local range assigned when no address was obtained,
            // so an adapter without a real address counts as having none.
            var unicastAddresses = ipProperties.UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork && !a.Address.ToString().StartsWith("169.254."));
            
            if (unicastAddresses.Count() > 0)
            {
                var address = unicastAddresses.First().Address.ToString();
                IPCameras = address;
                // Adds a persistent route through this address. IPCameras stays empty whenever the
                // method returns false.
                SetNetworkSettings(address, true);
                return true;
            }
                
            return false;
        }

        /// <summary>
        /// Gets a list of network cards names
         /// </summary>
        public static Dictionary<string,string> GetNetworkCardNames()
        {
            var ipCameraAdapterList = new Dictionary<string, string>();
            // Builds a map from each adapter's name to its first usable IPv4 address.
            var lclNetworkInterface = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && IsIpCameraNetworkNameMatch(n.Name));
            
            if (lclNetworkInterface.Count() <= 0)
            {
                //check for just ethernet
                lclNetworkInterface = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            }

            foreach(var nw in lclNetworkInterface)
            {
                var ipProperties = nw.GetIPProperties();
                var unicastAddresses = ipProperties.UnicastAddresses.Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork && !a.Address.ToString().StartsWith("169.254."));
                // Adapters that have only link-local or non-IPv4 addresses are left out of the
                // result.
                if (unicastAddresses.Count() > 0)
                {
                    var address = unicastAddresses.First().Address.ToString();
                    ipCameraAdapterList.Add(nw.Name,address);
                }
            }
           
            return ipCameraAdapterList;
        }
        /// <summary>
        /// Sets the network settings to access ipcameras if true, sets for non-ipcamera access when false
        /// </summary>
        /// <param name="NetworkCardAddress">IP Address of network card</param>
        /// <param name="Enable">Enable true/false</param>
         public static void SetNetworkSettings(string NetworkCardAddress, bool Enable)
        {
            IPAddress parsedAddress;
            // Returns quietly, running no command, for text that is not a valid IPv4 address.
            if (!IPAddress.TryParse(NetworkCardAddress, out parsedAddress) || parsedAddress.AddressFamily != AddressFamily.InterNetwork)
            {
                return;
            }

            string cmd = null;

            string[] netCard = NetworkCardAddress.Split('.');
            string netForCard = netCard[0] + "." + netCard[1] + ".0.0";

            if (Enable)
            {
                cmd = string.Format("route -p ADD {0} MASK 255.255.0.0 {1} metric 1", netForCard, NetworkCardAddress);
            }
            else
            {
                // Deletes the route that the Enable branch adds, matched by the same network, mask
                // and gateway.
                cmd = string.Format("route delete {0} MASK 255.255.0.0 {1}", netForCard, NetworkCardAddress);
            }

            executeProcess(cmd);

        }

        private static void executeProcess(string command)
        {
            // Runs the command through cmd /c in a hidden window.
            System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo("cmd", "/c " + command);

            procStartInfo.UseShellExecute = false;
            procStartInfo.RedirectStandardError = true;
            procStartInfo.RedirectStandardOutput = true;
            procStartInfo.CreateNoWindow = true;

            System.Diagnostics.Process proc = new System.Diagnostics.Process();

            proc.StartInfo = procStartInfo;
            proc.EnableRaisingEvents = false;
            proc.Start();
            // Blocks until the command exits. The exit code is not checked, so callers get no sign
            // of whether the route change worked.
            proc.WaitForExit(); 
        }
        /// <summary>
        /// check the network adapters name for IPCameras
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private static bool IsIpCameraNetworkNameMatch(string name)
        {
            bool isMatch = false;
            // The pattern has no anchors and is matched against the lowercased name. "cam*" means
            // "ca" followed by any number of "m". So any name containing "ip ca" or "ipca"
            // matches, for example "Local IP Camera" or "IPCAM-1".
            isMatch = Regex.IsMatch(name.ToLower(), "ip cam*|ipcam*");

            if (!isMatch)
            {
                // Otherwise the whole name must equal "IP Cameras", ignoring case.
                isMatch = String.Compare(name, "IP Cameras", true) == 0;
            }
            return isMatch;
        }

    }
}
