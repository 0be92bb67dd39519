using System;

namespace BelriMex.Utilities
{
    /// <summary>
    /// The DEVMODE.dmFields bits that mark which fields of a display mode are set.
    /// </summary>
    [Flags]
    public enum DM
    {
        PelsWidth = 0x80000,
        PelsHeight = 0x100000
    }
}
