/*
 * Log message kinds, from critical through warning and information to debug view.
 */
namespace BelriMex.Utility
{
    public enum LogMessageTypeEnum
    {
        CriticalMessage,
        WarningMessage,
        InformationMessage,
        DebugViewMessage
    }
}
