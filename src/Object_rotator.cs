using UnityEngine;

public class Object_rotator : MonoBehaviour {
public Vector3 rot;
	void Start () {
		
	}
	
// делаем объект вращающимся по кругу
	void Update () {
		// rot is degrees per second on each axis, and deltaTime keeps the speed independent of
		// frame rate.
		gameObject.transform.Rotate(rot.x * Time.deltaTime ,rot.y * Time.deltaTime ,rot.z * Time.deltaTime);
	}
}
