/*
 * Slides a GuiObject between hiddenPosition and shownPosition with a strong ease-out, and starts
 * each slide from the last lerped position, so a slide can reverse partway. Awake places the
 * object at hiddenPosition. TopHudShown and TopHudHidden snap it by setting both lerp endpoints to
 * one place. Showing takes slideDuration, and hiding takes a fixed one second.
 */
using UnityEngine;

public class AnimTopHudPosition : Tweenable
{
	public float slideDuration = 1.5f;
	
	public Vector2 shownPosition;
	public Vector2 hiddenPosition;
	
	Vector3 startPosition;
	Vector3 endPosition;
	Vector3 currentPosition;
	
	GuiObject obj;

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		
		t = new Tween (this);
		
		TopHudHidden ();
	}
	
	void Update()
	{
		update ();
		
		currentPosition = Vector3.Lerp (startPosition, endPosition, value);
		obj.x = (int)currentPosition.x;
		obj.y = (int)currentPosition.y;
	}
	
	public void TopHudShow ()
	{
		startPosition = currentPosition;
		endPosition = shownPosition;
		
		t.func = new easing (Strong.easeOut);
		t.duration = slideDuration;
		
		start ();
	}
	
	public void TopHudShown ()
	{
		Vector2 temp = shownPosition;
		// The Vector2 widens to a Vector3 with z set to 0, and Update ignores z.
		Vector3 tempNormal = temp;
		endPosition = tempNormal;
		startPosition = tempNormal;
	}
	
	public void TopHudHide ()
	{
		startPosition = currentPosition;
		endPosition = hiddenPosition;
		
		t.func = new easing (Strong.easeOut);
		t.duration = 1.0f;
		
		start ();
	}
	
	public void TopHudHidden ()
	{
		Vector2 temp = hiddenPosition;
		Vector3 tempNormal = temp;
		endPosition = tempNormal;
		startPosition = tempNormal;
	}
}
