using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ExternalApiInterface;
#pragma warning disable 1591, 8073, 8602, 8618

[GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DebuggerStepThrough, DataContract(Name = "BaseLoginRequestDto", Namespace = "http://schemas.datacontract.org/2004/07/ExternalApiInterface")]
[KnownType(typeof(ApiKeyLoginRequestDto))]
[KnownType(typeof(LoginRequestDto))]
public class BaseLoginRequestDto : IExtensibleDataObject
{
  private ExtensionDataObject extensionDataField;
  private string IpField;

  public ExtensionDataObject ExtensionData
  {
    get => extensionDataField;
    set => extensionDataField = value;
  }
  [DataMember]
  public string Ip
  {
    get => IpField;
    set => IpField = value;
  }
}

[GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DebuggerStepThrough, DataContract(Name = "ApiKeyLoginRequestDto", Namespace = "http://schemas.datacontract.org/2004/07/ExternalApiInterface")]
public class ApiKeyLoginRequestDto : BaseLoginRequestDto
{
  private string ApiKeyField;
  private string ServiceRegistrationTokenField;

  [DataMember]
  public string ApiKey
  {
    get => ApiKeyField;
    set => ApiKeyField = value;
  }
  [DataMember]
  public string ServiceRegistrationToken
  {
    get => ServiceRegistrationTokenField;
    set => ServiceRegistrationTokenField = value;
  }
}

[GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DebuggerStepThrough, DataContract(Name = "LoginRequestDto", Namespace = "http://schemas.datacontract.org/2004/07/ExternalApiInterface")]
public class LoginRequestDto : BaseLoginRequestDto
{
  private string PasswordField;
  private string UsernameField;

  [DataMember]
  public string Password
  {
    get => PasswordField;
    set => PasswordField = value;
  }
  [DataMember]
  public string Username
  {
    get => UsernameField;
    set => UsernameField = value;
  }
}

[GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DebuggerStepThrough, DataContract(Name = "LoginResultDto", Namespace = "http://schemas.datacontract.org/2004/07/ExternalApiInterface")]
public class LoginResultDto : IExtensibleDataObject
{
  private ExtensionDataObject extensionDataField;
  private string TicketField;

  public ExtensionDataObject ExtensionData
  {
    get => extensionDataField;
    set => extensionDataField = value;
  }
  [DataMember]
  public string Ticket
  {
    get => TicketField;
    set => TicketField = value;
  }
}

[GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DebuggerStepThrough, DataContract(Name = "QueryObjectDto", Namespace = "http://schemas.datacontract.org/2004/07/ExternalApiInterface")]
public class QueryObjectDto : IExtensibleDataObject
{
  private ExtensionDataObject extensionDataField;
  private long? AfterField;
  private DateTime? EndDateField;
  private int PageIndexField;
  private int PageSizeField;
  private DateTime? StartDateField;

  public ExtensionDataObject ExtensionData
  {
    get => extensionDataField;
    set => extensionDataField = value;
  }
  [DataMember]
  public long? After
  {
    get => AfterField;
    set => AfterField = value;
  }
  [DataMember]
  public DateTime? EndDate
  {
    get => EndDateField;
    set => EndDateField = value;
  }
  [DataMember]
  public int PageIndex
  {
    get => PageIndexField;
    set => PageIndexField = value;
  }
  [DataMember]
  public int PageSize
  {
    get => PageSizeField;
    set => PageSizeField = value;
  }
  [DataMember]
  public DateTime? StartDate
  {
    get => StartDateField;
    set => StartDateField = value;
  }
}

[GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DebuggerStepThrough, DataContract(Name = "SessionProductivityResultDto", Namespace = "http://schemas.datacontract.org/2004/07/ExternalApiInterface")]
public class SessionProductivityResultDto : IExtensibleDataObject
{
  private ExtensionDataObject extensionDataField;
	private List<SessionProductivityDto> ResultsField;
  private int TotalCountField;

  public ExtensionDataObject ExtensionData
  {
    get => extensionDataField;
    set => extensionDataField = value;
  }
  [DataMember]
  public List<SessionProductivityDto> Results
  {
    get => ResultsField;
    set => ResultsField = value;
  }
  [DataMember]
  public int TotalCount
  {
    get => TotalCountField;
    set => TotalCountField = value;
  }
}
