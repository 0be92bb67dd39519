// Stand-in for the IMAPI2 / IMAPI2FS COM interop types (Windows' disc burning and disc file
// system image APIs) that src/Utility/Imapi/CDBurning.cs and its event files use. No package
// registry serves that interop, and the COM servers behind it need Windows and a disc drive,
// neither of which exists here. This stand-in finds no drive: the disc master reports an
// unsupported environment and lists no recorders, the data format supports no media, and every
// member that would need a drive or the COM server throws COMException, which is what the
// callers catch. Only the types and members that src/ uses are declared.
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace BelriMex.Utility.Imapi
{
    internal static class ImapiStandIn
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        public static COMException Unavailable()
        {
            return new COMException("IMAPI2 is not available: there is no disc drive and no Windows COM here", E_FAIL);
        }
    }

    public enum IMAPI_MEDIA_PHYSICAL_TYPE
    {
        IMAPI_MEDIA_TYPE_UNKNOWN = 0
    }

    public enum IMAPI_FEATURE_PAGE_TYPE
    {
        IMAPI_FEATURE_PAGE_TYPE_DVD_DASH_WRITE = 0x2f
    }

    [Flags]
    public enum FsiFileSystems
    {
        FsiFileSystemISO9660 = 1,
        FsiFileSystemJoliet = 2
    }

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void DiscFormat2TrackAtOnce_EventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress);

    /// <summary>
    /// The runtime would build these providers to connect a COM event source. There are no COM
    /// objects here, so none can be built.
    /// </summary>
    internal sealed class DiscFormat2Data_EventProvider : DiscFormat2Data_Event
    {
        public DiscFormat2Data_EventProvider(object pointContainer)
        {
            throw ImapiStandIn.Unavailable();
        }

        public event DiscFormat2Data_EventHandler Update;
    }

    internal sealed class DiscFormat2Erase_EventProvider : DiscFormat2Erase_Event
    {
        public DiscFormat2Erase_EventProvider(object pointContainer)
        {
            throw ImapiStandIn.Unavailable();
        }

        public event DiscFormat2Erase_EventHandler Update;
    }

    internal sealed class DiscFormat2RawCD_EventProvider : DiscFormat2RawCD_Event
    {
        public DiscFormat2RawCD_EventProvider(object pointContainer)
        {
            throw ImapiStandIn.Unavailable();
        }

        public event DiscFormat2RawCD_EventHandler Update;
    }

    public interface IDiscFormat2DataEventArgs
    {
        int StartLba { get; }
        int SectorCount { get; }
        int LastWrittenLba { get; }
        int RemainingTime { get; }
    }

    public interface MsftDiscMaster2 : IEnumerable
    {
        bool IsSupportedEnvironment { get; }
    }

    /// <summary>
    /// Finds no optical drive: the environment is not supported and no recorder ids are listed.
    /// </summary>
    public class MsftDiscMaster2Class : MsftDiscMaster2
    {
        public bool IsSupportedEnvironment
        {
            get { return false; }
        }

        public IEnumerator GetEnumerator()
        {
            return new string[0].GetEnumerator();
        }
    }

    public interface MsftDiscRecorder2
    {
        object[] VolumePathNames { get; }
        object[] SupportedFeaturePages { get; }
        void InitializeDiscRecorder(string recorderUniqueId);
        void AcquireExclusiveAccess(bool force, string clientName);
        void ReleaseExclusiveAccess();
        void EjectMedia();
    }

    /// <summary>
    /// No recorder id can be valid here, so the recorder can never be initialized.
    /// </summary>
    public class MsftDiscRecorder2Class : MsftDiscRecorder2
    {
        public object[] VolumePathNames
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public object[] SupportedFeaturePages
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public void InitializeDiscRecorder(string recorderUniqueId)
        {
            throw ImapiStandIn.Unavailable();
        }

        public void AcquireExclusiveAccess(bool force, string clientName)
        {
            throw ImapiStandIn.Unavailable();
        }

        public void ReleaseExclusiveAccess()
        {
            throw ImapiStandIn.Unavailable();
        }

        public void EjectMedia()
        {
            throw ImapiStandIn.Unavailable();
        }
    }

    public interface MsftDiscFormat2Data : DiscFormat2Data_Event
    {
        MsftDiscRecorder2 Recorder { set; }
        string ClientName { set; }
        bool ForceMediaToBeClosed { set; }
        IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType { get; }
        bool MediaHeuristicallyBlank { get; }
        object[] MultisessionInterfaces { get; }
        bool IsCurrentMediaSupported(MsftDiscRecorder2 recorder);
        void Write(IStream data);
        void CancelWrite();
    }

    /// <summary>
    /// With no drive there is no media, so no media is supported. Update is never raised because
    /// nothing is ever written.
    /// </summary>
    public class MsftDiscFormat2DataClass : MsftDiscFormat2Data
    {
        public event DiscFormat2Data_EventHandler Update;

        public MsftDiscRecorder2 Recorder
        {
            set { throw ImapiStandIn.Unavailable(); }
        }

        public string ClientName
        {
            set { throw ImapiStandIn.Unavailable(); }
        }

        public bool ForceMediaToBeClosed
        {
            set { throw ImapiStandIn.Unavailable(); }
        }

        public IMAPI_MEDIA_PHYSICAL_TYPE CurrentPhysicalMediaType
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public bool MediaHeuristicallyBlank
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public object[] MultisessionInterfaces
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public bool IsCurrentMediaSupported(MsftDiscRecorder2 recorder)
        {
            return false;
        }

        public void Write(IStream data)
        {
            throw ImapiStandIn.Unavailable();
        }

        public void CancelWrite()
        {
            throw ImapiStandIn.Unavailable();
        }
    }

    public interface IFsiDirectoryItem
    {
        void Remove(string path);
        void RemoveTree(string path);
    }

    public interface IFileSystemImageResult
    {
        IStream ImageStream { get; }
    }

    public interface MsftFileSystemImage
    {
        int FreeMediaBlocks { get; }
        object[] MultisessionInterfaces { set; }
        FsiFileSystems FileSystemsToCreate { set; }
        string VolumeName { set; }
        IFsiDirectoryItem Root { get; }
        void ChooseImageDefaultsForMediaType(IMAPI_MEDIA_PHYSICAL_TYPE mediaType);
        void ImportFileSystem();
        IFileSystemImageResult CreateResultImage();
    }

    /// <summary>
    /// There is no IMAPI2FS server to build an image, so every member throws.
    /// </summary>
    public class MsftFileSystemImageClass : MsftFileSystemImage
    {
        public int FreeMediaBlocks
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public object[] MultisessionInterfaces
        {
            set { throw ImapiStandIn.Unavailable(); }
        }

        public FsiFileSystems FileSystemsToCreate
        {
            set { throw ImapiStandIn.Unavailable(); }
        }

        public string VolumeName
        {
            set { throw ImapiStandIn.Unavailable(); }
        }

        public IFsiDirectoryItem Root
        {
            get { throw ImapiStandIn.Unavailable(); }
        }

        public void ChooseImageDefaultsForMediaType(IMAPI_MEDIA_PHYSICAL_TYPE mediaType)
        {
            throw ImapiStandIn.Unavailable();
        }

        public void ImportFileSystem()
        {
            throw ImapiStandIn.Unavailable();
        }

        public IFileSystemImageResult CreateResultImage()
        {
            throw ImapiStandIn.Unavailable();
        }
    }

    /// <summary>
    /// A folder to add to a file system image. No image can exist here, so adding always fails.
    /// </summary>
    public class DirectoryItem
    {
        public DirectoryItem(string path)
        {
        }

        public bool AddToFileSystem(IFsiDirectoryItem root)
        {
            return false;
        }
    }

    /// <summary>
    /// A file to add to a file system image. No image can exist here, so adding always fails.
    /// </summary>
    public class FileItem
    {
        public FileItem(string path)
        {
        }

        public bool AddToFileSystem(IFsiDirectoryItem root)
        {
            return false;
        }
    }
}
