using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>
/// The back end client (LegoBackEnd and its commands) against the score server stand-in, driven
/// the way the game drives it: a "BackEnd" object whose Update runs LegoBackEnd.Update each frame,
/// and the BackEnd, Grid and LeaderBoard calls the screens make.
/// </summary>
public class BackEndTests : IDisposable
{
	private const string LoginUrl = "http://127.0.0.1/login";

	private ScoreServer.Server _server;
	private BackEnd _backEnd;
	private CommResult _result;
	private int _port;

	/// <summary>
	/// Resets the world, starts the stand-in on a free port with user signed in (null: nobody),
	/// or leaves the port closed, points the client at it and adds the "BackEnd" object.
	/// </summary>
	private void Setup(string user, bool serverUp = true)
	{
		Engine.Reset();
		_port = FreePort();
		if (serverUp)
		{
			_server = new ScoreServer.Server();
			_server.Start(_port, user, LoginUrl);
		}
		LegoBackEnd.SetURI("http://127.0.0.1:" + _port + "/hiscore/Info");

		GameObject go = new GameObject("BackEnd");
		_backEnd = (BackEnd)go.AddComponent(typeof(BackEnd));
		Engine.Frame();
	}

	public void Dispose()
	{
		if (_server != null)
			_server.Stop();
	}

	private static int FreePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	private void Done(CommResult cr, string msg)
	{
		_result = cr;
	}

	/// <summary>Runs frames until done holds; no game message may throw on the way.</summary>
	private static void FramesUntil(Func<bool> done, int maxFrames = 200)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			Engine.Frame();
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>Starts op with Done as its callback and runs frames until Done is called.</summary>
	private CommResult Run(Action<LegoBackEndCallbackStr> op, int maxFrames = 200)
	{
		_result = CommResult.IN_PROGRESS;
		op(Done);
		FramesUntil(() => _result != CommResult.IN_PROGRESS, maxFrames);
		return _result;
	}

	[Fact]
	public void SaveThenLoad_RestoresThePlayerState()
	{
		Setup("Ann");

		Assert.Equal(CommResult.DONE_OK, Run(cb => _backEnd.Load(cb)));
		Assert.True(_backEnd.IsLoggedIn);
		Assert.Equal("Ann", LegoBackEnd.username);

		PlayerSession.characterPrg[Characters.ANAKIN].bricksToAssign = 3;
		string xml = PlayerSession.GetXMLState();
		Assert.Equal(CommResult.DONE_OK, Run(cb => _backEnd.Save(xml, cb)));

		PlayerSession.Clear();
		Assert.Equal(CommResult.DONE_OK, Run(cb => _backEnd.Load(cb)));
		Assert.Equal(3, PlayerSession.characterPrg[Characters.ANAKIN].bricksToAssign);
		Assert.Equal(xml, PlayerSession.GetXMLState());
	}

	[Fact]
	public void GridSave_ThenGridLoad_GivesEachSidesShare()
	{
		Setup("Ann");

		Assert.Equal(CommResult.DONE_OK, Run(cb => Grid.Save(4, Team.REPUBLIC, 300, cb)));
		Assert.Equal(CommResult.DONE_OK, Run(cb => Grid.Save(4, Team.SEPARATIST, 100, cb)));
		Assert.Equal(CommResult.DONE_OK, Run(cb => Grid.Load(cb)));

		Assert.Equal(75, Grid.GetLightSideScoreForLevel(4));
		Assert.Equal(25, Grid.GetDarkSideScoreForLevel(4));
		Assert.Equal(LevelConqueror.LIGHT, Grid.GetConquerorForLevel(4));
		Assert.Equal(300.0, Grid.GetTotalLightSideScore());
		Assert.Equal(100.0, Grid.GetTotalDarkSideScore());
		// A fresh 7-day round: 6 days and 23 whole hours left.
		Assert.Equal("23", Grid.GetLeftTimeHours());
	}

	[Fact]
	public void ServerDown_LoadRetriesFiveTimesThenReportsTheError()
	{
		Setup("Ann", serverUp: false);
		TextWriter output = Engine.Output;
		StringWriter log = new StringWriter();
		Engine.Output = log;
		try
		{
			// Each retry waits 5 s of real time, 100 frames.
			Assert.Equal(CommResult.DONE_ERROR, Run(cb => _backEnd.Load(cb), 1000));
		}
		finally
		{
			Engine.Output = output;
		}
		Assert.Equal(CommResult.DONE_ERROR, _backEnd.GetCommandResult());
		Assert.True(Time.realtimeSinceStartup >= 5 * 5f);

		// The first try and five retries, each failing at the token request.
		string[] errors = log.ToString().Split("[BackEnd][getToken] Error");
		Assert.Equal(1 + 5, errors.Length - 1);
	}

	[Fact]
	public void ServerDownDuringASave_TheDelayedRetrySavesTheStateOnceItIsBack()
	{
		Setup("Ann");
		Assert.Equal(CommResult.DONE_OK, Run(cb => _backEnd.Load(cb)));
		_server.Stop();

		PlayerSession.characterPrg[Characters.ANAKIN].bricksToAssign = 3;
		string xml = PlayerSession.GetXMLState();
		_result = CommResult.IN_PROGRESS;
		_backEnd.Save(xml, Done);
		// The save fails at the token request and its retry waits 5 s of real time, 100 frames.
		FramesUntil(() => false, 50);
		Assert.Equal(CommResult.IN_PROGRESS, _result);
		_server = new ScoreServer.Server();
		_server.Start(_port, "Ann", LoginUrl);
		FramesUntil(() => _result != CommResult.IN_PROGRESS, 300);
		Assert.Equal(CommResult.DONE_OK, _result);

		PlayerSession.Clear();
		Assert.Equal(CommResult.DONE_OK, Run(cb => _backEnd.Load(cb)));
		Assert.Equal(xml, PlayerSession.GetXMLState());
	}

	[Fact]
	public void ServerNeverAnswers_LoadTimesOutAfter39sAndRetries()
	{
		Setup("Ann", serverUp: false);
		// Accepts every connection and holds it without a reply.
		TcpListener hold = new TcpListener(IPAddress.Loopback, 0);
		hold.Start();
		var held = new System.Collections.Concurrent.ConcurrentQueue<TcpClient>();
		System.Threading.Tasks.Task.Run(() => { try { while (true) held.Enqueue(hold.AcceptTcpClient()); } catch (Exception) { } });
		LegoBackEnd.SetURI("http://127.0.0.1:" + ((IPEndPoint)hold.LocalEndpoint).Port + "/hiscore/Info");
		TextWriter output = Engine.Output;
		StringWriter log = new StringWriter();
		Engine.Output = log;
		try
		{
			// One retry: two requests of 39 s each with a 5 s wait between (the stand-in stalls
			// about 5 s of wall time on each unanswered request).
			Assert.Equal(CommResult.DONE_TIMEOUT, Run(cb => _backEnd.Load(cb, 1), 2000));
		}
		finally
		{
			Engine.Output = output;
			hold.Stop();
			foreach (TcpClient c in held) c.Close();
		}
		Assert.Equal(CommResult.DONE_TIMEOUT, _backEnd.GetCommandResult());
		Assert.InRange(Time.realtimeSinceStartup, 2 * 39f + 5f, 2 * 39f + 5f + 1f);
		Assert.Equal(2, log.ToString().Split("[BackEnd][getToken] Timeout").Length - 1);
		Assert.DoesNotContain("[BackEnd][getToken] Error", log.ToString());
		Assert.Equal(2, held.Count);
	}

	[Fact]
	public void ScoreSaves_ThenLeaderBoards_ListEachPlayerOnce()
	{
		Setup("Ann");

		// character, level index, score; the lower 400 does not replace the 500, and on level
		// index 2 the 900 with another hero is the best.
		Assert.Equal(CommResult.DONE_OK, Run(cb => LegoBackEnd.GetTokenAndSaveScore(1, 2, 500, cb)));
		Assert.Equal(CommResult.DONE_OK, Run(cb => LegoBackEnd.GetTokenAndSaveScore(0, 2, 900, cb)));
		Assert.Equal(CommResult.DONE_OK, Run(cb => LegoBackEnd.GetTokenAndSaveScore(1, 3, 990, cb)));
		Assert.Equal(CommResult.DONE_OK, Run(cb => LegoBackEnd.GetTokenAndSaveScore(1, 2, 400, cb)));

		// Overall: one row, the sum of the best on each level.
		LeaderBoard.QueryGeneralHighScore();
		FramesUntil(LeaderBoard.IsQueryDone);
		Assert.Equal("Ann", LeaderBoard.GetHighScore(0).username);
		Assert.Equal(900 + 990, LeaderBoard.GetHighScore(0).score);
		Assert.Equal("", LeaderBoard.GetHighScore(1).username);

		// Level 3 on screen is level index 2: one row, the best there.
		LeaderBoard.QueryHighScoreByLevel(3);
		FramesUntil(LeaderBoard.IsQueryDone);
		Assert.Equal(900, LeaderBoard.GetHighScore(0).score);
		Assert.Equal("", LeaderBoard.GetHighScore(1).username);
	}
}
