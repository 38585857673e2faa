using UnityEngine;

/// <summary>
/// Flashes the light in an endless cycle and plays the beep at the start of every cycle.
/// </summary>
public class AnimR2D2Light : Tweenable
{
	
	public float animDuration;
	public AudioSource beep;
	Color fromColor;
	Color toColor;
	
	GuiObject obj;
	
	// Use this for initialization
	void Awake ()
	{		
		
		obj = gameObject.GetComponent("GuiObject") as GuiObject;
		
		// Each flash fades the light's own colour in from fully transparent.
		toColor = obj.color;
		fromColor = new Color(toColor.r, toColor.g, toColor.b, 0f);
		
		t = new Tween(this);
	}
	
	void Start () {
		
		startFlash();
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		update();
		
		// The tween runs 0..1, which blends fromColor into toColor.
		obj.color = Color.Lerp(fromColor, toColor, value);
		
	}
	
	void startFlash () {
		
		beep.Play();
		
		t.duration = animDuration;
		t.begin = 0;
		t.finish = 1;
		
		start();
	}
	
	/// <summary>
	/// Starting again on each finish makes the loop, so the beep repeats once per animDuration.
	/// </summary>
	public override void onMotionFinished(Tween tween) {
		
		startFlash();
		
	}
	
}
