/*
 * Keeps a table of color settings in parallel static lists and, on Start, copies the row chosen by
 * config into the RandomColor component on the same object. The lists are static, so every
 * instance of the class shares them. Awake registers one row, but AddConfiguration skips any row
 * whose text key is already stored, so the table stays at one row no matter how many instances
 * wake. Awake runs before Start, so the row exists when Start reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class diamond_yellow_glow : MonoBehaviour
{
	
	/// <summary>
	/// Text keys of the registered rows. A key's position here matches its row's index in the other
	/// static lists.
	/// </summary>
	private static List<string> unique = new List<string>();
	
	
	private static List<Color> color1 = new List<Color>();
	
	
	private static List<Color> color2 = new List<Color>();
	
	
	private static List<float> minInt = new List<float>();
	
	
	private static List<float> maxInt = new List<float>();
	
	
	private static List<int> times = new List<int>();
	
	
	private static List<int> timeInt = new List<int>();
	
	
	private static List<string> toSet = new List<string>();
	
	
	/// <summary>
	/// Index of the row to apply. As a uint it defaults to 0, so with config left at -1 the first
	/// row is used.
	/// </summary>
	private uint activeConfig;
	
	public int config = -1;
	
	void Awake()
	{
		// Each channel is divided by 255; for example, 249 gives about 0.976 and alpha 6 gives
		// about 0.024.
		AddConfiguration(getColor(249, 208 , 46, 6), getColor(249, 208 , 46, 28 ), 0, 0, 1000, 0, "_TintColor" );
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
			Debug.Log("Cannot find the component RandomColor (obj: " + gameObject.name + ")");
		}
	}
	
	private void AddConfiguration(Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		// Two calls with identical arguments build the same key, so the second call adds nothing.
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
