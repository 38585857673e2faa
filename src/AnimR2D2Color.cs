/*
 * Fades a GuiObject out from its authored colour to zero alpha when r2FadeOut is called. Until
 * then the start and end colours are equal, so the object stays fully shown whatever the tween
 * value is.
 */
using UnityEngine;

public class AnimR2D2Color : Tweenable
{
    public float animDuration;
	
	Color shownColor;
	Color hiddenColor;
	
	Color currentColor;
	Color startColor;
	Color endColor;
	
	GuiObject obj;
	
	// Use this for initialization
	void Awake()
	{
		obj = gameObject.GetComponent("GuiObject") as GuiObject;
		
		t = new Tween(this);
		
		shownColor = obj.color;
		hiddenColor = shownColor;
		hiddenColor.a = 0f;
		startColor = endColor = shownColor;
		
		t.duration = animDuration;
		t.rewind();
	}
	
	// Update is called once per frame
	void Update ()
	{
		update();
		currentColor = Color.Lerp(startColor, endColor, value);
		
		obj.color = currentColor;
	}
	
	public void r2FadeOut()
	{
		// The tween always runs from 0 to 1; the direction of the fade comes from which colour is
		// the start and which is the end.
		t.begin = 0;
		t.finish = 1;
		t.duration = animDuration;
		startColor = shownColor;
		endColor = hiddenColor;
		
		start();
	}
	
}
