/*
 * Keeps a static table of three color rows shared by every instance of this class. It pushes the
 * selected row into the object's RandomColor component both at Start and whenever setSide is
 * called. Awake registers the rows in index order 0 to 2. Repeated Awake calls from other
 * instances add nothing, because AddConfiguration rejects any row whose text key already exists.
 * setSide turns a Team value into a row index and reruns Start, so the enum's integer value must
 * fall within 0 to 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class holographic_board : MonoBehaviour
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
	/// Row to use. A value of -1 leaves activeConfig untouched; any other value must be a valid row
	/// index, or the list lookups in Start throw.
	/// </summary>
	public int config = -1;

	void Awake()
	{
		AddConfiguration(getColor(18, 170, 235, 128), getColor(18, 170, 235, 90), 0, 0, 300, 0, "_TintColor"); // 0
		AddConfiguration(getColor(171, 24, 24 , 128), getColor(171, 24, 24, 90), 0, 0, 300, 0, "_TintColor"); // 1
		AddConfiguration(getColor(128, 128, 128 , 128), getColor(128, 128, 128, 90), 0, 0, 300, 0, "_TintColor"); // 2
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
	
	
	
	public void setSide(Team team)
	{
		config = (int)team;
		
		SetConfiguration((uint)config);
		
		// Reruns Start so the new row is copied. Because config was just set to the same value,
		// Start reassigns the same index before reading the lists.
		Start();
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
