/*
 * Implements the events operations for SQL Server as a thin layer over EventsTableAdapter. Each
 * method creates a fresh table adapter in a using block, makes one call with its arguments
 * unchanged, and returns the result. The table adapter is therefore disposed even if the call
 * throws, and nothing carries over between calls. Event times travel as strings throughout and are
 * not parsed here. The SqlConnection field is created at construction and released on disposal.
 */
using System.Data;
using System.Data.SqlClient;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal class EventsDataAdapter : EventsAdapter
    {
        /// <summary>
        /// Created in the constructor and disposed in DisposeManaged; the table adapters below are
        /// constructed without it.
        /// </summary>
        private SqlConnection m_connection;

        public EventsDataAdapter()
            : base()
        {
            // SqlConnectionEx.Create returns a connection for the local scdvr database without
            // opening it.
            m_connection = SqlConnectionEx.Create();
        }

        protected override void DisposeManaged()
        {
            // The null check and reset let disposal run more than once without disposing the
            // connection twice.
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }

        public override Event Select(string EventTime)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // EventTime is a string key in whatever format the table adapter expects; this
                // method does no conversion.
                return eventsTableAdapter.Select(EventTime);
            }
        }

        public override System.Collections.Generic.List<Event> SelectAll(
            System.Collections.Generic.IList<string> EventTimes
        )
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // The whole list of times goes to the table adapter in one call rather than one
                // Select per time.
                return eventsTableAdapter.SelectAll(EventTimes);
            }
        }

        public override System.Collections.Generic.List<Event> SelectRange(
            string EventTimeFrom, string EventTimeTo
        )
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // The SelectRange overloads add filters from left to right: times only, then
                // description, then type ID, then analytics description. Each keeps EventTimeFrom
                // and EventTimeTo as the last two arguments.
                return eventsTableAdapter.SelectRange(EventTimeFrom, EventTimeTo);
            }
        }

        public override System.Collections.Generic.List<Event> SelectRange(
            string EventDescription, string EventTimeFrom, string EventTimeTo
        )
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                return eventsTableAdapter.SelectRange(EventDescription,
                    EventTimeFrom, EventTimeTo);
            }
        }

        public override System.Collections.Generic.List<Event> SelectRange(
            string EventTypeID, string EventDescription,
            string EventTimeFrom, string EventTimeTo
        )
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                return eventsTableAdapter.SelectRange(EventTypeID,
                    EventDescription, EventTimeFrom, EventTimeTo);
            }
        }
        public override System.Collections.Generic.List<Event> SelectRange(
            string EventTypeID, string EventDescription,string AnalyticsEventDescription,
            string EventTimeFrom, string EventTimeTo
        )
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // With five strings the order is type ID, description, analytics description, then
                // the two time bounds; swapping any of them would still compile, since all are
                // strings.
                return eventsTableAdapter.SelectRange(EventTypeID,
                    EventDescription, AnalyticsEventDescription,EventTimeFrom, EventTimeTo);
            }
        }

        public override int Insert(Event value)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // Returns the int from the table adapter's Insert as is.
                return eventsTableAdapter.Insert(value);
            }
        }
        public override int Insert(Event value, bool bIgnoreTrigger)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // bIgnoreTrigger is forwarded unchanged; the one-argument Insert does not pass it.
                return eventsTableAdapter.Insert(value, bIgnoreTrigger);
            }
        }

        public override int DeleteRange(string EventTimeFrom, string EventTimeTo)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // The int result is the table adapter's value, passed back unchanged.
                return eventsTableAdapter.DeleteRange(EventTimeFrom, EventTimeTo);
            }
        }

        public override string[] GetEventRecordingRange(Event value)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // The string array comes straight from the table adapter; this method does not
                // inspect its length or contents.
                return eventsTableAdapter.GetEventRecordingRange(value);
            }
        }

        public override System.Collections.Generic.List<object> GetEventTypes()
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // Returns List<object>, so callers cast each element to the type the table adapter
                // put in it.
                return eventsTableAdapter.GetEventTypes();
            }
        }

        public override System.Collections.Generic.List<string> SelectEventDescriptions()
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                return eventsTableAdapter.SelectEventDescriptions();
            }
        }

        public override System.Collections.Generic.List<string> SelectEventDescriptions(string EventTypeID)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // The overloads taking EventTypeID narrow by that string; the parameterless ones
                // pass no type.
                return eventsTableAdapter.SelectEventDescriptions(EventTypeID);
            }
        }

        public override System.Collections.Generic.List<Event> SelectRangeByTypeID(
            string EventTypeID, string EventTimeFrom, string EventTimeTo)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // Takes a type ID and the two time bounds but no description, unlike the
                // SelectRange overloads.
                return eventsTableAdapter.SelectRangeByTypeID(EventTypeID, EventTimeFrom, EventTimeTo);
            }
        }

        public override System.Collections.Generic.List<string> SelectAnalyticsEventDescriptions()
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                return eventsTableAdapter.SelectAnalyticsEventDescriptions();
            }
        }

        public override System.Collections.Generic.List<string> SelectAnalyticsEventDescriptions(string EventTypeID)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                return eventsTableAdapter.SelectAnalyticsEventDescriptions(EventTypeID);
            }
        }

        public override System.Collections.Generic.List<AnalyticsEventType> GetAnalyticsEventTypes()
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                // Typed as AnalyticsEventType rather than object, unlike GetEventTypes.
                return eventsTableAdapter.GetAnalyticsEventTypes();
            }
        }

        public override System.Collections.Generic.List<AnalyticsEventType> GetAnalyticsEventTypes(string EventTypeID)
        {
            using (EventsTableAdapter eventsTableAdapter = new EventsTableAdapter())
            {
                return eventsTableAdapter.GetAnalyticsEventTypes(EventTypeID);
            }
        }
    }
}
