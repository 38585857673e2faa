using UnityEngine;

public class DisableDashRenderer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		
		// Runs every frame, so the renderer is hidden again if re-enabled.
		if(gameObject.renderer.enabled == true)
			gameObject.renderer.enabled = false;

	}
}
