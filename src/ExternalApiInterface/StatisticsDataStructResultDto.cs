using System;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// This class defines one entry of a statistics result: a key and the time spent on it.
    /// </summary>
    [DataContract]
    public class StatisticsDataStructResultDto : IExtensibleDataObject
    {
        #region Private Data Members

        private ExtensionDataObject extensionData;
        private TimeSpan duration;
        private string key;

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
        /// Gets or sets the time spent on the key.
        /// </summary>
        [DataMember]
        public TimeSpan Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        /// <summary>
        /// Gets or sets the key, an application or a URL.
        /// </summary>
        [DataMember]
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        #endregion Properties
    }
}
