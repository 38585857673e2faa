/*
 * Draws a click button that spawns a copy of the particles prefab at this object and emits from it
 * once.
 */
using UnityEngine;

public class test2 : MonoBehaviour {

	public GameObject particles;
	// Use this for initialization
	void Start () {}
	
	void OnGUI ()
	{
			GameObject go;
	Rect r = new Rect(10,10,100,100);
	if(GUI.Button(r, "click"))
	{
	go = (GameObject)Object.Instantiate(particles, transform.position,transform.rotation);
	go.particleEmitter.Emit();
	}
	}
}
