/*
 * Marks a go-to-point objective done once the player is within a horizontal radius of the level's
 * goto location; Start finds both objects and sizes the radius from the location's mesh, and
 * IsObjectiveDone checks it on demand.
 */
using UnityEngine;

public class ObjGotoPoint : MonoBehaviour, ILevelObjective {
	private GameObject player;
	private GameObject gotoLocation;
	private float gotoLocationRadius;

	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("Player");
		gotoLocation = GameObject.Find("EntityGotoLocation");
		
		if(gotoLocation != null) {
			MeshFilter mf = gotoLocation.GetComponent(typeof(MeshFilter)) as MeshFilter;
			Mesh m = mf.mesh;
			
			gotoLocationRadius = 0f;
			// Radius is the farthest vertex from the mesh origin in X and Z, times the X scale: a
			// vertex at (3,0,4) with scale 2 gives 10.
			for(int i = 0; i < m.vertices.Length; i++) {
				float distance = Vector3Util.DistanceXZ(Vector3.zero,m.vertices[i]);
				if(distance > gotoLocationRadius) {
					gotoLocationRadius = distance;
				}
			}
			gotoLocationRadius *= gotoLocation.transform.localScale.x;
		}
		else {
			Debug.Log("Warning: No EntityGotoLocation placed on the level.");		
		}
				
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool IsObjectiveDone()
	{
		if(player == null || gotoLocation == null) 
			return false;
			
		float distance = Vector3Util.DistanceXZ(player.transform.position,gotoLocation.transform.position);
		
		return (distance <= gotoLocationRadius);
	}
	
	public ObjectiveType GetObjectiveType()
	{
		return ObjectiveType.GO_TO_POINT;
	}
}
