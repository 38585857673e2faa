/*
 * Container exposing two labels for other code to fill in.
 */
using UnityEngine;


public class GuiLevelUnlock : GuiObjectContainer 
{
	public GuiLabel MissionLabel;
	public GuiLabel Text1;
	

}
