/*
 * Imported COM event interface with one Update callback, reached by its DispId.
 */
namespace BelriMex.Utility.Imapi
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1180), Guid("2C941FDF-975B-59BE-A960-9A2A262853A5")]
    public interface DFileSystemImageEvents
    {
        /// <summary>
        /// Reports the current file name as a BSTR plus sector counts; 512 copied of 2048 total is
        /// a quarter done.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x100)]
        void Update([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.BStr)] string currentFile, [In] int copiedSectors, [In] int totalSectors);
    }
}
