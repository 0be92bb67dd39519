/*
 * Stdcall delegate matching DWriteEngine2Events.Update, with both arguments marshaled as
 * IDispatch.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void DWriteEngine2_EventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress);
}
