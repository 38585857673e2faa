using System;
using System.Net.Sockets;

/// <summary>
/// Starts the score server stand-in in this process when the "be" parameter points at this
/// machine and nothing answers there, so one command starts all.
/// </summary>
public static class ScoreServerLauncher
{
	public static ScoreServer.Server EnsureRunning(string src, string user)
	{
		int at = src.IndexOf("be=", StringComparison.Ordinal);
		if (at < 0)
			return null;
		string be = src.Substring(at + 3).Split('&')[0];
		Uri uri;
		if (!Uri.TryCreate(Uri.UnescapeDataString(be), UriKind.Absolute, out uri) || !(uri.Host == "127.0.0.1" || uri.Host == "localhost"))
			return null;
		try
		{
			using (TcpClient probe = new TcpClient())
			{
				probe.Connect("127.0.0.1", uri.Port);
				return null;
			}
		}
		catch (SocketException)
		{
		}
		ScoreServer.Server server = new ScoreServer.Server();
		server.Start(uri.Port, user, "http://127.0.0.1:" + uri.Port + "/signin");
		Console.WriteLine("Score server stand-in started on 127.0.0.1:" + uri.Port + (string.IsNullOrEmpty(user) ? " (not logged in)" : " (user " + user + ")"));
		return server;
	}
}
