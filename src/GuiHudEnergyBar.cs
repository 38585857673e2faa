/*
 * Shows the energy bar graphics for upgrade level 0, 1 or 2.
 */
using UnityEngine;

public class GuiHudEnergyBar : GuiObjectContainer
{
	public AnimEnergyBarSize animEnergyBarSize;
	public AnimEnergyColor	animEnergyColor;
	public GuiObject energyBack0;
	public GuiObject energyBack1;
	public GuiObject energyBack2;
	public GuiObject arrows1;
	public GuiObject arrows2;
	
	
	public void setEnergyUpgrade(int num)
	{
		// Everything is hidden first so no piece of an earlier level stays on screen.
		energyBack0.visible = false;
		energyBack1.visible = false;
		energyBack2.visible = false;		
		arrows1.visible = false;
		arrows2.visible = false;		
		
		switch(num)
		{
			// Any number outside 1 and 2, negatives included, falls back to level 0.
			case 0: default: energyBack0.visible = true; break;
			case 1: energyBack1.visible = true; arrows1.visible = true; break;
			case 2: energyBack2.visible = true; arrows1.visible = true; arrows2.visible = true; break;
		}
	}
	
}
