/*
 * Registers one color row in static lists shared by every instance of this class and, at Start,
 * copies that row's values into the object's RandomColor component. The duplicate check in
 * AddConfiguration keeps the table at one row however many instances wake, so only index 0 is
 * valid and config must stay at -1 or 0. If the object has no RandomColor, Start only logs the
 * object's name and changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class holographic_glow : MonoBehaviour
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
		AddConfiguration(getColor(64, 185 , 237, 50), getColor(104, 197 , 237, 94 ), 0, 0, 400, 0, "_TintColor" );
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
		// The key joins the text form of all seven arguments, so a row counts as a duplicate only
		// when every value prints identically.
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
		// Divides each 0-255 channel by 255; for example, 64 gives about 0.251 and 237 gives about
		// 0.929.
		Color c = new Color(r/255f, g/255f, b/255f, a/255f);
		
		return c;
	}
}
