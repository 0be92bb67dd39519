/*
 * Lists four time synchronisation options, numbered 0 to 3 in declared order.
 */
namespace BelriMex.BusinessObjects.Enums
{
    public enum TimeSyncOptionsEnum
    {
        TimeSync,
        TimeServerIP,
        SyncMethod,
        SyncEveryHour
    }
}
