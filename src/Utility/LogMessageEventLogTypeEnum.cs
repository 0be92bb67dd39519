/*
 * Targets for a log message: custom, application or system event log, or debug view only.
 */
namespace BelriMex.Utility
{
    public enum LogMessageEventLogTypeEnum
    {
        CustomLog,
        ApplicationLog,
        SystemLog,
        DebugViewOnly
    }
}
