/*
 * Gives all droids one shared A* pathfinder and one grid, with helpers for paths, melee hits and
 * the nearest enemy. The pathfinder is created lazily. The grid is the PathGrid on the object
 * named "PathMap", looked up in Awake, again each Update while missing, and once more on demand in
 * ResolvePath. All state is static, so every instance and caller shares the same solver and map.
 */
using UnityEngine;

public class DroidBrainMaster : MonoBehaviour {
	static AStar _pathFinder;
	static PathGrid _map;
	static int _maxDepth;
	
	void Awake() 
	{
		if (_pathFinder == null)
		{
			_pathFinder = new AStar();	
		}
		
		GameObject go = GameObject.Find("PathMap");
		if(go != null)
		{
			_map = go.GetComponent(typeof(PathGrid)) as PathGrid;
		}
	}
	
	void Update() 
	{
		// The PathMap object may not exist yet when Awake runs, so the lookup is retried every
		// frame until it succeeds.
		if(_map == null)
		{
			GameObject go = GameObject.Find("PathMap");
			if(go != null)
			{
				_map = go.GetComponent(typeof(PathGrid)) as PathGrid;
			}
		}
	}

	///return: array with waypoints to follow. Null if there was an error.
	public static Vector3[] ResolvePath(Vector3 start, Vector3 end, int maxDepth) 
	{	
		_maxDepth = maxDepth;
		if (_pathFinder == null)
		{
			_pathFinder = new AStar();	
		}
		
		if(_map == null)
		{
			_map = GameObject.Find("PathMap").GetComponent(typeof(PathGrid)) as PathGrid;
		}
		
		Vector3[] path = null;
		if(!_pathFinder.Resolve(_map, start, end))
		{
			return null;
		}
		else
		{
			//Fill array with solution
			path = new Vector3[_pathFinder.GetSolutionStepCount()];
			
			int pos = 0;
			Vector3 nextPos;
			if (_pathFinder.GetFirstSolutionPos(out nextPos))
			{
				path[pos++] = nextPos;
				while (_pathFinder.GetNextSolutionPos(out nextPos))
				{
					path[pos++] = nextPos;
				}
			}
			
			return path;
		}
	}	
	
	public static void Attack(GameObject from, Team team)
	{
		Attack(from, team, 0, false);
	}
		
	public static bool Attack(GameObject from, Team team, float damage, bool isComboAttack)
	{
		GameObject[] enemies = CharacterManager.GetEnemyList(team);
		
		foreach(GameObject target in enemies)
		{
			// Uses full 3D distance against 1.4 units, so an enemy 1.3 away is hit and one 1.5
			// away is not. Only the first enemy in list order within range is hit, then the method
			// returns.
			if(Vector3.Distance(target.transform.position, from.transform.position) <= 1 + 0.4f)
			{	
				Vector3 dir = (target.transform.position - from.transform.position);
				dir.Normalize();
				
				BattleDroid bd = target.GetComponent(typeof(BattleDroid)) as BattleDroid;
				
				bd.Hit(from, damage, isComboAttack);
				
				return true;
			}
		}
		
		return false;
	}
	
	public static GameObject GetClosestEnemy(GameObject from, Team team, out float distance)
	{
		// With no enemies, this returns null and reports float.MaxValue as the distance.
		float tDistance = float.MaxValue;
		GameObject ret = null;
		
		GameObject[] enemies = CharacterManager.GetEnemyList(team);
		
		foreach(GameObject target in enemies)
		{
			float actDistance = Vector3.Distance(target.transform.position, from.transform.position);
			if(actDistance < tDistance)
			{	
				tDistance = actDistance;
				ret = target;
			}
		}
		
		distance = tDistance;
		return ret;
	}
}
