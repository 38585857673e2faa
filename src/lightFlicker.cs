/*
 * Oscillates the attached light's color between its starting color and endColor. It eases a 0–1
 * value with SmoothDamp toward 1 in the Up state and toward 0 in the Down state.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {
	Color startColor;
	Color currentColor;
	public Color endColor;
	public float time;
	
	public bool loopEnd;
	
	LightState state;
	
	float currentVal;
	float currentValVel;
	
	// Use this for initialization
	void Start ()
	{
		currentVal = 0;
		
		state = LightState.Up;
		
		if(light != null)
		{
			startColor = light.color;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(light == null)
			return;
			
		switch(state)
		{
			case LightState.Up:
				currentVal = Mathf.SmoothDamp(currentVal, 1f, ref currentValVel, time);
				if (currentVal > 0.98f)
				{
					state = LightState.Down;
				}
			break;

		}
		
		// This check sits outside the switch, so the frame that enters Down also starts damping
		// down.
		if(state == LightState.Down)
		{
			currentVal = Mathf.SmoothDamp(currentVal, 0f, ref currentValVel, time);
			
			
			if(currentVal < 0.02f)
			{
				state = LightState.Up;
			}
		}
			
		currentColor = Color.Lerp(startColor, endColor, currentVal);
		
		light.color = currentColor;
	}
}
