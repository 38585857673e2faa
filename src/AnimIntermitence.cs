/*
 * Blinks a GuiObject by toggling its visibility on Interval timers. startIntermitence blinks at
 * playFPS until it is stopped. intermitenceIn blinks at fadeFPS for fadeDuration, then shows the
 * object and hands over to the playFPS blink. intermitenceOut stops the play blink, blinks at
 * fadeFPS and ends hidden. Each timer id is kept so it can be cleared, and OnDisable clears all
 * three.
 */
using UnityEngine;

public class AnimIntermitence : MonoBehaviour
{
	public float fadeDuration = .5f;
	public float fadeFPS = 30f;
	public float playFPS;
	
	public bool playOnStart;
	
	private GuiObject obj;
	private bool currentlyVisible;
	private int playIntervalId = -1;
	private int inIntervalId;
	private int outIntervalId;

	void Start ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		currentlyVisible = false;
		obj.visible = currentlyVisible;
		
		if (playOnStart)
		{
			startIntermitence ();
		}
	}
	
	public void startIntermitence ()
	{
		// A playFPS of 0 turns off the steady blink and avoids dividing by zero. At 10 the toggle
		// runs every 0.1 seconds, so a full on-off cycle takes 0.2 seconds.
		if (playFPS != 0)
		{
			float intervalDuration = 1 / playFPS;
			// Clearing the previous timer first keeps repeated calls from stacking timers on the
			// same object.
			Interval.ClearInterval (playIntervalId);
			playIntervalId = Interval.SetInterval (intervalDuration, new TimerElapsed (changeVisibility), true);
		}
	}	
	
	public void stopIntermitence ()
	{
		Interval.ClearInterval (playIntervalId);
		playIntervalId = -1;
	}	
	
	public void skipIntermitenceIn (string id)
	{
		if (id == name)
		{
			cancelIntermitenceIn ();
		}
	}
	
	public void intermitenceIn (string id)
	{
		// An empty id addresses every instance.
		if (id == name || id == "")
		{
			if (fadeFPS != 0)
			{
				float intervalDuration = 1 / fadeFPS;
				inIntervalId = Interval.SetInterval (intervalDuration, new TimerElapsed (changeVisibility), true);
				
				Invoke ("cancelIntermitenceIn", fadeDuration);
			}
		}
	}
	
	void cancelIntermitenceIn ()
	{
		Interval.ClearInterval (inIntervalId);
		// The fade-in always ends visible, wherever the toggle had got to.
		obj.visible = true;
		
		startIntermitence ();
	}
	
	public void intermitenceOut (string id)
	{
		if (id == name || id == "")
		{
			if (fadeFPS != 0)
			{
				float intervalDuration = 1 / fadeFPS;
	
				Interval.ClearInterval (playIntervalId);
				playIntervalId = -1;
				outIntervalId = Interval.SetInterval (intervalDuration, new TimerElapsed (changeVisibility), true);
				
				Invoke ("cancelIntermitenceOut", fadeDuration);
			}
		}
	}
	
	void cancelIntermitenceOut ()
	{
		Interval.ClearInterval (outIntervalId);
		obj.visible = false;
	}
	
	/// <summary>
	/// Writes the old flag and then flips it, so the visibility shown lags the flag by one tick.
	/// </summary>
	void changeVisibility (object source, System.EventArgs e)
	{
		if (!currentlyVisible)
		{
			obj.visible = currentlyVisible;
			currentlyVisible = true;
		}
		else
		{
			obj.visible = currentlyVisible;
			currentlyVisible = false;
		}
	}
	
	void OnDisable ()
	{
		Interval.ClearInterval (playIntervalId);
		Interval.ClearInterval (inIntervalId);
		Interval.ClearInterval (outIntervalId);
	}
}
