/*
 * Fades a GuiObject between its authored colour and the same colour at zero alpha. Both fades run
 * the tween from 0 to 1 and only swap the start and end colours, which Update lerps between on
 * every frame.
 */
using UnityEngine;

public class AnimPreloaderColor : Tweenable
{
    public float animDuration;

	Color shownColor;
	Color hiddenColor;

	Color currentColor;
	Color startColor;
	Color endColor;

    GuiObject obj;

    bool preloaderGone;

	void Awake () {
		obj = gameObject.GetComponent("GuiObject") as GuiObject;
		
		t = new Tween(this);
		
		shownColor = obj.color;
		hiddenColor = new Color(shownColor.r, shownColor.g, shownColor.b, 0f);
		// Start and end are both transparent, so the object stays hidden whatever the tween value
		// is until preloaderBarFadeIn runs.
		endColor = startColor =  hiddenColor;
        t.duration = animDuration;
		t.rewind();
	}
	
	void Update () {
		
		update();
		currentColor = Color.Lerp(startColor, endColor, value);
		
		obj.color = currentColor;
		
	}	
	
	void preloaderBarFadeIn () {
		t.begin = 0;
		t.finish = 1;
		t.duration = animDuration;
		startColor = hiddenColor;
		endColor = shownColor;
        start();
	}
	
	void preloaderBarFadeOut () {
		t.begin = 0;
		t.finish = 1;
        t.duration = animDuration;
        startColor = shownColor;
		endColor = hiddenColor;
		start();
    }
	
	public override void onMotionFinished(Tween tween) {
		
		// Ancestors get onPreloaderAnimFinished only while preloaderGone is set.
		if(preloaderGone)
		{
			SendMessageUpwards("onPreloaderAnimFinished");
		}
	}
	
}
