using UnityEngine;

/// <summary>
/// Moves one colour property of the renderer's material back and forth between color1 and
/// color2, the colour sibling of RandomScale. Times are in milliseconds; each leg is shortened at
/// random by up to timeInterpolationVariation, then by a random fraction drawn from
/// maxInterpolationVariation (legs towards color2) or minInterpolationVariation (legs back to
/// color1). Fractions of 1 or more end a leg at once, so large values make the light flicker.
/// </summary>
public class RandomColor : MonoBehaviour
{
	public Color color1;
	public Color color2;
	public int timeToInterpolate = 1000;
	public float minInterpolationVariation = 0f;
	public float maxInterpolationVariation = 0f;
	public int timeInterpolationVariation = 0;
	/// <summary>
	/// Material property written each frame, such as "_TintColor", "_Color" or "_Emission".
	/// </summary>
	public string colorToSet = "_Color";
	
	bool goingUp = false;
	int lastTimetoInterpolate = 0;
	float lastMinInterpolation = 0;
	float lastMaxInterpolation = 0;
	float remainingTime = 0;
	
	
	// Update is called once per frame
	void Update () {
		// Same timing as RandomScale: the first frame starts a leg, later frames count it down.
		if(remainingTime <= 0)
		{
			SwitchDirection();
		}
		else
		{
			remainingTime -= Time.deltaTime * 1000;
		}

		// Progress of the current leg from 0 to 1.
		float rate = 100 - (remainingTime * 100) / lastTimetoInterpolate;
		rate = rate / 100 ;
		
		if(goingUp)
		{
			renderer.material.SetColor(colorToSet, Color.Lerp(color1, color2, rate));
		}
		else
		{
			renderer.material.SetColor(colorToSet, Color.Lerp(color2, color1, rate));
		}
	}
	
	void SwitchDirection() {
		// The first call flips false to true, so the first leg runs from color1 to color2.
		goingUp = !goingUp;
		
		lastMinInterpolation = Random.RandomRange(0, minInterpolationVariation);
		lastMaxInterpolation = Random.RandomRange(0, maxInterpolationVariation);
		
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
