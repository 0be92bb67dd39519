namespace BelriMex.IPCameraStream
{
    /// <summary>
    /// A zone or classification of a camera's analytics, passed through ICameraManager.
    /// </summary>
    public class CgiZoneData
    {
    }

    /// <summary>
    /// A counter of a camera's analytics, a known type of ICameraManager.
    /// </summary>
    public class CgiCounterData
    {
    }

    /// <summary>
    /// A rule of a camera's analytics, a known type of ICameraManager.
    /// </summary>
    public class CgiRuleData
    {
    }

    /// <summary>
    /// The state of an analytics object, a known type of ICameraManager.
    /// </summary>
    public enum DataState
    {
    }

    /// <summary>
    /// The kind of analytics object that ICameraManager.UpdateAnalyticsObject changes.
    /// </summary>
    public enum ObjectType
    {
    }
}

namespace BelriMex.IPCameraStream.Common
{
    /// <summary>
    /// The application's video quality: 0 = Poor, 1 = Fair, 2 = Good, 3 = Excellent.
    /// </summary>
    public enum VideoQuality
    {
        Poor,
        Fair,
        Good,
        Excellent
    }

    /// <summary>
    /// The frame size index: 0 = 176x112, 1 = 352x240, 2 = 704x240, 3 = 704x480.
    /// </summary>
    public enum Frame_size
    {
        FRAME_SIZE_176x112,
        FRAME_SIZE_352x240,
        FRAME_SIZE_704x240,
        FRAME_SIZE_704x480
    }
}
