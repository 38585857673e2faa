/*
 * Picks the rank icon and laurel textures by comparing the rank and prefix text with localized
 * strings from Strings.Get.
 */
using UnityEngine;
	
	
public class GuiRankIcon : GuiObjectContainer {
	
	public GuiTexture Icon;
	public GuiTexture LeftLaurel;
	public GuiTexture RightLaurel;
	
	public Texture2D Initiate;
	public Texture2D Warrior;
	public Texture2D Guardian;
	public Texture2D Sentinel;
	public Texture2D Knight;
	public Texture2D Champion;
	public Texture2D Master;
	public Texture2D Grand;
	public Texture2D High;
	public Texture2D Lord;

	protected override void Start () {	
		base.Start();
	}
	
	
	public void setRankIcon(string Prefix, string Rank)
	{
		// Each check is a separate if, so a rank that matches none of the strings leaves the
		// previous icon in place.
		if (Rank == Strings.Get(StringConsts.INITIATE))
		{
			Icon.texture = Initiate;
		}
		if (Rank == Strings.Get(StringConsts.WARRIOR))
		{
			Icon.texture = Warrior;
		}
		if (Rank == Strings.Get(StringConsts.GUARDIAN))
		{
			Icon.texture = Guardian;
		}
		if (Rank == Strings.Get(StringConsts.SENTINEL))
		{
			Icon.texture = Sentinel;
		}
		if (Rank == Strings.Get(StringConsts.KNIGHT))
		{
			Icon.texture = Knight;
		}
		if (Rank == Strings.Get(StringConsts.CHAMPION))
		{
			Icon.texture = Champion;
		}
		if (Rank == Strings.Get(StringConsts.MASTER))
		{
			Icon.texture = Master;
		}
		
		Texture2D texture;
		
		// Only these three prefixes change the laurels, and each gives both sides the same
		// texture. Any other prefix keeps whatever laurels were shown before.
		if (Prefix == Strings.Get(StringConsts.GRAND))
		{
			texture = Grand;
			
			RightLaurel.texture = texture;
			LeftLaurel.texture = texture;
		}
		if (Prefix == Strings.Get(StringConsts.HIGH))
		{
			texture = High;
			
			RightLaurel.texture = texture;
			LeftLaurel.texture = texture;
		}
		if (Prefix == Strings.Get(StringConsts.LORD))
		{
			texture = Lord;
			
			RightLaurel.texture = texture;
			LeftLaurel.texture = texture;
		}
	}
}
