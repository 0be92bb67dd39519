using System.Collections.Generic;

namespace BelriMex.API.Interfaces.BusinessObjects.HVR_DVR
{
    /// <summary>
    /// This business object is used by the HVRClient_API and passed around to build the DVR List / recorder list in
    /// Venue Director. The HVRList has a bunch of BO_HVRListRecorder objects in it, each representing a HVR/DVR
    /// </summary>
    public interface IHVRList : IClassXML
    {
        /// <summary>
        /// IsHVRInList allows checking for an existing recorder before adding one.
        /// </summary>
        void AddHVRToList(IHVRListRecorder addMe); 

        string ErrorString { get; set; }

        /// <summary>
        /// The store number can be given as a string or an int; both overloads return a list of
        /// addresses.
        /// </summary>
        List<string> GetIPAddressForStore(string store_number);

        List<string> GetIPAddressForStore(int store_number);

        bool HasError();

        IHVRListRecorder[] HVRs { get; set; }

        bool IsHVRInList(IHVRListRecorder checkMe);
    }
}
