// Stand-in for the game server: starts the listener on 127.0.0.1 (dotnet run --project stubs/GameServer [-- --port N]).
namespace GameServer;

public static class Program
{
	public static void Main(string[] args)
	{
		int data = System.Array.IndexOf(args, "--data");
		var server = new Server(data >= 0 ? args[data + 1] : null);
		int port = Server.DefaultPort;
		for (int i = 0; i < args.Length; ++i)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--maintenance") server.Maintenance = true;
			else if (args[i] == "--whitelist") server.WhiteList.Add(args[++i]);
			else if (args[i] == "--app-version") server.AppVersion = args[++i];
			else if (args[i] == "--new-week") server.NewWeek = true;
			else if (args[i] == "--feature") server.Features[args[++i]] = true;
			else if (args[i] == "--point-use") server.PointUseStart = true;
		}
		server.Start(port);
		Console.WriteLine($"game server stand-in on http://127.0.0.1:{port} (data: {server.DataDir}); Ctrl+C stops it");
		var stop = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
		stop.Wait();
		server.Stop();
	}
}
