using UnityEngine;

/// <summary>
/// Path node linked both ways through prevBase and nextBase.
/// </summary>
public class AStarBase {
	
	public Vector3 pos;
	
	/// <summary>
	/// Cost to to here + heuristic
	/// </summary>
	public float cost;
	
	public AStarBase prevBase;
	public AStarBase nextBase;
	
	public AStarBase(){ }
	
	public AStarBase(Vector3 p, float c){
		pos = p;
		cost = c;
		prevBase = null;
		nextBase = null;
	}
}
