/*
 * Scales a GuiObject's width and height as multiples of the size read in Awake, tweening the x and
 * y factors between scaleFrom and scaleTo with a separate duration and easing for each direction.
 * Commands act only when the id equals the GameObject's name. With yoyoLoop, each direction
 * schedules the other through Invoke after its own duration. tweening gates Update, so the size is
 * written only while a motion runs or a loop continues.
 */
using UnityEngine;

public class AnimSizeFromTo : Tweenable
{
	public Vector2 scaleTo;
	public Vector2 scaleFrom;
	
	public float scaleToDuration;
	public float scaleFromDuration;
	
	public easings easingTo;
	public easings easingFrom;
	
	public bool modifiedOnStart;
	public bool playOnStart;
	public bool yoyoLoop;
	
	float xScaleOriginal;
	float xScaleStart;
	float xScaleEnd;
	
	float yScaleOriginal;
	float yScaleStart;
	float yScaleEnd;
	
	int originalWidth;
	int originalHeight;
	
	GuiObject obj;
	
	public bool tweening;

	void Awake ()
	{
		tweening = false;
		obj = (GuiObject) gameObject.GetComponent (typeof(GuiObject));
		
		t = new Tween (this);
		
		// The sizes are kept from Awake so every factor applies to the original size, not to one
		// that is already scaled.
		originalWidth = obj.width;
		originalHeight = obj.height;

		
		if (modifiedOnStart)
		{
			float tempScale = scaleFrom.x;
			xScaleEnd = tempScale;
			xScaleStart = tempScale;
			
			tempScale = scaleFrom.y;
			yScaleEnd = tempScale;
			yScaleStart = tempScale;
			
			// Both endpoints equal scaleFrom, so value has no effect here: a width of 100 with
			// scaleFrom.x of 0.5 becomes 50.
			obj.width = (int)(originalWidth * (xScaleStart + value * (xScaleEnd - xScaleStart)));
			obj.height = (int)(originalHeight * (yScaleStart + value * (yScaleEnd - yScaleStart)));			
		}
		else
		{
			
			float tempScale = xScaleOriginal;
			xScaleEnd = tempScale;
			xScaleStart = tempScale;
			
			tempScale = yScaleOriginal;
			yScaleEnd = tempScale;
			yScaleStart = tempScale;
		}
		
		t.duration = scaleToDuration;
		t.func = getEasingFunction ((int)easingTo);
		t.rewind ();
		
		if (playOnStart)
		{
			goToSize (name);
		}
			
	}
	
	void Update()
	{
		if (tweening)
		{
			update ();
			
			// The factor is interpolated linearly by value: from 1 to 2 at a value of 0.25 it is
			// 1.25, so a 100-wide object becomes 125.
			obj.width = (int)(originalWidth * (xScaleStart + value * (xScaleEnd - xScaleStart)));
			obj.height = (int)(originalHeight * (yScaleStart + value * (yScaleEnd - yScaleStart)));	
		}
	}
	
	public void returnToSize ()
	{
		goToSize (name);
	}
	
	public void goToSize (string id)
	{
		// Returns without scaling when the tween does not exist yet.
		if (t == null)
		{
			Debug.Log ("Warning t is null at AnimSizeFrom.goToSize");
			return;
		}
		
		if (name == id)
		{
			tweening = true;
			t.begin = 0;
			t.finish = 1;
			t.duration = scaleToDuration;
			t.func = getEasingFunction ((int)easingTo);
			
			xScaleStart = scaleFrom.x;
			xScaleEnd = scaleTo.x;
			
			yScaleStart = scaleFrom.y;
			yScaleEnd = scaleTo.y;

			start ();
			
			if (yoyoLoop)
			{
				// The return leg is timed by scaleToDuration through Invoke, not by the end of the
				// tween.
				Invoke ("returnFromSize", scaleToDuration);
			}
		}
	}
	
	public void returnFromSize ()
	{
		comeFromSize (name);
	}
	
	public void comeFromSize (string id)
	{
		if (name == id)
		{
			tweening = true;
			t.begin = 0;
			t.finish = 1;
			t.duration = scaleFromDuration;
			t.func = getEasingFunction ((int)easingFrom);
			
			xScaleStart = scaleTo.x;
			xScaleEnd = scaleFrom.x;

			yScaleStart = scaleTo.y;
			yScaleEnd = scaleFrom.y;

			start ();
			
			if (yoyoLoop)
			{
				Invoke ("returnToSize", scaleFromDuration);
			}
		}
	}
	
	public void setSize (string id)
	{
		if (name == id)
		{
			goToSize (id);
			t.fforward ();
		}
	}
	
	public override void onMotionFinished (Tween tween)
	{
		// In yoyo mode the Invoke chain starts each leg, so tweening stays true to keep Update
		// writing sizes.
		if (!yoyoLoop)
		{
			tweening = false;
		}
	}
}
