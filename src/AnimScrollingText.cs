/*
 * Moves the transform backward along its forward axis at speed units per second, scaled by
 * Time.deltaTime.
 */
using UnityEngine;

public class AnimScrollingText : MonoBehaviour
{
	public float speed = 5;

	void Update()
	{
		transform.position += transform.forward * -1 * (speed * Time.deltaTime);
	}
}
