/*
 * Native-resolution root container scaled on both axes; its OnEnable skips base registration.
 */
using UnityEngine;

public class GuiRoot : GuiObjectContainer
{ 
	public GuiRoot()
	{
		
	}
	
	public override void OnEnable()
	{
		width = GuiParameters.nativeScreenWidth;
	 	height = GuiParameters.nativeScreenHeight;
	 	
		ProportionalPosition = ProportionalPos.Both;
		ProportionalScale = ProportionalSca.Both;
	}

}
