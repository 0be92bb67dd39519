/*
 * WCF contract over stored events: inserting events, selecting one or several by event time,
 * selecting time ranges filtered by type, description and analytics description, listing event
 * types and descriptions, and deleting a time range. Event times and type ids are declared as
 * strings rather than DateTime or int.
 */
namespace BelriMex.SmartCamHvr.RemoteClient.ClientManager.Remoting
{
    using BelriMex.SmartCamHvr.Client.Data;
    using System.Collections.Generic;
    using System.ServiceModel;

    [ServiceContract]
    public interface IEventsManager
    {
        [OperationContract]
        int DeleteRange(string EventTimeFrom, string EventTimeTo);
        [OperationContract]
        string[] GetEventRecordingRange(Event value);
        [OperationContract(Name="GetAnalyticTypes1")]
        List<AnalyticsEventType> GetAnalyticsEventTypes();
        [OperationContract(Name="GetAnalyticTypes2")]
        List<AnalyticsEventType> GetAnalyticsEventTypes(string EventTypeID);
        [OperationContract]
        List<object> GetEventTypes();
        /// <summary>
        /// Insert1 and Insert2 differ only by the bIgnoreTrigger flag.
        /// </summary>
        [OperationContract(Name="Insert1")]
        int Insert(Event value);
        [OperationContract(Name="Insert2")]
        int Insert(Event value, bool bIgnoreTrigger);
        [OperationContract]
        Event Select(string EventTime);
        /// <summary>
        /// Takes a list of event time strings and returns the matching events.
        /// </summary>
        [OperationContract]
        List<Event> SelectAll(IList<string> EventTimes);
        /// <summary>
        /// Each description query has a second overload narrowing it to one EventTypeID.
        /// </summary>
        [OperationContract(Name="SelectAnalyticDescriptions1")]
        List<string> SelectAnalyticsEventDescriptions();
        [OperationContract(Name="SelectAnalyticDescriptions2")]
        List<string> SelectAnalyticsEventDescriptions(string EventTypeID);
        [OperationContract(Name="SelectDescriptions1")]
        List<string> SelectEventDescriptions();
        [OperationContract(Name="SelectDescriptions2")]
        List<string> SelectEventDescriptions(string EventTypeID);
        /// <summary>
        /// SelectRange1 to 4 add filters ahead of the time pair: description, then type id, then
        /// analytics description; EventTimeFrom and EventTimeTo always come last, and since every
        /// argument is a string, a misplaced one still compiles.
        /// </summary>
        [OperationContract(Name="SelectRange1")]
        List<Event> SelectRange(string EventTimeFrom, string EventTimeTo);
        [OperationContract(Name="SelectRange2")]
        List<Event> SelectRange(string EventDescription, string EventTimeFrom, string EventTimeTo);
        [OperationContract(Name="SelectRange3")]
        List<Event> SelectRange(string EventTypeID, string EventDescription, string EventTimeFrom, string EventTimeTo);
        [OperationContract(Name="SelectRange4")]
        List<Event> SelectRange(string EventTypeID, string EventDescription, string AnalyticsEventDescription, string EventTimeFrom, string EventTimeTo);
        /// <summary>
        /// Needs its own method name because its three string parameters would clash with the
        /// SelectRange2 signature.
        /// </summary>
        [OperationContract]
        List<Event> SelectRangeByTypeID(string EventTypeID, string EventTimeFrom, string EventTimeTo);
    }
}
