/*
 * Sets up a single color row in static lists shared across every instance, then on Start writes
 * that row into the RandomColor component on the same object. Awake fills the table before Start
 * reads it. Later Awake calls find the row's key already in unique and add nothing, so the lists
 * keep exactly one entry each. Start picks the row from config, falling back to activeConfig's
 * default of 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class holographic_r2d2 : MonoBehaviour
{
	
	/// <summary>
	/// The eight static lists are parallel: row i is spread across position i of each list. They
	/// grow together only inside AddConfiguration, which keeps their lengths equal.
	/// </summary>
	private static List<string> unique = new List<string>();
	
	
	private static List<Color> color1 = new List<Color>();
	
	
	private static List<Color> color2 = new List<Color>();
	
	
	private static List<float> minInt = new List<float>();
	
	
	private static List<float> maxInt = new List<float>();
	
	
	private static List<int> times = new List<int>();
	
	
	private static List<int> timeInt = new List<int>();
	
	
	private static List<string> toSet = new List<string>();
	
	
	private uint activeConfig;
	
	public int config = -1;

	void Awake()
	{
		AddConfiguration(getColor(97, 145, 155, 99), getColor(70, 106, 114, 110), 0, 0, 50, 0, "_TintColor");
	}

	void Start()
	{
		// A value of -1 means no explicit choice, so activeConfig keeps its default of 0.
		if(config != -1)
		{
			activeConfig = (uint)config;
		}
		
		
		RandomColor randomColor = (RandomColor)gameObject.GetComponent(typeof(RandomColor));
		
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
			// Reached only when no RandomColor is attached; nothing is configured in that case.
			Debug.Log("Cannot find the component RandomColor (obj: " + gameObject.name + ")");
		}
	}
	
	private void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		string key = c1.ToString() + c2.ToString() + min.ToString() + max.ToString() + time.ToString() + tInt.ToString() + cSet ;
		
		if(unique.IndexOf( key ) == -1)
		{
			color1.Add(c1);
			
			color2.Add(c2);
			
			minInt.Add(min);
			
			maxInt.Add(max);
			
			times.Add(time);
			
			timeInt.Add(tInt);
			
			toSet.Add(cSet);
			
			unique.Add( key );
		}
	}
	
	private void SetConfiguration(uint config)
	{
		
		activeConfig = config;
		
	}
	
	private Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r/255f, g/255f, b/255f, a/255f);
		
		return c;
	}
}
