/*
 * Marks a spawn point in the scene view with a blue 0.2 by 1 by 0.2 box gizmo, drawn in edit mode
 * too.
 */
using UnityEngine;
[ExecuteInEditMode]

public class SpawnPoint : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	}
  
  ////////////////////////////////////////////////////////////////////////////
  
   void OnDrawGizmos() 
   {
		Gizmos.color = Color.blue;
		Vector3 pos = transform.position;
	  	Vector3 size = new Vector3(0.2f, 1.0f, 0.2f);
		Gizmos.DrawCube(pos, size);
	}
  
  ////////////////////////////////////////////////////////////////////////////
  
}
