/*
 * Sets a GuiObject's width from a load percentage, starting at 0 percent in Awake, and hides the
 * bar at or below emptySize. preloaderResizeTo moves the tween toward the new width, using the
 * duration that preloaderSet stored.
 */
using UnityEngine;

public class AnimPreloaderBarSize : Tweenable
{
	public int fullSize;
	public int emptySize;
	
	GuiObject obj;
	float animDuration = .3f;

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		
		t = new Tween (this);
		
		preloaderSet (0);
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
	}
	
	void preloaderResizeTo (int perc)
	{
		// The int math matches the energy bar: with emptySize 0, fullSize 300 and perc 50, the
		// width is 150.
		float percSize = emptySize + (int)Mathf.Round ((perc * (fullSize - emptySize)/100));
		
		t.continueTo (percSize, t.duration);
	}	
	
	void preloaderSet (int perc)
	{		
		float percSize = emptySize + (int)Mathf.Round ((perc * (fullSize - emptySize)/100));
		t.finish = percSize;
		t.begin = percSize;
		t.func = new easing (Regular.easeOut);
		t.duration = animDuration;
		t.rewind ();
	}
}
