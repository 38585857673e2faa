using UnityEngine;

public class Vector3Util
{
	/// <summary>
	/// Distance on the ground plane; the heights are ignored.
	/// </summary>
	public static float DistanceXZ(Vector3 a, Vector3 b)
	{
		float dx = a.x - b.x;
		float dz = a.z - b.z;
		return Mathf.Sqrt(dx * dx + dz * dz);
	}
	
	/// <summary>
	/// Turns v about the X axis by degrees, from Y towards Z. For example, 90 takes (0, 1, 0) to
	/// (0, 0, 1).
	/// </summary>
	public static Vector3 RotateX(Vector3 v, float degrees)
	{
		float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
		float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
		return new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
	}
	
	/// <summary>
	/// Turns v about the Y axis by degrees, from X towards Z. For example, 90 takes (1, 0, 0) to
	/// (0, 0, 1). CharacterSight.DrawCone relies on this direction: it negates z afterwards.
	/// </summary>
	public static Vector3 RotateY(Vector3 v, float degrees)
	{
		float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
		float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
		return new Vector3(v.x * c - v.z * s, v.y, v.x * s + v.z * c);
	}
	
	/// <summary>
	/// Turns v about the Z axis by degrees, from X towards Y. For example, 90 takes (1, 0, 0) to
	/// (0, 1, 0).
	/// </summary>
	public static Vector3 RotateZ(Vector3 v, float degrees)
	{
		float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
		float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
		return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
	}
	
	/// <summary>
	/// Turns v about the Y axis by a random angle of at most maxDegrees * amount either way. With
	/// amount 0 v comes back unchanged; with 45 and 1 the turn is anywhere from -45 to 45 degrees.
	/// </summary>
	public static Vector3 ApplyRandonOnAngleY(Vector3 v, int maxDegrees, float amount)
	{
		float degrees = (PseudoRandom.GetNextSingle() * 2f - 1f) * maxDegrees * amount;
		return RotateY(v, degrees);
	}
}
