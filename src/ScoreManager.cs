/*
 * Keeps all score counters and a pause-aware level clock in static fields shared by every caller.
 * Reset zeroes them and leaves the clock stopped. PauseTimer(false) starts the clock, and
 * UpdateTimer must then be called repeatedly to add elapsed real time. The other methods turn this
 * state into a countdown string and point totals.
 */
using UnityEngine;

public class ScoreManager 
{
	/// <summary>
	/// Level time budget in seconds; 1200 shows as a 20:00 countdown.
	/// </summary>
	private const int SECONDS_PER_LEVEL = 1200;
	
	private static int smallCrystal;
	private static int largeCrystal;
	
	private static int basicEnemy;
	private static int blueEnemy;
	private static int redEnemy;
	private static int superEnemy;
	
	private static bool brickTaken;
	
	private static float secondsPass;
	private static bool stopTimer;
	private static float lastTimeAbs;
	private static bool levelWon;
	
	public static void Reset() {
		Debug.Log ("ScoreManager Reset");
		smallCrystal = 0;
		largeCrystal = 0;
		
		basicEnemy = 0;
		blueEnemy = 0;
		redEnemy = 0;
		superEnemy = 0;
		
		brickTaken = false;
		
		secondsPass = 0.0f;
		
		levelWon = false;
		
		//Will be true until level loaded
		stopTimer = true;
	}
	
	public static void UpdateTimer() {
		if (!stopTimer) {
			// Real time ignores Time.timeScale, and only the span since the last update or unpause
			// is added, so stopped time is never counted.
			secondsPass = secondsPass + (Time.realtimeSinceStartup - lastTimeAbs);
			lastTimeAbs = Time.realtimeSinceStartup;
		}
	}
	
	public static void PauseTimer(bool val) {
		Debug.Log ( string.Format("Pause timer: {0}", val) );
		
		stopTimer = val;
		
		//Need update lastTimeAbs
		if (!stopTimer) {
			// Resyncing here stops the first UpdateTimer after unpausing from adding the whole
			// paused span.
			lastTimeAbs = Time.realtimeSinceStartup;
		}		
	}
	
	public static string GetTimer() {
		return GetTimer(SECONDS_PER_LEVEL);	
	}
	
	public static string GetTimer(int totalSecondsForLevel) {
		// Whole seconds are truncated and clamped at zero; 75.6 s passed of 1200 leaves 1125,
		// shown as 18:45.
		int secondsLeft = totalSecondsForLevel-(int)secondsPass;
		if (secondsLeft < 0) {
			secondsLeft = 0;	
		}
		
		int minutes = secondsLeft / 60;
		int seconds = secondsLeft % 60;
		
		return string.Format("{0:00}:{1:00}", minutes, seconds);
	}
	
	public static float GetSecondsLeft() {
		// Unlike GetTimer, this is not clamped, so it turns negative once the budget is exceeded.
		return SECONDS_PER_LEVEL - secondsPass;	
	}
	
	public static int GetTimeScore() {
		return (int) GetSecondsLeft() * Score.TIME_SECOND_VALUE;
	}
	
	public static int GetTotalItemsCount() {
		return smallCrystal + largeCrystal;
	}
	
	public static int GetTotalItemsHudScore() {
		return (smallCrystal * Score.SMALL_CRYSTAL_VALUE) + (largeCrystal * Score.LARGE_CRYSTAL_VALUE);
	}
	
	public static int GetLivesScore(int lives) {
		return lives * Score.LIFE_VALUE;
	}
	
	public static int GetTotalItemsFinalScore() {
		// Crystal points are multiplied again; 3 small and 2 large crystals give 3*2 + 2*5 = 16 on
		// the HUD and 16*15 = 240 here.
		return GetTotalItemsHudScore() * Score.CRYSTAL_SCORE;
	}
	
	public static void AddSmallCrystal() {
		smallCrystal = smallCrystal + 1;
	}
	
	public static void AddLargeCrystal() {
		largeCrystal = largeCrystal + 1;
	}
	
	public static void AddBasicEnemy() {
		basicEnemy = basicEnemy + 1;
	}
	
	public static void AddBlueEnemy() {
		blueEnemy = blueEnemy + 1;
	}
	
	public static void AddRedEnemy() {
		redEnemy = redEnemy + 1;
	}
	
	public static void AddSuperEnemy() {
		superEnemy = superEnemy +1;
	}
	
	public static int GetTotalEnemiesKilledCount() {
		return basicEnemy + blueEnemy + redEnemy + superEnemy;
	}
	
	public static void DumpScore() {
		string timeDump = GetTimer();
		
		Debug.Log ( string.Format("Score Small: {0} Large: {1} Basic: {2} Blue: {3} Red: {4} Super: {5} Timer: {6}", smallCrystal, largeCrystal, basicEnemy, blueEnemy, redEnemy, superEnemy, timeDump) );	
	}
	
	public static void SetLevelWon(bool val) {
		levelWon = val;	
	}
	
	public static bool WasLevelWon() {
		return levelWon;	
	}
	
	public static int GetLevelTotalScore() {
		if (levelWon) {
			Debug.Log ("GetLevelTotalScore (level won)");	
			// Won levels add lives times 250 and the whole seconds left;
			// PlayerStateMaster.instance must be set when this runs.
			return ( GetLivesScore( PlayerStateMaster.instance.lives ) + GetTotalItemsFinalScore() + GetTimeScore() );
		} else {			
			Debug.Log ("GetLevelTotalScore (level not won)");	
			return ( GetTotalItemsFinalScore() );
		}
	}
	
	public static bool GetBrickTaken() {
		return brickTaken;
	}
	
	public static void SetBrickTaken() {
		brickTaken = true;
	}
}
