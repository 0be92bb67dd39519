/*
 * Imported COM event interface: its single Update method receives the sending object and a
 * progress object, both marshaled as IDispatch, and incoming dispatch calls reach it by DispId.
 */
namespace BelriMex.Utility.Imapi
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("2735413C-7F64-5B0F-8F00-5D77AFBE261E"), TypeLibType((short) 0x1180)]
    public interface DDiscFormat2DataEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x200)]
        void Update([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In, MarshalAs(UnmanagedType.IDispatch)] object progress);
    }
}
