/*
 * Feeds a 0-to-1 tween into Vector3.Lerp to move the object, with a separate duration and easing
 * for each direction. Commands act only when the id equals the GameObject's name. With yoyoLoop,
 * each direction schedules the other through Invoke after its own duration, so the loop runs on
 * Unity timers rather than on the tween's end. tweening gates Update and is cleared at the end of
 * a motion only without yoyo.
 */
using UnityEngine;

/// <summary>
/// Slides a GuiObject between positionFrom and positionTo.
/// </summary>
public class AnimPositionFromTo : Tweenable
{
	public Vector3 positionTo;
	public Vector3 positionFrom;
	
	public float positionToDuration;
	public float positionFromDuration;
	
	public easings easingTo;
	public easings easingFrom;
	
	public bool modifiedOnStart;
	public bool playOnStart;
	public bool yoyoLoop;
	
	Vector3 positionStart;
	Vector3 positionEnd;
	Vector3 positionOriginal;
	
	GuiObject obj;
	
	public bool tweening;

	void Awake ()
	{
		// As AnimSizeFromTo does: every move needs the tween and the object.
		obj = (GuiObject) gameObject.GetComponent (typeof(GuiObject));
		t = new Tween (this);
	}

	void Update ()
	{
		if (tweening)
		{
			update ();
			
			Vector3 currentPosition = Vector3.Lerp (positionStart, positionEnd, value);
			
			// The int casts truncate, so an x of 12.8 becomes 12.
			obj.x = (int)currentPosition.x;
			obj.y = (int)currentPosition.y;		
		}
	}
	
	public void returnToPosition ()
	{
		goToPosition (name);
	}
	
	public void goToPosition (string id)
	{
		if (name == id)
		{
			tweening = true;
			t.begin = 0;
			t.finish = 1;
			t.duration = positionToDuration;
			t.func = getEasingFunction ((int)easingTo);

			positionStart = positionFrom;
			positionEnd = positionTo;

			start ();
			
			if (yoyoLoop)
			{
				// The return is timed by positionToDuration, so it starts when the outgoing move
				// is due to finish, whatever the tween itself reports.
				Invoke ("returnFromPosition", positionToDuration);
			}
		}
	}
	
	public void setPosition (string id)
	{
		if (name == id)
		{
			goToPosition (id);
			t.fforward ();
		}
	}
	
	public void returnFromPosition ()
	{
		comeFromPosition (name);
	}
	
	public void comeFromPosition (string id)
	{
		if (name == id)
		{
			tweening = true;
		
			// Returns without moving when the tween does not exist yet.
			if (t == null)
			{
				Debug.Log ("Warning t is null. Prevent a browser crash.");
				return;
			}
			
			t.begin = 0;
			t.finish = 1;
			t.duration = positionFromDuration;
			t.func = getEasingFunction ((int)easingFrom);
			
			positionStart = positionTo;
			positionEnd = positionFrom;
			
			start ();
			
			if (yoyoLoop)
			{
				Invoke ("returnToPosition", positionFromDuration);
			}
		}
	}
	
	public void setPositionTo (string id)
	{
		if (name == id)
		{
			goToPosition (id);
			t.fforward ();
		}
	}
	
	public void setPositionFrom (string id)
	{
		if (name == id)
		{
			comeFromPosition (id);
			t.fforward ();
		}
	}
	
	/// <summary>
	/// In yoyo mode the Invoke chain drives the next leg, so tweening stays true.
	/// </summary>
	public override void onMotionFinished (Tween tween)
	{
		if (!yoyoLoop)
		{
			tweening = false;
		}
	}
}
