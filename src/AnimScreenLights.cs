/*
 * Pulses a GuiObject's color between maxColor and minColor without end: Awake starts the glow, and
 * every finished motion is reversed with yoyo.
 */
using UnityEngine;

public class AnimScreenLights : Tweenable
{
	public Color minColor = Color.white;
	public Color maxColor = Color.white;
	
	public float animDuration = .5f;
	
	Color normalColor;
	Color currentColor;
	Color startColor;
	Color endColor;
	
	GuiObject obj;

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		
		t = new Tween (this);
		
		Color tempColor = obj.color;
		endColor = tempColor;
		startColor = tempColor;
		
		t.duration = animDuration;
		t.rewind ();
		
		screenLightsGlow ();
	}
	
	void Update()
	{
		update ();
		
		currentColor = Color.Lerp (startColor, endColor, value);
		obj.color = currentColor;
	}
	
	void screenLightsGlow ()
	{
		t.begin = 0;
		t.finish = 1;
		t.duration = animDuration;
			
		// A value of 0 gives maxColor and 1 gives minColor, so the first pulse begins at maxColor.
		startColor = maxColor;
		endColor = minColor;
		
		start ();
	}
	
	public override void onMotionFinished (Tween tween)
	{
		t.yoyo ();
	}
}
