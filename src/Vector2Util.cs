using UnityEngine;

public class Vector2Util
{
	/// <summary>
	/// The vector scaled to length 1, in the same direction.
	/// </summary>
	public static Vector2 Normalize(Vector2 v)
	{
		float length = Mathf.Sqrt(v.x * v.x + v.y * v.y);
		return new Vector2(v.x / length, v.y / length);
	}
	
	/// <summary>
	/// Signed angle in degrees from a to b, from -180 to 180. It is positive when b lies
	/// counterclockwise of a. For example, from (1, 0) to (0, 1) it is 90, and to (0, -1) it is -90.
	/// </summary>
	public static float GetAngleBetweenVectors(Vector2 a, Vector2 b)
	{
		float cross = a.x * b.y - a.y * b.x;
		float dot = a.x * b.x + a.y * b.y;
		return Mathf.Atan2(cross, dot) * 180f / Mathf.PI;
	}
}
