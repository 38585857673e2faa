/*
 * Stores a single preset in a static table owned by this class and writes it onto the RandomColor
 * component at Start. AddConfiguration, called from Awake, appends only when the preset's combined
 * key is new, so the entry exists once however many instances wake. Start reads index config, or 0
 * when config is -1, and logs the object's name if RandomColor is missing.
 */
using UnityEngine;

public class diamond_blue_glow : MonoBehaviour
{
	public int config = -1;
	uint activeConfig = 0;
	
	// configurations
	static System.Collections.Generic.List<string> unique = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Parallel lists with one index per preset, all grown together by AddConfiguration.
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
		// The only preset, so index 0 is the only valid choice.
		AddConfiguration(getColor(0, 97, 427, 6), getColor(2, 124, 255, 28), 0, 0, 1000, 0, "_TintColor");
	}
	
	void Start ()
	{
		// Any value except -1 or 0 makes the list lookups below throw.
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
		else
		{
			// The log names the object, so a missing component can be traced in the console.
			Debug.Log ("Cannot find the component RandomColor (obj: " + gameObject.name +  ")");
		}
	}
	
	void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		string value = c1.ToString() + c2.ToString() + min.ToString() + max.ToString() + time.ToString() + tInt.ToString() + cSet;
		// A key already present means another instance added this preset first.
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
	/// Only affects the preset if called before Start reads activeConfig.
	/// </summary>
	void SetConfiguration(uint config)
	{
		activeConfig = config;
	}
	
	/// <summary>
	/// Divides each channel by 255; for example, 28 becomes about 0.11.
	/// </summary>
	Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r / 255f,  g / 255f,  b / 255f,  a / 255f);
		return c;
	}
}
