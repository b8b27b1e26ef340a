using System;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// This class defines a alert.
    /// </summary>
    [DataContract]
    public class AlertDto : IExtensibleDataObject
    {
        #region Private Data Members

        /// <summary>
        /// The data contract serializer stores unknown members it reads here and writes them back
        /// on send, so a round trip to a newer server keeps fields this contract lacks.
        /// </summary>
        private ExtensionDataObject extensionData;
        /// <summary>
        /// Long, while the alert identifier is int; the result's AfterActivityId is also long, so
        /// paging works on this value.
        /// </summary>
        private long activityId;
        private string alertDescription;
        /// <summary>
        /// Without an explicit order, DataMember fields serialize in alphabetical order, not
        /// declaration order, so renaming a property changes both its wire name and its position.
        /// </summary>
        private int alertId;
        private string alertName;
        private string clientName;
        /// <summary>
        /// DateTime carries no offset; whether it is local or UTC depends on the Kind the
        /// serializer reads from the message.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// Passed through as the server sends it; nothing here checks its format.
        /// </summary>
        private string playerLink;
        private string userName;
        /// <summary>
        /// Free text from the server; it may be null when the server omits it.
        /// </summary>
        private string what;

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
        /// Gets or sets the identifier of the activity that raised the alert.
        /// </summary>
        [DataMember]
        public long ActivityId
        {
            get
            {
                return activityId;
            }
            set
            {
                activityId = value;
            }
        }

        /// <summary>
        /// Gets or sets the alert's description.
        /// </summary>
        [DataMember]
        public string AlertDescription
        {
            get
            {
                return alertDescription;
            }
            set
            {
                alertDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the alert's identifier.
        /// </summary>
        [DataMember]
        public int AlertId
        {
            get
            {
                return alertId;
            }
            set
            {
                alertId = value;
            }
        }

        /// <summary>
        /// Gets or sets the alert's name.
        /// </summary>
        [DataMember]
        public string AlertName
        {
            get
            {
                return alertName;
            }
            set
            {
                alertName = value;
            }
        }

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
        /// Gets or sets the date of the alert.
        /// </summary>
        [DataMember]
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// Gets or sets the link to the player.
        /// </summary>
        [DataMember]
        public string PlayerLink
        {
            get
            {
                return playerLink;
            }
            set
            {
                playerLink = value;
            }
        }

        /// <summary>
        /// Gets or sets user's name.
        /// </summary>
        [DataMember]
        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Gets or sets what triggered the alert.
        /// </summary>
        [DataMember]
        public string What
        {
            get
            {
                return what;
            }
            set
            {
                what = value;
            }
        }

        #endregion Properties
    }
}
