/*
 * Moves the object in a straight line from start to end at speed units per second, snaps it back
 * to start, pauses for delay seconds and repeats. It destroys the object once repeatCount passes
 * are done.
 */
using UnityEngine;

public class Relooper : MonoBehaviour {
	public Vector3 start;
	public Vector3 end;
	public float speed;
	public int repeatCount =1;
	public float delay;
	Vector3 direction;
	float magnitude;
	float acum;
	int count;
	
	bool delayActive;
	float time;
	
	// Use this for initialization
	void Start () {
		transform.position = start;
		CalculateDirection();
	}
	
	/// <summary>
	/// Recomputed on every restart, so the run picks up current start and end values; acum is reset
	/// to begin a new pass.
	/// </summary>
	void CalculateDirection()
	{
		direction = end - start;
		magnitude = direction.magnitude;
		direction.Normalize();
		
		acum = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(delayActive)
		{
			time += Time.deltaTime ;
			if(time > delay)
			{
				time = 0;
				delayActive = false;
			}
		}
		else
		{
			acum += speed * Time.deltaTime;
			transform.position += direction * speed * Time.deltaTime;
			
			// acum counts distance travelled; for example, a length of 10 at speed 5 triggers
			// after about 2 seconds.
			if(acum > magnitude)
			{	
				transform.position = start;
				CalculateDirection();
				
				count ++;
				
				if(count >= repeatCount)
					Destroy (gameObject);
				
				delayActive = true;
			}
		}
	}
}
