/*
 * Collects the Checkpoint components under this object and orders them along x in the direction
 * the player's team advances. It then answers which checkpoint the player last passed. Ordering is
 * a selection sort that repeatedly takes the leftmost remaining point for Republic, or the
 * rightmost for any other team. Ordering reads PlayerStateMaster.instance, so Start skips it when
 * that is null, and GetClosestCheckpoint sorts on first use instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckpointMaster : MonoBehaviour 
{
	private List<Checkpoint> _pool;	
	
	public static CheckpointMaster instance;
	
	public Team fakeTeam;
	
	public CheckpointMaster ()
	{
		
	}
	
	
	public void Awake() 
	{
		instance = this;
	}
	
	public void Start ()
	{
		if (PlayerStateMaster.instance != null)
		{
			FindCheckpoints ();
		}
	}
	
	public void FindCheckpoints ()
	{
		Component[] checkpoints = gameObject.GetComponentsInChildren(typeof(Checkpoint));
		_pool = new List<Checkpoint>();
		
		Checkpoint current = null;
		List <Checkpoint> pool = new List<Checkpoint>();
		
		foreach (Component c in checkpoints)
			pool.Add(c as Checkpoint);
		
		for (int i = 0; i < checkpoints.Length; i++)
		{
			// Each pass starts from the head of the unsorted list, and any point further in the
			// team's direction replaces it.
			current = pool[0];
			
			foreach (Checkpoint cp in pool)
			{
				if (PlayerStateMaster.instance.team == Team.REPUBLIC)
				{
					
					// LEFT TO RIGHT.
					
					if (_pool.Contains(cp))
						continue;
					
					if (cp.transform.position.x < current.transform.position.x)
					{	
						current = cp;
					}
				} else {
					
					// RIGHT TO LEFT.
					
					if (_pool.Contains(cp))
						continue;
					
					if (cp.transform.position.x > current.transform.position.x)
					{	
						current = cp;
					}
				}
			}
			
			_pool.Add(current);
			pool.Remove(current);
		}
	}
	
	public Vector3 GetClosestCheckpoint (Vector3 playerPos)
	{
		if (_pool == null)
			FindCheckpoints();
		
		if (PlayerStateMaster.instance.team == Team.REPUBLIC)
		{
			// LEFT TO RIGHT.
			for (int i = 0; i < _pool.Count - 1; i++)
			{
				// Returns the checkpoint the player has reached whose successor is still ahead.
				// With checkpoints at 0, 10 and 20 and the player at 15, this returns the one at
				// 10.
				if (_pool[i].transform.position.x <= playerPos.x)
				{
					if (_pool[i+1].transform.position.x > playerPos.x)
					{
						Debug.Log("currentCheckpoint " + i);
						return _pool[i].transform.position;
					}
				}
			}
			
			// At least one checkpoint must exist, since _pool[0] is read. A player before the
			// first point gets the first, and a player past the last gets the last.
			if (playerPos.x < _pool[0].transform.position.x)
			{
				Debug.Log("after first checkpoint");
				return _pool[0].transform.position;
			}
			Debug.Log("before last checkpoint");
			return _pool[_pool.Count-1].transform.position;	
		}

		// RIGHT TO LEFT.
		for (int i = 0; i < _pool.Count - 1; i++)
		{
			// Mirror of the branch above with x reversed. With points at 20, 10 and 0 and the
			// player at 15, this returns 20.
			if (_pool[i].transform.position.x >= playerPos.x)
			{
				if (_pool[i+1].transform.position.x < playerPos.x)
				{
					Debug.Log("currentCheckpoint " + i);
					return _pool[i].transform.position;
				}
			}
		}
		
		if (playerPos.x > _pool[0].transform.position.x)
		{
			Debug.Log("after first checkpoint");
			return _pool[0].transform.position;
		}
		Debug.Log("before last checkpoint");
		return _pool[_pool.Count-1].transform.position;
		
	}
}
