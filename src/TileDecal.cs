/*
 * Drives a decal's lighting colours from a shared table of numbered light configurations. Each
 * decal has two slots, and each slot's LightType limits which configuration numbers it may use.
 * SetNextConfig, SetPrevConfig or the inspector change a slot's number, and Update copies that
 * configuration into the object's RandomColor component. Changing one slot's number clears the
 * other, so the last changed slot wins.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TileDecal : MonoBehaviour {
	public enum LightType {NONE, PANEL, YELLOW_NEON, NEON, NEON_FLICK};
	private const int CONFIG_COUNT = 11;
	
	public string decalName;
	public bool decalEnabled = true;
		
	
	public int lightConfig1 = -1;
	public LightType lightType1;
	
	
	public int lightConfig2 = -1;
	public LightType lightType2;
	
	private int _activeConfig1;
	private int _activeConfig2;
	
	/// <summary>
	/// One row per LightType except NONE, indexed by type minus one, giving the first and last
	/// allowed configuration number; for example, NEON (3) uses row 2, which allows numbers 3 to 6.
	/// </summary>
	private static int[,] configNumbers = {{0,1}, {2,2}, {3,6}, {7,10}};
	public static string[] configNames = {"glow", "flick", "yellow", "red", "purple", "blue", "green", "red flick", "purple flick", "blue flick", "green flick"};
	
	//Static pelas configuracoes, ou toda vez q um objTile for criado, ele var instanciar um colorConfig[] novamente.
	static bool configAdded = false;
	/// <summary>
	/// Parallel tables with one entry per configuration number, shared by every decal and filled
	/// once by addConfigs.
	/// </summary>
	static Color[] _color1 = new Color[CONFIG_COUNT];
	static Color[] _color2 = new Color[CONFIG_COUNT];
	static float[] _minInt = new float[CONFIG_COUNT];
	static float[] _maxInt = new float[CONFIG_COUNT];
	static int[] _times = new int[CONFIG_COUNT];
	static int[] _timeInt = new int[CONFIG_COUNT];
	static string[] _toSet = new string[CONFIG_COUNT];
	
	// Use this for initialization
	void Awake () {
		
		// Seeds each slot with its type's first configuration number, so Update only applies a
		// slot once its lightConfig differs from that.
		if(lightType1 != LightType.NONE)
		{
			_activeConfig1 = configNumbers[(int)lightType1-1, 0];
		}
		
		if(lightType2 != LightType.NONE)
		{
			_activeConfig2 = configNumbers[(int)lightType2-1, 0];
		}
		
		if (configAdded == false)
		{
			addConfigs();
			configAdded = true;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Same guarded one-time fill as in Awake.
		if (configAdded == false)
		{
			addConfigs();
			configAdded = true;
		}
		
		if(lightType1 != LightType.NONE)
		{
			// -1 means unset. A new number is applied to RandomColor and the other slot is cleared
			// to -1.
			if (lightConfig1 != -1 && _activeConfig1 != lightConfig1)
			{
				_activeConfig1 = lightConfig1;
				setRandomColor1();
				
				_activeConfig2 = -1;
				lightConfig2 = -1;
			}
		}
		
		if (lightType2 != LightType.NONE)
		{
			// Mirror of slot 1: applying slot 2 clears slot 1.
			if (lightConfig2 != -1 && _activeConfig2 != lightConfig2)
			{
				_activeConfig2 = lightConfig2;
				setRandomColor2();
				
				_activeConfig1 = -1;
				lightConfig1 = -1;
			}
		}
	}
	
	/// <summary>
	/// Fills configurations 0 to 10, which is every entry of the CONFIG_COUNT tables; each index
	/// matches a name in configNames.
	/// </summary>
	private void addConfigs()
	{
		//NORMAL
		addConfiguration(0, getColor(255, 255, 255, 255), getColor(255, 255, 255, 060), 0.0f, 0.0f, 400, 0, "_TintColor");
		
		//NORMAL FLICK
		addConfiguration(1, getColor(255, 255, 255, 255), getColor(255, 255, 255, 070), 100.0f, 500.0f, 1000, 100, "_TintColor");
		
		//YELLOW
		addConfiguration(2, getColor(255, 206, 12, 087), getColor(255, 206, 12, 037), 0.0f, 0.0f, 500, 0, "_TintColor");
				
		//RED
		addConfiguration(3, getColor(247, 13, 13, 080), getColor(247, 13, 13, 040), 0.0f, 0.0f, 500, 0, "_TintColor");
		
		//PURPLE
		addConfiguration(4, getColor(135, 8, 182, 080), getColor(135, 8, 182, 040), 0.0f, 0.0f, 500, 0, "_TintColor");
		
		//BLUE
		addConfiguration(5, getColor(3, 24, 226, 180), getColor(3, 24, 226, 50), 0.0f, 0.0f, 500, 0, "_TintColor");
		
		//GREEN
		addConfiguration(6, getColor(0, 255, 35, 050), getColor(0, 255, 35, 030), 0.0f, 0.0f, 500, 0, "_TintColor");
		
		//RED_FLICK
		addConfiguration(7, getColor(247, 13, 13, 080), getColor(247, 13, 13, 040), 110.0f, 100.0f, 1000, 0, "_TintColor");
		
		//PURPLE_FLICK
		addConfiguration(8, getColor(135, 8, 182, 080), getColor(135, 8, 182, 040), 110.0f, 100.0f, 1000, 0, "_TintColor");
		
		//BLUE_FLICK
		addConfiguration(9, getColor(3, 24, 226, 180), getColor(3, 24, 226, 50), 110.0f, 100.0f, 1000, 0, "_TintColor");
		
		//GREEN_FLICK
		addConfiguration(10, getColor(0, 255, 35, 050), getColor(0, 255, 35, 030), 110.0f, 100.0f, 1000, 0, "_TintColor");
	}
	
	private void setRandomColor1()
	{
		// Does nothing while the slot is unset. Without a RandomColor component, the values are
		// not copied anywhere.
		if (_activeConfig1 == -1) return;
		
		RandomColor script = gameObject.GetComponent( typeof( RandomColor ) ) as RandomColor;
	
		if (script != null)
		{
			script.color1                = _color1[_activeConfig1];
			script.color2                = _color2[_activeConfig1];
			
			script.minInterpolationVariation = _minInt[_activeConfig1];
			script.maxInterpolationVariation = _maxInt[_activeConfig1];
			
			script.timeToInterpolate         = _times [_activeConfig1];
			script.timeInterpolationVariation = _timeInt[_activeConfig1];
			
			script.colorToSet                = _toSet [_activeConfig1];
		}
	}
	
	private void setRandomColor2()
	{
		if (_activeConfig2 == -1) return;
		
		RandomColor script = gameObject.GetComponent( typeof( RandomColor ) ) as RandomColor;
		
		// Re-reads the slot number so the copy uses lightConfig2 when it is set.
		if (lightConfig2 != -1)
		{
			_activeConfig2 = lightConfig2;
		}
		
		if (script != null)
		{
			script.color1                     = _color1[_activeConfig2];
			script.color2                     = _color2[_activeConfig2];
			
			script.minInterpolationVariation  = _minInt[_activeConfig2];
			script.maxInterpolationVariation  = _maxInt[_activeConfig2];
			
			script.timeToInterpolate          = _times [_activeConfig2];
			script.timeInterpolationVariation = _timeInt[_activeConfig2];
			
			script.colorToSet                 = _toSet [_activeConfig2];
		}
	}
	
	/// <summary>
	/// Writes one configuration across the parallel tables at index idx.
	/// </summary>
	private void addConfiguration(int idx, Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		_color1[idx]               = c1;
		_color2[idx]               = c2;
		_minInt[idx]               = min;
		_maxInt[idx]               = max;
		_times [idx]               = time;
		_timeInt[idx]              = tInt;
		
		_toSet [idx]               = cSet;
	}
	
	private Color getColor(int r, int g, int b, int a)
	{
		// Converts 0–255 channels to Unity's 0–1 range; for example, alpha 51 becomes 0.2.
		Color c = new Color((float)r/255.0f,(float)g/255.0f,(float)b/255.0f,(float)a/255.0f);
		
		return c;
	}
	
	/// <summary>
	/// Steps a slot's number forward within its type's range, wrapping to the start; num 0 picks
	/// slot 1 and num 1 picks slot 2. For example, with NEON, -1 becomes 3, then 4, 5, 6 and back
	/// to 3. Only the number changes here; Update applies it.
	/// </summary>
	public void SetNextConfig(int num)
	{
		if (num == 0)
		{
			if(lightType1 != LightType.NONE)
			{
				int  max = configNumbers[(int)lightType1-1, 1];
				int  min = configNumbers[(int)lightType1-1, 0];
				
				if (lightConfig1 < min)
				{
					lightConfig1 = min;
				}
				else if (lightConfig1 < max)
				{
					lightConfig1++;
				}
				else
				{
					lightConfig1 = min;
				}
			}
		}
		else if (num == 1)
		{
			if (lightType2 != LightType.NONE)
			{
				int  max = configNumbers[(int)lightType2-1, 1];
				int  min = configNumbers[(int)lightType2-1, 0];
				
				if (lightConfig2 < min)
				{
					lightConfig2 = min;
				}
				else if (lightConfig2 < max)
				{
					lightConfig2++;
				}
				else
				{
					lightConfig2 = min;
				}
			}
		}
	}
	
	/// <summary>
	/// Steps back with wrap-around: from the start of the range, or from -1, it jumps to the last
	/// number; for example, NEON 3 becomes 6.
	/// </summary>
	public void SetPrevConfig(int num)
	{
		if (num == 0)
		{
			if(lightType1 != LightType.NONE)
			{
				int  max = configNumbers[(int)lightType1-1, 1];
				int  min = configNumbers[(int)lightType1-1, 0];
				
				if (lightConfig1 > min)
				{
					lightConfig1--;
				}
				else
				{
					lightConfig1 = max;
				}
			}
		}
		else if (num == 1)
		{
			if (lightType2 != LightType.NONE)
			{
				int  max = configNumbers[(int)lightType2-1, 1];
				int  min = configNumbers[(int)lightType2-1, 0];
				
				if (lightConfig2 > min)
				{
					lightConfig2--;
				}
				else
				{
					lightConfig2 = max;
				}
			}
		}
	}

	/// <summary>
	/// Applies a slot 1 number at once, but only if slot 1 already has one. Setting _activeConfig1
	/// as well keeps Update from reapplying it and from clearing slot 2.
	/// </summary>
	public void ChangeConfig1(int newConfig)
	{
		if(lightType1 != LightType.NONE)
		{
			if (lightConfig1 != -1 )
			{
				lightConfig1    = newConfig;
				_activeConfig1 = newConfig;
				setRandomColor1();
			}
		}
	}
	
	/// <summary>
	/// Like ChangeConfig1, but it also sets slot 1 when slot 1 is unset.
	/// </summary>
	public void ChangeConfigColor(int newConfig)
	{
		if(lightType1 != LightType.NONE)
		{
			lightConfig1   = newConfig;
			_activeConfig1 = newConfig;
			setRandomColor1();
			
		}
	}
}
