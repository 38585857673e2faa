/*
 * Shows one character's progress as a bar whose width tracks a 0..1 value, and swaps the progress
 * icon for a blueprint once the value is exactly 1. A character that has just won gets the
 * blueprint after a one-second delay, with a particle burst. Hovering shows a progress or
 * blueprint tooltip, and clicking a completed entry opens the data page configured for
 * characterNum.
 */
using System;
using UnityEngine;
	
	
public class GuiR2Progress : GuiObjectContainer 
{	
	public int minProgressWidth = 12;
	public int maxProgressWidth = 130;
	
	/// <summary>
	/// Chooses the tooltip flag and the page to open; the default of -1 matches no case, so a click
	/// opens nothing.
	/// </summary>
	public int characterNum = -1;
	
	public GuiObject ProgressBar;
	public GuiObject BluePrint;
	public GuiObject ProgressIcon;
	
	public AnimColorFromTo arrowAnim;
	
	/// <summary>
	/// Set by setBlueprint and cleared by hideBlueprint; it selects the tooltip text and whether a
	/// click opens a page.
	/// </summary>
	bool gameCompleted = false;
	
	GuiR2Progress progressObj;

	protected override void Start () 
	{	
		base.Start();
		// Subscribes to this object's own mouse events once base.Start has run.
		progressObj = (GuiR2Progress)gameObject.GetComponent(typeof(GuiR2Progress));
		progressObj.MouseEvent += progressHandle;
	}
	
	public void setR2D2Progress(float value)
	{
		setR2D2Progress(value,false);
	}
	
	public void setR2D2Progress(float value, bool hascharacterJustWon)
	{
		float newProgressWidth = minProgressWidth + Mathf.Round(value * (maxProgressWidth - minProgressWidth));
		
		ProgressBar.width = (int)newProgressWidth;
		
		if (!hascharacterJustWon)
		{
			// This is an exact comparison: only a value of precisely 1.0 counts as complete, and
			// anything lower hides the blueprint.
			if(value == 1.0f)
			{
				setBlueprint();
			}
			else
			{
				hideBlueprint();
			}
		}
		else
		{
			// The blueprint state is left untouched until showBlueprint runs one second later.
			Invoke("showBlueprint", 1.0f);
		}
		
	}
	
	public void showBlueprint()
	{
		// Character numbers 0 to 3 emit their particles; any other value emits none, but the
		// blueprint is still set. Resetting characterJustWon to -1 afterwards limits the burst to
		// one time.
		switch (GuiMainMenuManager.instance.characterJustWon)
		{
			case 0: GuiCharSelManager.instance.particlesObiwan.Emit(); break;
			case 1: GuiCharSelManager.instance.particlesAnakin.Emit(); break;
			case 2: GuiCharSelManager.instance.particlesAsajj.Emit(); break;
			case 3: GuiCharSelManager.instance.particlesDooku.Emit(); break;
		}
		setBlueprint();
		GuiMainMenuManager.instance.characterJustWon = -1;
	}
	
	void hideArrow()
	{
		arrowAnim.goToColor(arrowAnim.name);
	}	
	
	void setBlueprint()
	{
		gameCompleted = true;
		ProgressIcon.visible = false;
		BluePrint.visible = true;
		
		// The arrow fade waits three seconds after completion, while hideBlueprint schedules it
		// with no delay.
		Invoke("hideArrow", 3.0f);
	}
	
	void hideBlueprint()
	{
		gameCompleted = false;
		ProgressIcon.visible = true;
		BluePrint.visible = false;
		
		Invoke("hideArrow", 0.0f);
	}
	
	void progressHandle(object sender, MouseEventArgs args)
	{
		switch (args.Type)
		{
		case MouseInteraction.MouseOver:
		case MouseInteraction.DragOver:
			if(gameCompleted)
			{
				// Characters 1 and 3 pass false as the tooltip's second argument, and all others
				// pass true.
				if (characterNum == 1 ||characterNum == 3)
				{
					GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.BLUEPRINT_DESC), false);
				}
				else
				{
					GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.BLUEPRINT_DESC), true);
				}
			}
			else
			{
				if (characterNum == 1 ||characterNum == 3)
				{
					GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.PROGRESS_DESC), false);
				}
				else
				{
					GuiTooltip.instance.showTooltip(Strings.Get(StringConsts.PROGRESS_DESC), true);
				}
			}
			
			break;
		case MouseInteraction.MouseOut:
		case MouseInteraction.DragOut:
			GuiTooltip.instance.hideTooltip();
			break;
		case MouseInteraction.MouseUp:
			if(gameCompleted)
			{
				switch(characterNum)
				{
					case 0: 
						Application.OpenURL(ConfigParams.ObiWanDataPage);
						break;
					case 1: 
						Application.OpenURL(ConfigParams.AnakinDataPage);
						break;
					case 2: 
						Application.OpenURL(ConfigParams.AsajjDataPage);
						break;
					case 3:
						Application.OpenURL(ConfigParams.DookuDataPage);
						break;
				}
			}	
		
			break;
		}
	}
}
