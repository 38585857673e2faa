/*
 * Container holding score, aim, count and title elements; playAnimIn starts its colour and size
 * animations, each aimed at its own name.
 */
using UnityEngine;



public class GuiLevelScore : GuiObjectContainer 
{
	public GuiLabel score;
	public GuiObject aim;
	public GuiLabel count;
	public GuiLabel title;
		
	public AnimColorFromTo colorAnim;
	public AnimSizeFromTo  aimSizeAnim;
	
	protected override void Start()
	{	
		base.Start();
	
	}
	
	public void playAnimIn()
	{
		colorAnim.goToColor(colorAnim.name);
	aimSizeAnim.goToSize(aimSizeAnim.name);
	
	}
	
		
}
