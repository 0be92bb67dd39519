/*
 * Writes the smart-search index file. The file is a 25-byte header (16-byte identifier, 1-byte
 * version, 4-byte total files, 4-byte total frames) followed by one record per video file: its
 * name, an index count, then that many 4-byte frame indices. The constructor writes the header
 * immediately and WriteSmartSearchData appends records in call order. WriteTotalFiles and
 * WriteTotalFrames patch the header counts in place. SmartSearchFileReader checks this identifier
 * and parses the same layout.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace BelriMex.Utilities
{

	#region Classes
	///file structure
	/////////////////headerstart//////////////////
	///HeaderGUID//////////////////
	///Version//////////////////
	///TotalFilesInFile///////////////
	///TotalFramesInFile////////////
	//////////////////headerend///////////////////
	///Filename length///////////////
	///Filename//////////
	///NumberOfIndices//////////(N)
	///DataIndex1/////////(4 bytes)
	///DataIndex2////////
	///.
	///.
	///.
	///DataIndexN////////
	///////////////////////////////////////////
	///Filename length///////////////
	///Filename//////////
	///NumberOfIndices/////////(M)
	///DataIndex1/////////(4 bytes)
	///DataIndex2////////
	///.
	///.
	///.
	///DataIndexM////////
	/// and so on....
	///
	///
	public class SmartSearchFileWriter : IDisposable
	{
		#region Local Constants
		/// <summary>
		/// Shared with SmartSearchFileReader through SmartSearchFileGUID; changing it makes
		/// existing files fail the reader's header check.
		/// </summary>
		static readonly Guid m_guid = new Guid(0x169695C9, 0x7316, 0x49F9, 0xB6, 0xF3, 0x13, 0x58, 0x42, 0x20, 0xBB, 0xDD);
		const byte m_nVersion = 1;		
		#endregion
		#region Local Variables
		System.IO.BinaryWriter m_writer;
		#endregion
		#region Constructor

		public SmartSearchFileWriter(string strSmartSearchFileName, uint nTotalFiles, uint nTotalFrames)
		{
			// FileMode.Create truncates any existing file. m_bDisposed turns false only after the
			// open succeeds, so a failed open leaves Dispose a no-op.
			m_writer = new System.IO.BinaryWriter(System.IO.File.Open(strSmartSearchFileName, FileMode.Create));
			m_bDisposed = false;
			m_writer.Write(SmartSearchFileGUID.ToByteArray(), 0, 16);
			m_writer.Write(m_nVersion);
			m_writer.Write(nTotalFiles);
			m_writer.Write(nTotalFrames);
		}

		#endregion

		#region Public properties
		public static Guid SmartSearchFileGUID
		{
			get
			{
				return m_guid;
			}
		}

		public static UInt16 BaseRecordSize
		{
			get
			{
				// 16 identifier bytes, plus 1 version byte, plus two 4-byte counts, gives 25.
				return 25;
			}
		}
		#endregion

		#region Methods
		public void WriteSmartSearchData(string strFilename, uint nNumberOfFrames, uint[] anFrameIndices)
		{
			long nCurPosition = m_writer.BaseStream.Position;	//save off current position before we start writing stuff
			m_writer.Write(strFilename);
			// Reads anFrameIndices[0] unconditionally, so the array needs at least one element.
			// For indices {40, 80} this writes a count of 3, then 0, 40, 80; with {0, 40} it
			// writes a count of 2 and the indices unchanged.
			if (anFrameIndices[0] != 0)	//if the first index isn't zero then...
			{
				//add an extra frame index up front
				m_writer.Write((nNumberOfFrames + 1));
				//for the first one, they need to request zero
				m_writer.Write((Int32)0);
				
			}
			else 
			{
				m_writer.Write(nNumberOfFrames);
			}
			for (uint nIndex = 0; nIndex < nNumberOfFrames; nIndex++)
			{
				m_writer.Write(anFrameIndices[nIndex]);
			}

			long nNewPosition = m_writer.BaseStream.Position;
		}

		public void WriteTotalFiles(uint nTotalFiles)
		{
			// Seeks to 25 - 4 - 4 = 17, the total-files field. The stream is left just past that
			// field, so these patch calls belong after the last record is written.
			m_writer.Seek(BaseRecordSize - sizeof(Int32) - sizeof(Int32), SeekOrigin.Begin);
			m_writer.Write(nTotalFiles);
		}

		public void WriteTotalFrames(uint nTotalFrames)
		{
			// Seeks to 25 - 4 = 21, the total-frames field, at the end of the header.
			m_writer.Seek(BaseRecordSize - Marshal.SizeOf(typeof(Int32)), SeekOrigin.Begin);
			m_writer.Write(nTotalFrames);
		}
		#endregion

		#region Destructor
		~SmartSearchFileWriter()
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

		#region Private Methods
		private void Dispose(bool bCanDisposeManagedResources)
		{
			if (!m_bDisposed)
			{
				m_writer.Close();
				m_bDisposed = true;
			}
		}
		#endregion
		
		#region Local Variables
		bool m_bDisposed = true;
		#endregion
    }
	#endregion
}

#region Helper Classes

/// <summary>
/// Plain holder for a frame's cache flag, parent file path and offset; nothing in this class sets
/// or reads the values.
/// </summary>
public class VideoFrameState
{

	#region Public properties
	public bool IsCached
    { get; set; }

	public string ParentFilePath
    { get; set; }

	public UInt32 Offset
    { get; set; }
	#endregion
	#region Constructors

	public VideoFrameState()
    {

    }
	#endregion
}

#endregion
