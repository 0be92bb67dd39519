using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace BelriMex.VideoServer.WCFClientService
{
    /// <summary>
    /// Derives from CommunicationException so it travels the same fault path as other service-link
    /// errors.
    /// </summary>
    [Serializable]
    public class AccessDeniedException : CommunicationException, ISerializable
    {
        /// <summary>
        /// Carries no message, so a catcher can only tell the cause from the exception type.
        /// </summary>
        public AccessDeniedException() : base() { }
        // Constructor needed for serialization 
        // when exception propagates from a remoting server to the client.  
        public AccessDeniedException(SerializationInfo si, StreamingContext sc)
            : base(si, sc) { }
    }
}
