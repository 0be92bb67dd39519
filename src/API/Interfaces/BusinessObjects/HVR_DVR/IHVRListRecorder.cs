namespace BelriMex.API.Interfaces.BusinessObjects.HVR_DVR
{
    /// <summary>
    /// This is a single DVR entry in the DVR List for HVRClient_API and VenueDirector to use 
    /// </summary>
    public interface IHVRListRecorder : IClassXML
    {
        /// <summary>
        /// Simply sets the IP address for the device without overwriting something that is already set
        /// </summary>
        void AddTCPIPAddress(string ip); 

        /// <summary>
        /// Relevant only when IsCustomPortInUse is set.
        /// </summary>
        long CustomPortNumber { get; set; }

        string[] DVRIPAddresses { get; set; }

        /// <summary>
        /// A recorder can hold several addresses in DVRIPAddresses.
        /// </summary>
        bool HasMultipleIPAddresses();

        bool IsCustomPortInUse { get; set; }

        bool IsUserAdmin { get; set; }

        string Password { get; set; }

        /// <summary>
        /// Integer mirror of IsCustomPortInUse.
        /// </summary>
        int SinglePortInUseINT { get; set; } //For serialization purposes

        string SiteName { get; set; }

        string StoreNumber { get; set; }

        /// <summary>
        /// Integer mirror of IsUserAdmin.
        /// </summary>
        int UserAdminINT { get; set; } //For serialization purposes

        string UserName { get; set; }
    }
}
