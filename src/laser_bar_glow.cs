/*
 * Provides two color rows, indexed 0 and 1, that differ only in having red and blue swapped, and
 * applies the selected one to this object's RandomColor component on Start. The class runs in edit
 * mode as well as play mode, so Awake and Start also fire in the editor. The static lists persist
 * across those calls, and AddConfiguration's key check is what stops them from growing on each
 * run. Nothing is logged when RandomColor is missing.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class laser_bar_glow : MonoBehaviour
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
	
	/// <summary>
	/// Set to 0 or 1 to pick a row. Any other value except -1 makes the lookups in Start throw.
	/// </summary>
	public int config = -1;
	
	void Awake()
	{
		// Alpha values 17 and 25 become about 0.067 and 0.098, so both colors of each pair are
		// faint.
		AddConfiguration(getColor(0,60,130,17), getColor(0,60,130,25), 0, 0, 300, 0, "_TintColor" ); // 0
		AddConfiguration(getColor(130,60,0,17), getColor(130,60,0,25), 0, 0, 300, 0, "_TintColor" ); // 1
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
