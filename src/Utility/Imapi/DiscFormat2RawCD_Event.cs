/*
 * Managed event view of DDiscFormat2RawCDEvents; ComEventInterface names that source interface and
 * the provider type behind += subscriptions.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(DDiscFormat2RawCDEvents), typeof(DiscFormat2RawCD_EventProvider)), ComVisible(false)]
    public interface DiscFormat2RawCD_Event
    {
        event DiscFormat2RawCD_EventHandler Update;
    }
}
