using System;
using System.Runtime.Serialization;

namespace ExternalApiInterface
{
    #region UserProductivityDto

    /// <summary>
    /// This class defines a user productivity.
    /// </summary>
    [DataContract]
    public class UserProductivityDto : IExtensibleDataObject
    {
        #region Private Members

        /// <summary>
        /// Holds members the server sends that this contract does not declare, so they are written
        /// back unchanged.
        /// </summary>
        private ExtensionDataObject extensionData;
        /// <summary>
        /// DateTimeOffset keeps the offset, while the session and alert contracts use DateTime,
        /// which does not.
        /// </summary>
        private DateTimeOffset date;
        /// <summary>
        /// A plain int whose unit is not defined here; it is not a DateTime.
        /// </summary>
        private int timeOfDay;
        /// <summary>
        /// A double, so fractions are kept: 90 seconds arrives as 1.5.
        /// </summary>
        private double totalMinutes;
        private string userName;

        #endregion Private Members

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
        /// Gets or sets the value of the date's property.
        /// </summary>
        [DataMember]
        public DateTimeOffset Date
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
        /// Gets or sets time of the day for this object.
        /// </summary>
        [DataMember]
        public int TimeOfDay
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

        /// <summary>
        /// Gets or sets total number of minutes.
        /// </summary>
        [DataMember]
        public double TotalMinutes
        {
            get
            {
                return totalMinutes;
            }
            set
            {
                totalMinutes = value;
            }
        }

        /// <summary>
        /// Gets or sets user's name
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

    #endregion UserProductivityDto
}
