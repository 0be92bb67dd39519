namespace BelriMex.API.Interfaces.BusinessObjects.Enums
{
    public enum DeviceTypeEnum
    {
        /// <summary>
        /// Values 0 and 1 are real devices. NONE, value 2, is a lookup wildcard, not a device.
        /// </summary>
        UnknownDeviceType = -1,	//Should ONLY be used internall by distributing classes
        Reader = 0, 
        DVR = 1, 

        //This is only used as a getDevice type from the Action. When that is done, it indiate that we need to just return anythign thats there
        NONE = 2 
    }
}
