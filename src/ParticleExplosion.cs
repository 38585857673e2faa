using UnityEngine;

public class ParticleExplosion : MonoBehaviour {
	public GameObject[] parts; 	//Particles to be exploded
	
	// Use this for initialization
	void Start () {
		// Every child with a Rigidbody, including this object's own, is launched once at start.
		Component[] children = gameObject.GetComponentsInChildren(typeof(Rigidbody));
		parts = new GameObject[children.Length];
		 		
		for(int i = 0; i < children.Length; i ++ )  
		{
			parts[i] = children[i].gameObject;
		}
		
		Explode();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void Explode() 
	{
		for(int i = 0; i < parts.Length; i++) {
			// Random X and Z with fixed 0.5 Y, normalised, then vertical scaled four times the
			// horizontal so debris flies mostly upward.
			Vector3 dir = new Vector3(PseudoRandom.GetNextSingle(),0.5f,PseudoRandom.GetNextSingle());
			dir.Normalize();
			dir = new Vector3(dir.x * 100,dir.y * 400, dir.z * 100);
			parts[i].rigidbody.AddForce(dir);
		}
	}
	
	
}
