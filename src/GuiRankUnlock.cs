using UnityEngine;


/// <summary>
/// Container holding the icon and labels shown when a rank is unlocked.
/// </summary>
public class GuiRankUnlock : GuiObjectContainer 
{
	public GuiRankIcon RankIcon;
	public GuiLabel RankPrefix;
	public GuiLabel RankName;
	
	public GuiRankUnlock()
	{
		
	}

}
