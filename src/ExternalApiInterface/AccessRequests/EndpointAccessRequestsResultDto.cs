using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ExternalApiInterface.AccessRequests
{
    /// <summary>
    /// A class that represents list of endpoint access requests.
    /// </summary>
    [DataContract]
    public class EndpointAccessRequestsResultDto : IExtensibleDataObject
    {
        /// <summary>
        /// Keeps members the server sends that this contract does not declare.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Null when no Id was returned; when set, it is the request Id where the next page starts.
        /// </summary>
        [DataMember]
        public int? AfterId { get; set; }

        [DataMember]
        public List<EndpointAccessRequestDto> Requests { get; set; }
    }
}
