/*
 * Runs the back end in process with nothing listening at its server address. It checks what the
 * back end answers without a server: 401 for missing keys, 503 when the server can't be reached,
 * and the list of Swagger routes. xUnit builds a fresh factory for each test and disposes it
 * afterwards through IDisposable.
 */
using System.Net;
using System.Text.Json;

namespace DalviRo.Tests;

/// <summary>
/// The back end with Sellenix:Server pointing at an address of this machine where nothing listens.
/// </summary>
public class BackEndTests : IDisposable
{
	readonly Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactory<Program> _factory =
		StandInFixture.CreateBackEnd(new() { ["Sellenix:Server"] = "127.0.0.2", ["Sellenix:InstallKey"] = "test-install-key" });

	public void Dispose() => _factory.Dispose();

	[Fact]
	public async Task RequestWithoutApiKeyIsRefusedBeforeTheServerIsAsked()
	{
		var response = await _factory.CreateClient().GetAsync("/User");

		Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
	}

	[Theory]
	[InlineData(null)]
	[InlineData("wrong-install-key")]
	public async Task SessionProductivityWithoutTheRightInstallKeyIsRefused(string? installKey)
	{
		var request = new HttpRequestMessage(HttpMethod.Post, "/Sessions");
		if (installKey != null)
			request.Headers.Add("InstallKey", installKey);

		var response = await _factory.CreateClient().SendAsync(request);

		Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
	}

	[Fact]
	public async Task UnreachableServerAnswers503ThroughErrorController()
	{
		var client = _factory.CreateClient();
		// With an ApiKey present, the request gets past the key check and fails only when
		// connecting. The error controller answers that with 503.
		client.DefaultRequestHeaders.Add("ApiKey", "test-api-key");

		var response = await client.GetAsync("/User");

		Assert.Equal(HttpStatusCode.ServiceUnavailable, response.StatusCode);
	}

	[Fact]
	public async Task SwaggerDescribesEveryControllerRouteButError()
	{
		var swagger = JsonDocument.Parse(await _factory.CreateClient().GetStringAsync("/swagger/v1/swagger.json"));

		// The route names are compared in sorted order, and /Error must not appear among them.
		Assert.Equal(
			["/AccessRequests/GetEndpointAccessRequests", "/Alerts", "/Client", "/Sessions", "/Statistics/GetApp", "/Statistics/GetUrl", "/User", "/User/GetProductivity"],
			swagger.RootElement.GetProperty("paths").EnumerateObject().Select(path => path.Name).Order());
	}
}
