using UnityEngine;

/*
 * Transformation handling for the ship on the world level map
 */

public class AnimGridShip : MonoBehaviour 
{
	Vector3 _startPosition;
	float _angle;
	float randomRange = 360;
	float speed = 3.0f;
	float range = 0.012f;
	float _iniAngle;
	Vector3 direction = Vector3.up;

    
	// Use this for initialization
	void Start()
	{
		_startPosition = transform.localPosition;
		// The random phase, in radians from 0 to 360, keeps several ships from bobbing in step.
		_iniAngle = UnityEngine.Random.RandomRange(0.0f, randomRange);
	}
	
	// Update is called once per frame
	void Update()
	{
        _angle += Time.deltaTime * speed;

        // The ship oscillates along local up by ±range, which is 0.012 units. One full cycle takes
        // 2π/speed, about 2.1 s.
        transform.localPosition =
         _startPosition + direction * Mathf.Cos(_angle + _iniAngle) * range;
		
	}
	

}
