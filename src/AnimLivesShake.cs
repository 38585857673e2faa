/*
 * Rotates a GuiLabel with an elastic ease-out from fromRotation to toRotation when livesShake is
 * called, and writes the tweened angle to its rotation every frame.
 */
using UnityEngine;

public class AnimLivesShake : Tweenable
{
	public float fromRotation = 30;
	public float toRotation;
	public float rotationDuration = 1;

	private GuiLabel obj;

	void Awake ()
	{
		obj = (GuiLabel) gameObject.GetComponent ("GuiLabel");
		
		t = new Tween (this);
		
		t.duration = rotationDuration;
		t.func = new easing (Elastic.easeOut);
	}
	
	void Update()
	{
		update ();
		
		obj.rotation = value;
	}
	
	public void livesShake ()
	{
		t.begin = fromRotation;
		t.finish = toRotation;
		t.duration = rotationDuration;
		
		start ();
	}
}
