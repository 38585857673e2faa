/*
 * Answers line-of-sight queries between two game objects and draws debug guides for them. A target
 * is inside the cone when its XZ distance is under the radius and the angle between the looker's
 * forward and the direction to the target lies within half the cone angle on either side.
 * IsEnemyAtSight adds a physics raycast, so blocking colliders stop sight, while IsEnemyInsideCone
 * stops at the geometry. DrawCone only draws lines and changes no state.
 */
using UnityEngine;

public class CharacterSight {
	
	/// <summary>
	/// Returns goTo when it is seen and null otherwise; with drawGuideLines a green ray marks
	/// success and a red ray marks any failure.
	/// </summary>
	public static GameObject IsEnemyAtSight (GameObject goFrom, GameObject goTo, float radiusOfSight, float angleOfSight, bool drawGuideLines) {

		Vector3 goOriginPosition = goFrom.transform.position;
		if (Vector3Util.DistanceXZ (goTo.transform.position, goOriginPosition) < radiusOfSight) {

			Vector3 distanceVector = goTo.transform.position - goOriginPosition;
			Vector2 goToForwardNormalized = Vector2Util.Normalize (new Vector2 (distanceVector.x, distanceVector.z));
			Vector2 goFromForwardNormalized = new Vector2 (goFrom.transform.forward.x,goFrom.transform.forward.z);
			float angleBetweenTwoVectors = 0;
			// When the two directions are exactly equal, the angle stays 0 and the helper call is
			// skipped.
			if (goToForwardNormalized != goFromForwardNormalized)
				angleBetweenTwoVectors = Vector2Util.GetAngleBetweenVectors(goToForwardNormalized, goFromForwardNormalized);

			// The cone is centred on the forward direction, so an angleOfSight of 90 accepts
			// angles from -45 to 45.
			if (angleOfSight / -2f <= angleBetweenTwoVectors && angleBetweenTwoVectors <= angleOfSight / 2f) {
			
				RaycastHit hit;
				// The ray runs from the looker towards the target with unlimited length, so the
				// first collider it hits decides visibility.
				if (Physics.Raycast (goOriginPosition, goTo.transform.position - goOriginPosition, out hit, Mathf.Infinity, Layers.GetAllExcept(268435456)))
				{
					// The hit is matched by name, so any object sharing the target's name also
					// counts as a sighting.
					if (hit.transform.name == goTo.name) 
					{
						if (drawGuideLines)
							Debug.DrawRay (goOriginPosition, goTo.transform.position - goOriginPosition, Color.green);
						return goTo;
					}
				}
			}
		}
		
		
		if (drawGuideLines)
			Debug.DrawRay (goOriginPosition, goTo.transform.position - goOriginPosition, Color.red);
		return null;
	}


	/// <summary>
	/// Uses the same distance and angle test as IsEnemyAtSight but casts no ray, so a target behind
	/// an obstacle still returns true.
	/// </summary>
	public static bool IsEnemyInsideCone(GameObject goFrom, GameObject goTo, float radiusOfSight, float angleOfSight) {
		
		Vector3 goOriginPosition = goFrom.transform.position;
		if (Vector3Util.DistanceXZ (goTo.transform.position, goOriginPosition) < radiusOfSight) {

			Vector3 distanceVector = goTo.transform.position - goOriginPosition;
			Vector2 goToForwardNormalized = Vector2Util.Normalize (new Vector2 (distanceVector.x, distanceVector.z));
			Vector2 goFromForwardNormalized = new Vector2 (goFrom.transform.forward.x,goFrom.transform.forward.z);

			float angleBetweenTwoVectors = 0;
			if (goToForwardNormalized != goFromForwardNormalized)
				angleBetweenTwoVectors = Vector2Util.GetAngleBetweenVectors(goToForwardNormalized, goFromForwardNormalized);

			if (angleOfSight / -2f <= angleBetweenTwoVectors && angleBetweenTwoVectors <= angleOfSight / 2f) {
				return true;
			}

		}

		return false;
	}


	public static void DrawCone(GameObject go, float radiusOfSight, float angleOfSight, Color lineColor) 
	{
		Vector3 originPosition = go.transform.position;
		// The three template points lie in the XZ plane at the given radius along +X, one on the
		// centre line and one at each half-angle, before they are turned to the object's heading.
		Vector3 pointOfSightCenter = new Vector3(radiusOfSight, 0, 0);
		Vector3 pointOfSightRight = new Vector3(radiusOfSight * Mathf.Cos(angleOfSight / 2 * Mathf.Deg2Rad),
		                                        0,
		                                        radiusOfSight * Mathf.Sin(angleOfSight / 2 * Mathf.Deg2Rad));
		Vector3 pointOfSightLeft = new Vector3(radiusOfSight * Mathf.Cos(angleOfSight / -2 * Mathf.Deg2Rad),
		                                       0,
		                                       radiusOfSight * Mathf.Sin(angleOfSight / -2 * Mathf.Deg2Rad));

		// The yaw is offset by 90 degrees because the template points start along +X.
		float angle = go.transform.localEulerAngles.y - 90;

		
		Vector3 pointCenterNotCentered = Vector3Util.RotateY(pointOfSightCenter, angle);
		Vector3 pointRightNotCentered = Vector3Util.RotateY(pointOfSightRight, angle);
		Vector3 pointLeftNotCentered = Vector3Util.RotateY(pointOfSightLeft, angle);
		
		Vector3 pointCenter = originPosition;
		// Each rotated offset is added to the origin with its Z subtracted. The outline then runs
		// from the origin to one half-angle point, on to the centre point, then to the other
		// half-angle point and back to the origin, making a closed four-sided shape.
		Vector3 pointRight = new Vector3(originPosition.x + pointCenterNotCentered.x, originPosition.y + pointCenterNotCentered.y, originPosition.z - pointCenterNotCentered.z);
		Vector3 pointLeft = new Vector3(originPosition.x + pointRightNotCentered.x, originPosition.y + pointRightNotCentered.y, originPosition.z - pointRightNotCentered.z);
		Vector3 pointRigth = new Vector3(originPosition.x + pointLeftNotCentered.x, originPosition.y + pointLeftNotCentered.y, originPosition.z - pointLeftNotCentered.z);
		
		Debug.DrawLine(pointCenter, pointLeft, lineColor);
		Debug.DrawLine(pointLeft, pointRight, lineColor);
		Debug.DrawLine(pointRight, pointRigth, lineColor);
		Debug.DrawLine(pointRigth, pointCenter, lineColor);
	}
	
}
