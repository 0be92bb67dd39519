/*
 * Wraps one EventInfo as EventArgs; aEvent only returns the instance passed in.
 */
using System;

namespace BelriMex.BusinessObjects
{
    public class EventInfoArgs:EventArgs
    {
        private EventInfo _myEvent;
        public EventInfoArgs(EventInfo aEvent) 
        {
            _myEvent = aEvent;
        }

        public EventInfo aEvent
        { get { return _myEvent; } }
    }
}
