/*
 * Debug helpers that outline rectangles with Debug.DrawLine in a given colour. The XZ variants
 * build four corners around a center at its height, with width along x and height along z.
 */
using UnityEngine;

public class DebugEx
{
	public static void DrawRect(Vector3 center, Vector3 normal, float width, float height, Color c)
	{
		// The corners are the normal rotated by ±90 degrees about X and about Z, joined in order.
		Vector3 v1 = Vector3Util.RotateX(normal, 90);
		Vector3 v2 = Vector3Util.RotateZ(normal, 90);
		Vector3 v3 = Vector3Util.RotateX(normal, -90);
		Vector3 v4 = Vector3Util.RotateZ(normal, -90);
			
		Debug.DrawLine(v1, v2, c);
		Debug.DrawLine(v2, v3, c);
		Debug.DrawLine(v3, v4, c);
		Debug.DrawLine(v4, v1, c);
	}
	
	public static void DrawRectXZ(Vector3 center, float width, float height, Color c)
	{
		// With center (0,0,0), width 4 and height 2, the corners lie at x = ±2 and z = ±1.
		Vector3 bl = new Vector3(center.x - width/2, center.y, center.z - height/2);
		Vector3 tl = new Vector3(center.x - width/2, center.y, center.z + height/2);
		Vector3 br = new Vector3(center.x + width/2, center.y, center.z + height/2);
		Vector3 tr = new Vector3(center.x + width/2, center.y, center.z - height/2);
		
		Debug.DrawLine(bl, tl, c);	
		Debug.DrawLine(tl, br, c);	
		Debug.DrawLine(br, tr, c);	
		Debug.DrawLine(tr, bl, c);	
	}
	
	public static void DrawRectCrossXZ(Vector3 center, float width, float height, Color c)
	{
		Vector3 bl = new Vector3(center.x - width/2, center.y, center.z - height/2);
		Vector3 tl = new Vector3(center.x - width/2, center.y, center.z + height/2);
		Vector3 br = new Vector3(center.x + width/2, center.y, center.z + height/2);
		Vector3 tr = new Vector3(center.x + width/2, center.y, center.z - height/2);
		
		Debug.DrawLine(bl, tl, c);	
		Debug.DrawLine(tl, br, c);	
		Debug.DrawLine(br, tr, c);	
		Debug.DrawLine(tr, bl, c);	
		
		// The two extra lines join opposite corners, drawing the diagonals.
		Debug.DrawLine(bl, br, c);	
		Debug.DrawLine(tl, tr, c);	
	}
}
