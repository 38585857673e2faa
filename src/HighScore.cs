/*
 * Runs leaderboard queries through the back end. Each Query method clears _isReady and passes
 * OnLoadScoreDone as the callback; that callback stores the fetched rows, or null on failure, and
 * then sets _isReady. Callers poll IsQueryDone and then read rows with GetHighScore.
 */
using UnityEngine;

public class PlayerHighScore {
	public int		position;
	public string	username;
	public int		score;
	
	public PlayerHighScore ()
	{
		
	}
	
	public PlayerHighScore (int pos, string un, int scr)
	{
		position = pos;
		username = un;
		score = scr;
	}
};

public class LeaderBoard {
	private const int NUM_ELEMENTS_QUERY = 50;
	
	private static PlayerHighScore[]	_curHighscore;
	private static bool _isReady = false;

	public static bool QueryGeneralHighScore ()
	{
		_isReady = false;

		LegoBackEnd.GetHighScore (new LegoBackEndCallbackStr(OnLoadScoreDone));
		return true;
	}

	static void OnLoadScoreDone(CommResult cr, string msg)
	{
		if (cr == CommResult.DONE_OK)
			_curHighscore = LegoBackEnd.GetHighscore();
		else
			_curHighscore = null;

		_isReady = true;
	}
	
	public static bool QueryHighScoreByCharacter (int characterId)
	{
		_isReady = false;
		
		LegoBackEnd.GetHighScoreWithCharacter(characterId, new LegoBackEndCallbackStr(OnLoadScoreDone));
		
		return true;
	}
	
	public static bool QueryHighScoreByLevel (int levelId)
	{
		_isReady = false;
		
		// The level number is passed one lower, so level 1 is sent as 0.
		LegoBackEnd.GetHighScoreWithLevel(levelId - 1, new LegoBackEndCallbackStr(OnLoadScoreDone));
		
		return true;
	}
	
	public static bool IsQueryDone ()
	{
		return _isReady;
	}
	
	/// <summary>
	/// Indexes of 50 or more give null; negative indexes and indexes past the array's end are not
	/// checked.
	/// </summary>
	public static PlayerHighScore GetHighScore (int idx)
	{
		if (_curHighscore != null)
		{
			if (idx < NUM_ELEMENTS_QUERY)
			{
				return _curHighscore [idx];
			}
			return null;
		}
		else
		{
			Debug.Log ("_curHighscore is null");
		}
		
		return null;
	}
};
