using System.Collections.Generic;

/// <summary>
/// The move directions (codes 0..7, see PathGrid.GetMove) allowed from one grid cell. A cell with
/// no allowed move is an obstacle.
/// </summary>
public class CellPossibleMoves
{
	private List<int> _moves=new List<int>(8);

	public void Add(int dir)
	{
		if(!_moves.Contains(dir))
			_moves.Add(dir);
	}

	public bool Contains(int dir)
	{
		return _moves.Contains(dir);
	}

	public void RemoveAll()
	{
		_moves.Clear();
	}

	public bool IsObstacle()
	{
		return _moves.Count==0;
	}
}
