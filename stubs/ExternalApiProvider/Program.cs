// Stand-in for the monitoring server's External API: listens on net.tcp://127.0.0.1:22713 and
// answers from the JSON data file named by its argument.
using ExternalApiProvider;

if (args.Length != 1)
{
	Console.Error.WriteLine("usage: dotnet run --project stubs/ExternalApiProvider -- DATA.json");
	return 1;
}

using var server = new NetTcpServer();
server.Start(new ExternalApiService(StandInData.Load(args[0]), server.Certificate.Thumbprint, Console.Out).Handle);
Console.WriteLine($"Listening on port {NetTcpServer.Port}; certificate thumbprint {server.Certificate.Thumbprint}");
Thread.Sleep(Timeout.Infinite);
return 0;
