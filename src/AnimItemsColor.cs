/*
 * Flashes a GuiObject to gainColor and fades it back to the color it had in Awake when
 * itemGainGlow is called. Both lerp endpoints start as that normal color, so Update writes it
 * until the first flash.
 */
using UnityEngine;

public class AnimItemsColor : Tweenable
{
	public Color gainColor = Color.white;
	
	public float animDuration = .5f;
	
	Color normalColor;
	Color currentColor;
	Color startColor;
	Color endColor;
	
	GuiObject obj;

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		normalColor = obj.color;
		
		t = new Tween (this);
		
		Color tempColor = normalColor;
		endColor = tempColor;
		startColor = tempColor;
		
		t.duration = animDuration;
		t.rewind ();
	}
	
	void Update()
	{
		update ();
		
		currentColor = Color.Lerp (startColor, endColor, value);
		obj.color = currentColor;
	}
	
	public void itemGainGlow ()
	{
		t.begin = 0;
		t.finish = 1;
		t.duration = animDuration;
			
		startColor = gainColor;
		endColor = normalColor;
		
		start ();
	}
}
