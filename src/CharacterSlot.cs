/*
 * Tweens the _TintColor of two light objects between colorFrom and colorTo. goToColor and
 * comeFromColor set the direction, duration and easing before starting the tween. Update writes
 * the lerped color to both lights on every frame. With yoyoLoop set, each finished motion is
 * reversed until comeFromColor clears the flag.
 */
using UnityEngine;

/*
 * Handling of the Animations for the slots of characters on the avatar selection screen
 */
public class CharacterSlot : Tweenable
{
	private Color originalColor;
	
	public Color colorTo = Color.white;
	
	public Color colorFrom = Color.white;
	
	public float animDurationTo = 0.5f;
	
	public float animDurationFrom = 0.5f;
	
	public bool modifiedOnStart = true;
	
	public bool autoColorFrom = false;
	
	public Tweenable.easings easingTo;
	public Tweenable.easings easingFrom;
	
	public bool yoyoLoop = false;
	
	
	private Color currentColor;
	private Color startColor;
	private Color endColor;

	public GameObject hotspot;
	
	public bool playOnStart = false;	
	
	public GameObject light1;
	public GameObject light2;
	
	// Use this for initialization
	void Awake()
	{
		t = new Tween(this);
		
		// Only light1's tint is read. When modifiedOnStart is false this tint becomes the start
		// and end color, so both lights keep light1's existing tint until a tween runs.
		originalColor = light1.renderer.material.GetColor("_TintColor");
		
		if (modifiedOnStart)
		{
			Color initColor = colorFrom;
			currentColor = initColor;
			endColor = initColor;
			startColor = initColor;
			
			
		}
		else
		{
			Color initColor = originalColor;
			currentColor = initColor;
			endColor = initColor;
			startColor = initColor;
		}
		
		
		t.duration = animDurationTo;
		t.func = getEasingFunction((int)easingTo);
		
		t.rewind();
		
		// Runs at the end of Awake, after the tween and colors are set up.
		if (playOnStart) goToColor();
	}
	
	// Update is called once per frame
	void Update()
	{
		update();
		
		
		
		// There is no tweening flag here, so both lights are rewritten every frame even when idle.
		currentColor = Color.Lerp(startColor, endColor, value);
		
		light1.renderer.material.SetColor("_TintColor", currentColor);
		light2.renderer.material.SetColor("_TintColor", currentColor);
		

		

		
		
		
	}
	
	public void goToColor()
	{
		
		t.begin = 0;
		t.finish = 1;
		t.duration = animDurationTo;
		t.func = getEasingFunction((int)easingTo);
		
		startColor = colorFrom;
		endColor = colorTo;
		
		
		start();
	}
	
	public void comeFromColor()
	{
		t.begin = 0;
		t.finish = 1;
		t.duration = animDurationFrom;
		t.func = getEasingFunction((int)easingFrom);
		
		startColor = colorTo;
		endColor = colorFrom;
		
		// When a loop is running, the fade starts from the color currently shown instead of
		// colorTo, avoiding a jump. Clearing the flag stops onMotionFinished from reversing again.
		if (yoyoLoop)
		{
			yoyoLoop = false;
			startColor = currentColor;
		}
		
		start();
	}
	
	public void setColorTo()
	{
		goToColor();
		t.fforward();
	}
	
	public void setColorFrom()
	{
		comeFromColor();
		t.fforward();
	}
	
	public override void onMotionFinished(Tween tween)
	{
		// The yoyo call is reached only while yoyoLoop is still set.
		if (yoyoLoop) t.yoyo();
	}
}
