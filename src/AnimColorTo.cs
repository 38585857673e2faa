/*
 * Tweens a GuiObject's color from the color it had in Start to colorTo, and back with
 * comeFromColor, by feeding a 0-to-1 tween into Color.Lerp. Commands act only when the id matches
 * this GameObject's name. Update writes the color every frame, not only while a motion runs.
 */
using UnityEngine;

public class AnimColorTo : Tweenable
{
	public Color colorTo = Color.white;
	
	public easings easingTo;
	public easings easingFrom;
	
	public float animDurationTo = .5f;
	public float animDurationFrom = .5f;
	
	public bool playOnStart;
	public bool yoyoLoop;
	
	private Color originalColor;
	
	Color currentColor;
	Color startColor;
	Color endColor;
	
	GuiObject obj;

	void Start ()
	{
		obj = (GuiObject) gameObject.GetComponent (typeof(GuiObject));
		
		originalColor = obj.color;
		
		t = new Tween (this);
		
		currentColor = endColor = startColor = originalColor;
		
		t.duration = animDurationTo;
		t.func = getEasingFunction ((int)easingTo);
		t.rewind ();
		
		if (playOnStart)
		{
			goToColor (name);
		}
	}
	
	void Update()
	{
		update ();
		
		currentColor = Color.Lerp (startColor, endColor, value);
		obj.color = currentColor;
	}
	
	public void goToColor (string id)
	{
		// t is created in Start, so a goToColor that arrives before Start has run returns here
		// instead of using a null tween.
		if (t == null)
		{
			return;
		}
		
		if (name == id)
		{
			t.begin = 0;
			t.finish = 1;
			t.duration = animDurationTo;
			t.func = getEasingFunction ((int)easingTo);
			
			startColor = originalColor;
			endColor = colorTo;
			
			start ();
		}
	}
	
	/// <summary>
	/// Takes the color now on screen as the new origin and replays the move to colorTo from there.
	/// </summary>
	public void resetFromColor ()
	{
		originalColor = obj.color;
		goToColor (name);
	}
	
	public void comeFromColor (string id)
	{
		if (name == id)
		{
			t.begin = 0;
			t.finish = 1;
			t.duration = animDurationFrom;
			t.func = getEasingFunction ((int)easingFrom);
			
			startColor = colorTo;
			endColor = originalColor;
			
			start ();
		}
	}
		
	public override void onMotionFinished (Tween tween)
	{
		// Without yoyoLoop the finished tween is left as it is, and Update keeps writing the final
		// color.
		if (yoyoLoop)
		{
			t.yoyo ();
		}
	}
}
