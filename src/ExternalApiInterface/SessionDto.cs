using System;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    /// <summary>
    /// This class defines a session.
    /// </summary>
    [DataContract]
    [KnownType(typeof(SessionProductivityDto))]
    public class SessionDto : IExtensibleDataObject
    {
        #region Private Data Members

        /// <summary>
        /// Shared by SessionProductivityDto through inheritance, so unknown members of either type
        /// are kept here.
        /// </summary>
        private ExtensionDataObject extensionData;
        /// <summary>
        /// Kept as a string; it is not parsed into a Guid here.
        /// </summary>
        private string clientGuid;
        private DateTime loginDate;
        /// <summary>
        /// Nullable: null means no logout was recorded, so the session may still be open.
        /// </summary>
        private DateTime? logoutDate;
        /// <summary>
        /// An int, so zero is what remains when the server omits it; nothing here shows whether
        /// zero means there is no secondary user.
        /// </summary>
        private int secondaryUserId;
        /// <summary>
        /// The result's AfterSessionId is int and is matched against this value when paging.
        /// </summary>
        private int sessionId;
        private int userId;
        private string userName;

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
        /// Gets or sets the client's GUID.
        /// </summary>
        [DataMember]
        public string ClientGuid
        {
            get
            {
                return clientGuid;
            }
            set
            {
                clientGuid = value;
            }
        }

        /// <summary>
        /// Gets or sets the login date.
        /// </summary>
        [DataMember]
        public DateTime LoginDate
        {
            get
            {
                return loginDate;
            }
            set
            {
                loginDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the logout date.
        /// </summary>
        [DataMember]
        public DateTime? LogoutDate
        {
            get
            {
                return logoutDate;
            }
            set
            {
                logoutDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the secondary user's identifier.
        /// </summary>
        [DataMember]
        public int SecondaryUserId
        {
            get
            {
                return secondaryUserId;
            }
            set
            {
                secondaryUserId = value;
            }
        }

        /// <summary>
        /// Gets or sets the session's identifier.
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
        /// Gets or sets the user's identifier.
        /// </summary>
        [DataMember]
        public int UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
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

        #endregion Properties
    }
}
