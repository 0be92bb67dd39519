/*
 * Shared limits for sensor trigger count and motion-area rectangle resolution.
 */
namespace BelriMex.Utilities
{
    public static class Constants
    {
        public const int MAX_SENSOR_TRIGGERS = 32;
        public const int MAX_MOTION_AREA_RECTANGLE_RESOLUTION = 100;
    }
}
