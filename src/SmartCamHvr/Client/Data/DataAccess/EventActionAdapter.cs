/*
 * Declares abstract operations for event actions and POS event types (listing, saving, and
 * deleting either by object or by the string EAID) and a static Create factory that returns the
 * SQL Server implementation.
 */
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.SqlServer;

namespace BelriMex.SmartCamHvr.Client.Data.DataAccess
{
    /// <summary>
    /// EventActionAdapter encapsulates logic for working with
    /// event actions from the data store.
    /// </summary>
    public abstract class EventActionAdapter : DisposableObject
    {
        #region Constructor

        protected EventActionAdapter()
            : base()
        {
        }
        #endregion

        #region Methods
        public abstract List<POSEventType> GetPOSEventTypeList();
        public abstract List<EventAction> GetList();
        public abstract void Delete(EventAction delMe);
        public abstract void Delete(string EAID); 
        public abstract EventAction Save(EventAction saveMe);
        #endregion

        #region Factory Method

        /// <summary>
        /// Returns a new EventActionDataAdapter on each call; the result is a DisposableObject the
        /// caller should dispose.
        /// </summary>
        public static EventActionAdapter Create()
        {
            return new EventActionDataAdapter();
        }
        #endregion
    }
}
