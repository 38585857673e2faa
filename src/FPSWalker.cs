/*
 * On every GUI pass, logs the screen size as width - height, for example 1024 - 768.
 */
using UnityEngine;

public class FPSWalker : MonoBehaviour {
	
	public float maxSpeed = 4.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	
	private float speed;
	
	private bool grounded;
	private float rotAvatar;
	
	private float gravity = 20.0f;
	
	public void Start () {
	}
	
	void OnGUI () {
		print(Screen.width + " - " + Screen.height);
	}
}
