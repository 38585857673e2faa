/*
 * Holds five color rows in static lists shared by every instance and lets the active row be
 * switched at any time through the public SetConfiguration. Start resolves config into
 * activeConfig and then delegates to SetConfiguration, which both stores the index and copies that
 * row into the RandomColor component. Awake registers the rows in order 0 to 4, and
 * AddConfiguration skips rows whose text key is already stored, so later instances leave the table
 * at five rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class switch_floor : MonoBehaviour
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
		AddConfiguration(getColor(84, 0, 0 , 165), getColor(82, 11, 11, 255), 0, 0, 300, 0, "_TintColor"); // 0
		AddConfiguration(getColor(214, 90, 3 ,67), getColor(214, 108, 3, 84 ), 0, 0, 300, 0, "_TintColor"); // 1
		AddConfiguration(getColor(17,255,8,165), getColor(17,255,8,180), 0, 0, 300, 0, "_TintColor"); // 2
		AddConfiguration(getColor(11,82,126, 50), getColor(11,82,129, 90 ), 0, 0, 300, 0, "_TintColor"); // 3
		// Row 4 has the same RGB values as row 0 but different alphas, so its key differs and it
		// is kept as a separate row.
		AddConfiguration(getColor(84, 0, 0 , 50), getColor(82, 11, 11, 155), 0, 0, 300, 0, "_TintColor"); // 4
	}

	void Start()
	{
		if(config != -1)
		{
			activeConfig = (uint)config;
		}
		
		// Start applies the row through this call rather than inline, so Start and later runtime
		// switches go through the same path.
		SetConfiguration(activeConfig);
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
	
	/// <summary>
	/// Stores the index, then writes the row into RandomColor if one is attached. config must be
	/// 0-4, or the list lookups throw.
	/// </summary>
	public void SetConfiguration(uint config)
	{
		
		activeConfig = config;
		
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
	
	private Color getColor(int r, int g, int b, int a)
	{
		Color c = new Color(r/255f, g/255f, b/255f, a/255f);
		
		return c;
	}
}
