/*
 * Fades the material color of every object tagged GridLevelShadows between colorFrom and colorTo.
 * showShadows and hideShadows set the direction, duration and easing and start the tween. Update
 * lerps by the tween value and writes the result to each object's material until the motion
 * finishes.
 */
using UnityEngine;

/*
 * Fades the color of the level grid shadows in and out
 */
public class AnimGridLevelShadows : Tweenable
{
	public Color colorTo = Color.white;

	public Color colorFrom = Color.white;

	public float animDurationTo = 0.5f;

	public float animDurationFrom = 0.5f;

	public bool autoColorFrom = false;

	public Tweenable.easings easingTo;
	public Tweenable.easings easingFrom;

	private Color currentColor;
	private Color startColor;
	private Color endColor;

	GameObject[] ShadowGameObjects;
	
	private bool tweening = true;
	
	// Use this for initialization
	void Awake()
	{
		// The tag lookup happens once, so objects tagged or created after Awake are not faded.
		ShadowGameObjects = GameObject.FindGameObjectsWithTag("GridLevelShadows");
		
		
		t = new Tween(this);
		
		Color initColor = colorFrom;
		currentColor = initColor;
		endColor = initColor;
		startColor = initColor;
		
		t.duration = animDurationTo;
		t.func = getEasingFunction((int)easingTo);
		
		t.rewind();
	}
	
	// Update is called once per frame
	void Update()
	{
		update();
		
		
		if (tweening)
		{
			currentColor = Color.Lerp(startColor, endColor, value);
			for  (int i = 0; i < ShadowGameObjects.Length; i++)
			{
				// Every found object is given the same color on each frame while tweening is set.
				ShadowGameObjects[i].renderer.material.color = currentColor;
				
			}
			
		}
		
		
		
		
		
		
	}
	
	public void showShadows()
	{

		
		tweening = true;
		t.begin = 0;
		t.finish = 1;
		t.duration = animDurationTo;
		t.func = getEasingFunction((int)easingTo);
		
		startColor = colorFrom;
		endColor = colorTo;
		
		
		start();	
		
		
	}
	public void hideShadows()
	{
		
		
		tweening = true;
		t.begin = 0;
		t.finish = 1;
		t.duration = animDurationFrom;
		t.func = getEasingFunction((int)easingFrom);
		
		
		
		startColor = colorTo;
		endColor = colorFrom;
		
		start();
	}
	
	/// <summary>
	/// Picks the direction and then calls fforward on the tween, so the same setup as the show and
	/// hide methods is used.
	/// </summary>
	public void setVisible(bool visible)
	{
		if (visible)
			showShadows();
		else
			hideShadows();
		
		t.fforward();
	}
	
	/// <summary>
	/// Clears tweening, so Update stops writing colors and the objects keep the last lerped color.
	/// </summary>
	public override void onMotionFinished(Tween tween)
	{
		tweening = false;
	}
}
