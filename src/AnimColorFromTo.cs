/*
 * Tweens a GuiObject's color between colorFrom and colorTo by feeding a 0-to-1 tween into
 * Color.Lerp, with its own duration and easing for each direction. goToColor and comeFromColor act
 * only when the id equals this GameObject's name, so a broadcast message with an id picks out one
 * object. The set variants start the same motions and then call fforward on the tween. tweening
 * gates Update, so once a motion ends without yoyo the color is no longer written.
 */
using UnityEngine;

public class AnimColorFromTo : Tweenable
{
	public bool autoColorFrom;
	public Color colorTo = Color.white;
	public Color colorFrom = Color.white;
	
	public easings easingTo;
	public easings easingFrom;
	
	public float animDurationTo = .5f;
	public float animDurationFrom = .5f;
	
	public bool modifiedOnStart = true;
	public bool playOnStart;
	public bool yoyoLoop;
	
	Color currentColor;
	Color startColor;
	Color endColor;
	
	GuiObject obj;
	
	[HideInInspector]
	public bool tweening;

	void Awake ()
	{
		tweening = false;

		obj = (GuiObject) gameObject.GetComponent (typeof(GuiObject));
		
		t = new Tween (this);
		
		// With modifiedOnStart the object starts in colorFrom; otherwise its current color becomes
		// the start, end and current color.
		if (modifiedOnStart)
		{
			currentColor = endColor = startColor = colorFrom;

			obj.color = startColor;
		}
		else
		{
			currentColor = endColor = startColor = obj.color;
		}
		
		t.duration = animDurationTo;
		t.func = getEasingFunction ((int)easingTo);
		t.rewind ();
		
		if (playOnStart)
		{
			// Passing the object's own name makes the id check in goToColor pass.
			goToColor (name);
		}
	}
	
	void Update()
	{
		if (tweening)
		{
			update ();
			
			currentColor = Color.Lerp (startColor, endColor, value);
			obj.color = currentColor;
		}
	}
	
	public void goToColor (string id)
	{
		if (name == id)
		{
			tweening = true;
			t.begin = 0;
			t.finish = 1;
			t.duration = animDurationTo;
			t.func = getEasingFunction ((int)easingTo);
			
			startColor = colorFrom;
			endColor = colorTo;
			
			start ();
		}
	}
	
	public void comeFromColor (string id)
	{
		if (name == id)
		{
			tweening = true;
			t.begin = 0;
			t.finish = 1;
			t.duration = animDurationFrom;
			t.func = getEasingFunction ((int)easingFrom);
			
			startColor = colorTo;
			endColor = colorFrom;	

			// The yoyo loop is switched off here, and the return starts from the color now shown,
			// so a loop cut mid-swing does not jump to colorTo first.
			if (yoyoLoop)
			{
				yoyoLoop = false;
				startColor = currentColor;
			}
		
			start ();
		}
	}
			
	public void setColor (string id)
	{
		setColorTo (id);
	}
	
	public void setColorTo (string id)
	{
		if (name == id)
		{
			goToColor (id);
			t.fforward ();
		}
	}
	
	public void setColorFrom (string id)
	{
		if (name == id)
		{
			comeFromColor (id);
			t.fforward ();
		}
	}
	
	public override void onMotionFinished (Tween tween)
	{
		// With yoyoLoop set, the finished motion is reversed and tweening stays true, so Update
		// keeps writing colors; otherwise writing stops.
		if (yoyoLoop)
		{
			t.yoyo ();
		}
		else
		{
			tweening = false;
		}
	}
}
