using UnityEngine;

/// <summary>
/// Sets a new random alpha between 0.25 and 0.85 every frame, which makes the star flicker.
/// </summary>
public class AnimStarLight3D : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		this.renderer.material.color = new Color( 1,1,1, Random.Range(0.25f,0.85f) );
		
	}
	
}
