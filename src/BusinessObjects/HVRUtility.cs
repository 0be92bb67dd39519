/*
 * Maps analytics event kinds to alert text: both line-counter kinds share the name People
 * Counting, and their actions are Enter for A and Exit for B.
 */
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;



namespace BelriMex.BusinessObjects
{
    internal static class HVRUtility
    {
        internal static string getBelriMexAnalyticsAlertName(AnalyticsEventTypeEnum eventType)
        {
            switch (eventType)
            {
                case AnalyticsEventTypeEnum.linecounterA:
                case AnalyticsEventTypeEnum.linecounterB:
                    return "People Counting";

                // Any other event kind gets an empty string from both methods.
                default:
                    return "";
            }
        }

        internal static string getBelriMexAnalyticsAlertAction(AnalyticsEventTypeEnum eventType)
        {
            switch (eventType)
            {
                case AnalyticsEventTypeEnum.linecounterA:
                    return "Enter";

                case AnalyticsEventTypeEnum.linecounterB:
                    return "Exit";

                default:
                    return "";
            }
        }
    }
}
