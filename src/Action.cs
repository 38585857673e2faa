/*
 * Holds one animation rule: the caps that must be on and off, the speed and relative-direction
 * windows, and how the clip plays. ActionMatcher reads these fields every frame to choose a clip.
 */
using UnityEngine;

public class Action
{
	public Caps capsOn;
	public Caps capsOff;

	public string name = string.Empty;
	public string animName = string.Empty;
	public WrapMode wrapMode = WrapMode.Once;
	public float speedMin = 0.0f;
	public float speedMax = 255f;
	public float dirMin = -180;
	public float dirMax = 180;
	/// <summary>
	/// With min 1 above max 0 this second direction window is empty, so by default only
	/// dirMin..dirMax can match.
	/// </summary>
	public float dirMin2 = 1;
	public float dirMax2 = 0;
	public float crossFadeT = 0.3f;
	public bool followSteps = true;
	public bool lockBones = false;
	public bool playInReverse = false;
	public float playSpeed = 1;
	
	public static Action None;
	
	// Constructor
	public Action ()
	{
		capsOn = new Caps();
		capsOff = new Caps();
	}
	
	public void Clear ()
	{
		name = string.Empty;
		animName = string.Empty;
		capsOn.Clear();
		capsOff.Clear();
		wrapMode = WrapMode.Once;
		speedMin = 0;
		speedMax = 0;
		dirMin = -180;
		dirMax = 180;
		dirMin2 = 1;
		dirMax2 = 0;
		crossFadeT = 0.3f;
		followSteps = true;
		playInReverse = false;
		playSpeed = 1.0f;
	}
}
