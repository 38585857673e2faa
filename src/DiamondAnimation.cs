/*
 * Moves the object back and forth along direction around its start position on a cosine wave, up
 * to range units each way. A random starting angle of 0 to randomRange keeps copies out of step.
 */
using UnityEngine;

public class DiamondAnimation : MonoBehaviour {
	
	private Vector3 _startPosition;
	public float randomRange = 20;
	public float speed = 1.0f;
	public float range = 1;
	public Vector3 direction = Vector3.up;
	private float _angle;
	private Transform transf;
	// Use this for initialization
	void Start () 
	{	
		_startPosition = this.transform.position;
		
		_angle = Random.RandomRange(0,randomRange);
		transf = gameObject.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		_angle+= Time.deltaTime * speed;
		transf.position = _startPosition + direction * Mathf.Cos(_angle)*range;
	}
}
