/*
 * Rotates the GuiObject on this object with an elastic ease-out tween from fromRotation to
 * toRotation whenever avatarShake is called, and writes the tweened value to its rotation every
 * frame.
 */
using UnityEngine;

public class AnimAvatarShake : Tweenable
{
	public float fromRotation = 30;
	public float toRotation;
	public float rotationDuration = 1;

	private GuiObject obj;

	void Awake ()
	{
		obj = (GuiObject) gameObject.GetComponent ("GuiObject");
		
		t = new Tween (this);
		
		t.duration = rotationDuration;
		t.func = new easing (Elastic.easeOut);
	}
	
	void Update()
	{
		update ();
		
		obj.rotation = value;
	}
	
	public void avatarShake ()
	{
		t.begin = fromRotation;
		t.finish = toRotation;
		t.duration = rotationDuration;
		
		start ();
	}
}
