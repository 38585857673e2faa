/*
 * Keeps a static local copy of the per-level light and dark tallies and the remaining countdown,
 * filled from the back end. Load resets the totals and the timer, then requests the grid status;
 * OnGetGridStatusDone derives per-level percentages, recomputes the overall split and runs every
 * callback queued since the last reply. Save forwards one level result and relays the reply the
 * same way. Between loads, local wins only change raw level points, and UpdateTimer counts down
 * from the value last given to SetLeftTimeInSecs.
 */
using UnityEngine;


public class Grid {

	private static double totalLightSide  = 0;
	private static double totalDarkSide   = 0;
	private static int leftTimeInSecs;
	private static int percLightSide;
	private static int percDarkSide;
	private static GridLevelPoints[] gridLevels = null;
	private static LegoBackEndCallbackStr _onGridLoaded;
	private static LegoBackEndCallbackStr _onGridSaved;
	
	private static int leftTimeInSecsOfLastRefresh = 0;
	private static float timeOfLastRefresh = 0;


	/// <summary>
	/// Callbacks are chained with +=, so several Load calls made before the reply are all notified
	/// by a single completion. Setting timeOfLastRefresh to 0 stops UpdateTimer from changing
	/// leftTimeInSecs until SetLeftTimeInSecs is called again.
	/// </summary>
	public static bool Load (LegoBackEndCallbackStr cbFn)
	{
		_onGridLoaded += cbFn;

		leftTimeInSecs    = 604800; // 7 days
		totalLightSide    = 0;
		totalDarkSide     = 0;
		percLightSide     = 50;
		percDarkSide      = 50;
		timeOfLastRefresh = 0;

		LegoBackEnd.GetGridStatus(new LegoBackEndCallbackStr(OnGetGridStatusDone));
		
		return true;
	}
	
	static void OnGetGridStatusDone(CommResult cr, string msg)
	{
		// Even if we failed to obtain the gridlevel points, we should keep on
		// going.
		if (cr == CommResult.DONE_OK)
		{
			gridLevels = LegoBackEnd.GetGridLevelPoints();
			
			for (int i = 0; i<gridLevels.Length; i++)
			{
				double total = gridLevels[i].lightSide + gridLevels[i].darkSide;

				if (total != 0.0)
				{
					// Convert.ToInt32 rounds to nearest, with ties going to even. For example,
					// light 1 and dark 7 give 12.5, which is stored as 12, and dark gets 88; the
					// pair always sums to 100.
					gridLevels[i].lightSidePerc   = System.Convert.ToInt32((gridLevels[i].lightSide * 100) / total);
					gridLevels[i].darkSidePerc   = 100 - gridLevels[i].lightSidePerc;
				}
				else
				{
					// Ie: nobody played the level yet
					gridLevels[i].lightSidePerc   = 0;
					gridLevels[i].darkSidePerc   = 0;
				}
			}

			calculatePercentages();
		}
		else
		{
			// The failed path still takes the array from the back end but zeroes every entry. Each
			// level then reads 0 percent for both sides and TIE from GetConquerorForLevel, and the
			// overall 50/50 split from Load stays.
			gridLevels = LegoBackEnd.GetGridLevelPoints();
			for (int i=0; i<gridLevels.Length; i++)
			{
				gridLevels[i].lightSide = 0;
			    gridLevels[i].darkSide = 0;
				gridLevels[i].lightSidePerc = 0;
				gridLevels[i].darkSidePerc = 0;
			}
		}
		
		// Callbacks run once and are then dropped, so each later Load needs its own callback to be
		// notified.
		if (_onGridLoaded != null)
		{
			_onGridLoaded(cr,msg);
			_onGridLoaded = null;
		}
	}
	
	public static bool Save (int lvlNum, Team team, int score, LegoBackEndCallbackStr cbFn)
	{
		_onGridSaved += cbFn;
		
		LegoBackEnd.GetTokenAndSetGrid(lvlNum, team, score, new LegoBackEndCallbackStr(OnSaveGridStatusDone));
     	
		return true;
	}
	
	static void OnSaveGridStatusDone(CommResult cr, string msg)
	{
		if (_onGridSaved != null)
		{
			_onGridSaved(cr,msg);
			_onGridSaved = null;
		}
	}
	
	public static double GetTotalLightSideScore ()
	{
		return totalLightSide;
	}
	
	public static double GetTotalDarkSideScore ()
	{
		return totalDarkSide;
	}
	
	public static int GetTotalLightSidePerc ()
	{
		return percLightSide;
	}
	
	public static int GetTotalDarkSidePerc ()
	{
		return percDarkSide;
	}
	
	/// <summary>
	/// Example: SetLeftTimeInSecs(3600) at 10.0 s of real time, followed by UpdateTimer at 70.5 s,
	/// gives 3600 - 60 = 3540, because the int cast truncates the elapsed 60.5 s.
	/// </summary>
	public static void UpdateTimer ()
	{
		if (timeOfLastRefresh != 0)
		{
			leftTimeInSecs	= leftTimeInSecsOfLastRefresh - (int)(Time.realtimeSinceStartup - timeOfLastRefresh);
		}
	}
	
	public static int GetLightSideScoreForLevel (int idx)
	{
		if (gridLevels != null)
			return gridLevels[idx].lightSidePerc;
		
		return 0;
	}
	
	public static LevelConqueror GetConquerorForLevel (int idx)
	{
		if (gridLevels == null)
			return LevelConqueror.TIE;
		
		if (gridLevels[idx].lightSide > gridLevels[idx].darkSide)
			return LevelConqueror.LIGHT;
		
		if (gridLevels[idx].lightSide < gridLevels[idx].darkSide)
			return LevelConqueror.DARK;
		
		return LevelConqueror.TIE;
	}
	
	public static int GetDarkSideScoreForLevel (int idx)
	{
		if (gridLevels != null)
			return gridLevels[idx].darkSidePerc;

		return 0;
	}
	
	public static string GetLeftTimeInDays ()
	{
		int	days = leftTimeInSecs / (60 * 60 * 24);
				
		return string.Format("{0} {1}", days, Strings.Get(StringConsts.DAYS));
	}
	
	/// <summary>
	/// Hours and minutes are what remains after whole days. For example, 200000 s is 2 days (172800
	/// s), which leaves 27200 s, or 7 hours; the 2000 s left after that give 33 minutes.
	/// </summary>
	public static string GetLeftTimeHours ()
	{
		int	days = leftTimeInSecs / (60 * 60 * 24);
		int hourseconds = leftTimeInSecs - (days * 24 * 3600);
		int hours	= hourseconds / (60 * 60);
		
		return System.Convert.ToString(hours);
	}
	
	public static string GetLeftTimeMins ()
	{
		int	days = leftTimeInSecs / (60 * 60 * 24);
		int hourseconds = leftTimeInSecs - (days * 24 * 3600);
		int hours	= hourseconds / (60 * 60);
		int minseconds = leftTimeInSecs - (days * 24 * 3600) - (hours * 3600);
		int mins	= minseconds / (60 );
		
		return System.Convert.ToString(mins);
	}

	/// <summary>
	/// Only raw points change here. Per-level percentages and the overall split keep their loaded
	/// values until the next successful Load; idx is not range-checked.
	/// </summary>
	public static void LightSideWon (int idx)
	{
		if (gridLevels != null)
			gridLevels[idx].lightSide += 1;
	}
	
	public static void DarkSideWon (int idx)
	{
		if (gridLevels != null)
			gridLevels[idx].darkSide += 1;
	}
	
	public static void SetLeftTimeInSecs(int timeLeft)
	{
		timeOfLastRefresh = Time.realtimeSinceStartup;
		leftTimeInSecsOfLastRefresh = timeLeft;
		leftTimeInSecs = timeLeft;
	}
	
	public static void SetTotalLightSide(double points)
	{
		totalLightSide = points;
	}
	
	public static void SetTotalDarkSide(double points)
	{
		totalDarkSide = points;
	}

	/// <summary>
	/// Counts the levels each side leads and the tied levels, then gives light its truncated share
	/// of the untied levels. For example, 10 levels with 3 light, 2 dark and 5 tied give 3*100/5 =
	/// 60 for light and 40 for dark. If no level is dark-led but some are untied, light gets 100;
	/// if all are tied, the split is 50/50.
	/// </summary>
	private static void calculatePercentages()
	{		
		if (gridLevels != null)
		{
			int islightSideWon = 0;
			int isdarkSideWon = 0;
			int isEqual = 0;
			
			for (int i = 0; i < gridLevels.Length; i++)
			{
				if (gridLevels[i].lightSide > gridLevels[i].darkSide)
					islightSideWon++;
				else if (gridLevels[i].lightSide < gridLevels[i].darkSide)
					isdarkSideWon++;
				else
					isEqual++;
			}
			
			if (isEqual == gridLevels.Length)
			{
				percLightSide = 50;
				percDarkSide = 50;
			}
			else
			{
				if (isdarkSideWon != 0)
				{
					percLightSide = islightSideWon * 100 / (gridLevels.Length - isEqual);
				}
				else
					percLightSide = 100;
			
				percDarkSide = 100 - percLightSide;
			}
		}
	}
}

public class GridLevelPoints {
	public double   lightSide;
	public double   darkSide;
	
	public int	  lightSidePerc;
	public int	  darkSidePerc;
	
	public GridLevelPoints ()
	{
		lightSide = 0;
		darkSide = 0;
		
		lightSidePerc = 0;
	    darkSidePerc = 0;
	}
};
