/*
 * Camera detail flags, quality levels, camera type codes and recording schedule modes for the
 * client data layer.
 */
namespace BelriMex.SmartCamHvr.Client.Data
{
    using System;

    /// <summary>
    /// Combine with bitwise OR, e.g. Settings | Schedule is 5; All sets bits 0 to 15, covering
    /// every defined flag.
    /// </summary>
    [Flags]
    public enum CameraDetails
    {
        None = 0,
        Settings = 1,
        Motion = 2,
        Schedule = 4,
        MotionEventBlocks = 8,
        All = 0xffff
    }

    public enum CameraQualtiy
    {
        Super,
        High,
        Medium,
        Low
    }

    /// <summary>
    /// Plain short constants, not an enum, so they compare directly against short fields.
    /// </summary>
    public static class CameraType
    {
        public const short Access = 1;
        public const short Sony = 2;
        public const short Unknown = 0;
        public const short UdpMpeg = 3;
    }

    public enum ScheduleType
    {
        Unknown = -1,
        Never = 0,
        Always = 1,
        Trigger = 2,
        Motion = 3,
        MotionOrTrigger = 4
    }
}
