/*
 * Moves mainCamera in FixedUpdate to trail the Player-tagged object with a look-ahead. While the
 * player moves, the lead distance eases toward easeDistance in the direction of travel; when the
 * player stops, it eases back to zero. The camera also pulls back by the distance to the farthest
 * active enemy from CombatHandler, smoothed and capped. Each axis holds its previous value when it
 * would leave the static room bounds. Room transition callbacks lock and unlock player input, and
 * SetEnable resets the lead state when enabling.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour 
{
	public GameObject target;
	public float inertiaSpeed = 6;
	public float inertiaTime = 0.2f;
	public float easeSpeed = 10f;
	public float easeDistance = 1.2f;
	public float easeTime = 0.4f;
	public float returnFactor = 1000;
	
	public float maxZoomOut;
	public float zoomOutSpeed = 3;
	public float maxCombatRadius;
	
	public Camera mainCamera;
	
	private Vector3 posPrev = new Vector3();
	private Vector3 posCurrent = new Vector3();
	private Vector3 returnVector = new Vector3();
	private Vector3 goVector = new Vector3();
	private Vector3 v = new Vector3();
	private Vector3 input = new Vector3();
	
	private float distance;
	private float goVelocity;
	private float returnVelocity;
	private float velocity;
	private float offset;
	
	public Vector3 distanceFromPlayer;
	
	
	private bool camEnabled = true;

	public static Vector3 roomMin;
	public static Vector3 roomMax;

	void OnEnable()
	{
		target = GameObject.FindWithTag("Player");	
		
		camEnabled = true;
	}

	public void FixedUpdate()
	{
		if (!gameObject.camera.enabled)
				return;
		
		if (!camEnabled)
			return;
		
	if (target == null)
	{	
		target = GameObject.FindWithTag("Player");
		
		if (target == null)
			return;
	}

	// The target's collider is cast to CharacterController, so the Player object must carry one.
	Vector3    vel = ((CharacterController)target.collider).velocity;
	if( vel.x != 0f || vel.z != 0f) 
	{
		distance = Mathf.SmoothDamp(distance, easeDistance, ref goVelocity, easeTime);
		input = Vector3.zero;
		
		if (vel.x > 0)
			input.x = 1;
		
		if (vel.x < 0)
			input.x = -1;
		
		// Only backward z motion feeds the lead; forward or still z gives 0.
		input.z = (vel.z < 0) ? -1 : 0;
		
		// Example: moving right with distance 1.2 and easeSpeed 10 gives a goVector x of 0.12.
		goVector = input /  easeSpeed * distance;
	} else {
		distance = Mathf.SmoothDamp(distance, 0, ref returnVelocity, inertiaTime);
		// input keeps its last direction, so the lead decays along the way the player was last
		// going.
		goVector = input / inertiaSpeed * distance;
	}
		
	v = posCurrent - posPrev;
	// The change on x and z is clamped to -3..3 per step.
	Vector3 posChange = new Vector3(Mathf.Min(3f, Mathf.Max(-3f, (v.x + goVector.x + returnVector.x))), 0, Mathf.Min(3f, Mathf.Max(-3f, (v.z + goVector.z + returnVector.z))));
	posCurrent = posPrev + posChange;
	posPrev = posCurrent;
	// Pulls posCurrent back toward zero, more weakly as returnFactor grows. Example: x 0.5 with
	// returnFactor 1000 and deltaTime 0.02 gives -0.025 on the next step.
	returnVector = -posCurrent / (returnFactor * Time.deltaTime);
		
		Vector3 camPrev = mainCamera.transform.position;
		float num_of_actives = (float)CombatHandler.instance.activeEnemies.Count;
		float largestT = 0;

		if (num_of_actives > 0)
		{
			mainCamera.transform.position -= mainCamera.transform.forward;
			foreach (GameObject obj in CombatHandler.instance.activeEnemies)
			{
				if (obj == null)
					continue;

				float xx = Vector3.Distance(target.transform.position, obj.transform.position);
				if (xx > largestT)
					largestT = xx;

			}
		}
		
		float prevOffset = offset;
		offset = largestT;
		// Enemies beyond maxCombatRadius drop the target zoom to 0 rather than capping it.
		if (offset > maxCombatRadius)
			offset = 0;
		// Smooths from the previous offset over zoomOutSpeed, then caps the result at maxZoomOut.
		offset = Mathf.SmoothDamp(prevOffset, offset, ref velocity, zoomOutSpeed);
		if ( offset > maxZoomOut)
			offset = maxZoomOut;
		
		Vector3 finalPos = Vector3.zero;
		
			// The camera sits back along its own forward x and z by distanceFromPlayer.z plus the
			// zoom offset, with the lead added.
			finalPos.x = target.transform.position.x + posCurrent.x - mainCamera.transform.forward.x * (distanceFromPlayer.z + offset);
			finalPos.y = target.transform.position.y + posCurrent.y + distanceFromPlayer.y;
			finalPos.z = target.transform.position.z + posCurrent.z - mainCamera.transform.forward.z * (distanceFromPlayer.z + offset);

		// An x outside roomMin..roomMax keeps the previous x; y keeps its previous value whenever
		// it falls below roomMax.y.
		if (finalPos.x < roomMin.x || finalPos.x > roomMax.x)
			finalPos.x = camPrev.x;

		if (finalPos.y < roomMax.y)
			finalPos.y = camPrev.y;
		
		mainCamera.transform.position = finalPos;
	}

	public void TransitionStarted(System.Object sender)
	{
		Debug.Log("started");
	}

	public void RoomReady (System.Object sender)
	{
		PlayerStateMaster.SetInputLock(true);
		Debug.Log("ready");

	}

	public void TransitionFinished(System.Object sender)
	{
		PlayerStateMaster.SetInputLock(false);
		Debug.Log("finished");
	}

	public void LocateCamera ()
	{
		if (target == null)
		{		
			target = GameObject.FindWithTag("Player");
			
			if (target == null)
				return;
		}
		
		// Places the camera directly, without smoothing: 4.51 above the target and 7.3 back in z.
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 4.51f, target.transform.position.z - 7.3f);
	}

	public void LocateCamera (GameObject target)
	{
		transform.position = new Vector3(target.transform.position.x, target.transform.position.y + 4.51f, target.transform.position.z - 7.3f);
	
	}
	
	public void SetEnable (bool val)
	{
		if (val == true)
		{
			// Enabling clears the lead position, direction and distance, so FixedUpdate starts
			// with no look-ahead.
			Vector3 zero = Vector3.zero;
			posCurrent = zero;
			posPrev = zero;
			input = Vector3.zero;
			distance = 0;
		}
		
		camEnabled = val;
	}
	
}
