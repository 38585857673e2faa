/*
 * Draws a one-unit cube gizmo in the editor at the object's position.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour 
{
	public void OnDrawGizmos () 
	{
		Vector3 cS = new Vector3(1f,1f,1f);
		Vector3 pt = gameObject.transform.position;
		Gizmos.DrawCube(pt, cS);
	}
}
