using UnityEngine;

/*
 * Helper delay script to run animation actions after an inserted delay
 */

public class DelayedAnimation : MonoBehaviour {


	public float duration = 0.0f;
	private float currentDuration = 0.0f;

	private bool doOnce=false;

	
	// Update is called once per frame
	void Update () 
	{
		currentDuration+=Time.deltaTime;
		
		// doOnce makes the idle animation start only once, on the first frame after more than
		// duration seconds have passed.
		if (!doOnce && currentDuration>duration)
		{

			StartAnim();


		}
	}

	
	void StartAnim()
	{
		doOnce = true;
		// This requires the Animation component to have a clip named idleCharSel. Loop wrap keeps
		// it cycling.
		animation["idleCharSel"].wrapMode = WrapMode.Loop;
		animation.Play ("idleCharSel");
	}
}
