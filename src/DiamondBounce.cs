/*
 * Drops the object onto a floor found by a downward raycast and lets it bounce lower each time
 * until it settles. Start finds the floor height. Update applies gravity each frame and, on
 * reaching the floor, launches the object upward again with a smaller speed.
 */
using UnityEngine;

public class DiamondBounce : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Vector3 pos = transform.position;
		RaycastHit hit;
		Vector3 down = new Vector3(0, -1, 0);

		int layerMask = 1 << 20;
		if (Physics.Raycast(pos, down, out hit, 10, layerMask))
		{
			// Floor height is the hit point plus the distance from the renderer's center to its
			// bottom, so the bottom rests on the surface that was hit.
			_floorYPos = hit.point.y + (gameObject.renderer.bounds.center.y - gameObject.renderer.bounds.min.y);
		}

		_v0 = 0.0f;
		_bounceCounter = 0;
		_active = true;
	}

	private float _floorYPos = 0.21f;

	private float _v0;
	private float _v;
	private int _bounceCounter;
	private bool _active;

	void Update()
	{
		if (_active)
		{
			float yAccel;
			Vector3 pos = transform.position;

			if (pos.y > _floorYPos)
			{
				yAccel = Physics.gravity.y;

				float fallingDist = _v0 * Time.deltaTime + yAccel * Time.deltaTime * Time.deltaTime / 2.0f;

				transform.position = new Vector3(transform.position.x, transform.position.y + fallingDist, transform.position.z);				
				_v0 += yAccel * Time.deltaTime;
			}
			else
			{
				//reseting
				_bounceCounter++;
				// Launch speed shrinks with each bounce: 3, then 1.5, then 1. On the fourth
				// contact it sets 0.75 and the counter, now above 3, stops all motion.
				_v0 = 3.0f / _bounceCounter;
				transform.position = new Vector3(transform.position.x, _floorYPos + 0.01f, transform.position.z);
				if (_bounceCounter > 3)
				{
					_active = false;
				}
			}
		}
	}
}
