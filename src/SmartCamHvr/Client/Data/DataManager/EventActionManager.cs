/*
 * Event action deletes, saves and lists, plus the POS event type list, each go through an
 * EventActionAdapter that the method creates and disposes. Neither Delete overload reports an
 * outcome to the caller.
 */
#region Using directives
using System.Collections.Generic;
using BelriMex.SmartCamHvr.Client.Data.DataAccess;
#endregion

namespace BelriMex.SmartCamHvr.Client.Data.DataManager
{
    public sealed class EventActionManager : DisposableObject
    {
       #region EventActionManager


        public void Delete(EventAction delMe)
        {
            using (EventActionAdapter adapter = EventActionAdapter.Create())
            {
                adapter.Delete(delMe);
            }
        }

        /// <summary>
        /// Deletes by the EAID string instead of by an EventAction object.
        /// </summary>
        public void Delete(string EAID)
        {
            using (EventActionAdapter adapter = EventActionAdapter.Create())
            {
                adapter.Delete(EAID);
            }
        }

        /// <summary>
        /// Hands back whatever EventAction the adapter returns. Unlike the int Save methods in the
        /// other managers, no result is turned into an Exception here.
        /// </summary>
        public EventAction Save(EventAction saveMe)
        {
            using (EventActionAdapter adapter = EventActionAdapter.Create())
            {
                return  adapter.Save(saveMe);
            }
        }

        public List<POSEventType> GetPOSEventTypeList()
        {
            using (EventActionAdapter adapter = EventActionAdapter.Create())
            {
                return adapter.GetPOSEventTypeList();
            }
        }

        public List<EventAction> GetList()
        {
            using (EventActionAdapter adapter = EventActionAdapter.Create())
            {
                return adapter.GetList();
            }
        }
        #endregion EventActionManager


    }
}
