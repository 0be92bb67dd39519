/*
 * Defines the abstract set of event queries and writes that callers code against, with time bounds
 * and type IDs passed as strings throughout. Instances come only from the static Create, since the
 * constructor is protected. Create always hands back an EventsDataAdapter, so every call on the
 * returned object lands in that class.
 */
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    /// <summary>
    /// Enables data access to the hvr database.
    /// </summary>
    public abstract class EventsAdapter : DisposableObject
    {
        //Abstract methods
       public abstract Event Select(string EventTime);
        public abstract List<Event> SelectAll(IList<string> EventTimes);
        public abstract List<Event> SelectRange(string EventTimeFrom, string EventTimeTo);
        /// <summary>
        /// The SelectRange overloads differ only in how many string filters come before the two
        /// time bounds: none, a description, then also a type ID, then also an analytics
        /// description.
        /// </summary>
        public abstract List<Event> SelectRange(string EventDescription, string EventTimeFrom, string EventTimeTo);
        public abstract List<Event> SelectRange(string EventTypeID, string EventDescription, string EventTimeFrom, string EventTimeTo);
        public abstract List<Event> SelectRange(string EventTypeID, string EventDescription, string AnalyticsEventDescription, string EventTimeFrom, string EventTimeTo);
        public abstract string[] GetEventRecordingRange(Event value);
        public abstract int Insert(Event value);
        /// <summary>
        /// The one-argument Insert declares no flag; which value it implies for bIgnoreTrigger is
        /// settled by the implementing class.
        /// </summary>
        public abstract int Insert(Event value,bool bIgnoreTrigger);
        public abstract int DeleteRange(string EventTimeFrom, string EventTimeTo);
        public abstract List<object> GetEventTypes();
        public abstract List<string> SelectEventDescriptions();
        public abstract List<string> SelectEventDescriptions(string EventTypeID);
        public abstract List<string> SelectAnalyticsEventDescriptions();
        public abstract List<string> SelectAnalyticsEventDescriptions(string EventTypeID);
        public abstract List<Event> SelectRangeByTypeID(string EventTypeID, string EventTimeFrom, string EventTimeTo);
        public abstract List<AnalyticsEventType> GetAnalyticsEventTypes();
        public abstract List<AnalyticsEventType> GetAnalyticsEventTypes(string EventTypeID);

        #region Static Methods

        /// <summary>
        /// Creates the events adapter.
        /// </summary>
        public static EventsAdapter Create()
        {
            // Binding to EventsDataAdapter here is the single place a concrete implementation is
            // chosen, so changing the backing store means changing this line.
            return new EventsDataAdapter();
        }
        #endregion

        #region Protected Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EventsAdapter"/> class.
        /// </summary>
        protected EventsAdapter()
        {
        }
        #endregion
    }
}
