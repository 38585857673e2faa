/*
 * Counts frames in each one-second window of real time and exposes the last full window's count as
 * the frame rate; Update must be called once per frame.
 */
using UnityEngine;

public class FpsMeter
{
	float accumDeltaTime;
	int frames;
	float fps;
	float lastSample;
	int gotIntervals;
	
	public FpsMeter()
	{
	}

	public float GetFPS()
	{
		return fps;
	}
	
	// we need some initialization period
	// to make the fps reading stable enough
	public bool HasFPS()
	{
		return gotIntervals > 2 ? true : false;
	}
	
	public void Update()
	{
		frames++;
		
		float currentTime = Time.realtimeSinceStartup;
		float deltaTime = 0;
		
		if (lastSample != 0) 
		{
			deltaTime = currentTime - lastSample;
			accumDeltaTime += deltaTime;
		}
		
		lastSample = currentTime;
		
		if (accumDeltaTime >= 1)
		{
			fps = frames;
			// Subtracting instead of zeroing carries the overshoot forward: 60 frames over 1.02 s
			// gives fps 60 and leaves 0.02 s in the accumulator.
			accumDeltaTime -= 1;
			frames = 0;		
			gotIntervals++;
		}	
	}
}
