/*
 * A number label and marker that GridLevel fills, shows and hides.
 */
using UnityEngine;

public class GridMissionNum : GuiObjectContainer
{
	public GuiLabel textObject;
	public GuiObject NewObj;
	
    protected override void Start ()
    {
		base.Start();	
    }
}
