/*
 * Holds one access request as a data contract of plain settable properties. DataContractSerializer
 * writes only the [DataMember] ones, and EndpointAccessRequestsResultDto carries a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace ExternalApiInterface.AccessRequests
{
    /// <summary>
    /// This class represents individual access request.
    /// </summary>
    /// <seealso cref="System.Runtime.Serialization.IExtensibleDataObject" />
    [DataContract]
    public class EndpointAccessRequestDto : IExtensibleDataObject
    {
        /// <summary>
        /// This property has no [DataMember]. The serializer fills it with incoming members it does
        /// not recognize and writes them back, so extra fields survive a round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string RemoteIp { get; set; }

        [DataMember]
        public DateTime RequestedAt { get; set; }

        /// <summary>
        /// Nullable, so a request with no session timing carries null instead of a zero TimeSpan.
        /// </summary>
        [DataMember]
        public TimeSpan? SessionDuration { get; set; }

        [DataMember]
        public TimeSpan? SessionProductiveDuration { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string StatusChangeComment { get; set; }

        [DataMember]
        public DateTime? StatusChangedAt { get; set; }

        [DataMember]
        public string StatusChangedBy { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
}
