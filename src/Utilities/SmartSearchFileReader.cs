/*
 * Opens a smart-search index file through either a local or a remote file reader. It checks the
 * file's identifier against the writer's and reads the header counts. Callers then walk the
 * per-file records: ReadNextFilename returns each record's name and the offset of its index block,
 * skipping over the block. ReadIndices later seeks to such an offset to load those indices.
 */
using System;

namespace BelriMex.Utilities
{
	#region Classes

	public class SmartSearchFileReader : IDisposable
	{
		IFileReaderInterface m_reader;

		#region Local Variables
		byte m_nVersion;
		uint m_nTotalFiles;
		uint m_nTotalFrames;
		/// <summary>
		/// Starts true, so Dispose does nothing until Open succeeds. If Open returns false, the
		/// object is never marked open and all counts stay zero.
		/// </summary>
		bool m_bDisposed = true;
		long m_nDataStartPosition;
		#endregion
		#region Constructor

		public SmartSearchFileReader(string strFileName,string remoteServerAddress)
		{
			// Every failure here (bad GUID, short header, open error) closes the reader and is
			// passed on to the caller.
			try
			{
				//if no remote address, use local reader
				if (remoteServerAddress == null)
				{
					m_reader = new FileReader();
				}
				else
				{

					m_reader = new FileReaderRemoting();
					m_reader.SetRemoteAddress(remoteServerAddress);
				}

				if (m_reader.Open(strFileName))
				{
					m_bDisposed = false;
					Guid guid = SmartSearchFileWriter.SmartSearchFileGUID;
					byte[] guidData = guid.ToByteArray();
					byte[] bufferToCheckAgainst = new byte[guidData.Length];


					// The first 16 bytes must match the identifier written by
					// SmartSearchFileWriter, byte for byte.
					if (m_reader.Read(bufferToCheckAgainst, 0, guidData.Length) < guidData.Length)	//check the guid, if failure throw an exception
					{
						throw new InvalidFileException();
					}
					for (short nIndex = 0; nIndex < guidData.Length; nIndex++)
					{
						if (guidData[nIndex] != bufferToCheckAgainst[nIndex])
						{
							throw new InvalidFileException();
						}
					}

					m_nVersion = m_reader.ReadByte();

					m_nTotalFiles = m_reader.ReadUInt32();
					m_nTotalFrames = m_reader.ReadUInt32();
					// Position of the first record, just past the 25-byte header.
					m_nDataStartPosition = m_reader.GetPosition();
				}
			}
			catch (Exception)
			{
				Dispose(true);
				throw;
			}
		}

		#endregion
		#region Public Properties

		public uint TotalFrames
		{
			get
			{
				return m_nTotalFrames;
			}
		}

		public uint TotalFiles
		{
			get
			{
				return m_nTotalFiles;
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Seeks to the given offset and fills the first nCount slots of pIndices, so the array
		/// must hold at least nCount entries. Returns nCount.
		/// </summary>
		public uint ReadIndices(uint[] pIndices, long offset, uint nCount)
		{
			m_reader.Seek(offset, System.IO.SeekOrigin.Begin);
			uint nIndex;
			for (nIndex = 0; nIndex < nCount; nIndex++)
			{
				pIndices[nIndex] = m_reader.ReadUInt32();
			}
			return nIndex;
		}

		public string ReadNextFilename(out uint nFrames, out long offset)
		{
			string strFilename = m_reader.ReadString();
			nFrames = m_reader.ReadUInt32();

			//need offset of next buffer
			offset = m_reader.GetPosition();
			

			// Skips the index block of 4 bytes per frame; for example, nFrames 3 at offset 100
			// moves to 112, the start of the next record.
			m_reader.SetPosition((uint)offset + (nFrames * 4));

			return strFilename;
		}

		public uint ReadNextIndex()
		{
			return m_reader.ReadUInt32();
		}

		public void SetPosition(long nOffset)
		{
			m_reader.SetPosition((uint)nOffset);
		}

		#endregion

		#region Destructor
		~SmartSearchFileReader()
		{
			Dispose(false);
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		#region Private methods

		private void Dispose(bool bCanDisposeManagedResources)
		{
			if (!m_bDisposed)
			{
				m_reader.Close();
				m_bDisposed = true;
			}
		}

		#endregion

		#region Exceptions
		public class InvalidFileException : Exception
		{
			public InvalidFileException() : base("File is not a valid smart search File.")
			{
			}
		}
		#endregion
	}

	#endregion
}
