/*
 * Drives a GuiObject's colour between fromColor and toColor with a linear tween. alphaIn runs the
 * tween from 0 to 1 and alphaOut from 1 to 0, and Update lerps the colour by the tween value on
 * every frame.
 */
using UnityEngine;

public class AnimAlpha : Tweenable
{
	public float animDuration;
	public Color fromColor;
	public Color toColor;
	
	GuiObject obj;
	
	void Awake ()
	{
		obj = gameObject.GetComponent(typeof(GuiObject)) as GuiObject;
		
		t = new Tween(this);
		t.func = None.easeNone;
		
		// At 0 the object shows fromColor until a fade starts.
		value = 0;
	}
	
	void Update ()
	{
		update();
		obj.color = Color.Lerp(fromColor, toColor, value);
	}
	
	public void alphaIn ( string id) {
		
		// Ignored unless this object's name equals id.
		if( transform.name == id) {
			t.begin = 0;
			t.finish = 1;
			t.duration = animDuration;
		
			start();
		
		}
	}
	
	public void alphaOut ( string id) {
		
		if( transform.name == id) {
			t.begin = 1;
			t.finish = 0;
			t.duration = animDuration;
		
			start();
		
		}
	}
	
}
