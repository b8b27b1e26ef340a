using System;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// This class defines a session with productivity.
    /// </summary>
    [DataContract]
    public class SessionProductivityDto : SessionDto
    {
        #region Private Data Members

        /// <summary>
        /// Derived members are serialized after all of the base SessionDto members, each group in
        /// alphabetical order.
        /// </summary>
        private string clientName;
        /// <summary>
        /// The shown code does not enforce that IdleTime plus ProductivityTime fits within
        /// Duration.
        /// </summary>
        private TimeSpan duration;
        private TimeSpan idleTime;
        /// <summary>
        /// TimeSpan is serialized as an XML duration, so values round-trip at tick precision.
        /// </summary>
        private TimeSpan productivityTime;

        #endregion Private Data Members

        #region Properties

        /// <summary>
        /// Gets or sets the client's name.
        /// </summary>
        [DataMember]
        public string ClientName
        {
            get
            {
                return clientName;
            }
            set
            {
                clientName = value;
            }
        }

        /// <summary>
        /// Gets or sets the session's duration.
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
        /// Gets or sets the session's idle time.
        /// </summary>
        [DataMember]
        public TimeSpan IdleTime
        {
            get
            {
                return idleTime;
            }
            set
            {
                idleTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the session's productive time.
        /// </summary>
        [DataMember]
        public TimeSpan ProductivityTime
        {
            get
            {
                return productivityTime;
            }
            set
            {
                productivityTime = value;
            }
        }

        #endregion Properties
    }
}
