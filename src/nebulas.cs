/*
 * Holds two color rows in static lists shared by all instances and, on Start, copies the row
 * picked by config into the object's RandomColor component. Rows are indexed in the order Awake
 * registers them. Because AddConfiguration drops any row whose text key is already stored, later
 * instances leave the table at two rows. config must be -1, 0 or 1; other values make the list
 * lookups in Start throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class nebulas : MonoBehaviour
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
		// Row 0 passes zero for all three variation values, so only the two colors and the base
		// time of 100 are set.
		AddConfiguration(getColor(255, 39, 156, 40), getColor(255, 39, 156, 48), 0, 0, 100, 0, "_TintColor" );
		// Row 1, unlike row 0, passes non-zero variation values: min 100, max 500 and a time
		// variation of 100, on a base time of 100.
		AddConfiguration(getColor(39, 255, 218, 20), getColor(39, 255, 218, 25), 100, 500, 100, 100, "_TintColor" );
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
