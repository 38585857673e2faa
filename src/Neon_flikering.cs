/*
 * Holds its own static preset table, separate from every other class's lists, and at Start writes
 * one entry onto the sibling RandomColor component. Awake registers four presets through
 * AddConfiguration, which skips any preset whose concatenated key is already in unique, so the
 * table stays at four entries across all instances. Start chooses index config, or 0 when config
 * is -1, after every Awake has filled the lists.
 */
using UnityEngine;

public class Neon_flikering : MonoBehaviour {
	
	public int config = -1;
	uint activeConfig = 0;
	
	// configurations
	static System.Collections.Generic.List<string> unique = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Parallel lists kept in step by AddConfiguration: the same index in each list describes one
	/// preset.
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
		// Presets differ only in colors; each passes 110, 100, 1000 and 0 for the variation and
		// timing fields, which Start copies as they are.
		AddConfiguration(getColor(247, 13, 13, 80), getColor(247, 13, 13, 40), 110, 100, 1000, 0, "_TintColor");
		AddConfiguration(getColor(135, 8, 182, 80), getColor(135, 8, 182, 40), 110, 100, 1000, 0, "_TintColor");
		AddConfiguration(getColor(3, 24, 226, 180), getColor(3, 24, 226, 50), 110, 100, 1000, 0, "_TintColor");
		AddConfiguration(getColor(0, 255, 35, 50), getColor(0, 255, 35, 30), 110, 100, 1000, 0, "_TintColor");

	}
	
	void Start ()
	{
		// Any value other than -1 must be 0 to 3; anything else makes the list indexers below
		// throw.
		if(config != -1)
		{
			activeConfig = (uint)config;
		}
		
		// set the configuration
		RandomColor randomColor = (RandomColor)(gameObject.GetComponent(typeof(RandomColor)));
		// When the component is missing, nothing is applied and nothing is logged.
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
		// The key joins the string forms of all seven arguments, so a preset already added by
		// another instance is skipped.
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
	/// Only changes which preset Start copies; after Start it has no effect on RandomColor.
	/// </summary>
	void SetConfiguration(uint config)
	{
		activeConfig = config;
	}
	
	/// <summary>
	/// Converts 0–255 channels to 0–1 floats; for example, 255 gives 1.0.
	/// </summary>
	Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r / 255f,  g / 255f,  b / 255f,  a / 255f);
		return c;
	}
}
