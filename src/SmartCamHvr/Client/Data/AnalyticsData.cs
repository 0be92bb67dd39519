/*
 * Numbers event action schedule kinds and event sources from one, so zero matches no member.
 */
namespace BelriMex.SmartCamHvr.Client.Data
{
    public enum EventActionScheduleType
    {
        Weekday = 1,
        Weekend = 2,
        SpecialDate = 3
    }

    public enum EventTypes
    {
        Contact = 1,
        Serial = 2,
        Analytics = 3,
        Motion = 4
    }
}
