/*
 * Reads trigger files produced by TriggerFileWriter, either from a local file or through a remote
 * reader. The constructor opens the file, checks the leading GUID and reads the version, record
 * size and motion byte count, then remembers where the fixed-size frame records begin. Frames
 * derives the record count from the file length. ReadFrame seeks to one record and ReadNextFrame
 * parses it field by field in the writer's order. Dispose and the finalizer close the underlying
 * reader at most once.
 */
using System;
using System.IO;

namespace BelriMex.Utilities
{
	public class TriggerFileReader : IDisposable
	{
		public class InvalidFileException : Exception
		{
			public InvalidFileException( )
			: base( "File is not a valid Trigger File." )
			{ }
		}

		IFileReaderInterface m_reader;
		/// <summary>
		/// Starts true so that Dispose and the finalizer do nothing when Open fails and there is
		/// nothing to close.
		/// </summary>
		bool m_bDisposed = true;
		string _lastProcessedFilename = string.Empty;
		byte m_nVersion;
		ushort m_nMotionDataBytes;
		ushort m_nFrameSize = 0;
		long m_nFrameStartPosition;

		public TriggerFileReader( String strFileName, string remoteServerAddress )
		{
			try
			{
				_lastProcessedFilename = strFileName;
				if ( remoteServerAddress == null )
				{
					m_reader = new FileReader();
				}
				else
				{
					m_reader = new FileReaderRemoting();
					m_reader.SetRemoteAddress( remoteServerAddress );
					m_reader.SetPageSize( 4096 );
				}
				if ( !m_reader.Open( strFileName ) )
				{
					throw new Exception( string.Format( "File Not Found: {0}", _lastProcessedFilename ) );
				}
				// Cleared only after Open succeeds, so a header check that throws later still
				// leaves the open reader closable by the finalizer.
				m_bDisposed = false;

				// check the header of the file
				Guid gStored = TriggerFileWriter.TriggerFileGUID;
				byte[] anGuid = gStored.ToByteArray();
				byte[] anFileGuid = new byte[anGuid.Length];
				// A file shorter than the 16-byte GUID is rejected before the byte-by-byte
				// comparison.
				if ( m_reader.Read( anFileGuid, 0, anGuid.Length ) < anGuid.Length )
				{
					throw new InvalidFileException();
				}
				for ( short nByte = 0; nByte < anGuid.Length; nByte++ )
				{
					if ( anGuid[nByte] != anFileGuid[nByte] )
					{
						throw new InvalidFileException();
					}
				}

				// read header information
				m_nVersion = m_reader.ReadByte();
				m_nFrameSize = m_reader.ReadUInt16();
				// The writer's header is a 16-byte GUID, a 1-byte version, a 2-byte record size
				// and a 2-byte motion byte count, so records start at offset 21.
				m_nMotionDataBytes = m_reader.ReadUInt16();

				// calculate offset to start of frame records
				m_nFrameStartPosition = m_reader.GetPosition();
			}
			catch (Exception ex)
			{
				CLogFile.Log(ex);
				// Every failure, including an invalid header, is logged and rethrown with this
				// message and the original exception as the inner one.
				throw new Exception(string.Format("Cannot Find the File: {0}", _lastProcessedFilename), ex);
			}
		}

		public uint Frames
		{
			get
			{
				uint nFrames = 0;
				try
				{
					if (m_reader.GetCanRead())
					{
						// Recomputed on each call from the current length, and integer division
						// drops a partial trailing record. For an 8x8 grid the motion bytes are 8
						// and the record is 27+8=35, so a 126-byte file gives (126-21)/35=3. A
						// zero record size throws and is wrapped.
						nFrames = (uint)((m_reader.GetLength() - m_nFrameStartPosition) / m_nFrameSize);
					}
				}
				catch (Exception ex)
				{
					throw new Exception(string.Format("Invalid FrameSize. \r\n Cannot Calculate number of Frames for File: {0}", _lastProcessedFilename), ex);
					// bad frame size value
				}
				return nFrames;
			}
		}

		public ushort MotionDataBytes
		{
			get { return m_nMotionDataBytes; }
		}


		public class TriggerFileRecord
		{
			uint m_nFrameType;
			DateTime m_dtFrame;
			byte m_nSensorData;
			byte m_nMotionDataWidth;
			byte m_nMotionDataHeight;
			byte[] m_anMotionData;
			uint m_nVideoFrameSize;
			uint m_nVideoFrameOffset;
			uint m_nLastIFrameIndex;

			/// <summary>
			/// The empty record returned on every failure path, so the out value is never null; its
			/// motion data is a zero-length array.
			/// </summary>
			public TriggerFileRecord( )
			{
				m_dtFrame = new DateTime();
				m_anMotionData = new byte[0];
			}
			public TriggerFileRecord(
				uint nFrameType, DateTime dtFrame, byte nSensorData, byte nMotionDataWidth, byte nMotionDataHeight,
				byte[] anMotionData, uint nVideoFrameSize, uint nVideoFrameOffset, uint nLastIFrameIndex )
			{
				m_nFrameType = nFrameType;
				m_dtFrame = dtFrame;
				m_nSensorData = nSensorData;
				m_nMotionDataWidth = nMotionDataWidth;
				m_nMotionDataHeight = nMotionDataHeight;
				m_anMotionData = anMotionData;
				m_nVideoFrameSize = nVideoFrameSize;
				m_nVideoFrameOffset = nVideoFrameOffset;
				m_nLastIFrameIndex = nLastIFrameIndex;
			}
			public uint FrameType { get { return m_nFrameType; } }
			public DateTime FrameTime { get { return m_dtFrame; } }
			public byte SensorData { get { return m_nSensorData; } }
			public byte MotionDataWidth { get { return m_nMotionDataWidth; } }
			public byte MotionDataHeight { get { return m_nMotionDataHeight; } }
			public byte[] MotionData { get { return m_anMotionData; } }
			public uint VideoFrameSize { get { return m_nVideoFrameSize; } }
			public uint VideoFrameOffset { get { return m_nVideoFrameOffset; } }
			public uint LastIFrameIndex
			{
				get { return m_nLastIFrameIndex; }
			}
		}

		public bool ReadNextFrame( out TriggerFileRecord record )
		{
			bool bRV = false;

			// check for early version
			if ( m_nVersion < 4 )
			{
				record = new TriggerFileRecord();
				return bRV;
				// there is no framedata saved in this version file.  Trying to read this file will cause crash
			}
			// Any exception while reading returns false with an empty record, and the stream stays
			// wherever the failed read left it.
			try
			{
				// read base size + motion data bytes
				int nReadSize = (int)TriggerFileWriter.BaseRecordSize + m_nMotionDataBytes;
				uint nFrameDataType = m_reader.ReadUInt32();
				// The timestamp is stored as UTC FILETIME ticks.
				DateTime dtFrame = DateTime.FromFileTimeUtc( m_reader.ReadInt64() );
				byte nSensorData = m_reader.ReadByte();
				byte nMotionDataWidth = m_reader.ReadByte();
				byte nMotionDataHeight = m_reader.ReadByte();
				uint nFrameSize = m_reader.ReadUInt32();
				uint dwFrameOffset = m_reader.ReadUInt32();
				byte[] anMotionData = m_reader.ReadBytes( m_nMotionDataBytes );
                uint nLastIFrameIndex = 0;
				// Only version 5 and later store the last I-frame index; older records leave it 0.
				if ( m_nVersion >= 5 )
				{
                    nLastIFrameIndex = m_reader.ReadUInt32();
				}
                // When the header's record size equals base size plus motion bytes, as the writer
                // produces, this seek moves by zero.
                m_reader.Seek( (int)(m_nFrameSize - nReadSize), SeekOrigin.Current ); // skip any other frame data
                record = new TriggerFileRecord( 
					nFrameDataType, 
					dtFrame, 
					nSensorData, 
					nMotionDataWidth, 
					nMotionDataHeight, 
					anMotionData, 
					nFrameSize, 
					dwFrameOffset,
					nLastIFrameIndex );
				bRV = true;
			}
			catch
			{
				// bad record format; return empty record
				record = new TriggerFileRecord();
			}
			return bRV;
		}

		public bool ReadFrame( uint nFrame, out TriggerFileRecord record )
		{
			// Indexes at or past the current count return false without seeking.
			if ( nFrame >= this.Frames )
			{
				record = new TriggerFileRecord();
				return false;
			}
			// Record 2 with a 35-byte record size starts at 21+2*35=91.
			m_reader.Seek( m_nFrameStartPosition + nFrame * m_nFrameSize, SeekOrigin.Begin );
			return ReadNextFrame( out record );
		}
		#region IDisposable methods

		~TriggerFileReader()
		{
			Dispose( false );
		}

		///<summary>
		/// close the t-file
		///</summary>
		public void Dispose()
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}


		void Dispose( bool bCanDisposeManagedResources )
		{
			if ( !m_bDisposed )
			{
				// The flag keeps an explicit Dispose followed by the finalizer from closing the
				// reader twice.
				m_reader.Close();
				m_bDisposed = true;
			}
		}
		#endregion
	}
}
