/*
 * Applies one of two preset glow settings, blue or red, to a RandomColor component on the same
 * object. The presets are kept in static arrays shared by all instances and filled once by Start
 * or SetLightColor, whichever runs first. SetLightColor picks a preset and copies it into
 * RandomColor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserBarGlow : MonoBehaviour
{
	public enum LightType { BLUE, RED }
	const int CONFIG_COUNT = 2;

	public LightType lightType;

	void Start()
	{
		if (!configAdded)
		{
			addConfigs();
			configAdded = true;
		}
	}

	void Update()
	{
	}

	/// <summary>
	/// Static, so the first instance to run fills the shared tables for all instances.
	/// </summary>
	private static bool configAdded = false;

	void setRandomColor()
	{
		RandomColor rc = gameObject.GetComponent(typeof(RandomColor)) as RandomColor;
		if (rc != null)
		{
			rc.color1 = _color1[_activeConfig];
			rc.color2 = _color2[_activeConfig];
			rc.minInterpolationVariation = _minInt[_activeConfig];
			rc.maxInterpolationVariation = _maxInt[_activeConfig];
			rc.timeToInterpolate = _times[_activeConfig];
			rc.timeInterpolationVariation = _timeInt[_activeConfig];
			rc.colorToSet = _toSet[_activeConfig];
		}
	}

	private static UnityEngine.Color[] _color1 = new UnityEngine.Color[CONFIG_COUNT];
	private static UnityEngine.Color[] _color2 = new UnityEngine.Color[CONFIG_COUNT];
	private static float[] _minInt = new float[CONFIG_COUNT];
	private static float[] _maxInt = new float[CONFIG_COUNT];
	private static int[] _times = new int[CONFIG_COUNT];
	private static int[] _timeInt = new int[CONFIG_COUNT];
	private static string[] _toSet = new string[CONFIG_COUNT];

	void addConfigs()
	{
		// Each preset sets two colors that differ only in alpha, a time of 300 and zero variation,
		// and targets the _TintColor property.
		addConfiguration((int)LightType.BLUE, getColor(0, 60, 130, 17), getColor(0, 60, 130, 25), 0.0f, 0.0f, 300, 0, "_TintColor");
		addConfiguration((int)LightType.RED, getColor(255, 0, 0, 10), getColor(255, 0, 0, 8), 0.0f, 0.0f, 300, 0, "_TintColor");
	}

	void addConfiguration(int idx, Color c1, Color c2, float min, float max, int time, int tInt, string cSet)
	{
		_color1[idx] = c1;
		_color2[idx] = c2;
		_minInt[idx] = min;
		_maxInt[idx] = max;
		_times[idx] = time;
		_timeInt[idx] = tInt;
		_toSet[idx] = cSet;
	}

	Color getColor(int r, int g, int b, int a)
	{
		// Converts 0–255 channels to Unity's 0–1 range; for example, 130 becomes about 0.51.
		Color c = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
		return c;
	}

	int _activeConfig;

	public void SetLightColor(LightType lt)
	{
		// The preset index is the enum value, BLUE 0 and RED 1, which matches the array slots.
		_activeConfig = (int)lt;
		if (!configAdded)
		{
			addConfigs();
			configAdded = true;
		}
		setRandomColor();
	}
}
