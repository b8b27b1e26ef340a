using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// This class defines a alert result.
    /// </summary>
    [DataContract]
    public class AlertResultDto : IExtensibleDataObject
    {
        #region Private Data Members

        /// <summary>
        /// Holds members the server sends that this contract does not declare, so they are written
        /// back unchanged.
        /// </summary>
        private ExtensionDataObject extensionData;
        /// <summary>
        /// Null means no activity identifier was returned; when set, it is the ActivityId after
        /// which the next alerts follow, for the next query.
        /// </summary>
        private long? afterActivityId;
        /// <summary>
        /// Null when the server sends no list, so callers should check before enumerating.
        /// </summary>
        private List<AlertDto> alerts;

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

        /// <summary>
        /// Gets or sets the activity identifier after which the next alerts follow.
        /// </summary>
        [DataMember]
        public long? AfterActivityId
        {
            get
            {
                return afterActivityId;
            }
            set
            {
                afterActivityId = value;
            }
        }

        /// <summary>
        /// Gets or sets the alerts.
        /// </summary>
        [DataMember]
        public List<AlertDto> Alerts
        {
            get
            {
                return alerts;
            }
            set
            {
                alerts = value;
            }
        }

        #endregion Properties
    }
}
