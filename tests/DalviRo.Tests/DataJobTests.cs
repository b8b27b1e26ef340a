using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace DalviRo.Tests;

[Collection(nameof(StandInFixture))]
public class DataJobTests(StandInFixture standIn)
{
	readonly HttpClient _client = standIn.Client("ApiKey", "test-api-key");

	/// <summary>
	/// Every call through this helper must answer 200, and the parsed root element is returned.
	/// </summary>
	async Task<JsonElement> Get(string url)
	{
		var response = await _client.GetAsync(url);
		Assert.Equal(HttpStatusCode.OK, response.StatusCode);
		return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
	}

	/// <summary>
	/// ToString gives a JSON number's raw text, so numeric ids compare as strings such as "23".
	/// </summary>
	static IEnumerable<string?> Values(JsonElement items, string name) =>
		items.EnumerateArray().Select(item => item.GetProperty(name).ToString());

	[Fact]
	public async Task AccessRequestsArePagedByAfterId()
	{
		// With Count=2 the first page holds the two lowest ids. afterId is the last id sent, 22,
		// because more remain. Passing 22 back returns the rest, id 23, with afterId null.
		var first = await Get("/AccessRequests/GetEndpointAccessRequests?Count=2");
		var rest = await Get("/AccessRequests/GetEndpointAccessRequests?Count=2&AfterId=22");

		Assert.Equal(22, first.GetProperty("afterId").GetInt32());
		Assert.Equal(["carol", "dave"], Values(first.GetProperty("requests"), "userName"));
		// The duration arrives as an "hh:mm:ss" string through TimeSpanToStringConverter.
		Assert.Equal("01:15:00", first.GetProperty("requests")[0].GetProperty("sessionDuration").GetString());
		Assert.Equal(JsonValueKind.Null, rest.GetProperty("afterId").ValueKind);
		Assert.Equal(["23"], Values(rest.GetProperty("requests"), "id"));
	}

	[Fact]
	public async Task AlertsArePagedByAfterActivityIdWithinTheDates()
	{
		// Start and End bracket one day, and AlertCount=1 becomes a page size of 1. The first page
		// holds activity 500, and the page after 500 holds 501 with no further cursor.
		var first = await Get("/Alerts?AlertCount=1&Start=2026-03-01&End=2026-03-01T23:59:59");
		var rest = await Get("/Alerts?AlertCount=1&AfterActivityId=500&Start=2026-03-01&End=2026-03-01T23:59:59");

		Assert.Equal(500, first.GetProperty("afterActivityId").GetInt64());
		Assert.Equal(["USB"], Values(first.GetProperty("alerts"), "alertName"));
		Assert.Equal(JsonValueKind.Null, rest.GetProperty("afterActivityId").ValueKind);
		Assert.Equal(["501"], Values(rest.GetProperty("alerts"), "activityId"));
	}

	[Fact]
	public async Task SessionsArePagedByAfterSessionId()
	{
		var first = await Get("/Sessions?Count=2");
		var rest = await Get("/Sessions?Count=2&AfterSessionId=12");

		Assert.Equal(12, first.GetProperty("afterSessionId").GetInt32());
		Assert.Equal(["11", "12"], Values(first.GetProperty("sessions"), "sessionId"));
		// After session 12, only the session with this login time remains.
		Assert.Equal(["2026-03-02T08:00:00"], Values(rest.GetProperty("sessions"), "loginDate"));
	}

	[Fact]
	public async Task ClientTypesAndUsersAreListedAsPairs()
	{
		var clients = await Get("/Client");
		var users = await Get("/User");

		// Tuples serialize as item1 and item2, so clients and users come back as pairs.
		Assert.Equal(["Full"], Values(clients, "item1"));
		Assert.Equal(["7", "8"], Values(users, "item1"));
		Assert.Equal(["carol", "dave"], Values(users, "item2"));
	}

	[Fact]
	public async Task AppStatisticsWithinTheDates()
	{
		// Only Start is given, so the range is open at the end.
		var statistics = await Get("/Statistics/GetApp?Start=2026-03-02");

		Assert.Equal(["13"], Values(statistics, "sessionId"));
		Assert.Equal("excel.exe", statistics[0].GetProperty("data")[0].GetProperty("key").GetString());
		Assert.Equal("00:35:00", statistics[0].GetProperty("data")[0].GetProperty("duration").GetString());
	}

	[Fact]
	public async Task UrlStatistics()
	{
		var statistics = await Get("/Statistics/GetUrl");

		Assert.Equal("https://example.com", statistics[0].GetProperty("data")[0].GetProperty("key").GetString());
		Assert.Equal("00:12:30", statistics[0].GetProperty("data")[0].GetProperty("duration").GetString());
	}

	[Fact]
	public async Task UserProductivityWithinTheDates()
	{
		// Only End is given, so items up to noon of that day are kept.
		var productivity = await Get("/User/GetProductivity?End=2026-03-01T12:00:00");

		Assert.Equal(["90"], Values(productivity, "totalMinutes"));
	}

	[Theory]
	[InlineData("GET", "/AccessRequests/GetEndpointAccessRequests?Count=1001", "\"Limit exceeded\"")]
	[InlineData("GET", "/Alerts?AlertCount=1001", "\"Limit exceeded\"")]
	[InlineData("GET", "/Sessions?Count=1001", "\"Limit exceeded\"")]
	[InlineData("POST", "/Sessions?SessionCount=1001", "\"Session count exceeded\"")]
	public async Task CountsOver1000AreRefusedWithoutAskingForData(string method, string url, string message)
	{
		var request = new HttpRequestMessage(new HttpMethod(method), url);
		request.Headers.Add("InstallKey", "test-install-key");
		// The mark limits the last assertion to log lines written after this point.
		var mark = standIn.Log.Length;

		var response = await _client.SendAsync(request);

		Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
		Assert.Equal(message, await response.Content.ReadAsStringAsync());
		// Only ticket-free operations may appear. Once "ticket=not needed" is removed, any
		// "ticket=" left would mean a data operation reached the server.
		Assert.DoesNotContain("ticket=", standIn.Log[mark..].Replace("ticket=not needed", ""));
	}

	[Theory]
	[InlineData("wrong-api-key")]
	[InlineData("")]
	public async Task RefusedApiKeyIs401(string apiKey)
	{
		// An empty key is refused just like a wrong one.
		var response = await standIn.Client("ApiKey", apiKey).GetAsync("/User");

		Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
	}

	[Fact]
	public async Task ServerFaultIs500ThroughErrorControllerAndLoggedWithItsCaller()
	{
		var console = Console.Out;
		var output = new StringWriter();
		// Console output is captured so the Serilog line can be checked. The writer is
		// synchronized because log writes can come from other threads.
		Console.SetOut(TextWriter.Synchronized(output));
		try
		{
			var response = await _client.GetAsync("/Statistics/GetApp?Start=2026-03-02&End=2026-03-01");

			Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
		}
		finally
		{
			Console.SetOut(console);
		}
		// The pattern follows the console template: the thread id in brackets, then the caller and
		// the fault message.
		Assert.Matches(@"\(\d+\) D\.C\.BaseApiController`1\.OnFaultExceptionAsync: StartDate is after EndDate", output.ToString());
	}

	[Theory]
	[InlineData(false)]
	// a cancel call that fails, here on a dropped connection, leaves the back end running
	[InlineData(true)]
	public async Task CancellationTokenReachesTheServerAndADroppedRequestCancelsIt(bool dropCancelConnection)
	{
		var mark = standIn.Log.Length;
		// A 3 second delay on valid tickets outlasts the 1 second client timeout, so the request
		// is cancelled while the server is still answering.
		standIn.Data.ResponseDelay = TimeSpan.FromSeconds(3);
		standIn.DropCancelConnections = dropCancelConnection;
		try
		{
			await Assert.ThrowsAnyAsync<OperationCanceledException>(() => _client.GetAsync("/Client", new CancellationTokenSource(TimeSpan.FromSeconds(1)).Token));
			// Waits up to 50 × 100 ms for the cancel to be logged, then 500 ms more.
			for (var wait = 0; wait < 50 && !standIn.Log[mark..].Contains("cancelled"); wait++)
				await Task.Delay(100);
			await Task.Delay(500);
		}
		finally
		{
			standIn.Data.ResponseDelay = TimeSpan.Zero;
			standIn.DropCancelConnections = false;
		}
		// A later call must still succeed, even when the cancel call's connection was dropped.
		Assert.Equal(HttpStatusCode.OK, (await _client.GetAsync("/User")).StatusCode);

		var log = standIn.Log[mark..];
		// The token created for tag /Client must be the one sent with GetClients and also the one
		// cancelled.
		var token = Regex.Match(log, "created token=(\\w+) tag=/Client").Groups[1].Value;
		Assert.Contains($"GetClients token={token} tag=/Client ticket=valid", log);
		Assert.Contains($"cancelled token={token} tag=/Client", log);
	}
}
