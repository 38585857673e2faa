/*
 * Slides a GuiObject between shownPosition and hiddenPosition with a strong ease-out, and starts
 * each slide from the last lerped position. ItemsShown and ItemsHidden set both endpoints to one
 * place, so the object snaps there on the next Update.
 */
using UnityEngine;

public class AnimItemsPosition : Tweenable
{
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
	}
	
	void Update()
	{
		update ();
		
		currentPosition = Vector3.Lerp (startPosition, endPosition, value);
		obj.x = (int)currentPosition.x;
		obj.y = (int)currentPosition.y;
	}
	
	public void ItemsShow ()
	{
		// Starting from currentPosition lets a slide reverse partway without a jump.
		startPosition = currentPosition;
		endPosition = shownPosition;
		
		t.func = new easing (Strong.easeOut);
		t.duration = 1.5f;
		
		start ();
	}
	
	public void ItemsShown ()
	{
		endPosition = startPosition = shownPosition;
	}
	
	public void ItemsHide ()
	{
		startPosition = currentPosition;
		endPosition = hiddenPosition;
		
		t.func = new easing (Strong.easeOut);
		t.duration = 1.0f;
		
		start ();
	}
	
	public void ItemsHidden ()
	{
		endPosition = startPosition = hiddenPosition;
	}
}
