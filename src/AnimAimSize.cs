/*
 * Scales a GuiObject's width and height by a tweened percentage. aimIn plays an eased tween from
 * fromScale to toScale, and Update applies the tween value to the size captured in Awake on every
 * frame.
 */
using UnityEngine;

public class AnimAimSize : Tweenable
{
	public float fromScale = 200; // porcentaje
	public float toScale = 100; // porcentaje
	public float scaleDuration = 1.0f;
	
	float originalScale = 100.0f;
	
	GuiObject obj;
	
	int originalWidth;
	int originalHeight;
	
	void Awake ()
	{
		obj = gameObject.GetComponent("GuiObject") as GuiObject;
		
		t = new Tween( this );
		t.func = Strong.easeOut;
		
		originalWidth = obj.width;
		originalHeight = obj.height;
		
		// Starting at 100 percent keeps the object at its authored size until aimIn runs.
		value = originalScale;
		
	}
	
	void Update ()
	{
		update();
		
		// The value is a percentage, so a width of 64 at value 200 becomes 128; the int cast drops
		// any fraction.
		obj.width = (int)(originalWidth * value/100);
		obj.height = (int)(originalHeight * value/100);
		
	}
	
	void aimIn (string id) {
		
		// Only the object whose name equals id reacts, so one call can target a single object
		// among many.
		if( transform.name == id ) {
			t.begin = fromScale;
			t.finish = toScale;
			t.duration = scaleDuration;
			start();
		}
		
	}
	
}
