/*
 * Exposes one event through which implementers raise EventInfoArgs notifications.
 */
namespace BelriMex.BusinessObjects
{
    using System;

    public interface IReaderEvents
    {
        event EventHandler<EventInfoArgs> EventInfoHandler;
    }
}
