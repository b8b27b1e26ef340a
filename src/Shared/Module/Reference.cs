namespace Shared.Module {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GenericFaultStatus", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
    public enum GenericFaultStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Generic = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unauthorized = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Expired = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidOperationException = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoConnection = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoSqlConnection = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoEnterpriseLicense = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DemoRights = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Duplicate = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ArchiveIsUnknown = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CorruptedSessionData = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidMasterCertificate = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ActiveDirectoryAdminRules = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IOPermissionDenied = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UserContainedInMoreThanOneGroup = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientRpcError = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientTimeout = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientOffline = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TooManyRows = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAllowedAction = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoClientsSelected = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoActivitiesSelected = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IncorrectPassword = 22,
    }
}

namespace ExternalApiInterface {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ExternalApiInterface.IExternalApiProvider")]
    public interface IExternalApiProvider {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetThumbprint", ReplyAction="http://tempuri.org/IExternalApiProvider/GetThumbprintResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetThumbprintGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        string GetThumbprint();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetThumbprint", ReplyAction="http://tempuri.org/IExternalApiProvider/GetThumbprintResponse")]
        System.Threading.Tasks.Task<string> GetThumbprintAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/Authenticate", ReplyAction="http://tempuri.org/IExternalApiProvider/AuthenticateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/AuthenticateGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        LoginResultDto Authenticate(LoginRequestDto request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/Authenticate", ReplyAction="http://tempuri.org/IExternalApiProvider/AuthenticateResponse")]
        System.Threading.Tasks.Task<LoginResultDto> AuthenticateAsync(LoginRequestDto request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/AuthenticateByApiKey", ReplyAction="http://tempuri.org/IExternalApiProvider/AuthenticateByApiKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/AuthenticateByApiKeyGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        LoginResultDto AuthenticateByApiKey(ApiKeyLoginRequestDto request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/AuthenticateByApiKey", ReplyAction="http://tempuri.org/IExternalApiProvider/AuthenticateByApiKeyResponse")]
        System.Threading.Tasks.Task<LoginResultDto> AuthenticateByApiKeyAsync(ApiKeyLoginRequestDto request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/CreateCancellationToken", ReplyAction="http://tempuri.org/IExternalApiProvider/CreateCancellationTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/CreateCancellationTokenGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        string CreateCancellationToken(string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/CreateCancellationToken", ReplyAction="http://tempuri.org/IExternalApiProvider/CreateCancellationTokenResponse")]
        System.Threading.Tasks.Task<string> CreateCancellationTokenAsync(string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/CancelRequest", ReplyAction="http://tempuri.org/IExternalApiProvider/CancelRequestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/CancelRequestGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        void CancelRequest(string token, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/CancelRequest", ReplyAction="http://tempuri.org/IExternalApiProvider/CancelRequestResponse")]
        System.Threading.Tasks.Task CancelRequestAsync(string token, string tag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetSessionsProductivity", ReplyAction="http://tempuri.org/IExternalApiProvider/GetSessionsProductivityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetSessionsProductivityGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        SessionProductivityResultDto GetSessionsProductivity(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetSessionsProductivity", ReplyAction="http://tempuri.org/IExternalApiProvider/GetSessionsProductivityResponse")]
        System.Threading.Tasks.Task<SessionProductivityResultDto> GetSessionsProductivityAsync(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetSessions", ReplyAction="http://tempuri.org/IExternalApiProvider/GetSessionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetSessionsGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        SessionResultDto GetSessions(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetSessions", ReplyAction="http://tempuri.org/IExternalApiProvider/GetSessionsResponse")]
        System.Threading.Tasks.Task<SessionResultDto> GetSessionsAsync(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetUsers", ReplyAction="http://tempuri.org/IExternalApiProvider/GetUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetUsersGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        System.Collections.Generic.List<System.Tuple<int, string>> GetUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetUsers", ReplyAction="http://tempuri.org/IExternalApiProvider/GetUsersResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<System.Tuple<int, string>>> GetUsersAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetUserProductivity", ReplyAction="http://tempuri.org/IExternalApiProvider/GetUserProductivityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetUserProductivityGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        System.Collections.Generic.List<UserProductivityDto> GetUserProductivity(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetUserProductivity", ReplyAction="http://tempuri.org/IExternalApiProvider/GetUserProductivityResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<UserProductivityDto>> GetUserProductivityAsync(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetClients", ReplyAction="http://tempuri.org/IExternalApiProvider/GetClientsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetClientsGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        System.Collections.Generic.List<System.Tuple<string, string>> GetClients();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetClients", ReplyAction="http://tempuri.org/IExternalApiProvider/GetClientsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<System.Tuple<string, string>>> GetClientsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetAppStatistics", ReplyAction="http://tempuri.org/IExternalApiProvider/GetAppStatisticsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetAppStatisticsGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        System.Collections.Generic.List<StatisticsResultDto> GetAppStatistics(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetAppStatistics", ReplyAction="http://tempuri.org/IExternalApiProvider/GetAppStatisticsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<StatisticsResultDto>> GetAppStatisticsAsync(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetUrlStatistics", ReplyAction="http://tempuri.org/IExternalApiProvider/GetUrlStatisticsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetUrlStatisticsGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        System.Collections.Generic.List<StatisticsResultDto> GetUrlStatistics(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetUrlStatistics", ReplyAction="http://tempuri.org/IExternalApiProvider/GetUrlStatisticsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.List<StatisticsResultDto>> GetUrlStatisticsAsync(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetAlerts", ReplyAction="http://tempuri.org/IExternalApiProvider/GetAlertsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetAlertsGenericFaultFault", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        AlertResultDto GetAlerts(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetAlerts", ReplyAction="http://tempuri.org/IExternalApiProvider/GetAlertsResponse")]
        System.Threading.Tasks.Task<AlertResultDto> GetAlertsAsync(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetEndpointAccessRequests", ReplyAction="http://tempuri.org/IExternalApiProvider/GetEndpointAccessRequestsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Shared.Module.GenericFault), Action="http://tempuri.org/IExternalApiProvider/GetEndpointAccessRequestsGenericFaultFault" +
            "", Name="GenericFault", Namespace="http://schemas.datacontract.org/2004/07/Shared.Module")]
        ExternalApiInterface.AccessRequests.EndpointAccessRequestsResultDto GetEndpointAccessRequests(QueryObjectDto query);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IExternalApiProvider/GetEndpointAccessRequests", ReplyAction="http://tempuri.org/IExternalApiProvider/GetEndpointAccessRequestsResponse")]
        System.Threading.Tasks.Task<ExternalApiInterface.AccessRequests.EndpointAccessRequestsResultDto> GetEndpointAccessRequestsAsync(QueryObjectDto query);
    }
}
