// Stand-in for the monitoring server's External API: the data it answers from, read from a JSON file.
using System.Text.Json;
using ExternalApiInterface;
using ExternalApiInterface.AccessRequests;

namespace ExternalApiProvider;

public sealed class StandInData
{
	public List<Account> Accounts { get; set; } = [];
	public TimeSpan TicketLifetime { get; set; } = TimeSpan.FromMinutes(30);
	/// <summary>
	/// How long each data operation waits before it answers, so that a caller can drop a request.
	/// </summary>
	public TimeSpan ResponseDelay { get; set; }
	public List<Tuple<int, string>> Users { get; set; } = [];
	public List<Tuple<string, string>> Clients { get; set; } = [];
	public List<SessionProductivityDto> Sessions { get; set; } = [];
	public List<AlertDto> Alerts { get; set; } = [];
	public List<EndpointAccessRequestDto> AccessRequests { get; set; } = [];
	public List<StatisticsResultDto> AppStatistics { get; set; } = [];
	public List<StatisticsResultDto> UrlStatistics { get; set; } = [];
	public List<UserProductivityDto> UserProductivity { get; set; } = [];

	public static StandInData Load(string path) =>
		JsonSerializer.Deserialize<StandInData>(File.ReadAllText(path), new JsonSerializerOptions(JsonSerializerDefaults.Web))!;
}

public sealed class Account
{
	public string Username { get; set; } = "";
	public string Password { get; set; } = "";
	public List<string> ApiKeys { get; set; } = [];
}
