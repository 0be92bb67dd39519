/*
 * Imported COM event interface with one Update callback, reached by DispId.
 */
namespace BelriMex.Utility.Imapi
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1180), Guid("2735413A-7F64-5B0F-8F00-5D77AFBE261E")]
    public interface DDiscFormat2EraseEvents
    {
        /// <summary>
        /// Progress arrives as two ints rather than an object; 30 elapsed of an estimated 120
        /// seconds is a quarter done.
        /// </summary>
        [DispId(0x200), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Update([In, MarshalAs(UnmanagedType.IDispatch)] object sender, [In] int elapsedSeconds, [In] int estimatedTotalSeconds);
    }
}
