// Stand-in for the score web service: runs the server on 127.0.0.1 until Ctrl+C.
// dotnet run --project stubs/ScoreServer -- --port 8642 [--user NAME] [--loginurl URL] [--round SECONDS]
using System;
using System.Globalization;
using System.Threading;

namespace ScoreServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8642;
			string user = null;
			string loginUrl = null;
			double roundSeconds = Server.DefaultRoundSeconds;

			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
					case "--user": user = args[i + 1]; break;
					case "--loginurl": loginUrl = args[i + 1]; break;
					case "--round": roundSeconds = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
					default:
						Console.Error.WriteLine("usage: --port N [--user NAME] [--loginurl URL] [--round SECONDS]");
						return 2;
				}
			}

			Server server = new Server(roundSeconds);
			server.Start(port, user, loginUrl ?? "http://127.0.0.1:" + port + "/signin");
			Console.WriteLine("Score server stand-in on http://127.0.0.1:{0}/ (user: {1})", port, user ?? "none, not logged in");

			ManualResetEventSlim stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.Wait();
			server.Stop();
			return 0;
		}
	}
}
