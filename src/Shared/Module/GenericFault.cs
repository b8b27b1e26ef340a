namespace Shared.Module {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Detail of the faults the server raises; Status says what went wrong.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
    public class GenericFault {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public GenericFaultStatus Status { get; set; }
    }
}
