/*
 * Query and response models for the access request endpoint. The filter is bound from the query
 * string, and the response carries an AfterId with the list of requests.
 */
namespace DalviRo.Models.AccessRequests;

public class EndpointAccessRequestDto {
    public int Id { get; set; }
    public DateTime RequestedAt { get; set; }
    public string UserName { get; set; }
    public TimeSpan? SessionDuration { get; set; }
    public TimeSpan? SessionProductiveDuration { get; set; }
    public string Status { get; set; }
    public string RemoteIp { get; set; }
    public DateTime? StatusChangedAt { get; set; }
    public string StatusChangedBy { get; set; }
    public string StatusChangeComment { get; set; }
}

public class EndpointAccessRequestsFilterDto : BaseFilterDto {
    /// <summary>
    /// The controller rejects values above 1000 with 400. A null value skips that check.
    /// </summary>
    public int? Count { get; set; }

    public int? AfterId { get; set; }
}

public class EndpointAccessRequestsResponse {
    public int? AfterId { get; set; }

    public List<EndpointAccessRequestDto> Requests { get; set; }
}
