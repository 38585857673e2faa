/*
 * Tints a GuiObject for energy events: an alert glow from normalColor toward alertColor and a gain
 * glow toward gainColor. Each glow is looped by yoyo in onMotionFinished for as long as its flag
 * is set. The gain glow has priority: alert start and stop touch the tween only when no gain glow
 * runs, and ending a gain glow resumes the alert glow if it is still flagged. Stopping a glow
 * moves value to 0, which is normalColor.
 */
using UnityEngine;

public class AnimEnergyColor : Tweenable
{
	public Color normalColor = Color.white;
	public Color alertColor = Color.white;
	public Color gainColor = Color.white;
	
	public float alertDuration = .15f;
	public float gainDuration = .5f;
	public float lossDuration = .3f;
	
	bool alertGlowing;
	bool energyGainGlowing;
	
	Color currentColor;
	Color startColor;
	Color endColor;
	
	GuiObject obj;

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		
		t = new Tween (this);
		
		Color tempColor = normalColor;
		endColor = tempColor;
		startColor = tempColor;
		
		t.duration = alertDuration;
		t.rewind ();
	}
	
	void Update()
	{
		update ();
		
		currentColor = Color.Lerp (startColor, endColor, value);
		obj.color = currentColor;
	}
	
	public void startEnergyAlertGlow ()
	{
		alertGlowing = true;
		
		if (!energyGainGlowing)
		{
			t.duration = alertDuration;
			t.begin = 0;
			t.finish = 1;
			
			startColor = normalColor;
			endColor = alertColor;

			start ();
		}
	}
	
	public void stopEnergyAlertGlow ()
	{
		alertGlowing = false;
		
		// While a gain glow runs it owns the tween; clearing alertGlowing keeps the end of the
		// gain glow from restarting the alert.
		if (!energyGainGlowing)
		{
			startColor = normalColor;
			endColor = alertColor;

			// startColor is normalColor, so a value of 0 shows the normal color.
			t.continueTo (0, alertDuration);
		}
	}	
	
	public void startEnergyGainGlow ()
	{
		energyGainGlowing = true;
		
		t.duration = gainDuration;
		t.begin = 0;
		t.finish = 1;
		
		startColor = normalColor;
		endColor = gainColor;

		start ();
	}
	
	public void stopEnergyGainGlow ()
	{
		energyGainGlowing = false;
		
		if (alertGlowing)
		{
			startEnergyAlertGlow ();
		}
		else
		{
			startColor = normalColor;
			endColor = gainColor;
			
			t.continueTo (0, gainDuration);
		}
	}
	
	/// <summary>
	/// The endpoints are set again so that the reversed pulse uses the colors of the glow that has
	/// priority.
	/// </summary>
	public override void onMotionFinished (Tween tween)
	{
		if (energyGainGlowing)
		{
			t.yoyo ();
			startColor = normalColor;
			endColor = gainColor;
		}
		else if (alertGlowing)
		{
			t.yoyo ();
			startColor = normalColor;
			endColor = alertColor;
		}
	}
}
