/*
 * Registers one row of color settings in static lists shared by all instances and, on Start,
 * copies it into the RandomColor component on the same object. Unlike the tint rows used
 * elsewhere, this row passes "_Emission" as colorToSet and starts from a fully zero color.
 * AddConfiguration's key check keeps the table at a single row across instances, so config must
 * stay at -1 or 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class stud_fx : MonoBehaviour
{
	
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
		// The first color has every channel at 0; the second becomes about (0.329, 0.263, 0.055,
		// 0.725).
		AddConfiguration(getColor(0, 0, 0 , 0), getColor(84, 67, 14, 185), 0, 0, 300, 0, "_Emission" );
	}
	
	void Start()
	{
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
			// Only a log message is produced when RandomColor is missing.
			Debug.Log("Cannot find the component RandomColor (obj: " + gameObject.name + ")");
		}
	}
	
	private void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		// Because the key includes cSet, two rows with equal colors but different property strings
		// would both be kept.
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
