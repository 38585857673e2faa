using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A* search over the cells of a PathGrid. Nodes are cell centres reached through
/// PathGrid.GetMove; a step costs its length times the block cost of the cell it enters, and the
/// heuristic is the XZ distance to the end. The search ends at the first node within
/// GetMaxDistanceToGoal (one cell diagonal) of the end.
/// </summary>
public class AStar {
	
	/// <summary>
	/// The two straight moves a diagonal move (4..7) passes between: it is only taken when both are
	/// free, so paths do not cut the corners of walls.
	/// </summary>
	private static readonly uint[] _sideA = {2, 3, 2, 3};
	private static readonly uint[] _sideB = {0, 0, 1, 1};
	
	private AStarBase _first;
	private AStarBase _current;
	private int _stepCount;
	
	/// <summary>
	/// Returns false when no free cell chain joins start to end. On success the solution runs
	/// from the first cell after start's own position to the cell next to end; when start is
	/// already next to end it is the start position alone.
	/// </summary>
	public bool Resolve(PathGrid map, Vector3 start, Vector3 end) {
		_first = null;
		_stepCount = 0;
		
		List<AStarBase> open = new List<AStarBase>();
		Dictionary<Vector3, float> bestCost = new Dictionary<Vector3, float>();
		HashSet<Vector3> closed = new HashSet<Vector3>();
		
		AStarBase node = new AStarBase(start, heuristic(start, end));
		open.Add(node);
		bestCost[start] = 0f;
		
		while (open.Count > 0) {
			// Takes the open node of least cost.
			int best = 0;
			for (int i = 1; i < open.Count; ++i) {
				if (open[i].cost < open[best].cost) {
					best = i;
				}
			}
			node = open[best];
			open.RemoveAt(best);
			if (closed.Contains(node.pos)) {
				continue;
			}
			closed.Add(node.pos);
			
			if (heuristic(node.pos, end) <= map.GetMaxDistanceToGoal()) {
				buildSolution(node);
				return true;
			}
			
			float nodeCost = bestCost[node.pos];
			for (uint dir = 0; dir < 8; ++dir) {
				Vector3 next;
				if (!map.GetMove(dir, node.pos, out next) || closed.Contains(next)) {
					continue;
				}
				if (dir >= 4) {
					Vector3 side;
					if (!map.GetMove(_sideA[dir - 4], node.pos, out side) || !map.GetMove(_sideB[dir - 4], node.pos, out side)) {
						continue;
					}
				}
				
				float cost = nodeCost + heuristic(node.pos, next) * map.GetBlockCost(next);
				float known;
				if (bestCost.TryGetValue(next, out known) && known <= cost) {
					continue;
				}
				bestCost[next] = cost;
				
				AStarBase nextBase = new AStarBase(next, cost + heuristic(next, end));
				nextBase.prevBase = node;
				open.Add(nextBase);
			}
		}
		return false;
	}
	
	public int GetSolutionStepCount() {
		return _stepCount;
	}
	
	public bool GetFirstSolutionPos(out Vector3 pos) {
		_current = _first;
		return getCurrentPos(out pos);
	}
	
	public bool GetNextSolutionPos(out Vector3 pos) {
		if (_current != null) {
			_current = _current.nextBase;
		}
		return getCurrentPos(out pos);
	}
	
	private bool getCurrentPos(out Vector3 pos) {
		if (_current == null) {
			pos = Vector3.zero;
			return false;
		}
		pos = _current.pos;
		return true;
	}
	
	/// <summary>
	/// Links the chain from the goal back to the start through nextBase, and leaves the start out
	/// unless it is the goal itself.
	/// </summary>
	private void buildSolution(AStarBase goal) {
		_first = goal;
		_stepCount = 1;
		while (_first.prevBase != null && _first.prevBase.prevBase != null) {
			_first.prevBase.nextBase = _first;
			_first = _first.prevBase;
			_stepCount++;
		}
	}
	
	private static float heuristic(Vector3 from, Vector3 to) {
		return Vector3Util.DistanceXZ(from, to);
	}
}
