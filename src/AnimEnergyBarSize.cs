/*
 * Sets a GuiObject's width from an energy percentage, tweening between widths with a regular
 * ease-out, and hides the bar at or below emptySize. When value crosses alertSize, the energyAlert
 * flag makes sure startEnergyAlertGlow or stopEnergyAlertGlow is sent upward once per crossing.
 */
using UnityEngine;

public class AnimEnergyBarSize : Tweenable
{
	public int fullSize;
	public int emptySize;
	public int alertSize;
	
	GuiObject obj;

	bool energyAlert;
	float animDuration = .3f;
	

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		
		t = new Tween (this);

		energySet (100);
	}
	
	void Update()
	{
		update ();
		
		obj.width = (int)value;
		if (value <= emptySize)
		{
			obj.visible = false;
		}
		else
		{
			obj.visible = true;
		}
		
		if (value <= alertSize && !energyAlert)
		{
			energyAlert = true;
			SendMessageUpwards ("startEnergyAlertGlow");
		}

		if (value > alertSize && energyAlert)
		{
			energyAlert = false;
			SendMessageUpwards ("stopEnergyAlertGlow");
		}
	}
	
	public void energyResizeTo (int perc)
	{
		// The int arithmetic truncates before Mathf.Round: with emptySize 10, fullSize 210 and
		// perc 33, 33*200/100 is 66, so the target width is 76.
		float percSize = emptySize + (int)Mathf.Round ((perc * (fullSize - emptySize)/100));
		
		// The duration is whatever t holds, which energySet sets to animDuration.
		t.continueTo (percSize, t.duration);
	}	
	
	public void energySet (int perc)
	{		
		float percSize = emptySize + (int)Mathf.Round ((perc * (fullSize - emptySize)/100));
		
		t.finish = percSize;
		// Begin and finish are equal, so the tween has nothing to animate and the bar sits at the
		// new width.
		t.begin = percSize;
		t.func = new easing (Regular.easeOut);
		t.duration = animDuration;
		t.rewind ();
	}
}
