using System;
using BelriMex.Utilities;
using System.IO;

namespace BelriMex.Utilities
{
	/// <summary>
	/// Creates a wrapper for a file stream
	/// </summary>
	public class FileReader : IFileReaderInterface
	{
		private string m_fileName;
		private bool m_open;
		private BinaryReader m_fileStream;
		private uint m_offset;

		private FrameState m_updateFrameState;
		public event FrameState OnUpdateFrameState
		{
			add { m_updateFrameState += value; }
			remove { m_updateFrameState -= value; }
		}
		
		/// <summary>
		/// Uses defaults from parent class
		/// </summary>
		public FileReader()
		{
			m_open = false;
			m_offset = 0;
		}

		/// <summary>
		/// Opens file
		/// </summary>
		/// <param name="fileName">Name of file</param>
		/// <returns>success</returns>
		public bool Open(string fileName)
		{
			m_fileName = fileName;
			// The file is opened with ReadWrite sharing so that it can be read while another
			// process is still writing it. A missing file throws here and is not caught.
			m_fileStream = new BinaryReader(File.Open(m_fileName, 
                FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
			m_open = true;
			return m_open;
		}

		/// <summary>
		/// Closes file
		/// </summary>
		public void Close()
		{
            // It is safe to call Close before Open or twice. m_open is cleared in any case.
            if (m_fileStream != null)
            {
			    m_fileStream.Close();
            }
			m_open = false;
		}

		/// <summary>
		/// Returns if file has been opened
		/// </summary>
		/// <returns>if file open or not</returns>
		public bool IsOpen()
		{
			return m_open;
		}

		/// <summary>
		/// Returns if position/range is in cache or not
		/// </summary>
		/// <param name="position">Position</param>
		/// <returns>If position/range is in cache</returns>
        // always true
		public bool IsCached(uint position)
        {
			return true;
        }


        public bool CanRead
        {
            get
            {
                if (m_fileStream == null)
                    return false;

                return m_fileStream.BaseStream.CanRead;
            }
        }

        public bool GetCanRead()
        {
            return CanRead;
        }


        public long Length
        {
            get
            {
                return (m_fileStream.BaseStream.Length);
            }
        }

        public long GetLength()
        {
            return Length;
        }


        /// <summary>
        /// Values are cast to uint, so positions above 4 GB cannot be shown correctly. The setter
        /// also stores the value in m_offset.
        /// </summary>
        public uint Position
        {
            get
            {
                return (uint) m_fileStream.BaseStream.Position;
            }
            set
            {
                m_fileStream.BaseStream.Position = m_offset = value;
            }
        }

        public uint SetPosition(uint value)
        {
            Position = value;
            return Position;
        }

        public uint GetPosition()
        {
            return Position;
        }

        /// <summary>
		/// Read data from cached version of file
		/// </summary>
		/// <param name="pData">Array that will become data</param>
		/// <param name="offset">Offset in the array to start</param>
		/// <param name="size">Amount of data to grab</param>
		/// <returns>Number of bytes read</returns>
        public int ReadFromCache(byte[] pData, int offset, int size)
        {
            int result = 0;

            result = m_fileStream.Read(pData, offset, size);
            return result;
        }

        /// <summary>
        /// Read data from the real file (not cached)
        /// </summary>
        /// <param name="pData">Array that will become data</param>
        /// <param name="offset">Offset in the array to start</param>
        /// <param name="size">Amount of data to grab</param>
        /// <returns>Number of bytes read</returns>
        // SAME as ReadFromCache
        public int Read(byte[] pData, int offset, int size)
        {
            int result = 0;

            result = m_fileStream.Read(pData, offset, size);
            return result;
        }

		/// <summary>
		/// Change position of file
		/// </summary>
		/// <param name="position">Offset to start</param>
		/// <param name="origin">Origin to move from</param>
		/// <returns>New file position</returns>
		public long Seek(long position, SeekOrigin origin)
		{
			return m_fileStream.BaseStream.Seek(position, origin);
		}

        public byte ReadByte()
        {
            return m_fileStream.ReadByte();
        }

        public ushort ReadUInt16()
        {
            // The value is read signed and cast to ushort, which gives the same bits as an
            // unsigned read.
            return (ushort)m_fileStream.ReadInt16();
        }

        public uint ReadUInt32()
        {
            return m_fileStream.ReadUInt32();
        }

        public Int64 ReadInt64()
        {
            return m_fileStream.ReadInt64();
        }

        public string ReadString()
        {
            return m_fileStream.ReadString();
        }

        public byte[] ReadBytes(int count)
        {
            return m_fileStream.ReadBytes(count);
        }

        public void SetPageSize(int size)
        {
            // no place to set at this time
        }

        public void SetRemoteAddress(string address)
        {
            // not implemented for this class
        }

        public void EnableBackgroundCaching(bool enable)
        {
            // not implemented for this class
        }
	}
}
