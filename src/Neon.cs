/*
 * Keeps a class-wide table of presets and, at Start, copies one preset onto the object's
 * RandomColor component. Awake fills parallel static lists through AddConfiguration, which rejects
 * any preset whose combined string key is already listed, so however many instances run Awake, the
 * table holds four entries. Unity runs Awake on scene objects before their Start, so the table is
 * full when Start reads index config.
 */
using UnityEngine;

public class Neon : MonoBehaviour {
	
	public int config = -1;
	uint activeConfig = 0;
	
	// configurations
	static System.Collections.Generic.List<string> unique = new System.Collections.Generic.List<string>();
	/// <summary>
	/// Parallel lists: index i of each list holds one field of preset i, so the lists must grow
	/// together, as AddConfiguration does. Being static, they belong to this class only.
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
		// Four presets that differ only in colors; the 0, 0, 500, 0 values are passed to
		// RandomColor unchanged.
		AddConfiguration(getColor(247, 13, 13, 80), getColor(247, 13, 13, 40), 0, 0, 500, 0, "_TintColor");
		AddConfiguration(getColor(135, 8, 182, 80), getColor(135, 8, 182, 40), 0, 0, 500, 0, "_TintColor");
		AddConfiguration(getColor(3, 24, 226, 180), getColor(3, 24, 226, 50), 0, 0, 500, 0, "_TintColor");
		AddConfiguration(getColor(0, 255, 35, 50), getColor(0, 255, 35, 30), 0, 0, 500, 0, "_TintColor");

	}
	
	void Start ()
	{
		// -1 keeps the default index 0; any other value must lie from 0 to 3, or the list lookups
		// below throw.
		if(config != -1)
		{
			activeConfig = (uint)config;
		}
		
		// set the configuration
		RandomColor randomColor = (RandomColor)(gameObject.GetComponent(typeof(RandomColor)));
		// Without a RandomColor component the preset is silently not applied.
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
		// Identical arguments build identical keys, so repeated Awake calls, including those on
		// later scene loads while the statics persist, add nothing.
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
	/// Start copies the preset once, so changing activeConfig here only matters if it happens
	/// before Start.
	/// </summary>
	void SetConfiguration(uint config)
	{
		activeConfig = config;
	}
	
	/// <summary>
	/// Maps 0–255 channel values to Unity's 0–1 range; for example, 51 becomes 0.2.
	/// </summary>
	Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r / 255f,  g / 255f,  b / 255f,  a / 255f);
		return c;
	}
}
