using System.Diagnostics;

namespace BelriMex.Utility
{
    /// <summary>
    /// Debug output shared by the data and monitoring code.
    /// </summary>
    public static class Debugging
    {
        /// <summary>
        /// Writes the message to the trace listeners.
        /// </summary>
        public static void DebugMessage(string message)
        {
            Trace.WriteLine(message);
        }
    }
}
