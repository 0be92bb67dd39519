/*
 * Imported COM event interface: Update passes the sender and a progress object as IDispatch, and
 * dispatch calls find it by DispId.
 */
namespace BelriMex.Utility.Imapi
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1180), Guid("2735413F-7F64-5B0F-8F00-5D77AFBE261E")]
    public interface DDiscFormat2TrackAtOnceEvents
    {
        [DispId(0x200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Update([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress);
    }
}
