/*
 * Maintains a static preset table for this class and, at Start, copies one preset onto the
 * object's RandomColor component. Awake adds two presets via AddConfiguration, which ignores any
 * preset whose combined key already appears in unique, so the lists hold two entries no matter how
 * many instances wake. Start selects index config, falling back to 0 when config is -1.
 */
using UnityEngine;

public class Panels : MonoBehaviour {
	
	public int config = -1;
	uint activeConfig = 0;
	
	// configurations
	static System.Collections.Generic.List<string> unique = new System.Collections.Generic.List<string>();
	/// <summary>
	/// One preset per index, spread over these parallel lists; only AddConfiguration appends,
	/// keeping their lengths equal.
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
		AddConfiguration(getColor(255, 255, 255, 255), getColor(255, 255, 255, 60), 0, 0, 500, 0, "_TintColor");
		// The second preset differs in the second color's alpha and passes variations of 100 and
		// 500, time 1000 and time variation 100.
		AddConfiguration(getColor(255, 255, 255, 255), getColor(255, 255, 255, 70), 100, 500, 1000, 100, "_TintColor");

	}
	
	void Start ()
	{
		// Valid values are -1, 0 or 1; any larger index throws at the lookups below.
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
		// Duplicate keys from later instances are skipped, so the table never grows past two.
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
	/// Takes effect only if called before Start, which reads activeConfig once.
	/// </summary>
	void SetConfiguration(uint config)
	{
		activeConfig = config;
	}
	
	/// <summary>
	/// Scales 0–255 inputs to 0–1; for example, 60 becomes about 0.235.
	/// </summary>
	Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r / 255f,  g / 255f,  b / 255f,  a / 255f);
		return c;
	}
}
