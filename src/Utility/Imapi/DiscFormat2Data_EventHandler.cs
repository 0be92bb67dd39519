/*
 * Stdcall delegate matching DDiscFormat2DataEvents.Update, with both arguments marshaled as
 * IDispatch.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    public delegate void DiscFormat2Data_EventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress);
}
