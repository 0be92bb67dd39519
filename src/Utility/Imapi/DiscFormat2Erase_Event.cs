/*
 * Managed event view of DDiscFormat2EraseEvents; ComEventInterface names that source interface and
 * the provider type behind += subscriptions.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(DDiscFormat2EraseEvents), typeof(DiscFormat2Erase_EventProvider)), ComVisible(false)]
    public interface DiscFormat2Erase_Event
    {
        event DiscFormat2Erase_EventHandler Update;
    }
}
