using UnityEngine;


/// <summary>
/// The half of PathGrid that builds the cells from the level geometry (layer 20).
/// </summary>
public partial class PathGrid
{
	private const int LEVEL_LAYER_MASK=1<<20;
	/// <summary>
	/// Moves are tested this high above the floor: the step limit of canWalk, so a walkable step
	/// does not block its own ray.
	/// </summary>
	private const float RAY_HEIGHT=0.6f;
	/// <summary>
	/// Row and column offsets of the direction codes 0..7 of GetMove.
	/// </summary>
	private static readonly int[] _dirRow={0, 0, 1, -1, 1, -1, 1, -1};
	private static readonly int[] _dirCol={1, -1, 0, 0, 1, 1, -1, -1};


	/// <summary>
	/// Covers PointA..PointB with rows (along x) and cols (along z) of cells, rounding up. Each
	/// cell's pos is the centre of its square, at height posY until throwRays finds its floor.
	/// </summary>
	void createCells()
	{
		rows=(int)Mathf.Ceil((_pntB.position.x-_pntA.position.x)/cellWidth);
		cols=(int)Mathf.Ceil((_pntB.position.z-_pntA.position.z)/cellHeight);
		cells=new Cell[rows, cols];

		for(int col=0; col<cols; ++col)
		{
			for(int row=0; row<rows; ++row)
			{
				cells[row,col]=new Cell(new Vector3(_pntA.position.x+(row+0.5f)*cellWidth, posY, _pntA.position.z+(col+0.5f)*cellHeight));
			}
		}
	}

	/// <summary>
	/// A ray down from posY (which must lie above the level) finds each cell's floor. Then a line
	/// RAY_HEIGHT above the floors joins each cell to every neighbour with a floor, and the move is
	/// added when no level geometry is in the way. A cell without floor, or walled in on all
	/// sides, keeps no move and is an obstacle.
	/// </summary>
	void throwRays()
	{
		RaycastHit hit;
		Vector3 down=new Vector3(0, -1, 0);
		bool[,] floor=new bool[rows, cols];

		for(int col=0; col<cols; ++col)
		{
			for(int row=0; row<rows; ++row)
			{
				Vector3 from=new Vector3(cells[row,col].pos.x, posY, cells[row,col].pos.z);
				if(Physics.Raycast(from, down, out hit, Mathf.Infinity, LEVEL_LAYER_MASK))
				{
					cells[row,col].pos.y=hit.point.y;
					floor[row,col]=true;
				}
			}
		}

		Vector3 up=new Vector3(0, RAY_HEIGHT, 0);
		for(int col=0; col<cols; ++col)
		{
			for(int row=0; row<rows; ++row)
			{
				if(!floor[row,col])
					continue;

				for(int dir=0; dir<8; ++dir)
				{
					int nRow=row+_dirRow[dir];
					int nCol=col+_dirCol[dir];
					if(nRow<0 || nRow>=rows || nCol<0 || nCol>=cols || !floor[nRow,nCol])
						continue;

					if(!Physics.Linecast(cells[row,col].pos+up, cells[nRow,nCol].pos+up, out hit, LEVEL_LAYER_MASK))
						cells[row,col].collide.Add(dir);
				}
			}
		}
	}
}
