using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		// Camera.current can be null outside a render pass; use the main camera then, and skip if there is none.
		Camera cam = Camera.current != null ? Camera.current : Camera.main;
		if (cam == null)
			return;
	
		transform.LookAt(cam.transform.position);
	}
}
