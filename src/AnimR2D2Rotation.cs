/*
 * Spins a GuiObject without stopping. A linear tween runs from 360 down to toRotation, which
 * defaults to 0, and every finish starts the same tween again.
 */
using UnityEngine;

public class AnimR2D2Rotation : Tweenable
{
	
	float fromRotation = 360.0f;
	float toRotation;
	
	public float animDuration = 2.0f;
	
	GuiObject obj;
	
	void Start()
	{
		
		// Setup happens in Start, so obj and t are null until then.
		obj = base.gameObject.GetComponent(typeof(GuiObject)) as GuiObject;
		
		t = new Tween(this);
		
		startRotation();
		
	}
	
	void Update()
	{
		update();
		
		obj.rotation = value;
	}
	
	void startRotation () {
		
		t.func = None.easeNone;
		
		t.duration = animDuration;
		t.begin = fromRotation;
		t.finish = toRotation;
		
		start();
		
	}
	
	public override void onMotionFinished(Tween tween) {
		
		startRotation();
		
	}
	
}
