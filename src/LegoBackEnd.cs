using UnityEngine;
using System;

//------------------------------------------------------------------------------

/// <summary>
/// Entry point of the back end: starts the LegoBackEnd* commands and drives the one in flight from
/// Update, which must run every frame. Only one command runs at a time; starting another drops the
/// one before it without calling its callback. The "GetTokenAnd..." calls first fetch a token and
/// the signed-in username, then run the named command with them.
/// </summary>
public static class LegoBackEnd {

	//--------------------------------------------------------------------------

	/// <summary>
	/// The signed-in user from the last token reply; empty until then or when nobody is logged in.
	/// </summary>
	public static string username = string.Empty;

	private delegate void TokenStep(string token);

	private static LegoBackEndCommand _command;
	private static LegoBackEndGetGridStatus _gridStatus;
	private static LegoBackEndGetHighScore _highScore;

	//--------------------------------------------------------------------------

	public static void SetURI(string uri) {
		LegoBackEndHttpUtil.uri = uri;
	}

	//--------------------------------------------------------------------------

	public static void Update() {
		if (_command != null) {
			LegoBackEndCommand cmd = _command;
			cmd.Update();

			// A callback may already have started the next command.
			if (_command == cmd && cmd.GetStatus() != CommResult.IN_PROGRESS) {
				_command = null;
			}
		}
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// Drops the command in flight; its callback is not called.
	/// </summary>
	public static void Cancel() {
		_command = null;
	}

	//--------------------------------------------------------------------------

	public static void GetTokenAndGetState(LegoBackEndCallbackStr cbFn) {
		GetTokenAnd(delegate(string token) {
			LegoBackEndGetState cmd = new LegoBackEndGetState();
			_command = cmd;
			cmd.GetState(token, username, cbFn);
		}, cbFn);
	}

	//--------------------------------------------------------------------------

	public static void GetTokenAndSaveState(string data, LegoBackEndCallbackStr cbFn) {
		GetTokenAnd(delegate(string token) {
			LegoBackEndSaveState cmd = new LegoBackEndSaveState();
			_command = cmd;
			cmd.SaveState(token, username, data, cbFn);
		}, cbFn);
	}

	//--------------------------------------------------------------------------

	public static void GetTokenAndSaveScore(int charNum, int lvlNum, int score, LegoBackEndCallbackStr cbFn) {
		GetTokenAnd(delegate(string token) {
			LegoBackEndSaveHighScore cmd = new LegoBackEndSaveHighScore();
			_command = cmd;
			cmd.SaveScore(token, username, charNum, lvlNum, score, cbFn);
		}, cbFn);
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// The republic scores for the light side (server team 1), the separatists for the dark side
	/// (server team 2).
	/// </summary>
	public static void GetTokenAndSetGrid(int lvlNum, Team team, int score, LegoBackEndCallbackStr cbFn) {
		int teamId = (team == Team.REPUBLIC) ? 1 : 2;

		GetTokenAnd(delegate(string token) {
			LegoBackEndSetGrid cmd = new LegoBackEndSetGrid();
			_command = cmd;
			cmd.SetGrid(token, username, lvlNum, teamId, score, cbFn);
		}, cbFn);
	}

	//--------------------------------------------------------------------------

	public static void GetGridStatus(LegoBackEndCallbackStr cbFn) {
		_gridStatus = new LegoBackEndGetGridStatus();
		_command = _gridStatus;
		_gridStatus.GetStatus(cbFn);
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// The levels of the last grid status request; 15 empty levels when it did not succeed, so a
	/// caller can zero them.
	/// </summary>
	public static GridLevelPoints[] GetGridLevelPoints() {
		GridLevelPoints[] levels = null;
		if (_gridStatus != null) {
			levels = _gridStatus.GetGridLevelPoints();
		}

		if (levels == null) {
			levels = new GridLevelPoints[Levels.LEVEL_COUNT];
			for (int i = 0; i < levels.Length; i++) {
				levels[i] = new GridLevelPoints();
			}
		}
		return levels;
	}

	//--------------------------------------------------------------------------

	public static void GetHighScore(LegoBackEndCallbackStr cbFn) {
		LoadScore(-1, -1, cbFn);
	}

	//--------------------------------------------------------------------------

	public static void GetHighScoreWithCharacter(int charNum, LegoBackEndCallbackStr cbFn) {
		LoadScore(charNum, -1, cbFn);
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// lvlNum is the zero-based level index.
	/// </summary>
	public static void GetHighScoreWithLevel(int lvlNum, LegoBackEndCallbackStr cbFn) {
		LoadScore(-1, lvlNum, cbFn);
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// The list of the last high score request, in rank order; null before any succeeded.
	/// </summary>
	public static PlayerHighScore[] GetHighscore() {
		if (_highScore == null) {
			return null;
		}
		return _highScore.GetHighscore();
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// The callback gets the login page URL as its message.
	/// </summary>
	public static void GetURLs(LegoBackEndCallbackStr cbFn) {
		LegoBackEndGetURLs cmd = new LegoBackEndGetURLs();
		_command = cmd;
		cmd.GetURLs(username, cbFn);
	}

	//--------------------------------------------------------------------------

	private static void LoadScore(int charNum, int lvlNum, LegoBackEndCallbackStr cbFn) {
		_highScore = new LegoBackEndGetHighScore();
		_command = _highScore;
		_highScore.LoadScore(charNum, lvlNum, cbFn);
	}

	//--------------------------------------------------------------------------

	/// <summary>
	/// Fetches a token, keeps the username it comes with and hands the token to next. When the
	/// token request fails, or nobody is logged in (DONE_NOT_LOGGED), cbFn gets that result and
	/// next is not run.
	/// </summary>
	private static void GetTokenAnd(TokenStep next, LegoBackEndCallbackStr cbFn) {
		LegoBackEndGetToken cmd = new LegoBackEndGetToken();
		_command = cmd;
		cmd.GetToken(delegate(CommResult cr, string msg) {
			if (cr == CommResult.DONE_OK || cr == CommResult.DONE_NOT_LOGGED) {
				username = cmd.username;
			}

			if (cr == CommResult.DONE_OK) {
				next(cmd.token);
			} else {
				cbFn(cr, msg);
			}
		});
	}

	//--------------------------------------------------------------------------

}
