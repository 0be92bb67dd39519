/*
 * Stdcall delegate whose parameters and marshaling match DFileSystemImageEvents.Update, so it can
 * serve as that callback's target.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void DFileSystemImage_EventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.BStr)] string currentFile, [In] int copiedSectors, [In] int totalSectors);
}
