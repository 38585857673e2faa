/*
 * Constant point weights; ScoreManager uses the crystal, crystal multiplier, time and life values.
 */
using UnityEngine;

public class Score 
{
	public const int SMALL_CRYSTAL_VALUE = 2;
	public const int LARGE_CRYSTAL_VALUE = 5;
	public const int CRYSTAL_SCORE = 15;
	public const int TIME_SECOND_VALUE = 1;
	public const int LIFE_VALUE = 250;
	public const int ENERGY_POINT_VALUE = 1;
	public const int LEVEL_PASSED_VALUE = 300;
}
