using UnityEngine;

/// <summary>
/// Fades a GuiObject from startColor to endColor once, then destroys its own game object.
/// </summary>
public class AnimFadeToBlack : Tweenable
{
	public float animDuration;
	public Color startColor;
	public Color endColor;
	
	private GuiObject obj;
	private bool fadeFinished;

	void Start ()
	{
		obj = (GuiObject) gameObject.GetComponent (typeof(GuiObject));
		
		t = new Tween (this);
		
		t.duration = animDuration;
		t.begin = 0;
		t.finish = 1;
		start ();
		
		// The objective popup is scheduled on a 1 second delay, independent of animDuration.
		Invoke ("ShowObjective", 1.0f);
	}
	
	void Update()
	{
		update ();
		
		obj.color = Color.Lerp (startColor, endColor, value);
	}
	
	public override void onMotionFinished (Tween tween)
	{
		// Destroying the object ends the fade; if ShowObjective is still pending, it destroys
		// the object after showing the popup.
		fadeFinished = true;
		if (!IsInvoking ("ShowObjective"))
			Destroy (gameObject);
	}
	
	void ShowObjective()
	{
		GuiMaster.instance.ShowPopUp (PopUps.MISSION_OBJECTIVE);
		if (fadeFinished)
			Destroy (gameObject);
	}
}
