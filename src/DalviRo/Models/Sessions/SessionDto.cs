/*
 * Session models. SessionProductivityDto extends SessionDto with a client name and duration, idle
 * and productive time spans. The productivity filter adds SessionCount and PageIndex to the date
 * range.
 */
using System.Diagnostics.CodeAnalysis;

namespace DalviRo.Models.Sessions;

[ExcludeFromCodeCoverage]
public class SessionDto
{
    public int SessionId { get; set; }

    public int UserId { get; set; }

    public int SecondaryUserId { get; set; }

    public string? UserName { get; set; }

    public string? ClientGuid { get; set; }

    public DateTime LoginDate { get; set; }

    public DateTime? LogoutDate { get; set; }
}

[ExcludeFromCodeCoverage]
public class SessionProductivityDto : SessionDto
{
    public string? ClientName { get; set; }

    public TimeSpan Duration { get; set; }

    public TimeSpan IdleTime { get; set; }

    public TimeSpan ProductivityTime { get; set; }
}

public class SessionProductivityFilterDto: BaseFilterDto
{
    public int? SessionCount { get; set; }
    public int? PageIndex { get; set; }
}

/// <summary>
/// TotalCount is a separate number from the length of Sessions.
/// </summary>
public class SessionsProductivityResponse
{
    public int TotalCount { get; set; }

    public List<SessionProductivityDto>? Sessions { get; set; }
}
