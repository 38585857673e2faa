/*
 * Gives a vehicle wheel simple suspension. Start takes the parent's Rigidbody and sets a joint
 * point from an upward ray. Each physics step then casts a ray downward and pushes the body up
 * when the ground is nearer than minDamperDistance, or down when it is farther than
 * maxSpringDistance.
 */
using UnityEngine;

public class Wheel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Rigidbody bike = gameObject.transform.parent.rigidbody;
		
		if (bike != null) {
			
			connectedTo = bike;
			
			Vector3 fromPoint = gameObject.transform.position;
			Vector3 toDir = new Vector3(0, 1, 0);
			RaycastHit hit;
			
			// The joint point is the upward ray's first hit, or the wheel's own position if the
			// ray hits nothing.
			if ( Physics.Raycast(fromPoint, toDir, out hit) )
				jointPoint = hit.point;
			else {
				Debug.Log("Warning. No joint point found to the chasis. Using the wheel point");
				jointPoint = gameObject.transform.position;
			} 
			
		}
		else
			Debug.Log("Error. RigidBody of the Vehicle not found.");
	}
	
	void FixedUpdate () {
		
		RaycastHit hit;
		
		if ( Physics.Raycast(gameObject.transform.position, wheelRayDirection, out hit) ) {
			
			// Each check applies a fixed force of 100 at the joint point; with both limits at
			// their default of 0, only the downward push can apply.
			if (hit.distance < minDamperDistance) {
				connectedTo.AddForceAtPosition(new Vector3(0, 100, 0), jointPoint);
				Debug.Log("Applying force");
			}
			
			if (hit.distance > maxSpringDistance) {
				connectedTo.AddForceAtPosition(new Vector3(0, -100, 0), jointPoint);
			}
		}
		

		if (drawRays)
			Debug.DrawLine(gameObject.transform.position, gameObject.transform.position + (wheelRayDirection * 10), Color.red);
	}
	
	
	public bool drawRays = false;
	public float minDamperDistance = 0f;
	
	public float maxSpringDistance = 0f;
	
	private Vector3 wheelRayDirection = new Vector3(0, -1, 0);
	private Vector3 jointPoint;
	
	private Rigidbody connectedTo;
	
	
}
