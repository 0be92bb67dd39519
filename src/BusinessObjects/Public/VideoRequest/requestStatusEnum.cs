/*
 * Status codes for a video request; values 2 to 4 are unused, and a default-initialised value
 * reads as NoVideoAvailable, not Unknown.
 */
namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    public enum requestStatusEnum
    {
        Unknown = -1,
        NoVideoAvailable = 0,
        Requested = 1,
        ErrorProcessing = 5,
        AlreadyRequested = 6,
        NoRecorderAtStore = 7,
        StoreNotFound = 8,
        NoCameraAssigned = 9,
        RequestNotFound = 10,
        RequestDoneWithVideo = 11
    }
}
