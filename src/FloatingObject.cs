using UnityEngine;

public class FloatingObject : MonoBehaviour {
	
	public float deltaHeight = 0.01f;		// Amplitude of the floating in the y-axis
	public float deltaHeightFreq = 2f;		// Period of the floating in the y-axis 
	
	public float deltaRotationX = 2f;		// Amplitude of the rotation in the x-axis
	public float speedRotX = 2f;			// Period of the rotation in the x-axis 
	
	public float deltaRotationY = 2f;		// Amplitude of the rotation in the y-axis
	public float speedRotY = 3f;			// Period of the rotation in the y-axis 
	
	private float accumTime;
	
	private Vector3 initialPosition;
	private Vector3 initialRotation;
	
	// Use this for initialization
	void Start () {
	
		// We keep track of the Accumulated time
		accumTime = 0;
		
		initialPosition = transform.position;
		initialRotation = transform.localEulerAngles;

	}
	
	// Update is called once per frame
	void Update () {
	
	
		accumTime += Time.deltaTime;
		
		// Time wrapped into one period gives the phase; e.g. period 2 at 2.5 s gives 0.5*2π/2 =
		// π/2, the sine peak.
		float angle = (accumTime % deltaHeightFreq) * 2 * Mathf.PI / deltaHeightFreq;
		// Offsets from the stored start position, so drift never builds up; x and z stay fixed.
		transform.position = new Vector3(initialPosition.x , initialPosition.y + deltaHeight*Mathf.Sin(angle), initialPosition.z );
		
		float angleX = (accumTime % speedRotX) * 2 * Mathf.PI / speedRotX;
		float angleY = (accumTime % speedRotY) * 2 * Mathf.PI / speedRotY;
		// Rotation swings around the starting angles in the same way; z is kept.
		transform.localEulerAngles = new Vector3(
			initialRotation.x + deltaRotationX*Mathf.Sin(angleX),
			initialRotation.y + deltaRotationY*Mathf.Sin(angleY),
			initialRotation.z );

	}
}
