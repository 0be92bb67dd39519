/*
 * Numbers the services 0–8, with -1 for unknown. ICICommData's FromServiceType and ToServiceType
 * return values of this enum.
 */
namespace BelriMex.API.Interfaces.BusinessObjects.Enums
{
    public enum ServicesEnum
    {
        UnknownService = -1, 
        CIReader = 0, 
        CIDeviceController = 1, 
        CIReaderServer = 2, 
        CIAction = 3, 
        CIActionServer = 4, 
        CIDVR = 5, 
        CIDVRServer = 6, 
        CICentral = 7, 
        CISoftwareUpdate = 8
    }
}
