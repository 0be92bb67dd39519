using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelriMex.Utility.Imapi
{
    /// <summary>
    /// Wraps IMAPI2 disc writing. The calls must run in this order: InitialiazeRecorder,
    /// IsCorrectMedia (builds the image), Prepare (sets the root), Add/Remove items, then
    /// StartBurning.
    /// </summary>
    public class CDBurning
    {
        private MsftDiscRecorder2 m_discRecorder;

        private MsftFileSystemImage m_fileSystemImage;

        private MsftDiscFormat2Data m_discFormatData;

        private IFsiDirectoryItem m_rootItem;

        /// <summary>
        /// Guards the abort flags, which both the caller's thread and the progress callback touch.
        /// </summary>
        private Object m_abortLock = new Object();

        private Boolean m_abortPending;

        private Boolean m_abortAttempted;

        public delegate void ProgressDelegate(Int32 position, Int32 remainingTime);

        private ProgressDelegate dg;

        public event ProgressDelegate OnProgress
        {
            // Synchronized accessors serialize subscribe and unsubscribe on this instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                dg += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                dg -= value;
            }
        }

        /// <summary>
        /// Initalize the CD Recorder
        /// </summary>
        /// <param name="letter">letter for CD burner to use, 0 means use first one</param>
        public bool InitialiazeRecorder(char letter)
        {
            MsftDiscMaster2 discMaster = new MsftDiscMaster2Class();

            if (!discMaster.IsSupportedEnvironment)
            {
                return false;
            }

            MsftDiscRecorder2 recorder = null;
            // Stops at the first recorder whose first volume path starts with the letter. When
            // letter is the character '0', not the value zero, it stops at the first recorder.
            foreach (string recorderUniqueID in discMaster)
            {
                recorder = new MsftDiscRecorder2Class();
                recorder.InitializeDiscRecorder(recorderUniqueID);
                String path = (String)recorder.VolumePathNames.GetValue(0);

                // Lowercased so the comparison with Char.ToLower(letter) ignores case. path[0] is
                // the drive letter of a path such as "e:\".
                path = path.ToLower();

                if (letter != '0' && Char.ToLower(letter) == path[0])
                {
                    m_discRecorder = recorder;
                    break;
                }

                if (letter == '0')
                {
                    m_discRecorder = recorder;
                    break;
                }
            }


            return (m_discRecorder != null);
        }

        public void UnInitializeRecorder()
        {
            m_discRecorder = null;
        }

        /// <summary>
        /// Fires off a progress event, for the interface, if subscribed.
        /// </summary>
        void m_discFormatData_Update([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress)
        {
            IDiscFormat2DataEventArgs args = ((IDiscFormat2DataEventArgs)(progress));

            // Sectors written so far in this write, counted from its start LBA.
            Int64 lastWrittenLBA = ((args.LastWrittenLba - args.StartLba));

            // calculate the percentage of sectors written
            Int32 position = 0;
            // Skips a division by zero and keeps the position at 0 until some sectors are written.
            if(lastWrittenLBA > 0 && args.SectorCount > 0)
            {
                // 100L forces 64-bit math before the division. Example: 1200 of 4800 sectors gives
                // 25.
                position = (Int32)(100L * lastWrittenLBA / args.SectorCount);
            }

            if (dg != null)
            {
                dg(position, args.RemainingTime);
            }

            // The cancel is issued from inside the write's own update callback, so it takes effect
            // on the next progress event.
            lock (m_abortLock)
            {
                if (this.m_abortPending) 
                {
                    m_discFormatData.CancelWrite();
                    this.m_abortPending = false;
                    m_abortAttempted = true;
                }
            }
        }

        /// <summary>
        /// Only requests a cancel. After one attempt m_abortAttempted stays true in this class, so
        /// later calls on the same instance do nothing.
        /// </summary>
        public void AbortAsync() 
        {
            lock (m_abortLock)
            {
                if (!this.m_abortAttempted)
                {
                    m_abortPending = true;
                }
            }
        }

        /// <summary>
        /// Gets the free space available on the CD
        /// </summary>
        /// <returns>The amount of free space</returns>
        public uint GetMediaFreeSize()
        {
            uint freeSize = 0;

            if (m_discRecorder == null)
            {
                return freeSize;
            }

            // IsCorrectMedia replaces m_fileSystemImage, so items added before this call are no
            // longer in the image. Call it before Prepare and the Add methods.
            if (IsCorrectMedia() && m_fileSystemImage != null)
            {
                // IMAPI2 media blocks are 2048 bytes, so doubling gives kilobytes. Example: 1000
                // free blocks give 2000.
                freeSize = (uint)m_fileSystemImage.FreeMediaBlocks * 2;
            }

            return freeSize;
        }

        /// <summary>
        /// Adds a folder and all subfolders contents to the FileFolderItem collection
        /// </summary>
        /// <param name="directory"></param>
        /// <returns></returns>
        public bool AddFolderContents(string directory)
        {
            // Lists top-level entries only. Subfolders go in whole through AddFolder. A root entry
            // with the same name is removed first so adding replaces it. Returns at the first
            // failure, and items added before it stay in the image.
            string[] items = Directory.GetFileSystemEntries(directory);

            foreach (string item in items)
            {
                if (Directory.Exists(item))
                {
                    this.RemoveFolder(Path.GetFileName(item));
                    if (!this.AddFolder(item))
                    {
                        return false;
                    }
                }
                else
                {
                    this.RemoveFile(Path.GetFileName(item));
                    if (!this.AddFile(item))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Confirms that there is a media loaded in the recorder drive and that, if it's 
        /// formatted, it's in a format the drive can handle.
        /// </summary>
        /// <returns></returns>
        public bool IsCorrectMedia()
        {
            bool correctMedia = false;

            if (m_discRecorder == null)
            {
                return false;
            }

            try
            {
                // Can we use the media once it's in the recorder?
                m_discFormatData = new MsftDiscFormat2DataClass();
                // An unsupported medium leaves m_discFormatData null, and StartBurning then
                // returns false.
                if (!m_discFormatData.IsCurrentMediaSupported(m_discRecorder))
                {
                    m_discFormatData = null;
                }

                if (m_discFormatData != null)
                {
                    m_fileSystemImage = null;
                    m_discFormatData.Recorder = m_discRecorder;

                    // Get the media type in the recorder
                    IMAPI_MEDIA_PHYSICAL_TYPE mediaType = m_discFormatData.CurrentPhysicalMediaType;
                    // Create a new file system and select a media type
                    m_fileSystemImage = new MsftFileSystemImageClass();
                    m_fileSystemImage.ChooseImageDefaultsForMediaType(mediaType);

                    // If there's an existing session on the disc determine what type it is.
                    if (!m_discFormatData.MediaHeuristicallyBlank)
                    {
                        // For media that are not blank, the last session is imported so the burn
                        // appends a new session instead of starting over.
                        m_fileSystemImage.MultisessionInterfaces = m_discFormatData.MultisessionInterfaces;
                        // Import the last session on the disc so we can 
                        // add new stuff as a new session.
                        m_fileSystemImage.ImportFileSystem();
                    }

                    correctMedia = true;
                }
            }
            catch (COMException)
            {
                // could not open the disc
            }

            // Check to see if there is any room left on the media for more stuff.
            if ((m_fileSystemImage != null) && (m_fileSystemImage.FreeMediaBlocks == 0))
            {
                // A supported medium with no free blocks still counts as not correct.
                correctMedia = false;
            }

            return correctMedia;

        }

        /// <summary>
        /// Eject the media
        /// </summary>
        public void Eject()
        {
            if (m_discRecorder == null)
            {
                return;
            }

            m_discRecorder.EjectMedia();
        }

        /// <summary>
        /// Adds a folder and all of it's contents to the file system collection
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public bool AddFolder(String folder)
        {
            // m_rootItem is only set by Prepare, so adding fails until Prepare has run.
            if (m_rootItem == null)
            {
                return false;
            }
            if (m_fileSystemImage == null)
            {
                return false;
            }

            DirectoryItem di = new DirectoryItem(folder);

            return di.AddToFileSystem(m_rootItem);
        }

        /// <summary>
        /// Removed a folder and it's contents from an existing folder collection
        /// </summary>
        /// <param name="folder"></param>
        public void RemoveFolder(string folder)
        {
            if (m_rootItem == null)
            {
                return;
            }
            if (m_fileSystemImage == null)
            {
                return;
            }

            // A name that is not in the image raises COMException, which is ignored, so removing
            // an absent folder does nothing.
            try
            {
                m_rootItem.RemoveTree(folder);
                m_rootItem.Remove(folder);
            }
            catch (COMException)
            {
                // item doesn't exist, do nothing
            }
        }

        /// <summary>
        /// Adds a file to the file system collection
        /// </summary>
        /// <param name="file"></param>
        public bool AddFile(string file)
        {
            if (m_rootItem == null)
            {
                return false;
            }
            if (m_fileSystemImage == null)
            {
                return false;
            }

            FileItem fi = new FileItem(file);
            return fi.AddToFileSystem(m_rootItem);
        }

        /// <summary>
        /// Removes a file from an existing file system collection
        /// </summary>
        /// <param name="file"></param>
        public void RemoveFile(string file)
        {
            if (m_rootItem == null)
            {
                return;
            }
            if (m_fileSystemImage == null)
            {
                return;
            }

            try
            {
                m_rootItem.Remove(file);
            }
            catch (COMException)
            {
                // item doesn't exist, do nothing
            }
        }

        /// <summary>
        /// Prepeare for burning, create a new FS and set it up
        /// </summary>
        /// <param name="label"> label for the disc </param>
        /// <returns></returns>
        public bool Prepare(string label)
        {
            // Needs the image built by IsCorrectMedia.
            if (m_fileSystemImage == null)
            {
                return false;
            }

            // burn as iso9660 with joliet
            m_fileSystemImage.FileSystemsToCreate = FsiFileSystems.FsiFileSystemISO9660 |
                                                    FsiFileSystems.FsiFileSystemJoliet;

            m_fileSystemImage.VolumeName = label;

            // Add and Remove work on this root until StartBurning clears it.
            m_rootItem = m_fileSystemImage.Root;

            return true;
        }

        /// <summary>
        /// Burns the Disc Image
        /// </summary>
        public bool StartBurning()
        {
            bool burnt = false;

            if (m_discRecorder == null)
            {
                return false;
            }

            if (m_discFormatData == null)
            {
                return false;
            }

            // Held for the whole write. It is released in finally even when the write throws.
            m_discRecorder.AcquireExclusiveAccess(true, "BelriMex");

            m_discFormatData.ClientName = "BelriMex";
            // Leaves the media open so later sessions can be appended.
            m_discFormatData.ForceMediaToBeClosed = false;

            if (!m_discFormatData.MediaHeuristicallyBlank)
            {
                object multiSessions = m_discFormatData.MultisessionInterfaces;
            }

            try
            {
                // Builds the stream from everything added under the root since Prepare.
                System.Runtime.InteropServices.ComTypes.IStream ima = m_fileSystemImage.CreateResultImage().ImageStream;

                // set the dg to the event
                m_discFormatData.Update += new DiscFormat2Data_EventHandler(m_discFormatData_Update);

                // burn disk
                m_discFormatData.Write(ima);
                // Reached only when Write returned without a COMException. Other exception types
                // propagate after the finally block.
                burnt = true;
            }
            catch (COMException)
            {
                // just give up, no device
            }
            finally
            {
                m_discRecorder.ReleaseExclusiveAccess();

                // Cleared after every attempt, so IsCorrectMedia and Prepare must run again before
                // the next burn.
                m_rootItem = null;
                m_fileSystemImage = null;

                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                m_discFormatData.Update -= new DiscFormat2Data_EventHandler(m_discFormatData_Update);
            }

            return burnt;
        }

        /// <summary>
        /// Can burn DVD
        /// </summary>
        /// <returns></returns>
        public static bool IsDVDSupported()
        {
            // Static, and independent of any recorder chosen on an instance. Only the DVD-dash
            // write feature page is checked. It returns true at the first recorder that reports
            // it.
            bool dvdFound = false;

            MsftDiscMaster2 discMaster = new MsftDiscMaster2Class();
            if (!discMaster.IsSupportedEnvironment)
            {
                return false;
            }

            MsftDiscRecorder2 recorder = null;
            foreach (string recorderUniqueID in discMaster)
            {
                recorder = new MsftDiscRecorder2Class();
                recorder.InitializeDiscRecorder(recorderUniqueID);
                foreach (int type in recorder.SupportedFeaturePages)
                {
                    if (type == (int)IMAPI_FEATURE_PAGE_TYPE.IMAPI_FEATURE_PAGE_TYPE_DVD_DASH_WRITE)
                    {
                        dvdFound = true;
                        break;
                    }
                }
                recorder = null;
                if (dvdFound)
                {
                    break;
                }
            }

            return dvdFound;
        }

    }

}
