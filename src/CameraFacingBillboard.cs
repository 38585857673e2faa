using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		// Camera.current can be null outside a render pass; skip then.
		if (Camera.current == null)
			return;
	
		transform.LookAt(Camera.current.transform.position);
	}
}
