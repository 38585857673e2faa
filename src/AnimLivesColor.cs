/*
 * Flashes a GuiObject to wonColor or lostColor through lifeWonGlow and lifeLostGlow, then fades it
 * back to the color read in Awake. Both methods reuse one 0-to-1 tween, so a new flash resets the
 * endpoints and starts again from its own flash color.
 */
using UnityEngine;

public class AnimLivesColor : Tweenable
{
	public Color wonColor = Color.white;
	public Color lostColor = Color.white;
	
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
	
	public void lifeWonGlow ()
	{
		t.begin = 0;
		t.finish = 1;
		t.duration = animDuration;
			
		startColor = wonColor;
		endColor = normalColor;
		
		start ();
	}	
	
	public void lifeLostGlow ()
	{
		t.begin = 0;
		t.finish = 1;
		t.duration = animDuration;
			
		startColor = lostColor;
		endColor = normalColor;
		
		start ();
	}
}
