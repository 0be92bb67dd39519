/*
 * Managed event view of DWriteEngine2Events; ComEventInterface names that source interface and the
 * provider type behind += subscriptions.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false), ComEventInterface(typeof(DWriteEngine2Events), typeof(DWriteEngine2_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface DWriteEngine2_Event
    {
        event DWriteEngine2_EventHandler Update;
    }
}
