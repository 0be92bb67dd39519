/*
 * Contract for a reader: fetching admin or attendance events from a start date with optional log
 * erasure, sending XML commands, applying a new com key, testing the connection and shutting down.
 */
namespace BelriMex.BusinessObjects
{
    using System.Collections.Generic;

    public interface IReader
    {
        EventInfo GetAdminEvents(System.DateTime StartDate, bool EraseLog);
        EventInfo GetAttendanceEvents(System.DateTime StartDate, bool EraseLog);
        bool ProcessNewComKey(int ComKey);
        Dictionary<int, string> ReaderCommand(string xml, long TransactionID, long TransID);
        void Shutdown();
        bool TestReaderConnection();

        object ReaderDriver {get;}

        bool ReaderConnected {get;}
    }
}
