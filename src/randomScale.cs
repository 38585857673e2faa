/*
 * Swings localScale back and forth between scale1 and scale2, timing each swing in milliseconds.
 * Whenever the countdown runs out, SwitchDirection picks a new, randomly shortened duration.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour
{
	public Vector3 scale1;
	public Vector3 scale2;
	public int timeToInterpolate = 1000;
	public float minInterpolationVariation = 0f;
	public float maxInterpolationVariation = 0f;
	public int timeInterpolationVariation = 0;
	
	bool goingUp = false;
	int lastTimetoInterpolate = 0;
	float lastMinInterpolation = 0;
	float lastMaxInterpolation = 0;
	float remainingTime = 0;
	
	
	// Update is called once per frame
	void Update () {
		if(remainingTime <= 0)
		{
			SwitchDirection();
		}
		else
		{
			remainingTime -= Time.deltaTime * 1000;
		}

		// Fraction of the swing completed: with lastTimetoInterpolate at 1000 and 250 ms left,
		// rate is 0.75.
		float rate = 100 - (remainingTime * 100) / lastTimetoInterpolate;
		rate = rate / 100 ;
		
		if(goingUp)
		{
			transform.localScale = Vector3.Lerp(scale1, scale2, rate);
		}
		else
		{
			transform.localScale = Vector3.Lerp(scale2, scale1, rate);
		}
	}
	
	void SwitchDirection() {
		goingUp = !goingUp;
		
		lastMinInterpolation = Random.RandomRange(0, minInterpolationVariation);
		lastMaxInterpolation = Random.RandomRange(0, maxInterpolationVariation);
		
		// With integer arguments the int overload is used, which excludes its maximum; a variation
		// of 0 yields 0 and keeps the full timeToInterpolate.
		remainingTime = timeToInterpolate - Random.RandomRange(0, timeInterpolationVariation);
		
		if(goingUp)
		{
			remainingTime *= (1 - Random.RandomRange(0, lastMaxInterpolation));
		}
		else
		{
			remainingTime *= (1 - Random.RandomRange(0, lastMinInterpolation));
		}

		lastTimetoInterpolate = (int)remainingTime;
	}
}
