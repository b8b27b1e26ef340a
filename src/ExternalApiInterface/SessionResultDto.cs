/*
 * Wraps a list of sessions with a nullable session id for a data contract reply. The private
 * fields back plain get/set properties, and only the two [DataMember] properties are serialized.
 * SessionDto declares KnownType(SessionProductivityDto), so entries in Sessions may be that
 * subclass and keep their extra fields through serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// This class defines a session result.
    /// </summary>
    [DataContract]
    public class SessionResultDto : IExtensibleDataObject
    {
        #region Private Data Members

        private ExtensionDataObject extensionData;
        /// <summary>
        /// Nullable, so the reply can carry no id at all rather than a zero that looks like a real
        /// session id.
        /// </summary>
        private int? afterSessionId;
        private List<SessionDto> sessions;

        #endregion Private Data Members

        #region Properties

        /// <summary>
        /// Gets or sets the data received that is not part of this contract.
        /// </summary>
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return extensionData;
            }
            set
            {
                extensionData = value;
            }
        }

        [DataMember]
        public int? AfterSessionId
        {
            get
            {
                return afterSessionId;
            }
            set
            {
                afterSessionId = value;
            }
        }

        [DataMember]
        public List<SessionDto> Sessions
        {
            get
            {
                return sessions;
            }
            set
            {
                sessions = value;
            }
        }
        #endregion Properties
    }
}
