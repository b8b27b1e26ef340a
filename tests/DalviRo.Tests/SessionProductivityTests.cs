using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace DalviRo.Tests;

[Collection(nameof(StandInFixture))]
public class SessionProductivityTests(StandInFixture standIn)
{
	readonly HttpClient _client = standIn.Client("InstallKey", "test-install-key");

	/// <summary>
	/// Returns the status, the body and only the log lines written during this call.
	/// </summary>
	async Task<(HttpStatusCode status, string body, string log)> Post(string url)
	{
		var mark = standIn.Log.Length;
		var response = await _client.PostAsync(url, null);
		return (response.StatusCode, await response.Content.ReadAsStringAsync(), standIn.Log[mark..]);
	}

	[Fact]
	public async Task FirstCallRefreshesTheTicketAndTheNextReusesIt()
	{
		// Clearing the stored ticket makes the first call authenticate.
		standIn.Configuration["Sellenix:ServerTicket"] = null;

		// SessionCount=2 with PageIndex=1 skips two of the three sessions. So totalCount is 3 and
		// the page holds only session 13.
		var first = await Post("/Sessions?SessionCount=2&PageIndex=1");
		// From the second day on only one session is in range, and it is fetched without
		// authenticating again.
		var second = await Post("/Sessions?Start=2026-03-02");

		Assert.Equal(HttpStatusCode.OK, first.status);
		Assert.Contains("GetSessionsProductivity token=", first.log);
		Assert.Contains("ticket=none", first.log);
		Assert.Contains("Authenticate token=", first.log);
		var page = JsonDocument.Parse(first.body).RootElement;
		Assert.Equal(3, page.GetProperty("totalCount").GetInt32());
		var session = Assert.Single(page.GetProperty("sessions").EnumerateArray());
		Assert.Equal((13, "00:45:00", "00:05:00", "00:40:00"), (session.GetProperty("sessionId").GetInt32(), session.GetProperty("duration").GetString(),
			session.GetProperty("idleTime").GetString(), session.GetProperty("productivityTime").GetString()));
		Assert.Equal(HttpStatusCode.OK, second.status);
		Assert.DoesNotContain("Authenticate", second.log);
		Assert.Equal(1, JsonDocument.Parse(second.body).RootElement.GetProperty("totalCount").GetInt32());
	}

	[Fact]
	public async Task ExpiredTicketIsRefreshed()
	{
		// A 2 second lifetime lets the 2.5 second wait below outlast the ticket.
		standIn.Data.TicketLifetime = TimeSpan.FromSeconds(2);
		try
		{
			await Post("/Sessions");
			await Task.Delay(TimeSpan.FromSeconds(2.5));

			var (status, _, log) = await Post("/Sessions");

			Assert.Equal(HttpStatusCode.OK, status);
			// The log must show the call refused as expired, then the authentication, then the
			// same operation repeated with a valid ticket.
			Assert.Matches(new Regex("ticket=expired.*Authenticate token=.*GetSessionsProductivity token=\\S+ tag=/Sessions ticket=valid", RegexOptions.Singleline), log);
		}
		finally
		{
			standIn.Data.TicketLifetime = TimeSpan.FromMinutes(30);
		}
	}

	[Fact]
	public async Task ServerWhoseCertificateIsNotTheMasterThumbprintIsNotAsked()
	{
		var kept = standIn.Configuration["Sellenix:MasterThumbprint"];
		standIn.Configuration["Sellenix:MasterThumbprint"] = "0000";
		try
		{
			var (status, _, log) = await Post("/Sessions");

			Assert.Equal(HttpStatusCode.InternalServerError, status);
			Assert.Equal("", log);
		}
		finally
		{
			standIn.Configuration["Sellenix:MasterThumbprint"] = kept;
		}
	}

	[Theory]
	[InlineData("Sellenix:Password", "wrong-password", true, HttpStatusCode.Unauthorized)]
	// a password that is not protected fails to unprotect, which the error controller answers with a problem
	[InlineData("Sellenix:Password", "not protected", false, HttpStatusCode.InternalServerError)]
	public async Task FailedRefreshIsRefused(string setting, string value, bool protect, HttpStatusCode expected)
	{
		var kept = standIn.Configuration[setting];
		standIn.Configuration["Sellenix:ServerTicket"] = null;
		// The protected value unprotects like a real setting, so the wrong password reaches the
		// server and is refused with 401.
		standIn.Configuration[setting] = protect ? standIn.Protect(value) : value;
		try
		{
			Assert.Equal(expected, (await Post("/Sessions")).status);
		}
		finally
		{
			standIn.Configuration[setting] = kept;
		}
	}
}
