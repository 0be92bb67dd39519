/*
 * Gives callers one entry point for reading and writing event records. Each method creates a new
 * EventsAdapter, forwards its arguments unchanged, and disposes the adapter through using before
 * the result is returned. No adapter or connection state carries over between calls, and calls can
 * come in any order. Where the adapter's result is cast to List<Event>, the cast succeeds only if
 * the adapter actually built a List<Event>.
 */
using System.IO;
using System.Collections.Generic;
using System.Collections;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    /// <summary>
    /// The class keeps no fields of its own. Its state is whatever each short-lived adapter holds
    /// for the length of one call.
    /// </summary>
    public sealed class EventsManager : DisposableObject
    {

        /// <summary>
        /// The event time string is passed to the adapter as it is. Parsing it and deciding what
        /// counts as a match is left to EventsAdapter.Select.
        /// </summary>
        public Event Select(string EventTime)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.Select(EventTime);
            }
        }

        /// <summary>
        /// Looks up several events in one adapter session rather than opening a new adapter for
        /// each time in the list.
        /// </summary>
        public List<Event> SelectAll(IList<string> EventTimes)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return (List<Event>)itemTable.SelectAll(EventTimes);
            }
        }

        /// <summary>
        /// The range bounds are strings that the adapter interprets. Which bounds are inclusive is
        /// decided in EventsAdapter.SelectRange.
        /// </summary>
        public List<Event> SelectRange(string EventTimeFrom, string EventTimeTo)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return (List<Event>)itemTable.SelectRange(EventTimeFrom, EventTimeTo);
            }
        }

        /// <summary>
        /// Adds a description filter to the time range. Overload resolution picks this method by
        /// parameter count, so argument order matters because every parameter is a string.
        /// </summary>
        public List<Event> SelectRange(string EventDescription, string EventTimeFrom, string EventTimeTo)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return (List<Event>)itemTable.SelectRange(EventDescription, EventTimeFrom, EventTimeTo);
            }

        }

        /// <summary>
        /// Filters by event type ID, description and time range. Because all four parameters are
        /// strings, swapping the type ID and the description still compiles without error.
        /// </summary>
        public List<Event> SelectRange(string EventTypeID, string EventDescription, string EventTimeFrom, string EventTimeTo)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return (List<Event>)itemTable.SelectRange(EventTypeID, EventDescription, EventTimeFrom, EventTimeTo);
            }
        }

        /// <summary>
        /// Has its own name because a type ID filter plus two times would take the same three
        /// string parameters as the description overload above.
        /// </summary>
        public List<Event> SelectRangeByTypeID(string EventTypeID, string EventTimeFrom, string EventTimeTo)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return (List<Event>)itemTable.SelectRangeByTypeID(EventTypeID, EventTimeFrom, EventTimeTo);
            }
        }

        /// <summary>
        /// The widest filter, which adds an analytics description to the type, description and time
        /// range filters.
        /// </summary>
        public List<Event> SelectRange(string EventTypeID, string EventDescription, string AnalyticsEventDescription, string EventTimeFrom, string EventTimeTo)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return (List<Event>)itemTable.SelectRange(EventTypeID, EventDescription, AnalyticsEventDescription, EventTimeFrom, EventTimeTo);
            }
        }

        /// <summary>
        /// The string array returned is built by the adapter from the given event. Its length and
        /// contents come from EventsAdapter.GetEventRecordingRange.
        /// </summary>
        public string[] GetEventRecordingRange(Event value)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.GetEventRecordingRange(value);
            }
        }

        public int Insert(Event value)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.Insert(value);
            }
        }

        /// <summary>
        /// The flag is passed straight to the adapter. The other Insert overload leaves the choice
        /// to the adapter's default.
        /// </summary>
        public int Insert(Event value, bool bIgnoreTrigger)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.Insert(value, bIgnoreTrigger);
            }
        }

        /// <summary>
        /// Returns the count the adapter reports, so 0 means no rows fell in the range.
        /// </summary>
        public int DeleteRange(string EventTimeFrom, string EventTimeTo)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.DeleteRange(EventTimeFrom, EventTimeTo);
            }
        }

        public List<object> GetEventTypes()
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.GetEventTypes();
            }
        }

        public List<string> SelectEventDescriptions()
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.SelectEventDescriptions();
            }
        }

        /// <summary>
        /// Limits the descriptions to one event type ID. The parameterless overload returns
        /// descriptions for every type.
        /// </summary>
        public List<string> SelectEventDescriptions(string EventTypeID)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.SelectEventDescriptions(EventTypeID);
            }
        }

        public List<string> SelectAnalyticsEventDescriptions()
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.SelectAnalyticsEventDescriptions();
            }
        }

        public List<string> SelectAnalyticsEventDescriptions(string EventTypeID)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.SelectAnalyticsEventDescriptions(EventTypeID);
            }
        }

        public List<AnalyticsEventType> GetAnalyticsEventTypes()
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.GetAnalyticsEventTypes();
            }
        }

        /// <summary>
        /// Like the overload above, but limited to the given event type ID.
        /// </summary>
        public List<AnalyticsEventType> GetAnalyticsEventTypes(string EventTypeID)
        {
            using (EventsAdapter itemTable = EventsAdapter.Create())
            {
                return itemTable.GetAnalyticsEventTypes(EventTypeID);
            }
        }
    }
}
