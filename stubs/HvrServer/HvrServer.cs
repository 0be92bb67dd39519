// Stand-in for the recorder (HVR) server that DaldeLix's server mode talks to. It serves one
// folder of recordings and one users file, on the loopback addresses only:
// - .NET Remoting on port 6330: RemoteUserManager and RemoteVideoPlaybackManager (Managers.cs);
// - the file server on port 6323 that Utilities/CommunicationSocket.cs reads (OPEN, READ, CLOSE),
//   which opens only files inside the recordings folder.
// Usage: mono HvrServer.exe <recordings folder> <users file>
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;

namespace HvrServer
{
    static class HvrServer
    {
        // The player reads the files itself for 127.0.0.1 and through port 6323 for any other
        // address, so both are served; on Linux a socket bound to one loopback address does not
        // accept connections to another.
        static readonly string[] Addresses = { "127.0.0.1", "127.0.0.2" };
        const int RemotingPort = 6330;
        const int FilePort = 6323;
        const int RequestSize = 256;

        static string root;

        static int Main(string[] args)
        {
            if (args.Length != 2 || !Directory.Exists(args[0]) || !File.Exists(args[1]))
            {
                Console.Error.WriteLine("Usage: mono HvrServer.exe <recordings folder> <users file>");
                return 2;
            }
            root = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
            RemotingServices.Marshal(new RemoteUserManager(Path.GetFullPath(args[1])), "RemoteUserManager");
            RemotingServices.Marshal(new RemoteVideoPlaybackManager(root), "RemoteVideoPlaybackManager");
            foreach (string address in Addresses)
            {
                Hashtable properties = new Hashtable();
                properties["name"] = "tcp " + address;
                properties["port"] = RemotingPort;
                properties["bindTo"] = address;
                properties["machineName"] = address;
                ChannelServices.RegisterChannel(new TcpServerChannel(properties, null), false);

                TcpListener listener = new TcpListener(IPAddress.Parse(address), FilePort);
                listener.Start();
                Thread accept = new Thread(() => Accept(listener));
                accept.IsBackground = true;
                accept.Start();
                Console.WriteLine("Serving {0} on {1}:{2} (Remoting) and {1}:{3} (files)", root, address, RemotingPort, FilePort);
            }
            Console.WriteLine("Ready");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static void Accept(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread serve = new Thread(() => Serve(client));
                serve.IsBackground = true;
                serve.Start();
            }
        }

        /// <summary>
        /// One connection reads one file: 256-byte requests with the command at byte 0.
        /// </summary>
        static void Serve(TcpClient client)
        {
            FileStream file = null;
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    byte[] request = new byte[RequestSize];
                    while (ReadFully(stream, request, RequestSize))
                    {
                        switch (BitConverter.ToInt32(request, 0))
                        {
                            case 1: // OPEN: ASCII path from byte 4 -> status (1 ok, 2 failed), length
                                if (file != null)
                                {
                                    file.Dispose();
                                }
                                file = OpenInFolder(Encoding.ASCII.GetString(request, 4, RequestSize - 4).TrimEnd('\0'));
                                byte[] reply = new byte[RequestSize];
                                BitConverter.GetBytes(file != null ? 1 : 2).CopyTo(reply, 0);
                                BitConverter.GetBytes(file != null ? (uint)file.Length : 0).CopyTo(reply, 4);
                                stream.Write(reply, 0, reply.Length);
                                break;
                            case 2: // READ: offset at 4, size at 8 -> count, 4 unused bytes, data
                                byte[] data = new byte[BitConverter.ToUInt32(request, 8)];
                                int count = 0;
                                if (file != null)
                                {
                                    file.Position = BitConverter.ToUInt32(request, 4);
                                    count = file.Read(data, 0, data.Length);
                                }
                                byte[] header = new byte[8];
                                BitConverter.GetBytes(count).CopyTo(header, 0);
                                stream.Write(header, 0, header.Length);
                                stream.Write(data, 0, count);
                                break;
                            case 3: // CLOSE: no reply
                                if (file != null)
                                {
                                    file.Dispose();
                                    file = null;
                                }
                                break;
                            default:
                                return;
                        }
                    }
                }
            }
            catch (IOException)
            {
                // the player dropped the connection
            }
            finally
            {
                if (file != null)
                {
                    file.Dispose();
                }
            }
        }

        /// <summary>
        /// The file at path when it lies inside the recordings folder; null otherwise.
        /// </summary>
        static FileStream OpenInFolder(string path)
        {
            try
            {
                string full = Path.GetFullPath(path);
                if (full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal) && File.Exists(full))
                {
                    return new FileStream(full, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
            }
            catch (Exception)
            {
                // a name that is no path, or a file that cannot be read, fails the OPEN
            }
            return null;
        }

        static bool ReadFully(NetworkStream stream, byte[] buffer, int size)
        {
            int count = 0;
            int read;
            while (count < size && (read = stream.Read(buffer, count, size - count)) > 0)
            {
                count += read;
            }
            return count == size;
        }
    }
}
