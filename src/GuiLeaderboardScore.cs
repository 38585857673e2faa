/*
 * One leaderboard row holding its position, name and score labels.
 */
using UnityEngine;

public class GuiLeaderboardScore : GuiObjectContainer
{
	public GuiLabel position;
	public GuiLabel username;
	public GuiLabel score;
	
	
	
}
