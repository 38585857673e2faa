/*
 * Moves the transform by lerping from its position at Start to endPosition with an ease-out tween,
 * built from the inherited begin, finish, duration and useSeconds fields.
 */
using UnityEngine;

public class TweenPosition : Tweenable
{
	
	public Vector3 startPosition;
	public Vector3 endPosition;
	
	// Use this for initialization
	void Start ()
	{
		
		easingFunc = Regular.easeOut;
		
		// Overwrites whatever startPosition was set to in the inspector.
		startPosition = transform.position;
		
		t = new Tween(this, easingFunc, begin, finish, duration, useSeconds);
		
		start();
		
		
	}
	
	void Update ()
	{
		
		update();
		
		transform.position = Vector3.Lerp(startPosition, endPosition, value);
	}
	
	public override void onMotionFinished( Tween tween ) {
		Debug.Log("termno");
		
		t.yoyo();

	}
	
	public override void onMotionChanged( Tween tween ) {
		
		// Stops the tween once the value passes 0.5, which Lerp maps past the midpoint of
		// startPosition and endPosition.
		if (value > 0.5) {
			
			tween.stop();
			
		}
		
	}
	
	
}
