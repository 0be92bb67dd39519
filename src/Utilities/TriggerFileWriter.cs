using System;
using System.IO;

namespace BelriMex.Utilities
{
	public class TriggerFileWriter : IDisposable
	{
		/// <summary>
		/// Stored as the first 16 bytes of every trigger file; the reader rejects files whose
		/// opening bytes differ.
		/// </summary>
		static readonly Guid m_guid = new Guid( 0x4612c500, 0x2e51, 0x46d1, 0xa1, 0x1b, 0xcf, 0x77, 0x3b, 0x34, 0xcf, 0x5a );

		public static Guid TriggerFileGUID
		{
			get { return m_guid; }
		}

		/// <summary>
		/// The reader uses this to decide the record layout: below 4 there are no records, from 5
		/// on the last I-frame index is present.
		/// </summary>
		const byte m_nVersion = 5;

		BinaryWriter m_writer;
		readonly byte m_nMotionDataWidth;
		readonly byte m_nMotionDataHeight;
		readonly ushort m_nMotionDataBytes;
		readonly ushort m_nFrameSize;
		byte[] m_anMotionBits;

		/// <summary>
		/// BaseRecordSize is size of frame including only the non-extra data
		/// Is is the size taken by the data type, sensor data, timestamp,
		/// motion data width and height, motion data, size, offset and LastIframeIndex
		/// 
		/// If these values are modified, one must update the nSize variable in ReadNextFrame()
		/// Otherwise, we can't read from the trigger file.
		/// 
		/// Also if any of these values change, the version #(5) should be updated
		/// </summary>
		public static ushort BaseRecordSize
		{
			// 4 + 8 + 1 + 1 + 1 + 4 + 4 + 4 = 27 bytes, leaving out the motion bits.
			get { return (ushort)( sizeof( uint ) + sizeof( ulong ) + sizeof( byte ) + sizeof( byte ) + sizeof( byte ) + sizeof( uint ) + sizeof( uint ) + sizeof(uint) ); }
		}

		bool m_bDisposed = true;

		///<summary>
		/// Prepare to write a file
		///</summary>
		///<param name="String strFileName">the name of file to be written</param>
		///<param name="byte nMotionDataWidth">the number of motion areas along width</param>
		///<param name="byte nMotionDataHeight">the number of motion areas along height</param>
		public TriggerFileWriter( String strFileName, byte nMotionDataWidth, byte nMotionDataHeight )
		{
			// FileMode.Create truncates any existing file; FileShare.Read lets a reader open it
			// while frames are still being written.
			m_writer = new BinaryWriter( File.Open( strFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read ) );
			m_bDisposed = false;
			m_nMotionDataWidth = nMotionDataWidth;
			m_nMotionDataHeight = nMotionDataHeight;
			// One bit per grid cell, rounded up to whole bytes: an 8 x 6 grid is 48 bits = 6
			// bytes, a 5 x 5 grid is 25 bits = 4 bytes.
			m_nMotionDataBytes = (ushort)( ( m_nMotionDataWidth * m_nMotionDataHeight + 7 ) / 8 );
			m_anMotionBits = new byte[m_nMotionDataBytes];
			// Every record is exactly this size, which lets the reader seek straight to frame n.
			m_nFrameSize = (ushort)( BaseRecordSize + m_nMotionDataBytes );
            // file ID GUID - 16 bytes
			m_writer.Write( m_guid.ToByteArray(), 0, 16 );
            // version - 1 byte
			m_writer.Write( m_nVersion );
            // frame data size - 2 bytes
			m_writer.Write( m_nFrameSize );
            // motion data size - 2 bytes
            m_writer.Write( m_nMotionDataBytes );
		}

		#region IDisposable Members

		~TriggerFileWriter()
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
				m_writer.Close();
				m_bDisposed = true;
			}
		}

		#endregion

		// trigger data comes in on a per-frame basis
		// nSensorData is one byte per sensor indicating the number of quarter inches of blockage
		// (0=no sensor 1='0' 2='1/4'...254='63.25' 255='64"+')
		// anMotionData contains a list of indexes of motion squares changed (upper left = 0 going across to the right)
		///<summary>
        /// Write the frame data to the file.
		///</summary>
		///<param name="ushort anSensorData">array of sensor data readings</param>
		///<param name="ushort anMotionData">array of motion square indexes within a frame - indexes are 0-based</param>
		///<param name="uint nFrameDataType">Frame Data type</param>
		///<param name="DateTime dtFrame">The filedatetime of frame</param>
        ///<param name="uint nVideoFrameSize">Size of the video frame</param>
        ///<param name="uint nVideoFrameOffset">Offset of the video file_ex frame</param>
        ///<param name="uint nLastIFrameIndex">index of last i frame</param>
        public void WriteTriggerData(ushort[] anSensorData, ushort[] anMotionData, uint nFrameDataType, DateTime dtFrame, uint nVideoFrameSize, uint nVideoFrameOffset, uint nLastIFrameIndex)
        {
			byte nSensorDataValue = 0;
			foreach ( ushort nSensorData in anSensorData ) // Convert the multisensor readings to a single byte
			{
				// Readings are stored plus one so that zero means no sensor; several readings are
				// combined with bitwise OR.
				if ( nSensorData < 255 )
				{
					// in case of failure, or blocked sensors, min value is 1
					nSensorDataValue |= (byte)( nSensorData + 1 );
				}
				else
				{
					// A reading of 255 or more forces the maximum value, and later readings below
					// 255 are ORed into 255.
					nSensorDataValue = 255;
				}
			}
			// Write order must match the order in which the reader reads each field.
			m_writer.Write( nFrameDataType );
			m_writer.Write( dtFrame.ToFileTimeUtc() );
			m_writer.Write( nSensorDataValue );
			m_writer.Write( m_nMotionDataWidth );
			m_writer.Write( m_nMotionDataHeight );
			m_writer.Write( nVideoFrameSize );
			m_writer.Write( nVideoFrameOffset );
			// The buffer is shared by all records, so bits from the previous frame must be cleared
			// first.
			for ( ushort nByte = 0; nByte < m_nMotionDataBytes; nByte++ ) // clear all motion sensor bits
			{
				m_anMotionBits[nByte] = 0;
			}
			if ( anMotionData.Length > 0 )
			{
				ushort nMotionGridSize = (ushort)( m_nMotionDataWidth * m_nMotionDataHeight );
				foreach ( ushort nMotionIndex in anMotionData ) // turn on motion sensor bits
				{
					// Indexes outside the grid are dropped silently.
					if ( nMotionIndex < nMotionGridSize )
					{
						ushort nByteIndex = (ushort)( nMotionIndex / 8 );
						// Cell index 10 sets bit 2 of byte 1.
						ushort nBitIndex = (ushort)( nMotionIndex - nByteIndex * 8 );
						m_anMotionBits[nByteIndex] |= (byte)( 1 << nBitIndex);
					}
				}
			}
			m_writer.Write( m_anMotionBits );
            m_writer.Write(nLastIFrameIndex);
			// Flushing after each record keeps the file readable by a concurrent reader up to the
			// last complete frame.
			m_writer.Flush(); // maintain current state by flushing
		}

        /// <summary>
        /// Shared empty array, so writing an empty frame allocates nothing; it gives a sensor byte
        /// of 0 and all motion bits clear.
        /// </summary>
        static readonly ushort[] m_anEmpty = new ushort[0];
		///<summary>
		/// Convenience method to write an empty chunk of data
		///</summary>
        ///<param name="uint nFrameDataType">Frame Data type</param>
        ///<param name="DateTime dtFrame">The filedatetime of frame</param>
        ///<param name="uint nVideoFrameSize">Size of the video frame</param>
        ///<param name="uint nVideoFrameOffset">Offset of the video file_ex frame</param>
        ///<param name="uint nLastIFrameIndex">index of last i frame</param>
        public void WriteEmptyTriggerData( uint nFrameDataType, DateTime dtFrame, uint nVideoFrameSize, uint nVideoFrameOffset , uint nLastIFrameIndex)
		{
            WriteTriggerData(m_anEmpty, m_anEmpty, nFrameDataType, dtFrame, nVideoFrameSize, nVideoFrameOffset, nLastIFrameIndex);
		}
	}
}
