using UnityEngine;

public class Rotator : MonoBehaviour 
{
    public Vector3 rot;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // rot is in degrees per second, scaled by frame time so spin speed does not depend on
        // frame rate.
        gameObject.transform.Rotate(rot.x * Time.deltaTime, rot.y * Time.deltaTime, rot.z * Time.deltaTime);
	}
}
