/*
 * Enumerates the kinds of event row that IEventInfoRowBase.EventInfoType reports, numbered 0
 * through 16 with no gaps and -1 for Unknown. Each member has a Description attribute, but only
 * some carry text.
 */
namespace BelriMex.API.Interfaces.BusinessObjects.Enums
{
    using System.ComponentModel;

    public enum EventInfoTypeEnum
    {
        /// <summary>
        /// An empty Description means reflection-based display code gets "" for that member. Only
        /// CentralLog, DVRUDPContactEvent, DVREventSignalLoss, DVREventAnalytics, DVRMotionEvent,
        /// DVRCompoundEvent and DVREventPOSData have non-empty labels.
        /// </summary>
        [Description("")]
        Unknown = -1,

        [Description("")]
        OnEnrollFinger = 0,

        [Description("")]
        CardEvent = 1, 

        [Description("")]
        EventTransaction = 2, 

        [Description("")]
        EventAlarm = 3, 

        [Description("")]
        MenuLogin = 4, 

        [Description("")]
        EventNumber = 5, 

        [Description("")]
        EventUserEnable = 6, 

        [Description("System Log")]
        CentralLog = 7, 

        [Description("")]
        DVREventInfoBase = 8, 

        [Description("Contact Trigger Event")]
        DVRUDPContactEvent = 9, 

        [Description("Video Loss Event")]
        DVREventSignalLoss = 10, 

        [Description("")]
        DVREventInfoCameraBase = 11, 

        [Description("Analytics Event")]
        DVREventAnalytics = 12, 

        [Description("Motion Event")]
        DVRMotionEvent = 13, 

        [Description("")]
        DVRPOSLiveEvent = 14, 

        [Description("Event Sequence")]
        DVRCompoundEvent = 15, 

        [Description("POS Data Event")]
        DVREventPOSData = 16
    }
}
