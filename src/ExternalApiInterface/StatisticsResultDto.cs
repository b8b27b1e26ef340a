using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// WCF DataContract for statistics result object.
    /// </summary>
    [DataContract]
    public class StatisticsResultDto : IExtensibleDataObject
    {
        #region Private Data Members

        /// <summary>
        /// Holds members the server sends that this contract does not declare, so they are written
        /// back unchanged.
        /// </summary>
        private ExtensionDataObject extensionData;
        /// <summary>
        /// The element type is used here but not shown; null when the server omits the list.
        /// </summary>
        private List<StatisticsDataStructResultDto> data;
        /// <summary>
        /// One result per session and timestamp; nothing here prevents duplicates.
        /// </summary>
        private int sessionId;
        /// <summary>
        /// Unlike UserProductivityDto.TimeOfDay, this is a full DateTime and not an int.
        /// </summary>
        private DateTime timeOfDay;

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
        /// Gets or sets the data collection for this result.
        /// </summary>
        [DataMember]
        public List<StatisticsDataStructResultDto> Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        /// Gets or sets the session identifier for this result.
        /// </summary>
        [DataMember]
        public int SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                sessionId = value;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp for this result.
        /// </summary>
        [DataMember]
        public DateTime TimeOfDay
        {
            get
            {
                return timeOfDay;
            }
            set
            {
                timeOfDay = value;
            }
        }
        #endregion Properties
    }
}
