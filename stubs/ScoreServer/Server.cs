// Stand-in for the score web service: a small HTTP server on 127.0.0.1 that does the work of each
// method the game's back end sends, on data it keeps in memory for the run.
//
// Wire format: the request body is Base64 of the UTF-8 request XML, e.g.
// <root method="getstate"><token>T</token><username>U</username></root>. The reply is
// <?xml version="1.0" encoding="utf-8"?><string>BASE64</string>, where BASE64 encodes the reply XML
// <root method="NAME"><status>1</status><errormessage></errormessage>...</root>. A request that fails
// (unreadable, unknown method, bad token, bad team) gets <root method="error"> with status 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ScoreServer
{
	public class Server
	{
		public const double DefaultRoundSeconds = 7 * 24 * 3600;
		private const int TopListLength = 50;

		private readonly object gate = new object();
		private readonly double roundSeconds;
		private HttpListener listener;
		private Thread loop;
		private string user;
		private string loginUrl;
		private DateTime roundStart;

		private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
		private readonly Dictionary<string, string> states = new Dictionary<string, string>();
		// Key: (stage, team); team 1 is the light side, 2 the dark side.
		private readonly Dictionary<(int, int), double> grid = new Dictionary<(int, int), double>();
		// Key: (user, stage, hero); the best score kept for each.
		private readonly Dictionary<(string, int, int), int> best = new Dictionary<(string, int, int), int>();

		public Server(double roundSeconds = DefaultRoundSeconds)
		{
			this.roundSeconds = roundSeconds;
		}

		// user is the signed-in player; null or empty means nobody is logged in.
		public void Start(int port, string user, string loginUrl)
		{
			this.user = user ?? string.Empty;
			this.loginUrl = loginUrl ?? string.Empty;
			roundStart = DateTime.UtcNow;

			listener = new HttpListener();
			listener.Prefixes.Add(string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", port));
			listener.Start();
			loop = new Thread(Serve) { IsBackground = true, Name = "ScoreServer" };
			loop.Start();
		}

		public void Stop()
		{
			listener.Close();
			loop.Join();
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
				{
					return;
				}

				string body;
				using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
				{
					body = r.ReadToEnd();
				}

				string reply;
				lock (gate)
				{
					reply = Handle(Decode(body));
				}

				byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><string>" + Encode(reply) + "</string>");
				ctx.Response.ContentType = "text/xml; charset=utf-8";
				ctx.Response.ContentLength64 = bytes.Length;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		private static string Encode(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

		private static string Decode(string text)
		{
			try
			{
				return Encoding.UTF8.GetString(Convert.FromBase64String(text.Trim()));
			}
			catch (FormatException)
			{
				return null;
			}
		}

		private string Handle(string request)
		{
			XElement root;
			try
			{
				root = XElement.Parse(request ?? string.Empty);
			}
			catch (XmlException)
			{
				return Error("unreadable request");
			}

			try
			{
				return Dispatch(root);
			}
			catch (FormatException)
			{
				return Error("bad value in request");
			}
		}

		private string Dispatch(XElement root)
		{
			switch ((string)root.Attribute("method") ?? string.Empty)
			{
				case "gettoken": return GetToken();
				case "getstate": return GetState(root);
				case "savestate": return SaveState(root);
				case "setgrid": return SetGrid(root);
				case "getbalancesheet": return GetBalanceSheet();
				case "resetgrid": return ResetGrid();
				case "savescoretotoplist": return SaveScore(root);
				case "questformatsearchtoplist": return TopList(root);
				case "getloginurl": return Ok("getloginurl", "<loginurl>" + SecurityElement.Escape(loginUrl) + "</loginurl>");
				default: return Error("method name is not valid");
			}
		}

		private static string Ok(string method, string content)
		{
			return "<root method=\"" + method + "\"><status>1</status><errormessage></errormessage>" + content + "</root>";
		}

		private static string Error(string message)
		{
			return "<root method=\"error\"><status>0</status><errormessage>" + SecurityElement.Escape(message) + "</errormessage></root>";
		}

		private static int Int(XElement root, string name)
		{
			return int.Parse((string)root.Element(name) ?? string.Empty, CultureInfo.InvariantCulture);
		}

		// The request's token must have been issued to the request's username.
		private bool TokenValid(XElement root, out string name)
		{
			name = (string)root.Element("username") ?? string.Empty;
			string owner;
			return tokens.TryGetValue((string)root.Element("token") ?? string.Empty, out owner) && owner == name;
		}

		private string GetToken()
		{
			if (user.Length == 0)
			{
				return "<root method=\"gettoken\"><status>0</status><errormessage>not logged in</errormessage><username></username><token></token></root>";
			}

			string token = Guid.NewGuid().ToString("N");
			tokens[token] = user;
			return Ok("gettoken", "<username>" + SecurityElement.Escape(user) + "</username><token>" + token + "</token>");
		}

		private string GetState(XElement root)
		{
			string name;
			if (!TokenValid(root, out name))
			{
				return Error("invalid token");
			}

			// A user with nothing saved gets no data element, which the game reads as a new player.
			string data;
			if (!states.TryGetValue(name, out data))
			{
				return Ok("getstate", string.Empty);
			}
			return Ok("getstate", "<data>" + data + "</data>");
		}

		private string SaveState(XElement root)
		{
			string name;
			if (!TokenValid(root, out name))
			{
				return Error("invalid token");
			}

			XElement data = root.Element("data");
			states[name] = data == null ? string.Empty : string.Concat(data.Nodes().Select(n => n.ToString(SaveOptions.DisableFormatting)));
			return Ok("savestate", string.Empty);
		}

		private string SetGrid(XElement root)
		{
			string name;
			if (!TokenValid(root, out name))
			{
				return Error("invalid token");
			}

			int team = Int(root, "team");
			if (team != 1 && team != 2)
			{
				return Error("team must be 1 or 2");
			}

			(int, int) key = (Int(root, "stage"), team);
			double score;
			grid.TryGetValue(key, out score);
			grid[key] = score + Int(root, "score");
			return Ok("setgrid", string.Empty);
		}

		// Per stage the score of each team (Team_Id 1 light, 2 dark), then the totals (3 light,
		// 4 dark), then the seconds left in the round.
		private string GetBalanceSheet()
		{
			StringBuilder sb = new StringBuilder();
			foreach (int stage in grid.Keys.Select(k => k.Item1).Distinct().OrderBy(s => s))
			{
				for (int team = 1; team <= 2; team++)
				{
					double score;
					grid.TryGetValue((stage, team), out score);
					sb.AppendFormat(CultureInfo.InvariantCulture, "<entry><Team_Id>{0}</Team_Id><Stage_Id>{1}</Stage_Id><Score>{2}</Score></entry>", team, stage, score);
				}
			}
			for (int team = 1; team <= 2; team++)
			{
				double total = grid.Where(p => p.Key.Item2 == team).Sum(p => p.Value);
				sb.AppendFormat(CultureInfo.InvariantCulture, "<entry><Team_Id>{0}</Team_Id><Score>{1}</Score></entry>", team + 2, total);
			}

			double left = Math.Max(0, roundSeconds - (DateTime.UtcNow - roundStart).TotalSeconds);
			sb.AppendFormat(CultureInfo.InvariantCulture, "<timeleft totalseconds=\"{0:0.000}\"/>", left);
			return Ok("getbalancesheet", sb.ToString());
		}

		// Clears the team scores and starts a new round.
		private string ResetGrid()
		{
			grid.Clear();
			roundStart = DateTime.UtcNow;
			return Ok("resetgrid", string.Empty);
		}

		private string SaveScore(XElement root)
		{
			string name;
			if (!TokenValid(root, out name))
			{
				return Error("invalid token");
			}

			(string, int, int) key = (name, Int(root, "stage"), Int(root, "difficulty"));
			int score = int.Parse((string)root.Element("data")?.Element("score") ?? string.Empty, CultureInfo.InvariantCulture);
			int kept;
			if (!best.TryGetValue(key, out kept) || score > kept)
			{
				best[key] = score;
			}
			return Ok("savescoretotoplist", string.Empty);
		}

		// Each user once, best first, among the kept bests that match the optional stage and
		// difficulty (hero): the sum over stages of the user's best score on each stage.
		private string TopList(XElement root)
		{
			int? stage = root.Element("stage") == null ? (int?)null : Int(root, "stage");
			int? hero = root.Element("difficulty") == null ? (int?)null : Int(root, "difficulty");

			var rows = best
				.Where(p => (stage == null || p.Key.Item2 == stage) && (hero == null || p.Key.Item3 == hero))
				.GroupBy(p => (p.Key.Item1, p.Key.Item2), p => p.Value)
				.GroupBy(g => g.Key.Item1, g => g.Max())
				.Select(g => (User: g.Key, Score: g.Sum()))
				.OrderByDescending(r => r.Score).ThenBy(r => r.User, StringComparer.Ordinal)
				.Take(TopListLength);

			StringBuilder sb = new StringBuilder("<data>");
			foreach (var r in rows)
			{
				sb.AppendFormat(CultureInfo.InvariantCulture, "<scoredata user=\"{0}\" totalscore=\"{1}\"/>", SecurityElement.Escape(r.User), r.Score);
			}
			sb.Append("</data>");
			return Ok("questformatsearchtoplist", sb.ToString());
		}
	}
}
