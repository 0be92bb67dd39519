/*
 * Managed event view of DFileSystemImageEvents: ComEventInterface names the source interface and
 * the provider type that wires += subscriptions to it.
 */
namespace BelriMex.Utility.Imapi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ComEventInterface(typeof(DFileSystemImageEvents), typeof(DFileSystemImage_EventProvider)), ComVisible(false)]
    public interface DFileSystemImage_Event
    {
        event DFileSystemImage_EventHandler Update;
    }
}
