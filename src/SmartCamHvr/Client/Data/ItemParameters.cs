namespace BelriMex.SmartCamHvr.Client.Data
{
    /// <summary>
    /// How an advanced POS search compares an amount or date (the search's ...ID values).
    /// </summary>
    public class ItemParameters
    {
        /// <summary>
        /// -1 leaves the field out of the search; any value past ExactMatch means greater than.
        /// </summary>
        public enum Parameters
        {
            LessThan = 0,
            ExactMatch = 1
        }
    }
}
