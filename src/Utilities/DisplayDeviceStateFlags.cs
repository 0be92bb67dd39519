using System;

namespace BelriMex.Utilities
{
    /// <summary>
    /// The DISPLAY_DEVICE.StateFlags bits.
    /// </summary>
    [Flags]
    public enum DisplayDeviceStateFlags
    {
        PrimaryDevice = 0x4
    }
}
