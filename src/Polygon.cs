using UnityEngine;

/// <summary>
/// Closed outline given point by point, as CameraEyeBird's dead area. Points added in screen
/// space are kept as (x, y, depth): pixels from the bottom left and the distance from the camera
/// at which the point lies.
/// </summary>
public class Polygon
{
	private Vector3[] _points;
	private int _count;
	
	/// <summary>
	/// Room for capacity points.
	/// </summary>
	public Polygon(int capacity)
	{
		_points = new Vector3[capacity];
		_count = 0;
	}
	
	/// <summary>
	/// Appends the screen point screenPt at depth z after the points added before it.
	/// </summary>
	public void AddPointSS(Vector2 screenPt, float z)
	{
		_points[_count] = new Vector3(screenPt.x, screenPt.y, z);
		_count++;
	}
}
