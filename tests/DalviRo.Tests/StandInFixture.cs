using ExternalApiProvider;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace DalviRo.Tests;

/// <summary>
/// The back end as the program joins it, asking the stand-in server on this machine's loopback,
/// which answers from the tests' own data: one of each for the whole collection.
/// </summary>
public sealed class StandInFixture : IDisposable
{
	readonly NetTcpServer _server = new();
	readonly StringWriter _log = new();
	readonly TextWriter _syncLog;

	public StandInData Data { get; } = StandInData.Load(Path.Combine(AppContext.BaseDirectory, "testdata.json"));
	public WebApplicationFactory<Program> Factory { get; }
	public IConfiguration Configuration => Factory.Services.GetRequiredService<IConfiguration>();
	/// <summary>
	/// Whether the stand-in drops the connection instead of answering a CancelRequest.
	/// </summary>
	public bool DropCancelConnections { get; set; }

	public StandInFixture()
	{
		_syncLog = TextWriter.Synchronized(_log);
		var service = new ExternalApiService(Data, _server.Certificate.Thumbprint, _syncLog);
		_server.Start(request =>
		{
			var reply = service.Handle(request);
			return DropCancelConnections && request.Headers.Action.EndsWith("/CancelRequest") ? throw new IOException("connection dropped") : reply;
		});
		Factory = CreateBackEnd(new()
		{
			["Sellenix:Server"] = "localhost",
			["Sellenix:Username"] = "tester",
			["Sellenix:MasterThumbprint"] = _server.Certificate.Thumbprint,
			["Sellenix:InstallKey"] = "test-install-key",
		});
		Configuration["Sellenix:Password"] = Protect("test-password");
	}

	/// <summary>
	/// What the stand-in has logged so far.
	/// </summary>
	public string Log
	{
		get { lock (_syncLog) return _log.ToString(); }
	}

	public string Protect(string text) =>
		Factory.Services.GetRequiredService<IDataProtectionProvider>().CreateProtector("AppSettings").Protect(text);

	public HttpClient Client(string header, string value)
	{
		var client = Factory.CreateClient();
		client.DefaultRequestHeaders.Add(header, value);
		return client;
	}

	public static WebApplicationFactory<Program> CreateBackEnd(Dictionary<string, string?> settings) =>
		new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
			builder.ConfigureAppConfiguration((_, configuration) => configuration.AddInMemoryCollection(settings)));

	public void Dispose()
	{
		Factory.Dispose();
		_server.Dispose();
	}
}

[CollectionDefinition(nameof(StandInFixture))]
public class StandInCollection : ICollectionFixture<StandInFixture>;
