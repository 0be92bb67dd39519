using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BelriMex.Utilities
{
    /// <summary>
    /// Implements a client of a remote replay server
    /// </summary>
    internal class CommunicationSocket
    {
        /// <summary>
        /// Every request, and the open response, is exactly this many bytes (256). A file name
        /// therefore fits only if its ASCII form is at most 252 bytes.
        /// </summary>
        private const int BUFFER_SIZE = 16 * 16;
        /// <summary>
        /// Milliseconds allowed for each wait inside Read.
        /// </summary>
        private const int NETWORK_TIMEOUT = 5000;

        private const int REPLAY_OPEN_COMMAND = 1;
        private const int REPLAY_READ_COMMAND = 2;
        private const int REPLAY_CLOSE_COMMAND = 3;

        /// <summary>
        /// For every command the server answers 1 for success and 2 for failure.
        /// </summary>
        private const int REPLAY_OPEN_SUCCESS = 1;
        private const int REPLAY_OPEN_FAILED = 2;

        private const int REPLAY_CLOSE_SUCCESS = 1;
        private const int REPLAY_CLOSE_FAILED = 2;

        private const int REPLAY_READ_SUCCESS = 1;
        private const int REPLAY_READ_FAILED = 2;

        private TcpClient m_socket;
        /// <summary>
        /// Taken with TryEnter, so a second concurrent Read fails at once instead of waiting.
        /// </summary>
        private Object processingRequestCriticalSection = new Object();

        /// <summary>
        /// Initializes the object
        /// </summary>
        public CommunicationSocket()
        {
            Trace.WriteLine("CommunicationSocket created");
        }

        /// <summary>
        /// Shuts down the communication
        /// </summary>
        ~CommunicationSocket()
        {
            // Runs at finalization so the connection is dropped even if the owner never calls
            // Disconnect.
            Disconnect();
            Trace.WriteLine("CommunicationSocket destroyed");
        }

        /// <summary>
        /// Connects to a remote server
        /// </summary>
        /// <param name="ip">the IP address of the remote server</param>
        /// <param name="port">the port on which the remote server is listening</param>
        /// <returns>true on success, false on failure</returns>
        public bool Connect(string ip, int port)
        {
            // validate parameters
            System.Net.IPAddress tmp = null;
            // Only literal IP addresses are accepted; a host name throws. Connection failures, by
            // contrast, are logged and reported as false.
            if (string.IsNullOrEmpty(ip) || !IPAddress.TryParse(ip, out tmp))
            {
                throw new System.ArgumentException("Invalid IP address", "ip");
            }
            try
            {
                // attempt to open a connection to the remote server at the given IP and port
                m_socket = new TcpClient(ip, port);
            }
            catch (Exception e)
            {
                CLogFile.Log(e);
                m_socket = null;
            }
            // indicate if this operation was a success or not
            if (m_socket != null)
            {
                Trace.WriteLine(string.Format("CommunicationSocket connected to {0}:{1}", ip, port));
            }
            return (m_socket != null);
        }


        /// <summary>
        /// Shuts down communication with a remote server
        /// </summary>
        public void Disconnect()
        {
            // close the socket, if it is open
            if (m_socket != null)
            {
                // The reference is cleared even when the socket is already disconnected, so every
                // later call requires a new Connect.
                if (m_socket.Connected)
                {
                    m_socket.Client.Close();
                    m_socket.Close();
                }
                m_socket = null;
            }
            Trace.WriteLine("CommunicationSocket disconnected");
        }

        /// <summary>
        /// Opens a media file
        /// </summary>
        /// <param name="fileName">The media file name</param>
        /// <returns>true on success, false on failure</returns>
        public bool Open(string fileName)
        {
            // An empty name is rejected with the same exception type as null.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }
            if (m_socket == null || !m_socket.Connected)
            {
                throw new ApplicationException("You must Connect() before you Open()");
            }
            bool rc = false;
            byte[] request = new byte[BUFFER_SIZE];
            try
            {
                // prepare the command with the file name
                BitConverter.GetBytes(REPLAY_OPEN_COMMAND).CopyTo(request, 0);
                // The name follows the 4-byte command code, and the rest of the frame stays zero.
                // Characters outside ASCII are sent as '?'. A name longer than 252 bytes makes the
                // copy throw, and Open returns false.
                ASCIIEncoding.ASCII.GetBytes(fileName).CopyTo(request, 4);

                // send the command to the server
                NetworkStream stream = m_socket.GetStream();
                stream.Write(request, 0, BUFFER_SIZE);

                // get and process the response
                Array.Clear(request, 0, BUFFER_SIZE);
                int received = 0;
                while (received < BUFFER_SIZE)
                {
                    int part = stream.Read(request, received, BUFFER_SIZE - received);
                    if (part == 0)
                    {
                        throw new System.IO.IOException("The server closed the connection");
                    }
                    received += part;
                }
                // The response holds a 32-bit status at offset 0 and the 32-bit file length at
                // offset 4.
                rc = (BitConverter.ToInt32(request, 0) == REPLAY_OPEN_SUCCESS);
                if (rc)
                {
                    // Length changes only on success, so a failed Open leaves the previous value.
                    Length = BitConverter.ToUInt32(request, 4);
                }
            }
            catch (Exception e)
            {
                CLogFile.Log(e);
                rc = false;
            }
            Trace.WriteLineIf(rc, "CommunicationSocket opened " + fileName);
            return rc;
        }

        /// <summary>
        /// Reads a specific amount of data from a media file, at an offset into the file.
        /// If the amount read is less than requested, no more data is available.
        /// </summary>
        /// <param name="buffer">The block to copy the data into</param>
        /// <param name="offset">the number of bytes from the beginning of the file to start the read</param>
        /// <param name="size">the number of bytes to read from the media file</param>
        /// <returns>The actual number of bytes read from the file (at most buffer.Length)</returns>
        public int Read(byte[] buffer, long offset, uint size)
        {
            if (m_socket == null || !m_socket.Connected)
            {
                throw new ApplicationException("You must Connect() before you Read()");
            }
            // continue if the semaphore is available
            if (Monitor.TryEnter(processingRequestCriticalSection) == false)
            {
                throw new ApplicationException("You may only read one block of data at a time");
            }
            int numBytesRead = 0;
            try
            {
                // prepare and send a read request which includes the offset and size requested
                byte[] request = new byte[BUFFER_SIZE];
                BitConverter.GetBytes(REPLAY_READ_COMMAND).CopyTo(request, 0);
                BitConverter.GetBytes(offset).CopyTo(request, 4);
                BitConverter.GetBytes(size).CopyTo(request, 8);
                NetworkStream stream = m_socket.GetStream();
                stream.Write(request, 0, BUFFER_SIZE);

                // get the read-request header (the number of bytes available for reading) without blocking
                IAsyncResult asyncResult = null;
                // The reply header is 8 bytes. Only the first 4, the number of bytes that follow,
                // are used.
                byte[] asyncBuffer = new byte[8];
                var totalRead = 0;
                // A stream read may return fewer bytes than asked for, so reading repeats until
                // all 8 header bytes are in. Any timeout or error returns 0.
                do
                {
                    try
                    {
                        asyncResult = stream.BeginRead(asyncBuffer, totalRead, asyncBuffer.Length - totalRead, null, null);
                        if (asyncResult.AsyncWaitHandle.WaitOne(NETWORK_TIMEOUT, false))
                        {
                            int headerPart = stream.EndRead(asyncResult);
                            if (headerPart == 0)
                            {
                                throw new System.IO.IOException("The server closed the connection");
                            }
                            totalRead += headerPart;
                        }
                        else
                        {
                            stream.Close();
                            throw new TimeoutException("The server stopped responding");
                        }
                    }
                    catch (Exception e)
                    {
                        CLogFile.Log("Exception caught in CommunicationSocket.Read(): " + e.Message);
                        return 0;
                    }
                } while (totalRead < asyncBuffer.Length);

                // parse the response for the amount available
                uint available = BitConverter.ToUInt32(asyncBuffer, 0);
                // A reply larger than the caller's buffer throws OverflowException. That exception
                // is not caught here, so it reaches the caller after the lock is released.
                numBytesRead = (int)available;

                // don't read more than we have space for in our buffer
                if (numBytesRead > int.MaxValue || numBytesRead > buffer.Length)
                {
                    throw new OverflowException();
                }

                // get the buffer without blocking
                var totalNumBytesRead = 0;
                // The body is written to the start of the caller's buffer. On an error the count
                // received so far is returned.
                do
                {
                    try
                    {
                        asyncResult = stream.BeginRead(buffer, totalNumBytesRead, numBytesRead - totalNumBytesRead, null, null);
                        if (asyncResult.AsyncWaitHandle.WaitOne(NETWORK_TIMEOUT, false))
                        {
                            int bodyPart = stream.EndRead(asyncResult);
                            if (bodyPart == 0)
                            {
                                throw new System.IO.IOException("The server closed the connection");
                            }
                            totalNumBytesRead += bodyPart;
                        }
                        else
                        {
                            // Closing the stream abandons the pending read, and the connection
                            // cannot be used for further requests.
                            stream.Close();
                            throw new TimeoutException("The server stopped responding");
                        }
                    }
                    catch (Exception e)
                    {
                        CLogFile.Log("Exception caught in CommunicationSocket.Read(): " + e.Message);
                        return totalNumBytesRead;
                    }
                } while (totalNumBytesRead < numBytesRead);
            }
            finally
            {
                Monitor.Exit(processingRequestCriticalSection);
            }
            return numBytesRead;
        }


        /// <summary>
        /// Closes the read file
        /// </summary>
        public void Close()
        {
            // Does nothing when there is no connection. Write failures are only logged.
            if (m_socket == null || !m_socket.Connected)
            {
                return;
            }
            Trace.WriteLine("CommunicationSocket closing current file");
            byte[] request = new byte[BUFFER_SIZE];
            BitConverter.GetBytes(REPLAY_CLOSE_COMMAND).CopyTo(request, 0);
            try
            {
                // no response expected
                m_socket.GetStream().Write(request, 0, BUFFER_SIZE);
            }
            catch (Exception e)
            {
                CLogFile.Log(e);
            }
        }


        /// <summary>
        /// Length of the opened file, valid only after Open() returns true
        /// </summary>
        public uint Length { get; private set; }
    }

}
