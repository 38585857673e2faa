/*
 * Builds and holds a navigation grid of cells in the XZ plane, anchored at a child named PointA,
 * and answers cell queries for a path solver. UpdatePathGrid rebuilds it by calling createCells,
 * throwRays and checkSlopes in that order, and checkSlopes then recomputes each walkable cell's
 * allowed moves from its neighbours' obstacle flags and heights. GetMove, GetBlockCost and
 * IsObstacle map a world position to a cell by flooring its offset from PointA, with X giving the
 * row and Z the column. PathGridMap runs DroidBrainMaster.ResolvePath between two scene cubes and
 * draws the result every frame.
 */
using UnityEngine;


/// <summary>
/// One grid cell: its world centre, the set of move directions allowed from it, and a traversal
/// cost that starts at 1.
/// </summary>
public struct Cell
{
	public Vector3 pos;
	public CellPossibleMoves collide;
	public float cost;

	public Cell(Vector3 p)
	{
		pos=p;
		collide=new CellPossibleMoves();
		cost=1;
	}
}

[ExecuteInEditMode]
public partial class PathGrid:MonoBehaviour
{
	public float cellWidth=1f;
	public float cellHeight=1f;
	public float posY;
	public bool drawCells=true;
	public bool drawPaths=true;
	public Cell[,] cells;
	public int rows;
	public int cols;
	private Transform _pntA;
	private Transform _pntB;
	private float _maxDistanceToGoal;


	private void Start()
	{
		// PointA and PointB are matched by exact name among the object and all its children; if
		// several share a name, the last one found wins.
		Component[] transforms= gameObject.GetComponentsInChildren(typeof(Transform));
		for(int i=0; i<transforms.Length; ++i)
		{
			if(string.Compare(transforms[i].gameObject.name, "PointA")==0)
			{
				_pntA=transforms[i] as Transform;
			}
			else if(string.Compare(transforms[i].gameObject.name, "PointB")==0)
			{
				_pntB=transforms[i] as Transform;
			}
		}
		
		if(Application.isPlaying)
			UpdatePathGrid();
	}

	private void Update()
	{

		// Rebuilds whenever no grid exists yet, which under ExecuteInEditMode also covers the
		// editor outside play mode.
		if(cells==null)
		{
			UpdatePathGrid();
		}

		float p5w=cellWidth/2f;		
		float p5h=cellHeight/2f;
		


		if(drawCells)
		{
			for(int col=0; col<cols; ++col)
			{
				for(int row=0; row<rows; ++row)
				{
					// An obstacle cell gets a red crossed square and nothing more; a walkable cell
					// gets a green square plus a cyan half-cell stub for each allowed straight
					// move.
					if(cells[row,col].collide.IsObstacle())
					{
						Vector3 p=new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z);
						DebugEx.DrawRectCrossXZ(p, cellWidth, cellHeight, Color.red);

						continue;
					}

					Vector3 pos=new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z);
					DebugEx.DrawRectXZ(pos, cellWidth, cellHeight, Color.green);					
					
					if(drawPaths)
					{
						// Move codes 0 and 1 step the column and so point along +Z and -Z; codes 2
						// and 3 step the row along +X and -X.
						if(cells[row, col].collide.Contains(0))
						{
							Vector3 line2=new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z);
							Debug.DrawLine(line2, new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z+p5h), Color.cyan);
						}
						if(cells[row, col].collide.Contains(1))
						{
							Vector3 line4=new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z);
							Debug.DrawLine(line4, new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z-p5h), Color.cyan);
						}
						if(cells[row, col].collide.Contains(2))
						{
							Vector3 line1=new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z);
							Debug.DrawLine(line1, new Vector3(cells[row,col].pos.x+p5w, cells[row,col].pos.y, cells[row,col].pos.z), Color.cyan);
						}
						if(cells[row, col].collide.Contains(3))
						{
							Vector3 line3=new Vector3(cells[row,col].pos.x, cells[row,col].pos.y, cells[row,col].pos.z);
							Debug.DrawLine(line3, new Vector3(cells[row,col].pos.x-p5w, cells[row,col].pos.y, cells[row,col].pos.z), Color.cyan);
						}

					}
				}
			}
			
		}
		
		
		
	}

	public void UpdatePathGrid()
	{
		// This is the cell diagonal: 1 by 1 cells give about 1.414.
		_maxDistanceToGoal=Mathf.Sqrt(cellWidth*cellWidth+cellHeight*cellHeight);
		createCells();
		throwRays();
		checkSlopes();
	}

	
	public float GetBlockCost(Vector3 pos)
	{
		// With PointA at x 0 and cellWidth 1, x 2.7 floors to row 2, while x -0.3 floors to -1 and
		// falls outside the grid.
		int Row=(int)Mathf.Floor((pos.x-_pntA.position.x)/cellWidth);
		int Column=(int)Mathf.Floor((pos.z-_pntA.position.z)/cellHeight);
		
		// A position off the grid reports float.MaxValue as its cost, and IsObstacle counts it as
		// an obstacle.
		if(Row<0 || Row>=rows || Column<0 || Column>=cols)
			return float.MaxValue;
		
		return cells[Row, Column].cost;
	}

	public bool IsObstacle(Vector3 pos)
	{
		int Row=(int)Mathf.Floor((pos.x-_pntA.position.x)/cellWidth);
		int Column=(int)Mathf.Floor((pos.z-_pntA.position.z)/cellHeight);
		if(Row<0 || Row>=rows || Column<0 || Column>=cols)
			return true;
		
		return cells[Row, Column].collide.IsObstacle();
	}

	/// <summary>
	/// Returns true with the neighbour's centre only when that neighbour is inside the grid and not
	/// an obstacle, and the current cell's move set allows the direction; otherwise outPos stays
	/// Vector3.zero.
	/// </summary>
	public bool GetMove(uint moveTo, Vector3 pos, out Vector3 outPos)
	{
		outPos=Vector3.zero;
		int Row=(int)Mathf.Floor((pos.x-_pntA.position.x)/cellWidth);
		int Column=(int)Mathf.Floor((pos.z-_pntA.position.z)/cellHeight);

		if(Row<0 || Row>=rows || Column<0 || Column>=cols )
			return false;


		switch(moveTo)
		{
		case 0:
			if(Column<cols-1 && !cells[Row, Column+1].collide.IsObstacle()&& cells[Row, Column].collide.Contains(0))
			{
				outPos=cells[Row, Column+1].pos;
				return true;
			}
			break;
		case 1:
			if(Column>0 && !cells[Row, Column-1].collide.IsObstacle()&& cells[Row, Column].collide.Contains(1))
			{
				outPos=cells[Row, Column-1].pos;
				return true;
			}
			break;
		case 2:
			if(Row<rows-1 && !cells[Row+1, Column].collide.IsObstacle()&& cells[Row, Column].collide.Contains(2))
			{
				outPos=cells[Row+1, Column].pos;
				return true;
			}
			break;
		case 3:
			if(Row>0 && !cells[Row-1, Column].collide.IsObstacle()&& cells[Row, Column].collide.Contains(3))
			{
				outPos=cells[Row-1, Column].pos;
				return true;
			}
			break;
		// Diagonal codes: 4 is row+1 and column+1, 5 is row-1 and column+1, 6 is row+1 and
		// column-1, 7 is row-1 and column-1.
		case 4://UP RIGTH
			if(Column<cols-1 && Row<rows-1 && !cells[Row+1, Column+1].collide.IsObstacle()&& cells[Row, Column].collide.Contains(4))
			{
				outPos=cells[Row+1, Column+1].pos;
				return true;
			}
			break;
		case 5://UP LEFT
			if(Column<cols-1 && Row>0 && !cells[Row-1, Column+1].collide.IsObstacle()&& cells[Row, Column].collide.Contains(5))
			{
				outPos=cells[Row-1, Column+1].pos;
				return true;
			}
			break;
		case 6://DOWN RIGTH
			if(Column>0 && Row<rows-1 && !cells[Row+1, Column-1].collide.IsObstacle()&& cells[Row, Column].collide.Contains(6))
			{
				outPos=cells[Row+1, Column-1].pos;
				return true;
			}
			break;
		case 7://DOWN LEFT
			if(Column>0 && Row>0 && !cells[Row-1, Column-1].collide.IsObstacle() && cells[Row, Column].collide.Contains(7))
			{
				outPos=cells[Row-1, Column-1].pos;
				return true;
			}
			break;
		default:
			break;            
		}
		
		return false;
	}


	/// <summary>
	/// Obstacle cells keep their move set; every other cell is cleared and gets one code for each
	/// in-range neighbour that canWalk accepts.
	/// </summary>
	void checkSlopes()
	{
		for(int col=0; col<cols; ++col)
		{
			for(int row=0; row<rows; ++row)
			{
				Cell cNew=cells[row, col];

				if(!cNew.collide.IsObstacle())
				{
					cNew.collide.RemoveAll();
					if(row>0 && canWalk(cNew, cells[row-1,col]))
						cNew.collide.Add(3);
					if(col<cols-1 && canWalk(cNew, cells[row,col+1]))
						cNew.collide.Add(0);
					if(row<rows-1 && canWalk(cNew, cells[row+1,col]))
						cNew.collide.Add(2);
					if(col>0 && canWalk(cNew, cells[row,col-1]))
						cNew.collide.Add(1);

					if(col<cols-1 && row<rows-1 && canWalk(cNew, cells[row+1, col+1]))
						cNew.collide.Add(4);
					if(col>0 && row<rows-1 && canWalk(cNew, cells[row+1, col-1]))
						cNew.collide.Add(6);
					if(col>0 && row>0 && canWalk(cNew, cells[row-1, col-1]))
						cNew.collide.Add(7);
					if(col<cols-1 && row>0 && canWalk(cNew, cells[row-1, col+1]))
						cNew.collide.Add(5);
				}
			}
		}
	}

	bool canWalk(Cell c1, Cell c2)
	{
		
		if(c2.collide.IsObstacle())
			return false;
		
		// A step is allowed only for a height change under 0.6 units: going from y 0 to 0.5
		// passes, but 0 to 0.6 does not.
		if(Mathf.Abs(c1.pos.y-c2.pos.y)< 0.6f)
			return true;
		
		
		return false;
	}

	public float GetMaxDistanceToGoal()
	{
		return _maxDistanceToGoal;
	}	
}


[ExecuteInEditMode]
public class PathGridMap:MonoBehaviour
{
	/// <summary>
	/// The field is static, so the last solved path is shared by every PathGridMap and drawn by
	/// each of them.
	/// </summary>
	private static Vector3[] _sol;

	public void Resolve()
	{
		// Only PathMap is checked for null; CubeStart and CubeEnd must exist, or reading their
		// positions below throws.
		GameObject goPath=GameObject.Find("PathMap");
		if(goPath!=null)
		{
			GameObject goStart=GameObject.Find("CubeStart");
			GameObject goEnd=GameObject.Find("CubeEnd");

			// Real time since startup is used, so the measured duration ignores time scale.
			float startTime=Time.realtimeSinceStartup;
			
			_sol=DroidBrainMaster.ResolvePath(goStart.transform.position, goEnd.transform.position, 100);
			float timeSpent=Time.realtimeSinceStartup-startTime;
			if(_sol!=null)
			{
				Debug.Log(string.Format("Solution Found. Time: {0}", timeSpent));
			}
			else
			{
				Debug.Log(string.Format("No Solution. Time: {0}",timeSpent));
			}
		}
	}


	private void Update()
	{
		if(_sol!=null)
		{
			// Draws the path as a polyline between consecutive points; a path with a single point
			// draws nothing.
			for(int i=1; i<_sol.Length; ++i)
			{
				Debug.DrawLine(_sol[i-1], _sol[i], Color.red);
			}
			
		}
		
	}
}
