using System;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.Diagnostics;
namespace BelriMex.Utility
{
	/// <summary>
	/// This is a class to help convert WCF strings to service channels.  
	/// </summary>
	public static class WcfServiceHelper<T>
	{

		/// <summary>
		/// Uses a WCF string, something like "<a href="http://localhost/webservice/servicename.svc">http://localhost/webservice/servicename.svc</a>" and returns the appropriate <T> service channel
		/// </summary>
		/// <param name="WcfString"></param>
		/// <returns></returns>
		public static T GetWcfChannel(string WcfString)
		{
			// The default is no data-mining timeouts and no proxy.
			return GetWcfChannel(WcfString, false);
		}


		/// <summary>
		/// Uses a WCF string, something like "<a href="http://localhost/webservice/servicename.svc">http://localhost/webservice/servicename.svc</a>" and returns the appropriate <T> service channel
		/// </summary>
		/// <param name="wcfString"></param>
		/// <returns></returns>
		public static T GetWcfChannel(string WcfString, bool isForDataMining)
		{
			// A null proxy means a direct connection.
			return GetWcfChannel(WcfString, isForDataMining, null);
		}

		/// <summary>
		/// Uses a TCP WCF string, something like "<a href="http://localhost/webservice/servicename.svc">http://localhost/webservice/servicename.svc</a>" and returns the appropriate <T> service channel
		/// </summary>
		/// <param name="WcfString"></param>
		/// <returns></returns>
		public static T GetWcfChannel(string WcfString, string proxyServerURL)
		{
			return GetWcfChannel(WcfString, false, proxyServerURL);
		}

		/// <summary>
		/// Uses a TCP WCF string, something like "<a href="http://localhost/webservice/servicename.svc">http://localhost/webservice/servicename.svc</a>" and returns the appropriate <T> service channel
		/// </summary>
		/// <param name="WcfString"></param>
		/// <returns></returns>
		public static T GetWcfChannel(string WcfString, bool isForDataMining, string proxyServerURL)
		{
			// Collapses doubled dots in one pass, so "host..svc" becomes "host.svc", but three
			// dots in a row leave two. A null address throws here.
			WcfString = WcfString.Replace("..", ".");
			Binding binding = null;
			// The scheme check ignores case. Anything other than tcp, net.tcp or http(s) falls
			// through and returns default(T), which is null for an interface contract, without
			// throwing.
			if (WcfString.ToLower().StartsWith("tcp") || WcfString.ToLower().StartsWith("net.tcp"))
			{
				TimeSpan openTimeout = TimeSpan.FromSeconds(30);
				TimeSpan receiveTimeout = TimeSpan.FromMinutes(5);
				TimeSpan sendTimeout = TimeSpan.FromSeconds(45);
				// Data-mining calls get a send timeout of 5 minutes instead of 45 seconds,
				// matching the receive timeout.
				if (isForDataMining)
				{
					sendTimeout = TimeSpan.FromMinutes(5);
				}
				binding = GetNetTcpBinding(openTimeout, receiveTimeout, sendTimeout);
			}
			else if (WcfString.ToLower().StartsWith("http"))
			{
				if (WcfString.ToLower().StartsWith("https"))
				{
					// Inside this branch the flag is always true, so HTTPS addresses get a
					// WSHttpBinding with transport security.
					binding = GetWSHttpBinding(proxyServerURL, WcfString.ToLower().StartsWith("https"));
				}
				else
				{
					// Here the flag is always false, so the certificate setup in
					// GetBasicHTTPBinding is reached only by direct callers.
					binding = GetBasicHTTPBinding(proxyServerURL, WcfString.ToLower().StartsWith("https"));
				}
			}
			else
			{
				// wrong innit? 
				return default(T);
			}


			ChannelFactory<T> myChannelFactory = new ChannelFactory<T>(binding, WcfString);

			// hack - find the operationts and set the channel factory so we can unlimit the max items in an object graph.
			foreach (OperationDescription op in myChannelFactory.Endpoint.Contract.Operations)
			{
				// This has to run before CreateChannel below, because the factory reads the
				// contract description when it opens, and later changes are not applied.
				DataContractSerializerOperationBehavior dataContractBehavior = op.Behaviors.Find<DataContractSerializerOperationBehavior>() as DataContractSerializerOperationBehavior;
				if (dataContractBehavior != null)
				{
					dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue; //Way Up to eliminate arbitrary message size sent from the client to the service
				}
			}
			// A new factory is built on every call and is not kept. The caller owns the returned
			// channel and is responsible for closing it.
			return myChannelFactory.CreateChannel();
		}


		/// <summary>
		/// Uses a WCF string, something like "<a href="http://localhost/webservice/servicename.svc">http://localhost/webservice/servicename.svc</a>" and returns the appropriate <T> service channel
		/// </summary>
		/// <param name="WcfString"></param>
		/// <returns></returns>
		public static T GetWcfDuplexChannel(string WcfString, object callback)
		{
			return GetWcfDuplexChannel(WcfString, callback, false);
		}

		/// <summary>
		/// Uses a WCF string, something like "<a href="http://localhost/webservice/servicename.svc">http://localhost/webservice/servicename.svc</a>" and returns the appropriate <T> service channel
		/// </summary>
		/// <param name="WcfString"></param>
		/// <returns></returns>
		public static T GetWcfDuplexChannel(string WcfString, object callback, bool useShortTimeout)
		{
			WcfString = WcfString.Replace("..", ".");
			Trace.WriteLine("GetWcfDuplexChannel: " + WcfString);

			// why do I need nettcp for this? - so we can shoot straight across networks
			DuplexChannelFactory<T> myChannelFactory = new DuplexChannelFactory<T>(callback, GetNetTcpBinding(useShortTimeout), WcfString);
			// Duplex channels always use net.tcp, whatever scheme the address carries.
			T client = myChannelFactory.CreateChannel();
			return client;
		}


		/// <summary>
		/// Returns a common NetTcpBinding. Use this instead of the BasicHttpBinding for process implementations. 
		/// </summary>
		/// <returns></returns>
		public static NetTcpBinding GetNetTcpBinding()
		{
			return GetNetTcpBinding(false);
		}

		/// <summary>
		/// Returns a common NetTcpBinding. Use this instead of the BasicHttpBinding for process implementations. 
		/// </summary>
		/// <returns></returns>
		public static NetTcpBinding GetNetTcpBinding(bool useShortTimeout)
		{
			TimeSpan openTimeout = TimeSpan.FromSeconds(30);
			TimeSpan receiveTimeout = TimeSpan.FromMinutes(5);
			TimeSpan sendTimeout = TimeSpan.FromSeconds(45);
			// The short profile uses 10 s to open, 1 min to receive and 10 s to send, against the
			// default of 30 s, 5 min and 45 s.
			if (useShortTimeout)
			{
				openTimeout = TimeSpan.FromSeconds(10);
				receiveTimeout = TimeSpan.FromMinutes(1);
				sendTimeout = TimeSpan.FromSeconds(10);
			}

			return GetNetTcpBinding(openTimeout, receiveTimeout, sendTimeout);
		}




		/// <summary>
		/// Returns a common NetTcpBinding. Use this instead of the BasicHttpBinding for process implementations. 
		/// </summary>
		/// <returns></returns>
		public static NetTcpBinding GetNetTcpBinding(TimeSpan openTimeout, TimeSpan receiveTimeout, TimeSpan sendTimeout)
		{
			// Every reader quota is set to int.MaxValue, so message size is limited only by
			// MaxReceivedMessageSize.
			XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas
			{
				MaxArrayLength = int.MaxValue,
				MaxBytesPerRead = int.MaxValue,
				MaxDepth = int.MaxValue,
				MaxNameTableCharCount = int.MaxValue,
				MaxStringContentLength = int.MaxValue
			};

			// No transport or message security is applied. PortSharingEnabled only matters on a
			// listening host, where it needs the Net.TCP port sharing service.
			NetTcpBinding netTcpBinding = new NetTcpBinding(SecurityMode.None)
			{
				ReaderQuotas = quotas,
				PortSharingEnabled = true,
				MaxReceivedMessageSize = 2147483647,
				MaxConnections = 100,
				ListenBacklog = 1000,
				OpenTimeout = openTimeout,
				ReceiveTimeout = receiveTimeout,
				SendTimeout = sendTimeout            
			};
			return netTcpBinding;
		}

		/// <summary>
		/// Returns a common NetHttpBinding. Use this instead of the BasicHttpBinding for process implementations. 
		/// </summary>
		/// <returns></returns>
		public static WSHttpBinding GetWSHttpBinding(string proxyServerURL, bool useHTTPS)
		{
			SecurityMode securityMode = SecurityMode.None;
			if (useHTTPS)
			{
				securityMode = SecurityMode.Transport;
			}
			WSHttpBinding netTcpBinding = new WSHttpBinding(securityMode);

			// The timeouts are 4 min to open, 1 min to close, 8 min to send and 10 min to receive.
			netTcpBinding.OpenTimeout = new TimeSpan(0, 4, 0);
			netTcpBinding.CloseTimeout = new TimeSpan(0, 1, 0);
			netTcpBinding.SendTimeout = new TimeSpan(0, 8, 0);
			netTcpBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
			netTcpBinding.AllowCookies = false;
			// Local addresses skip the configured proxy even when one is given.
			netTcpBinding.BypassProxyOnLocal = true;
			netTcpBinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
			netTcpBinding.MaxBufferPoolSize = 2147483647;
			netTcpBinding.MaxReceivedMessageSize = 2147483647;
			netTcpBinding.MessageEncoding = WSMessageEncoding.Text;
			netTcpBinding.TextEncoding = System.Text.Encoding.UTF8;
			// With the default proxy off and no proxyServerURL, requests go straight to the host.
			netTcpBinding.UseDefaultWebProxy = false;

			XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas
			{
				MaxArrayLength = int.MaxValue,
				MaxBytesPerRead = int.MaxValue,
				MaxDepth = int.MaxValue,
				MaxNameTableCharCount = int.MaxValue,
				MaxStringContentLength = int.MaxValue
			};

			netTcpBinding.ReaderQuotas = quotas;
			if (!string.IsNullOrEmpty(proxyServerURL))
			{
				// The value must be an absolute URI, or the Uri constructor throws.
				netTcpBinding.ProxyAddress = new Uri(proxyServerURL);
				netTcpBinding.UseDefaultWebProxy = false;
			}

			return netTcpBinding;
		}

		/// <summary>
		/// Returns a common BasicHTTPBinding. Use this instead of the BasicHttpBinding for process implementations.  This is also Workflow friendly. Some message contracts won't work in the web service world.
		/// </summary>
		/// <returns></returns>
		public static BasicHttpBinding GetBasicHTTPBinding(string proxyServerURL)
		{
			// This overload always builds a plain HTTP binding with no security.
			return GetBasicHTTPBinding(proxyServerURL, false);
		}

		/// <summary>
		/// Returns a common BasicHTTPBinding. Use this instead of the BasicHttpBinding for process implementations.  This is also Workflow friendly. Some message contracts won't work in the web service world.
		/// </summary>
		/// <returns></returns>
		public static BasicHttpBinding GetBasicHTTPBinding(string proxyServerURL, bool useHTTPS)
		{
			BasicHttpSecurityMode securityMode = BasicHttpSecurityMode.None;
			if (useHTTPS)
			{
				securityMode = BasicHttpSecurityMode.Transport;
			}
			BasicHttpBinding basicHttpBinding = new BasicHttpBinding(securityMode);
			if (useHTTPS)
			{
				basicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
				// With HTTPS the client must present a certificate, and the caller has to supply
				// it on the factory's credentials.
				basicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
			}

			basicHttpBinding.OpenTimeout = new TimeSpan(0, 4, 0);
			basicHttpBinding.CloseTimeout = new TimeSpan(0, 1, 0);
			basicHttpBinding.SendTimeout = new TimeSpan(0, 8, 0);
			basicHttpBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
			basicHttpBinding.AllowCookies = false;
			basicHttpBinding.BypassProxyOnLocal = true;
			basicHttpBinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
			// Buffered transfer requires MaxBufferSize to equal MaxReceivedMessageSize, so keep
			// these two in step.
			basicHttpBinding.MaxBufferSize = int.MaxValue;
			basicHttpBinding.MaxBufferPoolSize = int.MaxValue;
			basicHttpBinding.MaxReceivedMessageSize = Int32.MaxValue;
			basicHttpBinding.MessageEncoding = WSMessageEncoding.Text;
			basicHttpBinding.TextEncoding = System.Text.Encoding.UTF8;
			basicHttpBinding.TransferMode = TransferMode.Buffered;
			basicHttpBinding.UseDefaultWebProxy = false;

			XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas
			{
				MaxArrayLength = int.MaxValue,
				MaxBytesPerRead = int.MaxValue,
				MaxDepth = int.MaxValue,
				MaxNameTableCharCount = int.MaxValue,
				MaxStringContentLength = int.MaxValue
			};

			basicHttpBinding.ReaderQuotas = quotas;
			if (!string.IsNullOrEmpty(proxyServerURL))
			{
				basicHttpBinding.ProxyAddress = new Uri(proxyServerURL);
				basicHttpBinding.UseDefaultWebProxy = false;
			}

			return basicHttpBinding;
		}




	}
}
