/*
 * Keeps a static preset table owned by this class and copies the chosen entry onto the RandomColor
 * component at Start. Awake registers two presets through AddConfiguration, which drops any preset
 * whose combined string key is already present, so the table stays at two entries regardless of
 * instance count. Start reads index config, or 0 when config is -1.
 */
using UnityEngine;

public class circular_board : MonoBehaviour {
	
	public int config = -1;
	uint activeConfig = 0;
	
	// configurations
	static System.Collections.Generic.List<string> unique = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Parallel lists indexed by preset number; appending only through AddConfiguration keeps them
	/// the same length.
	/// </summary>
	static System.Collections.Generic.List<Color>  color1 = new System.Collections.Generic.List<Color>();
	static System.Collections.Generic.List<Color>  color2 = new System.Collections.Generic.List<Color>();
	static System.Collections.Generic.List<float>  minInt = new System.Collections.Generic.List<float>();
	static System.Collections.Generic.List<float>  maxInt = new System.Collections.Generic.List<float>();
	static System.Collections.Generic.List<int>    times = new System.Collections.Generic.List<int>();
	static System.Collections.Generic.List<int>    timeInt = new System.Collections.Generic.List<int>();
	static System.Collections.Generic.List<string> toSet = new System.Collections.Generic.List<string>();


	// Use this for initialization
	void Awake ()
	{
		// 0f and 0 become the same float argument, so these presets differ in colors and in time,
		// 800 versus 300.
		AddConfiguration(getColor(167, 19, 19, 73), getColor(167, 19, 19, 130), 0f, 0f, 800, 0, "_TintColor");
		AddConfiguration(getColor(28, 133, 188, 50), getColor(28, 133, 188, 80), 0, 0, 300, 0, "_TintColor");
	}
	
	void Start ()
	{
		// Only -1, 0 or 1 work; a larger index throws at the lookups below.
		if(config != -1)
		{
			activeConfig = (uint)config;
		}
		
		// set the configuration
		RandomColor randomColor = (RandomColor)(gameObject.GetComponent(typeof(RandomColor)));
		if(randomColor != null)
		{
			randomColor.color1 = color1[(int)activeConfig];
			randomColor.color2 = color2[(int)activeConfig];
			randomColor.minInterpolationVariation = minInt[(int)activeConfig];
			randomColor.maxInterpolationVariation = maxInt[(int)activeConfig];
			
			randomColor.timeToInterpolate = times[(int)activeConfig];
			randomColor.timeInterpolationVariation = timeInt[(int)activeConfig];
			randomColor.colorToSet = toSet[(int)activeConfig];
		}
	}
	
	void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		string value = c1.ToString() + c2.ToString() + min.ToString() + max.ToString() + time.ToString() + tInt.ToString() + cSet;
		// Skips keys already stored, so later instances do not add copies.
		if(unique.IndexOf(value) == -1)
		{
			color1.Add (c1);
			color2.Add (c2);
			minInt.Add (min);
			maxInt.Add (max);
			times.Add (time);
			timeInt.Add (tInt);
			toSet.Add (cSet);
			
			unique.Add(value);
		}
	}
	
	/// <summary>
	/// Has effect only before Start, which copies the preset a single time.
	/// </summary>
	void SetConfiguration(uint config)
	{
		activeConfig = config;
	}
	
	/// <summary>
	/// Turns 0–255 channels into 0–1 floats; for example, 130 becomes about 0.51.
	/// </summary>
	Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r / 255f,  g / 255f,  b / 255f,  a / 255f);
		return c;
	}
}
