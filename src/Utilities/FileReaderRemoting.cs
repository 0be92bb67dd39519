/*
 * Serves reads of a file on a remote host through a local cache file: pages of the remote file are
 * fetched over a CommunicationSocket, written to a cache file on disk and then read back through a
 * BinaryReader. Open connects, sizes a per-page table and opens or shares a cache-file handle
 * keyed by the remote file name. Each read first calls TestCacheFilePosition, which fetches the
 * missing pages that cover the read, and then, holding the shared sync event, seats the cache
 * stream at this reader's own offset and reads. A low-priority background thread, started at the
 * first missing page, fills pages ahead of playback. Cache-file names, recorded read offsets,
 * handles and reader counts sit in static CacheFile collections shared by every reader; Close
 * stops the thread and closes the handle once its reader count drops to zero.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace BelriMex.Utilities
{
    public class FileReaderRemoting : IFileReaderInterface
    {
        #region Classes
        /// <summary>
        /// SyncThreadEvent starts signalled, so it works as a lock around every use of the cache
        /// stream. It is one for all readers, as readers of the same remote file share its cache
        /// stream: one reader's page write must not move the position under another's read.
        /// CacheThreadEvent starts unsignalled and gates the background thread.
        /// </summary>
        public class SyncEvents
        {
            /// <summary>
            /// AutoResetEvent lets exactly one waiter through per Set and then resets itself, so
            /// each WaitOne/Set pair in this class works as mutual exclusion across all instances.
            /// </summary>
            static readonly EventWaitHandle s_syncThreadEvent = new AutoResetEvent(true);
            EventWaitHandle m_syncThreadEvent;
            EventWaitHandle m_cacheThreadEvent;

            public SyncEvents()
            {
                m_syncThreadEvent = s_syncThreadEvent;
                // A ManualResetEvent stays set until Reset is called, so once it is set the
                // background thread keeps looping without blocking until ThreadBody or
                // EnableBackgroundCaching resets it.
                m_cacheThreadEvent = new ManualResetEvent(false);
            }

            public EventWaitHandle SyncThreadEvent
            {
                get
                {
                    return m_syncThreadEvent;
                }
            }
            public EventWaitHandle CacheThreadEvent
            {
                get
                {
                    return m_cacheThreadEvent;
                }
            }
        }
        #endregion

        #region FileReaderRemoting Data Members

        /// <summary>
        /// Number of pages the background thread may run ahead of the playback page. With playback
        /// at page 10, ThreadBody pauses once scanPage reaches 111, because 10 + 100 &lt; 111.
        /// </summary>
        private const int CACHE_AHEAD = 100;
        private string m_tempName;
        private string m_fileName = string.Empty;
        private bool m_open;
        private BinaryReader m_fileStream;
        private CommunicationSocket m_fileRemoteStream;
        private string m_remoteAddress;
        /// <summary>
        /// This reader's logical position in the remote file. Because the cache stream may be
        /// shared, every read moves the stream back to this offset before reading.
        /// </summary>
        private uint m_offset;
        private int m_pageSize;
        private long m_fileSize;
        /// <summary>
        /// Page count, computed in Open as fileSize / pageSize + 1. A 10000-byte file with
        /// 4096-byte pages gives 3 pages; an 8192-byte file also gives 3, and the last of these is
        /// empty.
        /// </summary>
        private uint m_cacheSize;
        private byte[] m_buffer;
        /// <summary>
        /// Page the background thread most recently started fetching.
        /// </summary>
        private int m_cacheCursor;
        /// <summary>
        /// Page that holds the most recent read position.
        /// </summary>
        private int m_playbackCursor;
        /// <summary>
        /// When set, ThreadBody moves its scan to m_playbackCursor on its next pass.
        /// </summary>
        private bool m_readCursor;
        /// <summary>
        /// True while background scanning is active; ThreadBody clears it when it pauses.
        /// </summary>
        private bool m_cacheGo;
        /// <summary>
        /// Background caching is allowed; EnableBackgroundCaching controls it.
        /// </summary>
        private bool m_cacheCanGo;
        /// <summary>
        /// One flag per page, set after the page has been written to the cache file. The array
        /// belongs to this instance, so a second reader of the same file fetches again any page it
        /// has not marked itself.
        /// </summary>
        private bool[] m_cacheTable;
        private Thread m_backThread;
        private bool m_signal2stop = false;
        private SyncEvents m_syncEvents;
        /// <summary>
        /// Used only in the constructor's File.Exists check.
        /// </summary>
        private String _cachefileslistpath = string.Format("{0}\\Temp\\cachelist.xml", BelriMex.Utility.DirectorySecurity.DirectoryPath);


        #endregion
        #region  Delegates/EventHandlers
          /// <summary>
          /// Subscribers of OnUpdateFrameState. TestCacheFilePosition invokes them with a
          /// VideoFrameState for every read of one or more bytes.
          /// </summary>
          FrameState fl;
        public event FrameState OnUpdateFrameState
        {
          
            // Subscribing locks this, the same lock GetPage holds, so adding a handler waits while
            // a page fetch is in progress.
            add
            {
                lock (this)
                {
                    fl = (FrameState)
                        Delegate.Combine(fl, value);
                }
            }
            remove
            {
                lock (this)
                {
                    fl = (FrameState)
                        Delegate.Remove(fl, value);
                }
            }
        }
        #endregion
        #region IFileReaderInterface interface imlementation
        public string TempFile
        {

            get
            {
                return m_tempName;
            }
        }

        public void SetRemoteAddress(string address)
        {
            m_remoteAddress = address;
        }

        public bool GetCanRead()
        {
            return CanRead;
        }

        public bool CanRead
        {

            get
            {
                return m_open;
            }
        }

        public long GetLength()
        {
            return Length;
        }

        public long Length
        {

            get
            {
                return m_fileSize;
            }
        }

        /// <summary>
        /// Returns m_offset as it stands after the setter has run.
        /// </summary>
        public uint SetPosition(uint value)
        {
            Position = value;
            return Position;
        }

        public uint GetPosition()
        {
            return Position;
        }

        public uint Position
        {

            get
            {
                return m_offset;
            }
            // Waits for the sync event because the cache stream may be shared. ValidateCacheFile
            // reopens the handle if the last reader closed it. No page is fetched here; the next
            // read does that.
            set
            {
                try
                {
                    m_syncEvents.SyncThreadEvent.WaitOne();
                    ValidateCacheFile();
                    m_fileStream.BaseStream.Position = m_offset = value;
                }
                finally
                {
                    m_syncEvents.SyncThreadEvent.Set();
                }
            }
        }




        /// <summary>
        /// A SeekOrigin.End position counts back from the end: Seek(10, End) on a 1000-byte file
        /// gives offset 990. The stream is then moved under the sync event, as in the Position
        /// setter.
        /// </summary>
        public long Seek(long position, SeekOrigin origin)
        {
            if (origin == SeekOrigin.Begin)
            {
                m_offset = (uint)position;
            }
            else if (origin == SeekOrigin.Current)
            {
                m_offset = (uint)(m_offset + position);
            }
            else if (origin == SeekOrigin.End)
            {
                m_offset = (uint)(m_fileSize - position);
            }
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                ValidateCacheFile();
                m_fileStream.BaseStream.Position = (long)m_offset;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return m_offset;
        }

        public void SetPageSize(int size)
        {
            PageSize = size;
        }

        public int PageSize
        {

            get
            {
                return m_pageSize;
            }
            // Values under 4096 are raised to 4096, so the constructor's 1024 gives 4096. Open
            // computes m_cacheSize and m_cacheTable from the page size in effect when it runs, so
            // the size must be set before Open.
            set
            {
                //Min Page Size Limits the Number of Socket Calls for Small File Reads (i.e. Strings, Small Arrays)
                if (value < 4096) value = 4096;               
                m_buffer = new byte[value];
                m_pageSize = value;
            }

        }

        #endregion

        #region Constructors
        /// <summary>
        /// The first instance creates the static CacheFileCollection; later instances reuse it.
        /// </summary>
        public FileReaderRemoting()
        {
            m_open = false;
            m_offset = 0;
            PageSize = 1024;
            m_cacheSize = 0;
            m_cacheCursor = 0;
            m_playbackCursor = 0;
            m_readCursor = false;
            m_cacheGo = false;
            m_cacheCanGo = true;
            m_signal2stop = false;
            m_syncEvents = new SyncEvents();
            if (CacheFile.CacheFileCollection == null)
            {
                CacheFile.CacheFileCollection = new Dictionary<string, CacheFileParameters>();
                if (File.Exists(_cachefileslistpath))
                {
                    List<CacheFileParameters> lstCacheFiles = new List<CacheFileParameters>();
                    lstCacheFiles.AddRange(CacheFile.CacheFileCollection.Values);
                    
                    foreach (CacheFileParameters cache_file in lstCacheFiles)
                    {
                        if (!CacheFile.CacheFileCollection.ContainsKey(cache_file.VideoFileName))
                        {
                            CacheFile.CacheFileCollection.Add(cache_file.VideoFileName, cache_file);
                        }
                    }                   
                }   

                
            }
            // Called on every construction, before this instance has a file name.
            CacheFile.DeleteCacheFiles();
            // m_fileName is still empty here, so this only generates a GUID-based temp name and
            // does not register it.
            SetCacheFileName();
            string cache_folder = string.Format("{0}\\Temp", BelriMex.Utility.DirectorySecurity.DirectoryPath);
            if (!Directory.Exists(cache_folder))
            {
                Directory.CreateDirectory(cache_folder);
            }
            


            
        }
        #endregion
        #region File Access


        /// <summary>
        /// Connects to m_remoteAddress on port 6323 and opens fileName there; if either step fails
        /// it returns false, disconnecting after a failed open. The address must already be set
        /// with SetRemoteAddress.
        /// </summary>
        public bool Open(string fileName)
        {

            //Open Remote File
            m_fileName = fileName;
            m_fileRemoteStream = new CommunicationSocket();
            if (!m_fileRemoteStream.Connect(m_remoteAddress, 6323))
            {
                return false;
            }
            if (!m_fileRemoteStream.Open(m_fileName))
            {
                m_fileRemoteStream.Disconnect();
                return false;
            }

            //Get Remote File Size
            m_fileSize = m_fileRemoteStream.Length;
            // For example, a 10000-byte file with 4096-byte pages gives 10000 / 4096 + 1 = 3
            // pages, indexed 0 to 2.
            m_cacheSize = (uint)((m_fileSize / m_pageSize) + 1);

            //Initialize Cache Table
            m_cacheTable = new bool[m_cacheSize];
            
            // Get Cache File Path            
            SetCacheFileName();

            //Open Cache File

            try
            {
                // Cache file handles are static and keyed by the remote file name, so a second
                // reader of the same file shares the open handle; Close closes it with the last
                // reader.
                if (CacheFile._file_handles == null)
                {
                    CacheFile._file_handles = new Dictionary<string, FileStream>();
                }
                // After the last reader closes, the handle can no longer be read, so it is
                // reopened from m_tempName and replaces the old entry.
                if (!CacheFile._file_handles.ContainsKey(m_fileName) || !CacheFile._file_handles[m_fileName].CanRead)
                {
                    FileStream fs =
                        File.Open(m_tempName, FileMode.OpenOrCreate, FileAccess.ReadWrite,FileShare.Read);
                    CacheFile._file_handles.Remove(m_fileName);
                    CacheFile._file_handles.Add(m_fileName, fs);
                }
                int readers;
                // TryGetValue leaves readers at 0 when the key is missing, so the first reader
                // stores a count of 1.
                CacheFile._readers.TryGetValue(m_fileName, out readers);
                CacheFile._readers[m_fileName] = readers + 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Closing this BinaryReader also closes the shared FileStream it wraps, which is why
            // Close does so only for the last reader.
            m_fileStream = new BinaryReader(CacheFile._file_handles[m_fileName]);

            //Set State Variables
            m_open = true;
            m_signal2stop = false;
            return m_open;
        }

        /// <summary>
        /// Gives every reader of the same remote file the same cache file, keyed by remote name.
        /// The first caller creates a GUID-named .cache path under Temp and records it with the
        /// file size. An empty name gets a path but no entry.
        /// </summary>
        private void SetCacheFileName()
        {
            CacheFileParameters _cache_file = new CacheFileParameters();
            if (!CacheFile.CacheFileCollection.ContainsKey(m_fileName))
            {
                Guid id = Guid.NewGuid();
                m_tempName = string.Format("{0}\\Temp\\{1}.cache", BelriMex.Utility.DirectorySecurity.DirectoryPath, id);
                _cache_file.VideoFileName = m_fileName;
                _cache_file.Name = m_tempName;
                _cache_file.FileSize = m_fileSize;
                if (m_fileName != "")
                {
                    CacheFile.CacheFileCollection.Add(m_fileName, _cache_file);
                }
            }
            else
            {
                CacheFile.CacheFileCollection.TryGetValue(m_fileName, out _cache_file);
                m_tempName = _cache_file.Name;
            }
        }

        /// <summary>
        /// Sets the stop flag and both events first, so a background thread blocked on either event
        /// wakes. It then aborts the thread and polls every 50 ms while the thread reports Running.
        /// </summary>
        public void Close()
        {

            m_signal2stop = true;
            m_syncEvents.CacheThreadEvent.Set();
            m_syncEvents.SyncThreadEvent.Set();
            //Stop Background Thread
            try
            {
                if (m_backThread != null)
                {
                    m_backThread.Abort();
                    while (m_backThread.ThreadState == ThreadState.Running)
                    {
                        Thread.Sleep(50);
                    }
                }
            }
            catch (ThreadAbortException ex)
            {

            }
            //Close Remote File
            if (m_fileRemoteStream != null)
            {
                m_fileRemoteStream.Close();
                m_fileRemoteStream.Disconnect();
            }
            //Close Cache File, unless another reader still uses it
            if (m_open && m_fileStream != null && --CacheFile._readers[m_fileName] == 0)
            {
                // Closes the shared cache stream; Open and ValidateCacheFile detect this through
                // CanRead and reopen the file.
                m_fileStream.Close();
            }

            //Set State Variables
            m_open = false;
            HardReset();

        }

        public bool IsOpen()
        {
            return m_open;
        }

        /// <summary>
        /// Requires Open, which creates m_cacheTable. The product is formed with 100L so it stays
        /// in long; for example, 3 of 7 pages cached gives 300 / 7 = 42.
        /// </summary>
        public int GetCachePercent()
        {
            int numCachedPages = 0;
            for (int x = 0; x < m_cacheSize; x++)
            {
                if (m_cacheTable[x])
                {
                    numCachedPages++;
                }
            }
            return (int)((numCachedPages * 100L) / m_cacheSize);
        }

        /// <summary>
        /// Signals and closes m_mreEnd when it exists, then clears the field.
        /// </summary>
        private void HardReset()
        {
            if (m_mreEnd != null)
            {
                m_mreEnd.Set();
                m_mreEnd.Close();
                m_mreEnd = null;
            }
        }
        #endregion

        #region Read Methods
        //Reads a Buffer From the Cache File or the Remote File if it is not Cached
        public class ReadParameters
        {
            public EventWaitHandle _mreStart;
            public FileReaderRemoting _this_object;
            public Guid _guid;
            public byte[] _pData;
            public int _offset;
            public int _size;


            /// <summary>
            /// Each instance creates a manual-reset event named by a new GUID string, so every
            /// instance gets its own system-wide event.
            /// </summary>
            public ReadParameters()
            {
                _guid = System.Guid.NewGuid();
                _mreStart = new EventWaitHandle(false, EventResetMode.ManualReset, _guid.ToString());

            }
        }

        EventWaitHandle m_mreEnd;
        int _bytes;
        /// <summary>
        /// Reads synchronously through ReadFromStream, then sets the start event. Here offset is an
        /// index into pData, not a file position.
        /// </summary>
        public int Read(byte[] pData, int offset, int size)
        {
                ReadParameters RP = new ReadParameters();
                RP._mreStart.Reset();
                RP._this_object = this;
                RP._pData = pData;
                RP._offset = offset;
                RP._size = size;

                _bytes = ReadFromStream(RP._pData, RP._offset, RP._size);
                RP._mreStart.Set();
                return _bytes;


        }

        /// <summary>
        /// IsCached tests m_offset rather than offset. On a miss it records the offset and fetches
        /// the covering pages before this method returns 0, so a second call at the same position
        /// reads the data.
        /// </summary>
        public int ReadFromCache(byte[] pData, int offset, int size)
        {
            if (IsCached(offset, size))
            {
                return Read(pData, offset, size);
            }

            return 0;
        }

        private int ReadFromStream(byte[] pData, int offset, int size)
        {
            int numBytes = 0;
            // The offset argument is only an index into pData, so m_offset ends up at old + bytes
            // read.
            
            // The pages must be in the cache file before it is read, so the fetch happens first,
            // outside the sync gate that GetPage takes itself. Inside the gate each read starts
            // at this reader's own offset, as another reader of the file may have moved the
            // shared cache stream since.
            TestCacheFilePosition(size);
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                numBytes = m_fileStream.Read(pData, offset, size);
                // Advanced by the bytes actually read, which can be fewer than size near the end
                // of the file.
                m_offset += (uint)numBytes;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return numBytes;
        }
      
       
                
        public byte ReadByte()
        {
            byte ret;
            // Each typed read ensures the pages for its fixed width are present first, then reads
            // under the sync event at this reader's offset.
            TestCacheFilePosition(1);
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                ret = (byte)m_fileStream.ReadByte();
                m_offset += 1;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return ret;
        }

        public UInt16 ReadUInt16()
        {
            UInt16 ret;
            TestCacheFilePosition(2);
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                // BinaryReader reads little-endian, and the cast keeps the bits, so an Int16 of -1
                // becomes 65535.
                ret = (UInt16)m_fileStream.ReadInt16();
                m_offset += 2;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return ret;
        }

        public UInt32 ReadUInt32()
        {
            UInt32 ret;
            TestCacheFilePosition(4);
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                ret = (UInt32)m_fileStream.ReadInt32();
                m_offset += 4;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return ret;
        }
               
        public Int64 ReadInt64()
        {
            Int64 ret;
            TestCacheFilePosition(sizeof(Int64));
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                ret = m_fileStream.ReadInt64();
                m_offset += sizeof(Int64);
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return ret;
        }
        public string ReadString()
        {
            string ret;
            // With any page size of 4096 or more, 260 bytes gives a spacing of two pages in
            // TestCachePosition: the current page and the next.
            TestCacheFilePosition(260);
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                ret = m_fileStream.ReadString();
                // BinaryReader.ReadString reads a length prefix and then encoded bytes, so the
                // new offset is taken from the stream position.
                m_offset = (uint)m_fileStream.BaseStream.Position;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return ret;
        }

        public byte[] ReadBytes(int count)
        {
            byte[] ret;
            TestCacheFilePosition(count);
            try
            {
                m_syncEvents.SyncThreadEvent.WaitOne();
                m_fileStream.BaseStream.Position = m_offset;
                ret = m_fileStream.ReadBytes(count);
                m_offset+=(uint)count;
            }
            finally
            {
                m_syncEvents.SyncThreadEvent.Set();
            }
            return ret;
        }

        #endregion

        #region Local Cache Methods
        /// <summary>
        /// Tests only the offsets where reads have started, not byte ranges, so a position inside
        /// an earlier read returns false.
        /// </summary>
        public bool IsCached(uint position)
        {
            if (!CacheFile.CacheFileCollection.ContainsKey(m_fileName))
            {
                return false;
            }
            CacheFileParameters _cfp = new CacheFileParameters();
            CacheFile.CacheFileCollection.TryGetValue(m_fileName, out _cfp);
            return _cfp.Offsets.Contains(position);
        }
        /// <summary>
        /// Works from m_offset; offset is not used. A miss records m_offset as seen and fetches the
        /// covering pages synchronously, but still returns false for this call.
        /// </summary>
        public bool IsCached(int offset, int size)
        {
            bool ret = true;
            bool file_cached = CacheFile.CacheFileCollection.ContainsKey(m_fileName);
            CacheFileParameters _cfp = new CacheFileParameters();
            if (file_cached)
            {
                CacheFile.CacheFileCollection.TryGetValue(m_fileName, out _cfp);
                ret = _cfp.Offsets.Contains(m_offset);
                if (!ret)
                {
                    CacheFile.CacheFileCollection.Remove(m_fileName);
                    _cfp.Offsets.Add(m_offset);
                    CacheFile.CacheFileCollection.Add(m_fileName, _cfp);
                }

            }
            if ((!ret)|| !file_cached)
            {

                TestCachePosition(m_offset, (uint)size);

            }

            return (file_cached && ret);
        }

      
    
        /// <summary>
        /// An offset counts as cached once any earlier read started there. A hit skips
        /// TestCachePosition entirely, so the page table is not checked. For example, the first
        /// read at 5000 reports IsCached false and records 5000; a second read at 5000 reports true
        /// and fetches nothing.
        /// </summary>
        private void TestCacheFilePosition(int size)
        {
            // A read of no bytes, such as a stream header of length 0, visits no frame: were its
            // offset recorded, a frame read there later would count as cached and fetch nothing.
            if (size == 0)
            {
                return;
            }
            bool ret = true;
            bool file_cached = CacheFile.CacheFileCollection.ContainsKey(m_fileName);
            CacheFileParameters _cfp = new CacheFileParameters();
            if (file_cached)
            {
                CacheFile.CacheFileCollection.TryGetValue(m_fileName, out _cfp);
                ret = _cfp.Offsets.Contains(m_offset);
                if (!ret)
                {
                    CacheFile.CacheFileCollection.Remove(m_fileName);
                    _cfp.Offsets.Add(m_offset);
                    CacheFile.CacheFileCollection.Add(m_fileName, _cfp);
                }

            }
            if ((!ret)|| !file_cached)
            {             
                TestCachePosition(m_offset, (uint)size);

            }

            if (fl != null)
            {
                VideoFrameState vf = new VideoFrameState();
                // True only when the file is registered and the offset had already been recorded.
                vf.IsCached = (!ret) ? false : file_cached;
                vf.ParentFilePath = m_fileName;
                vf.Offset = m_offset;
                fl.Invoke(vf);
            }
        }
        #region Background Download Operations
        /// <summary>
        /// Example: a read at position 10000 of 300 bytes with 4096-byte pages gives page 2 and
        /// spacing 300 / 4096 + 2 = 2, so pages 2 and 3 are fetched now if missing. The background
        /// thread is woken only when it is idle, allowed, not yet at the last page, and its cursor
        /// is under page + CACHE_AHEAD.
        /// </summary>
        private void TestCachePosition(uint position, uint size)
        {
            int pageNumber = (int)(position / m_pageSize);
            int spacing = (int)((size / m_pageSize) + 2);
            m_playbackCursor = pageNumber;
            if (m_cacheCursor < (pageNumber + CACHE_AHEAD) && (!m_cacheGo) && m_cacheCanGo && (m_cacheCursor<(m_cacheTable.Length-1)))
            {
                m_cacheGo = true;
                m_readCursor = true;
                m_syncEvents.CacheThreadEvent.Set();
            }
            // If playback has passed the background cursor, the thread is told to jump forward to
            // the playback page.
            if (m_playbackCursor > m_cacheCursor)
            {
                m_readCursor = true;
            }
            for (int i = 0; i < spacing; i++)
            {
                int pnum = pageNumber + i;
                // Pages past the last one are skipped, so near the end of the file fewer pages are
                // fetched.
                if (pnum < m_cacheSize)
                {
                    if (!m_cacheTable[pnum])
                    {
                        GetPage(pnum);
                        if (m_backThread == null)
                        {
                            // The background thread is created only when a read first finds a page
                            // missing.
                            StartBackgroundDownload();
                        }
                    }
                }
            }
        }

        private void GetPage(int page)
        {
            
            // Locking this serialises the reader and the background thread, so a page is fetched
            // at most once per instance; the flag is checked again inside the lock.
            lock (this)
            {
                if (m_cacheTable[page])
                    return;
                else
                {

                    if (page == m_cacheSize - 1)
                    {
                        // The last page is shorter: in a 10000-byte file, page 2 requests 10000 -
                        // 8192 = 1808 bytes.
                        uint size = (uint)(m_fileSize - (page * m_pageSize));
                        // Passes the page's starting byte, page * m_pageSize, together with the
                        // page length.
                        m_fileRemoteStream.Read(m_buffer, (page * m_pageSize), size);
                    }
                    else
                    {
                        m_fileRemoteStream.Read(m_buffer, (page * m_pageSize), (uint)m_pageSize);
                    }
                    try
                    {

                        m_syncEvents.SyncThreadEvent.WaitOne();
                        ValidateCacheFile();
                        // The stream may be shared with other readers, so its position is saved
                        // and restored around the write. Readers still re-seat it before every
                        // read.
                        long offset = m_fileStream.BaseStream.Position;
                        m_fileStream.BaseStream.Position = page * m_pageSize;
                        // The whole m_pageSize buffer is written even for the shorter last page,
                        // so the cache file can grow past m_fileSize. Length still reports
                        // m_fileSize.
                        m_fileStream.BaseStream.Write(m_buffer, 0, m_pageSize);
                        m_fileStream.BaseStream.Position = offset;
                        m_fileStream.BaseStream.Flush();
                    }
                    finally
                    {
                        m_syncEvents.SyncThreadEvent.Set();
                    }
                    // The page is marked only after the write and flush, while the lock is still
                    // held.
                    m_cacheTable[page] = true;
                }
            }
        }

        /// <summary>
        /// Called with the sync event held. It reopens the handle if the last reader closed it, and
        /// always wraps a new BinaryReader around the current handle.
        /// </summary>
        private void ValidateCacheFile()
        {
            if (CacheFile._file_handles.ContainsKey(m_fileName) && (!CacheFile._file_handles[m_fileName].CanRead))
            {

                FileStream fs =
                    File.Open(m_tempName, FileMode.OpenOrCreate, FileAccess.ReadWrite,FileShare.Read);
                CacheFile._file_handles.Remove(m_fileName);
                CacheFile._file_handles.Add(m_fileName, fs);
            }
            m_fileStream = new BinaryReader(CacheFile._file_handles[m_fileName]);

            //Set State Variables
            m_open = true;
            m_signal2stop = false;
        }

        /// <summary>
        /// Disabling resets the event, so the background thread blocks at its next WaitOne.
        /// Enabling sets the event and wakes it. This has no effect until a read has started the
        /// thread.
        /// </summary>
        public void EnableBackgroundCaching(bool enable)
        {
            m_cacheCanGo = enable;
            if (m_cacheCanGo == false)
            {
                m_cacheGo = false;
                m_syncEvents.CacheThreadEvent.Reset();
            }
            else
            {
                m_cacheGo = true;
                m_syncEvents.CacheThreadEvent.Set();
            }
        }

        /// <summary>
        /// Runs with the reader instance as data. On each pass it pauses by resetting the event
        /// when scanPage is over CACHE_AHEAD past playback or beyond the last page. It then waits
        /// on the event, jumps to the playback page when asked, fetches scanPage if missing, and
        /// advances by one.
        /// </summary>
        public static void ThreadBody(object data)
        {
            if (data is FileReaderRemoting)
            {
                FileReaderRemoting _this = ((FileReaderRemoting)data);
                int scanPage = 0;
                while (!_this.m_signal2stop)
                {
                    if ((((_this.m_playbackCursor+CACHE_AHEAD) < scanPage) && _this.m_cacheGo) || (scanPage >= _this.m_cacheTable.Length))
                    {
                        _this.m_cacheGo = false;
                        _this.m_syncEvents.CacheThreadEvent.Reset();
                    }
                    _this.m_syncEvents.CacheThreadEvent.WaitOne();
                    if ((_this.m_playbackCursor < _this.m_cacheSize) && _this.m_readCursor)
                    {
                        // After a jump the scan restarts from the page being played, so pages
                        // skipped by a seek are filled only if playback returns to them.
                        scanPage = _this.m_playbackCursor;
                        _this.m_readCursor = false;
                    }

                    if ((scanPage < _this.m_cacheTable.Length) && (!_this.m_cacheTable[scanPage]))
                    {
                        _this.m_cacheCursor = scanPage;
                        try
                        {
                            _this.GetPage(scanPage);
                        }
                        catch (TimeoutException te)
                        {
                            // A timeout from the socket ends the loop by setting the stop flag.
                            _this.m_signal2stop = true;
                        }
                    }
                    scanPage++;

                }
            }
        }

        private void StartBackgroundDownload()
        {
            m_backThread = new Thread(new ParameterizedThreadStart(FileReaderRemoting.ThreadBody));
            // Lowest priority lets foreground reads take precedence over prefetching.
            m_backThread.Priority = ThreadPriority.Lowest;
            m_backThread.Start(this);

        }
        #endregion
        #endregion
      
    }
}
