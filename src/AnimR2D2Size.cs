/*
 * Changes a GuiObject's size during each journey started by AnimR2D2Position. Each journey tweens
 * linearly from one random scale to another over the same duration as the position journey.
 */
using System;
using UnityEngine;

public class AnimR2D2Size : Tweenable
{
	
	public AnimR2D2Position animPositionObj;
	public float minScale = 0.5f;
	
	GuiObject obj;
	float journeyDuration;
	
	int originalWidth;
	int originalHeight;
	
	// Use this for initialization
	void Start()
	{
		obj = base.gameObject.GetComponent(typeof(GuiObject)) as GuiObject;
		
		t = new Tween(this);
		
		
		originalWidth = obj.width;
		originalHeight = obj.height;;
		
	}
	
	void Update()
	{
		
		update();
		
		// Here the value is a fraction of the original size, not a percentage: 0.5 halves both
		// sides.
		obj.width = (int)(originalWidth * value);
		obj.height = (int)(originalHeight * value);
		
	}
	
	void startR2Journey () {
		
		// Begin and finish are picked independently in the range minScale to 1, so a journey may
		// grow, shrink or keep its size.
		t.begin = UnityEngine.Random.Range(minScale, 1);
		t.finish = UnityEngine.Random.Range(minScale, 1);
		t.func = None.easeNone;
		t.duration = animPositionObj.journeyDuration;
		
		start();
		
	}
	
}
